/*
 * Exports pending scan records from the ScanInfo table into comma-separated text files, one per
 * operation type, and then flags the exported rows so later runs skip them. Each export entry
 * point first purges rows already flagged 'Y'. For origin types 0 to 4 it then reads rows still
 * flagged 'N' through GetQueryData and picks a writer from the two ClsParameterControl flags.
 * UpdateQueryData runs only after a write succeeds. The writers differ in which columns make up
 * each line: self ID, barcode, or bill with both. Database access goes through the shared
 * ClsGlobal.objTempDataConnect, and files go to ClsGlobal.ssFileSaveDir.
 */
using System;
using System.Data;
using Boundary.EAI;
using FileFormat;
using DBAccess.BRATANIA;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms; 
namespace Control.STK 
{
    /// <summary>
    /// The members shown here touch no inherited state; they rely on the static ClsGlobal,
    /// ClsParameterControl and ClsFormInfo classes instead.
    /// </summary>
    public class ClsCYFileOPControl: ClsFileOPControl
    {
        #region 文件导出
        /// <summary>
        /// Runs the export with isBill choosing whether the bill number leads each line. In the
        /// first two modes the query shape comes from ClsGlobal.defaultStatisticalType + 1: a value
        /// of 0 yields one line per scan row, and any other value yields rows summed per bill, type
        /// and code. Returns true on every path, even when a file write fails, so failures show up
        /// only in the log.
        /// </summary>
        public bool ExportFile(bool isBill)
        {           
            // Purging first drops rows flagged by the previous run, and it copies the barcode into
            // any empty self ID so such rows export their barcode in the self ID column.
            deleteQueryData();//清理数据库

            // Neither flag set: lines are keyed by self ID through ExportText.
            if (!ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = this.GetQueryData(ClsGlobal.defaultStatisticalType + 1,i,"N");
                    // Types with no pending rows are skipped, which also keeps UpdateQueryData
                    // from computing a maximum over an empty table.
                    if ((dt == null) || (dt.Rows.Count == 0)) 
                        continue;

                    bool ok = true;
                    switch (i)
                    {
                        case 0://入库
                            ok = ExportText("in.txt",dt,isBill);
                            break;
                        case 1://出库
                            ok = ExportText("out.txt", dt, isBill);
                            break;
                        case 2://盘点
                            ok = ExportText("check.txt", dt, isBill);
                            break;
                        case 4://上架
                            ok = ExportText("supply.txt", dt, isBill);
                            break;
                    }

                    // Marks unexported rows of this operation type as done, up to the last exported
                    // ID and only when the file write succeeded.
                    if (ok)
                        UpdateQueryData(i, dt);
                }
                return true;
            }
            else if (ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                // Barcode flag alone: same flow, but lines are keyed by barcode through
                // ExportText2.
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = this.GetQueryData(ClsGlobal.defaultStatisticalType + 1, i, "N");
                    if ((dt == null) || (dt.Rows.Count == 0))
                        continue;
                    bool ok = true;
                    switch (i)
                    {
                        case 0://入库
                            ok = ExportText2("in.txt", dt, isBill);
                            break;
                        case 1://出库
                            ok = ExportText2("out.txt", dt, isBill);
                            break;
                        case 2://盘点
                            ok = ExportText2("check.txt", dt, isBill);
                            break;
                        case 4://上架
                            ok = ExportText2("supply.txt", dt, isBill);
                            break;
                    }


                    if (ok)
                        UpdateQueryData(i, dt);

                }
                return true;
            }
            else if (!ClsParameterControl.isBarcodenum && ClsParameterControl.isSelfIDBarnum)
            {
                // Self ID flag alone: always uses the grouped query (statistic type 2), and
                // ExportText3 writes bill, self ID and barcode whatever isBill says.
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = this.GetQueryData(2, i, "N");
                    if ((dt == null) || (dt.Rows.Count == 0))
                        continue;

                    bool ok = true;
                    switch (i)
                    {
                        case 0://入库
                            ok = ExportText3("in.txt", dt);
                            break;
                        case 1://出库
                            ok = ExportText3("out.txt", dt);
                            break;
                        case 2://盘点
                            ok = ExportText3("check.txt", dt);
                            break;
                        case 4://上架
                            ok = ExportText3("supply.txt", dt);
                            break;
                    }

                    if (ok)
                        UpdateQueryData(i, dt);
                }
                return true;
            }
            
            
            // Reached only when both flags are set; nothing is exported or marked, though the
            // purge above has already run.
            return true;
        }

        /// <summary>
        /// Flags every pending row of one origin type as used, or of all types when orginType is
        /// negative. Unlike the private overload it has no ID bound, so any pending row of the type
        /// is flagged, including rows that were never written to a file.
        /// </summary>
        public bool UpdateQueryData(int orginType)
        {
            
            string strSql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";

            if (orginType >= 0)
            {
                strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            
            return true;
        }

        // Marks only pending rows of one origin type whose ID is not above the largest ID read.
        private bool UpdateQueryData(int orginType, DataTable dtData)
        {
            // FID exists in both query shapes: the detail query aliases ID, and the grouped query
            // takes max(ID) per group. Example: exported FIDs 5, 9 and 12 give maxId 12, so
            // pending rows of that type with IDs up to 12 become 'Y', while a row 13 scanned after
            // the read stays 'N'. An empty table makes Compute return DBNull and Convert.ToInt32
            // throw, which is why callers pass only non-empty tables.
            int maxId = Convert.ToInt32(dtData.Compute("max(FID)", ""));
            string strSql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            strSql += " and ID <= " + ClsCommon.GetSqlString(maxId);
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        public bool deleteQueryData()
        {
            // Runs at the start of each export, so exported rows stay in the table until the next
            // export begins.
            string strSql = "delete from  ScanInfo where bUseFlag='Y' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSql);

            // Only empty strings are replaced; a NULL self ID is left as it is.
            strSql = "update ScanInfo set cSelfID =cBarcode  where cSelfID='' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        //得到查询数据
        public DataTable GetQueryData(int statisticType,int orginType,string struseflag)
        {
            // The 1=1 term lets each optional filter be appended with a leading and.
            string strSql = "select * from ScanInfo  where 1=1 ";
      
            // A negative orginType skips the type filter and reads all types.
            if (orginType >= 0)               
            {
                strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }

            // '*' reads rows whatever their flag; any other value is trimmed and matched exactly.
            if (!struseflag.Equals("*"))
            {
                strSql += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // Statistic type 1 returns each scan row with renamed columns, ordered by ID; any
            // other value returns grouped totals.
            if (statisticType == 1)
            {
                strSql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSql + ") a  ";
                strSql += "  order by ID ";
            }
            else
            {             
                // Rows sharing type, origin, self ID, barcode and bill collapse into one row whose
                // Amount is the sum and whose FID is the largest ID. Example: two rows of bill B1
                // with the same codes, IDs 7 and 9 and amounts 3 and 2, become one row with Amount
                // 5 and FID 9.
                strSql = " select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + strSql + ") a group by nType,nOrginType,cSelfID,cBarcode,cBill ";
                strSql += "  order by cBill,nType,nOrginType,cSelfID,cBarcode ";
            }
            
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }


        public bool ExportText(string filename, DataTable dtData, bool isBill)
        {
            // StreamWriter is opened with append false, so each call recreates the file and
            // replaces the previous export of that type.
            string ssfilename = ClsGlobal.ssFileSaveDir + "\\" + filename;
            StreamWriter sw = new StreamWriter(ssfilename, false);
            try
            {
                string ssdata = string.Empty;
                int count = 0;
                foreach (DataRow dr in dtData.Rows)
                {
                    string sstemp = string.Empty;
                    count = 0;
                    // With isBill each line reads bill,selfID,amount; without it, selfID,amount.
                    if (isBill)
                    {
                        ssdata = dr["Bill"].ToString();
                        sstemp = ssdata + ",";
                        count++;
                    }

                    ssdata = dr["SelfID"].ToString();
                    sstemp = sstemp + ssdata + ",";
                    count++;
                    ssdata = dr["Amount"].ToString();
                    double dtemp;
                    // An amount that double.Parse rejects, such as an empty value from a NULL
                    // column, is written as 0 instead of failing the file.
                    try
                    {
                        dtemp = double.Parse(ssdata);
                    }
                    catch
                    {
                        dtemp = 0.0;
                    }
                    // f0 rounds to a whole number with no group separators, so 4.7 is written as
                    // 5.
                    ssdata = dtemp.ToString("f0");
                    sstemp = sstemp + ssdata;

                    count++;
                    sw.WriteLine(sstemp);

                }
            }
            catch (Exception ep)
            {
                // Returning false makes the caller leave the rows pending; lines already written
                // stay in the file after the finally block closes it.
                ClsFormInfo.LogError(ep);
                return false;
            }
            finally
            {
                // Runs on success and failure alike, so the file handle is released before the
                // next type's file is opened.
                sw.Flush();
                sw.Close();
            }

            return true;
        }

        /// <summary>
        /// Same layout as ExportText but keyed by barcode: bill,barcode,amount or barcode,amount.
        /// </summary>
        public bool ExportText2(string filename, DataTable dtData, bool isBill)
        {
            string ssfilename = ClsGlobal.ssFileSaveDir + "\\" + filename;
            StreamWriter sw = new StreamWriter(ssfilename, false);
            try
            {
                string ssdata = string.Empty;
                int count = 0;
                foreach (DataRow dr in dtData.Rows)
                {
                    string sstemp = string.Empty;
                    count = 0;
                    if (isBill)
                    {
                        ssdata = dr["Bill"].ToString();
                        sstemp = ssdata + ",";
                        count++;
                    }

                    ssdata = dr["Barcode"].ToString();
                    sstemp = sstemp + ssdata + ",";
                    count++;
                    ssdata = dr["Amount"].ToString();
                    double dtemp;
                    try
                    {
                        // Unparsable amounts become 0, as in ExportText.
                        dtemp = double.Parse(ssdata);
                    }
                    catch
                    {
                        dtemp = 0.0;
                    }
                    ssdata = dtemp.ToString("f0");
                    sstemp = sstemp + ssdata;

                    count++;
                    sw.WriteLine(sstemp);

                }
            }
            catch (Exception ep)
            {
                // A failure here also leaves the rows unmarked, because the caller checks the
                // result.
                ClsFormInfo.LogError(ep);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }

            return true;
        }

        /// <summary>
        /// Always writes four fields, bill,selfID,barcode,amount, with no isBill choice.
        /// </summary>
        public bool ExportText3(string filename, DataTable dtData)
        {
            string ssfilename = ClsGlobal.ssFileSaveDir + "\\" + filename;
            StreamWriter sw = new StreamWriter(ssfilename, false);
            try
            {
                string ssdata = string.Empty;
                int count = 0;
                foreach (DataRow dr in dtData.Rows)
                {
                    string sstemp = string.Empty;
                    count = 0;
                   
                        // A NULL bill turns into an empty string, and the comma is still written,
                        // so every line keeps four fields.
                        ssdata = dr["Bill"].ToString();
                        sstemp = ssdata + ",";
                        count++;
                    
                    ssdata = dr["SelfID"].ToString();
                    sstemp = sstemp + ssdata + ",";
                    count++;

                    ssdata = dr["Barcode"].ToString();
                    sstemp = sstemp + ssdata + ",";
                    count++;

                    ssdata = dr["Amount"].ToString();
                    double dtemp;
                    try
                    {
                        dtemp = double.Parse(ssdata);
                    }
                    catch
                    {
                        dtemp = 0.0;
                    }
                    // Rounds the amount to a whole number, so 12.4 is written as 12.
                    ssdata = dtemp.ToString("f0");
                    sstemp = sstemp + ssdata;

                    count++;
                    sw.WriteLine(sstemp);

                }
            }
            catch (Exception ep)
            {
                ClsFormInfo.LogError(ep);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }

            return true;
        }
        #endregion

        //导出PC文件
        public bool ExportFile() 
        {
            deleteQueryData(); //先清除一次即将被导入的数据，只保留本批最后一次导入的数据。

            // Unlike ExportFile(bool), every branch reads grouped rows (statistic type 2), and no
            // line carries the bill except through ExportText3, which always writes it.
            if (!ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = GetQueryData(2, i, "N");
                    if (dt != null && dt.Rows.Count != 0)
                    {
                        bool ok = true;
                        switch (i)
                        { 
                            case 0:
                                // These two-argument overloads write code,amount with no bill
                                // column.
                                ok = ExportText("in.txt", dt);
                                break;
                            case 1:
                                ok = ExportText("out.txt", dt);
                                break;
                            case 2:
                                ok = ExportText("check.txt", dt);
                                break;
                            case 4:
                                ok = ExportText("supply.txt", dt);
                                break;
                        }
                        // Rows are marked as used only when ExportText succeeded, so a failed write
                        // keeps the batch pending for the next run.
                        if (ok)
                            UpdateQueryData(i, dt);
                    }
                }
                return true;
            }

            // Barcode flag alone: lines are keyed by barcode through ExportText2.
            if (ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = GetQueryData(2, i, "N");
                    if (dt != null && dt.Rows.Count != 0)
                    {
                        bool ok = true;
                        switch (i)
                        {
                            case 0:
                                ok = ExportText2("in.txt", dt);
                                break;
                            case 1:
                                ok = ExportText2("out.txt", dt);
                                break;
                            case 2:
                                ok = ExportText2("check.txt", dt);
                                break;
                            case 4:
                                ok = ExportText2("supply.txt", dt);
                                break;
                        }
                        if (ok)
                            UpdateQueryData(i, dt);
                    }
                }
                return true;
            }

            // Self ID flag alone: ExportText3 writes bill, self ID, barcode and amount.
            if (!ClsParameterControl.isBarcodenum && ClsParameterControl.isSelfIDBarnum)
            {
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = GetQueryData(2, i, "N");
                    if (dt != null && dt.Rows.Count != 0)
                    {
                        bool ok = true;
                        switch (i)
                        {
                            case 0:
                                ok = ExportText3("in.txt", dt);
                                break;
                            case 1:
                                ok = ExportText3("out.txt", dt);
                                break;
                            case 2:
                                ok = ExportText3("check.txt", dt);
                                break;
                            case 4:
                                ok = ExportText3("supply.txt", dt);
                                break;
                        }
                        if (ok)
                            UpdateQueryData(i, dt);
                    }
                }
                return true;
            }
            // Both flags set falls through to here with nothing exported.
            return true;
        }

        /// <summary>
        ///导出出库和入库
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        public bool ExportText(string filename, DataTable dtData) 
        {
            // Produces the same lines as ExportText(filename, dtData, false), that is
            // selfID,amount, and overwrites the file on each call.
            string filesname = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir + "\\" + filename;
            //进行写文件
            StreamWriter sw = new StreamWriter(filesname, false);
            try
            {
                string data = string.Empty;
                string temp = string.Empty;
                int j = 0;
                //eg:S0001,100							
                foreach (DataRow dr in dtData.Rows)
                {
                    temp = string.Empty;

                    j = 0;
                    data = dr["SelfID"].ToString();
                    temp += data + ",";
                    j++;

                    data = dr["Amount"].ToString();
                    double dd;
                    try
                    {
                        // An unparsable amount becomes 0 rather than aborting the file.
                        dd = double.Parse(data);
                    }
                    catch
                    {
                        dd = 0;
                    }
                    data = dd.ToString("f0");
                    temp += data;
                    j++;

                    sw.WriteLine(temp);
                }
            }
            catch (Exception err)
            {
                // Returning false keeps ExportFile from calling UpdateQueryData, so the rows stay
                // pending for the next run.
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
            return true;
        }

        /// <summary>
        ///导出出库和入库
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        public bool ExportText2(string filename, DataTable dtData)
        {
            // Produces the same lines as ExportText2(filename, dtData, false), that is
            // barcode,amount, and overwrites the file on each call.
            string filesname = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir + "\\" + filename;
            //进行写文件
            StreamWriter sw = new StreamWriter(filesname, false);
            try
            {
                string data = string.Empty;
                string temp = string.Empty;
                int j = 0;
                //eg:12010200011236,100							
                foreach (DataRow dr in dtData.Rows)
                {
                    temp = string.Empty;

                    j = 0;
                    data = dr["Barcode"].ToString();
                    temp += data + ",";
                    j++;

                    data = dr["Amount"].ToString();
                    double dd;
                    try
                    {
                        dd = double.Parse(data);
                    }
                    catch
                    {
                        dd = 0;
                    }
                    // Rounds to a whole number, so an amount of 3.6 is written as 4.
                    data = dd.ToString("f0");
                    temp += data;
                    j++;

                    sw.WriteLine(temp);

                }
            }
            catch (Exception err)
            {
                // On failure the rows stay pending because ExportFile skips UpdateQueryData when
                // this returns false.
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
            return true;
        }

    }
}
