/*
 * Exports scan records still flagged 'N' in the ScanInfo table into eight fixed-name dBase or
 * comma-separated text files in ClsGlobal.ssFileSaveDir, one file per origin code. ExpoftTXT
 * drives the pass. For origins 1 to 8 it asks GetQueryData for grouped rows, hands them to the
 * writer chosen for that origin, and on success calls UpdateQueryData to flag them 'Y'. Origins 2
 * and 8 both read nOrginType 2 rows, split by whether cBill is a single space. The query and the
 * update build the same origin filter, so they must be changed together, and each writer recreates
 * its file from scratch on every call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Boundary.EAI;
using DBAccess.BRATANIA;
namespace Control.STK
{
    /// <summary>
    /// Adds the scan-record export pass to ClsFileOPControl; it keeps no fields of its own and
    /// works only through the shared ClsGlobal connection and save directory.
    /// </summary>
    public class ClsHXFileOPControl3:ClsFileOPControl
    {
        /// <summary>
        /// Returns true even when a query finds nothing or an export fails. A failed origin keeps
        /// its rows flagged 'N', so the next call exports them again together with any newer rows.
        /// </summary>
        public bool ExpoftTXT()
        {
            DataTable dtData;
            int i;
            for (i = 1; i <= 8; i++)
            {
                // Statistic type 2 selects the grouped query, so each row here already sums the
                // amounts of several scans, and FID is the highest ID in its group.
                dtData = GetQueryData(2, i, "N");
                // A null or empty result skips both the export and the update, so a file left by
                // an earlier pass stays in the folder untouched.
                if (dtData != null && dtData.Rows.Count > 0)
                {
                    bool bExported = false;
                    switch (i)
                    {
                        case 1:
                            bExported = ExportDBFZpF("zpf.dbf", dtData);
                            break;
                        case 2:
                            bExported = ExportTXTPDDATA("pddata.txt", dtData);
                            break;
                        case 3:
                            bExported = ExportDBFpf("pfsalef.dbf", dtData);
                            break;
                        case 4:
                            bExported = ExportDBFpf("pfreturn.dbf", dtData);
                            break;
                        case 5:
                            bExported = ExportDBFASKF("askf.dbf", dtData);
                            break;
                        case 6:
                            bExported = ExportTXTAcceptF("acceptf.txt", dtData);
                            break;
                        case 7:
                            bExported = ExportDBFpf("returnf.dbf", dtData);
                            break;
                        case 8:
                            bExported = ExportTXTPD("pandian.txt", dtData);
                            break;
                    }
                    // The rows are marked done only when the export method succeeds and this
                    // pass found rows, and only up to the last row read.
                    if (bExported)
                    {
                        // Compute over the per-group FID values gives the highest scan ID in the
                        // batch. For example, groups with FID 17 and 42 give 42, and every
                        // matching 'N' row of this origin with ID up to 42 is flagged.
                        UpdateQueryData(i, Convert.ToInt32(dtData.Compute("max(FID)", "")));
                    }
                }
            }

            return true;

        }
        /// <summary>
        /// Builds and runs a query over ScanInfo. A non-negative orginType other than 2 and 8
        /// matches nOrginType directly. 8 means nOrginType 2 with cBill equal to one space, and 2
        /// or any negative value means nOrginType 2 with any other cBill. struseflag "*" drops the
        /// bUseFlag filter; other values are trimmed and matched. statisticType 1 returns one row
        /// per scan, and every other value groups.
        /// </summary>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag)
        {
            // The 1=1 lets every later condition be appended with a leading 'and', whichever
            // branches run.
            string sSQL = "select * from ScanInfo  where 1=1 ";
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                sSQL += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                sSQL += " and nOrginType = 2";
                sSQL += " and cBill = ' '";
            }
            else
            {
                sSQL += " and nOrginType = 2";
                sSQL += " and cBill not in (' ') ";
            }
            // struseflag must not be null, since Equals is called on it directly.
            if (!struseflag.Equals("*"))
            {
                sSQL += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {
                // Renames the columns to the names the writers read (FID, SelfID, Amount and so
                // on) and keeps each scan as its own row, ordered by ID.
                sSQL = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sSQL + ") a  ";
                sSQL += "  order by ID ";
            }
            else
            {
                // The grouping key uses the raw nPrice while Price shows it rounded to two places,
                // so prices 1.234 and 1.231 stay in separate rows that both show 1.23. Amount is
                // the sum over the group, and other non-key columns take their maximum, so Bill,
                // dates and remarks in one row may come from different scans of the same group.
                sSQL = " select max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,sum(nAmount) as Amount,round(nPrice,2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime,nChannel as Channel,nPort as Port, max(cBill) as  Bill,max(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,cMachineNo as MachineNo,max(cComrade) as Comrade,max(cOperator) as Operator,max(cStock) as Stock,max(cRemark1) as Remark1,max(cRemark2) as Remark2,max(cRemark3) as Remark3,max(cQbarcode) as Qbarcode,max(cgoodsname) as goodsname,max(cspec) as spec ,max(cunits) as units,max(nSumAmount) as SumAmount   from ( " + sSQL + ") a group by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch,cScanner,cMachineNo,nPrice ";
                sSQL += "  order by nType,nOrginType,cSelfID,cBarcode,nChannel,nPort,cbatch ";
            }
            // The filtered query sits in a derived table named a, so the aliasing and grouping
            // apply only to the rows that passed the origin and flag filters.
            return ClsGlobal.objTempDataConnect.DataQuery(sSQL);
        }
        /// <summary>
        /// This updates the unexported rows of the origin up to maxId, the last row read, so a row
        /// scanned between the query and this update stays unexported.
        /// </summary>
        public bool UpdateQueryData(int orginType, int maxId)
        {
            // Only 'N' rows are touched, so a second call with the same arguments changes nothing
            // more unless new 'N' rows with ID at or below maxId have appeared.
            string sSQL = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' and ID <= " + ClsCommon.GetSqlString(maxId);
            // This branch chain must match the one in GetQueryData. Otherwise rows exported for
            // one origin could be flagged under another origin, or never flagged and exported
            // again.
            if (orginType >= 0 && orginType != 2 && orginType != 8)
            {
                sSQL += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            else if (orginType == 8)
            {
                sSQL += " and nOrginType = 2";
                sSQL += " and cBill = ' '";
            }
            else
            {
                sSQL += " and nOrginType = 2";
                sSQL += " and cBill not in (' ') ";
            }

            // The result of DataExecute is not checked, so the method returns true whatever the
            // update did.
            ClsGlobal.objTempDataConnect.DataExecute(sSQL);
            return true;

        }
        /// <summary>
        /// Writes one dBase record per row with store code, item code, barcode and count, all as
        /// text. If any step throws, it logs the exception and returns false, and any records
        /// already inserted stay in the file.
        /// </summary>
        public bool ExportDBFASKF(string filename, DataTable dtData)
        {
            OleDbConnection nCon = new OleDbConnection();
            OleDbCommand nCmd;
            int nResult;
            string value;

            int ns = 0;
            int nf = 0;
            try
            {
                // The old file is deleted first so that CREATE TABLE below starts a new, empty
                // table rather than meeting the previous export.
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                // With the dBase ISAM the data source is the folder and each .dbf file in it is a
                // table, which is why the file name serves as the table name below.
                nCon.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                nCon.Open();
                string sSQL = string.Empty;
                string sSQLc = string.Empty;
                string sSQLv = string.Empty;
                sSQL = sSQL + "Create table " + filename;
                sSQL = sSQL + "(OrgCode VarChar(6),";
                sSQL = sSQL + "PluCode VarChar(20) ,";
                sSQL = sSQL + "BarCode VarChar(20) ,";
                // Counts is a text column, so the amount is stored in the string form ToString
                // gives it.
                sSQL = sSQL + "Counts VarChar(19) )";
                nCmd = new OleDbCommand(sSQL, nCon);
                nResult = nCmd.ExecuteNonQuery();

                sSQLc = "Insert into " + filename + " (OrgCode, PluCode, BarCode,Counts) ";
                foreach (DataRow row in dtData.Rows)
                {
                    //门店号

                    value = row["MachineNo"].ToString();
                    // GetSqlString turns each value into a SQL literal. The values list is rebuilt
                    // for each row, starting with this assignment rather than an append.
                    sSQLv = ClsCommon.GetSqlString(value);

                    //商品编码
                    value = row["SelfID"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    //条码
                    value = row["Barcode"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);
                    //数量
                    value = row["Amount"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    sSQL = sSQLc + "values ( " + sSQLv + ")";
                    nCmd = new OleDbCommand(sSQL, nCon);
                    nResult = nCmd.ExecuteNonQuery();
                    // An insert that affects no row is only counted. It does not stop the loop or
                    // change the return value.
                    if (nResult <= 0)
                    {
                        nf = nf + 1;
                    }
                    else
                    {
                        ns = ns + 1;
                    }
                }

                return true;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }

            finally
            {
                // The connection is closed on the success path and after a logged exception alike.
                if (nCon.State == ConnectionState.Open)
                {
                    nCon.Close();
                }
            }
        }
        /// <summary>
        /// Follows the same flow as ExportDBFASKF but with six columns. The batch value goes into
        /// ShopCode and Price into PsPrice.
        /// </summary>
        public bool ExportDBFZpF(string filename, DataTable dtData)
        {
            OleDbConnection nCon = new OleDbConnection();
            OleDbCommand nCmd;
            int nResult;
            string value;

            int ns = 0;
            int nf = 0;
            try
            {
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                nCon.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                nCon.Open();
                string sSQL = string.Empty;
                string sSQLc = string.Empty;
                string sSQLv = string.Empty;

                sSQL = sSQL + "Create table " + filename;
                sSQL = sSQL + "(OrgCode VarChar(6),";
                sSQL = sSQL + "ShopCode VarChar(6),";
                sSQL = sSQL + "PluCode VarChar(20),";
                sSQL = sSQL + "BarCode VarChar(20),";
                sSQL = sSQL + "Counts VarChar(19),";
                sSQL = sSQL + "PsPrice VarChar(19))";
                nCmd = new OleDbCommand(sSQL, nCon);
                nResult = nCmd.ExecuteNonQuery();

                sSQLc = "Insert into " + filename + " (OrgCode,ShopCode,PluCode, BarCode,Counts,PsPrice) ";
                foreach (DataRow row in dtData.Rows)
                {
                    //门店号

                    value = row["MachineNo"].ToString();
                    sSQLv = ClsCommon.GetSqlString(value);

                    value = row["batch"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    //商品编码
                    value = row["SelfID"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    //条码
                    value = row["Barcode"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);
                    //数量
                    value = row["Amount"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);
                    //批发价
                    value = row["Price"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    sSQL = sSQLc + "values ( " + sSQLv + ")";
                    nCmd = new OleDbCommand(sSQL, nCon);
                    nResult = nCmd.ExecuteNonQuery();
                    if (nResult <= 0)
                    {
                        nf = nf + 1;
                    }
                    else
                    {
                        ns = ns + 1;
                    }
                }

                return true;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }

            finally
            {
                if (nCon.State == ConnectionState.Open)
                {
                    nCon.Close();
                }
            }
        }
        /// <summary>
        /// Serves three origins. returnf.dbf gets a VCode and JPrice layout, and any other name
        /// (pfsalef.dbf and pfreturn.dbf from ExpoftTXT) gets a CCode and PfPrice layout. Both
        /// layouts take the same six values in the same order, so only the table header differs.
        /// </summary>
        public bool ExportDBFpf(string filename, DataTable dtData)
        {
            OleDbConnection nCon = new OleDbConnection();
            OleDbCommand nCmd;
            int nResult;
            string value;

            int ns = 0;
            int nf = 0;
            try
            {
                if (File.Exists(ClsGlobal.ssFileSaveDir + "\\" + filename))
                {
                    File.Delete(ClsGlobal.ssFileSaveDir + "\\" + filename);
                }
                nCon.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSaveDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                nCon.Open();
                string sSQL = string.Empty;
                string sSQLc = string.Empty;
                string sSQLv = string.Empty;
                // The name comparison is exact and case-sensitive, so any other spelling of the
                // file name gets the CCode layout.
                if (filename.Equals("returnf.dbf"))
                {

                    sSQL = sSQL + "Create table " + filename;
                    sSQL = sSQL + "(OrgCode VarChar(6),";
                    sSQL = sSQL + "VCode VarChar(15),";
                    sSQL = sSQL + "PluCode VarChar(20) ,";
                    sSQL = sSQL + "BarCode VarChar(20) ,";
                    sSQL = sSQL + "Counts VarChar(19), ";
                    sSQL = sSQL + "JPrice VarChar(19))";
                    nCmd = new OleDbCommand(sSQL, nCon);
                    nResult = nCmd.ExecuteNonQuery();

                    sSQLc = "Insert into " + filename + " (OrgCode,VCode,PluCode, BarCode,Counts,JPrice) ";
                }
                else
                {
                    sSQL = sSQL + "Create table " + filename;
                    sSQL = sSQL + "(OrgCode VarChar(6),";
                    sSQL = sSQL + "CCode VarChar(15),";
                    sSQL = sSQL + "PluCode VarChar(20) ,";
                    sSQL = sSQL + "BarCode VarChar(20) ,";
                    sSQL = sSQL + "Counts VarChar(19), ";
                    sSQL = sSQL + "PfPrice VarChar(19))";
                    nCmd = new OleDbCommand(sSQL, nCon);
                    nResult = nCmd.ExecuteNonQuery();

                    sSQLc = "Insert into " + filename + " (OrgCode,CCode,PluCode, BarCode,Counts,PfPrice) ";
                }

                foreach (DataRow row in dtData.Rows)
                {
                    //门店号

                    value = row["MachineNo"].ToString();
                    sSQLv = ClsCommon.GetSqlString(value);

                    // The result column is aliased batch. DataRow lookup by name falls back to a
                    // case-insensitive match when there is no exact one, so "Batch" still finds
                    // it.
                    value = row["Batch"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);
                    //商品编码
                    value = row["SelfID"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    //条码
                    value = row["Barcode"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);
                    //数量
                    value = row["Amount"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);
                    //批发价
                    value = row["Price"].ToString();
                    sSQLv += "," + ClsCommon.GetSqlString(value);

                    sSQL = sSQLc + "values ( " + sSQLv + ")";
                    nCmd = new OleDbCommand(sSQL, nCon);
                    nResult = nCmd.ExecuteNonQuery();
                    if (nResult <= 0)
                    {
                        nf = nf + 1;
                    }
                    else
                    {
                        ns = ns + 1;
                    }
                }

                return true;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (nCon.State == ConnectionState.Open)
                {
                    nCon.Close();
                }
            }
        }
        /// <summary>
        /// Writes acceptf.txt with one line per row: SelfID, Amount as a whole number, Price and
        /// ProductDate, joined by commas with no quoting.
        /// </summary>
        public bool ExportTXTAcceptF(string filename, DataTable dtData)
        {
            string sPathname = ClsGlobal.ssFileSaveDir + "\\" + filename;

            // The writer is created before the try, so a failure to open the file is not logged
            // here and reaches ExpoftTXT. Passing false overwrites any earlier file.
            StreamWriter srFile = new StreamWriter(sPathname, false);
            string value;
            double nW;

            int nC;


            try
            {

                value = string.Empty;

                nC = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    string sR;
                    sR = string.Empty;
                    nC = 0;
                    //商品编码
                    value = row["SelfID"].ToString();
                    sR = sR + value + ",";
                    nC = nC + 1;
                    //数量
                    value = row["Amount"].ToString();
                    // An Amount that does not parse, including the empty string a null value
                    // gives, is written as 0 instead of failing the export.
                    try
                    {
                        nW = double.Parse(value);
                    }
                    catch
                    {
                        nW = 0;
                    }
                    // "f0" rounds to no decimals; for example, 3.00 becomes 3 and 2.6 becomes 3.
                    value = nW.ToString("f0");
                    sR = sR + value + ",";
                    nC = nC + 1;
                    //批发价
                    value = row["Price"].ToString();
                    sR = sR + value + ",";
                    nC = nC + 1;
                    //生产日期
                    value = row["ProductDate"].ToString();
                    // The last field gets no trailing comma, so each line has exactly three
                    // separators when no value itself holds a comma.
                    sR = sR + value;

                    nC = nC + 1;

                    srFile.WriteLine(sR);

                }

                return true;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Flush and Close run on both paths, so a failed export still leaves the lines
                // written before the error on disk.
                srFile.Flush();
                srFile.Close();
            }
        }
        /// <summary>
        /// Writes pddata.txt with bill, store, item code, barcode and a whole-number amount per
        /// line. It follows the same overwrite, log and return-false pattern as ExportTXTAcceptF.
        /// </summary>
        public bool ExportTXTPDDATA(string filename, DataTable dtData)
        {
            string sPathname = ClsGlobal.ssFileSaveDir + "\\" + filename;

            StreamWriter srFile = new StreamWriter(sPathname, false);
            string value;
            double nW;


            int nC;


            try
            {

                value = string.Empty;

                nC = 0;

                foreach (DataRow row in dtData.Rows)
                {
                    string sR;
                    sR = string.Empty;
                    nC = 0;
                    //单号
                    value = row["Bill"].ToString();
                    // Assigning rather than appending starts each line fresh with the bill number.
                    sR = value + ",";
                    nC = nC + 1;
                    //门店
                    value = row["MachineNo"].ToString();
                    sR = sR + value + ",";
                    nC = nC + 1;
                    //商品编码
                    value = row["SelfID"].ToString();
                    sR = sR + value + ",";
                    nC = nC + 1;
                    //条码
                    value = row["Barcode"].ToString();
                    sR = sR + value + ",";
                    nC = nC + 1;
                    //数量
                    value = row["Amount"].ToString();
                    // As in ExportTXTAcceptF, an unparsable or empty amount becomes 0 and is then
                    // rounded to a whole number.
                    try
                    {
                        nW = double.Parse(value);
                    }
                    catch
                    {
                        nW = 0;
                    }
                    value = nW.ToString("f0");
                    sR = sR + value;

                    nC = nC + 1;

                    srFile.WriteLine(sR);

                }

                return true;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                srFile.Flush();
                srFile.Close();
            }
        }
        /// <summary>
        /// Writes pandian.txt with item code and amount per line. Unlike the other text writers, it
        /// writes Amount exactly as ToString gives it, without parsing or rounding, so its form
        /// depends on the type the summed column comes back as.
        /// </summary>
        public bool ExportTXTPD(string filename, DataTable dtData)
        {
            string sPathname = ClsGlobal.ssFileSaveDir + "\\" + filename;

            StreamWriter srFile = new StreamWriter(sPathname, false);
            string value;

            int nC;


            try
            {

                value = string.Empty;

                nC = 0;

                foreach (DataRow row in dtData.Rows)
                {
                    string sR;
                    sR = string.Empty;
                    nC = 0;
                    //商品编码
                    value = row["SelfID"].ToString();
                    sR = value + ",";
                    nC = nC + 1;
                    //数量
                    value = row["Amount"].ToString();
                    sR = sR + value;
                    nC = nC + 1;
                    srFile.WriteLine(sR);

                }

                return true;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // The writer is flushed and closed even after an exception, keeping the lines
                // written so far.
                srFile.Flush();
                srFile.Close();
            }
        }
    }
}
