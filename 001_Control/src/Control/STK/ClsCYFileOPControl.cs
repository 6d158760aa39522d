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
    public class ClsCYFileOPControl: ClsFileOPControl
    {
        #region 文件导出
        public bool ExportFile(bool isBill)
        {           
            // Rows exported on the previous run (flag Y) are deleted here, so a file written last
            // time can only be regenerated until the next export starts.
            deleteQueryData();//清理数据库

            // Output layout depends on the two flags: neither set writes item IDs, isBarcodenum
            // writes barcodes, isSelfIDBarnum writes bill, ID and barcode. Both set exports
            // nothing and still returns true.
            if (!ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                // Types 0 to 4 are queried, but only 0, 1, 2 and 4 map to files; type 3 rows are
                // still marked done without being written.
                for (int i = 0; i <= 4; i++)
                {
                    // ClsGlobal.defaultStatisticalType + 1 picks the query shape: 1 gives one row
                    // per scan in ID order, any other value sums amounts per bill, type, ID and
                    // barcode.
                    DataTable dt = this.GetQueryData(ClsGlobal.defaultStatisticalType + 1,i,"N");
                    if ((dt == null) || (dt.Rows.Count == 0)) 
                        continue;

                    switch (i)
                    {
                        case 0://入库
                            ExportText("in.txt",dt,isBill);
                            break;
                        case 1://出库
                            ExportText("out.txt", dt, isBill);
                            break;
                        case 2://盘点
                            ExportText("check.txt", dt, isBill);
                            break;
                        case 4://上架
                            ExportText("supply.txt", dt, isBill);
                            break;
                    }

                    // Marks every unexported row of this operation type as done, even when the
                    // file write failed; ExportText's false result is not checked.
                    UpdateQueryData(i);
                }
                return true;
            }
            else if (ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                for (int i = 0; i <= 4; i++)
                {
                    DataTable dt = this.GetQueryData(ClsGlobal.defaultStatisticalType + 1, i, "N");
                    if ((dt == null) || (dt.Rows.Count == 0))
                        continue;
                    switch (i)
                    {
                        case 0://入库
                            ExportText2("in.txt", dt, isBill);
                            break;
                        case 1://出库
                            ExportText2("out.txt", dt, isBill);
                            break;
                        case 2://盘点
                            ExportText2("check.txt", dt, isBill);
                            break;
                        case 4://上架
                            ExportText2("supply.txt", dt, isBill);
                            break;
                    }


                    UpdateQueryData(i);

                }
                return true;
            }
            else if (!ClsParameterControl.isBarcodenum && ClsParameterControl.isSelfIDBarnum)
            {
                for (int i = 0; i <= 4; i++)
                {
                    // This branch always queries with statistic type 2, so rows are grouped per
                    // bill, item ID and barcode whatever the default statistic type is.
                    DataTable dt = this.GetQueryData(2, i, "N");
                    if ((dt == null) || (dt.Rows.Count == 0))
                        continue;

                    switch (i)
                    {
                        case 0://入库
                            ExportText3("in.txt", dt);
                            break;
                        case 1://出库
                            ExportText3("out.txt", dt);
                            break;
                        case 2://盘点
                            ExportText3("check.txt", dt);
                            break;
                        case 4://上架
                            ExportText3("supply.txt", dt);
                            break;
                    }

                    UpdateQueryData(i);
                }
                return true;
            }
            
            
            return true;
        }

        /// <summary>
        /// A negative orginType skips the type filter and marks all unexported rows done.
        /// </summary>
        public bool UpdateQueryData(int orginType)
        {
            
            string strSql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";

            // orginType below zero means no filter on operation type.
            if (orginType >= 0)
            {
                strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            
            return true;
        }

        public bool deleteQueryData()
        {
            string strSql = "delete from  ScanInfo where bUseFlag='Y' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSql);

            // Rows with an empty item ID take the barcode as their ID, so the ID column in the
            // export is never blank when a barcode exists.
            strSql = "update ScanInfo set cSelfID =cBarcode  where cSelfID='' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        //得到查询数据
        public DataTable GetQueryData(int statisticType,int orginType,string struseflag)
        {
            string strSql = "select * from ScanInfo  where 1=1 ";
      
            if (orginType >= 0)               
            {
                strSql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }

            // "*" means rows are returned regardless of their done flag.
            if (!struseflag.Equals("*"))
            {
                strSql += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {
                // The filtered query is wrapped as a subquery so the column aliases match the
                // names the export methods read.
                strSql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSql + ") a  ";
                strSql += "  order by ID ";
            }
            else
            {             
                // Amounts are summed per bill, type, ID and barcode; e.g. two scans of the same
                // barcode with amounts 3 and 2 on one bill give a single row with Amount 5.
                strSql = " select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + strSql + ") a group by nType,nOrginType,cSelfID,cBarcode,cBill ";
                strSql += "  order by cBill,nType,nOrginType,cSelfID,cBarcode ";
            }
            
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }


        /// <summary>
        /// Writes one line per row as "Bill,SelfID,Amount" when isBill is set, otherwise
        /// "SelfID,Amount". The file is overwritten, not appended.
        /// </summary>
        public bool ExportText(string filename, DataTable dtData, bool isBill)
        {
            string ssfilename = ClsGlobal.ssFileSaveDir + "\\" + filename;
            // Opened outside the try, so a bad save directory throws to the caller instead of
            // being logged.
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

                    ssdata = dr["SelfID"].ToString();
                    sstemp = sstemp + ssdata + ",";
                    count++;
                    ssdata = dr["Amount"].ToString();
                    double dtemp;
                    // An unparsable amount is written as 0 rather than stopping the export.
                    try
                    {
                        dtemp = double.Parse(ssdata);
                    }
                    catch
                    {
                        dtemp = 0.0;
                    }
                    // "f0" rounds to a whole number, e.g. 2.5 may come out as 2 or 3 and 1.4 as 1,
                    // so fractional quantities are lost.
                    ssdata = dtemp.ToString("f0");
                    sstemp = sstemp + ssdata;

                    count++;
                    sw.WriteLine(sstemp);

                }
            }
            catch (Exception ep)
            {
                ClsFormInfo.LogError(ep);
                // The finally block still flushes and closes, so a partial file stays on disk.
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
        /// Same layout as ExportText but writes the barcode in place of the item ID.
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
        /// Always writes four fields, "Bill,SelfID,Barcode,Amount"; an empty bill still leaves a
        /// leading comma.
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
    }
}
