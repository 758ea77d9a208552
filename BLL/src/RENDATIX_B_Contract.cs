/*
 * Business-layer facade for contract records, built on one RENDATIX_D_Contract instance that every
 * method uses. The basic methods pass their arguments unchanged to the data layer and return its
 * result. GetModelList and DataTableToList turn result rows into model objects through the data
 * layer's DataRowToModel. SelectAll and GetByID return JSON text of the form
 * {"total":n,"rows":[...]}. SelectUpdate parses form strings into a model before it hands the
 * model to the data layer.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using DAL;
namespace BLL
{
    /// <summary>
    /// RENDATIX_B_Contract
    /// </summary>
    public class RENDATIX_B_Contract
    {
        /// <summary>
        /// Created together with the business object and shared by all of its calls. The instance
        /// keeps no other state.
        /// </summary>
        private readonly RENDATIX_D_Contract dal = new RENDATIX_D_Contract();
        public RENDATIX_B_Contract()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string ID)
        {
            return dal.Exists(ID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Contract model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Contract model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {

            return dal.Delete(ID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            return dal.DeleteList(IDlist);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_Contract GetModel(string ID)
        {

            return dal.GetModel(ID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_Contract> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the returned DataSet is converted. A query with no rows
            // gives an empty list, not null.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_Contract> DataTableToList(DataTable dt)
        {
            List<Model.RENDATIX_M_Contract> modelList = new List<Model.RENDATIX_M_Contract>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.RENDATIX_M_Contract model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows for which DataRowToModel returns null are skipped, so the list can be
                    // shorter than the table. For example, 5 rows with one null model give 4
                    // entries.
                    model = dal.DataRowToModel(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得全部数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Reuses the single-filter GetList overload, so the all-records query goes through the
            // same data-layer path.
            return GetList("");
        }

        /// <summary>
        /// 获得查询分页数据
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }

        #endregion  BasicMethod

        /// <summary>
        /// 查询合同集合列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            // The data layer fills recordCount through the out parameter, while dt holds only the
            // requested page. The page bounds are passed on as given.
            DataTable dt = dal.GetHeTongListByPage(strWhere, orderby, startIndex, endIndex, out recordCount);
            // The JSON is built by concatenation. A reported count of 42 gives
            // {"total":42,"rows":...}, where rows is whatever JsonHelper.DataTableToJson produces
            // for the page.
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        /// <summary>
        /// 更改合同
        /// </summary>
        /// <param name="contractName"></param>
        /// <param name="customerName"></param>
        /// <param name="salesMan"></param>
        /// <param name="signingDate"></param>
        /// <param name="signingStaff"></param>
        /// <param name="State"></param>
        /// <param name="AmountMoney"></param>
        /// <param name="Contacts"></param>
        /// <param name="ContactTelephone"></param>
        /// <param name="ContactEmail"></param>
        /// <param name="ContactAddress"></param>
        /// <param name="Remarks"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string SelectUpdate(string contractName, string customerName, string salesMan, string signingDate, string signingStaff, string State, string AmountMoney, string Contacts, string ContactTelephone, string ContactEmail, string ContactAddress, string Remarks, string ID)
        {

            Model.RENDATIX_M_Contract model = new RENDATIX_M_Contract();
            model.contractName = contractName;
            model.customerName = customerName;
            model.salesMan = salesMan;
            // Convert.ToDateTime throws FormatException on text that is not a date and gives
            // DateTime.MinValue for null. Either way this happens before the data layer is called.
            model.signingDate = Convert.ToDateTime(signingDate);
            model.signingStaff = signingStaff;
            model.State = State;
            // Convert.ToDecimal parses with the current culture. A null string becomes 0, and
            // non-numeric text throws before any update is attempted.
            model.AmountMoney = Convert.ToDecimal(AmountMoney);
            model.Contacts = Contacts;
            model.ContactTelephone = ContactTelephone;
            model.ContactEmail = ContactEmail;
            model.ContactAddress = ContactAddress;
            model.Remarks = Remarks;
            model.ID = ID;
            // The data-layer result is returned as its string form, so callers compare text rather
            // than a typed value.
            return dal.SelectHTUpdate(model).ToString();
        }

        public string GetByID(string id)
        {
            // recordCount is never assigned from the query here, so both branches report a total
            // of 0 whatever the number of rows in dt.
            int recordCount=0;
            DataTable dt = dal.GetContractTb(id);
            // A null table from GetContractTb produces an empty rows array instead of being passed
            // to the JSON helper.
            if (dt != null)
            {
                return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
            }
            else
            {
                return "{\"total\":" + recordCount + ",\"rows\":[]}";
            }
        }

        public bool UpdateHT(Model.RENDATIX_M_Contract model)
        {
            return dal.UpdateHT(model);
        }

        /// <summary>
        /// Plandata is passed to AddHt next to the model without being parsed or checked in this
        /// layer.
        /// </summary>
        public bool AddHT(RENDATIX_M_Contract model, string Plandata)
        {
            return dal.AddHt(model, Plandata);
        }
    }
}
