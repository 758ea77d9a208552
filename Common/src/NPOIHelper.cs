/*
 * Moves DataTable data to and from Excel sheets through NPOI. DaoChuLieBiao writes a legacy .xls
 * workbook into memory with a merged title row, a column-name row and text data rows. GetImport
 * and getDataTableDaoRu both call Read, which loads only the first sheet and returns every cell as
 * its formatted display string. The two differ only in whether the first row supplies column
 * names.
 */
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Common
{
    /// <summary>
    /// Excel导入导出(NPOI)
    /// </summary>
    public static class NPOIHelper
    {
        /// <summary>
        /// 导出列表：第一行标题，第二行列头(header的列名)，其后为数据
        /// </summary>
        public static MemoryStream DaoChuLieBiao(DataTable data, string title, DataTable header)
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet(title);
            sheet.CreateRow(0).CreateCell(0).SetCellValue(title);
            // The title spans as many columns as header has. header is used only for its column
            // names, and any row data in it is ignored.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, header.Columns.Count - 1));
            IRow head = sheet.CreateRow(1);
            for (int j = 0; j < header.Columns.Count; j++)
            {
                head.CreateCell(j).SetCellValue(header.Columns[j].ColumnName);
            }
            for (int i = 0; i < data.Rows.Count; i++)
            {
                IRow row = sheet.CreateRow(i + 2);
                for (int j = 0; j < data.Columns.Count; j++)
                {
                    // Every value is written as text from ToString, so DBNull gives an empty cell
                    // and numbers are not stored as numeric cells.
                    row.CreateCell(j).SetCellValue(data.Rows[i][j].ToString());
                }
            }
            MemoryStream ms = new MemoryStream();
            book.Write(ms);
            return ms;
        }

        /// <summary>
        /// 导入：第一行为列名
        /// </summary>
        public static DataTable GetImport(string path)
        {
            return Read(path, true);
        }

        /// <summary>
        /// 导入：所有行(含表头行)均为数据
        /// </summary>
        public static DataTable getDataTableDaoRu(string path)
        {
            return Read(path, false);
        }

        private static DataTable Read(string path, bool firstRowIsHeader)
        {
            IWorkbook book;
            using (FileStream fs = File.OpenRead(path))
            {
                // WorkbookFactory detects .xls or .xlsx from the content, and the file is closed
                // as soon as the workbook is loaded.
                book = WorkbookFactory.Create(fs);
            }
            ISheet sheet = book.GetSheetAt(0);
            DataTable dt = new DataTable();
            DataFormatter format = new DataFormatter();
            int width = 0;
            for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
            {
                IRow r = sheet.GetRow(i);
                // LastCellNum is one past the last cell index, so width is the largest cell count
                // over all rows. Shorter rows are padded with empty values.
                if (r != null && r.LastCellNum > width) width = r.LastCellNum;
            }
            int first = sheet.FirstRowNum;
            IRow headRow = sheet.GetRow(first);
            for (int j = 0; j < width; j++)
            {
                string name = firstRowIsHeader && headRow != null ? format.FormatCellValue(headRow.GetCell(j)) : "";
                // Blank or repeated header text falls back to Column plus the index, so headers
                // Name, Name and blank give Name, Column1 and Column2. Without a header row every
                // column is named this way.
                dt.Columns.Add(name == "" || dt.Columns.Contains(name) ? "Column" + j : name);
            }
            for (int i = firstRowIsHeader ? first + 1 : first; i <= sheet.LastRowNum; i++)
            {
                IRow r = sheet.GetRow(i);
                // Rows missing from the sheet are skipped rather than added as empty rows.
                if (r == null) continue;
                DataRow row = dt.NewRow();
                for (int j = 0; j < width; j++)
                {
                    row[j] = format.FormatCellValue(r.GetCell(j));
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
