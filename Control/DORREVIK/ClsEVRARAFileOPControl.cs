/*
 * Exports a DataTable to a new Excel workbook through COM interop and reports success as a bool.
 * ExportExcel can write a nine-column header row, then borders and formats the used block. It
 * writes one worksheet row per data row from fixed column names, adds a final row with the summed
 * Amount values, saves to the given file and quits Excel. Any exception is logged, Excel is shut
 * through ClsFileOPControl.QuitExcel, and false is returned.
 */
namespace Control.DORREVIK
{
    using Boundary;
    using Boundary.EAI;
    using Control.STK;
    using Boundary.DORREVIK;
    using Boundary.DORREVIK.Barcode;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public class ClsEVRARAFileOPControl : ClsDataControl
    {
        /// <summary>
        /// dtData must contain the columns SelfID, Barcode, Amount, Price, stock, OPtime, Receive,
        /// Operator and OperatorName, because each row is read by these names regardless of
        /// hastitle. Amount must also parse as a double. Otherwise the exception path returns
        /// false.
        /// </summary>
        public bool ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            Microsoft.Office.Interop.Excel.ApplicationClass class2 = null;
            try
            {
                int length;
                int m_dataStartLine;
                double num2;
                int num6;
                class2 = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks workbooks = class2.Workbooks;
                Microsoft.Office.Interop.Excel._Workbook workbook = workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Sheets sheets = workbook.Worksheets;
                Microsoft.Office.Interop.Excel._Worksheet worksheet = (Microsoft.Office.Interop.Excel._Worksheet) sheets.get_Item(1);
                // length is the 1-based column cursor and m_dataStartLine is the first sheet row
                // for data, which moves to row 2 once a header has been written.
                length = 0;
                m_dataStartLine = 1;
                if (hastitle)
                {
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "Name";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "ID";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "Weight";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "Quality";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "RoomNum";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "ScanTime";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "LoadTime";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "Account";
                    length++;
                    worksheet.Cells[m_dataStartLine, length] = "User name";
                    m_dataStartLine++;
                }
                else
                {
                    // Without a header, the width of the formatted block comes from the table's
                    // column count instead of the nine header cells.
                    length = dtData.Columns.Count;
                }
           
                // Turns the column count into a column letter by offsetting from the character
                // before 'A', so it yields single letters only for counts 1 to 26. For example, 9
                // gives 'I'.
                char ch = (char) (64 + length);
                string str = ch.ToString();
                if (dtData.Rows.Count > 0)
                {
                    Microsoft.Office.Interop.Excel.Range range;
                    if (hastitle)
                    {
                        // The extra rows cover the header and the summation row. With a header and
                        // 5 data rows this is A1:I7, with the header in row 1, data in rows 2–6
                        // and the sum in row 7.
                        range = worksheet.get_Range("A1", str + (dtData.Rows.Count + 2));
                    }
                    else
                    {
                        // Without a header, 5 data rows give A1 to row 6, which holds the data in
                        // rows 1–5 and the sum in row 6.
                        range = worksheet.get_Range("A1", str + (dtData.Rows.Count + 1));
                    }
                    // Text format keeps the string values written below from being reinterpreted
                    // by Excel.
                    range.NumberFormat = "@";
                    range.ColumnWidth = 15;
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }
                if (hastitle)
                {
                    // Column C, which holds Amount, overrides the text format with three decimals,
                    // and columns F–G are widened. This runs even when the table has no rows.
                    worksheet.get_Range("C1", "C" + (dtData.Rows.Count + 2)).NumberFormat = "#0.000";
                    worksheet.get_Range("F1", "G" + (dtData.Rows.Count + 2)).ColumnWidth = 20;
                }
                else
                {
                    worksheet.get_Range("C1", "C" + (dtData.Rows.Count + 1)).NumberFormat = "#0.000";
                    worksheet.get_Range("F1", "G" + (dtData.Rows.Count + 1)).ColumnWidth = 20;
                }
                // num2 accumulates the Amount total, and num6 is the zero-based offset of the
                // current data row.
                num2 = 0.0;
                num6 = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    length = 0;
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["SelfID"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["Barcode"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["Amount"].ToString();
                    // double.Parse follows the current culture, so an empty or non-numeric Amount
                    // throws and aborts the whole export.
                    num2 += double.Parse(row["Amount"].ToString());
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["Price"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["stock"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["OPtime"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["Receive"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["Operator"].ToString();
                    length++;
                    worksheet.Cells[m_dataStartLine + num6, length] = row["OperatorName"].ToString();
                    num6++;
                }
                // After the loop num6 equals the row count, so the sum lands directly below the
                // last data row, at row 7 in the 5-row header example.
                worksheet.Cells[m_dataStartLine + num6, 1] = "Summation";
                worksheet.Cells[m_dataStartLine + num6, 3] = num2.ToString();
                // Saves with exclusive access mode, and every other save option is left at its
                // default through Type.Missing.
                workbook._SaveAs(filename, System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,
                                System.Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, 
                                System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                class2.Quit();
            }
            catch (Exception exception)
            {
                // The Excel process is also quit on failure, without prompting to save.
                ClsFormInfo.LogError(exception);
                ClsFileOPControl.QuitExcel(class2);
                return false;
            }
            return true;
        }
    }
}
