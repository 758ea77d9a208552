/*
 * Manages staff accounts in RENDATIX_User: creating, editing, deleting and listing users, checking
 * name, email and phone for registration and password recovery, binding and unbinding a phone,
 * listing balance records, and copying active users into RENDATIX_PhoneBook. Values are bound
 * through the Param helper, which turns null into an empty string. Two things are not bound:
 * ImportAll's inserts, which embed quote-escaped literals, and the strWhere and orderby arguments
 * of the paged lists, which are appended as SQL text. The paged lists run the unpaged query first
 * to set total, then rerun it with an inclusive Row range. Writers report outcome as bool or as
 * status strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using System.Collections;
using System.Collections.Generic;
using Model.common;
using System.Security.Cryptography;

namespace DAL.system
{
    public class RENDATIX_D_User
    {
        /// <summary>
        /// 导入全部员工
        /// </summary>
        /// <param name="serverID">内容ID号</param>
        /// <param name="v">操作类型标识符</param>
        /// <returns>返回“true”表示导入成功，返回“false”表示导入失败</returns>
        public bool ImportAll(string serverID, string v, string ids, string userID)
        {
            // Builds the source query: active users (state=1) with a non-empty phone, optionally
            // limited to the IDs in ids and, when v == "0", to serverID.
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("select userXM,sex,address,phone,Email,1,serviceID from RENDATIX_User where state=1 and phone<>'' ");
                List<SqlParameter> ps = new List<SqlParameter>();
                if (ids != "")
                {
                    // The text DBHelper.InList returns goes inside IN(...), and the list ps it was
                    // given is sent with the query, so @serverID is added to the same list
                    // afterwards.
                    sb.Append(" and ID in(" + DBHelper.InList(ids, ps) + ")");
                }

                if (v == "0")
                {
                    sb.Append(" and serviceID=@serverID");
                    ps.Add(Param("@serverID", serverID));
                }

                DataTable dt = DBHelper.Query(sb.ToString(), ps.ToArray()).Tables[0];
                ArrayList list = new ArrayList();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A user is skipped when an active phone-book entry already has the same name
                    // and phone, within serverID when v == "0". The check sees only rows already
                    // stored, not inserts queued earlier in this loop.
                    string isrt = "select count(0) from RENDATIX_PhoneBook where state=1 and Name=@name and Phone=@phone";
                    List<SqlParameter> cps = new List<SqlParameter>();
                    cps.Add(Param("@name", dt.Rows[i]["userXM"].ToString()));
                    cps.Add(Param("@phone", dt.Rows[i]["phone"].ToString()));
                    if (v == "0")
                    {
                        isrt = isrt + " and serviceID=@serverID";
                        cps.Add(Param("@serverID", serverID));
                    }
                    if (!Exists(isrt, cps.ToArray()))//添加判断是否已存在
                    {
                        // Values are embedded as quoted literals escaped by Literal. The user's
                        // address fills Department, State is fixed at '1' and FromUser records
                        // userID.
                        string strSql = string.Format("insert into RENDATIX_PhoneBook(Name,Sex,Department,Phone,Email,State,serviceID,FromUser) values('{0}','{1}','{2}','{3}','{4}','1','{5}','{6}')", Literal(dt.Rows[i]["userXM"].ToString()), Literal(dt.Rows[i]["sex"].ToString()), Literal(dt.Rows[i]["address"].ToString()), Literal(dt.Rows[i]["phone"].ToString()), Literal(dt.Rows[i]["Email"].ToString()), Literal(dt.Rows[i]["serviceID"].ToString()), Literal(userID));
                        list.Add(strSql);
                    }
                }

                // All queued inserts go to DBHelper.ExecuteSQL together, and its bool becomes the
                // result. Any exception while reading or checking returns false.
                string[] arr = (string[])list.ToArray(typeof(string));
                return DBHelper.ExecuteSQL(arr);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 加载员工
        /// </summary>
        /// <param name="strWhere">where条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="startIndex">起始行号</param>
        /// <param name="endIndex">终止行号</param>
        public DataTable loadUser(string strWhere, string orderby, int startIndex, int endIndex, out int total, string sqlwhere)
        {
            // Same two-pass paging as the product lists, with newest TimeStr first by default.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }

            // belongDeparment is read as text with the unit ID after a '|'. For "x|42" the
            // substring after the bar gives "42", which is returned as belongDeparment2 and looked
            // up in RENDATIX_Unit for the name. Without a bar, CHARINDEX gives 0 and the whole
            // value is used. moneyState is only spelled out when frees is '0', and Allmoney is
            // always '0'.
            strSql.Append(@")AS Row, T.ID,T.userName,T.userXM,T.serviceID,T.Email,T.belongDeparment as belongDeparment1,(select top 1 roleName from RENDATIX_Role r where r.id=T.belongRole ) as belongRole,
T.belongRole as belongRole1,state as state1,(case T.state when '0' then '禁用' else '活动' end) as state,phone,address,sex,
(select top 1 Familiar from RENDATIX_All_Dic_ComPosition f where f.id=T.pos) as pos,T.pos as pos1,
(case frees when '0' then (case moneyState when '0' then '过期' when '1' then '正常续费' when '2' then '提醒' end) when '1' then '' end) as moneyState,
(case T.frees when '0' then '收费' else '免费' end) as frees,
(case T.sort when '0' then '管理员' else '普通用户' end ) as sort,(case T.Activation when '0' then '未激活' else '激活' end ) as Activation,T.Activation as Activation1,
(select top 1  s.unitName from RENDATIX_Unit s where s.ID=substring(belongDeparment,charindex('|',belongDeparment)+1,len(belongDeparment)))  as belongDeparment,
 substring(belongDeparment,charindex('|',belongDeparment)+1,len(belongDeparment)) as  belongDeparment2
,(select '0' as total)  as Allmoney   from RENDATIX_User T ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }


            strSql.Append(" ) TT");

            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[] { });


            // total is the number of users matching strWhere before the Row range is applied.
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);




            return DBHelper.Query(strSql.ToString(), new SqlParameter[] { }).Tables[0];

        }

        /// <summary>
        /// 修改用户
        /// </summary>
        public string editUser(RENDATIX_M_UserInfo u)
        {
            try
            {
                string sql = "";
                // Setting state to "0" also clears bindPhone and resets bindFlag to the same fixed
                // value unbindPhone writes, so a disabled user loses the phone binding.
                if (u.state == "0")
                {
                    sql = "update RENDATIX_User set userXM=@userXM,belongRole=@belongRole,phone=@phone,address=@address,sex=@sex,pos=@pos,state=@state,Activation=@Activation,belongDeparment=@belongDeparment,Email=@Email,bindPhone='',bindFlag='5D25520E9E52B2EF',userName=@userName where  id=@ID";
                }
                else
                {
                    sql = "update RENDATIX_User set userXM=@userXM,belongRole=@belongRole,phone=@phone,address=@address,sex=@sex,pos=@pos,state=@state,Activation=@Activation,belongDeparment=@belongDeparment,Email=@Email,userName=@userName where  id=@ID";
                }

                SqlParameter[] parameters = {
                    Param("@userXM", u.userXM),
                    Param("@belongRole", u.belongRole),
                    Param("@phone", u.phone),
                    Param("@address", u.address),
                    Param("@sex", u.sex),
                    Param("@pos", u.pos),
                    Param("@state", u.state),
                    Param("@Activation", u.Activation),
                    Param("@belongDeparment", u.belongDeparment),
                    Param("@Email", u.Email),
                    Param("@userName", u.userName),
                    Param("@ID", u.ID)
                };

                // The affected-row count is ignored, so an ID with no match still returns
                // "success". Only an exception gives "error".
                DBHelper.ExecuteSql(sql, parameters);

                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }

        }



        /// <summary>
        /// 添加用户
        /// </summary>
        public string addUser(RENDATIX_M_UserInfo u)
        {
            try
            {
                // Inserts a user with userMM bound exactly as passed in; unlike ResetPwd, no
                // DESEncrypt call is made here. Returns "success" only when a row was inserted.
                string sql = "insert into RENDATIX_User(userXM,belongRole,phone,address,sex,pos,state,Activation,belongDeparment,userName,userMM,serviceID,Email) values(@userXM,@belongRole,@phone,@address,@sex,@pos,@state,@Activation,@belongDeparment,@userName,@userMM,@serviceID,@Email)";
                SqlParameter[] parameters = {
                    Param("@userXM", u.userXM),
                    Param("@belongRole", u.belongRole),
                    Param("@phone", u.phone),
                    Param("@address", u.address),
                    Param("@sex", u.sex),
                    Param("@pos", u.pos),
                    Param("@state", u.state),
                    Param("@Activation", u.Activation),
                    Param("@belongDeparment", u.belongDeparment),
                    Param("@userName", u.userName),
                    Param("@userMM", u.userMM),
                    Param("@serviceID", u.serviceID),
                    Param("@Email", u.Email)
                };
                int rows = DBHelper.ExecuteSql(sql, parameters);

                if (rows > 0)
                {
                    return "success";
                }
                else
                {
                    return "error";
                }
            }
            catch (Exception ex)
            {
                return "error";
            }

        }

        /// <summary>
        /// 注册-检测用户是否存在
        /// </summary>
        public bool CheckUser(string name)
        {
            try
            {
                // True when at least one user already has this userName. The catch only rethrows,
                // so database errors reach the caller.
                string sql = "select count(0) from RENDATIX_User where userName=@name";
                return Exists(sql, new SqlParameter[] { Param("@name", name) });
            }

            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 一键重置
        /// </summary>
        public string reset(string id, string mm)
        {
            try
            {
                // Writes mm to userMM unchanged, matching by id. "success" does not mean a row
                // matched, only that no exception occurred.
                string sql = "update RENDATIX_User  set userMM=@mm where id=@id";
                DBHelper.ExecuteSql(sql, new SqlParameter[] { Param("@mm", mm), Param("@id", id) });
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }


        /// <summary>
        /// 删除用户
        /// </summary>
        public string DelUser(string id)
        {
            try
            {
                // As with reset, "success" only means the delete ran without an exception.
                string sql = "delete from  RENDATIX_User where id=@id";
                DBHelper.ExecuteSql(sql, new SqlParameter[] { Param("@id", id) });
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }


        /// <summary>
        /// 批量删除
        /// </summary>
        public string DelsUser(string ids)
        {
            try
            {
                List<SqlParameter> ps = new List<SqlParameter>();
                // Batch delete: the placeholders DBHelper.InList returns are bound from ps, which
                // it was given.
                string sql = "delete from  RENDATIX_User where id in (" + DBHelper.InList(ids, ps) + ")";
                DBHelper.ExecuteSql(sql, ps.ToArray());
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }


        /// <summary>
        /// 找回密码--验证邮箱
        /// </summary>
        public bool CheckEmail(string name, string email)
        {
            try
            {
                // Username and email must both match the same row for this check to pass.
                string sql = "select count(0) from RENDATIX_User where userName=@name and Email=@email";
                return Exists(sql, new SqlParameter[] { Param("@name", name), Param("@email", email) });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 找回密码--验证手机
        /// </summary>
        public bool CheckPhone(string name, string phone)
        {
            try
            {
                // Username and phone must both match the same row for this check to pass.
                string sql = "select count(0) from RENDATIX_User where userName=@name and phone=@phone";
                return Exists(sql, new SqlParameter[] { Param("@name", name), Param("@phone", phone) });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 找回密码--重置密码
        /// </summary>
        public bool ResetPwd(string name, string pwd)
        {
            try
            {
                string sql = "update RENDATIX_User set  userMM=@pwd  where  userName=@name";

                // The new password passes through DESEncrypt.Encrypt before it is stored. True
                // when at least one row with this userName was updated.
                int i = DBHelper.ExecuteSql(sql, new SqlParameter[] { Param("@pwd", DESEncrypt.Encrypt(pwd)), Param("@name", name) });
                if (i > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 加载注册用户信息
        /// </summary>
        public DataTable loadUser(string name)
        {
            // Overload of loadUser that returns the contact fields of the users with the given
            // userName.
            string sql = "select Email,userName,Phone from RENDATIX_User where userName=@name";
            return DBHelper.Query(sql, new SqlParameter[] { Param("@name", name) }).Tables[0];
        }


        /// <summary>
        /// 获取用户额度充值管理
        /// </summary>
        /// <param name="strWhere">where条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="startIndex">起始行号</param>
        /// <param name="endIndex">终止行号</param>
        public DataTable GetAddUserMoneyLog(string strWhere, string orderby, int startIndex, int endIndex, out int total, string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.timeStr desc");
            }
            // timeStr is converted with style 20 and cut to ten characters, giving yyyy-mm-dd.
            // Allmoney is a single subquery that sums money over RENDATIX_All_business, filtered
            // by where (all rows when where is blank). ISNULL turns an empty sum into 0, so every
            // row carries the same total.
            strSql.Append(@")AS Row, T.ID,CONVERT(varchar(10) , T.timeStr, 20) as timeStr,
T.userID,T.serviceID,T.type,T.money,T.doSomething,
u.userXM,T.state,T.memo,T.fanchong,(select isnull(sum(money),0) as total from RENDATIX_All_business");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" where " + where);
            }
            // Records join users on userName = T.userID, so userXM is null for records whose
            // userID matches no userName.
            strSql.Append(" ) as Allmoney from RENDATIX_All_business T left join RENDATIX_User u on u.userName = T.userID ");

            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }


            strSql.Append(" ) TT");

            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[] { });


            total = ds.Tables[0].Rows.Count;
            // The outer filter names Row without the TT prefix; it still refers to the derived
            // table's Row column.
            strSql.AppendFormat(" WHERE Row between {0} and {1}", startIndex, endIndex);




            return DBHelper.Query(strSql.ToString(), new SqlParameter[] { }).Tables[0];

        }
        /// <summary>
        /// 获取用户额度充值管理
        /// </summary>
        /// <param name="strWhere">where条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="startIndex">起始行号</param>
        /// <param name="endIndex">终止行号</param>
        public DataTable User_Money(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby is appended directly after T.ID with no separator, so a value like "
                // desc" yields "order by T.ID desc". A blank value falls back to timeStr
                // descending.
                strSql.Append("order by T.ID" + orderby);
            }
            else
            {
                strSql.Append("order by T.timeStr desc");
            }
            // bumen is the name of the unit whose ID equals belongDeparment, and it is null when
            // no unit matches. userMM is included in the result.
            strSql.Append(@")AS Row, T.ID,T.userName,T.userMM,T.belongDeparment,T.serviceID,T.userXM,B.unitName AS bumen,T.phone  from RENDATIX_User T left join RENDATIX_Unit b on T.belongDeparment=b.ID ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }


            strSql.Append(" ) TT");

            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[] { });



            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);

            return DBHelper.Query(strSql.ToString(), new SqlParameter[] { }).Tables[0];

        }

        /// <summary>
        /// 额度充值管理员工检索
        /// </summary>
        /// <param name="strWhere">where条件</param>
        /// <param name="orderby">排序</param>
        /// <param name="startIndex">起始行号</param>
        /// <param name="endIndex">终止行号</param>
        public DataTable User_Money(string strWhere, string orderby, int startIndex, int endIndex, out int total, string key)
        {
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
            strSql.Append(@")AS Row, T.ID,T.userName,T.userMM,T.belongDeparment,T.serviceID,T.userXM,B.unitName AS bumen,T.phone  from RENDATIX_User T left join RENDATIX_Unit b on T.belongDeparment=b.ID ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }


            strSql.Append(" ) TT");

            // This overload binds key as @name in both runs, so strWhere may reference @name. The
            // other overload binds nothing.
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[] { new SqlParameter("@name", key) });



            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);

            return DBHelper.Query(strSql.ToString(), new SqlParameter[] { new SqlParameter("@name", key) }).Tables[0];

        }

        /// <summary>
        /// 绑定手机是否占用验证
        /// </summary>
        public string bindPhoneCheck(string userid, string phone, string bindflag)
        {
            // Returns "exist" when a different user already holds this phone with this flag.
            // Otherwise it returns "have" when this user already has the flag, and "pass" when
            // not.
            string sql = "select userName from RENDATIX_User where userName<>@userid and bindPhone=@phone  and  bindFlag=@bindflag ";
            DataTable dt = DBHelper.Query(sql, new SqlParameter[] { Param("@userid", userid), Param("@phone", phone), Param("@bindflag", bindflag) }).Tables[0];
            if (dt.Rows.Count > 0)
            {
                return "exist";
            }
            else
            {
                //检测绑定账户是否已绑定，有绑定账户才可以进行绑定
                string sql2 = "select userName from RENDATIX_User where userName=@userid  and  bindFlag=@bindflag ";
                DataTable dt2 = DBHelper.Query(sql2, new SqlParameter[] { Param("@userid", userid), Param("@bindflag", bindflag) }).Tables[0];
                if (dt2.Rows.Count > 0)
                {
                    return "have";
                }
                else
                    return "pass";
            }
        }

        /// <summary>
        /// 账户绑定手机
        /// </summary>
        public string bindPhone(string bindUserId, string phone, string bindflag, string serviceid)
        {
            string sql = "update RENDATIX_User set bindPhone=@phone , bindFlag=@bindflag where userName=@userName ";

            try
            {
                // Matches by userName. "nobindinf" means no such user, and "error" means an
                // exception occurred.
                int rows = DBHelper.ExecuteSql(sql, new SqlParameter[] { Param("@phone", phone), Param("@bindflag", bindflag), Param("@userName", bindUserId) });
                if (rows > 0)
                {
                    return "success";
                }
                else
                {
                    return "nobindinf";
                }
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// 账户解绑手机
        /// </summary>
        public string unbindPhone(string oldUserId, string oldPwd, string oldPhone, string bindflag)
        {
            string sql = "select userName from RENDATIX_User where userName=@userName  and userMM=@pwd and bindPhone=@phone and bindFlag=@bindflag ";
            // Unbinding requires userName, userMM, bindPhone and bindFlag to match one row exactly
            // as given. oldPwd is compared with the stored userMM directly, with no DESEncrypt
            // call.
            if (DBHelper.Query(sql, new SqlParameter[] { Param("@userName", oldUserId), Param("@pwd", oldPwd), Param("@phone", oldPhone), Param("@bindflag", bindflag) }).Tables[0].Rows.Count <= 0)
            {
                return "errorinf";
            }

            // Clears the phone and sets bindFlag to the same fixed value editUser writes when
            // disabling a user.
            string unsql = "update RENDATIX_User set bindPhone='' ,bindFlag='5D25520E9E52B2EF' where userName=@userName";
            try
            {
                DBHelper.ExecuteSql(unsql, new SqlParameter[] { Param("@userName", oldUserId) });
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }


        /// <summary>
        /// 获取绑定账户
        /// </summary>
        public DataTable GetBinding(string user)
        {
            // Returns every column of the user rows with this userName.
            return DBHelper.Query("select * from RENDATIX_User where userName=@user", new SqlParameter[] { Param("@user", user) }).Tables[0];
        }

        private static SqlParameter Param(string name, object value)
        {
            // A null value is bound as an empty string, so for example a null Email is stored or
            // compared as ''.
            return new SqlParameter(name, value ?? "");
        }

        private static bool Exists(string sql, SqlParameter[] parameters)
        {
            // Meant for single-value count queries: true only when a row comes back and its first
            // column converts to a number above zero.
            DataTable dt = DBHelper.Query(sql, parameters).Tables[0];
            return dt.Rows.Count > 0 && Convert.ToInt32(dt.Rows[0][0]) > 0;
        }

        private static string Literal(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal, so it's becomes it''s.
            // Null becomes an empty string.
            return (value ?? "").Replace("'", "''");
        }
    }
}
