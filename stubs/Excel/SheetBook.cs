// Replacement written for this build: the spreadsheet back end shared by the stand-ins for
// Microsoft.Office.Interop.Excel (stubs/Excel) and for the WPS ET interop (stubs/ET). Neither
// application exists here, so the workbook is kept in memory and SaveAs writes a real file
// through NPOI: .xlsx names as XSSF, every other name as HSSF (.xls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace BRATENO.Stubs
{
    /// <summary>
    /// A new workbook of the Excel/ET stand-ins.
    /// </summary>
    internal class SheetBook
    {
        internal readonly List<SheetData> Sheets = new List<SheetData>();

        /// <summary>
        /// Sheets are named Sheet1, Sheet2, ... as in a new Excel workbook.
        /// </summary>
        internal SheetBook(int sheetCount)
        {
            for (int i = 1; i <= sheetCount; i++)
            {
                Sheets.Add(new SheetData("Sheet" + i));
            }
        }

        /// <summary>
        /// Writes the workbook to filename, replacing an existing file.
        /// </summary>
        internal void Save(string filename)
        {
            IWorkbook workbook;
            if (filename.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                workbook = new XSSFWorkbook();
            }
            else
            {
                workbook = new HSSFWorkbook();
            }
            // One style per distinct format and border combination, because an .xls file holds
            // at most 4000 styles.
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            foreach (SheetData data in Sheets)
            {
                ISheet sheet = workbook.CreateSheet(data.Name);
                foreach (KeyValuePair<int, double> width in data.Widths)
                {
                    // Excel stores a width of n characters as n plus 5 pixels of padding, in
                    // 1/256ths of the 7-pixel digit width of the default font.
                    sheet.SetColumnWidth(width.Key - 1, Math.Truncate((width.Value * 7 + 5) / 7 * 256));
                }
                foreach (KeyValuePair<long, CellData> pair in data.Cells)
                {
                    int rowIndex = (int)(pair.Key >> 16);
                    int colIndex = (int)(pair.Key & 0xFFFF);
                    CellData cellData = pair.Value;
                    IRow row = sheet.GetRow(rowIndex - 1) ?? sheet.CreateRow(rowIndex - 1);
                    ICell cell = row.CreateCell(colIndex - 1);
                    if (cellData.Value is double)
                    {
                        cell.SetCellValue((double)cellData.Value);
                    }
                    else if (cellData.Value != null)
                    {
                        cell.SetCellValue((string)cellData.Value);
                    }
                    string key = cellData.Format + "|" + cellData.Top + cellData.Bottom + cellData.Left + cellData.Right;
                    if (key == "|FalseFalseFalseFalse")
                    {
                        continue;
                    }
                    ICellStyle style;
                    if (!styles.TryGetValue(key, out style))
                    {
                        style = workbook.CreateCellStyle();
                        if (cellData.Format != null)
                        {
                            style.DataFormat = workbook.CreateDataFormat().GetFormat(cellData.Format);
                        }
                        style.BorderTop = cellData.Top ? BorderStyle.Thin : BorderStyle.None;
                        style.BorderBottom = cellData.Bottom ? BorderStyle.Thin : BorderStyle.None;
                        style.BorderLeft = cellData.Left ? BorderStyle.Thin : BorderStyle.None;
                        style.BorderRight = cellData.Right ? BorderStyle.Thin : BorderStyle.None;
                        styles.Add(key, style);
                    }
                    cell.CellStyle = style;
                }
            }
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }

    /// <summary>
    /// One worksheet: cell values, cell formats and borders, column widths (all 1-based).
    /// </summary>
    internal class SheetData
    {
        internal readonly string Name;
        internal readonly SortedDictionary<long, CellData> Cells = new SortedDictionary<long, CellData>();
        internal readonly SortedDictionary<int, double> Widths = new SortedDictionary<int, double>();

        internal SheetData(string name)
        {
            Name = name;
        }

        internal CellData Cell(int row, int col)
        {
            long key = ((long)row << 16) | (uint)col;
            CellData cell;
            if (!Cells.TryGetValue(key, out cell))
            {
                cell = new CellData();
                Cells.Add(key, cell);
            }
            return cell;
        }

        /// <summary>
        /// Stores a value the way Excel does when a cell's Value is assigned: in a text ("@")
        /// cell a string stays as typed; otherwise a leading apostrophe marks text and is dropped,
        /// and a string that reads as a number becomes a number (so "00123" becomes 123).
        /// </summary>
        internal void SetValue(int row, int col, string text)
        {
            CellData cell = Cell(row, col);
            double number;
            if (string.IsNullOrEmpty(text))
            {
                cell.Value = null;
            }
            else if (cell.Format == "@")
            {
                cell.Value = text;
            }
            else if (text.StartsWith("'"))
            {
                cell.Value = text.Substring(1);
            }
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
            {
                cell.Value = number;
            }
            else
            {
                cell.Value = text;
            }
        }

        internal void SetNumberFormat(SheetArea area, string format)
        {
            for (int row = area.Row1; row <= area.Row2; row++)
            {
                for (int col = area.Col1; col <= area.Col2; col++)
                {
                    Cell(row, col).Format = format;
                }
            }
        }

        internal void SetColumnWidth(SheetArea area, double width)
        {
            for (int col = area.Col1; col <= area.Col2; col++)
            {
                Widths[col] = width;
            }
        }

        /// <summary>
        /// Draws a thin line on one border set of the area. edge takes Excel's XlBordersIndex
        /// values: 7 left, 8 top, 9 bottom, 10 right, 11 inside vertical, 12 inside horizontal.
        /// </summary>
        internal void SetBorder(SheetArea area, int edge)
        {
            for (int row = area.Row1; row <= area.Row2; row++)
            {
                for (int col = area.Col1; col <= area.Col2; col++)
                {
                    CellData cell = Cell(row, col);
                    switch (edge)
                    {
                        case 7:
                            cell.Left |= col == area.Col1;
                            break;
                        case 8:
                            cell.Top |= row == area.Row1;
                            break;
                        case 9:
                            cell.Bottom |= row == area.Row2;
                            break;
                        case 10:
                            cell.Right |= col == area.Col2;
                            break;
                        case 11:
                            cell.Left |= col > area.Col1;
                            cell.Right |= col < area.Col2;
                            break;
                        case 12:
                            cell.Top |= row > area.Row1;
                            cell.Bottom |= row < area.Row2;
                            break;
                    }
                }
            }
        }
    }

    internal class CellData
    {
        /// <summary>
        /// null, a string or a double.
        /// </summary>
        internal object Value;
        internal string Format;
        internal bool Top;
        internal bool Bottom;
        internal bool Left;
        internal bool Right;
    }

    /// <summary>
    /// A rectangle of cells, 1-based and inclusive.
    /// </summary>
    internal struct SheetArea
    {
        internal int Row1;
        internal int Col1;
        internal int Row2;
        internal int Col2;

        /// <summary>
        /// Reads the arguments of get_Range: "A1:C5" with a missing second argument, or two
        /// corners such as "A1" and "C5". A reference that is not letters then digits throws,
        /// as Excel does.
        /// </summary>
        internal static SheetArea Parse(object cell1, object cell2)
        {
            List<string> refs = new List<string>(((string)cell1).Split(':'));
            if (cell2 is string)
            {
                refs.AddRange(((string)cell2).Split(':'));
            }
            SheetArea area = new SheetArea { Row1 = int.MaxValue, Col1 = int.MaxValue };
            foreach (string text in refs)
            {
                string cellRef = text.Trim().Replace("$", "").ToUpperInvariant();
                int i = 0;
                int col = 0;
                while (i < cellRef.Length && cellRef[i] >= 'A' && cellRef[i] <= 'Z')
                {
                    col = col * 26 + (cellRef[i] - 'A' + 1);
                    i++;
                }
                int row;
                if (col == 0 || !int.TryParse(cellRef.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row) || row == 0)
                {
                    throw new ArgumentException("Invalid cell reference: " + text);
                }
                area.Row1 = Math.Min(area.Row1, row);
                area.Col1 = Math.Min(area.Col1, col);
                area.Row2 = Math.Max(area.Row2, row);
                area.Col2 = Math.Max(area.Col2, col);
            }
            return area;
        }
    }
}
