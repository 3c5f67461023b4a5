/*
 * Reads one sheet of an .xls or .xlsx stream into a DataTable of strings. The header row names the
 * columns, every later row up to the sheet's last becomes a table row, and CellText decides how
 * each cell is rendered.
 */
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace GZ_Common
{
    /// <summary>
    /// NPOI 助手类: 读取 .xls / .xlsx.
    /// </summary>
    public class NewNPOI
    {
        /// <summary>
        /// 表头行的单元格文本为列名, 其后每一行为一行单元格文本 (没有的单元格为空).
        /// </summary>
        public static DataTable RenderDataTableFromExcel(Stream excelFileStream, int sheetIndex, int headerRowIndex)
        {
            DataTable table = new DataTable();
            IWorkbook workbook = WorkbookFactory.Create(excelFileStream);
            ISheet sheet = workbook.GetSheetAt(sheetIndex);
            DataFormatter formatter = new DataFormatter();
            IRow headerRow = sheet.GetRow(headerRowIndex);
            // LastCellNum is one past the last cell's index, so it serves as the column count;
            // cells beyond it in later rows are dropped.
            int cellCount = headerRow.LastCellNum;
            for (int i = 0; i < cellCount; i++)
            {
                ICell cell = headerRow.GetCell(i);
                string name = cell == null ? string.Empty : formatter.FormatCellValue(cell).Trim();
                // A blank or repeated header falls back to Column plus its index; e.g. a second
                // "Name" at index 3 becomes Column3.
                if (name == string.Empty || table.Columns.Contains(name)) name = "Column" + i;
                table.Columns.Add(name);
            }
            for (int i = headerRowIndex + 1; i <= sheet.LastRowNum; i++)
            {
                // A missing row (GetRow gives null) still adds a row of empty strings, which keeps
                // table rows aligned with sheet rows.
                IRow row = sheet.GetRow(i);
                DataRow dataRow = table.NewRow();
                for (int j = 0; j < cellCount; j++)
                {
                    ICell cell = row == null ? null : row.GetCell(j);
                    dataRow[j] = cell == null ? string.Empty : CellText(cell, formatter);
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }

        private static string CellText(ICell cell, DataFormatter formatter)
        {
            // Numbers, whether plain or a formula's cached result, are written as the raw double
            // and ignore display format; date cells and all other cells go through the formatter.
            if (cell.CellType == CellType.Formula)
            {
                if (cell.CachedFormulaResultType == CellType.Numeric) return cell.NumericCellValue.ToString();
                return cell.StringCellValue;
            }
            if (cell.CellType == CellType.Numeric && !DateUtil.IsCellDateFormatted(cell)) return cell.NumericCellValue.ToString();
            return formatter.FormatCellValue(cell);
        }
    }
}
