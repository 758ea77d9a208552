using System.Data;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 充值历史记录业务逻辑类TCWL_B_RechargeHistory 的摘要说明。
	/// </summary>
	public class RENDATIX_B_RechargeHistory
	{
		/// <summary>
		/// Each instance works through its own data-access object.
		/// </summary>
		private readonly DAL.RENDATIX_D_RechargeHistory dal=new DAL.RENDATIX_D_RechargeHistory();
        public RENDATIX_B_RechargeHistory()
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(RENDATIX_M_RechargeHistory model)
		{
			return dal.Add(model);
		}

        /// <summary>
        /// 插入数据返回u ID
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public string GetID(RENDATIX_M_RechargeHistory model)
        {
            // Use this instead of Add when the caller needs the new record's ID as a string.
            return dal.GetID(model);
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(RENDATIX_M_RechargeHistory model)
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
        /// 获得相应的分页数据
        /// </summary>
        /// <param name="strWhere"></param>
        /// <param name="orderby"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public string GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, string where)
        {
            int count = 0;
            // The extra where argument is passed after the out count, and both filters go to the
            // data layer unchanged.
            DataTable ds = dal.GetListByPage(strWhere, orderby, startIndex, endIndex, out count,where);
            // total comes from the out count, not from the number of rows returned for this page.
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        	
	}
}
