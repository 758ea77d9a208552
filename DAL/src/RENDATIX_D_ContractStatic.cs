/*
 * Builds and runs SQL Server aggregate queries over RENDATIX_Order and returns DataTables of
 * contract money totals. The totals come per month, year or quarter, either overall, per sales
 * user or per customer, along with top-five lists and a ranked customer list. Every query counts
 * only orders whose state is 1, 3 or 4 and splices a caller-supplied filter fragment in before its
 * grouping clause. The first three methods append that fragment after a single space, so it must
 * carry its own leading and; the rest add " and " themselves. Each method builds its own
 * StringBuilder and passes the finished text to DBHelper, so no state is kept between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;

namespace DAL
{
    /// <summary>
    /// Holds no fields, so an instance carries nothing from one query to the next.
    /// </summary>
    public class RENDATIX_D_ContractStatic
	{
        #region  contractstatic

        /// <summary>
        /// LOAD MONTH SALE DATA
        /// </summary>
        /// <returns></returns>
        public DataTable SelectHTAllTime(string where)
        {
            // Style 120 renders timeStr as yyyy-mm-dd hh:mi:ss, so nvarchar(7) keeps only yyyy-mm
            // and each row is one month. Because the text is zero-padded, sorting it as a string
            // is also chronological.
            StringBuilder strSql = new StringBuilder();
            // UncMoney is total minus received: sums of 100 and 60 give 40. The isnull wraps the
            // difference, so if either sum is null the column is 0 rather than the other sum.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,convert(nvarchar(7),ht.timeStr,120) as Time from  RENDATIX_Order ht  where ht.state in (1,3,4) ");

            // where must not be null, since Trim is called on it; blank or whitespace-only input
            // adds nothing. The fragment follows only a space, so a non-empty filter must begin
            // with and.
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" " + where);
            }
            // The group by expression repeats the select's convert exactly, which lets Time appear
            // as a grouped column.
            strSql.Append(" group by convert(nvarchar(7),ht.timeStr,120)  order by convert(nvarchar(7),ht.timeStr,120) ");

            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// LOAD YEARS DATA
        /// </summary>
        /// <returns></returns>
        public DataTable SelectHTAllYears(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Same three sums as SelectHTAllTime, but nvarchar(4) keeps only the yyyy part, giving
            // one row per year.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,convert(nvarchar(4),ht.timeStr,120) as Time from  RENDATIX_Order ht  where ht.state in (1,3,4) ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" " + where);
            }
            strSql.Append(" group by  convert(nvarchar(4),ht.timeStr,120)  order by convert(nvarchar(4),ht.timeStr,120) ");
            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// LOAD QUARTER DATA
        /// </summary>
        /// <returns></returns>
        public DataTable SelectHTAllQuarter(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Time is the four-digit year, the literal 年, then datename's quarter number 1 to 4,
            // so an order in May yields the year followed by 年2. Sorting that string keeps
            // quarters in order within and across years.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,CONVERT(nvarchar(4),ht.timeStr,120)+'年'+ datename(quarter,ht.timeStr) as Time from  RENDATIX_Order ht  where ht.state in (1,3,4)  ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" " + where);
            }
            // The group and order expressions repeat the select's concatenation so that Time
            // counts as grouped.
            strSql.Append(" group by  CONVERT(nvarchar(4),ht.timeStr,120)+'年'+ datename(quarter,ht.timeStr)  order by CONVERT(nvarchar(4),ht.timeStr,120)+'年'+ datename(quarter,ht.timeStr)");
            return DBHelper.GetDataTable(strSql.ToString());
        }

        /// <summary>
        /// get top 5 data
        /// </summary>
        /// <returns></returns>
        public DataTable getHTTop_user( string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Orders are inner-joined to the user whose userName equals saleMan, so orders with no
            // matching user drop out. top(5) after order by AllMoney desc keeps the five largest
            // sellers, with ties at the cut decided by SQL Server.
            strSql.Append("select top(5) isnull(SUM(totalMoney),0)as AllMoney,u.userXM,ht.saleMan from RENDATIX_Order ht inner join RENDATIX_User u on ht.saleMan=u.userName where ht.state in (1,3,4) ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                // From here on, the fragment gets " and " prepended, so it must not start with
                // and; it may refer to the aliases ht and u.
                strSql.Append(" and " + where);
            }
            // Grouping by both userXM and saleMan keeps two users who share a userXM as separate
            // rows.
            strSql.Append(" group by u.userXM,ht.saleMan order by AllMoney desc  ");
           return DBHelper.GetDataTable(strSql.ToString());
        }


        public DataTable getHTAllTime_user(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // One row per month and userXM, carrying the same three sums as SelectHTAllTime. Rows
            // sort by month only, so users within one month come back in no set order.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,u.userXM,convert(nvarchar(7),ht.timeStr,120) as Time from  RENDATIX_Order ht inner join RENDATIX_User u on ht.saleMan=u.userName  where ht.state in (1,3,4) ");

            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by convert(nvarchar(7),ht.timeStr,120) ,u.userXM  order by convert(nvarchar(7),ht.timeStr,120) ");

            return DBHelper.GetDataTable(strSql.ToString());
        }

        

        /// <summary>
        /// LOAD YEARS DATA
        /// </summary>
        /// <returns></returns>
        public DataTable getHTAllYears_user(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Yearly form of getHTAllTime_user: one row per year and userXM.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,u.userXM,convert(nvarchar(4),ht.timeStr,120) as Time from  RENDATIX_Order ht inner join RENDATIX_User u on ht.saleMan=u.userName  where ht.state in (1,3,4) ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  convert(nvarchar(4),ht.timeStr,120) ,u.userXM  order by convert(nvarchar(4),ht.timeStr,120) ");
            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// LOAD QUARTER DATA
        /// </summary>
        /// <returns></returns>
        public DataTable getHTAllQuarter_user(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Quarter form of getHTAllTime_user, using the same year-年-quarter label as
            // SelectHTAllQuarter.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,u.userXM,CONVERT(nvarchar(4),ht.timeStr,120)+'年'+datename(quarter,ht.timeStr) as Time from  RENDATIX_Order ht inner join RENDATIX_User u on ht.saleMan=u.userName  where ht.state in (1,3,4)  ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            // Unlike the monthly and yearly user queries, this one also groups on saleMan, so
            // users sharing a userXM stay apart within a quarter.
            strSql.Append(" group by  CONVERT(nvarchar(4),ht.timeStr,120)+'年'+datename(quarter,ht.timeStr) ,u.userXM ,ht.saleMan order by CONVERT(nvarchar(4),ht.timeStr,120)+'年'+datename(quarter,ht.timeStr)");
            return DBHelper.GetDataTable(strSql.ToString());
        }

        /// <summary>
        /// get top 5 data
        /// </summary>
        /// <returns></returns>
        public DataTable getHTTop_cus(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Customer counterpart of getHTTop_user: it joins orders to RENDATIX_KeHuXinXi on
            // clientID = ID and keeps the five customers with the largest totals. clientID is
            // returned so rows can be told apart when KeHuMingCheng repeats.
            strSql.Append("select top(5) isnull(SUM(totalMoney),0)as AllMoney,k.KeHuMingCheng,ht.clientID from RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID where ht.state in (1,3,4) ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by k.KeHuMingCheng,ht.clientID order by AllMoney desc ");
            return DBHelper.GetDataTable(strSql.ToString());
        }


        public DataTable getHTAllTime_cus(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // One row per month and customer, keyed by both KeHuMingCheng and clientID.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,k.KeHuMingCheng,convert(nvarchar(7),ht.timeStr,120) as Time,ht.clientID from  RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID  where ht.state in (1,3,4) ");

            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by convert(nvarchar(7),ht.timeStr,120) ,k.KeHuMingCheng,ht.clientID  order by convert(nvarchar(7),ht.timeStr,120) ");

            return DBHelper.GetDataTable(strSql.ToString());
        }



        /// <summary>
        /// LOAD YEARS DATA
        /// </summary>
        /// <returns></returns>
        public DataTable getHTAllYears_cus(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Yearly form of getHTAllTime_cus, with one row per year and customer.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,k.KeHuMingCheng,convert(nvarchar(4),ht.timeStr,120) as Time,ht.clientID from  RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID  where ht.state in (1,3,4) ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  convert(nvarchar(4),ht.timeStr,120) ,k.KeHuMingCheng,ht.clientID  order by convert(nvarchar(4),ht.timeStr,120) ");
            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// LOAD QUARTER DATA
        /// </summary>
        /// <returns></returns>
        public DataTable getHTAllQuarter_cus(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Quarter form of getHTAllTime_cus, labelled the same way as SelectHTAllQuarter.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,isnull(sum(actualMoney),0) as RecMoney,isnull((sum(totalMoney)-sum(actualMoney)),0) as UncMoney,k.KeHuMingCheng,CONVERT(nvarchar(4),ht.timeStr,120)+'年'+datename(quarter,ht.timeStr) as Time,ht.clientID from  RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID  where ht.state in (1,3,4)  ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  CONVERT(nvarchar(4),ht.timeStr,120)+'年'+datename(quarter,ht.timeStr) ,k.KeHuMingCheng,ht.clientID  order by CONVERT(nvarchar(4),ht.timeStr,120)+'年'+datename(quarter,ht.timeStr)");
            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// 销售人员top5
        /// </summary>
        public DataTable UserTop(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Differs from getHTTop_user by grouping on userXM alone, so all sellers sharing a
            // userXM are summed into one row and saleMan is not returned.
            strSql.Append("select top 5 isnull(sum(totalMoney),0) as AllMoney,u.userXM from  RENDATIX_Order ht inner join RENDATIX_User u on ht.saleMan=u.userName  where ht.state in (1,3,4)  ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  u.userXM  order by AllMoney desc");
            return DBHelper.GetDataTable(strSql.ToString());
        }


        /// <summary>
        /// 客户top5
        /// </summary>
        public DataTable CusTop(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Same ranking and columns as getHTTop_cus.
            strSql.Append("select top 5 isnull(sum(totalMoney),0) as AllMoney,k.KeHuMingCheng,ht.clientID  from  RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID  where ht.state in (1,3,4)  ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  k.KeHuMingCheng,ht.clientID  order by AllMoney desc");
            return DBHelper.GetDataTable(strSql.ToString());
        }

        /// <summary>
        /// 客户合同排名
        /// </summary>
        public DataTable GetCus(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // Full ranking of customers by total money with no row limit; the paged overload below
            // ranks the same way.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,k.KeHuMingCheng,ht.clientID  from  RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID  where ht.state in (1,3,4)  ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  k.KeHuMingCheng,ht.clientID  order by AllMoney desc");
            return DBHelper.GetDataTable(strSql.ToString());
        }

        /// <summary>
        /// 客户合同排名
        /// </summary>
        public DataTable GetCus(string where, int startIndex, int endIndex, out int total)
        {
            // The grouped query is wrapped as derived table T so that its ROW_NUMBER can be
            // filtered in an outer WHERE.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from (");
            // ROW_NUMBER counts groups from 1 by descending total, so row 1 is the largest
            // customer. Ties still get distinct numbers, in no set order.
            strSql.Append("select isnull(sum(totalMoney),0) as AllMoney,k.KeHuMingCheng,ht.clientID,ROW_NUMBER() OVER(order by isnull(sum(totalMoney),0) desc) as ROW from  RENDATIX_Order ht inner join RENDATIX_KeHuXinXi k on ht.clientID=k.ID  where ht.state in (1,3,4) ");
            if (!string.IsNullOrEmpty(where.Trim()))
            {
                strSql.Append(" and " + where);
            }
            strSql.Append(" group by  k.KeHuMingCheng,ht.clientID) as T");

            // The first run has no row filter and tells how many customers match, so total is the
            // count of all groups, not the page size.
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[0]);
            total = ds.Tables[0].Rows.Count;

            // between is inclusive at both ends: startIndex 11 and endIndex 20 return rows 11 to
            // 20, which is ten rows. The same builder is reused, so the filter is appended to the
            // text already run and the query executes a second time.
            strSql.AppendFormat(" WHERE T.Row between {0} and {1}", startIndex, endIndex);

            return DBHelper.GetDataTable(strSql.ToString());
        }
        #endregion
    }
}
