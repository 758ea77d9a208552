/*
 * Serialises DataTable rows into a JSON array of objects keyed by column name. Value chooses the
 * JSON form for each cell type, and Quote escapes every string and key. An empty table gives [].
 * ReadFile returns a file's text decoded as UTF-8.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// JSON帮助类
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// DataTable转为JSON数组：[{"列名":值,...},...]
        /// </summary>
        public static string DataTableToJson(DataTable dt)
        {
            StringBuilder json = new StringBuilder("[");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i > 0) json.Append(",");
                json.Append("{");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (j > 0) json.Append(",");
                    // Columns are written in table order. A DataTable rejects duplicate column
                    // names, so keys within an object never repeat.
                    json.Append(Quote(dt.Columns[j].ColumnName)).Append(":").Append(Value(dt.Rows[i][j]));
                }
                json.Append("}");
            }
            return json.Append("]").ToString();
        }

        /// <summary>
        /// 下拉框数据(id,text)转为JSON
        /// </summary>
        public static string dataComboxToJson(DataTable dt)
        {
            // Produces exactly the same output as DataTableToJson, so the table's own columns
            // decide the keys.
            return DataTableToJson(dt);
        }

        /// <summary>
        /// 读取JSON文件
        /// </summary>
        public static string ReadFile(string path)
        {
            return File.ReadAllText(path, Encoding.UTF8);
        }

        private static string Value(object v)
        {
            // Null and DBNull become an empty string rather than JSON null.
            if (v == null || v == DBNull.Value) return "\"\"";
            if (v is DateTime) return Quote(((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss"));
            if (v is bool) return (bool)v ? "true" : "false";
            if (v is int || v is long || v is short || v is byte || v is decimal || v is double || v is float)
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            // Any other type, such as Guid, is quoted from its ToString text.
            return Quote(v.ToString());
        }

        private static string Quote(string s)
        {
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c); else sb.Append(c);
                        break;
                }
            }
            return sb.Append("\"").ToString();
        }
    }
}
