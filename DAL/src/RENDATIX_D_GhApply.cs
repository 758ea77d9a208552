/*
 * Handles users' applications to take over customers from the open pool. RENDATIX_GhApply holds
 * one row per application, naming the customer and the applicant. GetGhListByPage lists customers
 * in RENDATIX_KeHuXinXi that have at least one application, with the number of applications.
 * GetApplyListByPage lists one customer's applicants, and distributeGh assigns the customer to a
 * user. Add does not check for a repeat application itself; Apply_check is the query for that.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_GhApply（公海客户申请 RENDATIX_GhApply）
    /// </summary>
    public class RENDATIX_D_GhApply
    {
        public RENDATIX_D_GhApply()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_GhApply model)
        {
            return Add_SQ(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_GhApply model)
        {
            // Typed parameters fix the nvarchar sizes. Update rewrites customer, applicant and
            // reason and leaves TimeStr as stored.
            SqlParameter[] parameters = {
                    new SqlParameter("@CustomID", SqlDbType.NVarChar,36),
                    new SqlParameter("@Applicant", SqlDbType.NVarChar,50),
                    new SqlParameter("@ApplicationReason", SqlDbType.NVarChar,1000),
                    new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = model.CustomID;
            parameters[1].Value = model.Applicant;
            parameters[2].Value = model.ApplicationReason;
            parameters[3].Value = model.ID;
            return DBHelper.ExecuteSql("update RENDATIX_GhApply set CustomID=@CustomID,Applicant=@Applicant,ApplicationReason=@ApplicationReason where ID=@ID", parameters) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            // A null ID is bound as an empty string.
            return DBHelper.ExecuteSql("delete from RENDATIX_GhApply where ID=@ID", new SqlParameter("@ID", ID ?? "")) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            bool ok = false;
            // A null list is treated as empty. Each item is trimmed of spaces and quotes, | runs
            // every Delete, and the result is true if any row was removed.
            foreach (string id in (IDlist ?? "").Split(','))
            {
                ok = Delete(id.Trim().Trim('\'')) | ok;
            }
            return ok;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere must be non-null; a blank value returns all applications.
            return DBHelper.Query("select ID,CustomID,Applicant,ApplicationReason,TimeStr FROM RENDATIX_GhApply" + (strWhere.Trim() != "" ? " where " + strWhere : ""));
        }
        #endregion  BasicMethod

        /// <summary>
        /// 申请公海客户
        /// </summary>
        public bool Add_SQ(RENDATIX_M_GhApply gh)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_GhApply(CustomID,Applicant,ApplicationReason,TimeStr)");
            strSql.Append(" values (@CustomID,@Applicant,@ApplicationReason,@TimeStr)");
            SqlParameter[] parameters = {
                    new SqlParameter("@CustomID", SqlDbType.NVarChar,36),
                    new SqlParameter("@Applicant", SqlDbType.NVarChar,50),
                    new SqlParameter("@ApplicationReason", SqlDbType.NVarChar,1000),
                    new SqlParameter("@TimeStr", SqlDbType.DateTime)};
            parameters[0].Value = gh.CustomID;
            parameters[1].Value = gh.Applicant;
            parameters[2].Value = gh.ApplicationReason;
            // A missing TimeStr falls back to the application server's clock, not the database's.
            parameters[3].Value = gh.TimeStr ?? DateTime.Now;
            return DBHelper.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 有申请的公海客户列表（where 为客户表 T 上的条件），ApplyNum 为申请人数
        /// </summary>
        public DataTable GetGhListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount)
        {
            return GetGhListByPage(strWhere, orderby, startIndex, endIndex, out recordCount, "");
        }
        public DataTable GetGhListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount, string key)
        {
            // The exists test keeps only customers with at least one application; strWhere is
            // ANDed after it and must use alias T.
            string where = " WHERE exists (select 1 from RENDATIX_GhApply G where G.CustomID=T.ID)" + (strWhere.Trim() != "" ? " and " + strWhere : "");
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            strSql.Append(!string.IsNullOrEmpty(orderby.Trim()) ? "order by " + orderby : "order by T.TimeStr desc");
            // ApplyNum counts every application row for the customer.
            strSql.Append(")AS Row, T.*,(select count(1) from RENDATIX_GhApply G where G.CustomID=T.ID) as ApplyNum from RENDATIX_KeHuXinXi T " + where + " ) TT");
            // The outer ORDER BY TT.Row keeps the page in numbered order; both bounds are
            // inclusive.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1} order by TT.Row", startIndex, endIndex);
            // The total comes from a separate count(1) over the same filter rather than by loading
            // rows. Each query gets its own SqlParameter because one parameter cannot belong to
            // two commands.
            recordCount = Convert.ToInt32(DBHelper.GetSingle("select count(1) from RENDATIX_KeHuXinXi T " + where, new SqlParameter("@name", key ?? "")));
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@name", key ?? "")).Tables[0];
        }

        /// <summary>
        /// 一个公海客户的申请人列表
        /// </summary>
        public DataSet GetApplyListByPage(string SalesID, string orderby, int startIndex, int endIndex, out int recordCount)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            strSql.Append(!string.IsNullOrEmpty(orderby.Trim()) ? "order by " + orderby : "order by G.TimeStr desc");
            // userXM comes from a left join on userName=Applicant and is NULL when no user
            // matches. TimeStr is cut to yyyy-mm-dd hh:mi by nvarchar(16) with style 120.
            strSql.Append(")AS Row, G.ID,G.CustomID,G.Applicant,U.userXM,G.ApplicationReason,CONVERT(nvarchar(16),G.TimeStr,120) as TimeStr from RENDATIX_GhApply G left join RENDATIX_User U on U.userName=G.Applicant where G.CustomID=@CustomID ) TT");
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1} order by TT.Row", startIndex, endIndex);
            // The SalesID argument is bound as @CustomID, and a fresh parameter is made for each
            // of the two queries.
            recordCount = Convert.ToInt32(DBHelper.GetSingle("select count(1) from RENDATIX_GhApply where CustomID=@CustomID", new SqlParameter("@CustomID", SalesID ?? "")));
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@CustomID", SalesID ?? ""));
        }

        /// <summary>
        /// 把公海客户指派给申请人：归其所有，转为私有客户
        /// </summary>
        public bool distributeGh(string userid, string id)
        {
            // Sets the owner to userid and KeHuSuoShu to '0'. The customer's application rows stay
            // in place, so the customer still meets GetGhListByPage's exists filter unless
            // strWhere excludes it.
            return DBHelper.ExecuteSql("update RENDATIX_KeHuXinXi set ChuangJianRen=@user,KeHuSuoShu='0' where ID=@ID", new SqlParameter("@user", userid ?? ""), new SqlParameter("@ID", id ?? "")) > 0;
        }

        /// <summary>
        /// 是否已经申请过
        /// </summary>
        public bool Apply_check(RENDATIX_M_GhApply gh)
        {
            // Matches on customer and applicant together, so one applicant may apply for many
            // customers and many applicants for one customer. Null fields are bound as "".
            return DBHelper.Exists("select count(1) from RENDATIX_GhApply where CustomID=@CustomID and Applicant=@Applicant", new SqlParameter("@CustomID", gh.CustomID ?? ""), new SqlParameter("@Applicant", gh.Applicant ?? ""));
        }
    }
}
