/*
 * Moves data between Excel workbooks and the application's tables. Both import methods follow the
 * same path: pick an OLE DB provider from the file extension and header flag, list the worksheets,
 * take the only one or let the user choose through FrmShowSelect, then turn each worksheet row
 * into one INSERT run through ClsGlobal.objTempDataConnect. The export method starts Excel through
 * interop, writes an optional header row and one row per DataTable row into a new workbook, and
 * saves it under the given name. Every method returns a Boolean and logs caught exceptions through
 * ClsFormInfo.LogError.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;
using Boundary.EAI;
using DBAccess.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// Builds on ClsFileOPControl, whose QuitExcel is called by the export's error path.
    /// </summary>
    public class ClsS7433ToolFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// Imports the chosen worksheet into the Goods table. It returns false if the user cancels
        /// the sheet choice or any step throws.
        /// </summary>
        public Boolean ImportExcel(String filename, bool hastitle)
        {
            OleDbConnection oOleDbConnection = new OleDbConnection();
            int _errornum = 0;
            int _lineno = 1;//首行0
            if (hastitle)//有首行
            {
                _lineno = 2;//首行0
            }

            try
            {
                // The match is case-insensitive and may be anywhere in the name. "Data.XLSX" uses
                // the ACE 12.0 provider, while "data.xls" or any other name falls to the Jet 4.0
                // provider with Excel 8.0.
                if (filename.ToLower().IndexOf(".xlsx") >= 0)
                {
                    // HDR=YES makes the provider treat the first row as column names, so the
                    // reader never returns it. IMEX=1 reads mixed-type columns as text.
                    if (hastitle)
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1'";
                    else
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=No;IMEX=1'";
                }
                else
                {
                    if (hastitle)
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    else
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=No;IMEX=1'";
                }
             
                    
                // Opening fails if the provider is missing or the file cannot be read; the catch
                // then logs the error and returns false.
                oOleDbConnection.Open();

                //读取表
                DataTable dtTable = oOleDbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                string tablename = "";

                // In the OLE DB Tables schema, column 2 is TABLE_NAME. A single sheet is taken
                // without asking. Zero or several rows go to the dialog, which then shows every
                // name found, possibly none.
                if (dtTable.Rows.Count == 1)
                {
                    tablename = dtTable.Rows[0][2].ToString().Trim();

                }
                else//多个选择哪个表
                {
                    Boundary.EAI.FrmShowSelect f = new Boundary.EAI.FrmShowSelect();
                    DataTable dtTemp = new DataTable();
                    dtTemp.Columns.Add("工作薄");
                    foreach (DataRow dr in dtTable.Rows)
                    {
                        DataRow drTemp = dtTemp.NewRow();
                        drTemp[0] = dr[2];
                        dtTemp.Rows.Add(drTemp);
                    }
                    // Only the sheet names are copied into a one-column table, so the dialog's
                    // selectvalue is the bare name used in the SELECT.
                    f.setData(dtTemp, 0);
                    f.ShowDialog();
                    if (f.DialogResult == DialogResult.OK)
                    {
                        tablename = f.selectvalue;
                    }
                    else
                    {
                        // The finally block still runs on this early return and closes the open
                        // connection.
                        return false;
                    }

                }


                OleDbCommand cmd = oOleDbConnection.CreateCommand();//生成command
                // The name is wrapped in brackets because Excel sheet names end in "$" and may
                // contain spaces.
                cmd.CommandText = "SELECT * FROM [" + tablename + "]";

 
                OleDbDataReader oOleDbDataReader = cmd.ExecuteReader();

                string strtempSql = string.Empty;
                string _rowGUID = string.Empty;

             
                while (oOleDbDataReader.Read())
                {

                    if ((_lineno % 100) == 0)
                    {
                        Application.DoEvents();//刷新下界面
                    }

                    // The worksheet columns do not map in order. Column 0 fills cgoodsID, 6 fills
                    // cbarcode, 4 fills cgoodsname, 1 fills cspec and 7 fills cunits. cID is given
                    // an empty string.
                    strtempSql = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits, cstock,corigin,cBatch,cExpireDate,cProductDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";//列名
                    strtempSql += "values ('' ";
                   
                    strtempSql += "," + ClsCommon.GetSqlString(oOleDbDataReader[0].ToString());//cgoodsID 商品编号

                    strtempSql += "," + ClsCommon.GetSqlString(oOleDbDataReader[6].ToString());//cbarcode 条码

                    strtempSql += "," + ClsCommon.GetSqlString(oOleDbDataReader[4].ToString());//cgoodsname 商品名 -
             
                    strtempSql += "," + ClsCommon.GetSqlString(oOleDbDataReader[1].ToString());//cspec 规格自定义名称 -
                    
                    strtempSql += "," + ClsCommon.GetSqlString(oOleDbDataReader[7].ToString());//cunits 计量单位 - 
              
                    // This fills the other ten columns: five empty strings for stock through
                    // product date, zeros for the three prices and the amount, and an empty
                    // cremark. That gives 16 values for the 16 listed columns.
                    strtempSql += ",'','','','','',0,0,0,0,'')";
                    

                    // Each row is sent as its own statement as soon as it is read, so rows already
                    // sent stay inserted even if a later row throws.
                    ClsGlobal.objTempDataConnect.DataExecute(strtempSql);
               
                    _lineno = _lineno + 1;
                }


            }
            catch (Exception e)
            {
                // Any failure, including a row that has fewer than eight columns, lands here. The
                // method then reports false after the connection is closed.
                Boundary.EAI.ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                if (oOleDbConnection.State == ConnectionState.Open)
                {
                    oOleDbConnection.Close();
                }
            }
            if (_errornum > 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Same flow as ImportExcel, but each worksheet row becomes a Stock record.
        /// </summary>
        public Boolean ImportExcelStock(string filetype, String filename, bool hastitle)
        {
            OleDbConnection oOleDbConnection = new OleDbConnection();
            int _errornum = 0;
            int _lineno = 1;//首行0
            if (hastitle)//有首行
            {
                _lineno = 2;//首行0
            }

            try
            {
                if (filename.ToLower().IndexOf(".xlsx") >= 0)
                {
                    if (hastitle)
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1'";
                    else
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=No;IMEX=1'";
                }
                else
                {
                    if (hastitle)
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    else
                        oOleDbConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=No;IMEX=1'";
                }
             
                    
                oOleDbConnection.Open();

                //读取表
                DataTable dtTable = oOleDbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                string tablename = "";

                if (dtTable.Rows.Count == 1)
                {
                    tablename = dtTable.Rows[0][2].ToString().Trim();

                }
                else//多个选择哪个表
                {
                    Boundary.EAI.FrmShowSelect f = new Boundary.EAI.FrmShowSelect();
                    DataTable dtTemp = new DataTable();
                    dtTemp.Columns.Add("工作薄");
                    foreach (DataRow dr in dtTable.Rows)
                    {
                        DataRow drTemp = dtTemp.NewRow();
                        drTemp[0] = dr[2];
                        dtTemp.Rows.Add(drTemp);
                    }
                    f.setData(dtTemp, 0);
                    f.ShowDialog();
                    if (f.DialogResult == DialogResult.OK)
                    {
                        tablename = f.selectvalue;
                    }
                    else
                    {
                        return false;
                    }

                }


                OleDbCommand cmd = oOleDbConnection.CreateCommand();//生成command
                cmd.CommandText = "SELECT * FROM [" + tablename + "]";

 
                OleDbDataReader oOleDbDataReader = cmd.ExecuteReader();

                string strtempSql = string.Empty;
                string _rowGUID = string.Empty;

             
                while (oOleDbDataReader.Read())
                {

                    if ((_lineno % 100) == 0)
                    {
                        Application.DoEvents();//刷新下界面
                    }

                    // Only the first two worksheet columns are read, into cstorageID and
                    // cstoragename. cremark and czjf are given empty strings.
                    strtempSql = "Insert into Stock (cstorageID, cstoragename,cremark, czjf) ";//列名
                    strtempSql += "values (";
                    strtempSql += ClsCommon.GetSqlString(oOleDbDataReader[0].ToString());//cstorageID 条码
                    strtempSql = strtempSql+"," +ClsCommon.GetSqlString(oOleDbDataReader[1].ToString());//cstoragename 名称
               
                   
                    strtempSql += ",'','')";
                    

                    ClsGlobal.objTempDataConnect.DataExecute(strtempSql);
               
                    _lineno = _lineno + 1;
                }


            }
            catch (Exception e)
            {
                Boundary.EAI.ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                if (oOleDbConnection.State == ConnectionState.Open)
                {
                    oOleDbConnection.Close();
                }
            }
            if (_errornum > 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Writes dtData to a new workbook saved as filename. exportType adds a leading SubType
        /// column, and hastitle adds a header row.
        /// </summary>
        public Boolean ExportExcel( String filename,bool hastitle, System.Data.DataTable dtData,bool exportType)
        {
            Microsoft.Office.Interop.Excel.ApplicationClass excelApp = null;
            Microsoft.Office.Interop.Excel.Workbooks wbs;
            Microsoft.Office.Interop.Excel._Workbook wb;
            Microsoft.Office.Interop.Excel.Sheets wss;
            Microsoft.Office.Interop.Excel._Worksheet ws;
            int j,k;
            Microsoft.Office.Interop.Excel.Range aRange;
            String range;
            int _tempnum, _Lastnum;
            try
            {
                // This starts a separate Excel process through COM. It must be quit on both the
                // success path and the error path.
                excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
                wbs = excelApp.Workbooks;
                wb = wbs.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                wss = wb.Worksheets;
                ws = (Microsoft.Office.Interop.Excel._Worksheet)wss[1];
                // j counts columns written and k is the next sheet row; Excel's Cells indexes
                // start at 1.
                j = 0;
                k = 1;
                if (hastitle)//有首行
                {
                    // With a header, the header cells line up with the data columns only because
                    // both add the optional first column under the same exportType test.
                    if (exportType)
                    {
                        j++;
                        ws.Cells[k, j] = "操作类型";
                    }
                    j++;
                    ws.Cells[k, j] = "仓库编号";

                    j++;
                    ws.Cells[k, j] = "仓库名称";

                    j++;
                    ws.Cells[k, j] = "条码";

                    j++;
                    ws.Cells[k, j] = "名称";

                    j++;
                    ws.Cells[k, j] = "使用人";

                    j++;
                    ws.Cells[k, j] = "操作时间";

                    j++;
                    ws.Cells[k, j] = "接收时间";
                    k++;
                }
                else
                {
                    // Without a header, the width of the formatted block comes from the table's
                    // column count, not from the eight fixed fields written below.
                    j = dtData.Columns.Count;
                }

                // 64 + j gives the letter of the last column, since 'A' is 65. Seven columns give
                // 71, 'G'; eight give 'H'. With a header and 10 rows the block runs from A1 to
                // G11.
                _tempnum = 64 + j;
                range = ((char)_tempnum).ToString();

                // An empty table skips formatting, but the header row, if requested, is still
                // written and saved.
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        aRange = ws.get_Range("A1", range + (dtData.Rows.Count + 1).ToString());//带一行表头
                    else
                        aRange = ws.get_Range("A1", range + (dtData.Rows.Count).ToString());//无表头

                    // The "@" format stores cell values as text, so codes such as barcodes are not
                    // turned into numbers.
                    aRange.NumberFormat = "@";
                    aRange.ColumnWidth = 20;
                    aRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    aRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    aRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    aRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    aRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    aRange.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }

                String _fileBody = string.Empty;
                int _k = 0;

                //明细
                foreach (System.Data.DataRow dr in dtData.Rows)
                {

                    
                        // j restarts for every row. The row written is k + _k, so data starts on
                        // row 2 after a header and on row 1 without one.
                        j = 0;

                        if (exportType)
                        {
                            j++;
                            // Each name lookup throws if dtData lacks that column. The catch then
                            // logs the error, quits Excel and returns false.
                            ws.Cells[k+_k, j] = dr["SubType"].ToString();

                        }

                        j++;
                        ws.Cells[k + _k, j] = dr["SelfID"].ToString();

                        j++;
                        ws.Cells[k + _k, j] = dr["spec"].ToString();

                        j++;
                        ws.Cells[k + _k, j] = dr["Barcode"].ToString();

                        j++;
                        ws.Cells[k + _k, j] = dr["goodsname"].ToString();

                        j++;
                        ws.Cells[k + _k, j] = dr["units"].ToString();

                        j++;
                        ws.Cells[k + _k, j] = dr["OPtime"].ToString();
                        j++;
                        ws.Cells[k + _k, j] = dr["Receive"].ToString();

                        _k=_k+1;
                    

                }

                // The workbook is saved with xlExclusive access mode; every other SaveAs argument
                // keeps its default through Type.Missing.
                wb.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                // When an exception is caught, the catch also quits the Excel instance without
                // prompting to save.
                excelApp.Quit();

            }
            catch (Exception ee)
            {
                Boundary.EAI.ClsFormInfo.LogError(ee);
                // Only on failure is the instance handed to the inherited QuitExcel, so the Excel
                // process started above is not left running.
                QuitExcel(excelApp);
                return false;
            }


            return true;
        }

    }
}
