/*
 * Reads and writes contracts in RENDATIX_Contract and, when adding, their payment-plan rows in
 * RENDATIX_Contract_Receivables, all through DBHelper. Add, Update and the two edit methods share
 * ModelParams, which builds one parameter per model field and sends nulls as DBNull. AddHt
 * assembles a single multi-statement batch: the contract insert followed by one insert per plan.
 * It runs the batch through DBHelper.ExecuteSqlTran. List reads use ListSql, which joins customer
 * and user tables under aliases k, u and u1. Paging counts rows by running the full query before
 * appending the row-range filter.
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
    /// 数据访问类:RENDATIX_D_Contract (合同 RENDATIX_Contract)
    /// </summary>
    public class RENDATIX_D_Contract
    {
        /// <summary>
        /// Column order here must match the placeholder order in InsertSql, where TimeStr pairs
        /// with getdate().
        /// </summary>
        private const string Columns = "ID,contractNO,contractName,customerName,salesMan,signingDate,signingStaff,State,CheckState,AmountMoney,ReceMoney,Contacts,ContactTelephone,ContactEmail,ContactAddress,Remarks,PayType,Attachments,FaPiao,DdId,ServiceID,TimeStr";

        /// <summary>
        /// 列表字段：k=客户，u=销售人员，u1=签订人员
        /// </summary>
        private const string ListSql = "T.ID,T.contractNO,T.contractName,T.customerName,k.KeHuMingCheng,T.salesMan,u.userXM as salesManName,CONVERT(varchar(10),T.signingDate,120) as signingDate,T.signingStaff,u1.userXM as signingStaffName,T.State,T.CheckState,T.AmountMoney,T.ReceMoney,T.Contacts,T.ContactTelephone,T.ContactEmail,T.ContactAddress,T.Remarks,T.PayType,T.Attachments,T.FaPiao,T.DdId,T.ServiceID,T.TimeStr from RENDATIX_Contract T left join RENDATIX_KeHuXinXi k on k.ID=T.customerName left join RENDATIX_User u on u.userName=T.salesMan left join RENDATIX_User u1 on u1.userName=T.signingStaff ";

        private static SqlParameter Param(string name, object value)
        {
            // Null becomes DBNull.Value, so missing model fields are stored as NULL.
            return new SqlParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// Covers every column except TimeStr; statements that use fewer names still receive the
        /// full list.
        /// </summary>
        private static List<SqlParameter> ModelParams(RENDATIX_M_Contract model)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(Param("@ID", model.ID));
            parameters.Add(Param("@contractNO", model.contractNO));
            parameters.Add(Param("@contractName", model.contractName));
            parameters.Add(Param("@customerName", model.customerName));
            parameters.Add(Param("@salesMan", model.salesMan));
            parameters.Add(Param("@signingDate", model.signingDate));
            parameters.Add(Param("@signingStaff", model.signingStaff));
            parameters.Add(Param("@State", model.State));
            parameters.Add(Param("@CheckState", model.CheckState));
            parameters.Add(Param("@AmountMoney", model.AmountMoney));
            parameters.Add(Param("@ReceMoney", model.ReceMoney));
            parameters.Add(Param("@Contacts", model.Contacts));
            parameters.Add(Param("@ContactTelephone", model.ContactTelephone));
            parameters.Add(Param("@ContactEmail", model.ContactEmail));
            parameters.Add(Param("@ContactAddress", model.ContactAddress));
            parameters.Add(Param("@Remarks", model.Remarks));
            parameters.Add(Param("@PayType", model.PayType));
            parameters.Add(Param("@Attachments", model.Attachments));
            parameters.Add(Param("@FaPiao", model.FaPiao));
            parameters.Add(Param("@DdId", model.DdId));
            parameters.Add(Param("@ServiceID", model.ServiceID));
            return parameters;
        }

        /// <summary>
        /// Ends with a semicolon so AddHt can append further insert statements to the same batch.
        /// </summary>
        private const string InsertSql = "insert into RENDATIX_Contract(" + Columns
            + ") values (@ID,@contractNO,@contractName,@customerName,@salesMan,@signingDate,@signingStaff,@State,@CheckState,@AmountMoney,@ReceMoney,@Contacts,@ContactTelephone,@ContactEmail,@ContactAddress,@Remarks,@PayType,@Attachments,@FaPiao,@DdId,@ServiceID,getdate());";

        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            // Loads the whole row through GetModel rather than counting.
            return GetModel(ID) != null;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_Contract model)
        {
            // Adds the contract with no payment plans; a null or newid ID gets a fresh GUID.
            return AddHt(model, "");
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_Contract model)
        {
            // Writes every column except ID and TimeStr.
            return UpdateHT(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            return DBHelper.ExecuteSql("delete from RENDATIX_Contract where ID=@ID", Param("@ID", ID)) > 0;
        }

        /// <summary>
        /// 批量删除数据(ID逗号分隔)
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // DBHelper.InList returns the text placed inside IN (...) and adds the matching
            // parameters to the list.
            string list = DBHelper.InList(IDlist, parameters);
            // When nothing is listed, returns false without running SQL.
            if (list.Length == 0) return false;
            return DBHelper.ExecuteSql("delete from RENDATIX_Contract where ID in (" + list + ")", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_Contract GetModel(string ID)
        {
            // A null ID is sent as DBNull; ID=NULL matches no row, so the result is null.
            DataSet ds = DBHelper.Query("select " + Columns + " from RENDATIX_Contract where ID=@ID", Param("@ID", ID));
            return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_Contract DataRowToModel(DataRow row)
        {
            // row must not be null; there is no null check before the reads.
            RENDATIX_M_Contract model = new RENDATIX_M_Contract();
            model.ID = row["ID"].ToString();
            model.contractNO = row["contractNO"].ToString();
            model.contractName = row["contractName"].ToString();
            model.customerName = row["customerName"].ToString();
            model.salesMan = row["salesMan"].ToString();
            // Empty text means DBNull and leaves the default; dates and decimals parse with the
            // current culture.
            if (row["signingDate"].ToString() != "")
            {
                model.signingDate = DateTime.Parse(row["signingDate"].ToString());
            }
            model.signingStaff = row["signingStaff"].ToString();
            model.State = row["State"].ToString();
            model.CheckState = row["CheckState"].ToString();
            if (row["AmountMoney"].ToString() != "")
            {
                model.AmountMoney = decimal.Parse(row["AmountMoney"].ToString());
            }
            if (row["ReceMoney"].ToString() != "")
            {
                model.ReceMoney = decimal.Parse(row["ReceMoney"].ToString());
            }
            model.Contacts = row["Contacts"].ToString();
            model.ContactTelephone = row["ContactTelephone"].ToString();
            model.ContactEmail = row["ContactEmail"].ToString();
            model.ContactAddress = row["ContactAddress"].ToString();
            model.Remarks = row["Remarks"].ToString();
            model.PayType = row["PayType"].ToString();
            model.Attachments = row["Attachments"].ToString();
            // True for a stored 1 or any casing of true, e.g. a bit column read back as True.
            // Anything else, including NULL, gives false.
            model.FaPiao = row["FaPiao"].ToString() == "1" || row["FaPiao"].ToString().ToLower() == "true";
            model.DdId = row["DdId"].ToString();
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
            // Returns only the Columns fields, without joins. strWhere must not be null and cannot
            // use the k, u or u1 aliases.
            return DBHelper.Query("select " + Columns + " from RENDATIX_Contract" + (strWhere.Trim() != "" ? " where " + strWhere : ""));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            // Top 0 means no limit; both strWhere and filedOrder must not be null.
            return DBHelper.Query("select" + (Top > 0 ? " top " + Top : "") + " " + Columns + " from RENDATIX_Contract"
                + (strWhere.Trim() != "" ? " where " + strWhere : "") + (filedOrder.Trim() != "" ? " order by " + filedOrder : ""));
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // Counts by loading every matching row.
            return GetList(strWhere).Tables[0].Rows.Count;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount;
            // The total is discarded; returns the DataSet that owns the page table.
            return GetHeTongListByPage(strWhere, orderby, startIndex, endIndex, out recordCount).DataSet;
        }

        #endregion  BasicMethod

        /// <summary>
        /// 合同列表分页(别名T，客户k，销售人员u，签订人员u1)
        /// </summary>
        public DataTable GetHeTongListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int recordCount)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( SELECT ROW_NUMBER() OVER (");
            // orderby gets the T. prefix, so it must name a contract column: signingDate desc
            // becomes order by T.signingDate desc. It must not be null.
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }
            strSql.Append(")AS Row, " + ListSql);
            // strWhere lands after the joins, so it may reference T, k, u and u1.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // Counts the full unpaged result before the row range is appended to the same builder.
            recordCount = DBHelper.Query(strSql.ToString()).Tables[0].Rows.Count;
            // Inclusive 1-based range; 21 to 40 returns the second page of twenty.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// 更改合同
        /// </summary>
        public bool SelectHTUpdate(RENDATIX_M_Contract model)
        {
            StringBuilder strSql = new StringBuilder();
            // Changes 12 columns; contractNO, CheckState, ReceMoney, PayType, Attachments, FaPiao,
            // DdId and ServiceID keep their stored values.
            strSql.Append("update RENDATIX_Contract set contractName=@contractName,customerName=@customerName,salesMan=@salesMan,signingDate=@signingDate,");
            strSql.Append("signingStaff=@signingStaff,State=@State,AmountMoney=@AmountMoney,Contacts=@Contacts,ContactTelephone=@ContactTelephone,");
            strSql.Append("ContactEmail=@ContactEmail,ContactAddress=@ContactAddress,Remarks=@Remarks where ID=@ID");
            return DBHelper.ExecuteSql(strSql.ToString(), ModelParams(model).ToArray()) > 0;
        }

        /// <summary>
        /// 查看一个合同
        /// </summary>
        public DataTable GetContractTb(string id)
        {
            // ListSql already ends with the joins, so the ID filter is appended directly; an
            // unknown ID gives an empty table.
            return DBHelper.Query("select " + ListSql + " where T.ID=@ID", Param("@ID", id)).Tables[0];
        }

        /// <summary>
        /// 修改合同(全部字段)
        /// </summary>
        public bool UpdateHT(RENDATIX_M_Contract model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_Contract set contractNO=@contractNO,contractName=@contractName,customerName=@customerName,salesMan=@salesMan,");
            strSql.Append("signingDate=@signingDate,signingStaff=@signingStaff,State=@State,CheckState=@CheckState,AmountMoney=@AmountMoney,ReceMoney=@ReceMoney,");
            strSql.Append("Contacts=@Contacts,ContactTelephone=@ContactTelephone,ContactEmail=@ContactEmail,ContactAddress=@ContactAddress,Remarks=@Remarks,");
            strSql.Append("PayType=@PayType,Attachments=@Attachments,FaPiao=@FaPiao,DdId=@DdId,ServiceID=@ServiceID where ID=@ID");
            return DBHelper.ExecuteSql(strSql.ToString(), ModelParams(model).ToArray()) > 0;
        }

        /// <summary>
        /// 添加合同及其收款计划。Plandata：每条计划以'︶'分隔，字段以'︿'分隔：
        /// 计划日期︿金额︿百分比︿状态︿内容︿备注
        /// </summary>
        public bool AddHt(RENDATIX_M_Contract model, string Plandata)
        {
            // A null ID or the placeholder newid is replaced with a new GUID and written back into
            // the model, so the caller can read the assigned ID afterwards.
            if (model.ID == null || model.ID == "newid")
            {
                model.ID = Guid.NewGuid().ToString();
            }
            // Starts the batch with the contract insert; plan inserts follow in the same text.
            StringBuilder strSql = new StringBuilder(InsertSql);
            List<SqlParameter> parameters = ModelParams(model);
            // Null or empty Plandata inserts only the contract.
            if (!string.IsNullOrEmpty(Plandata))
            {
                // A trailing separator yields an empty last piece, which still inserts a plan row
                // with every field empty.
                string[] plans = Plandata.Split('︶');
                for (int i = 0; i < plans.Length; i++)
                {
                    string[] f = plans[i].Split('︿');
                    // Each plan gets its own parameter prefix so names do not clash: plan 0 uses
                    // @jh0_0 to @jh0_5, and plan 1 uses @jh1_0 to @jh1_5.
                    string p = "@jh" + i + "_";
                    // Every plan row links to the contract through the shared @ID and takes the
                    // contract's @ServiceID.
                    strSql.Append("insert into RENDATIX_Contract_Receivables(parentID,dueDates,receivedAmount,Percentage,State,neirong,Beizhu,ServiceID,TimeStr) values (@ID,"
                        + p + "0," + p + "1," + p + "2," + p + "3," + p + "4," + p + "5,@ServiceID,getdate());");
                    for (int j = 0; j < 6; j++)
                    {
                        // Missing fields become empty strings, so a plan with only two fields sets
                        // @jh0_2 to @jh0_5 to empty text. Fields beyond the sixth are ignored.
                        parameters.Add(Param(p + j, j < f.Length ? f[j] : ""));
                    }
                }
            }
            // The whole batch and all its parameters go to DBHelper.ExecuteSqlTran in one call,
            // and its bool is returned as is.
            return DBHelper.ExecuteSqlTran(strSql.ToString(), parameters.ToArray());
        }
    }
}
