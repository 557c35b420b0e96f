/*
 * Declares plain enumerations for sections, access kinds, access levels, department names and
 * activity kinds; each member without an explicit value takes consecutive integers from zero.
 */
namespace Project_Management_Information_System1._0
{
    #region Enums
    public enum Parts_enum
    {
        Dashboard,
        Statement_M,
        Statement_J,
        TarazJari,
        Finance,
        Project_Progress,
        Human_Resource,
        Equipments,
        User_Management,
        Setting,
        WBS,
        CBS,
        Contracts,
        Login,
        Profile,
        VirtualTour,
    }

    public enum Access_Type
    {
        Edit_1,
        Edit_2,
        View_1,
        View_2,
        /// <summary>
        /// Edit_1 through View_2 take 0 to 3, but None is set to 10, so integers 4 to 9 cast to
        /// this enum match no named member.
        /// </summary>
        None = 10,
    }

    public enum Access_Levels
    {
        Admin,
        Management,
        User,
        Operator,
        DailyReporter,
    }

    public enum Departments_Name
    {
        Gharargaah,
        Jaltano_Ghaem,
        Moasese_Zalritro,
        ModirProje,
        Moavenat_Fani,
        Moavenat_Sakht_Masir,
        Moavenat_Sakht_Istgah,
        Moavenat_EQ,
        Modiriat_PMO,
        Modiriat_HR,
        Modiriat_Mali,
        Moavenat_Poshtibani,
    }

    public enum Activity_enum
    {
        /// <summary>
        /// Members are numbered in listed order, from Login as 0 to MakeReport as 6.
        /// </summary>
        Login, Logout, Insert, Update, Delete, View, MakeReport,
    }
    #endregion
}
