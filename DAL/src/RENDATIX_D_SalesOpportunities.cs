/*
 * Manages sales opportunities in RENDATIX_XiaoShouJiHui: it inserts, edits and deletes them,
 * assigns them to a user, and marks them discarded. It also returns paged lists of opportunities
 * and of customers from RENDATIX_KeHuXinXi. Single-row writes bind named parameters through Param.
 * The list variants pass the comma-separated IDs to DBHelper.InList, whose returned text goes
 * inside in (...) along with the parameters it adds. Every paged read counts rows by running the
 * unpaged query first, then reruns the same StringBuilder text with a Row range.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_SalesOpportunities (销售机会 RENDATIX_XiaoShouJiHui)
    /// </summary>
    public class RENDATIX_D_SalesOpportunities
    {
        /// <summary>
        /// Maps null to DBNull.Value, so an unset model field is stored as NULL instead of leaving
        /// the parameter unsupplied.
        /// </summary>
        private static SqlParameter Param(string name, object value)
        {
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            return DBHelper.Exists("select count(1) from RENDATIX_XiaoShouJiHui where ID=@ID", Param("@ID", ID));
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool insertData(RENDATIX_M_SalesOpportunities model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_XiaoShouJiHui(");
            strSql.Append("JiHuiBianHao,JiHuiLeiXing,XiaoShouRenYuan,KeHuMingCheng,KeHuID,JiHuiDengJi,JiHuiJieDuan,JiHuiZhuangTai,JiHuiLaiYuan,LianXiRen,LianXiDianHua,ChuangJianRen,ChuangJianRiQi,JiHuiMiaoShu,ChengGongLv,GongSiID,ServiceID,TimeStr,ZhiPaiRen,ZhuangTai,Remarks,Expectedamount)");
            strSql.Append(" values (");
            // ChuangJianRiQi and TimeStr both take the server time from getdate(), so the model's
            // values for them are ignored. The twenty parameters are matched by name, not by
            // position.
            strSql.Append("@JiHuiBianHao,@JiHuiLeiXing,@XiaoShouRenYuan,@KeHuMingCheng,@KeHuID,@JiHuiDengJi,@JiHuiJieDuan,@JiHuiZhuangTai,@JiHuiLaiYuan,@LianXiRen,@LianXiDianHua,@ChuangJianRen,getdate(),@JiHuiMiaoShu,@ChengGongLv,@GongSiID,@ServiceID,getdate(),@ZhiPaiRen,@ZhuangTai,@Remarks,@Expectedamount)");
            SqlParameter[] parameters = {
                Param("@JiHuiBianHao", model.JiHuiBianHao),
                Param("@JiHuiLeiXing", model.JiHuiLeiXing),
                Param("@XiaoShouRenYuan", model.XiaoShouRenYuan),
                Param("@KeHuMingCheng", model.KeHuMingCheng),
                Param("@KeHuID", model.KeHuID),
                Param("@JiHuiDengJi", model.JiHuiDengJi),
                Param("@JiHuiJieDuan", model.JiHuiJieDuan),
                Param("@JiHuiZhuangTai", model.JiHuiZhuangTai),
                Param("@JiHuiLaiYuan", model.JiHuiLaiYuan),
                Param("@LianXiRen", model.LianXiRen),
                Param("@LianXiDianHua", model.LianXiDianHua),
                Param("@ChuangJianRen", model.ChuangJianRen),
                Param("@JiHuiMiaoShu", model.JiHuiMiaoShu),
                Param("@ChengGongLv", model.ChengGongLv),
                Param("@GongSiID", model.GongSiID),
                Param("@ServiceID", model.ServiceID),
                Param("@ZhiPaiRen", model.ZhiPaiRen),
                Param("@ZhuangTai", model.ZhuangTai),
                Param("@Remarks", model.Remarks),
                Param("@Expectedamount", model.Expectedamount)};
            return DBHelper.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 编辑机会(编号、创建人、服务ID不变)
        /// </summary>
        public bool Update(RENDATIX_M_SalesOpportunities model)
        {
            StringBuilder strSql = new StringBuilder();
            // Besides the fields named in the summary, the status JiHuiZhuangTai, the salesperson,
            // customer ID, company and ZhuangTai are also left unchanged. Updatetime is stamped by
            // the server.
            strSql.Append("update RENDATIX_XiaoShouJiHui set ");
            strSql.Append("JiHuiLeiXing=@JiHuiLeiXing,KeHuMingCheng=@KeHuMingCheng,JiHuiLaiYuan=@JiHuiLaiYuan,JiHuiDengJi=@JiHuiDengJi,");
            strSql.Append("JiHuiJieDuan=@JiHuiJieDuan,LianXiRen=@LianXiRen,LianXiDianHua=@LianXiDianHua,ChengGongLv=@ChengGongLv,");
            strSql.Append("JiHuiMiaoShu=@JiHuiMiaoShu,Remarks=@Remarks,Expectedamount=@Expectedamount,ZhiPaiRen=@ZhiPaiRen,Updatetime=getdate()");
            strSql.Append(" where ID=@ID");
            SqlParameter[] parameters = {
                Param("@JiHuiLeiXing", model.JiHuiLeiXing),
                Param("@KeHuMingCheng", model.KeHuMingCheng),
                Param("@JiHuiLaiYuan", model.JiHuiLaiYuan),
                Param("@JiHuiDengJi", model.JiHuiDengJi),
                Param("@JiHuiJieDuan", model.JiHuiJieDuan),
                Param("@LianXiRen", model.LianXiRen),
                Param("@LianXiDianHua", model.LianXiDianHua),
                Param("@ChengGongLv", model.ChengGongLv),
                Param("@JiHuiMiaoShu", model.JiHuiMiaoShu),
                Param("@Remarks", model.Remarks),
                Param("@Expectedamount", model.Expectedamount),
                Param("@ZhiPaiRen", model.ZhiPaiRen),
                Param("@ID", model.ID)};
            return DBHelper.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            return DBHelper.ExecuteSql("delete from RENDATIX_XiaoShouJiHui where ID=@ID", Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            string ins = DBHelper.InList(IDlist, parameters);
            // An empty in-list means no usable ID was given, so false is returned without running
            // a statement.
            if (ins.Length == 0) return false;
            return DBHelper.ExecuteSql("delete from RENDATIX_XiaoShouJiHui where ID in (" + ins + ")", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 指派机会
        /// </summary>
        public bool distributeChance(string userID, string ID)
        {
            // Assignment sets both the assignee and the status text '已指派' in one statement,
            // whatever the current status is.
            string strSql = "update RENDATIX_XiaoShouJiHui set ZhiPaiRen=@ZhiPaiRen,JiHuiZhuangTai='已指派',Updatetime=getdate() where ID=@ID";
            return DBHelper.ExecuteSql(strSql, Param("@ZhiPaiRen", userID), Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 批量指派机会(ID逗号分隔)
        /// </summary>
        public bool distributeChanceList(string userID, string ID)
        {
            // InList turns the comma-separated ID text into the in-list and records its parameters
            // in this list, which is later sent with the update.
            List<SqlParameter> parameters = new List<SqlParameter>();
            string ins = DBHelper.InList(ID, parameters);
            if (ins.Length == 0) return false;
            // The assignee parameter is added after InList has filled the list; since parameters
            // bind by name, its position in the array does not matter.
            parameters.Add(Param("@ZhiPaiRen", userID));
            string strSql = "update RENDATIX_XiaoShouJiHui set ZhiPaiRen=@ZhiPaiRen,JiHuiZhuangTai='已指派',Updatetime=getdate() where ID in (" + ins + ")";
            return DBHelper.ExecuteSql(strSql, parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 关闭(丢弃)机会
        /// </summary>
        public bool closeChance(string ID)
        {
            // Only the status and Updatetime change; unlike Delete, the row stays in the table.
            string strSql = "update RENDATIX_XiaoShouJiHui set JiHuiZhuangTai='丢弃',Updatetime=getdate() where ID=@ID";
            return DBHelper.ExecuteSql(strSql, Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 分页获取机会列表。where: 内层条件(别名T)；strWhere: 外层条件(列名不带别名，username为指派人用户名)
        /// </summary>
        public DataSet getRecordByPage(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout, string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            // orderby names a column of A, the projected inner select, e.g. username desc or
            // Expectedamount.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by A." + orderby);
            }
            else
            {
                strSql.Append("order by A.TimeStr desc");
            }
            strSql.Append(")AS Row, A.* FROM ( ");
            strSql.Append("SELECT T.ID,T.JiHuiBianHao,T.JiHuiLeiXing,T.XiaoShouRenYuan,T.KeHuMingCheng,T.KeHuID,T.JiHuiDengJi,T.JiHuiJieDuan,T.JiHuiZhuangTai,T.JiHuiLaiYuan,T.LianXiRen,T.LianXiDianHua,T.ChuangJianRen,");
            // CONVERT style 120 into varchar(10) keeps only the yyyy-mm-dd part, so ChuangJianRiQi
            // in A is text. Sorting on it still follows date order, because the format is
            // fixed-width and year-first.
            strSql.Append("CONVERT(varchar(10),T.ChuangJianRiQi,120) as ChuangJianRiQi,T.JiHuiMiaoShu,T.ChengGongLv,T.GongSiID,T.ServiceID,T.TimeStr,T.ZhiPaiRen,T.ZhuangTai,T.ZhuangTaiJiHua,T.Remarks,T.Updatetime,T.Expectedamount,");
            strSql.Append("u.userName as username,u.userXM from RENDATIX_XiaoShouJiHui T left join RENDATIX_User u on u.userName=T.ZhiPaiRen ");
            // where is applied inside, on the raw T columns and the join, before projection.
            // strWhere is applied to A, so it can filter on projected names such as username and
            // the date text.
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" WHERE " + where);
            }
            strSql.Append(" ) A ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // totalCout is the number of rows matching both filters, counted by fetching the
            // unpaged result. The Row range is appended afterwards, so the count ignores paging.
            totalCout = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 售前申请：可申请的机会(别名T)
        /// </summary>
        public DataTable getShenQing(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // Both the ordering and strWhere refer to the opportunity table through alias T
                // and apply before rows are numbered.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            strSql.Append(")AS Row, T.ID,T.JiHuiBianHao,T.JiHuiLeiXing,T.KeHuMingCheng,T.JiHuiDengJi,T.JiHuiJieDuan,T.JiHuiZhuangTai,T.JiHuiLaiYuan,T.LianXiRen,T.LianXiDianHua,T.ChuangJianRen,T.JiHuiMiaoShu,T.ChengGongLv,T.ServiceID,T.TimeStr,T.ZhiPaiRen,T.Remarks,T.Expectedamount from RENDATIX_XiaoShouJiHui T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            totalCout = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            // Only the first table of the paged result is returned, so callers get a DataTable
            // rather than a DataSet.
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet getChangeListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout, string where, string name)
        {
            // Delegates with the same filters and ordering, so its rows and count match
            // getRecordByPage exactly.
            return getRecordByPage(strWhere, orderby, startIndex, endIndex, out totalCout, where);
        }

        /// <summary>
        /// 客户信息(别名T)
        /// </summary>
        public DataTable GetKeHuInf(string strWhere, string orderby, int startIndex, int endIndex, out int totalCout)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // The default order uses T.TimeStr, a customer-table column that is not in the
                // select list; ROW_NUMBER can order on any column of T.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            strSql.Append(")AS Row, T.ID,T.KeHuBianHao,T.KeHuMingCheng,T.Contact,T.DianHuaHaoMa,T.KeHuDiZhi,T.YouXiang,T.ZhuangTai,T.KeHuLaiYuan,T.ChuangJianRen,T.ServiceID from RENDATIX_KeHuXinXi T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // With startIndex 1 and endIndex 10, the first ten customers in this order are
            // returned, while totalCout holds all matching customers.
            totalCout = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
    }
}
