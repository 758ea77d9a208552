/*
 * Stores company phone book entries in RENDATIX_PhoneBook. Single-row add, update and delete use
 * position-indexed typed parameters. Paging returns one page plus the total match count. Excel
 * import inserts every sheet row inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Model;
using Common;
using System.Data;


namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_PhoneBook
    /// </summary>
    public class RENDATIX_D_PhoneBook
    {
        public RENDATIX_D_PhoneBook()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_PhoneBook model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_PhoneBook(");
            strSql.Append("Name,Sex,Department,Phone,Email,Remarks,State,FounderUser,serviceID,TimeStr)");
            strSql.Append(" values (");
            strSql.Append("@Name,@Sex,@Department,@Phone,@Email,@Remarks,@State,@FounderUser,@serviceID,@TimeStr)");
            // Values are assigned by array index below, so this order must match the assignments.
            SqlParameter[] parameters = {
                    new SqlParameter("@Name", SqlDbType.NVarChar,50),
                    new SqlParameter("@Sex", SqlDbType.NVarChar,10),
                    new SqlParameter("@Department", SqlDbType.NVarChar,200),
                    new SqlParameter("@Phone", SqlDbType.NVarChar,50),
                    new SqlParameter("@Email", SqlDbType.NVarChar,100),
                    new SqlParameter("@Remarks", SqlDbType.NVarChar,500),
                    new SqlParameter("@State", SqlDbType.NVarChar,10),
                    new SqlParameter("@FounderUser", SqlDbType.NVarChar,50),
                    new SqlParameter("@serviceID", SqlDbType.NVarChar,50),
                    new SqlParameter("@TimeStr", SqlDbType.DateTime)};
            // Null model values are stored as NULL, not "".
            parameters[0].Value = (object)model.Name ?? DBNull.Value;
            parameters[1].Value = (object)model.Sex ?? DBNull.Value;
            parameters[2].Value = (object)model.Department ?? DBNull.Value;
            parameters[3].Value = (object)model.Phone ?? DBNull.Value;
            parameters[4].Value = (object)model.Email ?? DBNull.Value;
            parameters[5].Value = (object)model.Remarks ?? DBNull.Value;
            parameters[6].Value = (object)model.State ?? DBNull.Value;
            parameters[7].Value = (object)model.FounderUser ?? DBNull.Value;
            parameters[8].Value = (object)model.serviceID ?? DBNull.Value;
            // TimeStr comes from the caller here, whereas ImportCous uses getdate().
            parameters[9].Value = (object)model.TimeStr ?? DBNull.Value;

            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 更新一条数据（不改创建人和服务号）
        /// </summary>
        public bool Update(Model.RENDATIX_M_PhoneBook model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_PhoneBook set ");
            strSql.Append("Name=@Name,");
            strSql.Append("Sex=@Sex,");
            strSql.Append("Department=@Department,");
            strSql.Append("Phone=@Phone,");
            strSql.Append("Email=@Email,");
            strSql.Append("Remarks=@Remarks,");
            strSql.Append("State=@State");
            // FounderUser, serviceID, TimeStr and FromUser are not changed.
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@Name", SqlDbType.NVarChar,50),
                    new SqlParameter("@Sex", SqlDbType.NVarChar,10),
                    new SqlParameter("@Department", SqlDbType.NVarChar,200),
                    new SqlParameter("@Phone", SqlDbType.NVarChar,50),
                    new SqlParameter("@Email", SqlDbType.NVarChar,100),
                    new SqlParameter("@Remarks", SqlDbType.NVarChar,500),
                    new SqlParameter("@State", SqlDbType.NVarChar,10),
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = (object)model.Name ?? DBNull.Value;
            parameters[1].Value = (object)model.Sex ?? DBNull.Value;
            parameters[2].Value = (object)model.Department ?? DBNull.Value;
            parameters[3].Value = (object)model.Phone ?? DBNull.Value;
            parameters[4].Value = (object)model.Email ?? DBNull.Value;
            parameters[5].Value = (object)model.Remarks ?? DBNull.Value;
            parameters[6].Value = (object)model.State ?? DBNull.Value;
            // A null ID is sent as NULL, which matches no row, so Update returns false.
            parameters[7].Value = (object)model.ID ?? DBNull.Value;

            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_PhoneBook ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            // A null ID matches no row, so Delete returns false.
            parameters[0].Value = (object)ID ?? DBNull.Value;

            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_PhoneBook ");
            List<SqlParameter> parameters = new List<SqlParameter>();
            // When DBHelper.InList yields an empty string, nothing is run and false is returned.
            string list = DBHelper.InList(IDlist, parameters);
            if (list.Length == 0) return false;
            strSql.Append(" where ID in (" + list + ")  ");
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters.ToArray());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby must not be null. It is prefixed with "T.", so it must be a phone book
                // column.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            // Style 20 normally yields "yyyy-mm-dd hh:mi:ss", but varchar(16) cuts it to
            // "yyyy-mm-dd hh:mi", so seconds are dropped. FromUser is read here but never written
            // by this class.
            strSql.Append(")AS Row, T.ID,T.Name,T.Sex,T.Department,T.Phone,T.Email,T.Remarks,T.State,T.FounderUser,T.FromUser,T.serviceID,CONVERT(varchar(16), T.TimeStr, 20) as TimeStr from RENDATIX_PhoneBook T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The total is found by running the full unpaged query and counting its rows, before
            // the page filter is appended.
            DataSet dsTotal = DBHelper.Query(strSql.ToString());
            total = dsTotal.Tables[0].Rows.Count;
            // 1-based and inclusive. For example, 1 and 15 give the first 15 rows, in the
            // ROW_NUMBER order.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// Excel导入通讯录（列：1姓名，2电话，3性别，4部门，5邮箱，6备注）
        /// </summary>
        public bool ImportCous(DataTable dt, string serviceID, string state, string userID)
        {
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                try
                {
                    // Starts at row 0 and skips nothing, so a header row still in dt is inserted
                    // as an entry.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        using (SqlCommand command = new SqlCommand("insert into RENDATIX_PhoneBook(Name,Phone,Sex,Department,Email,Remarks,State,FounderUser,serviceID,TimeStr) values (@Name,@Phone,@Sex,@Department,@Email,@Remarks,@State,@FounderUser,@serviceID,getdate())", conn, tran))
                        {
                            // Sheet column j + 1 fills names[j], so column 1 is the name, column 2
                            // the phone and column 6 the remarks. Column 0 is never read.
                            string[] names = { "@Name", "@Phone", "@Sex", "@Department", "@Email", "@Remarks" };
                            for (int j = 0; j < names.Length; j++)
                            {
                                // Columns the sheet lacks are stored as "".
                                string val = j + 1 < dt.Columns.Count ? dt.Rows[i][j + 1].ToString().Trim() : "";
                                // All six sheet values are sent as NVarChar(500), whatever size
                                // the single-row Add uses.
                                command.Parameters.Add(new SqlParameter(names[j], SqlDbType.NVarChar, 500)).Value = val;
                            }
                            command.Parameters.Add(new SqlParameter("@State", SqlDbType.NVarChar, 10)).Value = state ?? "";
                            command.Parameters.Add(new SqlParameter("@FounderUser", SqlDbType.NVarChar, 50)).Value = userID ?? "";
                            command.Parameters.Add(new SqlParameter("@serviceID", SqlDbType.NVarChar, 50)).Value = serviceID ?? "";
                            command.ExecuteNonQuery();
                        }
                    }
                    // Commits only after every row has been inserted.
                    tran.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    //回滚事务
                    tran.Rollback();
                    // Any exception rolls back all rows inserted so far, so an import is stored
                    // whole or not at all.
                    return false;
                }
            }
        }
        #endregion  ExtensionMethod
    }
}
