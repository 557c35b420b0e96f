// The part of the site's pages that these classes serve, from login to the dashboard.
// Usage: dotnet run --project example -- USER_NAME PASSWORD
// The database: the connection string in PMIS_CONNECTION, else the SQL Server stand-in on 127.0.0.1,1433.
using System;
using Project_Management_Information_System1._0;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- USER_NAME PASSWORD");
    return 2;
}
DB_BaseClass.ConnectionStringStr ??= "Server=127.0.0.1,1433; DataBase= PMIS; User Id = PMISUser; Password= example;";

var user = Users_Class.LoadUser(args[0], args[1]);
if (user.User_Code == null)
{
    Console.Error.WriteLine("Wrong user name or password.");
    return 1;
}
Log_Class.Log(user.User_Name, DateTime.Now, Parts_enum.Login, Activity_enum.Login);
Console.WriteLine($"{user.F_Name} {user.L_Name}: {Users_Class.GetAccLvlName(user.AccLvl)}, {Users_Class.GetDepName(user.DP_Name)}");

var dash = new DashboardClass();
Console.WriteLine($"Human resources: {dash.HRTotal}; equipment: {dash.EQTotal}");
Console.WriteLine($"Statement {dash.CSNumber} sent to the consultant: {dash.CSRial} Rial, {dash.CSEuro} Euro");
Console.WriteLine($"Statement {dash.CCNumber} confirmed by the consultant: {dash.CCRial} Rial, {dash.CCEuro} Euro");
Console.WriteLine($"Statement {dash.TCNumber} confirmed by the task master: {dash.TCRial} Rial, {dash.TCEuro} Euro");
Console.WriteLine($"Income: {dash.InCome}; outcome: {dash.OutCome}; profit: {dash.Profit}");
Console.WriteLine($"Physical progress: {dash.PPPAct}% actual, {dash.PPPPlan}% planned, {dash.PPPDiff}% ahead");
Console.WriteLine(dash.JScript);
return 0;
