using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;

namespace MojoCube.Web
{
    public class Connection
    {
        /// <summary>
        /// The site's database: ConnString in web.config.
        /// </summary>
        public static string ConnString()
        {
            return ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
        }
    }

    public class Sql
    {
        /// <summary>
        /// Runs the statements joined by |, in order: one table each.
        /// </summary>
        public static DataSet SqlQueryDS(string sql)
        {
            DataSet ds = new DataSet();
            foreach (string statement in sql.Split('|'))
                ds.Tables.Add(AccessEngine.Query(Connection.ConnString(), statement, new object[0]));
            return ds;
        }

        /// <summary>
        /// Sets Clicks to clicks + 1 on the rows of table that where names.
        /// </summary>
        public static void AddClicks(string table, string where, int clicks)
        {
            AccessEngine.Query(Connection.ConnString(), "update " + table + " set Clicks=? where " + where, new object[] { clicks + 1 });
        }
    }

    public class OledbHelper
    {
        /// <summary>
        /// Runs sql with its ? placeholders taking values in order.
        /// </summary>
        public DataTable GetDataTable(string sql, params object[] values)
        {
            return AccessEngine.Query(Connection.ConnString(), sql, values);
        }
    }

    /// <summary>
    /// A row of a table, held in the public fields named as its columns.
    /// </summary>
    public abstract class Record
    {
        /// <summary>
        /// Reads the first row that sql selects; without one the fields keep their values.
        /// </summary>
        protected void Fill(string sql, params object[] values)
        {
            DataTable dt = new OledbHelper().GetDataTable(sql, values);
            if (dt.Rows.Count > 0)
                foreach (FieldInfo field in GetType().GetFields())
                    if (dt.Columns.Contains(field.Name))
                        field.SetValue(this, Convert.ChangeType(dt.Rows[0][field.Name], field.FieldType));
        }

        /// <summary>
        /// Writes the fields as a new row of table.
        /// </summary>
        protected void Insert(string table)
        {
            FieldInfo[] fields = GetType().GetFields();
            new OledbHelper().GetDataTable("insert into " + table + " (" + string.Join(",", fields.Select(f => "[" + f.Name + "]")) + ") values (" + string.Join(",", fields.Select(f => "?")) + ")",
                fields.Select(f => f.GetValue(this)).ToArray());
        }
    }
}
