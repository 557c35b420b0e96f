/*
 * Formats a timestamp and a user activity and writes them to the Logs table through
 * DB_BaseClass.Insert. The instance constructor only fills fields, and the static Log method does
 * the writing.
 */
using System;
using System.Data.SqlClient;

namespace Project_Management_Information_System1._0
{
    public class Log_Class : DB_BaseClass
    {
        public string LogDate;
        public string LogTime;
        public string UserName;
        public Parts_enum Part;
        public Activity_enum Actvt;

        public Log_Class()
        {
        }
        public Log_Class(string _UserName, DateTime LDT, Parts_enum _Part, Activity_enum _Actvt)
        {
            UserName = _UserName;
            // The date is the year, two-digit month and two-digit day joined by backslashes, and
            // the time is 24-hour with two-digit parts.
            LogDate = LDT.Year + @"\" + LDT.Month.ToString("d2") + @"\" + LDT.Day.ToString("d2");
            LogTime = LDT.Hour.ToString("d2") + ":" + LDT.Minute.ToString("d2") + ":" + LDT.Second.ToString("d2");
            Part = _Part;
            Actvt = _Actvt;
        }

        public static void Log(string _UserName, DateTime LDT, Parts_enum _Part, Activity_enum _Actvt)
        {
            string Str = LDT.Year + @"\" + LDT.Month.ToString("d2") + @"\" + LDT.Day.ToString("d2") + " - " + 
                LDT.Hour.ToString("d2") + ":" + LDT.Minute.ToString("d2") + ":" + LDT.Second.ToString("d2") + " -- " + 
                GetLogStr(_Part, _Actvt) + "\n";

            DB_BaseClass DBB = new DB_BaseClass();

            // Six positional values go to sp_Logs_Insert: a tick count, the user, a second tick
            // count read separately, the part and activity as integers, and the text line. Both
            // tick counts come from the current clock, not from LDT.
            DBB.Insert(Table_Names.Logs, DateTime.Now.Ticks.ToString(), _UserName, DateTime.Now.Ticks.ToString(), Convert.ToInt16(_Part).ToString(),
                Convert.ToInt16(_Actvt).ToString(), Str);

        }

        public static string GetLogStr(Parts_enum _Part, Activity_enum _Actvt)
        {
            return "Part: " + _Part.ToString() + " - Activity: " + _Actvt.ToString();
        }
    }
}
