/// <summary>
/// Holds the program's shared enums, and EnumeratorsClass itself has only an empty constructor.
/// Members number from 0 in declaration order, so inserting or reordering members shifts the
/// numeric value of every member after them.
/// </summary>
class EnumeratorsClass
{
    public EnumeratorsClass()
    {
    }
}

/// <summary>
/// m2 appears in three unit enums with different numbers: 0 in Enum_MTR_Unit, 1 in Enum_EQ_Unit and
/// 0 in Enum_Con_Unit.
/// </summary>
public enum Enum_MTR_Unit
{
    m2,
    ton,
    m3
}
public enum Enum_EQ_Unit
{
    unit,
    m2
}
public enum Enum_Con_Unit
{
    m2,
    m3,
    kg,
    ton,
    m,
    unit,
    ring
}
public enum Enum_Elec_Type
{
    CableKeshi,
    SiniCable,
    NasbSupport,
    LooleFelezi
}
public enum Enum_Mec_Type
{
    KanalKeshi,
    LooleKeshi,
    NasbSupport,
    NasbGutter
}
public enum Enum_NK_Type
{
    DivarChini,
    ShasiKeshi,
    WallPost,
    Saghf,
    Ceramik,
    Rang
}

public enum Enum_MTR_Type
{
    Armator,
    Siman,
    Ayegh,
    Beton
}

public enum Enum_Con_Type
{
    Khaakbardari,
    BetonMegr,
    Armatorbandi,
    GhalebBandi,
    BetonSazei,
    Shatkerit,
    Esterat,
    Asfalt,
    Ayeghkaari,
    Backfill,
    HaffariChaah,
    TBM,
    keij,
    Teravers,
    Segment,
    BetonMasir
}
public enum Enum_Stations
{
    ShaftShomali,
    A2,
    B2,
    C2,
    D2,
    E2,
    F2,
    G2,
    H2,
    I2,
    J2,
    K2,
    L2,
    Depo,
    Link,
    TunelParking,
    Segment,
    HaffariShomali,
    HaffariJonoobi,
    RoosaziMasir
}

public enum Enum_EQ_Type
{
    Jaresaghil,
    Tower,
    BilMekaniki,
    Loader,
    Bolozer,
    Compressi,
    Mixer,
    Doorbin,
    Batching,
    PompBeton,
    Compressor,
    PompKafkesh,
    Ghaleb,
    Roadheader
}
public enum Enum_Completion_Type
{
    NotCompleted,
    Completed
}

public enum Enum_DR_Status
{
    Submitted,//ثبت شده
    Confirmed//تائید شده
}

public enum Enum_Weather
{
    Sunny,
    Cloudy,
    Rainy,
    Snowy
}
/// <summary>
/// ChartJS_Class writes these names verbatim as the type value in its output, so renaming a member
/// changes the generated script.
/// </summary>
public enum Chart_Type
{
    bar,
    line,
    pie,
    stackedbar
}
public enum HR_Shift
{
    Day,
    Night
}
