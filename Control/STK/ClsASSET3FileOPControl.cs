/*
 * Moves rows of goods data between DataTables, Excel workbooks and the Goods table. ExportExcel
 * drives Excel through COM interop: it adds a one-sheet workbook, optionally writes a caption row,
 * formats the block as bordered text, writes thirteen fields per row, then saves and quits.
 * ImportExcel reads the only sheet, or one the user picks, through OLE DB and turns each row into
 * an INSERT on ClsGlobal.objTempDataConnect. The import reads columns by position in the same
 * thirteen-column order the export writes them, so a file exported with a title row matches an
 * import with hastitle true.
 */
namespace Control.STK
{
    using Boundary.EAI;
    using DBAccess.BRATANIA;
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using DataTable = System.Data.DataTable;
    using Application = System.Windows.Forms.Application;

    public class ClsASSET3FileOPControl : ClsDataControl
    {
        public static string FILEDATAXLS = "data.xls";

        /// <summary>
        /// Returns true after saving; on any exception the error is logged and false is returned.
        /// num holds the worksheet row where data starts (1 without a title, 2 with one), and num2
        /// holds the 1-based column being written.
        /// </summary>
        public bool ExportExcel(string filename, bool hastitle, DataTable dtData)
        {
            int num;
            ApplicationClass class2 = null;
            string str = string.Empty;
            try
            {
                int num2;
                class2 = new ApplicationClass();                           
                Workbooks workbooks = class2.Workbooks;
                _Workbook workbook = workbooks.Add(XlWBATemplate.xlWBATWorksheet);
                Sheets sheets = workbook.Worksheets;
                _Worksheet worksheet = (_Worksheet)sheets[1];              
                num2 = 0;
                num = 0;
                num++;
                if (hastitle)
                {
                    num2++;
                    worksheet.Cells[num, num2] = "资产编号";
                    num2++;
                    worksheet.Cells[num, num2] = "部门";
                    num2++;
                    worksheet.Cells[num, num2] = "存放地点";
                    num2++;
                    worksheet.Cells[num, num2] = "名称";
                    num2++;
                    worksheet.Cells[num, num2] = "使用人";
                    num2++;
                    worksheet.Cells[num, num2] = "生产厂家";
                    num2++;
                    worksheet.Cells[num, num2] = "颜色";
                    num2++;
                    worksheet.Cells[num, num2] = "规格";
                    num2++;
                    worksheet.Cells[num, num2] = "单位";
                    num2++;
                    worksheet.Cells[num, num2] = "数量";
                    num2++;
                    worksheet.Cells[num, num2] = "账面价值";
                    num2++;
                    worksheet.Cells[num, num2] = "领用日期";
                    num2++;
                    worksheet.Cells[num, num2] = "备注";
                    num++;
                }
                else
                {
                    num2 = dtData.Columns.Count;
                }
                // 0x40 is the character just before 'A', so adding the column count gives the
                // letter of the last column: 13 captions give 'M'. Without a title the letter
                // comes from the table's own column count instead. Only one character is built, so
                // the letter covers A to Z.
                int num4 = 0x40 + num2;
                string str2 = ((char)num4).ToString();
                // An empty table skips the formatting and the row loop, so the saved file holds
                // only the caption row, if there is one.
                if (dtData.Rows.Count > 0)
                {
                    Range range2;
                    if (hastitle)
                    {
                        // With a title the block spans one extra row, so 5 data rows give A1:M6.
                        range2 = worksheet.get_Range("A1", str2 + (dtData.Rows.Count + 1));
                    }
                    else
                    {
                        range2 = worksheet.get_Range("A1", str2 + dtData.Rows.Count);
                    }
                    // "@" makes Excel keep the cells as text, so codes with leading zeros are not
                    // turned into numbers.
                    range2.NumberFormat = "@";
                    range2.ColumnWidth = 15;
                    range2.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
                    range2.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    range2.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    range2.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
                    range2.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlContinuous;
                    range2.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlContinuous;
                }
                string fmt = string.Empty; 
                int num5 = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    // The column order is fixed and does not follow the DataTable's columns. Each
                    // name below must exist in the table, or the indexer throws and the export
                    // fails. num5 counts written rows, so each data row lands on num + num5.
                    num2 = 0;
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["Barcode"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["stock"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["batch"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["goodsname"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["OPer"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["vender"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["ExpireDate"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["spec"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["units"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["Amount"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["Price"].ToString();
                    num2++;
                    // The leading apostrophe marks the value as text for Excel, so the date stays
                    // as written.
                    worksheet.Cells[num + num5, num2] = "'" + row["ProductDate"].ToString();
                    num2++;
                    worksheet.Cells[num + num5, num2] = row["remark"].ToString();
                    num5++;
                }

                // xlExclusive saves in exclusive access mode; the Type.Missing arguments keep
                // Excel's defaults.
                workbook._SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // After an exception the catch also quits Excel, without prompting to save.
                class2.Quit();
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                ClsFileOPControl.QuitExcel(class2);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the file cannot be opened or read, when an insert throws, or when the
        /// user cancels the sheet choice. Rows inserted before a failure stay in the table.
        /// </summary>
        public bool ImportExcel(string filetype, string filename, bool hastitle)
        {
            OleDbConnection connection = new OleDbConnection();
            int num = 0;
            // num2 starts at the sheet row of the first data line (2 when the first row holds
            // captions) and counts rows read. It is used only to yield to the message loop every
            // 100 rows.
            int num2 = 1;
            if (hastitle)
            {
                num2 = 2;
            }
            try
            {
                // Any name containing ".xlsx", in any letter case, uses the ACE 12.0 provider;
                // every other name uses Jet 4.0 for Excel 8.0 workbooks. HDR tells the provider
                // whether the first row holds column names rather than data, and IMEX=1 reads
                // mixed-type columns as text.
                if (filename.ToLower().IndexOf(".xlsx") >= 0)
                {
                    if (hastitle)
                    {
                        connection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1'";
                    }
                    else
                    {
                        connection.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=No;IMEX=1'";
                    }
                }
                else if (hastitle)
                {
                    connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                }
                else
                {
                    connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=No;IMEX=1'";
                }
                connection.Open();
                // Column 2 of a Tables schema row is TABLE_NAME, which for Excel is a sheet name
                // such as "Sheet1$". With exactly one entry that name is used directly; otherwise
                // the user chooses from the list, even when the list is empty.
                DataTable oleDbSchemaTable = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                string tableName = "";
                if (oleDbSchemaTable.Rows.Count == 1)
                {
                    tableName = oleDbSchemaTable.Rows[0][2].ToString().Trim();
                }
                else
                {
                    FrmShowSelect select = new FrmShowSelect();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("工作薄");
                    foreach (DataRow row in oleDbSchemaTable.Rows)
                    {
                        DataRow row2 = dt.NewRow();
                        row2[0] = row[2];
                        dt.Rows.Add(row2);
                    }
                    select.setData(dt, 0);
                    select.ShowDialog();
                    if (select.DialogResult == DialogResult.OK)
                    {
                        tableName = select.selectvalue;
                    }
                    else
                    {
                        // Cancelling the dialog returns false, and finally still closes the
                        // connection.
                        return false;
                    }
                }
                OleDbCommand command = connection.CreateCommand();
                command.CommandText = "SELECT * FROM [" + tableName + "]";
                OleDbDataReader reader = command.ExecuteReader();
                string cmdText = string.Empty;
                string str3 = string.Empty;
                while (reader.Read())
                {
                    // Application.DoEvents lets the form repaint during a long import; with a
                    // title row, the first call comes on the 99th data row.
                    if ((num2 % 100) == 0)
                    {
                        Application.DoEvents();
                    }
                    // The 17 values follow the column list. cID and cgoodsID are empty strings.
                    // Sheet columns 0, 3, 7, 8, 5, 1, 4, 2, 6 and 11 go to cbarcode through
                    // cProductDate. finprice and foutprice_2 are 0. Column 10 (Price in the
                    // export) goes to foutprice_1, column 9 (Amount) to famount, and column 12 to
                    // cremark.
                    cmdText = "Insert into Goods (cID,cgoodsID, cbarcode,cgoodsname, cspec, cunits,cvender, cstock,corigin,cBatch,cExpireDate,cProductDate, finprice, foutprice_1, foutprice_2, famount, cremark) ";
                    cmdText = cmdText + "values ('','' ";
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[0].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[3].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[7].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[8].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[5].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[1].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[4].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[2].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[6].ToString());
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[11].ToString());
                    cmdText = cmdText + ",0";
                    // A price or amount that does not parse as double is stored as 0 rather than
                    // failing the row.
                    double num3 = 0.0;
                    str3 = reader[10].ToString();
                    try
                    {
                        num3 = double.Parse(str3);
                    }
                    catch
                    {
                        num3 = 0.0;
                    }
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(num3);
                    cmdText = cmdText + ",0";
                    num3 = 0.0;
                    str3 = reader[9].ToString();
                    try
                    {
                        num3 = double.Parse(str3);
                    }
                    catch
                    {
                        num3 = 0.0;
                    }
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(num3);
                    cmdText = cmdText + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(reader[12].ToString());
                    cmdText = cmdText + ")";
                    ClsGlobal.objTempDataConnect.DataExecute(cmdText);
                    num2++;
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                return false;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            if (num > 0)
            {
                return false;
            }
            return true;
        }
    }
}
