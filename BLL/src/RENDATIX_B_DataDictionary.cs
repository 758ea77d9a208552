using System.Data;
using Common;
namespace BLL
{
	/// <summary>
	/// 数据字典业务逻辑类
	/// </summary>
	public class RENDATIX_B_DataDictionary
	{
		/// <summary>
		/// All dictionary reads and writes go through this data-access instance.
		/// </summary>
		private readonly DAL.RENDATIX_D_DataDictionary dal=new DAL.RENDATIX_D_DataDictionary();
		public RENDATIX_B_DataDictionary()
		{}

        #region  ExtensionMethod

        /// <summary>
        /// 得到数据列表
        /// </summary>
        /// <returns></returns>
        public string GetDataDictionary(string srvID, string v, string TableName)
        {
            DataTable tab = dal.GetaDataDictionary(srvID, v, TableName);
            // The list is wrapped as {"rows":[...]} only, with no total, because this list is not
            // paged.
            return "{\"rows\":" + JsonHelper.DataTableToJson(tab) + "}";
        }
        public string GetaDataGongSihangye(string srvID, string v, string TableName)
        {
            DataTable tab = dal.GetaDataGongSihangye(srvID, v, TableName);
            // This uses the same rows-only wrapper as GetDataDictionary, for the same srvID, v and
            // TableName arguments.
            return "{\"rows\":" + JsonHelper.DataTableToJson(tab) + "}";
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="srvid"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public string addDataDictionary(string name, string srvid, string v, string TableName) 
        {
            // TableName and v are passed through unchanged. The returned string comes from the
            // data layer as is.
            return dal.addDataDictionary(name, srvid, v, TableName);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="name"></param>
        /// <param name="srvid"></param>
        /// <param name="ID"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public string editDataDictionary(string name, string srvid, string ID, string v, string TableName)
        {
            // ID picks the entry to edit. The other arguments follow the same rules as
            // addDataDictionary.
            return dal.editDataDictionary(name, srvid, ID, v, TableName);
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="srvid"></param>
        /// <param name="ID"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public string delDataDictionary(string srvid, string ID, string v, string TableName)
        {
            // The data layer's string result is returned unchanged, as with add and edit.
            return dal.delDataDictionary(srvid, ID, v, TableName);
        }

        /// <summary>
        /// 得到回访方式，返回一个JSON格式数据
        /// </summary>
        /// <returns></returns>
        public string GetCallType(string srvID)
        {
            DataTable tab = dal.GetCallType(srvID);
            // Lookup lists use the combo-box serializer instead of the {"rows":...} wrapper, so
            // their JSON shape differs from GetDataDictionary.
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到客户信用度返回一个JSON格式数据
        /// </summary>
        /// <param name="srvID">服务ID</param>
        /// <returns></returns>
        public string GetCustomerCreditDegree(string srvID)
        {
            DataTable tab = dal.GetCustomerCreditDegree(srvID);
            // This uses the same combo-box format as the other srvID lookups in this region.
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        ///得到客户状体 返回一个JSON
        /// </summary>
        /// <param name="srvid"></param>
        /// <returns></returns>
        public string GetCustomerStatus(string srvID)
        {
            DataTable tab = dal.GetCustomerStatus(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到客户级别返回 一个JSON格式数据
        /// </summary>
        /// <param name="srvid"></param>
        /// <returns></returns>
        public string GetCustomerLevel(string srvID)
        {
            DataTable tab = dal.GetCustomerLevel(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到客户基地返回一个JSON 格式数据
        /// </summary>
        /// <param name="srvID"></param>
        /// <returns></returns>
        public string GetClientBase(string srvID)
        {
            DataTable tab = dal.GetClientBase(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到客户优先级返回一个JSON格式数据
        /// </summary>
        /// <returns></returns>
        public string GetCustomerPriority(string srvID)
        {
            DataTable tab=dal.GetCustomerPriority(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到商机类型返回一个JSON格式数据
        /// </summary>
        /// <param name="srvID"></param>
        /// <returns></returns>
        public string GetOpportunityType(string srvID)
        {
            DataTable tab = dal.GetOpportunityType(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到机会的来源返回一个JSON格式数据
        /// </summary>
        /// <param name="srvID"></param>
        /// <returns></returns>
        public string GetChancesOf(string srvID)
        {
            DataTable tab = dal.GetChancesOf(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到商机等级返回一个JSON格式数据
        /// </summary>
        /// <param name="srvID"></param>
        /// <returns></returns>
        public string GetChanceToGrade(string srvID)
        {
            DataTable tab = dal.GetChanceToGrade(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到销售进度返回一个JSON格式数据、
        /// </summary>
        /// <param name="srvID"></param>
        /// <returns></returns>
        public string GetSalesStage(string srvID)
        {
            DataTable tab = dal.GetSalesStage(srvID);
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 得到职位列表
        /// </summary>
        /// <param name="srvID"></param>
        /// <returns></returns>
        public string GetPsotion(string srvID)
        {
            DataTable tab = dal.GetPsotion(srvID);
            // The output is in combo-box form, ready to fill a drop-down directly.
            return JsonHelper.dataComboxToJson(tab);
        }
        /// <summary>
        /// 添加职位返回ID
        /// </summary>
        /// <param name="name"></param>
        /// <param name="srvid"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public string addPosition(string name, string srvid, string v)
        {
            // Unlike addDataDictionary, this takes no TableName argument.
            return dal.addPosition(name, srvid, v);

        }







        #endregion  ExtensionMethod
    }
}
