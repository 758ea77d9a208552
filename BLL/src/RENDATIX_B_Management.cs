/*
 * Business layer for customer records, including GongHai records. Most methods pass their
 * arguments unchanged to one data-access object, and some turn its boolean result into text with
 * ToString. The list methods wrap a page of rows and its total into {total, rows} JSON. GetBFList
 * is the one method that edits returned data, overwriting a column in every row before handing the
 * table back. All data access goes through the single dal field created with the object.
 */
using System.Data;
using System.Collections.Generic;
using Model;
using Common;//Please add references
namespace BLL
{
    /// <summary>
    /// RENDATIX_D_Management
    /// </summary>
    public class RENDATIX_B_Management
    {
        private readonly DAL.RENDATIX_D_Management dal = new DAL.RENDATIX_D_Management();
        public RENDATIX_B_Management()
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
        public bool Add(Model.RENDATIX_M_Management model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Management model)
        {
            return dal.Update(model);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID, string ToF)
        {

            // ToF is passed through unchanged; how it affects the delete is decided by dal.Delete.
            return dal.Delete(ID, ToF);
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
        public Model.RENDATIX_M_Management GetModel(string ID)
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
        public List<Model.RENDATIX_M_Management> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the set is converted, through DataTableToList below;
            // Tables[0] throws if there is none.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.RENDATIX_M_Management> DataTableToList(DataTable dt)
        {
            List<Model.RENDATIX_M_Management> modelList = new List<Model.RENDATIX_M_Management>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.RENDATIX_M_Management model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows mapped to null are skipped, so the list may hold fewer entries than the
                    // table has rows, and an empty table gives an empty list.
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
        /// <summary>
        /// 客户管理 获取列表客户信息
        /// </summary>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // total is filled by GetPageListJosn. For a reported total of 40 the result begins
            // {"total":40,"rows": and continues with the JSON of the page.
            int total = 0;
            DataTable dt = dal.GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
        /// <summary>
        /// Same envelope as the overload above, with key passed to the data layer as an extra
        /// argument.
        /// </summary>
        public string SelectAll(string strWhere, string orderby, int startIndex, int endIndex, string key)
        {
            int total = 0;
            DataTable dt = dal.GetPageListJosn(strWhere, orderby, startIndex, endIndex, out total, key);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        //              客户管理获取客户等级列表
        public string getDictionary(string filePath)
        {
            // Returns the file's text as JsonHelper.ReadFile produces it, without parsing it;
            // filePath comes straight from the caller.
            return JsonHelper.ReadFile(filePath);
        }

        /// <summary>
        /// 客户管理编辑客户信息
        /// </summary>

        public string SelectUpdate(string KeHuDengJi, string KeHuLaiYuan, string KeHuQuYu, string KeHuYouXianJi, string DianHuaLeiXing, string ZhuangTai, string KeHuXinYuDu, string KeHuJingLi, string KeHuDiZhi, string YouBian, string DianHuaHaoMa, string ChuanZhen, string QQ, string MSN, string YouXiang, string ID, string sex, string beizhu)
        {
            // A fresh model is filled field by field from the arguments. Fields not assigned here
            // keep their defaults, and dal.SelectUpdate decides which columns it writes.
            Model.RENDATIX_M_Management kh = new Model.RENDATIX_M_Management();
            kh.KeHuDengJi = KeHuDengJi;
            kh.KeHuLaiYuan = KeHuLaiYuan;
            kh.KeHuQuYu = KeHuQuYu;
            kh.KeHuYouXianJi = KeHuYouXianJi;
            kh.DianHuaLeiXing = DianHuaLeiXing;
            kh.ZhuangTai = ZhuangTai;
            kh.KeHuXinYuDu = KeHuXinYuDu;
            kh.KeHuJingLi = KeHuJingLi;
            kh.KeHuDiZhi = KeHuDiZhi;
            kh.YouBian = YouBian;
            kh.DianHuaHaoMa = DianHuaHaoMa;
            kh.ChuanZhen = ChuanZhen;
            kh.QQ = QQ;
            kh.MSN = MSN;
            kh.YouXiang =YouXiang;
            kh.ID = ID;
            kh.Sex = sex;
            kh.Beizhu = beizhu;
            return dal.SelectUpdate(kh).ToString();
        }

        //客户管理  客户转移
        public string ZhuanYi(string id, string cjr)
        {
            // ZhuanYi and ZhuanYi_P differ only in the data-layer method they call, UpdateCJR or
            // UpdateCJR_P; both return its result as text.
            return dal.UpdateCJR(id, cjr).ToString();
        }
        //公海客户转移
        public string ZhuanYi_P(string id, string cjr)
        {
            return dal.UpdateCJR_P(id, cjr).ToString();
        }
        //客户管理 客户共享
        public string GongXiang(string id, string gxry)
        {
            // GongXiang and GongXiang_P map the same way to UpdateGXRY and UpdateGXRY_P, passing
            // gxry unchanged.
            return dal.UpdateGXRY(id, gxry).ToString();
        }
        //公海客户共享
        public string GongXiang_P(string id, string gxry)
        {
            return dal.UpdateGXRY_P(id, gxry).ToString();
        }
        //客户管理  客户指派
        public string ZhiPai(string id, string cjr)
        {
            return dal.UpdateZP(id, cjr).ToString();
        }

        //客户管理  客户转移导出
        public DataTable SelectDaoChu(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // Returns the DataTable itself rather than JSON, so the caller can export its rows
            // directly.
            return dal.GetListByPageer(strWhere, orderby, startIndex, endIndex);
        }
        //客户管理主页导出EXCEL
        public DataTable DaoChuList(string strWhere, string orderby)
        {
            return dal.DaoChuList(strWhere, orderby);
        }

        //客户管理主页导入Excel
        public bool SelectDaoRu(DataTable dt, string ServiceID)
        {
            // The whole table and ServiceID go to dal.AddDaoRu in one call; the column layout it
            // expects is defined there.
            return dal.AddDaoRu(dt, ServiceID);
        }

        //客户管理导入Excel（私有客户，创建人 userid）
        public bool ImportCous(DataTable excelTable, string serviceID, string userid)
        {
            return dal.ImportCous(excelTable, serviceID, userid);
        }

        //客户管理 批量撤销共享
        public bool ShareCancel(string ids)
        {
            // Reuses UpdateGXRY_P with an empty gxry value for the given ids, the same path
            // GongXiang_P takes. Unlike that method, it returns the bool directly instead of its
            // text.
            return dal.UpdateGXRY_P(ids, "");
        }

        //手机、电话是否已被客户使用
        public bool CheckPhone(string mobilePhone, string telephone, string Edition, string serviceId)
        {
            // All four arguments go to the data layer unchanged, and its boolean answer is
            // returned.
            return dal.CheckPhone(mobilePhone, telephone, Edition, serviceId);
        }

        //邮件添加客户
        public string GenerateACustomer(Model.RENDATIX_M_Management model, string id)
        {
            // Returns the data layer's string result unchanged; id is passed alongside the model.
            return dal.GenerateACustomer(model, id);
        }
        //邮件添加客户编号
        public string GenerateKH(string Name)
        {
            return dal.GenerateKH(Name);
        }

        //客户管理 转换公海客户
        public bool ToGongHai(string ID)
        {
            return dal.ToGonghai(ID);
        }

        //编辑公海客户
        public bool UpdateGh(Model.RENDATIX_M_Management model)
        {
            return dal.UpdateGh(model);
        }

        //公海客户管理 获取客户列表
        public string GetGhList(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            // Same {total, rows} envelope as SelectAll, built from dal.GetGhList; the overload
            // below adds name as an extra argument.
            DataTable dt = dal.GetGhList(strWhere, orderby, startIndex, endIndex, out total);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }
        public string GetGhList(string strWhere, string orderby, int startIndex, int endIndex, string name)
        {
            int total = 0;
            DataTable dt = dal.GetGhList(strWhere, orderby, startIndex, endIndex, out total, name);
            return "{\"total\":" + total.ToString() + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }

        //公海客户管理 报发
        public DataTable GetBFList(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int total = 0;
            // The table must have a BID column, or the indexer throws ArgumentException on the
            // first row.
            DataTable dt = dal.GetBFList(strWhere, orderby, startIndex, endIndex, out total);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Every row gets the encrypted form of the same constant, so all rows share one
                // BID value. The encryption runs once per row, and an empty table comes back
                // unchanged.
                dt.Rows[i]["BID"] = DESEncrypt.Encrypt("67534268");//分公司编号
            }
            return dt;
        }

        public string GetByID(string id)
        {
            int total = 0;
            // total is never updated here, so the JSON always reports 0; a null table gives an
            // empty rows array.
            DataTable dt = dal.GetByID(id);
            if (dt != null)
            {
                return "{\"total\":" + total + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
            }
            else
            {
                return "{\"total\":" + total + ",\"rows\":[]}";
            }
        }

        public string GetByName(string Name)
        {
            int total = 0;
            // Same shape as GetByID: total is always 0 and a null table yields "rows":[].
            DataTable dt = dal.GetByName(Name);
            if (dt != null)
            {
                return "{\"total\":" + total + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
            }
            else
            {
                return "{\"total\":" + total + ",\"rows\":[]}";
            }
        }

        public bool CheckName(string name, string v, string srvid)
        {
            // name, v and srvid go to dal.CheckName unchanged, and its boolean answer is returned.
            return dal.CheckName(name, v, srvid);
        }

        //客户管理 转换成客户
        public bool ToKehu(string ID, string User)
        {
            // ToKehu and MoreToKehu take the same arguments and differ only in the data-layer
            // method they call.
            return dal.ToKehu(ID, User);
        }

        //客户管理 批量转换客户
        public bool MoreToKehu(string ID, string User)
        {
            return dal.MoreToKehu(ID, User);
        }

        //客户管理 批量删除
        public bool DeGhList(string IDlist)
        {
            // Calls dal.DelList with the fixed second argument 1, not the dal.DeleteList used by
            // DeleteList above.
            return dal.DelList(IDlist,1);
        }

        //客户管理 批量转换公海客户
        public bool MoreToGh(string ID, string User)
        {
            // Passes the ID text and User to dal.MoreToGh unchanged.
            return dal.MoreToGh(ID, User);
        }
        #endregion  BasicMethod
    }
}
