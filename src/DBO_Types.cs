/// <summary>
/// Enumerates table names as named constants; members without explicit values take consecutive
/// integers from zero in declaration order, so DailyReport is 0.
/// </summary>
public enum Table_Names
    {
    DailyReport,
    DR_HR,
    DR_Material,
    DR_Mechanical,
    DR_Equipment,
    DR_Electrical,
    DR_NazokKari,
    DR_Construction,
    DR_WorkDescription,
    DR_Station,
    Assignments,
    CBS,
    Contract_Files,
    Contracts,
    CostRepItems,
    Debt_Items,
    Debts,
    Equipments,
    Financial_Resources,
    Human_Resource,
    PeymanDarJaryan,
    Statement_Justified,
    Statement_Main,
    TarazMabna,
    Users,
    WBS,
    Logs,
    Stm_Deductions,
    VirtualTours,
    VT_Links
    }

/// <summary>
/// A two-member enum, so Gharargaah is 0 and Peymankar is 1.
/// </summary>
public enum HR_Type
    {
    Gharargaah,
    Peymankar
    }
