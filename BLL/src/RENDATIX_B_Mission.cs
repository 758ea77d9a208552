/*
 * Business wrapper for mission records. The CRUD and single-record calls pass straight to
 * RENDATIX_D_Mission. The paged list methods come in pairs, with and without an extra key
 * argument, and each serialises one page plus the data layer's count as {"total":n,"rows":[...]}
 * JSON. The GetReList variants also pass a user ID to the data layer, while GetTbById returns rows
 * with no total.
 */
using System.Data;
using Common;
using Model;
using DAL;
namespace BLL
{
	/// <summary>
	/// RENDATIX_B_Mission
	/// </summary>
	public class RENDATIX_B_Mission
	{
		private readonly RENDATIX_D_Mission dal=new RENDATIX_D_Mission();
		public RENDATIX_B_Mission()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(Model.RENDATIX_M_Mission model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_Mission model)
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
			return dal.DeleteList(IDlist );
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.RENDATIX_M_Mission GetModel(string ID)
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
		/// 获得全部数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Reuses the single-filter GetList overload, so the all-records query takes the same
			// data-layer path.
			return GetList("");
		}

        public string GetTbById(string ID)
        {
            DataSet ds = dal.GetTbById(ID);
            // Unlike the paged methods, this JSON holds only a rows array built from the first
            // table of the DataSet, with no total.
            return "{\"rows\":" + Common.JsonHelper.DataTableToJson(ds.Tables[0]) + "}";
        }

		#endregion  BasicMethod


        /// <summary>
        /// Shares the name GetList with the DataSet overload but takes paging arguments and returns
        /// JSON text. Overload resolution picks this one by its four arguments.
        /// </summary>
        public string GetList(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int  recordCount = 0;
            DataTable dt = dal.GetList(strWhere, orderby, startIndex, endIndex, out  recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";

        }
        /// <summary>
        /// Same as the four-argument overload, except that key is passed to the data layer after
        /// the out count.
        /// </summary>
        public string GetList(string strWhere, string orderby, int startIndex, int endIndex,string key)
        {
            int recordCount = 0;
            DataTable dt = dal.GetList(strWhere, orderby, startIndex, endIndex, out  recordCount,key);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";

        }
        public string GetReList(string  strWhere, string orderby, int startIndex, int endIndex,string userid)
        {
            int recordCount = 0;
            // userid is passed after the out count, so the data layer receives it with the paging
            // arguments.
            DataTable dt = dal.GetReList(strWhere, orderby, startIndex, endIndex, out recordCount,userid);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        public string GetReList(string strWhere, string orderby, int startIndex, int endIndex, string userid,string key)
        {
            int recordCount = 0;
            DataTable dt = dal.GetReList(strWhere, orderby, startIndex, endIndex, out recordCount, userid,key);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        public string GetUserName(string username)
        {
            // Returns the data layer's string result unchanged.
            return dal.GetUserName(username);
        }
	}
}
