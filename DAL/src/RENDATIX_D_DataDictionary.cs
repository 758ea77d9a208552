/*
 * Reads and maintains lookup lists, each a table of id/text entries, by running SQL with
 * parameters through DBHelper. Rows with Belong='0' are shared by everyone, while rows carrying a
 * ServerID belong to one server. In the per-server mode (v == "0", or a non-empty srvID in the
 * fixed-table readers), reads merge the shared rows with the caller's own rows, and inserts stamp
 * the new row with belong '1' and that ServerID. Add and edit methods first run a name-clash query
 * and return "exist" on any hit; otherwise they run the change and return "success". Any exception
 * becomes "error".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Common;

namespace DAL
{
    public class RENDATIX_D_DataDictionary
    {
        private static SqlParameter[] CreateParameters(string name, string srvid, string ID)
        {
            return new SqlParameter[] {
                new SqlParameter("@Familiar", name ?? ""),
                new SqlParameter("@ServerID", srvid ?? ""),
                new SqlParameter("@ID", ID ?? "")};
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetaDataDictionary(string srvID, string v, string TableName)
        {
            // Default form: every row of the given table, ordered by TimeStr. Any v other than
            // "0", including null, keeps this form.
            string sql = "SELECT ID as id,Familiar as text,belong as Belong FROM  " + TableName + " order by TimeStr";
            if (v == "0")
            {
                // The union is wrapped in derived table T so that ORDER BY TimeStr sorts the
                // combined shared-plus-server rows as one list, not just the second branch.
                sql = "select * from (SELECT ID as id,Familiar as text,belong,TimeStr FROM  " + TableName + " where  Belong='0' union all SELECT ID as id,Familiar as text,belong as Belong,TimeStr  FROM  " + TableName + " where ServerID=@ServerID) T order by TimeStr";
            }
            // The query yields one result set, taken as Tables[0]. A null srvID is sent as ""
            // through CreateParameters.
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// Same pattern as GetaDataDictionary, but the text comes from the Name column. The default
        /// form has no ordering.
        /// </summary>
        public DataTable GetaDataGongSihangye(string srvID, string v, string TableName)
        {
            string sql = "SELECT ID as id,Name as text,belong as Belong FROM  " + TableName;
            if (v == "0")
            {
                // Here the trailing ORDER BY applies to the whole UNION ALL result, newest TimeStr
                // first. Column names come from the first branch.
                sql = "SELECT ID as id,Name as text,belong,TimeStr FROM  " + TableName + " where  Belong='0' union all SELECT ID as id,Name as text,belong as Belong,TimeStr  FROM  " + TableName + " where ServerID=@ServerID order by TimeStr desc";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// 新增数据字典
        /// </summary>
        public string addDataDictionary(string name, string srvid, string v, string TableName)
        {
            string sql = "";
            try
            {
                // Without the per-server mode, any row in the table with the same Familiar counts
                // as a clash.
                string IsExistsql = "select Familiar from " + TableName + " where Familiar=@Familiar";
                if (v == "0")
                {
                    // In per-server mode, a clash is either one of this server's own rows or a
                    // shared row. Names used only by other servers do not block the insert.
                    IsExistsql += "" +
                        " and ServerID=@ServerID union all select Familiar from " + TableName + " where Familiar=@Familiar and belong ='0'";
                }
                // Any returned row means a clash, and nothing is inserted. Example: a shared row
                // named "VIP" exists and server S adds "VIP" with v "0". The second branch returns
                // that row, so the result is "exist".
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, null)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                // Per-server inserts are marked belong '1' and stamped with the ServerID, so they
                // show up only in that server's merged view. The other branch writes only
                // Familiar.
                if (v == "0")
                {
                    sql = "insert into " + TableName + " (Familiar,belong,ServerID) values (@Familiar,'1',@ServerID)";
                }
                else
                {
                    sql = "insert into " + TableName + " (Familiar) values (@Familiar)";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, null));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        /// <summary>
        /// 编辑数据字典
        /// </summary>
        public string editDataDictionary(string name, string srvid, string ID, string v, string TableName)
        {
            string sql = "";
            try
            {
                // ID<>@ID excludes the row being edited, so saving it with its current name is not
                // a clash.
                string IsExistsql = "select Familiar from " + TableName + " where  Familiar=@Familiar and  ID<>@ID";
                if (v == "0")
                {
                    // The shared-row branch has no ID<>@ID test, so any shared row with the new
                    // name counts as a clash.
                    IsExistsql += "" +
                        " and ServerID=@ServerID union all select Familiar from " + TableName + " where  Familiar=@Familiar and  belong='0'";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, ID)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                // The update matches on ID alone; srvid and v play no part here.
                sql = "update " + TableName + " set Familiar=@Familiar where ID=@ID";
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, ID));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        /// <summary>
        /// 删除数据字典
        /// </summary>
        public string delDataDictionary(string srvid, string ID, string v, string TableName)
        {
            string sql = "";
            try
            {
                // In per-server mode only a row with this ID and a ServerID equal to srvid is
                // deleted. The otherwise branch deletes by ID alone.
                if (v == "0")
                {
                    sql = "delete from  " + TableName + " where ID=@ID and ServerID=@ServerID";
                }
                else
                {
                    sql = "delete from  " + TableName + " where ID=@ID ";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(null, srvid, ID));
                // The affected-row count is not checked, so "success" is returned even when no row
                // matched.
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        public DataTable GetCallType(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CallType";
            // Unlike the generic readers, the per-server switch here is srvID itself. A null or
            // empty srvID reads the whole table.
            if (!string.IsNullOrEmpty(srvID))
            {
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CallType where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CallType where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// 新增数据字典
        /// </summary>
        public string addCallType(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                // Unlike addDataDictionary, per-server mode checks only this server's own rows. A
                // name that exists only among the shared rows does not block the insert. The same
                // holds for the other fixed-table add methods below.
                string IsExistsql = "select Familiar from RENDATIX_All_Dic_CallType where Familiar=@Familiar";
                if (v == "0")
                {
                    IsExistsql += " and ServerID=@ServerID";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, null)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_CallType (Familiar,belong,ServerID) values (@Familiar,'1',@ServerID)";
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_CallType (Familiar) values (@Familiar)";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, null));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        public DataTable GetCustomerCreditDegree(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CustomerCreditDegree";
            // This test is srvID != "", so a null srvID takes the per-server branch. Its @ServerID
            // is then sent as "", so the query returns shared rows plus rows whose ServerID is
            // empty.
            if (srvID != "")
            {
                // The per-server form also returns Paixu and sorts the merged list by it in
                // descending order. The full-table form returns no Paixu and has no ordering.
                sql = "SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_CustomerCreditDegree where  Belong='0' union all SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_CustomerCreditDegree where ServerID=@ServerID order by Paixu desc";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// 新增数据字典
        /// </summary>
        public string addCustomerCreditDegree(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                string IsExistsql = "select Familiar from RENDATIX_All_Dic_CustomerCreditDegree where Familiar=@Familiar";
                if (v == "0")
                {
                    IsExistsql += " and ServerID=@ServerID";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, null)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_CustomerCreditDegree (Familiar,belong,ServerID) values (@Familiar,'1',@ServerID)";
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_CustomerCreditDegree (Familiar) values (@Familiar)";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, null));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        public DataTable GetCustomerStatus(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CustomerStatus";
            // Same switch as GetCustomerCreditDegree, but neither form is ordered.
            if (srvID != "")
            {
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CustomerStatus where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CustomerStatus where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// 新增数据字典
        /// </summary>
        public string addCustomerStatus(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                string IsExistsql = "select Familiar from RENDATIX_All_Dic_CustomerStatus where Familiar=@Familiar";
                if (v == "0")
                {
                    IsExistsql += " and ServerID=@ServerID";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, null)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_CustomerStatus (Familiar,belong,ServerID) values (@Familiar,'1',@ServerID)";
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_CustomerStatus (Familiar) values (@Familiar)";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, null));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        public DataTable GetCustomerLevel(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CustomerLevel";
            if (srvID != "")
            {
                // Same Paixu-ordered shape as GetCustomerCreditDegree.
                sql = "SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_CustomerLevel where  Belong='0' union all SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_CustomerLevel where ServerID=@ServerID order by Paixu desc";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// 新增数据字典
        /// </summary>
        public string addCustomerLevel(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                string IsExistsql = "select Familiar from RENDATIX_All_Dic_CustomerLevel where Familiar=@Familiar";
                if (v == "0")
                {
                    IsExistsql += " and ServerID=@ServerID";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, null)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_CustomerLevel (Familiar,belong,ServerID) values (@Familiar,'1',@ServerID)";
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_CustomerLevel (Familiar) values (@Familiar)";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, null));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        public DataTable GetClientBase(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ClientBase";
            if (srvID != "")
            {
                // Same Paixu-ordered shape as GetCustomerCreditDegree, applied to the ClientBase
                // table.
                sql = "SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_ClientBase where  Belong='0' union all SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_ClientBase where ServerID=@ServerID order by Paixu desc";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        public DataTable GetCustomerPriority(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_CustomerPriority";
            if (srvID != "")
            {
                // Same Paixu-ordered shape as GetCustomerCreditDegree, applied to the
                // CustomerPriority table.
                sql = "SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_CustomerPriority where  Belong='0' union all SELECT ID as id,Familiar as text,Paixu FROM  RENDATIX_All_Dic_CustomerPriority where ServerID=@ServerID order by Paixu desc";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        /// <summary>
        /// 获取职位数据
        /// </summary>
        public DataTable GetPsotion(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_Position";
            if (srvID != "")
            {
                // Merged shared-plus-server rows, unordered, in the same shape as
                // GetCustomerStatus.
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_Position where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_Position where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }
        /// <summary>
        /// 新增数据字典
        /// </summary>
        public string addPosition(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                string IsExistsql = "select Familiar from RENDATIX_All_Dic_Position where Familiar=@Familiar";
                if (v == "0")
                {
                    IsExistsql += " and ServerID=@ServerID";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, null)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_Position (Familiar,belong,ServerID) values (@Familiar,'1',@ServerID)";
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_Position (Familiar) values (@Familiar)";
                }
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, null));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }
        /// <summary>
        /// 编辑数据字典
        /// </summary>
        public string editPosition(string name, string srvid, string ID, string v)
        {
            string sql = "";
            try
            {
                // Like editDataDictionary, the edited row is excluded through ID<>@ID. In
                // per-server mode only this server's rows are checked; shared rows are not.
                string IsExistsql = "select Familiar from RENDATIX_All_Dic_Position where  Familiar=@Familiar and  ID<>@ID";
                if (v == "0")
                {
                    IsExistsql += " and ServerID=@ServerID ";
                }
                if (DBHelper.Query(IsExistsql, CreateParameters(name, srvid, ID)).Tables[0].Rows.Count > 0)
                {
                    return "exist";
                }
                sql = "update RENDATIX_All_Dic_Position set Familiar=@Familiar where ID=@ID";
                DBHelper.ExecuteSql(sql, CreateParameters(name, srvid, ID));
                return "success";
            }
            catch (Exception)
            {
                return "error";
            }
        }

        /// <summary>
        /// 获取商机类型数据
        /// </summary>
        public DataTable GetOpportunityType(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_OpportunityType";
            if (srvID != "")
            {
                // The opportunity, chance, grade and stage readers all use this unordered merge,
                // switched on srvID != "".
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_OpportunityType where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_OpportunityType where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }
        /// <summary>
        /// 获取商机机会数据
        /// </summary>
        public DataTable GetChancesOf(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ChancesOf";
            if (srvID != "")
            {
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ChancesOf where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ChancesOf where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }
        /// <summary>
        /// 获取商机从线索升级数据
        /// </summary>
        public DataTable GetChanceToGrade(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ChanceToGrade";
            if (srvID != "")
            {
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ChanceToGrade where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_ChanceToGrade where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }
        /// <summary>
        /// 获取商机阶段数据
        /// </summary>
        public DataTable GetSalesStage(string srvID)
        {
            string sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_SalesStage";
            if (srvID != "")
            {
                sql = "SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_SalesStage where  Belong='0' union all SELECT ID as id,Familiar as text FROM  RENDATIX_All_Dic_SalesStage where ServerID=@ServerID";
            }
            return DBHelper.Query(sql, CreateParameters(null, srvID, null)).Tables[0];
        }

        public RENDATIX_D_DataDictionary()
        { }
    }
}
