/*
 * Writes the rows of a DataTable to several targets: spreadsheets through Excel interop or the ET
 * objects, delimited or fixed-width text files, simulated keystrokes, the clipboard, XML and DBF.
 * Most exports take their column layout from objFileFormatControl.getFileFormat(filetype). They
 * keep the rows with bexportFlag='Y', ordered by nexportIndex then nseqno. Each cell is read from
 * the data column named in cfieldName, or left empty when bDataFlag is not 'Y'. Barcode-named
 * fields are reshaped by getChangeBarcode using ClsGlobal settings, and every value then passes
 * through getEspecialData using the NUMBERDIGIT setting stored under filetype + "OUT". Failures
 * inside each export's main work are logged through ClsFormInfo.LogError and reported as a false
 * return.
 */
using System;
using System.Data;
using System.Text;
using DBAccess.BRATANIA;

namespace Control.STK
{  
    /// <summary>
    /// EXCEL导入正式类
    /// </summary>
    public class ClsFileOPControl
    {
         #region 文件数据格式化处理

         /// <summary>
         /// Supplies the layout rows and the per-filetype settings (digit length, separators,
         /// quoting) for every format-driven export below. It is protected, so a derived class uses
         /// the same instance.
         /// </summary>
         protected ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();
        private ClsDataOPControl objControl = new ClsDataOPControl();
        /// <summary>
        /// Quits an Excel application left open by a failed export, without prompting to save;
        /// a null application (the failure came before it was created) is skipped.
        /// </summary>
        internal static void QuitExcel(Microsoft.Office.Interop.Excel.Application app)
        {
            if (app != null)
            {
                // Exceptions from Quit are swallowed, so the caller's logged error and its false
                // return are not replaced by a second failure.
                try
                {
                    app.DisplayAlerts = false;
                    app.Quit();
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// 测试
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public virtual bool ExportText(string filename,System.Data.DataTable dtData)
        {
            // Writes nothing and returns true whatever it is given. Because it is virtual, a
            // subclass may override it.
            return true;
        }

        /// <summary>
        /// 输出到WPS表格
        /// <param name="filename">要保存的文件名称</param>
        /// <param name="dtData">要输出的数据</param>
        /// <param name="filetype">表格类型：参见诶ClsFileFormatControl.OUT 或 IN</param>
        /// </summary>
        public bool ExportWPSET(string filename, bool hastitle, System.Data.DataTable dtData, string filetype)
        {
            // Declared outside the try so that the catch can tell whether the application was ever
            // created before it tries to quit it.
            ET.Application app = null;
            try
            {
                app = new ET.ApplicationClass();
                ET.Workbooks wbooks = app.Workbooks;
                // Missing.Value lets Add use its default workbook. The first sheet of that
                // workbook is the one filled below.
                ET.Workbook wbook = wbooks.Add(System.Reflection.Missing.Value);
                ET.Worksheets wsheets = wbook.Worksheets;
                ET.Worksheet wsheet = (ET.Worksheet)wsheets[1];

                //先获取导出格式
                System.Data.DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                System.Data.DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                // After this block colcount holds the number of exported columns in both branches.
                // With a title, each layout row writes its ctitle into row 1, one column per row
                // in the layout's sort order.
                int colcount = 0;
                int rowindex = 1;
                if (hastitle)
                {
                    foreach (System.Data.DataRow dr in exportformat)
                    {
                        colcount++;
                        wsheet.Cells[rowindex, colcount] = dr["ctitle"].ToString();
                    }
                    // Moves the first data row to 2 so it sits below the titles. Without a title,
                    // data starts at row 1.
                    rowindex++;
                }
                else
                {
                    colcount = exportformat.Length;
                }

                // Turns the column count into a single column letter by offset from 'A' (65). For
                // example, 5 columns give 69, which is 'E'. With 10 data rows and a title, the
                // range is "A1:E11".
                int tempChar = 64 + colcount;
                string colrange = string.Empty;
                string strchar = ((char)tempChar).ToString();
                // Formatting and borders are applied only when there is data. An empty table
                // produces a sheet holding just the titles, or nothing.
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        colrange = "A1:" + strchar + (dtData.Rows.Count + 1).ToString();
                    else
                        colrange = "A1:" + strchar + dtData.Rows.Count.ToString();
                    ET.Range rangeobj = wsheet.get_Range(colrange, System.Reflection.Missing.Value);
                    // "@" is the text number format. It is set before the values are written, so
                    // entries such as codes with leading zeros stay as text.
                    rangeobj.NumberFormat = "@";
                    rangeobj.Borders[ET.ETBorderIndex.etEdgeTop].LineStyle = ET.ETLineStyle.etContinuous;
                    rangeobj.Borders[ET.ETBorderIndex.etEdgeBottom].LineStyle = ET.ETLineStyle.etContinuous;
                    rangeobj.Borders[ET.ETBorderIndex.etEdgeRight].LineStyle = ET.ETLineStyle.etContinuous;
                    rangeobj.Borders[ET.ETBorderIndex.etEdgeLeft].LineStyle = ET.ETLineStyle.etContinuous;
                    rangeobj.Borders[ET.ETBorderIndex.etInsideHorizontal].LineStyle = ET.ETLineStyle.etContinuous;
                    rangeobj.Borders[ET.ETBorderIndex.etInsideVertical].LineStyle = ET.ETLineStyle.etContinuous;
                }

                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(filetype + "OUT", ClsFileFormatControl.NUMBERDIGIT);
                // int.Parse throws when the NUMBERDIGIT setting is missing or not numeric. The
                // catch then logs the error and the method returns false.
                int valuediglength = int.Parse(strdigit);
                string strvalue = string.Empty;
                int rowcount = 0;
                {
                    string digit = string.Empty;
                    string formatStr = string.Empty;
                    // Walks the data rows in order. Each row restarts colcount so that its values
                    // line up under the same layout columns as the titles.
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        colcount = 0;
                        foreach (System.Data.DataRow drformat in exportformat)
                        {
                            colcount++;
                            // Layout rows whose bDataFlag is not "Y" still take a column but write
                            // an empty value. This keeps later columns in their configured
                            // positions.
                            if (drformat["bDataFlag"].ToString().Equals("Y"))
                            {
                                strvalue = dr[drformat["cfieldName"].ToString()].ToString();
                                // The match is case-insensitive and looks for a substring. A field
                                // named "BarCode2" or "inbarcode" is therefore reshaped by
                                // getChangeBarcode as well.
                                if (drformat["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    strvalue = getChangeBarcode(strvalue);
                                }
                            }
                            else
                            {
                                strvalue = "";
                            }                            
                             digit = drformat["bisNumber"].ToString();
                             formatStr = drformat["cFormatStr"].ToString();
                            // Every value, including the blank ones, goes through getEspecialData
                            // with the column's bisNumber flag, its cFormatStr and the shared
                            // digit length. What lands in the cell is that call's result.
                            strvalue = objFileFormatControl.getEspecialData(strvalue, digit, formatStr, valuediglength);

                            // The row is rowindex + rowcount. With a title, the first data row
                            // (rowcount 0) lands in row 2.
                            wsheet.Cells[rowindex + rowcount, colcount] = strvalue;
                        }
                        rowcount++;
                    }
                }

                // This export saves in shared access mode. The Excel exports below use exclusive
                // mode.
                ET.ETSaveAsAccessMode savemode = ET.ETSaveAsAccessMode.etShared;
                wbook.SaveAs(filename, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value
                     , System.Reflection.Missing.Value, savemode, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                // When an exception is thrown, the catch logs it, also quits the application and
                // returns false.
                app.Quit();
            }
            catch (System.Exception ex)
            {
                // The exception is logged first; only then is the half-built application shut
                // down, ignoring any error from Quit.
                Boundary.EAI.ClsFormInfo.LogError(ex);
                if (app != null)
                {
                    try
                    {
                        app.Quit();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// 输出到Excel表格
        /// <param name="filename">要保存的文件名称</param>
        /// <param name="dtData">要输出的数据</param>
        /// <param name="filetype">表格类型：参见诶ClsFileFormatControl.OUT 或 IN</param>
        /// </summary>
        public bool ExportExcel(string filename, bool hastitle, System.Data.DataTable dtData, string filetype)
        {
            // Uses the same layout-driven title, range and value steps as ExportWPSET, but drives
            // Excel interop and delegates failure cleanup to QuitExcel.
            Microsoft.Office.Interop.Excel.Application app = null;
            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks wbooks = app.Workbooks;
                // The xlWBATWorksheet template creates a workbook with a single worksheet. That
                // sheet is fetched as wsheets[1], because interop collections are 1-based.
                Microsoft.Office.Interop.Excel.Workbook wbook = wbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Sheets wsheets = wbook.Worksheets;
                Microsoft.Office.Interop.Excel.Worksheet wsheet = (Microsoft.Office.Interop.Excel.Worksheet)wsheets[1];

                //先获取导出格式
                System.Data.DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                System.Data.DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                // Title row and column count come from the layout rows exactly as in ExportWPSET.
                // Without a title, the count is the number of layout rows.
                int colcount = 0;
                int rowindex = 1;
                if (hastitle)
                {
                    foreach (System.Data.DataRow dr in exportformat)
                    {
                        colcount++;
                        wsheet.Cells[rowindex, colcount] = dr["ctitle"].ToString();
                    }
                    rowindex++;
                }
                else
                {
                    colcount = exportformat.Length;
                }

                // The last column letter is 'A' plus the column count minus one. For example, 3
                // columns and 4 data rows without a title give "A1:C4".
                int tempChar = 64 + colcount;
                string colrange = string.Empty;
                string strchar = ((char)tempChar).ToString();
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        colrange = "A1:" + strchar + (dtData.Rows.Count + 1).ToString();
                    else
                        colrange = "A1:" + strchar + dtData.Rows.Count.ToString();
                    Microsoft.Office.Interop.Excel.Range rangeobj = wsheet.get_Range(colrange, System.Reflection.Missing.Value);
                    rangeobj.NumberFormat = "@";
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }

                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(filetype + "OUT", ClsFileFormatControl.NUMBERDIGIT);
                // A non-numeric NUMBERDIGIT setting throws here, before any data is written. The
                // catch then quits Excel and returns false.
                int valuediglength = int.Parse(strdigit);
                string strvalue = string.Empty;
                int rowcount = 0;
                {
                    string digit = string.Empty;
                    string formatStr = string.Empty;
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        colcount = 0;
                        foreach (System.Data.DataRow drformat in exportformat)
                        {
                            colcount++;
                            // Only columns flagged "Y" read from the data row. dr[...] throws when
                            // cfieldName names a column the table lacks, which ends the export
                            // with false.
                            if (drformat["bDataFlag"].ToString().Equals("Y"))
                            {
                                strvalue = dr[drformat["cfieldName"].ToString()].ToString();
                                if (drformat["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    strvalue = getChangeBarcode(strvalue);
                                }
                            }
                            else
                            {
                                strvalue = "";
                            }                            
                             digit = drformat["bisNumber"].ToString();
                             formatStr = drformat["cFormatStr"].ToString();
                            // Normalises each value through getEspecialData before it is written
                            // as text into the cell.
                            strvalue = objFileFormatControl.getEspecialData(strvalue, digit, formatStr, valuediglength);

                            wsheet.Cells[rowindex + rowcount, colcount] = strvalue;
                        }
                        rowcount++;
                    }
                }


                // xlExclusive opens the saved file for exclusive access. The other arguments are
                // left to Excel's defaults through Missing.Value.
                Microsoft.Office.Interop.Excel.XlSaveAsAccessMode savemode = Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive;
                wbook.SaveAs(filename, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value
                     , System.Reflection.Missing.Value, savemode, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                // Quit is reached only after SaveAs succeeds. A failing SaveAs goes to the catch,
                // which quits through QuitExcel instead.
                app.Quit();
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                // app may still be null here if creating the application was what failed;
                // QuitExcel skips a null application.
                QuitExcel(app);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 导出到Excel文件
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public bool ExportExcel(string filename, bool hastitle, System.Data.DataTable dtData)
        {
            // Ignores any layout and exports the table's own columns by position. The header is
            // capped at the first nine column names and each data row writes columns 0 to 8.
            Microsoft.Office.Interop.Excel.Application app = null;
            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks wbooks = app.Workbooks;
                Microsoft.Office.Interop.Excel.Workbook wbook = wbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Sheets wsheets = wbook.Worksheets;
                Microsoft.Office.Interop.Excel.Worksheet wsheet = (Microsoft.Office.Interop.Excel.Worksheet)wsheets[1];

                
                int colcount = 0;
                int rowindex = 1;
                if (hastitle)
                {
                    foreach (System.Data.DataColumn dc in dtData.Columns)
                    {
                        colcount++;
                        wsheet.Cells[rowindex, colcount] = dc.ColumnName;
                        // Stops the header after the ninth column, so extra table columns get no
                        // title.
                        if (colcount == 9)
                            break;
                    }
                    rowindex++;
                }
                else
                {
                    // Without a title, colcount is the table's full column count. Only the border
                    // range uses it; the data loop below still writes exactly nine columns.
                    colcount = dtData.Columns.Count;
                }

                int tempChar = 64 + colcount;
                string colrange = string.Empty;
                string strchar = ((char)tempChar).ToString();
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        colrange = "A1:" + strchar + (dtData.Rows.Count + 1).ToString();
                    else
                        colrange = "A1:" + strchar + dtData.Rows.Count.ToString();
                    Microsoft.Office.Interop.Excel.Range rangeobj = wsheet.get_Range(colrange, System.Reflection.Missing.Value);
                    rangeobj.NumberFormat = "@";
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }

                
                string strvalue = string.Empty;
                int rowcount = 0;
                {
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        colcount = 0;
                        // Always writes nine cells per row. A table with fewer than nine columns
                        // makes dr[colcount] throw, and the method then logs the error and returns
                        // false.
                        for (colcount = 0; colcount < 9; colcount++)
                        {                            
                            strvalue = dr[colcount].ToString();
                            // colcount + 1 converts the 0-based DataRow index into Excel's 1-based
                            // column number.
                            wsheet.Cells[rowindex + rowcount, colcount+1] = strvalue;
                        }
                        rowcount++;
                    }
                }


                Microsoft.Office.Interop.Excel.XlSaveAsAccessMode savemode = Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive;
                wbook.SaveAs(filename, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value
                     , System.Reflection.Missing.Value, savemode, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                app.Quit();
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                QuitExcel(app);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 导出到Excel文件
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public bool ExportDiffExcel(string filename, bool hastitle, System.Data.DataTable dtData)
        {
            // Same as the nine-column ExportExcel overload, but the header cap and the per-row
            // cell count are both fifteen.
            Microsoft.Office.Interop.Excel.Application app = null;
            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks wbooks = app.Workbooks;
                Microsoft.Office.Interop.Excel.Workbook wbook = wbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Sheets wsheets = wbook.Worksheets;
                Microsoft.Office.Interop.Excel.Worksheet wsheet = (Microsoft.Office.Interop.Excel.Worksheet)wsheets[1];

                
                int colcount = 0;
                int rowindex = 1;
                if (hastitle)
                {
                    foreach (System.Data.DataColumn dc in dtData.Columns)
                    {
                        colcount++;
                        wsheet.Cells[rowindex, colcount] = dc.ColumnName;
                        // The header stops at the fifteenth column name, matching the fifteen
                        // cells written for each data row.
                        if (colcount == 15)
                            break;
                    }
                    rowindex++;
                }
                else
                {
                    colcount = dtData.Columns.Count;
                }

                int tempChar = 64 + colcount;
                string colrange = string.Empty;
                string strchar = ((char)tempChar).ToString();
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        colrange = "A1:" + strchar + (dtData.Rows.Count + 1).ToString();
                    else
                        colrange = "A1:" + strchar + dtData.Rows.Count.ToString();
                    Microsoft.Office.Interop.Excel.Range rangeobj = wsheet.get_Range(colrange, System.Reflection.Missing.Value);
                    rangeobj.NumberFormat = "@";
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }

                
                string strvalue = string.Empty;
                int rowcount = 0;
                {
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        colcount = 0;
                        // Writes columns 0 to 14 of every row. A table with fewer than fifteen
                        // columns throws here, and the method returns false.
                        for (colcount = 0; colcount < 15; colcount++)
                        {                            
                            strvalue = dr[colcount].ToString();
                            wsheet.Cells[rowindex + rowcount, colcount+1] = strvalue;
                        }
                        rowcount++;
                    }
                }


                Microsoft.Office.Interop.Excel.XlSaveAsAccessMode savemode = Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive;
                wbook.SaveAs(filename, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value
                     , System.Reflection.Missing.Value, savemode, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                app.Quit();
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                QuitExcel(app);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reshapes a barcode in four steps driven by ClsGlobal settings: keep the leftmost N, drop
        /// the first M, keep the rightmost P, drop the last Q. A setting of zero or less skips its
        /// step. For example, with 10, 2, 6, 1 the code "ABCDEFGHIJKLMN" becomes "ABCDEFGHIJ", then
        /// "CDEFGHIJ", then "EFGHIJ", and finally "EFGHI".
        /// </summary>
        private string getChangeBarcode(string barcode)
        {
            string strValue = barcode;
            //先取左面使用的
            if (ClsGlobal.defaultBarcodeLeftUseNum > 0 && strValue.Length > ClsGlobal.defaultBarcodeLeftUseNum)
            {
                // A barcode no longer than the keep count is left unchanged rather than padded.
                strValue = strValue.Substring(0, ClsGlobal.defaultBarcodeLeftUseNum);
            }
            //再取去除左面的位数
            if (ClsGlobal.defaultBarcodeLeftCutNum > 0)
            {
                // When the cut count equals or exceeds the remaining length, nothing would remain,
                // so the method returns an empty string at once and skips the right-hand steps.
                if (strValue.Length > ClsGlobal.defaultBarcodeLeftCutNum)
                    strValue = strValue.Substring(ClsGlobal.defaultBarcodeLeftCutNum, strValue.Length - ClsGlobal.defaultBarcodeLeftCutNum);
                else
                    return string.Empty;
            }
            //先取右面使用的
            if (ClsGlobal.defaultBarcodeRightUseNum > 0 && strValue.Length > ClsGlobal.defaultBarcodeRightUseNum)
            {
                // Keeps the last RightUseNum characters of what the left-hand steps left behind.
                strValue = strValue.Substring(strValue.Length - ClsGlobal.defaultBarcodeRightUseNum, ClsGlobal.defaultBarcodeRightUseNum);
            }
            //再取去除右面的位数
            if (ClsGlobal.defaultBarcodeRightCutNum > 0)
            {
                // As on the left, dropping all remaining characters or more yields an empty string
                // instead of a Substring exception.
                if (strValue.Length > ClsGlobal.defaultBarcodeRightCutNum)
                    strValue = strValue.Substring(0, strValue.Length - ClsGlobal.defaultBarcodeRightCutNum);
                else
                    return string.Empty;
            }

            // If every setting is zero or less, the barcode comes back exactly as given.
            return strValue;
        }

        /// <summary>
        /// 文本文件导出标准函数1
        /// </summary>
        /// <param name="filename">输出的文本文件名</param>
        /// <param name="hastitle">是否有标题</param>
        /// <param name="speratechar">TAB为"\t",逗号是","换行如果是固定长度可以使用一个空格" " 或者使用“\r"</param>
        /// <param name="dtData">要输出的数据</param>
        /// <returns></returns>
        public bool ExportText(string filename, bool hastitle, char speratechar, System.Data.DataTable dtData, string filetype, Boundary.EAI.EncodingType selectEncodingType)
        {
            // Encoding.Default covers any EncodingType other than the three handled below.
            Encoding objEncoding = Encoding.Default;
            switch (selectEncodingType)
            {
                case Boundary.EAI.EncodingType.Unicode:
                    objEncoding = System.Text.Encoding.Unicode;
                    break;
                case Boundary.EAI.EncodingType.UTF8:
                    objEncoding = System.Text.Encoding.UTF8;
                    break;
                case Boundary.EAI.EncodingType.UTF32:
                    objEncoding = System.Text.Encoding.UTF32;
                    break;
            }
            
            // The writer is opened before the try, with append set to false, so an existing file
            // is overwritten. A failure to open the file is not caught by this method.
            System.IO.StreamWriter outfile = new System.IO.StreamWriter(filename, false, objEncoding);
                       
            try
            {
                //先获取导出格式
                System.Data.DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                System.Data.DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                string valueforLine = string.Empty;
                int countField = 0;

                // Settings for this export are looked up under filetype + "OUT", while the layout
                // rows use filetype alone.
                string defilteOutType = filetype + "OUT";
                //固定字符,常用语固定长度分割
                string fixedchar = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.FIXEDSEPARATER);
                // fixSeparateChar is put between fields only in fixed-width mode, and only when
                // the FIXEDSEPARATER setting is non-empty.
                char fixSeparateChar = objFileFormatControl.getSeparator(fixedchar);
                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBERDIGIT);
                // A non-numeric NUMBERDIGIT value throws here. The finally still closes the partly
                // written file.
                int valuediglength = int.Parse(strdigit);

                if (hastitle)
                {
                    foreach (System.Data.DataRow dr in exportformat)
                    {
                        countField++;

                        // Fixed-width mode is chosen by passing SEPARATERFASTENChar as
                        // speratechar. Titles are then handed to FillString with the column's
                        // nexportLen, instead of being joined by a separator.
                        if (speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar))
                        {
                            if (countField > 1 && fixedchar.Length > 0)
                                valueforLine = valueforLine + fixSeparateChar;
                            valueforLine = valueforLine + ClsBitDataControl.FillString(dr["ctitle"].ToString(), int.Parse(dr["nexportLen"].ToString()));
                        }
                        else
                        {
                            // In delimited mode the titles are joined with speratechar and are
                            // never quoted.
                            if (countField == 1)
                                valueforLine = dr["ctitle"].ToString();
                            else
                                valueforLine = valueforLine + speratechar + dr["ctitle"].ToString();
                        }
                    }

                    outfile.WriteLine(valueforLine);
                }

                // A non-empty QUOTE setting turns on quoting of every delimited field. The
                // fallback below is used only to wrap values that contain the separator.
                string qualquato = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.QUOTE);
                bool isExcept = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBEREXCEPT).Equals("Y");
                string strQuoat = qualquato;
                // With no QUOTE configured, a value that contains the separator is still wrapped,
                // using a double quote.
                if (strQuoat.Length == 0)
                    strQuoat = "\"";

                bool hasSeprateChar = false;

                string strvalue = string.Empty;
                foreach (System.Data.DataRow dr in dtData.Rows)
                {
                    valueforLine = string.Empty;
                    countField = 0;
                    foreach (System.Data.DataRow drformat in exportformat)
                    {
                        countField++;
                        // Reset for each field, so that only the value just wrapped for containing
                        // the separator skips the general quoting step later.
                        hasSeprateChar = false;
                        string digit = drformat["bisNumber"].ToString();
                        string formatStr = drformat["cFormatStr"].ToString();
                        if (drformat["bDataFlag"].ToString().Equals("Y"))
                        {
                            strvalue = dr[drformat["cfieldName"].ToString()].ToString();
                            if (drformat["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                            {
                                strvalue = getChangeBarcode(strvalue);
                            }
                            //真正解决数据处理问题
                            if (!speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar) && strvalue.IndexOf(speratechar) >= 0)
                            {
                                // Embedded double quotes are doubled before wrapping. For example,
                                // with a comma separator, a,b"c becomes "a,b""c".
                                if (strvalue.IndexOf('"') >= 0)
                                {
                                    strvalue = strvalue.Replace("\"", "\"\"");
                                }
                                strvalue = strQuoat + strvalue + strQuoat;
                                hasSeprateChar = true;
                            }
                        }
                        else
                        {
                            strvalue = "";
                        }                        

                        // getEspecialData runs after separator quoting, so it receives the value
                        // already wrapped in quotes when the value contained the separator.
                        strvalue = objFileFormatControl.getEspecialData(strvalue, digit, formatStr, valuediglength);

                        if (speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar))
                        {
                            // The fixed separator goes only before the second and later fields,
                            // never before the first field or after the last one.
                            if (countField > 1 && fixedchar.Length > 0)
                                valueforLine = valueforLine + fixSeparateChar;
                            valueforLine = valueforLine + ClsBitDataControl.FillString(strvalue, int.Parse(drformat["nexportLen"].ToString()));
                        }
                        else
                        {
                            // General quoting skips values already wrapped for the separator. With
                            // NUMBEREXCEPT set to "Y", it also skips columns whose bisNumber is
                            // not "N", leaving numeric columns unquoted.
                            if (!hasSeprateChar && qualquato.Length > 0)
                            {
                                if (!isExcept || digit.Equals("N"))
                                {
                                    strvalue = strQuoat + strvalue + strQuoat;
                                }
                            }
                            // The first field starts the line. A '\r' separator puts each later
                            // field after "\r\n", so a single record spans several lines.
                            if (countField == 1)
                                valueforLine = strvalue;
                            else if (speratechar.Equals('\r'))
                            {
                                valueforLine = valueforLine + "\r\n" + strvalue;
                            }
                            else
                                valueforLine = valueforLine + speratechar + strvalue;
                        }
                    }
                    // WriteLine adds the line terminator, so every data row ends with one even
                    // when the fields were already split by "\r\n".
                    outfile.WriteLine(valueforLine);
                }
            }
            catch (System.Exception ex)
            {
                // The error is logged and false is returned, but the finally still flushes and
                // closes the file. Rows written before the failure remain in it.
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Runs on success and failure alike, so the file is always released by the time
                // the method returns.
                outfile.Flush();
                outfile.Close();
            }

            return true;
        }



        /// <summary>
        /// 按照光标方式输出数据
        /// </summary>
        /// <param name="speratechar"></param>
        /// <param name="dtData"></param>
        /// <param name="filetype"></param>
        /// <returns></returns>
        public bool ExportCursor(char speratechar, System.Data.DataTable dtData, string filetype)
        {
            // Builds each row's fields exactly as ExportText does and sends them through
            // clsKeyBoard.SetCharTokeyboard into whatever has the input focus. Values here are not
            // passed through getChangeBarcode.
            try
            {
                //先获取导出格式
                System.Data.DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                System.Data.DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                string valueforLine = string.Empty;
                string valueForKeyboard = string.Empty;
                int countField = 0;

                string defilteOutType = filetype + "OUT";
                //固定字符,常用语固定长度分割
                string fixedchar = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.FIXEDSEPARATER);
                char fixSeparateChar = objFileFormatControl.getSeparator(fixedchar);
                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBERDIGIT);
                int valuediglength = int.Parse(strdigit);
                string qualquato = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.QUOTE);
                bool isExcept = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBEREXCEPT).Equals("Y");
                string strQuoat = qualquato;
                if (strQuoat.Length == 0)
                    strQuoat = "\"";

                string strvalue = string.Empty;

                string frontFie = string.Empty;
                bool hasSeprateChar = false;

                // frontFie holds the separator as a string, so it can be typed before every field
                // after the first.
                frontFie = frontFie + speratechar;
                valueForKeyboard = string.Empty;
                foreach (System.Data.DataRow dr in dtData.Rows)
                {
                    valueforLine = string.Empty;
                    countField = 0;
                    foreach (System.Data.DataRow drformat in exportformat)
                    {
                        countField++;
                        hasSeprateChar = false;
                        string digit = drformat["bisNumber"].ToString();
                        string formatStr = drformat["cFormatStr"].ToString();
                        if (drformat["bDataFlag"].ToString().Equals("Y"))
                        {
                            strvalue = dr[drformat["cfieldName"].ToString()].ToString();
                            
                            //真正解决数据处理问题
                            if (!speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar)&& strvalue.IndexOf(speratechar)>=0)                                    
                            {
                                if (strvalue.IndexOf('"') >= 0)
                                {
                                    strvalue = strvalue.Replace("\"", "\"\"");
                                }
                                strvalue = strQuoat + strvalue + strQuoat;
                                hasSeprateChar = true;
                            }
                        }
                        else
                        {
                            strvalue = "";
                        }                        

                        strvalue = objFileFormatControl.getEspecialData(strvalue, digit, formatStr, valuediglength);

                        // In fixed-width mode, fields are only collected into valueforLine here.
                        // They are typed as one block once the row is complete.
                        if (speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar))
                        {
                            if (countField > 1 && fixedchar.Length > 0)
                                valueforLine = valueforLine + fixSeparateChar;
                            valueforLine = valueforLine + ClsBitDataControl.FillString(strvalue, int.Parse(drformat["nexportLen"].ToString()));
                        }
                        else
                        {
                            if (!hasSeprateChar && qualquato.Length > 0)
                            {
                                if (!isExcept || digit.Equals("N"))
                                {
                                    strvalue = strQuoat + strvalue + strQuoat;
                                }
                            }
                            // The first field is typed without a leading separator; each later
                            // field is typed as the separator followed by the value.
                            if (countField == 1)
                            {
                                clsKeyBoard.SetCharTokeyboard(strvalue);
                                valueforLine = strvalue;
                            }
                            else
                            {
                                clsKeyBoard.SetCharTokeyboard(frontFie);
                                clsKeyBoard.SetCharTokeyboard(strvalue);
                                valueforLine = valueforLine + speratechar + strvalue;
                            }
                                
                        }
                    }
                    // In fixed-width mode the fields are not typed one by one, so the whole
                    // built line is typed here before the line break.
                    if (speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar) && valueforLine.Length > 0)
                    {
                        clsKeyBoard.SetCharTokeyboard(valueforLine);
                        valueforLine = string.Empty;
                    }
                    // Each row ends with a typed "\r\n". The 50 ms pause gives the receiving
                    // window time to handle the keystrokes before the next row starts.
                    clsKeyBoard.SetCharTokeyboard("\r\n");
                    System.Threading.Thread.Sleep(50);
                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 按照剪贴板方式输出数据
        /// </summary>
        /// <param name="speratechar"></param>
        /// <param name="dtData"></param>
        /// <param name="filetype"></param>
        /// <returns></returns>
        public bool ExportClipBoard(char speratechar, System.Data.DataTable dtData, string filetype)
        {
            // Builds rows like ExportText, including barcode reshaping and quoting, and places the
            // accumulated text on the Windows clipboard instead of in a file.
            try
            {
                //先获取导出格式
                System.Data.DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                System.Data.DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                string valueforLine = string.Empty;
                string valueFor_Clipboard = string.Empty;
                string clipboardSent = string.Empty;
                int countField = 0;

                string defilteOutType = filetype + "OUT";
                //固定字符,常用语固定长度分割
                string fixedchar = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.FIXEDSEPARATER);
                char fixSeparateChar = objFileFormatControl.getSeparator(fixedchar);
                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBERDIGIT);
                int valuediglength = int.Parse(strdigit);
                string qualquato = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.QUOTE);
                bool isExcept = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBEREXCEPT).Equals("Y");
                string strQuoat = qualquato;
                if (strQuoat.Length == 0)
                    strQuoat = "\"";

                string strvalue = string.Empty;
                bool hasSeprateChar = false;
 
                // valueFor_Clipboard holds rows not yet pushed to the clipboard, and clipboardSent
                // holds everything already pushed.
                valueFor_Clipboard = string.Empty;
                foreach (System.Data.DataRow dr in dtData.Rows)
                {
                    valueforLine = string.Empty;
                    countField = 0;
                    foreach (System.Data.DataRow drformat in exportformat)
                    {
                        countField++;
                        hasSeprateChar = false;
                        string digit = drformat["bisNumber"].ToString();
                        string formatStr = drformat["cFormatStr"].ToString();
                        if (drformat["bDataFlag"].ToString().Equals("Y"))
                        {
                            strvalue = dr[drformat["cfieldName"].ToString()].ToString();

                            if (drformat["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                            {
                                strvalue = getChangeBarcode(strvalue);
                            }

                            //真正解决数据处理问题
                            if (!speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar) && strvalue.IndexOf(speratechar) >= 0)
                            {
                                if (strvalue.IndexOf('"') >= 0)
                                {
                                    strvalue = strvalue.Replace("\"", "\"\"");
                                }
                                strvalue = strQuoat + strvalue + strQuoat;
                                hasSeprateChar = true;
                            }
                        }
                        else
                        {
                            strvalue = "";
                        }                        

                        strvalue = objFileFormatControl.getEspecialData(strvalue, digit, formatStr, valuediglength);

                        if (speratechar.Equals(ClsFileFormatControl.SEPARATERFASTENChar))
                        {
                            if (countField > 1 && fixedchar.Length > 0)
                                valueforLine = valueforLine + fixSeparateChar;
                            valueforLine = valueforLine + ClsBitDataControl.FillString(strvalue, int.Parse(drformat["nexportLen"].ToString()));
                        }
                        else
                        {
                            if (!hasSeprateChar && qualquato.Length > 0)
                            {
                                if (!isExcept || digit.Equals("N"))
                                {
                                    strvalue = strQuoat + strvalue + strQuoat;
                                }
                            }
                            if (countField == 1)                                                                
                                valueforLine = strvalue;
                            else if (speratechar.Equals('\r'))
                            {
                                valueforLine = valueforLine + "\r\n" + strvalue;
                            }
                            else
                            {
                                valueforLine = valueforLine + speratechar + strvalue;
                            }

                        }
                    }
                    // Every row, including the last one, ends with "\r\n" before it is added to
                    // the buffer.
                    valueforLine = valueforLine + "\r\n";
                    valueFor_Clipboard = valueFor_Clipboard + valueforLine;                    
                    // Text is pushed to the clipboard each time the buffer passes 4096 characters;
                    // every SetText holds all text collected so far, so earlier rows are kept.
                    if (valueFor_Clipboard.Length > 4096)
                    {
                        clipboardSent = clipboardSent + valueFor_Clipboard;
                        // Clipboard.SetText requires an STA thread; called from any other thread,
                        // it throws, and the catch returns false.
                        System.Windows.Forms.Clipboard.SetText(clipboardSent, System.Windows.Forms.TextDataFormat.Text);
                        valueFor_Clipboard = string.Empty;
                    }
                }
                // Whatever is left after the last full chunk is put on the clipboard at the end,
                // together with the earlier chunks, so an empty table leaves the clipboard untouched.
                if (valueFor_Clipboard.Length > 0)
                {
                    System.Windows.Forms.Clipboard.SetText(clipboardSent + valueFor_Clipboard, System.Windows.Forms.TextDataFormat.Text);
                    valueFor_Clipboard = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }
    
            return true;            
        }

        /// <summary>
        /// 输出到项目专用的XML文件
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        /// <param name="filetype"></param>
        /// <returns></returns>
        public bool ExportXML(string filename, System.Data.DataTable dtData, string filetype)
        {
            // The XML is built in memory and saved only after every row has been added. A failure
            // part-way therefore writes no file.
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            System.Xml.XmlNode node;

            try
            {
                // The declaration node goes first, making it child 0 of the document. The ROOT
                // element appended next is child 1.
                node = xmlDoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
                xmlDoc.AppendChild(node);            
                System.Xml.XmlElement root = xmlDoc.CreateElement("", "ROOT", "");
                xmlDoc.AppendChild(root);

                
                string defilteOutType = filetype + "OUT";
                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBERDIGIT);
                // Like the other exports, the digit length is read from the filetype + "OUT"
                // settings. A non-numeric value throws and the method returns false.
                int valuediglength = int.Parse(strdigit);

                DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                int countField = 0;

                string value = string.Empty;

                System.Xml.XmlElement xle;
                System.Xml.XmlText xlt;
                {
                    string digit = string.Empty;
                    string formatStr = string.Empty;
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        System.Xml.XmlElement xleEach;
                        xleEach= xmlDoc.CreateElement("scaninfo");
                        // ChildNodes.Item(1) is the ROOT element appended above, so every row's
                        // scaninfo element is added directly under ROOT.
                        xmlDoc.ChildNodes.Item(1).AppendChild(xleEach);
                        foreach (System.Data.DataRow drformat in exportformat)
                        {
                            countField++;

                            countField++;
                            if (drformat["bDataFlag"].ToString().Equals("Y"))
                            {
                                // Value selection and barcode reshaping match the other
                                // layout-driven exports; unflagged columns give empty text.
                                value = dr[drformat["cfieldName"].ToString()].ToString();
                                if (drformat["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                                {
                                    value = getChangeBarcode(value);
                                }
                            }
                            else
                            {
                                value = "";
                            }                            
                            
                            digit = drformat["bisNumber"].ToString();
                            formatStr = drformat["cFormatStr"].ToString();
                            value = objFileFormatControl.getEspecialData(value, digit, formatStr, valuediglength);
                            // Each layout column becomes a child element named after its
                            // cfieldName. A name that is not a valid XML name makes CreateElement
                            // throw, and the export returns false.
                            xle = xmlDoc.CreateElement(drformat["cfieldName"].ToString());
                            xlt = xmlDoc.CreateTextNode(value);
                            xle.AppendChild(xlt);
                            xleEach.AppendChild(xle);
                        }
                    }
                }
                
                
                // Save overwrites any existing file at filename with the whole document.
                xmlDoc.Save(filename);
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 输出数据到分装表
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="hastitle"></param>
        /// <param name="dtData"></param>
        /// <returns></returns>
        public bool ExportFZExcel(string filename, bool hastitle, System.Data.DataTable dtData)
        {
            // Splits each row's barcode column into up to three segments of configured lengths and
            // writes them to columns 1 to 3, with the Amount column in column 4. No layout is
            // used.
            Microsoft.Office.Interop.Excel.Application app = null;
            try
            {
                app = new Microsoft.Office.Interop.Excel.ApplicationClass();
                Microsoft.Office.Interop.Excel.Workbooks wbooks = app.Workbooks;
                Microsoft.Office.Interop.Excel.Workbook wbook = wbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Sheets wsheets = wbook.Worksheets;
                Microsoft.Office.Interop.Excel.Worksheet wsheet = (Microsoft.Office.Interop.Excel.Worksheet)wsheets[1];


                int colcount = 0;
                int rowindex = 1;
                if (hastitle)
                {
                    // The header comes from the comma-separated ClsGlobal.defaultFZTitle, one cell
                    // per part in order.
                    string title = ClsGlobal.defaultFZTitle;
                    string[] titleArray = title.Split(',');
                    for (int i = 0; i < titleArray.Length; i++)
                    {
                        colcount++;
                        wsheet.Cells[rowindex, colcount] = titleArray[i];
                    }
                    // One extra header cell is added after the title parts for the Amount column.
                    // The border range is based on the resulting count.
                    colcount++;
                    wsheet.Cells[rowindex, colcount] = "数量";
                    rowindex++;
                }
                else
                {
                    // Without a title, the range always spans four columns (A to D), matching the
                    // three segment columns plus Amount.
                    colcount = 4;
                }

                // With three title parts plus the extra header, colcount is 4, giving 'D'. With 5
                // rows, that yields "A1:D6".
                int tempChar = 64 + colcount;
                string colrange = string.Empty;
                string strchar = ((char)tempChar).ToString();
                if (dtData.Rows.Count > 0)
                {
                    if (hastitle)
                        colrange = "A1:" + strchar + (dtData.Rows.Count + 1).ToString();
                    else
                        colrange = "A1:" + strchar + dtData.Rows.Count.ToString();
                    Microsoft.Office.Interop.Excel.Range rangeobj = wsheet.get_Range(colrange, System.Reflection.Missing.Value);
                    rangeobj.NumberFormat = "@";
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeLeft].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeTop].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideVertical].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                    rangeobj.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlInsideHorizontal].LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                }
                string strvalue = string.Empty;
                int rowcount = 0;
                int startIndex = 0;
                int sencondIndex = 0;
                int thirdIndex = 0;

                // Segment lengths come from ClsGlobal. A length of zero or less skips that
                // segment, and the next segment starts where the skipped one would have.
                startIndex = ClsGlobal.defaultFZBarcodeFirstLen;
                sencondIndex = ClsGlobal.defaultFZBarcodeSecondLen;
                thirdIndex = ClsGlobal.defaultFZBarcodeThirdLen;
                {
                    foreach (System.Data.DataRow dr in dtData.Rows)
                    {
                        colcount = 0;
                        // The table must contain columns named "barcode" and "Amount". A missing
                        // one throws, and the export returns false.
                        string barcode = dr["barcode"].ToString();
                        int barcodeLen = barcode.Length;
                        if (startIndex > 0)
                        {                            
                            // Math.Min keeps Substring inside the barcode. For example,
                            // "1234567890" with lengths 3, 4 and 5 gives "123", then "4567", then
                            // "890", the last one cut short at the end.
                            strvalue = barcode.Substring(colcount, Math.Min(startIndex, barcodeLen - colcount));
                            wsheet.Cells[rowindex + rowcount,1] = strvalue;
                            colcount+=startIndex;
                        }
                        // colcount here is the character offset into the barcode. Once it reaches
                        // the barcode length, the remaining segment cells are left empty.
                        if (sencondIndex > 0 && colcount < barcodeLen)
                        {
                            strvalue = barcode.Substring(colcount, Math.Min(sencondIndex, barcodeLen - colcount));
                            wsheet.Cells[rowindex + rowcount, 2] = strvalue;
                            colcount += sencondIndex;
                        }
                        if (thirdIndex > 0 && colcount < barcodeLen)
                        {
                            strvalue = barcode.Substring(colcount, Math.Min(thirdIndex, barcodeLen-colcount));
                            wsheet.Cells[rowindex + rowcount, 3] = strvalue;
                            colcount += thirdIndex;
                        }
                        // Amount always goes in column 4, whatever segment lengths are configured.
                        strvalue = dr["Amount"].ToString();
                        wsheet.Cells[rowindex + rowcount, 4] = strvalue;
                        rowcount++;
                    }
                }


                Microsoft.Office.Interop.Excel.XlSaveAsAccessMode savemode = Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive;
                wbook.SaveAs(filename, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value
                     , System.Reflection.Missing.Value, savemode, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                app.Quit();
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                QuitExcel(app);
                return false;
            }

            return true;
        }


        /// <summary>
        /// 输出到DBF文件
        /// </summary>
        /// <param name="filename">文件名称</param>
        /// <param name="dtData">数据的来源</param>
        /// <param name="filetype">文件的类型</param>
        /// <returns></returns>
        public bool ExportDBF(string filename, System.Data.DataTable dtData, string filetype)
        {
            // Any file already at filename is removed through dbfParser.del_file before the new
            // table is created. This step is outside the try, so its failures are not caught here.
            clsDBFParser dbfParser = new clsDBFParser();
            if (System.IO.File.Exists(filename))
            {
                dbfParser.del_file(filename);
            }
            try
            {
                //先获取导出格式
                System.Data.DataTable dtformat = objFileFormatControl.getFileFormat(filetype);
                //插入格式时按照index,包括空白列
                System.Data.DataRow[] exportformat = dtformat.Select("bexportFlag='Y'", "nexportIndex,nseqno");

                string valueforLine = string.Empty;
                int countField = 0;

                string defilteOutType = filetype + "OUT";
                //固定字符,常用语固定长度分割
                string fixedchar = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.FIXEDSEPARATER);
                char fixSeparateChar = objFileFormatControl.getSeparator(fixedchar);
                //获取数字格式化方式
                string strdigit = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBERDIGIT);
                int valuediglength = int.Parse(strdigit);

                // Defines one field per layout row, in export order. Each field takes its name
                // from ctitle, type 'C', and its width from nexportLen, stored in dbfParser.dbf at
                // the same index.
                foreach (System.Data.DataRow drformat in exportformat)
                {
                    dbfParser.dbf[countField].name = drformat["ctitle"].ToString();
                    dbfParser.dbf[countField].type = (byte)'C';
                    dbfParser.dbf[countField].width = (byte)int.Parse(drformat["nexportLen"].ToString());
                    countField++;
                }
                // The file is created with exactly countField fields and then opened, so the
                // record loop below can fill and append rows.
                dbfParser.creatdbf(filename, countField, ref dbfParser.dbf);
                dbfParser.opendbf(filename);


                string qualquato = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.QUOTE);
                bool isExcept = objFileFormatControl.getFileFormatValue(defilteOutType, ClsFileFormatControl.NUMBEREXCEPT).Equals("Y");
                string strQuoat = qualquato;
                if (strQuoat.Length == 0)
                    strQuoat = "\"";

                string strvalue = string.Empty;

                foreach (System.Data.DataRow dr in dtData.Rows)
                {
                    valueforLine = string.Empty;
                    countField = 0;
                    // The values are cleared before every record, so nothing from the previous row
                    // is carried into the new one.
                    dbfParser.clear_dbfvalues();
                    foreach (System.Data.DataRow drformat in exportformat)
                    {
                        string digit = drformat["bisNumber"].ToString();
                        string formatStr = drformat["cFormatStr"].ToString();
                        if (drformat["bDataFlag"].ToString().Equals("Y"))
                        {
                            strvalue = dr[drformat["cfieldName"].ToString()].ToString();
                            if (drformat["cfieldName"].ToString().ToLower().IndexOf("barcode") >= 0)
                            {
                                strvalue = getChangeBarcode(strvalue);
                            }
                        }
                        else
                        {
                            strvalue = "";
                        }
                        
                        strvalue = objFileFormatControl.getEspecialData(strvalue, digit, formatStr, valuediglength);
                        // Values go into dbf slots by the same countField index used when the
                        // fields were defined, which keeps each value under its own field.
                        dbfParser.dbf[countField].value = strvalue;
                        countField++;
                    }
                    // Each data row becomes one appended record after all its field values are
                    // set.
                    dbfParser.add_record();
                }


            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // close runs on success and failure alike. This includes the case where creating
                // or opening the file failed part-way.
                dbfParser.close();
            }

            return true;

        }
        #endregion 文件数据格式化处理
    }

}
