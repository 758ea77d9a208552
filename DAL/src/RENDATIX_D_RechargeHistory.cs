/*
 * Stores and lists recharge records in the receivables table. Methods assemble SQL in a
 * StringBuilder, bind typed SqlParameters and run it through DBHelper. Add, Update and the Delete
 * methods report success as an affected-row count above zero. GetID instead writes the receivables
 * row together with a matching business ledger row and returns the generated key. GetListByPage
 * runs the full listing once to count rows, then runs it again restricted to a Row range.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace DAL
{
    public class RENDATIX_D_RechargeHistory
    {
        public RENDATIX_D_RechargeHistory()
        { }

        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_RechargeHistory model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_All_CompanyInformation_Receivables(");
            strSql.Append("ApplicationTime,money,Beizhu,State,Payment,Invoice,Entry,ServiceID)");
            strSql.Append(" values (");
            strSql.Append("@ApplicationTime,@money,@Beizhu,@State,@Payment,@Invoice,@Entry,@ServiceID)");
            SqlParameter[] parameters = {
					new SqlParameter("@ApplicationTime", SqlDbType.DateTime),
					new SqlParameter("@money", SqlDbType.Float,8),
					new SqlParameter("@Beizhu", SqlDbType.Text),
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Payment", SqlDbType.NVarChar,50),
					new SqlParameter("@Invoice", SqlDbType.NVarChar,50),
					new SqlParameter("@Entry", SqlDbType.NVarChar,50),
                    new SqlParameter("@ServiceID", SqlDbType.NVarChar,50)};
            parameters[0].Value = model.ApplicationTime;
            parameters[1].Value = model.money;
            parameters[2].Value = model.Beizhu;
            // State is written as 0 whatever the model holds. GetListByPage displays 0 as the
            // pending label.
            parameters[3].Value = 0;
            parameters[4].Value = model.Payment;
            parameters[5].Value = model.Invoice;
            parameters[6].Value = model.Entry;
            parameters[7].Value = model.ServiceID;

            // Returns true only when the insert affected at least one row.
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
        /// 增加一条数据并返回ID
        /// </summary>
        public string GetID(RENDATIX_M_RechargeHistory model)
        {
            StringBuilder strSql = new StringBuilder();
            // One GUID string becomes the ID of both the receivables row and the business ledger
            // row, so the two records share a key.
            string ID = Guid.NewGuid().ToString();
            strSql.Append("insert into RENDATIX_All_CompanyInformation_Receivables(");
            strSql.Append("ApplicationTime,money,Beizhu,State,Payment,Invoice,Entry,ServiceID,ID)");
            strSql.Append(" values (");
            strSql.Append("@ApplicationTime,@money,@Beizhu,@State,@Payment,@Invoice,@Entry,@ServiceID,'" + ID + "');");
            strSql.Append("insert into RENDATIX_All_business(");
            strSql.Append("type,money,memo,state,doSomething,ServiceID,ID,userID)");
            strSql.Append(" values (");
            // The ledger row reuses @money, @Beizhu, @ServiceID and @Entry. Here Beizhu becomes
            // memo and Entry becomes userID, with type 0, state 1 and a fixed doSomething text.
            strSql.Append("0,@money,@Beizhu,1,'支付宝充值',@ServiceID,'" + ID + "',@Entry);");
            SqlParameter[] parameters = {
					new SqlParameter("@ApplicationTime", SqlDbType.DateTime),
					new SqlParameter("@money", SqlDbType.Float,8),
					new SqlParameter("@Beizhu", SqlDbType.Text),
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Payment", SqlDbType.NVarChar,50),
					new SqlParameter("@Invoice", SqlDbType.NVarChar,50),
					new SqlParameter("@Entry", SqlDbType.NVarChar,50),
                    new SqlParameter("@ServiceID", SqlDbType.NVarChar,50)};
        
            parameters[0].Value = model.ApplicationTime;
            parameters[1].Value = model.money;
            parameters[2].Value = model.Beizhu;
            parameters[3].Value = 0;
            parameters[4].Value = model.Payment;
            parameters[5].Value = model.Invoice;
            parameters[6].Value = model.Entry;
            parameters[7].Value = model.ServiceID;
            // Both inserts run as one batch through ExecuteSqlTran. On a true result the shared
            // GUID is returned, otherwise "", so callers test for the empty string.
            bool rows = DBHelper.ExecuteSqlTran(strSql.ToString(), parameters);
            if (rows)
            {
                return ID;
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_RechargeHistory model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_All_CompanyInformation_Receivables set ");
            strSql.Append("ApplicationTime=@ApplicationTime,");
            strSql.Append("money=@money,");
            strSql.Append("Beizhu=@Beizhu,");
            strSql.Append("Payment=@Payment,");
            strSql.Append("Invoice=@Invoice,");
            strSql.Append("State=@State,");
            strSql.Append("Entry=@Entry ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ApplicationTime", SqlDbType.DateTime),
					new SqlParameter("@money", SqlDbType.Float,8),
					new SqlParameter("@Beizhu", SqlDbType.Text),
					new SqlParameter("@Payment", SqlDbType.NVarChar,50),
					new SqlParameter("@Invoice", SqlDbType.NVarChar,50),
					new SqlParameter("@State", SqlDbType.NVarChar,50),
					new SqlParameter("@Entry", SqlDbType.NVarChar,50),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = model.ApplicationTime;
            parameters[1].Value = model.money;
            parameters[2].Value = model.Beizhu;
            parameters[3].Value = model.Payment;
            parameters[4].Value = model.Invoice;
            // The parameter order differs from Add: index 5 is @State here. It is reset to 0 on
            // every update, so an edited record is shown as pending again. ServiceID is not
            // updated.
            parameters[5].Value = 0;
            parameters[6].Value = model.Entry;
            parameters[7].Value = model.ID;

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
            strSql.Append("delete from RENDATIX_All_CompanyInformation_Receivables ");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.NVarChar,36)			};
            parameters[0].Value = ID;

            // Returns false when no row has that ID.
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
            strSql.Append("delete from RENDATIX_All_CompanyInformation_Receivables ");
            // IDlist is placed inside IN(...) as given. It must already be a comma-separated list
            // of SQL literals, for example 'a','b'.
            strSql.Append(" where ID in (" + IDlist + ")  ");
            int rows = DBHelper.ExecuteSql(strSql.ToString(), new SqlParameter[0]);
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
        /// orderby, where and strWhere are each trimmed, so none of them may be null. orderby is
        /// prefixed with "T.", so it must name a receivables column. An empty orderby falls back to
        /// TimeStr desc.
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total, string where)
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
                strSql.Append("order by T.TimeStr desc");
            }
            // Each row shows state and Type as labels via CASE, and unmatched Type values become
            // ''. Allmoney is a subquery that sums money over all State='1' rows and returns the
            // same value on every row. Entry and Approval are joined to two user tables to get
            // display names.
            strSql.Append(")AS Row, T.ID,CONVERT(varchar(10) , T.ApplicationTime, 20) as ApplicationTime,T.money,T.Beizhu,T.Remarks,(case T.state when 0 then '待审' when 1 then '成功' when '2' then '失败' end) as state,T.Payment,T.Invoice,T.Entry,u.userXM,T.Approval,s.userXM as shenpiren,CONVERT(varchar(10) , T.approvalTime, 20) as approvalTime,T.ServiceID,isnull((case T.Type when 0 then '自充' when 1 then '代充' end),'') as Type,(select isnull(sum(money),0) as total from RENDATIX_All_CompanyInformation_Receivables where State = '1'");
            // The extra where narrows only the Allmoney sum, not the listed rows.
            if (!string.IsNullOrEmpty(where.Trim()))
                strSql.Append(" and " + where);

            strSql.Append(" ) as Allmoney from RENDATIX_All_CompanyInformation_Receivables T left join RENDATIX_User u on u.userName = T.Entry left join RENDATIX_All_Users s on s.userName = T.Approval ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // strWhere filters the listed rows and may refer to the aliases T, u and s.
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[0]);
            // total is the row count of the unpaged query, so every matching row is fetched just
            // to count them.
            total = ds.Tables[0].Rows.Count;
            // Appending to the same builder filters the derived table TT by Row. ROW_NUMBER starts
            // at 1 and both bounds are inclusive: startIndex 11 and endIndex 20 give rows 11 to
            // 20, the second page of ten.
            strSql.AppendFormat(" WHERE Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), new SqlParameter[0]).Tables[0];
        }
        #endregion  ExtensionMethod
    }
}
