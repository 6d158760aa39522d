/*
 * Exports pending scan records from the temporary ScanInfo table to per-bill text files and marks
 * them as exported. ExportFile first deletes rows already flagged Y. Then, for each origin type 0
 * to 4, it reads the pending N rows through GetQueryData, writes types 1 and 2 with ExportTextEX,
 * and flags the rows it read as Y when that succeeds. Rows flagged Y therefore survive one export
 * run and are removed at the start of the next.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections.Generic;

using DBAccess.BRATANIA;
using Entity.STK;
using Boundary.EAI;

namespace Control.STK
{
    public class ClsLANDANIXFileOPControl : ClsFileOPControl
    {
        public bool ExportFile()
        { //下载文件
            deleteQueryData();
            //入库
            for (int i = 0; i <= 4; i++)
            {
                string sfileName = string.Empty;
                DataTable dt = GetQueryData(1, i, "N", sfileName);
                if (dt != null && dt.Rows.Count > 0)
                {
                    bool exported = true;
                    // Only types 1 and 2 produce files. Types 0, 3 and 4 keep exported true, so
                    // their pending rows are flagged Y without any file being written.
                    switch (i)
                    {
                        case 1:
                            exported = ExportTextEX(i, dt);
                            break;
                        case 2:
                            exported = ExportTextEX(i, dt);
                            break;
                    }
                    // Marks only the rows read by the query, and only when the export succeeded.
                    if (exported)
                    {
                        // statisticType 1 orders rows by ID, so the last row holds the highest FID
                        // read. N rows with a higher ID that were not part of this query stay N
                        // for the next run.
                        UpdateExportedData(i, Convert.ToInt64(dt.Rows[dt.Rows.Count - 1]["FID"]));
                    }
                }
            }
            // Returns true even when an export failed. Failures show only in the error log and in
            // rows left as N.
            return true;
        }

        public bool UpdateQueryData(int orginType)
        {
            string sql = "";
            sql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            // A negative origin type drops the type filter and flags every pending row.
            if (orginType >= 0)
            {
                sql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }
        private void UpdateExportedData(int orginType, long maxId)
        {
            string sql = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            sql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            sql += " and ID <= " + maxId.ToString();
            ClsGlobal.objTempDataConnect.DataExecute(sql);
        }
        public bool deleteQueryData()
        {
            string sql = "";
            sql = "delete from  ScanInfo where bUseFlag='Y' ";
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag, string filename)
        {
            string sql = "";
            // The always-true 1=1 lets each optional filter be appended with "and". Passing * as
            // the flag skips the flag filter, and the filename argument is not used.
            sql = "select * from ScanInfo  where 1=1 ";
            if (orginType >= 0)
            {
                sql += " and nOrginType = " + ClsCommon.GetSqlString(orginType);
            }
            if (!struseflag.Equals("*"))
            {
                sql += " and bUseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }

            // Type 1 wraps the filtered rows in a detail select that renames the columns (ID
            // becomes FID) and orders by ID. Any other value groups by bill, type, origin and
            // barcode, sums nAmount and keeps the highest ID as FID.
            if (statisticType == 1)
            {
                sql = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + sql + ") a  ";
                sql = sql + "  order by ID ";

            }
            else
            {
                sql = " select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + sql + ") a group by nType,nOrginType,cBarcode,cBill ";
                sql = sql + "  order by cBill,nType,nOrginType,cBarcode ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(sql);


        }

        public bool ExportTextEX(int i, System.Data.DataTable dtData)
        {
            string sfileName = string.Empty;

            // Type 1 files start with SH and type 2 files with FH, followed by the bill number.
            // For example, bill 1001 of type 1 goes to SH1001.txt in ssFileSaveDir.
            switch (i)
            {
                case 1:
                    sfileName = "SH";
                    break;
                case 2:
                    sfileName = "FH";
                    break;

            }
            string sbillno = string.Empty;
            foreach (System.Data.DataRow dr in dtData.Rows)
            {

                sbillno = dr["Bill"].ToString();
                break;
            }

            string text;
            //生成下载文件名
            string filePath = ClsGlobal.ssFileSaveDir + "\\" + sfileName + sbillno + ".txt";

            // The first file is opened with append false, so a file left from an earlier run is
            // overwritten. openedFiles records every path opened in this call, so a later return
            // to the same path appends instead.
            StreamWriter objStreamWriter = new StreamWriter(filePath, false);//创建文件的构造函数
            List<string> openedFiles = new List<string>();
            openedFiles.Add(filePath);
            try
            {
                int ncountrow = 0;
                text = string.Empty;

                string sdata = string.Empty;
                string sh = string.Empty;


                foreach (System.Data.DataRow dr in dtData.Rows)
                {
                    string s1 = string.Empty;
                    ncountrow = 0;
                    // Starting a new file on each bill change relies on rows being grouped by
                    // bill; if one bill's rows are split, its later rows are appended to the
                    // file opened earlier in this run.
                    if (sbillno != dr["Bill"].ToString())
                    {
                        objStreamWriter.Flush();
                        objStreamWriter.Close();
                        sbillno = dr["Bill"].ToString();

                        filePath = ClsGlobal.ssFileSaveDir + "\\" + sfileName + sbillno + ".txt";

                        bool append = openedFiles.Contains(filePath);
                        if (!append) openedFiles.Add(filePath);
                        objStreamWriter = new StreamWriter(filePath, append);//创建文件的构造函数
                    }
                    dr["Bill"].ToString();
                    ncountrow++;

                    sh = dr["Barcode"].ToString();
                    s1 += sh;
                    ncountrow++;

                    // Each row writes one line holding only its barcode; the other columns are not
                    // written.
                    objStreamWriter.WriteLine(s1);

                }
            }
            catch (Exception ex)
            {
                // On failure the caller leaves the rows unmarked.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Runs on both success and failure, so the last open file is flushed and closed
                // before returning.
                objStreamWriter.Flush();
                objStreamWriter.Close();
            }
            return true;
        }
    }
}
