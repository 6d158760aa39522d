// Replacement written for this build: what the Jet 4.0 / ACE 12.0 Excel driver does for the code
// (see OleDbConnection.cs), done with NPOI. It lists the worksheets as tables and reads a whole
// worksheet with SELECT * FROM [Sheet1$].
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    internal static class OleDbExcelFile
    {
        /// <summary>
        /// Reads the workbook (.xls or .xlsx, told apart by content) into memory.
        /// </summary>
        internal static IWorkbook Open(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return WorkbookFactory.Create(stream);
            }
        }

        /// <summary>
        /// The Tables schema rowset: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE, one row
        /// per worksheet in name order, as Jet lists them. TABLE_NAME is the sheet name with '$'
        /// appended, in single quotes when the name has characters other than letters, digits
        /// and '_' or starts with a digit ('My Sheet$').
        /// </summary>
        internal static DataTable GetTables(IWorkbook workbook)
        {
            List<string> names = new List<string>();
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                string name = workbook.GetSheetName(i) + "$";
                if (char.IsDigit(name[0]) || Regex.IsMatch(name, @"[^\w$]"))
                {
                    name = "'" + name + "'";
                }
                names.Add(name);
            }
            names.Sort(StringComparer.CurrentCultureIgnoreCase);

            DataTable table = new DataTable("Tables");
            table.Columns.Add("TABLE_CATALOG");
            table.Columns.Add("TABLE_SCHEMA");
            table.Columns.Add("TABLE_NAME");
            table.Columns.Add("TABLE_TYPE");
            foreach (string name in names)
            {
                table.Rows.Add(DBNull.Value, DBNull.Value, name, "TABLE");
            }
            return table;
        }

        /// <summary>
        /// SELECT * FROM [Sheet1$] [ORDER BY ...]: the used area of the sheet, from its first to
        /// its last row and column holding cells. With HDR=Yes (the default) the first row gives
        /// the column names; an empty or repeated name, and every name with HDR=No, becomes F1,
        /// F2, ... by position. Each value keeps the cell's type (string, double, DateTime for
        /// date-formatted numbers, bool; the cached result for formulas); empty cells are DBNull.
        /// </summary>
        internal static DataTable Select(IWorkbook workbook, string sql, string extendedProperties)
        {
            Match match = OleDbFileSql.Select.Match(sql);
            string name = match.Success ? OleDbFileSql.TableName(match.Groups["table"].Value) : string.Empty;
            if (!name.EndsWith("$"))
            {
                throw new NotSupportedException("Only SELECT * FROM [Sheet$] is supported on Excel files in this build: " + sql);
            }
            ISheet sheet = workbook.GetSheet(name.Substring(0, name.Length - 1));
            if (sheet == null)
            {
                throw new ArgumentException("The Microsoft Jet database engine could not find the object '" + name + "'.");
            }
            bool header = !Regex.IsMatch(extendedProperties, @"HDR\s*=\s*NO", RegexOptions.IgnoreCase);

            int firstRow = -1;
            int firstCol = int.MaxValue;
            int lastCol = -1;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || row.FirstCellNum < 0)
                {
                    continue;
                }
                if (firstRow < 0)
                {
                    firstRow = r;
                }
                firstCol = Math.Min(firstCol, row.FirstCellNum);
                lastCol = Math.Max(lastCol, row.LastCellNum - 1);
            }

            DataTable table = new DataTable(name);
            if (firstRow < 0)
            {
                // An empty sheet reads as one column F1 and no rows.
                table.Columns.Add("F1", typeof(object));
                return table;
            }
            IRow headerRow = header ? sheet.GetRow(firstRow) : null;
            for (int c = firstCol; c <= lastCol; c++)
            {
                string columnName = headerRow == null ? null : Convert.ToString(GetValue(headerRow.GetCell(c)));
                if (string.IsNullOrEmpty(columnName) || table.Columns.Contains(columnName))
                {
                    columnName = "F" + (c - firstCol + 1);
                }
                table.Columns.Add(columnName, typeof(object));
            }
            for (int r = header ? firstRow + 1 : firstRow; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                object[] values = new object[lastCol - firstCol + 1];
                for (int c = firstCol; c <= lastCol; c++)
                {
                    values[c - firstCol] = row == null ? DBNull.Value : GetValue(row.GetCell(c));
                }
                table.Rows.Add(values);
            }
            return OleDbFileSql.Sort(table, match.Groups["order"]);
        }

        private static object GetValue(ICell cell)
        {
            if (cell == null)
            {
                return DBNull.Value;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return cell.DateCellValue.Value;
                    }
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return DBNull.Value;
            }
        }
    }
}
