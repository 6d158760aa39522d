/*
 * Exports unsent scan records from the ScanInfo table into one output file per origin type: six
 * dBase tables written through the Jet OLE DB provider and one comma-separated text file.
 * ExpoftBBF drives the run. For each origin type it calls GetQueryData to read grouped unsent
 * rows, passes them to the export method for that type, and calls UpdateQueryData only when the
 * export succeeded, so that only rows up to the highest ID read are flagged as sent. The query and
 * update methods use the connection in ClsGlobal.objTempDataConnect. The export methods write into
 * the folder in ClsGlobal.ssFileSaveDir and replace any file of the same name left by an earlier
 * run.
 */
using DBAccess.BRATANIA;
using System;

using Boundary.EAI;
using Control.STK;

using System.Data;
using System.IO;
using System.Data.OleDb;

namespace Control.DORREVIK
{
    /// <summary>
    /// Declares no fields of its own. All state comes from ClsGlobal and from the DataTable passed
    /// between the methods, so a run can be repeated without resetting anything.
    /// </summary>
    public class ClsHXFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// Runs the eight origin types in the fixed order 1 to 8, and each has its own output file.
        /// Types 2 and 8 both read unsent rows with nOrginType 2: type 2 takes rows with a bill
        /// number and type 8 takes rows whose cBill is a single space.
        /// </summary>
        public bool ExpoftBBF()
        {
            // Starts true, so a run in which no origin type has unsent rows reports success.
            bool blnResult = true;
            // k serves three purposes: it is the orginType passed to GetQueryData, the case that
            // picks the output file, and the orginType passed to UpdateQueryData. All three must
            // stay in step.
            for (int k = 1; k <= 8; k++)
            {
                // statisticType 2 selects the grouped query, and "N" limits it to rows not yet
                // flagged as sent.
                DataTable dt = this.GetQueryData(2, k, "N");
                // A null or empty result skips this type entirely. No file is written or replaced,
                // no rows are flagged, and blnResult is left unchanged.
                if (dt != null && dt.Rows.Count != 0)
                {
                    // Every value of k from 1 to 8 has a case below, so this default is always
                    // overwritten.
                    bool blnExported = false;
                    switch (k)
                    {
                        case 1:

                            // zpf.dbf also carries the batch and the price of each grouped row.
                            blnExported = this.ExportDBFZpF("zpf.dbf", dt);
                            break;
                        case 2:

                            // pddata.dbf puts the bill number first, as PdNo.
                            blnExported = this.ExportDBFPDDATA("pddata.dbf", dt);
                            break;
                        case 3:

                            // Origin types 3, 4 and 7 share ExportDBFpf. The file name alone
                            // decides which column layout it creates.
                            blnExported = this.ExportDBFpf("pfsalef.dbf", dt);
                            break;
                        case 4:

                            blnExported = this.ExportDBFpf("pfreturn.dbf", dt);
                            break;
                        case 5:

                            // askf.dbf holds only machine, self ID, barcode and summed amount.
                            blnExported = this.ExportDBFASKF("askf.dbf", dt);
                            break;
                        case 6:

                            // acceptf.DBF is the only layout that writes the bill as OrderNo
                            // together with a product date.
                            blnExported = this.ExportDBFAcceptF("acceptf.DBF", dt);
                            break;
                        case 7:

                            blnExported = this.ExportDBFpf("returnf.dbf", dt);
                            break;
                        case 8:

                            // Type 8 rows all have a blank cBill, so the text file holds only self
                            // ID and amount.
                            blnExported = this.ExportTXTPD("pandian.txt", dt);
                            break;
                    }
                    // Rows are marked sent only when their export succeeded, and only up to the
                    // last row read, so a failed group is picked up again on the next run.
                    if (blnExported)
                    {
                        // In the grouped result, FID is max(ID) of each group, so this gives the
                        // highest ScanInfo ID read. For example, groups with FIDs 12, 40 and 31
                        // give 40, and UpdateQueryData then flags rows with ID <= 40 for this
                        // type.
                        this.UpdateQueryData(k, Convert.ToInt32(dt.Compute("max(FID)", "")));
                    }
                    else
                    {
                        blnResult = false;
                    }
                }
            }
            // Returns false if any export failed; details are written to the error log by the
            // export methods.
            return blnResult;
        }


        /// <summary>
        /// 档取查询出的掃描纪录
        /// </summary>
        /// <param name="statisticType">统计类型</param>
        /// <param name="orginType">统计类别</param>
        /// <param name="struseflag">传送否</param>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag)
        {
            // The always-true "1=1" lets every later condition be appended with a leading " and".
            string ssSqlInfo = @"select * from ScanInfo  where 1=1 ";



            // Maps orginType to a filter. Values 0, 1 and 3 to 7 match nOrginType directly. A
            // value of 8 selects nOrginType 2 with a single-space bill. A value of 2, or any
            // negative value, falls to the last branch and selects nOrginType 2 with any other
            // bill.
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                ssSqlInfo = ssSqlInfo + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                ssSqlInfo += " and nOrginType = 2";

                ssSqlInfo += " and cBill = ' '";
            }
            else
            {
                ssSqlInfo += " and nOrginType = 2";
                ssSqlInfo += " and cBill not in (' ') ";
            }



            // Passing "*" drops the sent-flag filter so that rows in every state are returned. Any
            // other value is trimmed and compared with bUseFlag.
            if (!struseflag.Equals("*"))
            {
                ssSqlInfo = ssSqlInfo + " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // statisticType 1 returns every scan row on its own, with columns renamed to the names
            // the export methods read. Any other value returns grouped rows.
            if (statisticType == 1)
            {
                ssSqlInfo = @" select ID as  FID," +
                            "nOrginType as OrginType," +
                            "nType as Type," +
                            "nSubType as  SubType," +
                            "cSelfID as SelfID," +
                            "cBarcode as Barcode," +
                            "cbatch as batch," +
                            "cScanner as Scanner," +
                            "nAmount as Amount," +
                            "nPrice as Price," +
                            "dtReceive as Receive," +
                            "cOPTime as OPTime," +
                            "nChannel as Channel," +
                            "nPort as Port, " +
                            "cBill as  Bill," +
                            "cProductDate as ProductDate," +
                            "cExpireDate as ExpireDate," +
                            "cMachineNo as MachineNo," +
                            "cComrade as Comrade," +
                            "cOperator as Operator,"
                + "cStock as Stock,"
                + "cRemark1 as Remark1,"
                + "cRemark2 as Remark2,"
                + "cRemark3 as Remark3,"
                + "cQbarcode as Qbarcode,"
                + "cgoodsname as goodsname,"
                + "cspec as spec ,"
                + "cunits as units,"
                + "nSumAmount as SumAmount " +
                " from ( " + ssSqlInfo + ") a  ";
                // The ORDER BY is appended after the subquery is wrapped, so it applies to the
                // outer select. It sorts by the inner alias's ID column.
                ssSqlInfo += "  order by ID ";
            }
            else
            {
                // Rows are grouped by type, origin, self ID, barcode, channel, port, batch,
                // scanner, machine and price, and their amounts are summed. For example, two scans
                // of one barcode on one machine at price 3.456, with amounts 2 and 5, become one
                // row with Amount 7, Price 3.46 and FID equal to the larger ID. The other text
                // columns take their maximum within the group.
                ssSqlInfo = @" select max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,sum(nAmount) as Amount,round(nPrice,2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime,nChannel as Channel,nPort as Port, max(cBill) as  Bill,max(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,cMachineNo as MachineNo,max(cComrade) as Comrade,max(cOperator) as Operator,max(cStock) as Stock,max(cRemark1) as Remark1,max(cRemark2) as Remark2,max(cRemark3) as Remark3,max(cQbarcode) as Qbarcode,max(cgoodsname) as goodsname,max(cspec) as spec ,max(cunits) as units,max(nSumAmount) as SumAmount   from ( " + ssSqlInfo + ") a group by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch,cScanner,cMachineNo,nPrice ";
                // The ORDER BY follows the grouping keys, so rows for the same type and item come
                // out together in the file.
                ssSqlInfo += "  order by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch ";
            }
            // Returns whatever DataQuery produces. ExpoftBBF checks for null and for an empty
            // table before using it.
            return ClsGlobal.objTempDataConnect.DataQuery(ssSqlInfo);
        }

        /// <summary>
        /// Returns true whenever DataExecute returns without throwing. Success or failure of the
        /// run is decided only by the export methods.
        /// </summary>
        public bool UpdateQueryData(int orginType, int maxId)
        {
            // Only rows still flagged 'N' up to maxId, the last row read, are changed, so running
            // this twice flags nothing new the second time.
            string ssSqlInfo = @"update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' and ID <= " + ClsCommon.GetSqlString(maxId);
            // Same origin-type mapping as GetQueryData, including the cBill condition.
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                ssSqlInfo = ssSqlInfo + " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                ssSqlInfo += " and nOrginType = 2";
                ssSqlInfo += " and cBill = ' '";
            }
            else
            {
                ssSqlInfo += " and nOrginType = 2";
                ssSqlInfo += " and cBill not in (' ') ";
            }
            // The flag change is committed on its own, after the file for this type has already
            // been written.
            ClsGlobal.objTempDataConnect.DataExecute(ssSqlInfo);
            return true;
        }

        /// <summary>
        /// Writes askf.dbf with four columns: OrgCode from MachineNo, PluCode from SelfID, BarCode
        /// from Barcode, and Counts from the summed Amount.
        /// </summary>
        public bool ExportDBFASKF(string filename, DataTable dtData)
        {

            OleDbConnection objExcelConn = new OleDbConnection();
            OleDbCommand myCommand;
            int count;

            string ssValue;
            int insertErrorCount = 0;
            int insertSucessCount = 0;
            string ssSQL;
            string ssValueHead;
            string ssValueData;

            try
            {
                // The old file is removed first so that the Create table below starts from a fresh
                // file, rather than adding rows to the previous run's output.
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                // With the dBase extended property, Data Source is the folder itself. Each table
                // is a file in that folder named by the table name, so the CREATE TABLE that uses
                // filename produces the file.
                objExcelConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + @";Extended Properties=dBase 5.0;Persist Security Info=False;";
                objExcelConn.Open();


                ssSQL = string.Empty;
                ssValueHead = string.Empty;
                ssValueData = string.Empty;

                // Every column is declared VarChar. Numeric values such as Amount are therefore
                // written as their text form.
                ssSQL = ssSQL + "Create table " + filename;
                ssSQL = ssSQL + "(OrgCode VarChar(6),";
                ssSQL = ssSQL + "PluCode VarChar(20) ,";
                ssSQL = ssSQL + "BarCode VarChar(20) ,";
                ssSQL = ssSQL + "Counts VarChar(19) )";
                myCommand = new OleDbCommand(ssSQL, objExcelConn);
                count = myCommand.ExecuteNonQuery();


                ssValueHead = "Insert into " + filename + " (OrgCode, PluCode, BarCode,Counts) ";
                // One INSERT is sent per grouped row, each built from values passed through
                // ClsCommon.GetSqlString.
                foreach (DataRow drDetail in dtData.Rows)
                {
                    ssValue = drDetail["MachineNo"].ToString();
                    ssValueData = ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["SelfID"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Barcode"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Amount"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssSQL = ssValueHead + "values ( " + ssValueData + ")";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    count = myCommand.ExecuteNonQuery();
                    // A row reporting no affected records only raises the error count. The method
                    // still returns true if nothing throws.
                    if (count <= 0)
                    {
                        insertErrorCount++;
                    }
                    else
                    {
                        insertSucessCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from opening the connection or creating the table,
                // is logged and reported as false. The file may remain on disk with the rows
                // inserted so far. Because the caller then leaves those rows unflagged, the next
                // run deletes the file and writes them again.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Closes the connection only if it opened, so a failure inside Open does not lead
                // to a second error here.
                if (objExcelConn.State == ConnectionState.Open)
                {
                    objExcelConn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Writes zpf.dbf with six columns: OrgCode from MachineNo, ShopCode from batch, PluCode
        /// from SelfID, BarCode, Counts from Amount, and PsPrice from the price rounded to two
        /// places.
        /// </summary>
        public bool ExportDBFZpF(string filename, DataTable dtData)
        {

            OleDbConnection objExcelConn = new OleDbConnection();
            OleDbCommand myCommand;
            int count;

            string ssValue;
            int insertErrorCount = 0;
            int insertSucessCount = 0;
            string ssSQL;
            string ssValueHead;
            string ssValueData;

            try
            {
                // Deletes the previous output first, for the same reason as in the other exports.
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objExcelConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + @";Extended Properties=dBase 5.0;Persist Security Info=False;";
                objExcelConn.Open();


                ssSQL = string.Empty;
                ssValueHead = string.Empty;
                ssValueData = string.Empty;

                // The column order here must match both the insert header and the order in which
                // values are appended in the loop.
                ssSQL = ssSQL + "Create table " + filename;
                ssSQL = ssSQL + "(OrgCode VarChar(6),";
                ssSQL = ssSQL + "ShopCode VarChar(6),";
                ssSQL = ssSQL + "PluCode VarChar(20),";
                ssSQL = ssSQL + "BarCode VarChar(20),";
                ssSQL = ssSQL + "Counts VarChar(19),";
                ssSQL = ssSQL + "PsPrice VarChar(19))";
                myCommand = new OleDbCommand(ssSQL, objExcelConn);
                count = myCommand.ExecuteNonQuery();


                ssValueHead = "Insert into " + filename + " (OrgCode,ShopCode,PluCode, BarCode,Counts,PsPrice) ";
                foreach (DataRow drDetail in dtData.Rows)
                {
                    ssValue = drDetail["MachineNo"].ToString();
                    ssValueData = ClsCommon.GetSqlString(ssValue);

                    // The batch value, which is a grouping key, is written as ShopCode.
                    ssValue = drDetail["batch"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["SelfID"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Barcode"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Amount"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Price"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssSQL = ssValueHead + "values ( " + ssValueData + ")";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    // Failed row counts are tallied as in the other exports and do not affect the
                    // return value.
                    count = myCommand.ExecuteNonQuery();
                    if (count <= 0)
                    {
                        insertErrorCount++;
                    }
                    else
                    {
                        insertSucessCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception and returns false so that ExpoftBBF leaves this type's rows
                // unflagged.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objExcelConn.State == ConnectionState.Open)
                {
                    objExcelConn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Writes one of three files with the same source fields. The second column comes from
        /// Batch and the last from Price. Only returnf.dbf names them VCode and JPrice; any other
        /// name, here pfsalef.dbf and pfreturn.dbf, gets CCode and PfPrice.
        /// </summary>
        public bool ExportDBFpf(string filename, DataTable dtData)
        {

            OleDbConnection objExcelConn = new OleDbConnection();
            OleDbCommand myCommand;
            int count;

            string ssValue;
            int insertErrorCount = 0;
            int insertSucessCount = 0;
            string ssSQL;
            string ssValueHead;
            string ssValueData;

            try
            {
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objExcelConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + @";Extended Properties=dBase 5.0;Persist Security Info=False;";
                objExcelConn.Open();


                ssSQL = string.Empty;
                ssValueHead = string.Empty;
                ssValueData = string.Empty;

                // The comparison is case-sensitive, so only the exact name "returnf.dbf" selects
                // the VCode layout.
                if (filename.Equals("returnf.dbf"))
                {
                    ssSQL = ssSQL + "Create table " + filename;
                    ssSQL = ssSQL + "(OrgCode VarChar(6),";
                    ssSQL = ssSQL + "VCode VarChar(15),";
                    ssSQL = ssSQL + "PluCode VarChar(20) ,";
                    ssSQL = ssSQL + "BarCode VarChar(20) ,";
                    ssSQL = ssSQL + "Counts VarChar(19), ";
                    ssSQL = ssSQL + "JPrice VarChar(19))";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    count = myCommand.ExecuteNonQuery();

                    ssValueHead = "Insert into " + filename + " (OrgCode,VCode,PluCode, BarCode,Counts,JPrice) ";
                }
                else
                {
                    ssSQL = ssSQL + "Create table " + filename;
                    ssSQL = ssSQL + "(OrgCode VarChar(6),";
                    ssSQL = ssSQL + "CCode VarChar(15),";
                    ssSQL = ssSQL + "PluCode VarChar(20) ,";
                    ssSQL = ssSQL + "BarCode VarChar(20) ,";
                    ssSQL = ssSQL + "Counts VarChar(19), ";
                    ssSQL = ssSQL + "PfPrice VarChar(19))";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    count = myCommand.ExecuteNonQuery();
                    ssValueHead = "Insert into " + filename + " (OrgCode,CCode,PluCode, BarCode,Counts,PfPrice) ";
                }
                // The loop is the same for both layouts, because only the column names differ
                // between them.
                foreach (DataRow drDetail in dtData.Rows)
                {
                    ssValue = drDetail["MachineNo"].ToString();
                    ssValueData = ClsCommon.GetSqlString(ssValue);

                    // "Batch" does not match the column alias "batch" exactly. DataTable column
                    // lookup falls back to a case-insensitive match, so the grouped batch value is
                    // read.
                    ssValue = drDetail["Batch"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["SelfID"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Barcode"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Amount"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Price"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    // The values follow the header chosen above, so the sixth value goes to JPrice
                    // or PfPrice depending on the layout.
                    ssSQL = ssValueHead + "values ( " + ssValueData + ")";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    count = myCommand.ExecuteNonQuery();
                    if (count <= 0)
                    {
                        insertErrorCount++;
                    }
                    else
                    {
                        insertSucessCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception and returns false. Whatever part of the table was written
                // stays on disk until the next run.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objExcelConn.State == ConnectionState.Open)
                {
                    objExcelConn.Close();
                }
            }

            return true;
        }


        /// <summary>
        /// Writes acceptf.DBF with eight columns: OrgCode from MachineNo, OrderNo from Bill, VCode
        /// from Batch, then PluCode, BarCode, Counts, JPrice from Price, and ProductDate.
        /// </summary>
        public bool ExportDBFAcceptF(string filename, DataTable dtData)
        {

            OleDbConnection objExcelConn = new OleDbConnection();
            OleDbCommand myCommand;
            int count;

            string ssValue;
            int insertErrorCount = 0;
            int insertSucessCount = 0;
            string ssSQL;
            string ssValueHead;
            string ssValueData;

            try
            {
                // The caller passes "acceptf.DBF". File.Exists and File.Delete treat paths
                // case-insensitively on Windows, so a lowercase file left over from an earlier run
                // is also removed.
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objExcelConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + @";Extended Properties=dBase 5.0;Persist Security Info=False;";
                objExcelConn.Open();


                ssSQL = string.Empty;
                ssValueHead = string.Empty;
                ssValueData = string.Empty;

                ssSQL = ssSQL + "Create table " + filename;
                ssSQL = ssSQL + "(OrgCode VarChar(6),";
                ssSQL = ssSQL + "OrderNo VarChar(20),";
                ssSQL = ssSQL + "VCode VarChar(15),";
                ssSQL = ssSQL + "PluCode VarChar(20) ,";
                ssSQL = ssSQL + "BarCode VarChar(20) ,";
                ssSQL = ssSQL + "Counts VarChar(19), ";
                ssSQL = ssSQL + "JPrice VarChar(19), ";
                ssSQL = ssSQL + "ProductDate VarChar(20))";

                myCommand = new OleDbCommand(ssSQL, objExcelConn);
                count = myCommand.ExecuteNonQuery();

                ssValueHead = "Insert into " + filename + " (OrgCode,OrderNo,VCode,PluCode, BarCode,Counts,JPrice,ProductDate) ";
                foreach (DataRow drDetail in dtData.Rows)
                {
                    ssValue = drDetail["MachineNo"].ToString();
                    ssValueData = ClsCommon.GetSqlString(ssValue);

                    // Bill is max(cBill) across the group, because cBill is not a grouping key.
                    ssValue = drDetail["Bill"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Batch"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["SelfID"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Barcode"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Amount"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Price"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    // ProductDate is likewise max(cProductDate) within the group, stored as text
                    // up to 20 characters.
                    ssValue = drDetail["ProductDate"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssSQL = ssValueHead + "values ( " + ssValueData + ")";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    count = myCommand.ExecuteNonQuery();
                    if (count <= 0)
                    {
                        insertErrorCount++;
                    }
                    else
                    {
                        insertSucessCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception and reports false, so these rows are exported again on the
                // next run.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objExcelConn.State == ConnectionState.Open)
                {
                    objExcelConn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Writes pddata.dbf. In this layout the bill number is the first column, PdNo, and OrgCode
        /// from MachineNo comes second.
        /// </summary>
        public bool ExportDBFPDDATA(string filename, DataTable dtData)
        {

            OleDbConnection objExcelConn = new OleDbConnection();
            OleDbCommand myCommand;
            int count;

            string ssValue;
            int insertErrorCount = 0;
            int insertSucessCount = 0;
            string ssSQL;
            string ssValueHead;
            string ssValueData;

            try
            {
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                objExcelConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + @";Extended Properties=dBase 5.0;Persist Security Info=False;";
                objExcelConn.Open();


                ssSQL = string.Empty;
                ssValueHead = string.Empty;
                ssValueData = string.Empty;

                ssSQL = ssSQL + "Create table " + filename;
                ssSQL = ssSQL + "(PdNo VarChar(20) ,";
                ssSQL = ssSQL + "OrgCode VarChar(6),";
                ssSQL = ssSQL + "PluCode VarChar(20) ,";
                ssSQL = ssSQL + "BarCode VarChar(20) ,";
                ssSQL = ssSQL + "Counts VarChar(19) )";
                myCommand = new OleDbCommand(ssSQL, objExcelConn);
                count = myCommand.ExecuteNonQuery();


                ssValueHead = "insert into " + filename + " (PdNo,OrgCode, PluCode, BarCode,Counts) ";
                foreach (DataRow drDetail in dtData.Rows)
                {
                    // The value order starts with Bill to match PdNo, unlike the other exports,
                    // which start with MachineNo.
                    ssValue = drDetail["Bill"].ToString();
                    ssValueData = ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["MachineNo"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["SelfID"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Barcode"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssValue = drDetail["Amount"].ToString();
                    ssValueData = ssValueData + "," + ClsCommon.GetSqlString(ssValue);

                    ssSQL = ssValueHead + "values ( " + ssValueData + ")";
                    myCommand = new OleDbCommand(ssSQL, objExcelConn);
                    // As elsewhere, a row that affects no records is only counted and does not
                    // change the result.
                    count = myCommand.ExecuteNonQuery();
                    if (count <= 0)
                    {
                        insertErrorCount++;
                    }
                    else
                    {
                        insertSucessCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the exception and returns false, so that origin type 2 rows with a bill
                // stay flagged 'N'.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (objExcelConn.State == ConnectionState.Open)
                {
                    objExcelConn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Writes pandian.txt as one line per grouped row in the form SelfID,Amount. For example,
        /// self ID A001 with summed amount 7 becomes "A001,7".
        /// </summary>
        public bool ExportTXTPD(string filename, DataTable dtData)
        {
            string path = ClsGlobal.ssFileSaveDir + "\\" + filename;

            // The writer overwrites any existing file, so no delete step is needed. It is created
            // before the try, so a failure to open the file propagates to the caller instead of
            // being logged and returning false.
            StreamWriter sw = new StreamWriter(path, false);

            string ssValue;
            string strData;
            int iloop;
            try
            {
                ssValue = string.Empty;
                iloop = 0;
                // Each line is built and written immediately. An empty table leaves an empty file,
                // but ExpoftBBF never calls this method with one.
                foreach (DataRow drDetail in dtData.Rows)
                {
                    strData = string.Empty;
                    iloop = 0;
                    ssValue = drDetail["SelfID"].ToString();
                    strData = ssValue + ",";
                    iloop++;
                    ssValue = drDetail["Amount"].ToString();
                    strData += ssValue;
                    iloop++;
                    sw.WriteLine(strData);
                }
              
            }
            catch (Exception ex)
            {
                // Logs the exception and returns false. Lines already written remain in the file
                // after the finally block closes it.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Flushing and closing in finally ensures that buffered lines reach the file on
                // both the success path and the failure path.
                sw.Flush();
                sw.Close();
            }

            return true;
        }
    }
}
