/*
 * Business wrapper for work-log entries. Add, update, delete and batch delete pass to
 * RENDATIX_D_WorkingLog and return its boolean result. GetListByPage returns one page as
 * {"total":n,"rows":[...]} JSON, with the total supplied by the data layer.
 */
using System.Data;
using Common;
using Model;
using DAL;
namespace BLL
{
	/// <summary>
	/// RENDATIX_B_WorkingLog
	/// </summary>
	public class RENDATIX_B_WorkingLog
	{
		private readonly RENDATIX_D_WorkingLog dal=new RENDATIX_D_WorkingLog();
		public RENDATIX_B_WorkingLog()
		{}
		#region  BasicMethod
		
		

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(Model.RENDATIX_M_WorkingLog model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_WorkingLog model)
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
		public bool DeleteList(string IDlist )
		{
			// IDlist is passed as a single string, and the data layer decides how it is split into
			// IDs.
			return dal.DeleteList(IDlist );
		}
	  

		#endregion  BasicMethod
        /// <summary>
        /// 分页查找工作日志
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            // The data layer fills recordCount through the out parameter, and the page bounds are
            // passed on unchanged.
            DataTable dt = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
	}
}
