/*
 * Business facade for service records. The basic methods pass straight to one RENDATIX_D_Services
 * instance. GetModelList maps the first table of a query to model objects via DataRowToModel and
 * skips rows that map to null. SelectAll asks the data layer for one page and its total and
 * returns both as {"total":n,"rows":[...]} JSON.
 */
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using DAL;
namespace BLL
{
		/// <summary>
		/// Holds no state besides its data-access object, so each instance is ready to use as soon
		/// as it is constructed.
		/// </summary>
		public class RENDATIX_B_Services
	{
		private readonly RENDATIX_D_Services dal=new RENDATIX_D_Services();
		public RENDATIX_B_Services()
		{}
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
		public bool Add(Model.RENDATIX_M_Services model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_Services model)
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
		public Model.RENDATIX_M_Services GetModel(string ID)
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
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			// Top, strWhere and filedOrder go to the data layer in that order, and the row limit
			// and ordering are applied there.
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.RENDATIX_M_Services> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the query result is turned into models.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.RENDATIX_M_Services> DataTableToList(DataTable dt)
		{
			List<Model.RENDATIX_M_Services> modelList = new List<Model.RENDATIX_M_Services>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.RENDATIX_M_Services model;
				for (int n = 0; n < rowsCount; n++)
				{
					// A null model from DataRowToModel is not added, so the result can hold fewer
					// entries than dt has rows.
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
			// Reuses the single-filter GetList overload, so listing everything goes through the
			// same data-layer query.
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
        /// 查询服务列表
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            // GetFuWuListJosn fills recordCount with the total, while dt holds only the page
            // between startIndex and endIndex.
            DataTable dt = dal.GetFuWuListJosn(strWhere, orderby, startIndex, endIndex, out recordCount);
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
	}
}
