/*
 * Turns labels and a list of DataSets into the body of a Chart.js configuration object, which
 * callers wrap in braces and pass to new Chart. GenerateChartJS walks every dataset and writes its
 * values, colors and per-dataset type. It then adds the shared labels and appends the caller's
 * options string verbatim. Each list is written with a comma after every item, and the last comma
 * is cut off by dropping the final character before the closing bracket.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ChartJS_Class
{
    List<string> Labels;
    List<DataSets> datasets;
    Chart_Type GeneralChartType;
    string options;

    public ChartJS_Class()
    {
    }
    /// <summary>
    /// Only this constructor sets the fields GenerateChartJS reads; after the empty constructor
    /// they stay null.
    /// </summary>
    public ChartJS_Class(List<string> _Labels, List<DataSets> _datasets, Chart_Type _GeneralChartType, string _options)
    {
        Labels = _Labels;
        datasets = _datasets;
        GeneralChartType = _GeneralChartType;
        options = _options;
    }

    /// <summary>
    /// Output shape is type: 'pie', data: { datasets: [...], labels: [...]}, followed by options.
    /// Example: one pie dataset labeled A with data 3 and 5 and one color each gives {label: 'A',
    /// data: [3,5], backgroundColor: '...', hoverBackgroundColor: '...', type: 'pie'}.
    /// </summary>
    public string GenerateChartJS()
    {
        string type = "type: '"+ GeneralChartType.ToString() + "', ";
        string datasetsStr = " datasets: [";


        foreach (DataSets DSS in this.datasets)
        {
            datasetsStr += "{label: '" + DSS.Label + "', data: [";
            foreach(decimal D in DSS.data)
            {
                datasetsStr += D + ",";
            }
            datasetsStr = datasetsStr.Substring(0, datasetsStr.Count() - 1) + "]";

            // More than one color is written as an array with one color per data point; exactly
            // one is written as a plain string, so each color list needs at least one entry
            // because the else branch reads index 0.
            if (DSS.Backgroundcolor.Count > 1)
            {
                datasetsStr += ", backgroundColor: [";
                //Backgroundcolors
                foreach (string S in DSS.Backgroundcolor)
                    datasetsStr += "'" + S + "',";

                datasetsStr = datasetsStr.Substring(0, datasetsStr.Count() - 1) + "]";
            }
            else
            {
                datasetsStr += ", backgroundColor: '" + DSS.Backgroundcolor[0] + "'";
            }

            //hover-color
            if (DSS.Hovercolor.Count > 1)
            {
                datasetsStr += ", hoverBackgroundColor: [";
                //hover-colors
                foreach (string S in DSS.Hovercolor)
                    datasetsStr += "'" + S + "',";

                datasetsStr = datasetsStr.Substring(0, datasetsStr.Count() - 1) + "]";
            }
            else
            {
                datasetsStr += ", hoverBackgroundColor: '" + DSS.Hovercolor[0] + "'";
            }

            if (DSS.ChartType == Chart_Type.line)
                datasetsStr += ", fill: false";

            // Each dataset carries its own type, so one chart can mix kinds; line datasets also
            // get fill: false just above.
            datasetsStr += ", type: '" + DSS.ChartType.ToString() + "'},";
        }

        datasetsStr = datasetsStr.Substring(0, datasetsStr.Count() - 1) + "]";

        //Labels
        string LabelsStr = "labels: [";
        foreach(string S in this.Labels)
        {
            LabelsStr += "'" + S + "',";
        }
        LabelsStr = LabelsStr.Substring(0, LabelsStr.Count() - 1) + "]";
        //Data generating
        type += "data: {" + datasetsStr + ", " + LabelsStr + "}, "+ options;
        return type;
    }
}

public class DataSets
{
    public List<decimal> data;
    public string Label;
    public Chart_Type ChartType;

    public List<string> Backgroundcolor;
    public List<string> Hovercolor;
   

    public DataSets()
    {
        this.data = new List<decimal>();
        this.Backgroundcolor = new List<string>();
        this.Hovercolor = new List<string>();
    }
}
