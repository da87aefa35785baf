/*
 * Stores vendor name and URL pairs in a Vendors table over OLE DB and resolves a URL to a Vendor.
 * Each query opens its own connection through GetOpenConnection and closes it before returning.
 * FindVendor does two lookups: the name for the URL here, then the player for that name through
 * PlayerDb.
 */
using System;
using System.Data;
using System.Data.OleDb;

public class VendorData : IVendorAdmin, IVendorInfo {
    public static string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;" + 
                            @"Data Source=Game.mdb"; 
    /// <summary>
    /// Static, so every constructor call replaces it; the query methods use their own connections
    /// instead.
    /// </summary>
    public static OleDbConnection conn;

    public VendorData () {
        conn = new OleDbConnection();
        conn.ConnectionString = connStr;
    }
    public void ShowOpen (string label) {
        Console.WriteLine(label + " : Database state: " + conn.State);
    }
    private OleDbConnection GetOpenConnection() {
        OleDbConnection con = new OleDbConnection(connStr);
        con.Open();
        return con;
    }
    public string FindUrl(string name) {
        string sql = "select Url from Vendors where Name = ?";
        string url;
        OleDbConnection con = GetOpenConnection();
        OleDbCommand cmd = new OleDbCommand(sql, con);

        // OLE DB binds parameters to each ? by position, so the @Name label is not matched against
        // the SQL.
        cmd.Parameters.Add("@Name", name);
        IDataReader reader = cmd.ExecuteReader();
        if (reader.Read())
            url = (string)reader["Url"];
        else
            url = null;
        reader.Close(); 
        con.Close();
        return (url);
    }
    public string AddUrl(string name, string url) {
        // Without a column list the two values fill the table's columns in their defined order, so
        // that order decides where name and url land.
        string sql = "insert into Vendors values (?, ?)";
        OleDbConnection con = GetOpenConnection();
        OleDbCommand cmd = new OleDbCommand(sql, con);

        cmd.Parameters.Add("@Name", name);
        cmd.Parameters.Add("@Url", url);
        int numRows;
        try {
            numRows = cmd.ExecuteNonQuery();
        } finally {
            con.Close();
        }
        // Exactly one inserted row means success; any other count is reported as text.
        if (numRows == 1) 
            return "OK";
        else
            return "" + numRows + " rows updated";
    }
    public string DeleteUrl(string name) {
        string sql = "delete from Vendors where Name = ?";
        OleDbConnection con = GetOpenConnection();
        OleDbCommand cmd = new OleDbCommand(sql, con);

        cmd.Parameters.Add("@Name", name);
        int numRows = cmd.ExecuteNonQuery();
        con.Close();
        // An unknown name deletes nothing and yields "0 rows updated".
        if (numRows == 1) 
            return "OK";
        else
            return "" + numRows + " rows updated";
    }
    public Vendor FindVendor(string url) {
        string sql = "select Name from Vendors where Url = ?";
        OleDbConnection con = GetOpenConnection();
        OleDbCommand cmd = new OleDbCommand(sql, con);

        cmd.Parameters.Add("@Url", url);
        IDataReader reader = cmd.ExecuteReader();
        if (!reader.Read()) {
            reader.Close();
            con.Close();
            return null;
        } else {
            string name = (string) reader["Name"];
            Vendor vend;
            IPlayerAdmin pa = new PlayerDb();
            Player play = pa.FindPlayer(name);
            // A URL whose name has no player yields null, the same as an unknown URL.
            if (play == null) 
                vend = null;
            else
                vend = new Vendor(play, url);
            reader.Close();
            con.Close();
            return vend;
        }
    }
}
