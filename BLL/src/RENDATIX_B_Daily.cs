/*
 * Handles daily report records: create, update, delete and list calls go straight to a data-access
 * object, and the other methods turn its results into JSON or plain text. DataTableToList maps
 * rows into models through the data layer and drops null results. GetTbById and GetConById both
 * read the same per-ID query: one returns its rows as JSON, and the other returns only the first
 * row's ContentStr. The paged GetList overloads wrap rows with a total taken from the data layer's
 * out value, and the second overload also passes a key.
 */
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类TCWL_B_Daily 的摘要说明。
	/// </summary>
	public class RENDATIX_B_Daily
	{
		/// <summary>
		/// One data-access object is created per instance and used by every method.
		/// </summary>
		private readonly DAL.RENDATIX_D_Daily dal=new DAL.RENDATIX_D_Daily();
		public RENDATIX_B_Daily()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(RENDATIX_M_Daily model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(RENDATIX_M_Daily model)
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
		public RENDATIX_M_Daily GetModel(string ID)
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
		/// 获得数据列表
		/// </summary>
		public List<RENDATIX_M_Daily> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned DataSet is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把DataTable转成实体类
		/// </summary>
		/// <param name="dt"></param>
		public List<RENDATIX_M_Daily> DataTableToList(DataTable dt)
		{
			List<RENDATIX_M_Daily> modelList = new List<RENDATIX_M_Daily>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				RENDATIX_M_Daily model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows that map to null are skipped, and an empty table gives an empty list.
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
		/// 获得所有数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Passes an empty filter string to GetList.
			return GetList("");
		}

        /// <summary>
        /// Wraps the rows under "rows" with no total field.
        /// </summary>
        public string GetTbById(string ID)
        {
            DataSet ds = dal.GetTbById(ID);
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {
                string text = ds.Tables[0].Rows[j]["ContentStr"].ToString();
                ds.Tables[0].Rows[j]["ContentStr"] = text;
            }
            return "{\"rows\":" + JsonHelper.DataTableToJson(ds.Tables[0]) + "}";
        }
        public string GetConById(string ID)
        {
            DataSet ds = dal.GetTbById(ID);
            // When no row matches, the result is an empty string rather than null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["ContentStr"].ToString();
            }
            return "";
        }

        /// <summary>
        /// This overload returns JSON text; the paging parameters set it apart from
        /// GetList(string), which returns a DataSet.
        /// </summary>
        public string GetList(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            DataTable ds = dal.GetList(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        public string GetList(string strWhere, string orderby, int startIndex, int endIndex, string key)
        {
            int count = 0;
            // The key is forwarded as the last argument, after the out count.
            DataTable ds = dal.GetList(strWhere, orderby, startIndex, endIndex, out count, key);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
		#endregion  BasicMethod
	}
}
