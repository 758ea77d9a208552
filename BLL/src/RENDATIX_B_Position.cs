/*
 * Returns position lists as JSON: the server ID, filter and flag go to the data layer, and the
 * resulting rows are wrapped under "rows".
 */
using System.Data;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 职位
	/// </summary>
	public class RENDATIX_B_Position
	{
		private readonly DAL.RENDATIX_D_Position dal=new DAL.RENDATIX_D_Position();
		public RENDATIX_B_Position()
		{}
		#region  BasicMethod

        /// <summary>
        /// 获取职位
        /// </summary>
        /// <param name="serverID"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public string GetList(string serverID, string strWhere, string flag)
        {
            DataTable tab = dal.GetList(serverID, strWhere, flag);
            if (tab.Rows.Count > 0)
            {
                return "{\"rows\":" + JsonHelper.DataTableToJson(tab) + "}";
            }
            else
            {
                // With no rows, "rows" holds an empty string instead of an array, so callers must
                // handle both shapes.
                return "{\"rows\":\"\"}";
            }
        }
		#endregion  BasicMethod
	}
}
