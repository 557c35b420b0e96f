/*
 * Loads a user row from the Users table, either by code or by matching user name and password, and
 * maps it by column position onto the public fields. Numeric columns are converted to
 * Departments_Name, Access_Levels and Access_Type values. Both loaders run parameterized queries
 * on their own connection and return a new object that stays empty when no row matches. Two static
 * helpers turn an access level or a department into fixed display text.
 */
using System;
using System.Data.SqlClient;

namespace Project_Management_Information_System1._0
{
    public class Users_Class:DB_BaseClass
    {
        /// <summary>
        /// On an object returned for a lookup that matched no row, User_Code stays null, which
        /// marks the miss.
        /// </summary>
        public string User_Code;
        public string User_Name;
        public string Pass;
        public string F_Name;
        public string L_Name;

        public Departments_Name DP_Name;
        public Access_Levels AccLvl;
        /// <summary>
        /// LastActivity keeps the column's text without parsing it.
        /// </summary>
        public string LastActivity;

        /// <summary>
        /// Each Access_Type field is cast from an integer column, and a number with no matching
        /// member is kept as that number.
        /// </summary>
        public Access_Type CBS_Mng;
        public Access_Type WBS_Mng;
        public Access_Type Statements_Mng;
        public Access_Type EQ_Mng;
        public Access_Type HR_Mng;
        public Access_Type Contracts_Mng;
        public Access_Type Progress_Mng;
        public Access_Type Financial_Mng;
        public Access_Type User_Mng;
        public Access_Type DashBoard_Mng;
        public Access_Type TarazJari_Mng;
        public Access_Type Setting_Mng;
        public Access_Type DailyReport_Mng;
        public Access_Type VirtualTour_Mng;
        public string ExtraOptionAccess;


        public Users_Class()
        {
        }

        /// <summary>
        /// Looks up one user by code, turning a null argument into an empty string before binding.
        /// With no match it returns a Users_Class whose strings are null and whose enums are 0.
        /// </summary>
        public static Users_Class LoadUser(string U_Code)
        {

            using SqlConnection con = new SqlConnection(DB_BaseClass.ConnectionStringStr);
            con.Open();

            // T.* makes the mapping below depend on column order: 0 is the code, 1 to 4 the user
            // name, password and names, 5 and 6 department and level, 7 last activity, 8 to 20
            // access values, 21 extra options and 22 the virtual tour access.
            string Q = "SELECT TOP 1 T.* FROM [dbo].[Users] T WHERE T.User_Code = @U_Code";
            SqlCommand comm = new SqlCommand(Q, con);
            // AddWithValue infers the parameter type from the string argument, so the code is sent
            // as NVarChar.
            comm.Parameters.AddWithValue("@U_Code", U_Code ?? "");
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(comm);
            da.Fill(dt);

            Users_Class us = new Users_Class();
            if (dt.Rows.Count > 0)
            {
                System.Data.DataRow dr = dt.Rows[0];

                // The code comes from the argument, not from column 0.
                us.User_Code = U_Code;
                us.User_Name = dr[1].ToString();
                us.Pass = dr[2].ToString();
                us.F_Name = dr[3].ToString();
                us.L_Name = dr[4].ToString();

                // Numeric columns go through ToString and Convert.ToInt32, so a null column reads
                // as an empty string and makes the conversion throw.
                us.DP_Name = (Departments_Name)Convert.ToInt32(dr[5].ToString());
                us.AccLvl = (Access_Levels)Convert.ToInt32(dr[6].ToString());
                us.LastActivity = dr[7].ToString();
                us.CBS_Mng = (Access_Type)Convert.ToInt32(dr[8].ToString());
                us.WBS_Mng = (Access_Type)Convert.ToInt32(dr[9].ToString());
                us.Statements_Mng = (Access_Type)Convert.ToInt32(dr[10].ToString());
                us.EQ_Mng = (Access_Type)Convert.ToInt32(dr[11].ToString());
                us.HR_Mng = (Access_Type)Convert.ToInt32(dr[12].ToString());
                us.Contracts_Mng = (Access_Type)Convert.ToInt32(dr[13].ToString());
                us.Progress_Mng = (Access_Type)Convert.ToInt32(dr[14].ToString());
                us.Financial_Mng = (Access_Type)Convert.ToInt32(dr[15].ToString());
                us.User_Mng = (Access_Type)Convert.ToInt32(dr[16].ToString());
                us.DashBoard_Mng = (Access_Type)Convert.ToInt32(dr[17].ToString());
                us.TarazJari_Mng = (Access_Type)Convert.ToInt32(dr[18].ToString());
                us.Setting_Mng = (Access_Type)Convert.ToInt32(dr[19].ToString());
                us.DailyReport_Mng = (Access_Type)Convert.ToInt32(dr[20].ToString());
                us.ExtraOptionAccess = dr[21].ToString();
                // VirtualTour_Mng is read from the last column, after the extra-options text in
                // column 21.
                us.VirtualTour_Mng = (Access_Type)Convert.ToInt32(dr[22].ToString());
            }
            con.Close();

            return us;
        }

        /// <summary>
        /// Matches user name and password together, and if several rows match only the first one
        /// returned is used. Null arguments become empty strings before binding.
        /// </summary>
        public static Users_Class LoadUser(string U_Name, string U_Pass)
        {

            using SqlConnection con = new SqlConnection(DB_BaseClass.ConnectionStringStr);
            con.Open();

            string Q = "SELECT T.*  FROM [dbo].[Users] T WHERE T.[User_Name] = @U_Name AND T.Pass = @U_Pass";
            SqlCommand comm = new SqlCommand(Q, con);
            comm.Parameters.AddWithValue("@U_Name", U_Name ?? "");
            comm.Parameters.AddWithValue("@U_Pass", U_Pass ?? "");
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(comm);
            da.Fill(dt);

            Users_Class us = new Users_Class();
            if (dt.Rows.Count > 0)
            {
                System.Data.DataRow dr = dt.Rows[0];

                // Here the code is taken from column 0, because only the name and password were
                // supplied.
                us.User_Code = dr[0].ToString();
                us.User_Name = dr[1].ToString();
                us.Pass = dr[2].ToString();
                us.F_Name = dr[3].ToString();
                us.L_Name = dr[4].ToString();

                us.DP_Name = (Departments_Name)Convert.ToInt32(dr[5].ToString());
                us.AccLvl = (Access_Levels)Convert.ToInt32(dr[6].ToString());
                us.LastActivity = dr[7].ToString();
                us.CBS_Mng = (Access_Type)Convert.ToInt32(dr[8].ToString());
                us.WBS_Mng = (Access_Type)Convert.ToInt32(dr[9].ToString());
                us.Statements_Mng = (Access_Type)Convert.ToInt32(dr[10].ToString());
                us.EQ_Mng = (Access_Type)Convert.ToInt32(dr[11].ToString());
                us.HR_Mng = (Access_Type)Convert.ToInt32(dr[12].ToString());
                us.Contracts_Mng = (Access_Type)Convert.ToInt32(dr[13].ToString());
                us.Progress_Mng = (Access_Type)Convert.ToInt32(dr[14].ToString());
                us.Financial_Mng = (Access_Type)Convert.ToInt32(dr[15].ToString());
                us.User_Mng = (Access_Type)Convert.ToInt32(dr[16].ToString());
                us.DashBoard_Mng = (Access_Type)Convert.ToInt32(dr[17].ToString());
                us.TarazJari_Mng = (Access_Type)Convert.ToInt32(dr[18].ToString());
                us.Setting_Mng = (Access_Type)Convert.ToInt32(dr[19].ToString());
                us.DailyReport_Mng = (Access_Type)Convert.ToInt32(dr[20].ToString());
                us.ExtraOptionAccess = dr[21].ToString();
                us.VirtualTour_Mng = (Access_Type)Convert.ToInt32(dr[22].ToString());
            }
            con.Close();

            return us;
        }


        /// <summary>
        /// Returns fixed display text for each Access_Levels member and an empty string for any
        /// other value, such as an integer from the database outside the enum.
        /// </summary>
        public static string GetAccLvlName(Access_Levels _acclvl)
        {
            switch (_acclvl)
            {
                case Access_Levels.Admin:
                    return "مدیر سامانه";
                case Access_Levels.Management:
                    return "مدیریت/معاونت";
                case Access_Levels.User:
                    return "کاربر";
                case Access_Levels.Operator:
                    return "اپراتور";
                case Access_Levels.DailyReporter:
                    return "گزارشگر روزانه";
                default:
                    break;
            }

            return "";
        }
        /// <summary>
        /// Follows the same pattern for Departments_Name: one fixed string per listed member, and
        /// an empty string for anything else.
        /// </summary>
        public static string GetDepName(Departments_Name dpn)
        {
            switch (dpn)
            {
                case Departments_Name.Gharargaah:
                    return "سازمان کارفرما";
                case Departments_Name.Jaltano_Ghaem:
                    return "مدیریت شرکت پیمانکار";
                case Departments_Name.Moasese_Zalritro:
                    return "مدیریت موسسه همکار";
                case Departments_Name.Moavenat_EQ:
                    return "معاونت خرید و نصب تجهیزات";
                case Departments_Name.Moavenat_Fani:
                    return "معاونت فنی و برنامه ریزی";
                case Departments_Name.Moavenat_Poshtibani:
                    return "معاونت پشتیبانی";
                case Departments_Name.Moavenat_Sakht_Istgah:
                    return "معاونت ساخت ایستگاه";
                case Departments_Name.Moavenat_Sakht_Masir:
                    return "معاونت ساخت مسیر";
                case Departments_Name.Modiriat_HR:
                    return "مدیریت منابع انسانی";
                case Departments_Name.Modiriat_Mali:
                    return "مدیریت منابع مالی";
                case Departments_Name.Modiriat_PMO:
                    return "مدیریت کنترل پروژه";
                case Departments_Name.ModirProje:
                    return "مدیریت پروژه";
                default:
                    break;
            }

            return "";
        }
    }
}
