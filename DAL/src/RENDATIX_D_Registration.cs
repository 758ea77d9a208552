/*
 * Handles company registration records in RENDATIX_Z_CompanyInformation: add, update, delete,
 * exists, lookup and paging queries through DBHelper, plus a multi-table sign-up routine. Addzhuce
 * prepares the sign-up. It copies the selected template menu rows into insert statements tagged
 * with the new service ID, and picks how many user accounts to create from the first row of
 * RENDATIX_All_FreeUserNumber. ZhuCe then runs everything in one transaction: the caller's company
 * and department SQL, the menu copies, a role holding every copied permission, the generated
 * users, and an update to the encrypted running user total. CheckNum screens generated usernames
 * for runs of digits.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Transactions;
using Common;
using Model;
namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_Registration
    /// </summary>
    public class RENDATIX_D_Registration
    {
        public RENDATIX_D_Registration()
        { }
        #region  BasicMethod


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_Registration model)
        {
            // Every column, including ID and TimeStr, comes from the model, so the caller must
            // supply the key. Balance is bound as text, not as a number.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_Z_CompanyInformation(");
            strSql.Append("ID,Name,Address,Contacts,DomainName,Email,Logo,Balance,ServiceID,TimeStr)");
            strSql.Append(" values (");
            strSql.Append("@ID,@Name,@Address,@Contacts,@DomainName,@Email,@Logo,@Balance,@ServiceID,@TimeStr)");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,50),
					new SqlParameter("@Name", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,50),
					new SqlParameter("@Contacts", SqlDbType.NVarChar,50),
					new SqlParameter("@DomainName", SqlDbType.NVarChar,50),
					new SqlParameter("@Email", SqlDbType.NVarChar,50),
					new SqlParameter("@Logo", SqlDbType.NVarChar,50),
					new SqlParameter("@Balance", SqlDbType.NVarChar,50),
					new SqlParameter("@ServiceID", SqlDbType.NVarChar,50),
					new SqlParameter("@TimeStr", SqlDbType.DateTime)};
            parameters[0].Value = model.ID;
            parameters[1].Value = model.Name;
            parameters[2].Value = model.Address;
            parameters[3].Value = model.Contacts;
            parameters[4].Value = model.DomainName;
            parameters[5].Value = model.Email;
            parameters[6].Value = model.Logo;
            parameters[7].Value = model.Balance;
            parameters[8].Value = model.ServiceID;
            parameters[9].Value = model.TimeStr;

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
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_Registration model)
        {
            StringBuilder strSql = new StringBuilder();
            // Overwrites every column except ID for the row with model.ID. The method returns
            // false when no row matches.
            strSql.Append("update RENDATIX_Z_CompanyInformation set ");
            strSql.Append("Name=@Name,");
            strSql.Append("Address=@Address,");
            strSql.Append("Contacts=@Contacts,");
            strSql.Append("DomainName=@DomainName,");
            strSql.Append("Email=@Email,");
            strSql.Append("Logo=@Logo,");
            strSql.Append("Balance=@Balance,");
            strSql.Append("ServiceID=@ServiceID,");
            strSql.Append("TimeStr=@TimeStr");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Name", SqlDbType.NVarChar,50),
					new SqlParameter("@Address", SqlDbType.NVarChar,50),
					new SqlParameter("@Contacts", SqlDbType.NVarChar,50),
					new SqlParameter("@DomainName", SqlDbType.NVarChar,50),
					new SqlParameter("@Email", SqlDbType.NVarChar,50),
					new SqlParameter("@Logo", SqlDbType.NVarChar,50),
					new SqlParameter("@Balance", SqlDbType.NVarChar,50),
					new SqlParameter("@ServiceID", SqlDbType.NVarChar,50),
					new SqlParameter("@TimeStr", SqlDbType.DateTime),
					new SqlParameter("@ID", SqlDbType.NVarChar,50)};
            parameters[0].Value = model.Name;
            parameters[1].Value = model.Address;
            parameters[2].Value = model.Contacts;
            parameters[3].Value = model.DomainName;
            parameters[4].Value = model.Email;
            parameters[5].Value = model.Logo;
            parameters[6].Value = model.Balance;
            parameters[7].Value = model.ServiceID;
            parameters[8].Value = model.TimeStr;
            parameters[9].Value = model.ID;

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
            // Deleting an absent ID affects no rows and returns false.
            strSql.Append("delete from RENDATIX_Z_CompanyInformation ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,50)			};
            parameters[0].Value = ID;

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
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            SqlParameter[] parameters = { new SqlParameter("@ID", SqlDbType.NVarChar, 50) };
            parameters[0].Value = ID;
            // The ID is bound as a parameter, and DBHelper.Exists decides what the count means.
            return DBHelper.Exists("select count(1) from RENDATIX_Z_CompanyInformation where ID=@ID", parameters);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // InList turns the comma-separated IDlist into placeholder text for the IN clause,
            // with the parameters collected in the list passed to it. When that text is empty, the
            // method returns false without running a delete.
            string list = DBHelper.InList(IDlist, parameters);
            if (list.Length == 0) return false;
            return DBHelper.ExecuteSql("delete from RENDATIX_Z_CompanyInformation where ID in (" + list + ")", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_Registration GetModel(string ID)
        {
            SqlParameter[] parameters = { new SqlParameter("@ID", SqlDbType.NVarChar, 50) };
            parameters[0].Value = ID;
            // top 1 means only the first match is mapped. With no match, the method returns null
            // rather than throwing.
            DataSet ds = DBHelper.Query("select top 1 ID,Name,Address,Contacts,DomainName,Email,Logo,Balance,ServiceID,TimeStr from RENDATIX_Z_CompanyInformation where ID=@ID", parameters);
            return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_Registration DataRowToModel(DataRow row)
        {
            RENDATIX_M_Registration model = new RENDATIX_M_Registration();
            // ToString turns a DBNull column into an empty string, so the text fields are never
            // null after mapping.
            model.ID = row["ID"].ToString();
            model.Name = row["Name"].ToString();
            model.Address = row["Address"].ToString();
            model.Contacts = row["Contacts"].ToString();
            model.DomainName = row["DomainName"].ToString();
            model.Email = row["Email"].ToString();
            model.Logo = row["Logo"].ToString();
            model.Balance = row["Balance"].ToString();
            model.ServiceID = row["ServiceID"].ToString();
            // TimeStr is set only when the column has a value; otherwise it keeps the model's
            // default. The value is parsed back from its string form, so it passes through the
            // current culture's date format both ways.
            if (row["TimeStr"] != DBNull.Value)
            {
                model.TimeStr = DateTime.Parse(row["TimeStr"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Top 0 skips the TOP clause and an empty order skips ORDER BY, so every row matching
            // strWhere comes back in no set order.
            return GetList(0, strWhere, "");
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder("select ");
            // strWhere and filedOrder are trimmed, so null for either throws. Both are appended as
            // SQL text. For example, Top 5 with strWhere "Balance > 0" gives select top 5 ...
            // where Balance > 0.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" ID,Name,Address,Contacts,DomainName,Email,Logo,Balance,ServiceID,TimeStr FROM RENDATIX_Z_CompanyInformation ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            if (filedOrder.Trim() != "")
            {
                strSql.Append(" order by " + filedOrder);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            string sql = "select count(1) FROM RENDATIX_Z_CompanyInformation" + (strWhere.Trim() != "" ? " where " + strWhere : "");
            // If GetSingle yields null, Convert.ToInt32 turns it into 0.
            return Convert.ToInt32(DBHelper.GetSingle(sql));
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            StringBuilder strSql = new StringBuilder();
            // Without an orderby, rows are numbered by ID descending. Row starts at 1 and BETWEEN
            // is inclusive, so startIndex 1 and endIndex 10 return the first ten rows.
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (order by " + (orderby.Trim() != "" ? orderby : "T.ID desc") + ")AS Row, T.*  from RENDATIX_Z_CompanyInformation T ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT WHERE TT.Row between " + startIndex + " and " + endIndex);
            return DBHelper.Query(strSql.ToString());
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        public string Addzhuce(string addzhuce, string serviceid, string addbumen, string Contacts, string Email, string Phone)
        {
            string addjuese = "";
            System.Data.DataTable dt = new System.Data.DataTable();
            // Only template rows with frees = '0' and TorF != '0' are copied. Each becomes one
            // INSERT into RENDATIX_Tree with the same ID and values but serviceID replaced. All of
            // them are joined into one semicolon-separated batch.
            dt = DBHelper.GetDataTable("select ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,frees,money,icon,v from RENDATIX_Tree_Fun where frees = '0' and TorF != '0'");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                addjuese += "insert into RENDATIX_Tree(ID,ValueStr,TextShow,navigateURL,parentID,functionList,sorter,serviceID,frees,money,icon,v) VALUES ('" + dt.Rows[i]["ID"].ToString() + "','" + dt.Rows[i]["ValueStr"].ToString() + "','" + dt.Rows[i]["TextShow"].ToString() + "','" + dt.Rows[i]["navigateURL"].ToString() + "','" + dt.Rows[i]["parentID"].ToString() + "','" + dt.Rows[i]["functionList"].ToString() + "','" + dt.Rows[i]["sorter"].ToString() + "','" + serviceid + "','" + dt.Rows[i]["frees"].ToString() + "','" + dt.Rows[i]["money"].ToString() + "','" + dt.Rows[i]["icon"].ToString() + "','" + dt.Rows[i]["v"].ToString() + "');";
            }
            // datediff(dd, TimeEnd, getdate()) is the number of days since TimeEnd. It is positive
            // once TimeEnd has passed and zero or negative until then.
            string sql = "select ID,UserNumber,TimeEnd,ActivitiesNumber,State,datediff(dd,TimeEnd,getdate()) as Time from RENDATIX_All_FreeUserNumber";

            System.Data.DataTable dtt = new System.Data.DataTable();
            dtt = DBHelper.GetDataTable(sql);
            string userNumber = "";
            // Only the first row is read, and an empty table throws on Rows[0]. State "0" always
            // uses UserNumber. Otherwise, Time 3 picks UserNumber, while Time 0 or -2 picks
            // ActivitiesNumber.
            if (dtt.Rows[0]["State"].ToString() == "0")
            {
                userNumber = dtt.Rows[0]["UserNumber"].ToString();
            }
            else
            {
                if (Convert.ToInt32(dtt.Rows[0]["Time"].ToString()) > 0)
                {
                    userNumber = dtt.Rows[0]["UserNumber"].ToString();
                }
                else
                {
                    userNumber = dtt.Rows[0]["ActivitiesNumber"].ToString();
                }
            
            }
                // The company SQL (addzhuce) and department SQL (addbumen) come from the caller
                // unchanged. ZhuCe's "True" or "False" is passed back as the result.
                return ZhuCe(addzhuce, addjuese, serviceid, userNumber, addbumen, Contacts, Email, Phone).ToString(); ;
        }
        /// <summary>
        /// 开启事务插入
        /// </summary>
        public static string ZhuCe(string addzhuce, string addjuese, string serviceid, string yonghushu, string addbumen, string Contacts, string Email, string Phone)
        {
            // Every step runs on one connection and SqlTransaction inside a TransactionScope, and
            // both are committed only after the final update. A SqlException rolls back and
            // returns "False". Any other exception propagates without a commit.
            using (SqlConnection conn = new SqlConnection(DBHelper.ConnectionString))
            {
                using (TransactionScope scope = new TransactionScope())
                {

                    if (conn.State != ConnectionState.Open) conn.Open();
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = conn;
                        //开启一个事务 
                        SqlTransaction sqltran = null;
                        sqltran = conn.BeginTransaction();
                        sqlCmd.Transaction = sqltran;
                        sqlCmd.CommandType = CommandType.Text;
                        try
                        {
                            //插入注册
                            sqlCmd.CommandText = addzhuce;
                            sqlCmd.ExecuteNonQuery();
                            sqlCmd.CommandText = addjuese;
                            sqlCmd.ExecuteNonQuery();

                            //插入部门
                            sqlCmd.CommandText = addbumen;
                            sqlCmd.ExecuteNonQuery();
                            // These parameters stay on sqlCmd, so every later statement, including
                            // each adapter built from sqlCmd, can use @serviceID, @Contacts,
                            // @Email and @Phone.
                            sqlCmd.Parameters.AddWithValue("@serviceID", serviceid ?? "");
                            sqlCmd.Parameters.AddWithValue("@Contacts", Contacts ?? "");
                            sqlCmd.Parameters.AddWithValue("@Email", Email ?? "");
                            sqlCmd.Parameters.AddWithValue("@Phone", Phone ?? "");
                            //插入角色
                            sqlCmd.CommandText = "select ID,functionList from RENDATIX_Tree where serviceID = @serviceID ";
                            SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
                            System.Data.DataTable dts = new System.Data.DataTable();
                            da.Fill(dts);
                            string hasPermission = "";
                            // Joins each row's functionList with commas. For example, "1,2" and
                            // "7" give "1,2,7". With no rows, the role gets an empty permission
                            // string.
                            for (int i = 0; i < dts.Rows.Count; i++)
                            {

                                if (!(i == dts.Rows.Count - 1))
                                {
                                    hasPermission += dts.Rows[i]["functionList"].ToString() + ",";
                                }
                                else
                                {
                                    hasPermission += dts.Rows[i]["functionList"].ToString();
                                }
                            }
                            // The new role is named '超级管理员' and holds every permission collected
                            // above.
                            string sqljs = " insert into RENDATIX_Role (roleName,permission,serviceID,deleteYes) values ('超级管理员','" + hasPermission + "',@serviceID,'0')";
                            sqlCmd.CommandText = sqljs;
                            sqlCmd.ExecuteNonQuery();
                            // The role id is read back by service ID and the first returned row is
                            // used. If no row comes back, Rows[0] throws.
                            sqlCmd.CommandText = "select id from RENDATIX_Role where serviceID=@serviceID ";
                            SqlDataAdapter das = new SqlDataAdapter(sqlCmd);
                            System.Data.DataTable dr = new System.Data.DataTable();
                            das.Fill(dr);
                            string id = dr.Rows[0]["id"].ToString();
                            //插入用户
                            int yhs = Convert.ToInt32(yonghushu);
                            sqlCmd.CommandText = "select ID,MaximumUserValue from RENDATIX_All_FreeUserNumber";
                            SqlDataAdapter dax = new SqlDataAdapter(sqlCmd);
                            System.Data.DataTable xx = new System.Data.DataTable();
                            dax.Fill(xx);
                            // MaximumUserValue is stored encrypted, so it is decrypted before
                            // being read as the current total. Only the first row is used, and its
                            // ID is kept for the final update.
                            string xinyonghushu = DESEncrypt.Decrypt(xx.Rows[0]["MaximumUserValue"].ToString());
                            int xinycount = Convert.ToInt32(xinyonghushu);
                            string tableID = xx.Rows[0]["ID"].ToString();
                            //用户密码
                            string userMM = DESEncrypt.Encrypt("123456");
                            for (int i = 0; i < yhs; i++)
                            {
                                Random r = new Random();
                                int maxValue = 1000000;
                                int minValue = 100000;
                                // Next's upper bound is exclusive, so candidates run from 100000
                                // to 999999 and always have six digits.
                                int result = r.Next(minValue, maxValue);
                                string ss = "";
                                string aa = "";

                                string flag = "True";
                                string mihanB = "True";
                                int ints = 0;
                                ss = result.ToString();
                                aa = ss.PadLeft(6, '0');

                                // Keeps drawing until a candidate passes every test: no digit 4,
                                // no "13" anywhere, no run flagged by CheckNum, and no existing
                                // RENDATIX_User with that name. For example, 245678 fails on the
                                // 4, 613579 on the 13, and 567890 on 567.
                                for (int ii = 0; flag == "True"; ii++)
                                {
                                    string scount = (aa.ToCharArray().Count(a => a.ToString() == "4")).ToString();
                                    ints = aa.IndexOf("13");
                                    mihanB = CheckNum(aa).ToString();
                                    //重复
                                    sqlCmd.CommandText = "select ID,userName from RENDATIX_User where userName = '" + aa + "'";
                                    SqlDataAdapter dar = new SqlDataAdapter(sqlCmd);
                                    System.Data.DataTable cox = new System.Data.DataTable();
                                    dar.Fill(cox);
                                    if (scount != "0" || mihanB == "True" || cox.Rows.Count > 0 || ints > -1)
                                    {
                                        result = r.Next(minValue, maxValue);
                                        ss = result.ToString();
                                        aa = ss.PadLeft(6, '0');
                                    }
                                    else
                                    {
                                        flag = "False";
                                    }
                                }

                                // The first account gets the new role id, state '1', Activation
                                // '1' and the caller's contact, email and phone. Every later
                                // account is inserted with no role, state '0', Activation '0' and
                                // a blank userXM.
                                if (i == 0)
                                {
                                    sqljs = " insert into RENDATIX_User (userName,userMM,serviceID,belongRole,[state],[sort],Activation,userXM,Email,phone) values ('" + aa + "','" + userMM + "',@serviceID,'" + id + "','1','0','1',@Contacts,@Email,@Phone)";
                                    sqlCmd.CommandText = sqljs;
                                    sqlCmd.ExecuteNonQuery();
                                }
                                else
                                {
                                    sqljs = " insert into RENDATIX_User (userName,userMM,serviceID,belongRole,[state],[sort],Activation,userXM) values ('" + aa + "','" + userMM + "',@serviceID,'','0','1','0','')";
                                    sqlCmd.CommandText = sqljs;
                                    sqlCmd.ExecuteNonQuery();
                                }

                            }
                            // The new total adds the accounts just created to the decrypted
                            // previous total. For example, 40 stored plus 5 created gives 45,
                            // which is encrypted again before it is written.
                            int xinyhs = yhs + xinycount;

                            //修改试用账号  
                            string yhscounts = DESEncrypt.Encrypt(xinyhs.ToString());
                            sqlCmd.CommandText = "update RENDATIX_All_FreeUserNumber set MaximumUserValue='" + yhscounts + "' where ID='" + tableID + "' ";
                            sqlCmd.ExecuteNonQuery();
                            //提交事务
                            sqltran.Commit();
                            //scope执行成功
                            scope.Complete();
                            return "True";//返回值

                        }
                        catch (System.Data.SqlClient.SqlException)
                        {
                            //事务回滚
                            sqltran.Rollback();
                            conn.Close();
                            return "False";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 检查连续3位
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool CheckNum(string str)
        {
            // Returns true when any three adjacent digits are all equal or rise by one each,
            // testing every three-character window from the left. Strings shorter than three
            // characters return false, which also ends the recursion. Every character must be a
            // digit, or int.Parse throws.
            if (str.Length < 3) return false;
            string dify = string.Empty;
            string pre = str.Substring(0, 3); //取前3位
            List<int> l = (from x in pre.ToCharArray() select int.Parse(x.ToString())).ToList();
            // Repeated triples such as 777 return true here.
            if ((from x in l.Distinct() select x).Count() == 1) return true;//相同
            //每位减1后转换
            dify = string.Join("", (from x in l select x - 1));
            // Each digit is lowered by one, then the first digit is moved to the end raised by 3.
            // For 345 that gives 234, then 34 followed by 2+3, which is 345 and matches pre, so
            // the run is flagged.
            dify = Regex.Replace(dify, @"(\d)(\d{2})", m => m.Groups[2].Value + (int.Parse(m.Groups[1].Value) + 3).ToString());
            if (dify.Equals(pre)) return true;//连续
            // Otherwise the window slides one character right. For example, 918234 tests 918, 182
            // and 823, then 234, which returns true.
            return CheckNum(str.Substring(1));
        }
        public System.Data.DataTable YanZhengYorN()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,State from RENDATIX_All_RegistersValidation");
            // Returns ID and State for every row of RENDATIX_All_RegistersValidation without
            // filtering; interpreting State is left to the caller.
            return DBHelper.GetDataTable(strSql.ToString());
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool BCUpdate(RENDATIX_M_Registration model)
        {
            StringBuilder strSql = new StringBuilder();
            // Writes to RENDATIX_All_CompanyInformation, not the table the other methods use, and
            // matches on ServiceID. Every row with that service ID is changed, and the result is
            // true if at least one was.
            strSql.Append("update RENDATIX_All_CompanyInformation set ");
            strSql.Append("Address=@Address,");
            strSql.Append("DomainName=@DomainName,");
            strSql.Append("Sort=@Sort ");
            strSql.Append(" where ServiceID=@ServiceID ");
            SqlParameter[] parameters = {
					new SqlParameter("@Address", SqlDbType.NVarChar,50),
					new SqlParameter("@DomainName", SqlDbType.NVarChar,50),
					new SqlParameter("@Sort", SqlDbType.NVarChar,50),
					new SqlParameter("@ServiceID", SqlDbType.NVarChar,50)};
            parameters[0].Value = model.Address;
            parameters[1].Value = model.DomainName;
            parameters[2].Value = model.Sort;
            parameters[3].Value = model.ServiceID;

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
        //成长历程
        public System.Data.DataTable Upbringing()
        {

            StringBuilder strSql = new StringBuilder();
            // CONVERT style 20 gives yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
            // yyyy-mm-dd part, so Time comes back as a date string.
            strSql.Append("select ID,CONVERT(varchar(10) , Time, 20) as Time,Title,Content,MajorEvents,FounderUser,TimeStr from RENDATIX_Upbringing order by Time desc");
            return DBHelper.GetDataTable(strSql.ToString());
        }
        #endregion  ExtensionMethod
    }
}
