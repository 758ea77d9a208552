/*
 * Business layer for communication records. Each basic method forwards its arguments unchanged to
 * one data-access object and returns its result. The later methods either build a model from raw
 * strings or wrap a page of rows in a JSON envelope for the caller. All reads and writes pass
 * through the one dal instance created with the object, so no other state is shared and no call
 * order is required.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using Common;//Please add references
namespace BLL.CustomerInformation
{
    /// <summary>
    /// RENDATIX_ZDKeHuJiLu
    /// </summary>
    public class RENDATIX_B_CommunicationRecord
    {
        /// <summary>
        /// Created once per business object and used by every method below, so each new
        /// RENDATIX_B_CommunicationRecord gets its own data-access instance.
        /// </summary>
        private readonly DAL.RENDATIX_D_CommunicationRecord dal = new DAL.RENDATIX_D_CommunicationRecord();
        public RENDATIX_B_CommunicationRecord()
        { }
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
        public bool Add(Model.RENDATIX_M_CommunicationRecord model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_CommunicationRecord model)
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
        public bool DeleteList(string IDlist)
        {
            return dal.DeleteList(IDlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.RENDATIX_M_CommunicationRecord GetModel(string ID)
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
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_CommunicationRecord> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the returned DataSet is converted, and a set holding no
            // tables makes Tables[0] throw instead of giving an empty list.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_CommunicationRecord> DataTableToList(DataTable dt)
        {
            List<Model.RENDATIX_M_CommunicationRecord> modelList = new List<Model.RENDATIX_M_CommunicationRecord>();
            int rowsCount = dt.Rows.Count;
            // An empty table skips the loop and yields an empty list, never null.
            if (rowsCount > 0)
            {
                Model.RENDATIX_M_CommunicationRecord model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows for which dal.DataRowToModel returns null are dropped, so the list can
                    // be shorter than the table: for 5 rows with one null result the list holds 4
                    // models.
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
            // Delegates to GetList(string) with an empty condition string, leaving the data layer
            // to decide what an empty filter selects.
            return GetList("");
        }

        /// <summary>
        /// 获取记录总数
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
        /// 客户管理 获取联系记录列表信息
        /// </summary>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // total is filled by the out parameter of GetPageListJosn. If the data layer reports
            // 25, the string begins {"total":25,"rows": and continues with the JSON of the page's
            // table.
            int total = 0;
            DataTable dt = dal.GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        //客户管理添加销售联系
        public string SelectAdd(string ServiceID, string KeHuBianHao, string ShiJian, string DiDian, string GaiYao, string XiangXiXinXi, string BeiZhu)
        {
            Model.RENDATIX_M_CommunicationRecord kljl = new Model.RENDATIX_M_CommunicationRecord();
            // Convert.ToDateTime parses with the current culture. A null string gives
            // DateTime.MinValue, and text it cannot parse throws FormatException before anything
            // is written.
            kljl.ShiJian = System.Convert.ToDateTime(ShiJian);
            kljl.DiDian = DiDian;
            kljl.GaiYao = GaiYao;
            kljl.XiangXiXinXi = XiangXiXinXi;
            kljl.BeiZhu = BeiZhu;
            kljl.KeHuBianHao = KeHuBianHao;
            // GongSiID always gets the fixed value shown, not a value from the caller.
            kljl.GongSiID = "0123";
            kljl.ServiceID=ServiceID;                      
            // dal.Add returns a bool, so the caller receives the text "True" or "False".
            return dal.Add(kljl).ToString();
        }

        //客户管理编辑销售联系
        public string SelectUpdate(string ID, string ShiJian, string DiDian, string GaiYao, string XiangXiXinXi, string BeiZhu)
        {
            Model.RENDATIX_M_CommunicationRecord kljl = new Model.RENDATIX_M_CommunicationRecord();
            // As in SelectAdd, the time text must parse as a date or the call throws before
            // reaching the data layer.
            kljl.ShiJian = System.Convert.ToDateTime(ShiJian);
            kljl.DiDian = DiDian;
            kljl.GaiYao = GaiYao;
            kljl.XiangXiXinXi = XiangXiXinXi;
            kljl.BeiZhu = BeiZhu;
            // Only ID and the five fields above are set. KeHuBianHao, GongSiID and ServiceID keep
            // the model's defaults, and dal.SelectUpdate decides which columns it writes.
            kljl.ID = ID;
            return dal.SelectUpdate(kljl).ToString();
        }
    }
}
