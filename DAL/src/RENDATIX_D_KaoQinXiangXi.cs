/*
 * Reads rows of RENDATIX_KaoQinXiangXi. GetList returns them as stored, filtered by a condition
 * the caller builds. GetListByPage adds each row's userXM and the RENDATIX_KaoQinSheZhi columns of
 * the same ServiceID, numbers the rows with ROW_NUMBER, and returns one page along with the full
 * count.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_D_KaoQinXiangXi
    /// </summary>
    public class RENDATIX_D_KaoQinXiangXi
    {
        public RENDATIX_D_KaoQinXiangXi()
        { }
      
       
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select ID,DKShiJian1,DKDiDian1,DKShiJian2,DKDiDian2,DKShiJian3,DKDiDian3,DKShiJian4,DKDiDian4,YongHuID,GongSiID,ServiceID,TimeStr ");
            strSql.Append(" FROM RENDATIX_KaoQinXiangXi ");
            // strWhere is appended verbatim after WHERE, so it must be a complete condition
            // without the keyword. A blank string returns every row, and null throws at Trim.
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where "+strWhere);
            }
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表-考勤统计
        /// </summary>
        public DataTable GetListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT Row,ID,DKShiJian1,DKDiDian1,DKShiJian2,DKDiDian2,DKShiJian3,DKDiDian3,DKShiJian4,DKDiDian4,YongHuID,GongSiID,ServiceID,CONVERT(varchar(100), TimeStr, 23) as TimeStr,userXM,KaoQinShiJian1,KaoQinShiJian2,KaoQinShiJian3,KaoQinShiJian4,Setting FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby gets a K. prefix, so it must name a detail-table column: "TimeStr asc"
                // becomes order by K.TimeStr asc. A blank value falls back to newest TimeStr
                // first.
                strSql.Append("order by K." + orderby );
            }
            else
            {
                strSql.Append("order by K.TimeStr desc");
            }
            strSql.Append(")AS Row,K.ID,K.DKShiJian1,K.DKDiDian1,K.DKShiJian2,K.DKDiDian2,K.DKShiJian3,K.DKDiDian3,K.DKShiJian4,K.DKDiDian4,K.YongHuID,K.GongSiID,K.ServiceID,K.TimeStr,U.userXM,S.KaoQinShiJian1,S.KaoQinShiJian2,S.KaoQinShiJian3,S.KaoQinShiJian4,S.Setting ");
            strSql.Append(" from RENDATIX_KaoQinXiangXi K ");
            strSql.Append("left join RENDATIX_User U on U.userName=K.YongHuID ");
            strSql.Append("left join RENDATIX_KaoQinSheZhi S on S.ServiceID=K.ServiceID ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // The condition comes after the joins, so a column that appears in more than one
                // joined table, such as ServiceID, needs its K. or S. prefix.
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            DataSet ds = DBHelper.Query(strSql.ToString());
            // total is counted before the Row filter is appended to the same builder. With
            // startIndex 21 and endIndex 30 the page holds rows 21 to 30, since ROW_NUMBER starts
            // at 1.
            total = ds.Tables[0].Rows.Count;
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
    }
}
