// Stand-in for the Access (Jet OLE DB) engine, which does not run here: the site's data classes open
// its SQLite file through this class (Mono.Data.Sqlite), and run Access SQL's "select top N ..." as
// SQLite's "select ... limit N". The rest of the given SQL runs as it is.
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

public static class AccessEngine
{
    private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

    /// <summary>
    /// Runs one statement, its ? placeholders taking values in order, and returns what it selects.
    /// </summary>
    public static DataTable Query(string connStr, string sql, IList values)
    {
        Match top = Top.Match(sql);
        if (top.Success)
            sql = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
        using (SqliteConnection conn = new SqliteConnection(connStr))
        using (SqliteCommand cmd = new SqliteCommand(sql, conn))
        {
            foreach (object value in values)
                cmd.Parameters.Add(new SqliteParameter { Value = value });
            DataTable dt = new DataTable();
            new SqliteDataAdapter(cmd).Fill(dt);
            return dt;
        }
    }
}
