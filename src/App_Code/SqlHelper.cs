/*
 * Runs parameterized SQLite statements. Each call opens a new connection from the Connection
 * string and disposes it before returning, so no connection is shared between calls.
 */
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace ZoomLa.SQLDAL
{
    /// <summary>
    /// SQLite 数据访问，连接字符串为 Web.config 的 Connection
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// 查询，返回结果表
        /// </summary>
        public static DataTable ExecuteTable(string sql, params SqliteParameter[] parameters)
        {
            DataTable dt = new DataTable();
            using (SqliteConnection conn = Open())
            {
                // Fill reads every row into dt before the connection is disposed, so the returned
                // table stays usable.
                new SqliteDataAdapter(Command(conn, sql, parameters)).Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 执行命令，返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(string sql, params SqliteParameter[] parameters)
        {
            using (SqliteConnection conn = Open())
            {
                // The count is returned from inside the using block, so the connection is still
                // disposed.
                return Command(conn, sql, parameters).ExecuteNonQuery();
            }
        }

        private static SqliteConnection Open()
        {
            // If no connection string is named Connection, the indexer yields null and this line
            // throws.
            SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["Connection"].ConnectionString);
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, SqliteParameter[] parameters)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            // With no parameters passed, the params array is empty and AddRange adds nothing.
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }
    }
}
