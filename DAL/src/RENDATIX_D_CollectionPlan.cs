/*
 * Stores and reads receivable plan rows of RENDATIX_Contract_Receivables, each tied to a contract
 * through parentID. Writes go through parameterised DBHelper calls with null model values sent as
 * DBNull. The list and paging methods insert the caller's filter and order text into the SQL as
 * given. Single-row reads share the Columns list with DataRowToModel, which turns a row into a
 * RENDATIX_M_CollectionPlan. Update delegates to SelectShouKuanJHUpdate, GetListByPage to the
 * paging query, and GetRecordCount to GetList.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_CollectionPlan (收款计划 RENDATIX_Contract_Receivables，parentID为合同ID)
    /// </summary>
    public class RENDATIX_D_CollectionPlan
    {
        /// <summary>
        /// Lists every column DataRowToModel reads. A query selecting fewer columns would make it
        /// throw on the missing one.
        /// </summary>
        private const string Columns = "ID,parentID,dueDates,receivedAmount,Percentage,State,neirong,Beizhu,Payment,Invoice,Entry,Approval,ServiceID,TimeStr";

        private static SqlParameter Param(string name, object value)
        {
            // Null model values become DBNull here, so the column is stored as NULL.
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            // Loads and maps the whole row just to test whether it exists.
            return GetModel(ID) != null;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_CollectionPlan model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_Contract_Receivables(");
            strSql.Append("parentID,dueDates,receivedAmount,Percentage,State,neirong,Beizhu,Payment,Invoice,Entry,Approval,ServiceID,TimeStr)");
            strSql.Append(" values (");
            // TimeStr comes from the database server clock through getdate(). model.ID and
            // model.TimeStr are not inserted.
            strSql.Append("@parentID,@dueDates,@receivedAmount,@Percentage,@State,@neirong,@Beizhu,@Payment,@Invoice,@Entry,@Approval,@ServiceID,getdate())");
            SqlParameter[] parameters = {
                Param("@parentID", model.parentID),
                Param("@dueDates", model.dueDates),
                Param("@receivedAmount", model.receivedAmount),
                Param("@Percentage", model.Percentage),
                Param("@State", model.State),
                Param("@neirong", model.neirong),
                Param("@Beizhu", model.beizhu),
                Param("@Payment", model.Payment),
                Param("@Invoice", model.Invoice),
                Param("@Entry", model.Entry),
                Param("@Approval", model.Approval),
                Param("@ServiceID", model.ServiceID)};
            return DBHelper.ExecuteSql(strSql.ToString(), parameters) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_CollectionPlan model)
        {
            // Only dueDates, receivedAmount and Percentage change, and the other model fields are
            // ignored.
            return SelectShouKuanJHUpdate(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            return DBHelper.ExecuteSql("delete from RENDATIX_Contract_Receivables where ID=@ID", Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            bool ok = false;
            foreach (string id in IDlist.Split(','))
            {
                // Each ID is deleted by its own statement with no transaction, so earlier
                // deletions stay if a later one fails. Quotes are trimmed so "'3','5'" works. The
                // result is true when at least one row was removed.
                ok = Delete(id.Trim().Trim('\'')) | ok;
            }
            return ok;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_CollectionPlan GetModel(string ID)
        {
            DataSet ds = DBHelper.Query("select " + Columns + " from RENDATIX_Contract_Receivables where ID=@ID", Param("@ID", ID));
            // Returns null when no row matches, and Exists relies on that.
            return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_CollectionPlan DataRowToModel(DataRow row)
        {
            RENDATIX_M_CollectionPlan model = new RENDATIX_M_CollectionPlan();
            model.ID = row["ID"].ToString();
            model.parentID = row["parentID"].ToString();
            // DBNull.ToString() is empty, so null dates and amounts keep the model's default
            // values instead of failing to parse. DateTime.Parse uses the current culture.
            if (row["dueDates"].ToString() != "")
            {
                model.dueDates = DateTime.Parse(row["dueDates"].ToString());
            }
            if (row["receivedAmount"].ToString() != "")
            {
                model.receivedAmount = decimal.Parse(row["receivedAmount"].ToString());
            }
            model.Percentage = row["Percentage"].ToString();
            model.State = row["State"].ToString();
            model.neirong = row["neirong"].ToString();
            model.beizhu = row["Beizhu"].ToString();
            model.Payment = row["Payment"].ToString();
            model.Invoice = row["Invoice"].ToString();
            model.Entry = row["Entry"].ToString();
            model.Approval = row["Approval"].ToString();
            model.ServiceID = row["ServiceID"].ToString();
            if (row["TimeStr"].ToString() != "")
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
            return DBHelper.Query("select " + Columns + " from RENDATIX_Contract_Receivables" + (strWhere.Trim() != "" ? " where " + strWhere : ""));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return DBHelper.Query("select" + (Top > 0 ? " top " + Top : "") + " " + Columns + " from RENDATIX_Contract_Receivables"
                + (strWhere.Trim() != "" ? " where " + strWhere : "") + (filedOrder.Trim() != "" ? " order by " + filedOrder : ""));
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // Counts by loading every matching row, not with count(1).
            return GetList(strWhere).Tables[0].Rows.Count;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count;
            // The count from the paging query is discarded. DataSet returns the set that Query
            // created, which owns the returned table.
            return GetShouKuanJHPageListJosn(strWhere, orderby, startIndex, endIndex, out count).DataSet;
        }

        #endregion  BasicMethod

        /// <summary>
        /// 收款计划分页
        /// </summary>
        public DataTable GetShouKuanJHPageListJosn(string strWhere, string orderby, int startIndex, int endIndex, out int count)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // T. is prefixed to the order text, so that text must start with a column name.
                // For example, receivedAmount desc becomes order by T.receivedAmount desc.
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.dueDates");
            }
            // Style 120 gives yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the date part, so
            // dueDates comes back as text.
            strSql.Append(")AS Row, T.ID,T.parentID,CONVERT(varchar(10),T.dueDates,120) as dueDates,T.receivedAmount,T.Percentage,T.State,T.neirong,T.Beizhu,T.Payment,T.Invoice,T.Entry,T.Approval,T.ServiceID,T.TimeStr from RENDATIX_Contract_Receivables T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The total is taken by running the full numbered query before the row filter is added
            // and counting its rows, so every matching row is fetched once. The same builder is
            // then extended for the page.
            count = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            // The bounds are 1-based and inclusive, as in the other paged queries.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 修改计划日期、金额、百分比
        /// </summary>
        public bool SelectShouKuanJHUpdate(RENDATIX_M_CollectionPlan model)
        {
            string strSql = "update RENDATIX_Contract_Receivables set dueDates=@dueDates,receivedAmount=@receivedAmount,Percentage=@Percentage where ID=@ID";
            // Returns true only when a row with this ID exists to update.
            return DBHelper.ExecuteSql(strSql, Param("@dueDates", model.dueDates), Param("@receivedAmount", model.receivedAmount),
                Param("@Percentage", model.Percentage), Param("@ID", model.ID)) > 0;
        }

        /// <summary>
        /// 修改状态(开发票)
        /// </summary>
        public bool UpdateState(RENDATIX_M_CollectionPlan model)
        {
            // Only State changes, whatever the other model fields hold.
            return DBHelper.ExecuteSql("update RENDATIX_Contract_Receivables set State=@State where ID=@ID", Param("@State", model.State), Param("@ID", model.ID)) > 0;
        }

        /// <summary>
        /// 合同的收款计划
        /// </summary>
        public DataTable GetPlanData(string id)
        {
            // Returns a contract's plan rows in due-date order, with the date as yyyy-mm-dd text.
            // Payment, Invoice, Entry, Approval and TimeStr are not selected.
            string strSql = "select ID,parentID,CONVERT(varchar(10),dueDates,120) as dueDates,receivedAmount,Percentage,State,neirong,Beizhu,ServiceID from RENDATIX_Contract_Receivables where parentID=@parentID order by dueDates";
            return DBHelper.Query(strSql, Param("@parentID", id)).Tables[0];
        }
    }
}
