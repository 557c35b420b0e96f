/*
 * Runs stored procedures named after a Table_Names member, opening a new connection for each call
 * from the PMIS_CONNECTION environment variable. Insert and AddUpdate pass their arguments
 * positionally as @p0, @p1 and so on, while Delete passes a single code.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

public class DB_BaseClass
{

    public static string ConnectionStringStr = Environment.GetEnvironmentVariable("PMIS_CONNECTION");

    public int Insert(Table_Names TN, params string[] p)
    {
        string tableName = TN.ToString();
        using SqlConnection con = new SqlConnection(ConnectionStringStr);
        con.Open();
        // Example: Insert(Table_Names.Logs, a, b, c) runs Execute dbo.sp_Logs_Insert @p0 , @p1 ,
        // @p2 with a, b and c bound in that order. Argument order must therefore match the
        // procedure's parameter order, and @p0 always appears, so at least one value is needed.
        string q = @"Execute dbo.sp_" + tableName + "_Insert @p0 ";
        for (int i = 1; i < p.Count(); i++)
        {
            q += ", @p" + i + " ";
        }
        SqlCommand comm = new SqlCommand(q, con);
        for (int i = 0; i < p.Count(); i++)
        {
            // Every value is sent as NVarChar, and a null argument becomes an empty string.
            comm.Parameters.Add("@p" + i, SqlDbType.NVarChar).Value = p[i] ?? "";
        }

        int effected = comm.ExecuteNonQuery();
        con.Close();

        return effected;
    }
    public int Delete(Table_Names TN, string Code)
    {
        string tableName = TN.ToString();
        using SqlConnection con = new SqlConnection(ConnectionStringStr);
        con.Open();
        string q = @"Execute dbo.sp_" + tableName + "_Delete @Code";
        SqlCommand comm = new SqlCommand(q, con);
        comm.Parameters.Add("@Code", SqlDbType.VarChar).Value = Code ?? "";

        int effected = comm.ExecuteNonQuery();
        con.Close();

        return effected;
    }
    public int AddUpdate(Table_Names TN, params string[] p)
    {

        string tableName = TN.ToString();
        using SqlConnection con = new SqlConnection(ConnectionStringStr);
        con.Open();
        string q = @"Execute dbo.sp_" + tableName + "_AddUpdate @p0 ";
        for (int i = 1; i < p.Count(); i++)
        {
            q += ", @p" + i + " ";
        }
        SqlCommand comm = new SqlCommand(q, con);
        for (int i = 0; i < p.Count(); i++)
        {
            comm.Parameters.Add("@p" + i, SqlDbType.NVarChar).Value = p[i] ?? "";
        }

        int effected = comm.ExecuteNonQuery();
        con.Close();

        return effected;
    }
}
