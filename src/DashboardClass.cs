/*
 * Builds the dashboard figures and Chart.js script once, in the constructor, by querying the
 * database with the connection string inherited from DB_BaseClass. Human resource and equipment
 * rows become pie charts. Statement and ledger rows become formatted rial and euro strings. Recent
 * progress rows become a two-line chart, built through DataSets and ChartJS_Class.GenerateChartJS
 * like the pies. Results are left in public string fields for the caller, with JScript combining
 * the three chart configurations.
 */
using System;
using System.Collections.Generic;

public class DashboardClass : DB_BaseClass
{
    /// <summary>
    /// Members 0 to 5 are the Eq_Types numbers the equipment query groups by; the constructor reads
    /// exactly these six indexes, in this order, as the pie slices.
    /// </summary>
    public enum Eq_Types {
        Haffari_Mek,
        Haffari_Omoomi,
        Raahsazi,
        Sangin_NimeSangin,
        Sabok,
        Tajhizat
    }

    //Result Variables
    public string HRTotal;
    /// <summary>
    /// EQTotal, like HRTotal, is a sum written as a plain integer string, and both stay null when
    /// their query finds no rows.
    /// </summary>
    public string EQTotal;

    /// <summary>
    /// CS, CC and TC hold the code, rial amount and euro amount of the latest statement reaching
    /// each of three stages, taken from the Consultant_Sent, Consultant_Confirmed and
    /// TaskMaster_Confirmed columns.
    /// </summary>
    public string CSNumber;
    public string CSRial;
    public string CSEuro;

    public string CCNumber;
    public string CCRial;
    public string CCEuro;

    public string TCNumber;
    public string TCRial;
    public string TCEuro;

    public string InCome;
    public string OutCome;
    public string Profit;

    /// <summary>
    /// Progress values are the newest row's fractions times 100, kept as unformatted double
    /// strings.
    /// </summary>
    public string PPPAct;
    public string PPPPlan;
    public string PPPDiff;

    /// <summary>
    /// JScript is always set; a chart whose query returned no rows gets an empty {} configuration.
    /// </summary>
    public string JScript;

    /// <summary>
    /// Runs five queries in fixed order on one open connection, which is closed after the progress
    /// query. Chart strings are built in locals and joined into JScript at the end.
    /// </summary>
    public DashboardClass()
    {
        ChartJS_Class cJSC;
        List<DataSets> DSS = new List<DataSets>();
        List<DataSets> DSS2 = new List<DataSets>();
        List<string> labels = new List<string>();
        DataSets DS, DS2;

        //Load HR data
        using System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(ConnectionStringStr);
        con.Open();
        // Only the newest Human_Resource row by TDate is used, and its four columns are the four
        // pie slices.
        string SQLstr = @"SELECT TOP(1) T.Rasmi, T.Gharardaadi, T.Saati, T.Vazife FROM [dbo].[Human_Resource] T ORDER BY T.TDate DESC";
        System.Data.SqlClient.SqlDataAdapter SQLDA = new System.Data.SqlClient.SqlDataAdapter(SQLstr, con);
        System.Data.DataTable dt = new System.Data.DataTable();
        SQLDA.Fill(dt);

        //Chart JS variable
        string HumanResourceChartJS = "";
        if (dt.Rows.Count > 0)
        {
            System.Data.DataRow RW = dt.Rows[0];

            // All four columns are summed; for example 10, 20, 5 and 3 give HRTotal 38. Each
            // column must hold an integer, because an empty value does not convert.
            int tempTotal = 0;
            foreach (object O in RW.ItemArray)
            {
                tempTotal += Convert.ToInt32(O.ToString());
            }
            HRTotal = tempTotal.ToString();


            DS = new DataSets();
            DS.ChartType = Chart_Type.pie;

            DS.Label = "Human Resource";

            // Four background and four hover colors, one per slice, so the generator writes them
            // as arrays.
            DS.Backgroundcolor = new List<string>();
            DS.Backgroundcolor.Add("#F7464A");
            DS.Backgroundcolor.Add("#FDB45C");
            DS.Backgroundcolor.Add("#9B9BFF");
            DS.Backgroundcolor.Add("#FDB45C");

            DS.Hovercolor = new List<string>();
            DS.Hovercolor.Add("#FF5A5E");
            DS.Hovercolor.Add("#5AD3D1");
            DS.Hovercolor.Add("#9B9BFF");
            DS.Hovercolor.Add("#5AD3D1");

            DS.data = new List<decimal>();
            DS.data.Add(Convert.ToDecimal(RW.ItemArray[0].ToString()));
            DS.data.Add(Convert.ToDecimal(RW.ItemArray[1].ToString()));
            DS.data.Add(Convert.ToDecimal(RW.ItemArray[2].ToString()));
            DS.data.Add(Convert.ToDecimal(RW.ItemArray[3].ToString()));

            // Labels T1 to T4 line up with the four data values in column order.
            labels = new List<string>();
            labels.Add("T1");
            labels.Add("T2");
            labels.Add("T3");
            labels.Add("T4");
            DSS.Add(DS);

            cJSC = new ChartJS_Class(labels, DSS, Chart_Type.pie,"");
            HumanResourceChartJS = cJSC.GenerateChartJS();
        }

        //Load EQ data
        SQLstr = @"DECLARE @LastD BIGINT = (SELECT TOP 1 F.TDate FROM [dbo].[Equipments] F ORDER BY F.TDate DESC)
                            SELECT T.[Eq_Types],SUM(T.[Eq_Count]) FROM [dbo].[Equipments] T WHERE T.TDate = @LastD GROUP BY T.[Eq_Types]";
        // The query keeps only rows sharing the latest TDate and sums Eq_Count per Eq_Types; the
        // sum column has no name, so it is read by position 1.
        SQLDA = new System.Data.SqlClient.SqlDataAdapter(SQLstr, con);
        dt = new System.Data.DataTable();
        SQLDA.Fill(dt);

        //Chart JS variable
        string EquipmentsChartJS = "";
        if (dt.Rows.Count > 0)
        {
            int tempTotal = 0;
            foreach(System.Data.DataRow RW in dt.Rows)
            {
                tempTotal += Convert.ToInt32(RW[1].ToString());
            }
            EQTotal = tempTotal.ToString();

            // Fills one slot for each Eq_Types value from 0 to 5, and a type missing from the
            // result gets 0. Example: rows (0, 4) and (3, 2) give 4,0,0,2,0,0 and EQTotal 6.
            string[] array = new string[6];
            for (int i = 0;i<6;i++)
            {
                System.Data.DataRow[] RWs = dt.Select("Eq_Types = " + i);
                array[i] = (RWs.Length > 0 ? RWs[0][1].ToString() : "0");
            }
            DS = new DataSets();
            DS.ChartType = Chart_Type.pie;

            DS.Label = "Equipments";

            DS.Backgroundcolor = new List<string>();
            DS.Backgroundcolor.Add("#F7464A");
            DS.Backgroundcolor.Add("#FDB45C");
            DS.Backgroundcolor.Add("#9B9BFF");
            DS.Backgroundcolor.Add("#FDB45C");
            DS.Backgroundcolor.Add("#9B9BFF");
            DS.Backgroundcolor.Add("#FDB45C");

            DS.Hovercolor = new List<string>();
            DS.Hovercolor.Add("#FF5A5E");
            DS.Hovercolor.Add("#5AD3D1");
            DS.Hovercolor.Add("#9B9BFF");
            DS.Hovercolor.Add("#5AD3D1");
            DS.Hovercolor.Add("#9B9BFF");
            DS.Hovercolor.Add("#5AD3D1");

            DS.data = new List<decimal>();
            DS.data.Add(Convert.ToDecimal(array[0]));
            DS.data.Add(Convert.ToDecimal(array[1]));
            DS.data.Add(Convert.ToDecimal(array[2]));
            DS.data.Add(Convert.ToDecimal(array[3]));
            DS.data.Add(Convert.ToDecimal(array[4]));
            DS.data.Add(Convert.ToDecimal(array[5]));

            labels = new List<string>();
            labels.Add("E1");
            labels.Add("E2");
            labels.Add("E3");
            labels.Add("E4");
            labels.Add("E5");
            labels.Add("E6");
            DSS = new List<DataSets>();
            DSS.Add(DS);

            cJSC = new ChartJS_Class(labels, DSS, Chart_Type.pie, "");
            EquipmentsChartJS = cJSC.GenerateChartJS();
        }

        //Load Statements
        SQLstr = @"SELECT 	                        
	                        ISNULL(K2.Code,'-') CSC, ISNULL(K2.Consultant_Sent_Rial_C,0) CSRC, ISNULL(K2.Consultant_Sent_Euro_C,0) CSEC,
	                        ISNULL(K3.Code,'-') CCC,ISNULL( K3.Consultant_Confirmed_Rial_C,0) CCRC, ISNULL(K3.Consultant_Confirmed_Euro_C,0) CCEC,
	                        ISNULL(K4.Code,'-') TCC, ISNULL(K4.TaskMaster_Confirmed_Rial_C,0) TCRC, ISNULL(K4.TaskMaster_Confirmed_Euro_C,0) TCEC
                        FROM 
                        (SELECT TOP(1) F.Code, F.In_Progress_Rial_C, F.In_Progress_Euro_C FROM [dbo].[Statement_Main] F WHERE F.In_Progress_Date !=''  ORDER BY CONVERT(DECIMAL(5,1), F.Code) DESC) K1
                        LEFT JOIN 
                        (SELECT TOP(1) F.Code, F.Consultant_Sent_Rial_C, F.Consultant_Sent_Euro_C FROM [dbo].[Statement_Main] F WHERE F.Consultant_Sent_Date !='' ORDER BY CONVERT(DECIMAL(5,1), F.Code) DESC) K2 ON 1=1
                        LEFT JOIN
                        (SELECT TOP(1) F.Code, F.Consultant_Confirmed_Rial_C, F.Consultant_Confirmed_Euro_C FROM [dbo].[Statement_Main] F WHERE F.Consultant_Confirmed_Date !='' ORDER BY CONVERT(DECIMAL(5,1), F.Code) DESC) K3 ON 1=1
                        LEFT JOIN
                        (SELECT TOP(1) F.Code, F.TaskMaster_Confirmed_Rial_C, F.TaskMaster_Confirmed_Euro_C FROM [dbo].[Statement_Main] F WHERE F.TaskMaster_Confirmed_Date !='' ORDER BY CONVERT(DECIMAL(5,1), F.Code) DESC) K4 ON 1=1";
        // K1, the latest statement with an In_Progress_Date, only anchors the row, and each stage
        // is attached with LEFT JOIN ON 1=1. A missing stage yields code '-' and amounts 0, while
        // an empty K1 yields no row at all. Codes are ordered as DECIMAL(5,1), not as text.
        SQLDA = new System.Data.SqlClient.SqlDataAdapter(SQLstr, con);
        dt = new System.Data.DataTable();
        SQLDA.Fill(dt);

        if (dt.Rows.Count > 0)
        {
            System.Data.DataRow RW = dt.Rows[0];

            CSNumber = RW[0].ToString();
            // The 0,0 format adds group separators and rounds to a whole number; for example
            // 1234567.4 becomes 1,234,567 under a culture that groups with commas.
            CSRial = Convert.ToDecimal(RW[1]).ToString("0,0");
            CSEuro = Convert.ToDecimal(RW[2]).ToString("0,0");

            CCNumber = RW[3].ToString();
            CCRial = Convert.ToDecimal(RW[4]).ToString("0,0");
            CCEuro = Convert.ToDecimal(RW[5]).ToString("0,0");

            TCNumber = RW[6].ToString();
            TCRial = Convert.ToDecimal(RW[7]).ToString("0,0");
            TCEuro = Convert.ToDecimal(RW[8]).ToString("0,0");

        }


        //Last Statement
        SQLstr = @"  SELECT T1.InCome, T2.OutCome, T1.InCome - T2.OutCome Profit 
                        FROM
	                        (
		                        SELECT TOP(1) (F.TaskMaster_Confirmed_Rial_C*1.5 + F.TaskMaster_Confirmed_Euro_C) InCome 
		                        FROM [dbo].[Statement_Main] F 
		                        WHERE F.TaskMaster_Confirmed_Date !='' 
		                        ORDER BY CONVERT(DECIMAL(5,1), F.Code) DESC
	                        ) T1
                        JOIN 
	                        (
		                        SELECT SUM(T.Mande_Bedehkar - T.Mande_Bestankar) OutCome 
		                        FROM [dbo].[TarazJari] T 
		                        JOIN dbo.CostItems F ON F.Code = T.MCode
		                        WHERE T.TDate<= (
					                        SELECT TOP 1 J.Statement_Date 
					                        FROM [dbo].[Statement_Main] J 
					                        WHERE J.TaskMaster_Confirmed_Date !='' 
					                        ORDER BY CONVERT(DECIMAL(5,1), J.Code) DESC
					                        )) T2 ON 1=1";

        // T1 is the latest statement with a TaskMaster_Confirmed_Date, and its income is the rial
        // amount times 1.5 plus the euro amount. T2 sums Mande_Bedehkar minus Mande_Bestankar over
        // TarazJari rows joined to CostItems and dated up to that statement's Statement_Date. T2
        // is an aggregate without grouping, so it is one row even when nothing matches, and the
        // result has a row whenever T1 does.
        SQLDA = new System.Data.SqlClient.SqlDataAdapter(SQLstr, con);
        dt = new System.Data.DataTable();
        SQLDA.Fill(dt);

        if (dt.Rows.Count > 0)
        {
            System.Data.DataRow RW = dt.Rows[0];
            InCome = Convert.ToDecimal(RW[0]).ToString("0,0");
            // A null sum means no cost rows matched, so OutCome shows 0 and Profit falls back to
            // InCome; for example InCome 300 with no costs gives Profit 300.
            OutCome = Convert.ToDecimal(RW[1] == DBNull.Value ? 0 : RW[1]).ToString("0,0");
            Profit = Convert.ToDecimal(RW[2] == DBNull.Value ? RW[0] : RW[2]).ToString("0,0");
        }
         

        //Load Progress
        SQLstr = @"SELECT TOP 10 [TDate],[PhysSch],[PhysAct] FROM [dbo].[Progress] T WHERE T.PhysAct >0 ORDER BY T.TDate DESC";
        // Up to ten newest Progress rows with positive PhysAct are returned newest first, and
        // PhysSch and PhysAct hold fractions.
        SQLDA = new System.Data.SqlClient.SqlDataAdapter(SQLstr, con);
        dt = new System.Data.DataTable();
        SQLDA.Fill(dt);
        con.Close();

        //Chart JS variable
        string ProgressChartJS = "";
        if (dt.Rows.Count > 0)
        {

            System.Data.DataRow LastR = dt.Rows[0];
            // Summary values come from row 0, the newest row. Example: PhysSch 0.25 and PhysAct
            // 0.5 give PPPPlan 25, PPPAct 50 and PPPDiff 25.
            PPPAct = (Convert.ToDouble(LastR[2]) * 100).ToString();
            PPPPlan = (Convert.ToDouble(LastR[1]) * 100).ToString();
            PPPDiff = ((Convert.ToDouble(LastR[2]) - Convert.ToDouble(LastR[1])) * 100).ToString();

            DS = new DataSets();
            DS.ChartType = Chart_Type.line;
            DS.Label = "Planned Physical Project Progress";
            DS2 = new DataSets();
            DS2.ChartType = Chart_Type.line;
            DS2.Label = "Actual Physical Project Progress";
            DS.Backgroundcolor = new List<string>();
            DS.Backgroundcolor.Add("#F7464A");
            DS2.Backgroundcolor = new List<string>();
            DS2.Backgroundcolor.Add("#F7464A");

            DS.Hovercolor = new List<string>();
            DS.Hovercolor.Add("#FF5A5E");
            DS2.Hovercolor = new List<string>();
            DS2.Hovercolor.Add("#FF5A5E");

            DS.data = new List<decimal>();
            DS2.data = new List<decimal>();

            labels = new List<string>();
            // Rows are read from last to first so the x-axis runs from oldest to newest, with each
            // TDate as its label.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                LastR = dt.Rows[i];
                DS.data.Add(Convert.ToDecimal(LastR[1]) * 100);
                DS2.data.Add(Convert.ToDecimal(LastR[2]) * 100);
                labels.Add(LastR[0].ToString());
            }

            
            DSS2 = new List<DataSets>();
            DSS2.Add(DS);
            DSS2.Add(DS2);

            cJSC = new ChartJS_Class(labels, DSS2, Chart_Type.line,"animation:{animateScale: true}");
            ProgressChartJS = cJSC.GenerateChartJS();
        }

        // Each chart configuration is wrapped in braces here, and the page must have canvases with
        // ids chartHR, chartEQ and chartPPP.
        JScript = @" window.onload = function () {
                            var ctxHR = document.getElementById('chartHR').getContext('2d'); 
                            var ctxEQ = document.getElementById('chartEQ').getContext('2d');
                            var ctxPPP = document.getElementById('chartPPP').getContext('2d');
                            var myHR= new Chart(chartHR, {" + HumanResourceChartJS + "}); " +
                            "var myEQ = new Chart(chartEQ, {" + EquipmentsChartJS + "});" +
                            "var myPPP = new Chart(chartPPP, {" + ProgressChartJS + "}); }";
    }

    /// <summary>
    /// Maps each Eq_Types member to a fixed display string; any other value, such as an integer
    /// outside 0 to 5 cast to the enum, returns an empty string.
    /// </summary>
    public static string GetEqType(Eq_Types q)
    {
        switch (q)
        {
            case Eq_Types.Haffari_Mek:
                return "حفاری مکانیزه";
            case Eq_Types.Haffari_Omoomi:
                return "حفاری عمومی";
            case Eq_Types.Raahsazi:
                return "راه سازی";
            case Eq_Types.Sangin_NimeSangin:
                return "سنگین و نیمه سنگین";
            case Eq_Types.Sabok:
                return "سبک";
            case Eq_Types.Tajhizat:
                return "تجهیزات";
            default:
                break;
        }

        return "";
    }
}
