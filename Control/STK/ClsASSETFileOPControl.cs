/*
 * Moves goods data between Excel or text files and the database. ImportExcel opens a workbook
 * through OLE DB and reads one sheet. Each row becomes an INSERT into the Goods table, run on the
 * shared ClsGlobal.objTempDataConnect connection. ExportText writes the barcode column of a
 * DataTable as a plain list. ExportExcel drives an Excel instance through COM interop to build,
 * format and save a new workbook from a DataTable. The methods log most exceptions through
 * ClsFormInfo.LogError and report the outcome as a Boolean.
 */
using System;
using System.Text;

using System.IO;

using System.Data.OleDb;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;

namespace Control.STK
{
    public class ClsASSETFileOPControl : ClsDataControl
    {
        /// <summary>
        /// Returns false when the sheet choice is cancelled or any step throws. Rows inserted
        /// before a failure stay in the database, because each row runs as its own statement. irow
        /// starts at 2 when the first row is a header, so it follows the sheet row number of the
        /// record being read.
        /// </summary>
        public Boolean ImportExcel(string filetype, string filename, bool hastitle)
        {

            OleDbConnection xlsconn = new OleDbConnection();
            int iAddNum = 0, irow=1;
            if (hastitle) irow = 2;
            try
            {
                // The provider depends on whether ".xlsx" appears anywhere in the lower-cased
                // path, not only at its end. A match uses the ACE 12.0 provider, and anything else
                // uses the Jet 4.0 provider for the older binary format. HDR tells the provider
                // whether the first row holds column names, so a title row is not read as data.
                // IMEX=1 makes mixed-type columns come back as text, which is why every cell is
                // later taken with ToString.
                if (filename.ToLower().IndexOf(".xlsx")>=0)
                {
                    if (hastitle)
                    {
                        xlsconn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";" +
                        "Extended Properties='Excel 12.0;HDR=YES;IMEX=1'";
                    }
                    else
                    {
                        xlsconn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";" +
                        "Extended Properties='Excel 12.0;HDR=No;IMEX=1'";                        
                    }
                }
                else {
                    if (hastitle)
                    {
                        xlsconn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";" +
                        "Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    }
                    else
                    {
                        xlsconn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";" +
                        "Extended Properties='Excel 8.0;HDR=No;IMEX=1'";
                    }
                }

                xlsconn.Open();

                // The Tables schema rowset has one row per sheet or named range. Column index 2 is
                // TABLE_NAME, the name that can be used in a SELECT, such as Sheet1$.
                DataTable SheetName = xlsconn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                string selectsheet = "";
                if (SheetName.Rows.Count == 1)
                {
                    selectsheet = SheetName.Rows[0][2].ToString().Trim();
                }
                else
                {
                    // With several sheets the user picks one from a one-column table shown in
                    // FrmShowSelect, and selectvalue is read only after the dialog closes with OK.
                    // A schema table with no rows also lands here and shows an empty list.
                    Boundary.EAI.FrmShowSelect form = new Boundary.EAI.FrmShowSelect();
                    DataTable dtsheet = new DataTable();
                    dtsheet.Columns.Add("工作薄");

                    foreach (DataRow dr in SheetName.Rows)
                    {
                        DataRow newrow = dtsheet.NewRow();
                        newrow[0] = dr[2];
                        dtsheet.Rows.Add(newrow);
                    }
                    form.setData(dtsheet, 0);
                    form.ShowDialog();
                    if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        selectsheet = form.selectvalue;
                    }
                    else
                    {
                        // Cancelling returns before any insert, and the finally block still closes
                        // the connection.
                        return false;
                    }
                }


                OleDbCommand cmd = xlsconn.CreateCommand();

                // Square brackets let sheet names that contain spaces or a trailing $ be used as
                // table names.
                cmd.CommandText = "SELECT * FROM [" + selectsheet + "]";
                OleDbDataReader xlsreader = cmd.ExecuteReader();

                string SQL = string.Empty;
                string sdate = string.Empty;
                while (xlsreader.Read())
                {
                    // The Windows message queue is pumped every 100 rows so the UI stays
                    // responsive during a long import. With a title row irow starts at 2, so the
                    // first pump happens on the 99th record instead of the 100th.
                    if (irow % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // Values follow the Goods column list by position. cID, cBatch and cremark get
                    // empty strings, and the three price columns get 0. Sheet columns 0, 1, 2, 3,
                    // 5 and 6 fill cgoodsID, cbarcode, cgoodsname, cspec, cstock and corigin.
                    // Every cell passes through ClsCommon.GetSqlString before it is concatenated.
                    SQL = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cExpireDate,cProductDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                    SQL += "values ('' ";
                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(xlsreader[0].ToString());
                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(xlsreader[1].ToString());
                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(xlsreader[2].ToString());
                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(xlsreader[3].ToString());

                    // Column 7 is written both as cunits and as cExpireDate. If it does not parse
                    // as a date, the text before the first space is kept, or the whole text when
                    // it has no space.
                    sdate = xlsreader[7].ToString();
                    try
                    {
                        DateTime date = DateTime.Parse(sdate);
                        sdate = date.ToString(DBAccess.BRATANIA.ClsGlobal.dtShortFormat);
                    }
                    catch
                    {
                        sdate = xlsreader[7].ToString();
                        if (sdate.IndexOf(' ') >= 0) sdate = sdate.Substring(0, sdate.IndexOf(' '));
                    }
                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(sdate);

                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(xlsreader[5].ToString());
                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(xlsreader[6].ToString());
                    SQL = SQL + ",''," + DBAccess.BRATANIA.ClsCommon.GetSqlString(sdate);

                    // Sheet column 8 goes to cProductDate under the same rule. A parseable value
                    // is reformatted with ClsGlobal.dtShortFormat; otherwise the text up to the
                    // first space is kept, so "N/A later" becomes "N/A".
                    sdate = xlsreader[8].ToString();

                    try
                    {
                        DateTime date = DateTime.Parse(sdate);
                        sdate = date.ToString(DBAccess.BRATANIA.ClsGlobal.dtShortFormat);
                    }
                    catch
                    {
                        sdate = xlsreader[8].ToString();
                        if (sdate.IndexOf(' ') >= 0) sdate = sdate.Substring(0, sdate.IndexOf(' '));
                    }


                    SQL = SQL + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(sdate);

                    // Column 4 becomes famount and must parse as a double. A blank or non-numeric
                    // cell throws and ends the whole import through the outer catch, with the
                    // earlier rows already inserted.
                    SQL = SQL + ",0,0,0," + DBAccess.BRATANIA.ClsCommon.GetSqlString(double.Parse(xlsreader[4].ToString()));
                    SQL += ",'')";
                    DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(SQL);
                    irow++;
                }
            }
            catch (Exception err)
            {
                // Any failure is logged and reported as false, including a short row with no cell
                // at a requested index. The finally block closes the connection only if Open
                // succeeded.
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                if (xlsconn.State == ConnectionState.Open)
                {
                    xlsconn.Close();
                }
            }

            if (iAddNum > 0)
            {
                return false;
            }

            return true;
        }

        public static string FILEDATA = "data.txt";
        public static string FILEDATAXLS = "data.xls";
        /// <summary>
        /// Writes the "barcode" column of every row in dtData, one value per line, and replaces any
        /// existing file. A missing column is logged and returns false, and the finally block still
        /// flushes any lines already written.
        /// </summary>
        public Boolean ExportText(string filename, DataTable dtData)
        {
            // Encoding.Default is the system ANSI code page, not UTF-8. The text import methods in
            // this namespace read with the same encoding.
            System.Text.Encoding utf8 = Encoding.Default;

            // The writer is created outside the try, so a path that cannot be opened throws to the
            // caller instead of returning false.
            StreamWriter writer = new StreamWriter(filename, false, utf8);

            string temp = string.Empty;

            try
            {
                temp = string.Empty;

                foreach (DataRow dr in dtData.Rows)
                {
                    temp = dr["barcode"].ToString();
                    writer.WriteLine(temp);
                }
            }
            catch (Exception err)
            {
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Starts a new Excel process and writes an optional header row, then one sheet row per
        /// DataRow. It formats the used block as text with borders, saves to filename and quits
        /// Excel. Every row writes the same nine named columns: SelfID, Barcode, goodsname, spec,
        /// Amount, Stock, batch, units and ProductDate. A missing column is caught, logged and
        /// returns false.
        /// </summary>
        public Boolean ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            Excel.ApplicationClass excel = null;
            Excel.Workbooks workbooks;
            Excel._Workbook workbook;
            Excel.Sheets sheets;
            Excel._Worksheet worksheet;
            int icol, irow;
            Excel.Range vRang;
            string scol;

            int ncol;
            int i;

            try
            {
                excel = new Excel.ApplicationClass();
                workbooks = excel.Workbooks;
                workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                sheets = workbook.Worksheets;
                worksheet = (Excel._Worksheet)sheets.get_Item(1);

                //头
                icol = 0; irow = 1;
                // The header is nine fixed labels in row 1. This leaves icol at 9 and moves irow
                // to 2, so data starts below the header.
                if (hastitle)
                {
                    icol++;
                    worksheet.Cells[irow, icol] = "设备编号SN";
                    icol++;
                    worksheet.Cells[irow, icol] = "资产代码";
                    icol++;
                    worksheet.Cells[irow, icol] = "资产名称";
                    icol++;
                    worksheet.Cells[irow, icol] = "资产型号";
                    icol++;
                    worksheet.Cells[irow, icol] = "资产数量";
                    icol++;
                    worksheet.Cells[irow, icol] = "使用部门";
                    icol++;
                    worksheet.Cells[irow, icol] = "使用者";
                    icol++;
                    worksheet.Cells[irow, icol] = "购置日期";
                    icol++;
                    worksheet.Cells[irow, icol] = "领用日期";
                    irow++;
                }
                else
                {
                    // Without a header the formatted width comes from the table's column count,
                    // while the data loop still writes nine columns.
                    icol = dtData.Columns.Count;
                }
                // Turns the column count into one column letter. 'A' is 65, so nine columns give
                // 65 - 1 + 9 = 73, which is 'I'. With 5 data rows the range is then A1:I6 with a
                // header or A1:I5 without one.
                ncol = (Convert.ToInt16('A') - 1 + icol);
                scol = ((char)ncol).ToString();

                //设定格式
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        vRang = worksheet.get_Range("A1", scol + (dtData.Rows.Count + 1));
                    else
                        vRang = worksheet.get_Range("A1", scol + (dtData.Rows.Count));
                    // Text format "@" is applied before any values are written, so codes keep
                    // leading zeros instead of being turned into numbers.
                    vRang.NumberFormat = "@";
                    vRang.ColumnWidth = 15;

                    vRang.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Excel.XlLineStyle.xlContinuous;
                    vRang.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlContinuous;
                    vRang.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
                    vRang.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
                    vRang.Borders[Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Excel.XlLineStyle.xlContinuous;
                    vRang.Borders[Excel.XlBordersIndex.xlInsideVertical].LineStyle = Excel.XlLineStyle.xlContinuous;
                }

                string temp = string.Empty;
                i = 0;
                // i counts data rows, so each record goes to row irow + i: 1 + i without a header
                // and 2 + i with one. Column k holds the k-th named field, in the same order as
                // the header labels.
                foreach (DataRow dr in dtData.Rows)
                {
                    icol = 0;
                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["SelfID"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["Barcode"].ToString();


                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["goodsname"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["spec"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["Amount"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["Stock"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["batch"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["units"].ToString();

                    icol++;
                    worksheet.Cells[irow + i, icol] = dr["ProductDate"].ToString();

                    i++;
                }




                // xlExclusive save mode. The catch also quits the Excel process after a failure.
                workbook.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // Quitting ends the Excel process started above once the file is saved.
                excel.Quit();
            }
            catch (Exception err)
            {
                Boundary.EAI.ClsFormInfo.LogError(err);
                ClsFileOPControl.QuitExcel(excel);
                return false;
            }

            return true;
        }
    }
}
