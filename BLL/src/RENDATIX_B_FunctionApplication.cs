/*
 * Business wrapper for function records. It turns paged data-layer queries into JSON strings of
 * the form {"total":n,"rows":[...]} and passes saves of function permissions through unchanged.
 * Every method goes through the one data-access object declared at the end of the class.
 */
using System.Data;
using Common;
using Model;
using DAL;
namespace BLL
{
	/// <summary>
	/// RENDATIX_B_FunctionApplication
	/// </summary>
	public class RENDATIX_B_FunctionApplication
	{
        /// <summary>
        /// A second filter value, where, is passed to the data layer after the out count, next to
        /// strWhere. The data layer decides how the two combine.
        /// </summary>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex,string where)
        {
            int recordCount = 0;
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out recordCount,where);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        /// <summary>
        /// 查询功能列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string GetListByGn(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            // The data layer fills recordCount with the total, and dt holds only the rows of the
            // requested page.
            DataTable dt = dal.GetListByGn(strWhere, orderby, startIndex, endIndex, out recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";

        }
        /// <summary>
        /// 保存功能权限
        /// </summary>
        /// <param name="srvid"></param>
        /// <param name="userID"></param>
        /// <param name="gnlist"></param>
        /// <returns></returns>
        public string Add(string srvid, string userID, string gnlist)
        {
             
            // The data layer's string reply is returned directly, so its result text reaches the
            // caller unchanged.
            return dal.Add(srvid,userID, gnlist);
        }
        /// <summary>
        /// Declared after the methods but initialised with the instance before any method can run,
        /// so its position does not matter.
        /// </summary>
        private readonly DAL.RENDATIX_D_FunctionApplication dal = new DAL.RENDATIX_D_FunctionApplication();
	}
}
