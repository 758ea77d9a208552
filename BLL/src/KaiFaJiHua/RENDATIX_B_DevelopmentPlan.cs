/*
 * Business layer for development plans. The basic methods pass their arguments straight to one
 * data-access object. The later ones either run a fixed SQL query through DBHelper and return bare
 * JSON, fill a plan model from strings and save it, or wrap a paged table in a {total, rows} JSON
 * envelope. SelectAll is the only method that goes around the dal field; every other method reads
 * and writes through it, so no call order is needed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using Common;//Please add references
namespace BLL.KaiFaJiHua
{
    /// <summary>
    /// RENDATIX_ZDKaiFaJiHua
    /// </summary>
    public class RENDATIX_B_DevelopmentPlan
    {
        /// <summary>
        /// One data-access instance per business object, shared by every method except SelectAll.
        /// </summary>
        private readonly DAL.RENDATIX_D_DevelopmentPlan dal = new DAL.RENDATIX_D_DevelopmentPlan();
        public RENDATIX_B_DevelopmentPlan()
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
        public bool Add(Model.RENDATIX_M_DevelopmentPlan model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_DevelopmentPlan model)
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
        public Model.RENDATIX_M_DevelopmentPlan GetModel(string ID)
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
        public List<Model.RENDATIX_M_DevelopmentPlan> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table is converted, and Tables[0] throws if the set has none.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_DevelopmentPlan> DataTableToList(DataTable dt)
        {
            List<Model.RENDATIX_M_DevelopmentPlan> modelList = new List<Model.RENDATIX_M_DevelopmentPlan>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.RENDATIX_M_DevelopmentPlan model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Null results from DataRowToModel are skipped, so an empty table or all-null
                    // rows give an empty list rather than null.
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

        //开发计划查询
        public string SelectAll(string where)
        {            
            string json = "";
            string strsql = "";
            DataTable dt;
            // Only the exact value "all" builds a query; for any other value strsql stays empty
            // and that empty text is what reaches DBHelper.GetDataTable.
            if (where == "all")
            {
                // CONVERT with style 20 renders JiHuaShiJian as yyyy-mm-dd hh:mi:ss, and
                // varchar(10) keeps the first ten characters, the date part. Rows come with the
                // newest TimeStr first.
                strsql = " select ID,JiHuaNeiRong,CONVERT(varchar(10) , JiHuaShiJian, 20) as JiHuaShiJian,JiHuaName,JiHuiBianHao,JiHuaZhuangTai,GongSiID,ServiceID,TimeStr from RENDATIX_ZDKaiFaJiHua order by TimeStr desc ";
            }
           
            dt = DBHelper.GetDataTable(strsql);
            if (dt != null)
            {
                // The result is a bare JSON array with no total field, unlike the paged methods
                // below.
                json = JsonHelper.DataTableToJson(dt);
            }
            else
            {
                // A null table is reported as the plain text error, not as JSON, so a caller must
                // test for it before parsing.
                json = "error";
            }
            return json;
        }

        //添加开发计划
        public string SelectAdd(string JiHuaNeiRong, string JiHuaShiJian, string JiHuiBianHao,string ServiceID, string User)
        {
            Model.RENDATIX_M_DevelopmentPlan kfjh = new Model.RENDATIX_M_DevelopmentPlan();
            kfjh.JiHuaNeiRong = JiHuaNeiRong;
            // The date text is parsed with the current culture; unparsable text throws
            // FormatException and nothing is saved.
            kfjh.JiHuaShiJian = System.Convert.ToDateTime(JiHuaShiJian);
            // The plan name field comes from the User argument. Every new plan starts with the
            // fixed status shown, meaning in progress.
            kfjh.JiHuaName = User;
            kfjh.JiHuaZhuangTai = "进行中";
            kfjh.ServiceID = ServiceID;
            kfjh.JiHuiBianHao = JiHuiBianHao;         
           
            // Saves through dal.AddJiHua rather than dal.Add and returns its result as text via
            // ToString.
            return dal.AddJiHua(kfjh).ToString();
        }

        //编辑开发计划
        public string SelectUpdate(string JiHuaNeiRong, string JiHuaShiJian, string JiHuaZhuangTai, string ID)
        {
            Model.RENDATIX_M_DevelopmentPlan jixx = new Model.RENDATIX_M_DevelopmentPlan();
            jixx.JiHuaNeiRong = JiHuaNeiRong;
            jixx.JiHuaShiJian = System.Convert.ToDateTime(JiHuaShiJian);
            jixx.JiHuaZhuangTai = JiHuaZhuangTai;
            // Only content, time, status and ID are set; other model fields keep their defaults,
            // and dal.SelectUpdate decides which columns it writes.
            jixx.ID = ID;
            return dal.SelectUpdate(jixx).ToString();
        }
        /// <summary>
        /// 系统首页查询
        /// </summary>
        public string GetListByPage2Json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            // GetRecordListByPage returns a DataSet and reports a count through total. Only the
            // first table is serialized, and Tables[0] throws if the set holds none.
            DataSet ds = dal.GetRecordListByPage(strWhere, orderby, startIndex, endIndex, out total);
            DataTable dt = ds.Tables[0];
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        /// <summary>
        /// Passes the new status text and the plan ID straight to the data layer and returns its
        /// result as a string.
        /// </summary>
        public string UpdateJHZhuangTai(string ZhuangTai, string id)
        {
            return dal.UpdateJHZhuangTai(ZhuangTai, id).ToString();
        }
    }
}
