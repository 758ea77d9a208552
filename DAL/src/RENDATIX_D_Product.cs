/*
 * Reads and writes product rows in RENDATIX_Product and the category and unit dictionaries that
 * product forms pick from, building SQL text and handing it to DBHelper to run. For the dictionary
 * methods the flag v sets the scope: "0" means the shared entries (Belong='0') plus those owned by
 * one service provider, and any other value means the whole table. The paged lists number rows
 * with ROW_NUMBER in an inner query and keep an inclusive Row range in the outer one.
 * GetChanPinListByPage first runs the unpaged query to learn the total. The product writers return
 * whether a row was affected, while the dictionary adders return "exist", "success" or "error".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace DAL
{
    /// <summary>
    /// 数据访问类:RENDATIX_Product
    /// </summary>
    public class RENDATIX_D_Product
    {
        public RENDATIX_D_Product()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(Model.RENDATIX_M_Product model)
        {
            // Inserts one product. The eleven parameters match the column list by index, so a new
            // column needs an entry at the same position in both the SQL and the array.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into RENDATIX_Product(");
            strSql.Append("productName,standard,belongto,productType,unit,price,priceUnit,ServiceID,lprice,state,memo)");
            strSql.Append(" values (");
            strSql.Append("@productName,@standard,@belongto,@productType,@unit,@price,@priceUnit,@ServiceID,@lprice,@state,@memo)");
            SqlParameter[] parameters = {
					new SqlParameter("@productName", SqlDbType.NVarChar,50),
					new SqlParameter("@standard", SqlDbType.NVarChar,30),
					new SqlParameter("@belongto", SqlDbType.NVarChar,36),
					new SqlParameter("@productType", SqlDbType.NVarChar,10),
					new SqlParameter("@unit", SqlDbType.NVarChar,36),
					new SqlParameter("@price", SqlDbType.Float,8),
					new SqlParameter("@priceUnit", SqlDbType.NVarChar,10),
					new SqlParameter("@ServiceID", SqlDbType.NVarChar,50),
                    new SqlParameter("@lprice", SqlDbType.Float,8),
                    new SqlParameter("@state", SqlDbType.Char,1),
                    new SqlParameter("@memo", SqlDbType.NVarChar,50)
                     };
            parameters[0].Value = model.productName;
            parameters[1].Value = model.standard;
            parameters[2].Value = model.belongto;
            parameters[3].Value = model.productType;
            parameters[4].Value = model.unit;
            parameters[5].Value = model.price;
            parameters[6].Value = model.priceUnit;
            parameters[7].Value = model.ServiceID;
            parameters[8].Value = model.lprice;
            parameters[9].Value = model.state;
            // The memo column is filled from model.Demon, the same property SelectUpdate writes to
            // memo.
            parameters[10].Value = model.Demon;
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            // True only when the insert reported at least one affected row.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 加载产品类别下拉
        /// </summary>
        /// <param name="svrid">服务商ID</param>
        public DataTable getProCategory(string svrid,string v)
        {
            string sql = "";
            // With v == "0" the list is the shared categories (Belong='0') followed by the
            // categories whose ServerID equals svrid. UNION ALL keeps both halves even when a name
            // appears in each. A null svrid is bound as an empty string.
            if (v == "0")
            {
                sql = "select ID,Familiar from RENDATIX_All_Dic_ProductCategories where Belong='0' union all select ID,Familiar from RENDATIX_All_Dic_ProductCategories where ServerID=@svrid";
                return DBHelper.Query(sql, new SqlParameter[] { new SqlParameter("@svrid", svrid ?? "") }).Tables[0];
            }
            else
            {
                // Any other v returns every category, with no parameters bound.
                sql = string.Format("select ID,Familiar from RENDATIX_All_Dic_ProductCategories ");
            }
            return DBHelper.GetDataTable(sql);
        }



        /// <summary>
        /// 加载计量单位下拉
        /// </summary>
        public DataTable getProUnit(string svrid,string v)
        {
            string sql = "";
            // Same scoping as getProCategory, applied to the unit dictionary: shared units plus
            // those of svrid when v == "0", and all units otherwise.
            if (v == "0")
            {
                sql = "select ID,Familiar from RENDATIX_All_Dic_UnitOfProduct where Belong='0' union all select ID,Familiar from RENDATIX_All_Dic_UnitOfProduct where ServerID=@svrid";
                return DBHelper.Query(sql, new SqlParameter[] { new SqlParameter("@svrid", svrid ?? "") }).Tables[0];
            }
            else
            {
                sql = string.Format("select ID,Familiar from RENDATIX_All_Dic_UnitOfProduct ");
            }
            return DBHelper.GetDataTable(sql);
        }



        /// <summary>
        /// 添加单位
        /// </summary>
        public string addUnit(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                DataTable dt;
                // The duplicate check uses the same scope the dropdown shows. For v == "0" a name
                // clashes if it exists among the shared units or this provider's own, so a unit of
                // the same name owned only by another provider does not block it. Otherwise any
                // row with that name clashes.
                if (v == "0")
                {
                    dt = DBHelper.Query("select Familiar from RENDATIX_All_Dic_UnitOfProduct where Belong='0' and Familiar=@name union all select Familiar from RENDATIX_All_Dic_UnitOfProduct where ServerID=@srvid and Familiar=@name", new SqlParameter[] { new SqlParameter("@name", name ?? ""), new SqlParameter("@srvid", srvid ?? "") }).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        return "exist";
                    }
                }
                else
                {
                    dt = DBHelper.Query("select Familiar from RENDATIX_All_Dic_UnitOfProduct where Familiar=@name", new SqlParameter[] { new SqlParameter("@name", name ?? "") }).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        return "exist";
                    }
                }
                SqlParameter[] parameters;
                // Provider-scoped units are stored with ServerID and Belong='1'. getProUnit
                // therefore lists them only through the ServerID half, for that provider, and
                // never among the shared Belong='0' rows.
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_UnitOfProduct (Familiar,ServerID,Belong) values (@name,@srvid,'1')";
                    parameters = new SqlParameter[] { new SqlParameter("@name", name ?? ""), new SqlParameter("@srvid", srvid ?? "") };
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_UnitOfProduct (Familiar) values (@name)";
                    parameters = new SqlParameter[] { new SqlParameter("@name", name ?? "") };
                }
                // The affected-row count is not checked, so "success" means the insert ran without
                // throwing. Any exception in the lookup or the insert yields "error".
                DBHelper.ExecuteSql(sql, parameters);
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }


        /// <summary>
        /// 添加产品类别
        /// </summary>
        public string addCategory(string name, string srvid, string v)
        {
            string sql = "";
            try
            {
                DataTable dt;
                // Mirrors addUnit for the category dictionary. For example, with v == "0", name
                // "Tools" and srvid "S1", a shared "Tools" or one owned by S1 returns "exist", but
                // one owned only by S2 does not.
                if (v == "0")
                {
                    dt = DBHelper.Query("select Familiar from RENDATIX_All_Dic_ProductCategories where Belong='0' and Familiar=@name union all select Familiar from RENDATIX_All_Dic_ProductCategories where ServerID=@srvid and Familiar=@name", new SqlParameter[] { new SqlParameter("@name", name ?? ""), new SqlParameter("@srvid", srvid ?? "") }).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        return "exist";
                    }
                }
                else
                {
                    dt = DBHelper.Query("select Familiar from RENDATIX_All_Dic_ProductCategories where Familiar=@name", new SqlParameter[] { new SqlParameter("@name", name ?? "") }).Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        return "exist";
                    }
                }
                SqlParameter[] parameters;
                // Provider-owned categories get Belong='1' and the caller's ServerID, so
                // getProCategory returns them only for that provider.
                if (v == "0")
                {
                    sql = "insert into RENDATIX_All_Dic_ProductCategories (Familiar,ServerID,Belong) values (@name,@srvid,'1')";
                    parameters = new SqlParameter[] { new SqlParameter("@name", name ?? ""), new SqlParameter("@srvid", srvid ?? "") };
                }
                else
                {
                    sql = "insert into RENDATIX_All_Dic_ProductCategories (Familiar) values (@name)";
                    parameters = new SqlParameter[] { new SqlParameter("@name", name ?? "") };
                }

                DBHelper.ExecuteSql(sql, parameters);
                return "success";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(Model.RENDATIX_M_Product model)
        {
            // Rewrites the descriptive columns and ServiceID of the product matched by ID. lprice,
            // state and memo are left as they are; SelectUpdate is the variant that writes them.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_Product set ");
            strSql.Append("productName=@productName,");
            strSql.Append("standard=@standard,");
            strSql.Append("belongto=@belongto,");
            strSql.Append("productType=@productType,");
            strSql.Append("unit=@unit,");
            strSql.Append("price=@price,");
            strSql.Append("priceUnit=@priceUnit,");
            strSql.Append("ServiceID=@ServiceID");
            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@productName", SqlDbType.NVarChar,50),
					new SqlParameter("@standard", SqlDbType.NVarChar,30),
					new SqlParameter("@belongto", SqlDbType.NVarChar,36),
					new SqlParameter("@productType", SqlDbType.NVarChar,10),
					new SqlParameter("@unit", SqlDbType.NVarChar,36),
					new SqlParameter("@price", SqlDbType.Float,8),
					new SqlParameter("@priceUnit", SqlDbType.NVarChar,10),
					new SqlParameter("@ServiceID", SqlDbType.NVarChar,50),
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            parameters[0].Value = model.productName;
            parameters[1].Value = model.standard;
            parameters[2].Value = model.belongto;
            parameters[3].Value = model.productType;
            parameters[4].Value = model.unit;
            parameters[5].Value = model.price;
            parameters[6].Value = model.priceUnit;
            parameters[7].Value = model.ServiceID;
            parameters[8].Value = model.ID;

            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            // False when no row has the given ID.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {
            // The loop stops one short of the split length, so the last piece is never bound. For
            // example "a,b," splits into "a", "b", "" and yields @id0 and @id1, giving "delete ...
            // where id in (@id0,@id1)".
            string[] arry = ID.Split(',');// 组合ID
            string s = "";
            List<SqlParameter> ps = new List<SqlParameter>();
            for (int i = 0; i < arry.Length - 1; i++)
            {
                s += "@id" + i + ",";
                ps.Add(new SqlParameter("@id" + i, arry[i]));
            }
            // Drops the comma after the last placeholder.
            s = s.Substring(0, s.Length - 1);

            string sql = string.Format("delete from RENDATIX_Product where id in ({0})", s);

            // Returns true whenever the delete runs without an exception, even if no row matched.
            // Exceptions become false.
            try
            {
                DBHelper.ExecuteSql(sql, ps.ToArray());
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes products by a comma-separated ID list, binding each ID as its own parameter.
        /// Returns true when at least one row is removed.
        /// </summary>
        public bool DeleteList(string IDlist)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from RENDATIX_Product ");
            List<SqlParameter> ps = new List<SqlParameter>();
            foreach (string part in IDlist.Split(','))
            {
                // Spaces and surrounding single quotes are stripped and empty pieces are skipped,
                // so "'a', 'b',," binds @id0='a' and @id1='b'. Names come from ps.Count, so they
                // stay consecutive even when pieces are skipped.
                string id = part.Trim().Trim('\'');
                if (id.Length == 0)
                {
                    continue;
                }
                ps.Add(new SqlParameter("@id" + ps.Count, id));
            }
            // Placeholder names are collected in parameter order and joined, giving " where ID in
            // (@id0,@id1)" for the example above.
            string[] names = new string[ps.Count];
            for (int i = 0; i < ps.Count; i++)
            {
                names[i] = ps[i].ParameterName;
            }
            strSql.Append(" where ID in (" + string.Join(",", names) + ")  ");
            int rows = DBHelper.ExecuteSql(strSql.ToString(), ps.ToArray());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // Pages over raw product rows. The inner query numbers every matching row from 1 in
            // the requested order (ID descending by default), and the outer filter keeps Row
            // between startIndex and endIndex inclusive. For example, 11 and 20 return the second
            // page of ten.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");
            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                // orderby is placed after "T.", so it must name a column of RENDATIX_Product,
                // optionally followed by a direction such as "price desc".
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.ID desc");
            }
            strSql.Append(")AS Row, T.*  from RENDATIX_Product T ");
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                // strWhere is inserted as SQL text, not as a parameter. It is applied before
                // numbering, so Row counts only the matching rows.
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);
            return DBHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetChanPinListByPage(string strWhere, string orderby, int startIndex, int endIndex, out int total)
        {
            // Same paging as GetListByPage, but with display columns, newest TimeStr first by
            // default, and the total count returned through total.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT * FROM ( ");

            strSql.Append(" SELECT ROW_NUMBER() OVER (");
            if (!string.IsNullOrEmpty(orderby.Trim()))
            {
                strSql.Append("order by T." + orderby);
            }
            else
            {
                strSql.Append("order by T.TimeStr desc");
            }

            // Lookup subqueries replace the category and unit IDs with their Familiar names and
            // keep the raw IDs in belongto1 and unit1. State '0' is shown as 正常 and any other
            // value as 关闭, with the raw code kept in state1.
            strSql.Append(@")AS Row, T.ID,T.productName,T.standard,(select top 1 Familiar from RENDATIX_All_Dic_ProductCategories s where s.ID=T.belongto) as belongto,T.belongto as belongto1,T.lPrice,T.productType,state as state1,
(case T.state when '0' then '正常' else '关闭' end) as state,
(select top 1 Familiar from RENDATIX_All_Dic_UnitOfProduct f where f.id=T.unit) as unit,T.unit as unit1,T.price,T.priceUnit,
T.GongSiID,T.ServiceID,T.TimeStr,T.memo  from RENDATIX_Product T ");  
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" WHERE " + strWhere);
            }
            strSql.Append(" ) TT");

            // This first run has no Row filter, so its row count is the number of products
            // matching strWhere, which the caller needs for the pager.
            DataSet ds = DBHelper.Query(strSql.ToString(), new SqlParameter[] { });
            total = ds.Tables[0].Rows.Count;
            // The range is appended only after the count query, and the whole statement runs again
            // to fetch just the requested page.
            strSql.AppendFormat(" WHERE TT.Row between {0} and {1}", startIndex, endIndex);


            return DBHelper.Query(strSql.ToString()).Tables[0];
        }
        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// 修改产品
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SelectUpdate(Model.RENDATIX_M_Product model)
        {
            // Updates an edited product by ID. Besides the descriptive fields it writes lPrice,
            // memo (from model.Demon) and state, but not ServiceID. Returns true only when a row
            // matched.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update RENDATIX_Product set ");
            strSql.Append("productName=@productName,");
            strSql.Append("standard=@standard,");
            strSql.Append("belongto=@belongto,");
            strSql.Append("productType=@productType,");
            strSql.Append("unit=@unit,");
            strSql.Append("price=@price,");
            strSql.Append("lPrice=@lPrice,");
            strSql.Append("memo=@memo,");
            strSql.Append("priceUnit=@priceUnit, ");
            strSql.Append("state=@state ");

            strSql.Append(" where ID=@ID ");
            SqlParameter[] parameters = {
					new SqlParameter("@productName", SqlDbType.NVarChar,50),
					new SqlParameter("@standard", SqlDbType.NVarChar,30),
					new SqlParameter("@belongto", SqlDbType.NVarChar,36),
					new SqlParameter("@productType", SqlDbType.NVarChar,10),
					new SqlParameter("@unit", SqlDbType.NVarChar,36),
					new SqlParameter("@price", SqlDbType.Float,8),
                    new SqlParameter("@lPrice", SqlDbType.Float,8), 
                    new SqlParameter("@memo", SqlDbType.NVarChar,50),
					new SqlParameter("@priceUnit", SqlDbType.NVarChar,50), 
                    new SqlParameter("@state", SqlDbType.NVarChar,1), 
					new SqlParameter("@ID", SqlDbType.NVarChar,36)};
            // The value order must follow the parameter array above: slot 6 is lprice, slot 7 is
            // memo and slot 10 is the ID used in the WHERE clause.
            parameters[0].Value = model.productName;
            parameters[1].Value = model.standard;
            parameters[2].Value = model.belongto;
            parameters[3].Value = model.productType;
            parameters[4].Value = model.unit;
            parameters[5].Value = model.price;
            parameters[6].Value = model.lprice;
            parameters[7].Value = model.Demon;
            parameters[8].Value = model.priceUnit;
            parameters[9].Value = model.state;
            parameters[10].Value = model.ID;
            
            int rows = DBHelper.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion  ExtensionMethod
    }
}
