/*
 * Exports scanned records from the ScanInfo table to a comma-separated text file and flags them so
 * each batch is sent once. ExportFile runs a fixed order of steps. It deletes rows already flagged
 * 'Y', reads the still-unflagged rows summed per barcode, and writes them to data.txt. Only after
 * a successful write does it flag every 'N' row as 'Y'. All SQL runs through the shared
 * ClsGlobal.objTempDataConnect connection.
 */
using System;
using System.IO;
using System.Data;
using DBAccess.BRATANIA;
using Boundary.EAI;

namespace Control.STK
{
    public class ClsTELNERIXFileOPControl : ClsFileOPControl
    {
        #region 条码采集器数据可以按订单导出




        //导出一个数据
        public bool ExportFile()
        {
            // Removing the rows flagged by the previous export first leaves only new scans in the
            // table.
            deleteQueryData();
            DataTable dtTemp = GetQueryData(2, "N");

            // On a failed write the method returns before flagging, so the same rows stay 'N' and
            // are exported again next time.
            if (!ExportText("data.txt", dtTemp))//导出到条码采集器进行部分数据收回
            {
                return false;
            }

            UpdateQueryData();
            return true;
        }
        public bool UpdateQueryData()
        {
            string strSql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        public bool deleteQueryData()
        {
            string strSql = "delete from  ScanInfo where bUseFlag='Y' ";
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }

        /// <summary>
        /// A struseflag of "*" skips the flag filter. statisticType 1 returns every row with
        /// renamed columns, ordered by ID. Any other value groups by barcode: two rows for one
        /// barcode with amounts 1 and 2 and prices 3 and 4 give Amount 3 and Price 3.5.
        /// </summary>
        public DataTable GetQueryData(int statisticType, string struseflag)
        {
            string strSql = "select * from ScanInfo  where 1=1 ";

            if (!struseflag.Equals("*"))
            {
                strSql += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {
                strSql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + strSql + ") a  ";
                strSql += "  order by ID ";
            }
            else
            {
                strSql = " select cBarcode as  Barcode,round(sum(nAmount),2) as Amount ,round(avg(nPrice),2) AS Price from ( " + strSql + ") a group by cBarcode ";
                strSql += "  order by cBarcode ";
            }

            return ClsGlobal.objTempDataConnect.DataQuery(strSql);

        }

        /// <summary>
        /// Overwrites filename inside ClsGlobal.ssFileSaveDir with one "Barcode,Amount,Price" line
        /// per row, so dtData must carry those three columns. An error while writing is logged and
        /// gives false, but the writer is created before the try, so an error opening the file
        /// reaches the caller instead.
        /// </summary>
        public bool ExportText(string filename,DataTable dtData)
        {
            string sFileName = ClsGlobal.ssFileSaveDir + "\\" + filename;
            System.IO.StreamWriter writer = new System.IO.StreamWriter(sFileName, false);
            string temp;
            string txt;
            int itemp;

            try
            {

                foreach (DataRow row in dtData.Rows)
                {
                    txt = string.Empty;
                    itemp = 0;

                    temp = row["Barcode"].ToString();
                    txt = temp + ",";
                    itemp++;

                    temp = row["Amount"].ToString();
                    txt = txt + temp + ",";
                    itemp++;

                    temp = row["Price"].ToString();
                    txt += temp;
                    itemp++;

                    writer.WriteLine(txt);

                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
            return true;
        }

        #endregion
    }
}
