/*
 * Business layer for KaoQinSheZhi records. Add, update, delete and fetch go straight to one
 * data-access object, and the two read methods turn its tables into {total, rows} or {rows} JSON
 * for the caller.
 */
using System.Data;
using Model;
using Common;//Please add references
namespace BLL
{
	/// <summary>
	/// RENDATIX_D_KaoQinSheZhi
	/// </summary>
	public class RENDATIX_B_KaoQinSheZhi
	{
		private readonly DAL.RENDATIX_D_KaoQinSheZhi dal=new DAL.RENDATIX_D_KaoQinSheZhi();
		public RENDATIX_B_KaoQinSheZhi()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(Model.RENDATIX_M_KaoQinSheZhi model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_KaoQinSheZhi model)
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
		///  根据ID得到一个对象实体
		/// </summary>
		public Model.RENDATIX_M_KaoQinSheZhi GetModel(string ID)
		{
			
			return dal.GetModel(ID);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public string  GetList(string strWhere)
		{
            DataSet ds = dal.GetList(strWhere);
            // total is fixed at 1 whatever the row count, so the JSON reports 1 even for an empty
            // or large table. When the DataSet has no tables, rows is an empty array.
            int total = 1;
            if (ds.Tables.Count > 0)
            {
                return "{\"total\":" + total + ",\"rows\":" + JsonHelper.DataTableToJson((ds.Tables[0]) )+ "}";
            }
            else
            {
                return "{\"total\":" + total + ",\"rows\":[]}" ;
            }
		}
        public string GetTb(string ID)
        {
            DataTable dt = dal.GetTb(ID);
            // A null table yields {"rows":[]} instead of an error; this envelope carries no total
            // field at all.
            if (dt != null)
            {
                return "{\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
            }
            else
            {
                return "{\"rows\":[]}";
            }
        }
		#endregion  BasicMethod
	}
}
