/*
 * Business wrapper for detailed attendance data. GetList returns the data layer's DataSet as it
 * is. GetListByPage returns one page as JSON of the form {"total":n,"rows":[...]}, with the total
 * taken from the data layer's out count.
 */
using System.Data;
using Common;
using Model;
using DAL;
namespace BLL
{
	/// <summary>
	/// RENDATIX_B_KaoQinXiangXi
	/// </summary>
	public class RENDATIX_B_KaoQinXiangXi
	{
		private readonly RENDATIX_D_KaoQinXiangXi dal=new RENDATIX_D_KaoQinXiangXi();
		public RENDATIX_B_KaoQinXiangXi()
		{}
		#region  BasicMethod
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

        /// <summary>
        /// 获得数据列表-考勤统计
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            // recordCount starts at 0 and is overwritten by the data layer. The page rows and the
            // total come back separately.
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }

		#endregion  BasicMethod
	}
}
