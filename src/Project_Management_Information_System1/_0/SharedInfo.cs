/*
 * Holds a user's names and one Access_Type per application section, plus a free-form extra access
 * string. It has no logic and no constructor of its own.
 */
namespace Project_Management_Information_System1._0
{
    public class SharedInfo
    {
        public string User_FullName;
        public string User_Name;

        public Access_Type DashBoard;
        public Access_Type Statement_M;
        public Access_Type Statement_J;
        public Access_Type TarazJari;
        public Access_Type Finance;
        public Access_Type Project_Progress;
        public Access_Type Human_Resource;
        public Access_Type Equipment;
        public Access_Type Users;
        public Access_Type Setting;
        public Access_Type DailyReport;
        public string ExtraAccessOption;
        public Access_Type VirtualTour;


    }
}
