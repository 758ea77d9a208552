using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// RENDATIX_B_Contact
	/// </summary>
	public class RENDATIX_B_Contact
	{
		private readonly DAL.RENDATIX_D_Contact dal=new DAL.RENDATIX_D_Contact();
		public RENDATIX_B_Contact()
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
		public bool Add(Model.RENDATIX_M_Contact model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(Model.RENDATIX_M_Contact model)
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
		public Model.RENDATIX_M_Contact GetModel(string ID)
		{
			
			return dal.GetModel(ID);
		}
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.RENDATIX_M_Contact> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned set is read.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.RENDATIX_M_Contact> DataTableToList(DataTable dt)
		{
			List<Model.RENDATIX_M_Contact> modelList = new List<Model.RENDATIX_M_Contact>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.RENDATIX_M_Contact model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows for which DataRowToModel returns null are skipped, so the list may be
					// shorter than the table.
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
			// An empty filter is handed to the data layer to mean all records.
			return GetList("");
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		#endregion  BasicMethod
        #region ExtensionMethod
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
        /// <summary>
        /// 查询记录
        /// </summary>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int recordCount = 0;
            DataTable dt = dal.GetPageListJosn(strWhere, orderby, startIndex, endIndex, out recordCount);
            // The result has the shape {"total":N,"rows":[...]}, the paged-grid format: total is
            // the full count matching strWhere, not the row count of this page. For example, 57
            // matches with a page of 10 rows gives total 57.
            return "{\"total\":" + recordCount + ",\"rows\":" + Common.JsonHelper.DataTableToJson(dt) + "}";
        }
        /// <summary>
        /// 增加记录
        /// </summary>
        public string SelectAdd(string KeHuBianHao,string LianXiRenBianHao,
		string LianXiRenMingCheng,
		string YingWenMingCheng,
		string ZhuangTai,
		string XingBie,
		string ZhiWei,
		string JueCeDengJi,
		string HunFou,
		string DianHuaLeiXing,
		string DianHuaHaoMa,
            string ChuShengRiQi,
		string ChuanZhen,
		string QQ,
		string MSN,
		string YouXiang,
		string AiHao,
		string BeiZhu,
            string ServiceID)
        {

            Model.RENDATIX_M_Contact model = new Model.RENDATIX_M_Contact();
		model.LianXiRenBianHao=LianXiRenBianHao;
		model.LianXiRenMingCheng=LianXiRenMingCheng;
		model.YingWenMingCheng=YingWenMingCheng;
		model.ZhuangTai=ZhuangTai;
		model.XingBie=XingBie;
		model.ZhiWei=ZhiWei;
		model.JueCeDengJi=JueCeDengJi;
		model.HunFou=HunFou;
		model.DianHuaLeiXing=DianHuaLeiXing;
		model.DianHuaHaoMa=DianHuaHaoMa;
            // A blank birth date is optional and stays empty (null); other text goes through
            // Convert.ToDateTime, which throws FormatException on unparsable text.
            model.ChuShengRiQi = ChuShengRiQi == "" ? (DateTime?)null : Convert.ToDateTime(ChuShengRiQi);
		model.ChuanZhen=ChuanZhen;
		model.QQ=QQ;
		model.MSN=MSN;
		model.YouXiang=YouXiang;
		model.AiHao=AiHao;
        model.BeiZhu = BeiZhu;
        model.KeHuBianHao = KeHuBianHao;
        model.ServiceID = ServiceID;
        // The caller gets "True" or "False" as text, not the new record.
        return dal.Add(model).ToString();
            
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        public string SelectUpdate(string ID, 
		string LianXiRenMingCheng,
		string YingWenMingCheng,
		string ZhuangTai,
		string XingBie,
		string ZhiWei,
		string JueCeDengJi,
		string HunFou,
		string DianHuaLeiXing,
		string DianHuaHaoMa,
            string ChuShengRiQi,
		string ChuanZhen,
		string QQ,
		string MSN,
		string YouXiang,
		string AiHao,
            string BeiZhu)
        {
            Model.RENDATIX_M_Contact model = new Model.RENDATIX_M_Contact();
		model.LianXiRenMingCheng=LianXiRenMingCheng;
		model.YingWenMingCheng=YingWenMingCheng;
		model.ZhuangTai=ZhuangTai;
		model.XingBie=XingBie;
		model.ZhiWei=ZhiWei;
		model.JueCeDengJi=JueCeDengJi;
		model.HunFou=HunFou;
		model.DianHuaLeiXing=DianHuaLeiXing;
		model.DianHuaHaoMa=DianHuaHaoMa;
            // Same conversion as in SelectAdd: a blank date stays empty, a bad date throws here and
            // no update is sent.
            model.ChuShengRiQi = ChuShengRiQi == "" ? (DateTime?)null : Convert.ToDateTime(ChuShengRiQi);
		model.ChuanZhen=ChuanZhen;
		model.QQ=QQ;
		model.MSN=MSN;
		model.YouXiang=YouXiang;
		model.AiHao=AiHao;
		model.BeiZhu=BeiZhu;
		// Only ID picks the record; KeHuBianHao, LianXiRenBianHao and ServiceID are not set on
		// this model, and the update leaves those columns as they are.
		model.ID=ID;
        // Returns the bool result as the text "True" or "False" for the caller to pass back to the
        // form.
        return dal.SelectUpdate(model).ToString();
        }
        #endregion
    }
}
