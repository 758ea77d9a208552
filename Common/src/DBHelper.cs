/*
 * Wraps ADO.NET calls against the one connection string named ConnectionString. Each public method
 * opens its own connection, runs one command or a batch, and disposes the connection before
 * returning. PrepareCommand builds every parameterised command, dropping null parameters and
 * sending null values as DBNull. Query, GetSingle and ExecuteSql clear the parameter collection
 * after use. The two transactional methods roll back only on SqlException and report that failure
 * as false, and InList builds numbered placeholders for IN lists.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Common
{
    /// <summary>
    /// 数据库访问帮助类
    /// </summary>
    public static class DBHelper
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        private static SqlCommand PrepareCommand(SqlConnection conn, SqlTransaction tran, string sql, SqlParameter[] p)
        {
            SqlCommand cmd = new SqlCommand(sql, conn, tran);
            if (p != null)
            {
                foreach (SqlParameter parm in p)
                {
                    if (parm == null) continue;
                    // This writes DBNull back into the caller's parameter object, so the object
                    // stays changed after the call.
                    if (parm.Value == null) parm.Value = DBNull.Value;
                    cmd.Parameters.Add(parm);
                }
            }
            return cmd;
        }

        public static DataSet Query(string sql, params SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = PrepareCommand(conn, null, sql, p))
            {
                DataSet ds = new DataSet();
                // Fill opens and closes the connection itself, so no Open call is needed here.
                // Each result set becomes one table in the DataSet.
                new SqlDataAdapter(cmd).Fill(ds);
                // A SqlParameter can belong to only one command's collection at a time. Clearing
                // it lets callers reuse the same parameter array in a later call.
                cmd.Parameters.Clear();
                return ds;
            }
        }

        public static DataTable GetDataTable(string sql)
        {
            // Returns only the first result set and passes no parameters.
            return Query(sql).Tables[0];
        }

        public static int ExecuteSql(string sql, params SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = PrepareCommand(conn, null, sql, p))
            {
                conn.Open();
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return rows;
            }
        }

        public static int ExecuteSQL(string sql)
        {
            return ExecuteSql(sql);
        }

        /// <summary>
        /// 事务执行多条SQL语句
        /// </summary>
        public static bool ExecuteSQL(string[] sqls)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    foreach (string sql in sqls)
                    {
                        // Null or empty entries are skipped, so an array holding only blanks
                        // commits an empty transaction and returns true.
                        if (string.IsNullOrEmpty(sql)) continue;
                        new SqlCommand(sql, conn, tran).ExecuteNonQuery();
                    }
                    tran.Commit();
                    return true;
                }
                catch (SqlException)
                {
                    // A SqlException undoes every statement already run in the batch. Other
                    // exception types propagate without this rollback.
                    tran.Rollback();
                    return false;
                }
            }
        }

        public static bool ExecuteSqlTran(string sql, SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    int rows = PrepareCommand(conn, tran, sql, p).ExecuteNonQuery();
                    tran.Commit();
                    // The transaction commits even when no row changed, but the result is then
                    // false.
                    return rows > 0;
                }
                catch (SqlException)
                {
                    tran.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// 逗号分隔的ID（可带单引号）转成参数 @id0,@id1...，加入 parameters；无ID时返回空串
        /// </summary>
        public static string InList(string ids, List<SqlParameter> parameters)
        {
            StringBuilder names = new StringBuilder();
            // For ids "'a', b,,c" with two parameters already in the list, the result is
            // "@id2,@id3,@id4" with values a, b and c. Empty pieces add nothing.
            foreach (string part in (ids ?? "").Split(','))
            {
                string id = part.Trim().Trim('\'');
                if (id.Length == 0)
                {
                    continue;
                }
                // Numbering from the list's current count keeps each new name distinct from the
                // @idN names this method added earlier to the same list.
                string name = "@id" + parameters.Count;
                if (names.Length > 0)
                {
                    names.Append(',');
                }
                names.Append(name);
                parameters.Add(new SqlParameter(name, id));
            }
            return names.ToString();
        }

        public static bool Exists(string sql, params SqlParameter[] p)
        {
            object obj = GetSingle(sql, p);
            int count;
            // True only when the scalar parses as an integer above zero. A null, DBNull,
            // non-numeric or zero result gives false.
            return obj != null && int.TryParse(obj.ToString(), out count) && count > 0;
        }

        public static object GetSingle(string sql, params SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (SqlCommand cmd = PrepareCommand(conn, null, sql, p))
            {
                conn.Open();
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                // ExecuteScalar gives null when there are no rows, and mapping DBNull to null as
                // well lets callers test one null for both cases.
                return obj == DBNull.Value ? null : obj;
            }
        }
    }
}
