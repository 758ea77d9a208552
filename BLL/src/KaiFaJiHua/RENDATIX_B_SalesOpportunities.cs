/*
 * Business layer for sales-opportunity records. Write calls return the data layer's bool, either
 * directly or mapped to the strings "success" and "error". List queries are serialized into a
 * {"total":n,"rows":[...]} JSON envelope whose total comes from the data layer's out parameter.
 * GetRecordCount builds its own SQL and runs it through DBHelper instead of the data object.
 */
using System;
using System.Data;
using Common;
using System.Text;
using DAL;
using Model;

namespace BLL.KaiFaJiHua
{
   public class RENDATIX_B_SalesOpportunities
    {
       /// <summary>
       /// Created once per instance and shared by every method; the class holds no other state.
       /// </summary>
       private readonly RENDATIX_D_SalesOpportunities dal = new RENDATIX_D_SalesOpportunities();
       public RENDATIX_B_SalesOpportunities()
		{}
     
        public   bool Exists(string ID)
        {
            return dal.Exists(ID);
        }
     

        public bool Add(RENDATIX_M_SalesOpportunities model)
        {
            // Add maps to the data layer's insertData, and its bool is passed through unchanged.
            return dal.insertData(model);
        }

        public bool Update(RENDATIX_M_SalesOpportunities model)
        {
            return dal.Update(model);
        }

       public bool Delete(string ID)
        {
           return dal.Delete(ID);
        }

       public bool  DeleteList(string IDlist)
        {
            return dal.DeleteList(IDlist);
        }


       public string distributeChance(string userID, string ID)
       {
           // The data layer's bool becomes the literal "success" or "error", the same convention
           // that distributeChanceList, closeChance and DelData use.
           bool flag = dal.distributeChance(userID, ID);
           if (flag)
           {
               return "success";
           }
           else
           {
               
               return "error";
           }
       }

       public string distributeChanceList(string userID, string ID)
       {
           bool flag = dal.distributeChanceList(userID, ID);
           if (flag)
           {
               return "success";
           }
           else
           {

               return "error";
           }

       }

       public string closeChance(string ID)
       {
           bool flag = dal.closeChance(ID);
           if (flag)
           {
               return "success";
           }
           else
           {

               return "error";
           }
       }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <returns></returns>
        public string getListByPage2Json(string strWhere, string orderby, int startIndex, int endIndex,string where)
        {
            int totalCout=0;
           
            // Only the first table of the returned DataSet is read, and this overload assumes such
            // a table exists; the overload with a name parameter checks Tables.Count first.
            DataSet ds= dal.getRecordByPage(strWhere, orderby, startIndex, endIndex, out totalCout, where);
            DataTable dt = ds.Tables[0];
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }


        /// <summary>
        /// 售前申请
        /// </summary>
        /// <returns></returns>
        public string getShenQing(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;
            DataTable dt = dal.getShenQing(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        }


              /// <summary>
        /// 分页获取数据列表(微服地址变更)
        /// </summary>
        /// <returns></returns>
        public string getListByPage2Json(string strWhere, string orderby, int startIndex, int endIndex,string where,string name)
        {
            int totalCout = 0;

            DataSet ds = dal.getChangeListByPage(strWhere, orderby, startIndex, endIndex, out totalCout,where,name);
            // When the data layer returns no tables, the result is an empty envelope with total 0
            // instead of an attempt to index Tables[0].
            if (ds.Tables.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
            }
            else
            {
                return "{\"total\":0,\"rows\":[]}";
            }
            

            } 


        
        /// <summary>
        /// 获取当前微服的用户信息
        /// </summary>
        /// <returns></returns>
        public string getClientInfListByPage2json(string strWhere, string orderby, int startIndex, int endIndex)
        {
            int totalCout = 0;

            DataTable dt = dal.GetKeHuInf(strWhere, orderby, startIndex, endIndex, out totalCout);
            return "{\"total\":" + totalCout + ",\"rows\":" + JsonHelper.DataTableToJson(dt) + "}";
        
        
        }

        public bool editSellChance(RENDATIX_M_SalesOpportunities model)
        {
            // Same data call as Update; both method names lead to dal.Update.
            return dal.Update(model);
        
        }

       public string getDictionary(string filePath)
       {
           // Returns whatever JsonHelper.ReadFile yields for the given path, with no parsing or
           // checks here.
           return JsonHelper.ReadFile(filePath);
       }

        public string DelData(string ID)
        {
            // Any exception from the delete is caught and reported as "error", so callers get the
            // same string for a failed delete and a thrown one.
            try
            {
                bool flag = dal.Delete(ID);
                if (flag)
                {
                    return "success";
                }
                else
                {
                    return "error";
                
                }
            }
            catch (Exception ex)
            {
                
               return "error";
            }
        }

        /// <summary>
        /// 得到记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) FROM RENDATIX_XiaoShouJiHui ");
            // Trim is called on strWhere, so it must not be null. A blank filter counts every row;
            // otherwise the text is appended after WHERE as given, e.g. "a=1" gives "select
            // count(1) FROM RENDATIX_XiaoShouJiHui  where a=1".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where "+strWhere);
            }
            object obj = DBHelper.GetSingle(strSql.ToString());
            // A null scalar yields 0; otherwise Convert.ToInt32 turns the count into an int.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }
    }
}
