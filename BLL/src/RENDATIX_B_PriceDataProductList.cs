/*
 * Handles price list product records through one data-access object: create, read, update, delete
 * and list calls pass straight through. DataTableToList maps rows into models with the data
 * layer's row mapper and skips null results. SelectAll returns pages of rows in a
 * {"total":N,"rows":...} envelope. SelectUpdate builds a model from text inputs, parsing the price
 * as a decimal, before handing it to the update call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using Common;
namespace BLL
{
	/// <summary>
	/// 事业部价格清单表业务逻辑类TCWL_B_PriceDataProductList 的摘要说明。
	/// </summary>
	public class RENDATIX_B_PriceDataProductList
	{
		/// <summary>
		/// One data-access object is created per instance and used by every method.
		/// </summary>
		private readonly DAL.RENDATIX_D_PriceDataProductList dal=new DAL.RENDATIX_D_PriceDataProductList();
        public RENDATIX_B_PriceDataProductList()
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
		public bool Add(RENDATIX_M_PriceDataProductList model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(RENDATIX_M_PriceDataProductList model)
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
		public RENDATIX_M_PriceDataProductList GetModel(string ID)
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
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<RENDATIX_M_PriceDataProductList> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned DataSet is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 把DataTable转成实体类
		/// </summary>
		/// <param name="dt"></param>
		public List<RENDATIX_M_PriceDataProductList> DataTableToList(DataTable dt)
		{
			List<RENDATIX_M_PriceDataProductList> modelList = new List<RENDATIX_M_PriceDataProductList>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				RENDATIX_M_PriceDataProductList model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows that map to null are dropped, so the list can be shorter than the
					// table; an empty table gives an empty list.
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
		public int  GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(  strWhere,  orderby,  startIndex,  endIndex);
		}


        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            // The total comes from the data layer's out count, not from the table's row count.
            DataTable ds = dal.GetJMBChanPinListByPage(strWhere, orderby, startIndex, endIndex, out count);
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
       
        /// <summary>
        /// 价格清单修改
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="price"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string SelectUpdate(string ProductID, string price, string ID)
        {
            RENDATIX_M_PriceDataProductList model = new RENDATIX_M_PriceDataProductList();
            model.ProductID = ProductID;
            // Parsing uses the current culture: "12.5" gives 12.5m where the decimal separator is
            // a dot, null gives 0, and other non-numeric text throws FormatException.
            model.price = Convert.ToDecimal(price);
            model.ID = ID;
            // Only ProductID, price and ID are set; the data layer's return value is turned into
            // text with ToString.
            return dal.SelectUpdateCP(model).ToString();

        }

		#endregion  BasicMethod
	}
}
