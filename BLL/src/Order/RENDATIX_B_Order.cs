/*
 * Serves order, contract, client, opportunity, price, product and salesperson data to callers,
 * mostly by passing requests to one data-access object and turning its DataTable results into JSON
 * text. The paged readers all follow the same path: they pass the filter, sort text and index
 * range through, receive a row count through an out parameter, and wrap that count with the
 * serialized rows as {"total":N,"rows":...}. Write operations such as add, update, delete and the
 * approval changes return the data layer's result unchanged. GetRecordCount alone skips the
 * data-access object and builds its own count query, which it sends through DBHelper.
 */
using System;
using System.Data;
using System.Text;
using Common;
using Model.Order;
namespace BLL.Order
{
    /// <summary>
	/// RENDATIX_B_Order
	/// </summary>
    public class RENDATIX_B_Order
	{
        /// <summary>
        /// Created once per instance and used by every method below except GetRecordCount; the
        /// class keeps no other state.
        /// </summary>
        private readonly DAL.Order.RENDATIX_D_Order dal = new DAL.Order.RENDATIX_D_Order();
		public RENDATIX_B_Order()
		{}
        /// <summary>
        /// 获取客户名称
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string getClientByUser2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // This value only fills the variable, because the out argument on the next call always
            // overwrites it before it is read.
            int count = 0;
            DataTable ds = dal.getClient(strWhere, orderby, startIndex, endIndex, out count);
            // With an out count of 25 the result is {"total":25,"rows":[...]}; total comes from
            // the data layer's out value and is not counted from the table here.
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
		
        /// <summary>
        /// 合同下拉框
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string getClientContractByClient2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            // Uses the same total/rows envelope as getClientByUser2json, filled by the contract
            // lookup for a client filter.
            DataTable ds = dal.LoadContractByClient(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }

        /// <summary>
        /// Pages through opportunities and returns the shared total/rows envelope built from the
        /// data layer's out count.
        /// </summary>
        public string getChanceByUser2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            DataTable ds = dal.loadChanceByUser(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }

        /// <summary>
        /// Returns a bare JSON array from JsonHelper with no total wrapper; the lookup takes only a
        /// service ID and has no paging inputs.
        /// </summary>
        public string getPrice2json(string serviceID)
        {
            return JsonHelper.DataTableToJson(dal.loadPriceReference(serviceID));
        }

        /// <summary>
        /// Like getPrice2json, this returns unwrapped row JSON for the products tied to one price
        /// ID.
        /// </summary>
        public string getProductByPriceRefe2json(string priceID)
        {
            return JsonHelper.DataTableToJson(dal.loadProductByPrice(priceID));
        }

        /// <summary>
        /// Pages through salespeople and returns the shared total/rows envelope.
        /// </summary>
        public string getSaleMan2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            DataTable ds = dal.loadSaleMan(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        /// <summary>
        /// Pages through products and returns the shared total/rows envelope.
        /// </summary>
        public string getProduct2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            DataTable ds = dal.loadProduct(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        /// <summary>
        /// 显示订单
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string getOrder2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            // strWhere and orderby are passed through as given, so the data layer decides their
            // syntax.
            DataTable ds = dal.getOrder(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        /// <summary>
        /// 删除订单信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string Delete(string ID)
        {
            // The data layer's string result is returned as it is, while Add and Update return a
            // bool.
            return dal.Delete(ID);
        }
        /// <summary>
        /// 添加订单信息 返回一个布尔值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="cplist"></param>
        /// <param name="jl"></param>
        /// <returns></returns>
        public bool Add(RENDATIX_M_Order model, string cplist, string jl)
        {
            // cplist and jl travel unchanged alongside the model, so their format is whatever
            // dal.Add expects.
            return dal.Add(model, cplist, jl);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="model"></param>
        /// <param name="cplist"></param>
        /// <param name="jl"></param>
        /// <returns></returns>
        public bool Update(RENDATIX_M_Order model, string cplist, string jl)
        { 
            // Works like Add: the model and the two text payloads go straight to the data layer,
            // and its bool is returned.
            return dal.Update(model,cplist,jl);
        }
        /// <summary>
        /// 合同产品信息
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string getProduct2jsonCP( string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            // Returns the products of an order in the shared total/rows envelope.
            DataTable ds = dal.LoadProductListByOrder(strWhere,  orderby,  startIndex,  endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        /// <summary>
        /// 合同金额 记录
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string getProduct2jsonJL(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            // Returns the money records of an order in the shared total/rows envelope.
            DataTable ds = dal.LoadMoneyRecordsByOrder(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        /// <summary>
        /// 新建合同金额记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool AddJL(Model.RENDATIX_M_CollectionPlan model)
        {
           
             // Takes a collection plan model from the Model namespace, not an order model, and
             // passes it to the order data layer.
             return dal.AddJL(model);
        }
        /// <summary>
        /// 合同更新
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateHT(RENDATIX_M_Order model)
        {
            return dal.UpdateHT(model);
        }
        /// <summary>
        /// 合同确认更新
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateQR(RENDATIX_M_Order model,string jl)
        {
            // Unlike UpdateHT, this also forwards the jl text with the model.
            return dal.UpdateQR(model,jl);
        }
        /// <summary>
        /// 订单变更显示
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string getOrderJjson(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            // Returns order change rows in the shared total/rows envelope.
            DataTable ds = dal.getOrderJ(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        /// <summary>
        /// 更新订单变更信息
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="money"></param>
        /// <param name="bh"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool UpdateJ(string ID, string money, string bh, string user,string fp)
        {
           // All five values, the amount included, are forwarded as strings and nothing is parsed
           // here, so a bad amount can only fail inside the data layer.
           return dal.UpdateJ(ID,money,bh,user,fp);
        }
        /// <summary>
        /// 新增合同变更审核人
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="User"></param>
        /// <returns></returns>
        public bool UpdateJN(string ID, string User)
        {
            return dal.UpdateJN(ID, User);
        
        }
        /// <summary>
        /// 合同变更审批不审批
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="bz"></param>
        /// <returns></returns>
        public bool UpdateS_N(string ID, string bz)
        {
            // The ID and the bz text are forwarded unchanged, and the data layer's bool is
            // returned.
            return dal.UpdateS_N(ID, bz);
        }


        /// <summary>
        /// 总记录数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // Builds the count query directly instead of going through dal.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM RENDATIX_Order ");
            // strWhere must not be null because Trim is called on it; a blank or whitespace-only
            // filter such as "  " leaves the query unfiltered.
            if (strWhere.Trim() != "")
            {
                // strWhere is appended word for word after WHERE, so it must be a complete SQL
                // condition: a condition C gives "select count(1) FROM RENDATIX_Order  where C".
                strSql.Append(" where " + strWhere);
            }
            object obj = DBHelper.GetSingle(strSql.ToString());
            // A null scalar result is reported as zero rows, so no exception is thrown.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                // Convert.ToInt32 takes the scalar as whatever convertible numeric type the query
                // returns.
                return Convert.ToInt32(obj);
            }
        }
	}
}
