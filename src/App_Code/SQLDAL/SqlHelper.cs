/*
 * Runs SQLite statements and maps between model objects and rows by name. GetParameters turns each
 * public field into an @field parameter. ExecuteTable runs SQL on a new connection taken from the
 * "Connection String" setting and buffers the rows into a DataTable. FillModel reads the first
 * result row back into the same-named fields.
 */
namespace ZoomLa.SQLDAL
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Reflection;
    using Mono.Data.Sqlite;

    /// <summary>SQLite 数据访问: 模型的公共字段与同名列、同名参数对应</summary>
    public class SqlHelper
    {
        public static DataTable ExecuteTable(string sql, params SqliteParameter[] sp)
        {
            DataTable dt = new DataTable();
            // Each call opens and disposes its own connection, so last_insert_rowid only sees
            // inserts made within the same sql text.
            using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["Connection String"].ConnectionString))
            {
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                cmd.Parameters.AddRange(sp);
                // Fill opens the closed connection itself, and a statement that returns no rows
                // leaves dt empty.
                new SqliteDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        public static SqliteParameter[] GetParameters(object model)
        {
            List<SqliteParameter> sp = new List<SqliteParameter>();
            // Every public field becomes a parameter, even if the SQL doesn't use it.
            foreach (FieldInfo f in model.GetType().GetFields())
                sp.Add(new SqliteParameter("@" + f.Name, f.GetValue(model)));
            return sp.ToArray();
        }

        /// <summary>查出的第一行按同名列填入模型</summary>
        public static void FillModel(object model, string sql, params SqliteParameter[] sp)
        {
            DataTable dt = ExecuteTable(sql, sp);
            // When there is no row, the model is left untouched, and a NULL column keeps the
            // field's current value.
            if (dt.Rows.Count > 0)
                foreach (FieldInfo f in model.GetType().GetFields())
                    if (dt.Rows[0][f.Name] != DBNull.Value)
                        f.SetValue(model, Convert.ChangeType(dt.Rows[0][f.Name], f.FieldType));
        }
    }
}
