/*
 * Authenticates logins by user name, or by bound phone, against RENDATIX_User, and writes a
 * RENDATIX_Log row for most outcomes. It also serves menu and permission queries, paged and plain
 * user lists, company information and operation logs. Login first compares the stored userMM with
 * the DES-encrypted input. If nothing matches, it decrypts the input and compares the result
 * instead. A non-free account passes only when moneyState is not "0" and the database time is no
 * later than moneyTime plus period months. On success, the service ID, role permission text and
 * password form go to out parameters, and ID_log always holds the GUID used as the log row ID.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model.common;

namespace DAL.common
{
	/// <summary>
	/// 数据访问类:RENDATIX_D_Common
	/// </summary>
    public class RENDATIX_D_Common
    {

        /// <summary>
        /// Null becomes an empty string so each parameter carries a value. ADO.NET does not send a
        /// parameter whose Value is null, and a query that names it would then fail. A null IP or
        /// MAC is therefore stored as ''.
        /// </summary>
        private static SqlParameter MakeParam(string name, object value)
        {
            return new SqlParameter(name, value ?? "");
        }

        /// <summary>
        /// 登陆验证
        /// </summary>
        public string Exists(RENDATIX_M_UserInfo model, out string serviceID, out string au, out string mm, out string ID_log)
        {
            // Every out parameter is set before any query, so each return path leaves them
            // assigned. ID_log is generated once here and reused as the ID of whichever log row
            // this call writes.
            au = "";
            mm = "";
            serviceID = "";
            ID_log = System.Guid.NewGuid().ToString();
            // Encrypting the input first means this lookup matches an account whose column holds
            // the encrypted form of a plain password typed by the user.
            System.String pwd = Common.DESEncrypt.Encrypt(model.userMM);
            string strSql = "select serviceID,belongRole,frees,moneyState,period,moneyTime,getdate() as TimeNow,state from RENDATIX_User where userName=@userName and userMM=@userMM ";
            // Only the first matching row is used. By the select order, column 0 is serviceID and
            // column 1 is belongRole, and later lines read them by position.
            System.Data.DataTable dr = DBHelper.Query(strSql, MakeParam("@userName", model.userName), MakeParam("@userMM", pwd)).Tables[0];
            //如果存在该用户（加密后）
            if (Convert.ToInt32(dr.Rows.Count) > 0)
            {
                //账号是否被禁用
                if (dr.Rows[0]["state"].ToString() == "0")
                {
                    // A disabled account (state "0") is logged with an empty serviceID and returns
                    // "error_N" before any fee or date check.
                    strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(账号被禁用)',@ip,'',@MAC)";
                    int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                    return "error_N";
                }
                else
                {
                    // TimeNow comes from getdate() in the query, so expiry is judged by the
                    // database server's clock, not the application's.
                    DateTime now = Convert.ToDateTime(dr.Rows[0]["TimeNow"].ToString());//当前系统时间
                    //是否享受免费用户
                    if (dr.Rows[0]["frees"].ToString() == "0")
                    {
                        //针对不免费用户
                        //是否交费
                        if (dr.Rows[0]["moneyState"].ToString() == "0")
                        {
                            // moneyState "0" fails at once with "error", without looking at
                            // moneyTime or period.
                            strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(过期未续费)',@ip,'',@MAC)";
                            int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                            return "error";
                        }
                        else
                        {
                            //充值时间
                            DateTime moneytime = Convert.ToDateTime(dr.Rows[0]["moneyTime"].ToString()).AddMonths(Convert.ToInt32(dr.Rows[0]["period"].ToString()));
                            // The expiry instant is moneyTime plus period whole months, and login
                            // passes while now is at or before it. Starting on the 31st with
                            // period 1, AddMonths clamps to the last day of a shorter next month.
                            // period must parse as an integer or Convert throws.
                            if (DateTime.Compare(now, moneytime) <= 0)
                            {
                                // On this encrypted-match path, mm receives the encrypted
                                // password, the same value as pwd.
                                mm = Common.DESEncrypt.Encrypt(model.userMM);
                                serviceID = dr.Rows[0][0].ToString();
                                // Reads the permission text of the user's role. If no role row
                                // exists, au stays "" but login still succeeds.
                                System.Data.DataTable da = DBHelper.Query("select permission from RENDATIX_Role where ID=@ID", MakeParam("@ID", dr.Rows[0][1].ToString())).Tables[0];
                                if (da.Rows.Count > 0)
                                {
                                    au = da.Rows[0][0].ToString();
                                }
                                // Success rows store the account's serviceID, whereas the failure
                                // rows above store ''.
                                strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录系统',@ip,@serviceID,@MAC)";
                                int t = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", serviceID), MakeParam("@MAC", model.MACAddress));
                                return "success";
                            }
                            else
                            {
                                // Passing the expiry instant gives the same "error" result and log
                                // text as an unpaid account.
                                strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(过期未续费)',@ip,'',@MAC)";
                                int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                                return "error";
                            }
                        }
                    }
                    else
                    {
                        //不需要续费只需要认证公司管理员就可以了
                        mm = Common.DESEncrypt.Encrypt(model.userMM);
                        // A free account (frees other than "0") skips both the moneyState check
                        // and the date check.
                        serviceID = dr.Rows[0][0].ToString();
                        System.Data.DataTable da = DBHelper.Query("select permission from RENDATIX_Role where ID=@ID", MakeParam("@ID", dr.Rows[0][1].ToString())).Tables[0];
                        if (da.Rows.Count > 0)
                        {
                            au = da.Rows[0][0].ToString();
                        }
                        strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录系统',@ip,@serviceID,@MAC)";
                        int t = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", serviceID), MakeParam("@MAC", model.MACAddress));
                        return "success";
                    }
                }
            }
            else
            {
                //不存在加密后的，查验原始密码的
                string pwd2;
                // A Decrypt exception (the input is not valid ciphertext) ends the call as
                // "failed" and writes no log row.
                try
                {
                    pwd2 = Common.DESEncrypt.Decrypt(model.userMM);
                    // This query filters state=1 in SQL and omits the state column. A disabled
                    // account therefore finds no row here and falls through to the failed branch
                    // below, not to "error_N".
                    strSql = "select serviceID,belongRole,frees,moneyState,period,moneyTime,getdate() as TimeNow from RENDATIX_User where userName=@userName and userMM=@userMM and state=1 ";
                }
                catch (Exception)
                {
                    return "failed";
                }
                // The decrypted input is compared directly with the stored column, so this matches
                // when the stored value equals the decrypted text.
                System.Data.DataTable dr2 = DBHelper.Query(strSql, MakeParam("@userName", model.userName), MakeParam("@userMM", pwd2)).Tables[0];
                if (dr2.Rows.Count > 0)
                {
                    // From here, the fee and expiry rules repeat those of the encrypted-match
                    // path, applied to the second lookup's row.
                    DateTime now = Convert.ToDateTime(dr2.Rows[0]["TimeNow"].ToString());//当前系统时间
                    //是否享受免费用户
                    if (dr2.Rows[0]["frees"].ToString() == "0")
                    {
                        //针对不免费用户
                        //是否交费
                        if (dr2.Rows[0]["moneyState"].ToString() == "0")
                        {
                            strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(过期未续费)',@ip,'',@MAC)";
                            int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                            return "error";
                        }
                        else
                        {
                            //充值时间
                            DateTime moneytime = Convert.ToDateTime(dr2.Rows[0]["moneyTime"].ToString()).AddMonths(Convert.ToInt32(dr2.Rows[0]["period"].ToString()));
                            if (DateTime.Compare(now, moneytime) <= 0)
                            {
                                // On this path mm receives the decrypted value, unlike the first
                                // lookup, which returns the encrypted form.
                                mm = Common.DESEncrypt.Decrypt(model.userMM);
                                serviceID = dr2.Rows[0][0].ToString();
                                System.Data.DataTable da = DBHelper.Query("select permission from RENDATIX_Role where ID=@ID", MakeParam("@ID", dr2.Rows[0][1].ToString())).Tables[0];
                                if (da.Rows.Count > 0)
                                {
                                    au = da.Rows[0][0].ToString();
                                }
                                strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录系统',@ip,@serviceID,@MAC)";
                                int t = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", serviceID), MakeParam("@MAC", model.MACAddress));
                                return "success";
                            }
                            else
                            {
                                strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(过期未续费)',@ip,'',@MAC)";
                                int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                                return "error";
                            }
                        }
                    }
                    else
                    {
                        //不需要续费只需要认证公司管理员就可以了
                        mm = Common.DESEncrypt.Decrypt(model.userMM);
                        // Free accounts again skip the fee checks; serviceID and belongRole are
                        // read by position as above.
                        serviceID = dr2.Rows[0][0].ToString();
                        System.Data.DataTable da = DBHelper.Query("select permission from RENDATIX_Role where ID=@ID", MakeParam("@ID", dr2.Rows[0][1].ToString())).Tables[0];
                        if (da.Rows.Count > 0)
                        {
                            au = da.Rows[0][0].ToString();
                        }
                        strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录系统',@ip,@serviceID,@MAC)";
                        int t = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", serviceID), MakeParam("@MAC", model.MACAddress));
                        return "success";
                    }
                }
                else
                {
                    // Neither lookup matched, so the attempt is logged under the submitted
                    // userName with an empty serviceID and returns "failed".
                    strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(账号信息错误)',@ip,'',@MAC)";
                    int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                    serviceID = "";
                    return "failed";
                }
            }
        }


        /// <summary>
        /// 云平台手机绑定方法
        /// </summary>
        public string Binding(RENDATIX_M_UserInfo model, out string serviceID, out string au, out string mm, out string ID_log)
        {
            // Follows the first half of Exists, but the submitted userName is matched against
            // bindPhone and there is no decrypt-based second lookup.
            au = "";
            mm = "";
            serviceID = "";
            ID_log = System.Guid.NewGuid().ToString();
            System.String pwd = Common.DESEncrypt.Encrypt(model.userMM);
            string strSql = "select userName,serviceID,belongRole,frees,moneyState,period,moneyTime,getdate() as TimeNow,state from RENDATIX_User where bindPhone=@bindPhone and userMM=@userMM ";
            // The phone number travels in model.userName and is bound to @bindPhone.
            System.Data.DataTable dr = DBHelper.Query(strSql, MakeParam("@bindPhone", model.userName), MakeParam("@userMM", pwd)).Tables[0];
            //如果存在该用户（加密后）
            if (Convert.ToInt32(dr.Rows.Count) > 0)
            {
                // Overwrites model.userName with the account's real userName, so every log row
                // below records the account name rather than the phone number.
                model.userName = dr.Rows[0]["userName"].ToString();
                //账号是否被禁用
                if (dr.Rows[0]["state"].ToString() == "0")
                {
                    strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(账号被禁用)',@ip,'',@MAC)";
                    int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                    return "error_N";
                }
                else
                {
                    // The state, fee and expiry checks match Exists, using the database clock from
                    // TimeNow.
                    DateTime now = Convert.ToDateTime(dr.Rows[0]["TimeNow"].ToString());//当前系统时间
                    //是否享受免费用户
                    if (dr.Rows[0]["frees"].ToString() == "0")
                    {
                        //针对不免费用户
                        //是否交费
                        if (dr.Rows[0]["moneyState"].ToString() == "0")
                        {
                            strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(过期未续费)',@ip,'',@MAC)";
                            int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                            return "error";
                        }
                        else
                        {
                            //充值时间
                            DateTime moneytime = Convert.ToDateTime(dr.Rows[0]["moneyTime"].ToString()).AddMonths(Convert.ToInt32(dr.Rows[0]["period"].ToString()));
                            if (DateTime.Compare(now, moneytime) <= 0)
                            {
                                mm = Common.DESEncrypt.Encrypt(model.userMM);
                                // Columns are read by name here, unlike Exists, which reads them
                                // by position.
                                serviceID = dr.Rows[0]["serviceID"].ToString();
                                System.Data.DataTable da = DBHelper.Query("select permission from RENDATIX_Role where ID=@ID", MakeParam("@ID", dr.Rows[0]["belongRole"].ToString())).Tables[0];
                                if (da.Rows.Count > 0)
                                {
                                    au = da.Rows[0][0].ToString();
                                }
                                strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录系统',@ip,@serviceID,@MAC)";
                                int t = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", serviceID), MakeParam("@MAC", model.MACAddress));
                                return "success";
                            }
                            else
                            {
                                strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录失败(过期未续费)',@ip,'',@MAC)";
                                int l = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@MAC", model.MACAddress));
                                return "error";
                            }
                        }
                    }
                    else
                    {
                        //不需要续费只需要认证公司管理员就可以了
                        mm = Common.DESEncrypt.Encrypt(model.userMM);
                        serviceID = dr.Rows[0]["serviceID"].ToString();
                        System.Data.DataTable da = DBHelper.Query("select permission from RENDATIX_Role where ID=@ID", MakeParam("@ID", dr.Rows[0]["belongRole"].ToString())).Tables[0];
                        if (da.Rows.Count > 0)
                        {
                            au = da.Rows[0][0].ToString();
                        }
                        strSql = "insert into RENDATIX_Log (ID,userID,doSomething,ip,serviceID,MAC) values (@ID,@userID,'用户登录系统',@ip,@serviceID,@MAC)";
                        int t = DBHelper.ExecuteSql(strSql, MakeParam("@ID", ID_log), MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", serviceID), MakeParam("@MAC", model.MACAddress));
                        return "success";
                    }

                }
            }
            else
            {
                // No account has this phone and encrypted password. This returns "failed" and,
                // unlike Exists, writes no log row.
                return "failed";
            }
        }




        /// <summary>
        /// 加载菜单
        /// </summary>
        public System.Data.DataTable LoadAllMenu(string serviceID)
        {
            // The recursive CTE walks rendatix_tree down from the root nodes (ParentID '0'), and
            // lvl counts depth from 0. The final order by sorter sorts the whole result, so
            // children are not grouped under their parents. SQL Server stops a recursive CTE after
            // 100 levels by default, so a cycle in ParentID raises an error.
            return DBHelper.GetDataTable(
                string.Format("with cte as(select Id,ParentID,0 as lvl,textshow,functionlist,NavigateUrl,ValueStr,sorter,icon " +
                " from rendatix_tree where ParentID = '0'" +
                " union all " +
                " select d.Id,d.ParentID,lvl+1,d.textshow,d.functionlist,d.NavigateUrl ,d.ValueStr,d.sorter,d.icon " +
                " from cte c inner join rendatix_tree d on c.Id = d.ParentID " +
                " ) select * from cte order by sorter"
                ));
        }

        /// <summary>
        /// Returns the user's role permission text, then a comma, then the functionlist of every
        /// tree node whose v is '1', each followed by a comma. For example, permission "a,b" with
        /// free lists "c" and "d" gives "a,b,c,d,". It returns "" when the user has no matching
        /// role, even if free entries exist.
        /// </summary>
        public string loadByUserMenu(string serviceID, string userID)
        {
            // The inner join drops users whose belongrole has no matching role row, so such users
            // get "".
            System.Data.DataTable dr = DBHelper.Query("select r.permission " +
                " from rendatix_user u " +
                " inner join RENDATIX_Role r on u.belongrole=r.id " +
                " and username=@userName " +
                " ", MakeParam("@userName", userID)).Tables[0];
            System.Data.DataTable drfree = DBHelper.GetDataTable(string.Format("select functionlist from rendatix_tree where v='1'"));
            string freevaluesstr = "";
            // Free entries are joined in query order with a trailing comma after each one.
            for (int i = 0; i < drfree.Rows.Count; i++)
            {
                freevaluesstr = freevaluesstr + drfree.Rows[i][0].ToString() + ",";
            }
            if (dr.Rows.Count > 0)
            {
                return dr.Rows[0][0].ToString() + "," + freevaluesstr;
            }
            else
            {
                return "";
            }
        }




        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // Builds one ROW_NUMBER query and runs it once in full to count matching rows for
            // total. It then appends a Row range filter and runs it again for the requested page.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            // orderby is appended right after "order by T.ID", so it must be a suffix such as "
            // desc" or ", userName". An empty value falls back to newest timeStr first, and a null
            // value throws on Trim.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T.ID" + orderby);
            }
            else
            {
                strSql.Append("order by T.timeStr desc");
            }
            // The unit join takes the text after the first '|' in belongDeparment as the unit ID.
            // With no '|', charindex returns 0, the substring starts at 1, and the whole value is
            // used.
            strSql.Append(")AS Row, T.ID,T.userName,T.userMM,T.belongDeparment,T.serviceID,T.userXM,B.unitName AS bumen,T.phone  from RENDATIX_User T left join RENDATIX_Unit b on substring(T.belongDeparment,charindex('|',belongDeparment)+1,len(T.belongDeparment))=b.ID ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The count query fetches every matching row, so total is the size of the full result
            // held in memory.
            DataSet dsTotal = DBHelper.Query(strSql.ToString());

            total = dsTotal.Tables[0].Rows.Count;
            // startIndex and endIndex are inclusive 1-based row numbers. For example, 11 and 20
            // return the second page of ten.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total, string key)
        {
            // Same as the overload above, except that both queries bind key to @name, so strWhere
            // may refer to @name instead of embedding the value.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T.ID" + orderby);
            }
            else
            {
                strSql.Append("order by T.timeStr desc");
            }

            strSql.Append(")AS Row, T.ID,T.userName,T.userMM,T.belongDeparment,T.serviceID,T.userXM,B.unitName AS bumen,T.phone  from RENDATIX_User T left join RENDATIX_Unit b on substring(T.belongDeparment,charindex('|',belongDeparment)+1,len(T.belongDeparment))=b.ID ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // A new SqlParameter is created for each query, because one SqlParameter can belong to
            // only one command's parameter collection at a time.
            DataSet dsTotal = DBHelper.Query(strSql.ToString(), new SqlParameter("@name", key));
            total = dsTotal.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@name", key)).Tables[0];
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataTable ZhuCeYH_D(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // The outer select returns only userName, userMM and sort. sort '0' maps to the
            // administrator label and any other value maps to the ordinary-user label. Row filters
            // the page but is not returned.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT userName,userMM,case sort when '0' then '管理员' else '普通用户' end as sort FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T.ID" + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            strSql.Append(")AS Row, T.ID,T.userName,T.userMM,T.sort  from RENDATIX_User T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet dsTotal = DBHelper.Query(strSql.ToString());
            // total counts every matching row before paging, and the same Row range rule as
            // GetListByPage applies.
            total = dsTotal.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // Returns the whole DataSet rather than one table. strWhere must be non-null, since
            // Trim is called on it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select ID,userName,userMM,belongDeparment,serviceID,userXM ");
            strSql.Append(" FROM RENDATIX_User ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得登陆跳转用户信息
        /// </summary>
        public DataSet GetUserList(string strWhere)
        {
            // Returns only userName and userXM, under the same blank-means-all rule for strWhere.
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select userName,userXM ");
            strSql.Append(" FROM RENDATIX_User ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取公司注册信息
        /// </summary>
        public DataTable GetGongSiXinxi(string strWhere)
        {
            // Uses GetDataTable, so it returns a table directly instead of a DataSet.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Name,Email,phone,ServiceID,TimeStr ");
            strSql.Append(" FROM RENDATIX_All_CompanyInformation ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// 退出自动记录日志
        /// </summary>
        public string OutLogin(RENDATIX_M_UserInfo model)
        {
            // The logout row sets neither ID nor MAC, unlike the login rows, which take ID from
            // ID_log. serviceID comes from the model, not from a lookup.
            int i = DBHelper.ExecuteSql("insert into RENDATIX_Log (userID,doSomething,ip,serviceID) values (@userID,'用户退出系统',@ip,@serviceID)", MakeParam("@userID", model.userName), MakeParam("@ip", model.IPAddress), MakeParam("@serviceID", model.serviceID));
            if (i > 0)
            {
                // Callers must compare against this exact literal, "sucess".
                return "sucess";
            }
            else
            {
                return "error";
            }
        }


        /// <summary>
        /// 获取日志ID号
        /// </summary>
        public DataTable GetLog_ID(string user)
        {
            // Returns the newest log row for user, or the newest row of any user when user is
            // blank. The @userID parameter is sent either way.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 1 ID,userID,doSomething,timeStr,ip,serviceID,MAC ");
            strSql.Append(" FROM RENDATIX_Log ");
            if (user.Trim() != "")
            {
                strSql.Append(" where userID=@userID ");
            }
            strSql.Append(" order by timeStr desc");
            return DBHelper.Query(strSql.ToString(), MakeParam("@userID", user)).Tables[0];
        }

        //首页登录信息统计(用户访问统计（ip,登录名(username),访问次数,登录时间))
        public bool IndiLog(string name, string ip)
        {
            // Records one visit row per call. The parameters are built with explicit NVarChar(50)
            // types instead of through MakeParam, so null values are not turned into ''.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_IndiLog(LoginName,IP) values(@name,@ip)");
            SqlParameter[] parameters ={ 
									   new SqlParameter("@name",SqlDbType.NVarChar,50),
									   new SqlParameter("@ip",SqlDbType.NVarChar,50)};
            parameters[0].Value = name;
            parameters[1].Value = ip;
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            // true when at least one row was inserted.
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
        /// 云平台操作日志
        /// </summary>
        public string Insertlog(Model.RENDATIX_M_LogTree model)
        {
            // The insert copies the company name from RENDATIX_All_CompanyInformation for the
            // given ServiceID, together with a new GUID and the database time. With no column
            // list, values go into the table's columns by position. If no company matches, nothing
            // is inserted, i is 0 and the result is "error"; top 1 without order by takes any one
            // row when several match.
            string strSql = "insert into RENDATIX_Log_Tree select top 1 newid(),@userID,@doSomething,@serviceID, name,GETDATE() from RENDATIX_All_CompanyInformation where ServiceID = @serviceID";
            int i = DBHelper.ExecuteSql(strSql, MakeParam("@userID", model.userID), MakeParam("@doSomething", model.doSomething), MakeParam("@serviceID", model.serviceID));
            if (i > 0)
            {
                return "sucess";
            }
            else
            {
                return "error";
            }
        }


    }
}
