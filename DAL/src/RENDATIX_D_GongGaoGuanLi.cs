/*
 * Reads and writes announcements in RENDATIX_GongGaoGuanLi through DBHelper. Add and Update share
 * the parameter set built by Parameters, and Update appends @ID. GetModel maps the row from
 * GetTbByID into RENDATIX_M_GongGaoGuanLi. The read methods return different column shapes.
 * GetGGList pages a list without content but with a publish label and the poster's name, GetGg
 * adds the content for viewing, and GetNotice returns only title, content and time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_GongGaoGuanLi (公告管理)
    /// </summary>
    public class RENDATIX_D_GongGaoGuanLi
    {
        /// <summary>
        /// Shared by GetList and GetTbByID, and so defines what GetModel can read.
        /// </summary>
        private const string Columns = "ID,LeiXing,Title,ContentStr,Attachment,State,AddUser,ServiceID,TimeStr";

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(RENDATIX_M_GongGaoGuanLi model)
        {
            // ID and TimeStr are not supplied and are left to the table.
            string sql = "insert into RENDATIX_GongGaoGuanLi(LeiXing,Title,ContentStr,Attachment,State,AddUser,ServiceID) values (@LeiXing,@Title,@ContentStr,@Attachment,@State,@AddUser,@ServiceID)";
            return DBHelper.ExecuteSql(sql, Parameters(model)) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(RENDATIX_M_GongGaoGuanLi model)
        {
            // Every stored field, AddUser and ServiceID included, is overwritten from the model;
            // only TimeStr stays.
            string sql = "update RENDATIX_GongGaoGuanLi set LeiXing=@LeiXing,Title=@Title,ContentStr=@ContentStr,Attachment=@Attachment,State=@State,AddUser=@AddUser,ServiceID=@ServiceID where ID=@ID";
            List<SqlParameter> p = new List<SqlParameter>(Parameters(model));
            // @ID is appended after the shared set, so Parameters stays usable for Add.
            p.Add(new SqlParameter("@ID", model.ID ?? ""));
            return DBHelper.ExecuteSql(sql, p.ToArray()) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            return DBHelper.ExecuteSql("delete from RENDATIX_GongGaoGuanLi where ID=@ID", new SqlParameter("@ID", ID ?? "")) > 0;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            List<SqlParameter> ps = new List<SqlParameter>();
            // ps is handed to InList and later sent with the delete, so one statement removes
            // every listed ID. An empty list returns false without touching the database.
            string list = DBHelper.InList(IDlist, ps);
            if (list.Length == 0)
            {
                return false;
            }
            return DBHelper.ExecuteSql("delete from RENDATIX_GongGaoGuanLi where ID in (" + list + ")", ps.ToArray()) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public RENDATIX_M_GongGaoGuanLi GetModel(string ID)
        {
            DataTable dt = GetTbByID(ID).Tables[0];
            // No row for the ID gives null.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            RENDATIX_M_GongGaoGuanLi model = new RENDATIX_M_GongGaoGuanLi();
            model.ID = row["ID"].ToString();
            model.LeiXing = row["LeiXing"].ToString();
            model.Title = row["Title"].ToString();
            model.ContentStr = row["ContentStr"].ToString();
            model.Attachment = row["Attachment"].ToString();
            // State and TimeStr are converted only when not DBNull, since Convert.ToInt32 and
            // Convert.ToDateTime throw on DBNull; otherwise the model fields keep their defaults.
            if (row["State"] != DBNull.Value)
            {
                model.State = Convert.ToInt32(row["State"]);
            }
            model.AddUser = row["AddUser"].ToString();
            model.ServiceID = row["ServiceID"].ToString();
            if (row["TimeStr"] != DBNull.Value)
            {
                model.TimeStr = Convert.ToDateTime(row["TimeStr"]);
            }
            return model;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // strWhere must be non-null and may use alias G; a blank value returns all rows.
            strSql.Append("select " + Columns + " FROM RENDATIX_GongGaoGuanLi G ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取公告列表
        /// </summary>
        public DataTable GetGGList(string strWhere, string orderby, int startIndex, int endIndex, out int count)
        {
            return GetGGList(strWhere, orderby, startIndex, endIndex, out count, "");
        }

        /// <summary>
        /// 分页获取公告列表 (按标题检索，key 绑定 @title)
        /// </summary>
        public DataTable GetGGList(string strWhere, string orderby, int startIndex, int endIndex, out int count, string key)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by G." + orderby);
            }
            else
            {
                strSql.Append("order by G.TimeStr desc");
            }
            // StateName reads published for State 1 and unpublished for anything else, NULL
            // included. userXM takes the top 1 matching user, so duplicate user names do not
            // multiply rows. ContentStr is left out of the list.
            strSql.Append(@")AS Row, G.ID,G.LeiXing,G.Title,G.Attachment,G.State,(case G.State when 1 then '发布' else '未发布' end) as StateName,
G.AddUser,(select top 1 u.userXM from RENDATIX_User u where u.userName=G.AddUser) as userXM,G.ServiceID,CONVERT(varchar(19),G.TimeStr,120) as TimeStr from RENDATIX_GongGaoGuanLi G ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            // The count loads the full unpaged result before the range is appended. Each query
            // gets a new @title parameter because one parameter cannot belong to two commands.
            count = DBHelper.Query(strSql.ToString(), new SqlParameter("@title", key ?? "")).Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString(), new SqlParameter("@title", key ?? "")).Tables[0];
        }

        /// <summary>
        /// 根据ID取公告 (编辑用)
        /// </summary>
        public DataSet GetTbByID(string ID)
        {
            return DBHelper.Query("select " + Columns + " from RENDATIX_GongGaoGuanLi where ID=@ID", new SqlParameter("@ID", ID ?? ""));
        }

        /// <summary>
        /// 根据ID取公告内容
        /// </summary>
        public DataSet GetConByID(string ID)
        {
            // Returns only the body text, so it can be loaded apart from the other fields.
            return DBHelper.Query("select ContentStr from RENDATIX_GongGaoGuanLi where ID=@ID", new SqlParameter("@ID", ID ?? ""));
        }

        /// <summary>
        /// 查看公告 (标题、内容、发布人、时间)
        /// </summary>
        public DataSet GetGg(string ID)
        {
            // Adds ContentStr and the poster's name to the fields GetGGList shows, with TimeStr as
            // yyyy-mm-dd hh:mi:ss text.
            return DBHelper.Query(@"select G.ID,G.LeiXing,G.Title,G.ContentStr,G.Attachment,G.AddUser,(select top 1 u.userXM from RENDATIX_User u where u.userName=G.AddUser) as userXM,
CONVERT(varchar(19),G.TimeStr,120) as TimeStr from RENDATIX_GongGaoGuanLi G where G.ID=@ID", new SqlParameter("@ID", ID ?? ""));
        }

        /// <summary>
        /// 通知内容
        /// </summary>
        public DataSet GetNotice(string ID)
        {
            // ContentStr is returned under the name noticeContent.
            return DBHelper.Query("select ID,Title,ContentStr as noticeContent,CONVERT(varchar(19),TimeStr,120) as TimeStr from RENDATIX_GongGaoGuanLi where ID=@ID", new SqlParameter("@ID", ID ?? ""));
        }

        /// <summary>
        /// Builds a fresh array on each call, so Add and Update never share SqlParameter instances
        /// between commands. Null text fields become "".
        /// </summary>
        private static SqlParameter[] Parameters(RENDATIX_M_GongGaoGuanLi model)
        {
            return new SqlParameter[] {
                new SqlParameter("@LeiXing", model.LeiXing ?? ""),
                new SqlParameter("@Title", model.Title ?? ""),
                new SqlParameter("@ContentStr", model.ContentStr ?? ""),
                new SqlParameter("@Attachment", model.Attachment ?? ""),
                new SqlParameter("@State", SqlDbType.Int) { Value = (object)model.State ?? DBNull.Value },
                new SqlParameter("@AddUser", model.AddUser ?? ""),
                new SqlParameter("@ServiceID", model.ServiceID ?? "")
            };
        }
    }
}
