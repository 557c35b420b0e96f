using System.Collections.Generic;
using Project_Management_Information_System1._0;
using Xunit;

public class ClassTests
{
    [Fact]
    public void GenerateChartJS_writes_the_datasets_and_labels()
    {
        var pie = new DataSets { Label = "P", ChartType = Chart_Type.pie, data = { 1, 2, 3 } };
        pie.Backgroundcolor.AddRange(new[] { "#1", "#2", "#3" });
        pie.Hovercolor.AddRange(new[] { "#4", "#5", "#6" });
        var line = new DataSets { Label = "L", ChartType = Chart_Type.line, data = { 4, 5, 6 } };
        line.Backgroundcolor.Add("#7");
        line.Hovercolor.Add("#8");

        var chart = new ChartJS_Class(new List<string> { "a", "b", "c" }, new List<DataSets> { pie, line }, Chart_Type.bar, "responsive: true");

        Assert.Equal("type: 'bar', data: { datasets: [{label: 'P', data: [1,2,3], backgroundColor: ['#1','#2','#3'], " +
            "hoverBackgroundColor: ['#4','#5','#6'], type: 'pie'},{label: 'L', data: [4,5,6], backgroundColor: '#7', " +
            "hoverBackgroundColor: '#8', fill: false, type: 'line'}], labels: ['a','b','c']}, responsive: true", chart.GenerateChartJS());
    }

    [Fact]
    public void Display_names()
    {
        Assert.Equal("راه سازی", DashboardClass.GetEqType(DashboardClass.Eq_Types.Raahsazi));
        Assert.Equal("مدیریت/معاونت", Users_Class.GetAccLvlName(Access_Levels.Management));
        Assert.Equal("گزارشگر روزانه", Users_Class.GetAccLvlName(Access_Levels.DailyReporter));
        Assert.Equal("مدیریت شرکت پیمانکار", Users_Class.GetDepName(Departments_Name.Jaltano_Ghaem));
        Assert.Equal("مدیریت موسسه همکار", Users_Class.GetDepName(Departments_Name.Moasese_Zalritro));
    }

    [Fact]
    public void GetLogStr_names_the_part_and_activity()
    {
        Assert.Equal("Part: User_Management - Activity: Delete", Log_Class.GetLogStr(Parts_enum.User_Management, Activity_enum.Delete));
    }
}
