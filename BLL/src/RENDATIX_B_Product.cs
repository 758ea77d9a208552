/*
 * Business layer for products. The basic methods forward to one data-access object, and SelectAll
 * wraps a page of products with its total in {total, rows} JSON. The category and unit helpers
 * return either bare JSON arrays or the data layer's string result. All access goes through the
 * single dal field created with the object.
 */
using System.Data;
using System.Collections.Generic;
using Model;
using Common;//Please add references
namespace BLL
{
	/// <summary>
	/// RENDATIX_M_Product
	/// </summary>
	public class RENDATIX_B_Product
	{
		private readonly DAL.RENDATIX_D_Product dal=new DAL.RENDATIX_D_Product();
		public RENDATIX_B_Product()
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
		public bool Add(Model.RENDATIX_M_Product model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_Product model)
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
		public Model.RENDATIX_M_Product GetModel(string ID)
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
		public List<Model.RENDATIX_M_Product> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table is converted, and a set with no tables makes Tables[0] throw.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.RENDATIX_M_Product> DataTableToList(DataTable dt)
		{
			List<Model.RENDATIX_M_Product> modelList = new List<Model.RENDATIX_M_Product>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.RENDATIX_M_Product model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Null results from DataRowToModel are skipped, so an empty table or all-null
					// rows give an empty list.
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Forwards an empty condition string to GetList(string).
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(strWhere,orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 产品管理 获取产品列表
		/// </summary>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            // Uses GetChanPinListByPage, not GetListByPage, and reports the count it returns
            // through total.
            DataTable dt = dal.GetChanPinListByPage(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
        //获取产品类型
        public string loadCategory(string svrid, string v)
        {
            // Unlike SelectAll, returns only the JSON of the table with no total; loadUnit below
            // works the same way through dal.getProUnit.
            DataTable dt = dal.getProCategory(svrid, v);
            return JsonHelper.DataTableToJson(dt);
        }
        //获取产品单位
        public string loadUnit(string svrid, string v)
        {
            DataTable dt = dal.getProUnit(svrid, v);
            return JsonHelper.DataTableToJson(dt);
        }
        //添加产品类型
        public string addCategory(string name, string srvid, string v)
        {
            // The data layer's string is returned as is; addUnit below does the same for units.
            return dal.addCategory(name, srvid, v);
        }
        //添加单位
        public string addUnit(string name, string srvid, string v)
        {
            return dal.addUnit(name, srvid, v);
        }
        //编辑产品
        public string SelectUpdate(Model.RENDATIX_M_Product cp)
        {
            // The caller supplies the whole model, and the data layer's result is returned as text
            // via ToString.
            return dal.SelectUpdate(cp).ToString();
        }
		#endregion  BasicMethod
	}
}
