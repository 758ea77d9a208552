/*
 * Handles notice records: create, update and delete calls pass through to one data-access object,
 * and the reader methods turn its DataSets into JSON or plain text. The paged GetGGList overloads
 * produce {"total":N,"rows":...}, while GetTbByID, GetGg and GetNotice produce {"rows":...} from
 * the first table only. GetConByID returns a single value, and GetNotice escapes quotes inside
 * noticeContent before serializing.
 */
using System;
using System.Data;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 公告管理业务逻辑类TCWL_B_GongGaoGuanLi 的摘要说明。
	/// </summary>
	public class RENDATIX_B_GongGaoGuanLi
	{
		/// <summary>
		/// One data-access object is created per instance and used by every method.
		/// </summary>
		private readonly DAL.RENDATIX_D_GongGaoGuanLi dal=new DAL.RENDATIX_D_GongGaoGuanLi();
		public RENDATIX_B_GongGaoGuanLi()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(RENDATIX_M_GongGaoGuanLi model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(RENDATIX_M_GongGaoGuanLi model)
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
		public RENDATIX_M_GongGaoGuanLi GetModel(string ID)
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
		#endregion  BasicMethod

        public string GetGGList(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int count = 0;
            DataTable ds = dal.GetGGList(strWhere, orderby, startIndex, endIndex, out count);
            // The total comes from the data layer's out count.
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }
        public string GetGGList(string strWhere, string orderby, int startIndex, int endIndex, string key)
        {
            int count = 0;
            DataTable ds = dal.GetGGList(strWhere, orderby, startIndex, endIndex, out count, key);
            // Like the overload above, but the key is also forwarded after the out count.
            return "{\"total\":" + count + ",\"rows\":" + JsonHelper.DataTableToJson(ds) + "}";
        }

        public string GetTbByID(string ID)
        {
            DataSet ds = dal.GetTbByID(ID);
            // Only the first table is serialized, and it is wrapped under "rows" with no total.
            return "{\"rows\":" + JsonHelper.DataTableToJson(ds.Tables[0]) + "}";
        }
        public string GetConByID(string ID)
        {
            DataSet ds = dal.GetConByID(ID);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Reads the first column of the first row whatever its name; with no rows the
                // result is "".
                return ds.Tables[0].Rows[0][0].ToString();
            }
            return "";
        }

        public string GetGg(string ID)
        {
            DataSet ds = dal.GetGg(ID);
            return "{\"rows\":" + JsonHelper.DataTableToJson(ds.Tables[0]) + "}";
        }
        public string GetNotice(string ID)
        {
            DataSet ds = dal.GetNotice(ID);
            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
            {
                // Each double quote gets a backslash in front, so say "hi" becomes say \"hi\"
                // before the table is passed to JsonHelper.
                string text = ds.Tables[0].Rows[j]["noticeContent"].ToString().Replace("\"", "\\\"");
                ds.Tables[0].Rows[j]["noticeContent"] = text;
            }
            return "{\"rows\":" + JsonHelper.DataTableToJson(ds.Tables[0]) + "}";
        }
    }
}
