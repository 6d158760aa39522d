/*
 * Exports pending scan rows from the ScanInfo table to text files and then marks what was written
 * as used. ExportFile first runs deleteQueryData, then reads each origin type 0 to 4 through
 * GetQueryData as per-bill totals, and writes one file per type in the format chosen by two
 * ClsParameterControl flags. A type is marked through the private UpdateQueryData only when its
 * file write returns true, and only up to the largest ID that was read. Every call, including the
 * exports, goes through the shared objTempDataConnect connection.
 */
using System;
using System.IO;
using System.Data;

namespace Control.STK
{
    public class ClsCYFileOPControl :ClsFileOPControl
    {
        //导出PC文件
        public bool ExportFile() 
        {
            deleteQueryData(); //先清除一次即将被导入的数据，只保留本批最后一次导入的数据。

            // Neither flag set: each line is the SelfID and the amount.
            if (!ClsParameterControl.isBarcodenum && !ClsParameterControl.isSelfIDBarnum)
            {
                // Origin types are 0 to 4, but type 3 has no case below. Its rows are still read,
                // ok stays true, and they are marked used without being written to any file.
                for (int i = 0; i <= 4; i++)
                {
                    // Statistic type 2 takes the grouped path in GetQueryData, so dt holds
                    // per-bill totals with FID set to the largest ID in each group. Only pending
                    // rows ('N') are read.
                    DataTable dt = GetQueryData(2, i, "N");
                    // A null or empty result skips the type. UpdateQueryData is then not reached,
                    // and it needs at least one row to compute its maximum FID.
                    if (dt != null && dt.Rows.Count != 0)
                    {
                        bool ok = true;
                        switch (i)
                        { 
                            case 0:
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

            // Barcode flag only: each line is the Barcode and the amount.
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

            // SelfID barcode flag only: each line is the Bill, SelfID, Barcode and amount.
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
            // When both flags are set, none of the branches runs, nothing is exported or marked,
            // and the result is still true.
            return true;
        }

        /// <summary>
        ///更新中间表数据
        /// </summary>
        public bool UpdateQueryData(int orginType) 
        {
            // Sets every pending row to used. A negative orginType leaves out the type filter, so
            // all origin types are marked.
            string query = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            if (orginType >= 0)
            {
                query += " and nOrginType = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(orginType);
            }
           
            DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(query);
            return true;
        }

        // Marks only pending rows of one origin type whose ID is not above the largest ID read.
        private bool UpdateQueryData(int orginType, DataTable dtData)
        {
            // The highest group FID is the largest source ID that was read, because the grouped
            // query takes max(ID) per group. Rows of this type inserted after the read have larger
            // IDs and stay 'N'. For example, if maxId is 57, a row with ID 58 waits for the next
            // export.
            int maxId = Convert.ToInt32(dtData.Compute("max(FID)", ""));
            string query = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            query += " and nOrginType = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(orginType);
            query += " and ID <= " + DBAccess.BRATANIA.ClsCommon.GetSqlString(maxId);
            DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(query);
            return true;
        }

        /// <summary>
        ///删除中间表数据
        /// </summary>
        public bool deleteQueryData() 
        {
            // Removing rows already marked 'Y' at the start of each export leaves the table
            // holding only rows still waiting to be sent.
            string query = "delete from  ScanInfo where bUseFlag='Y' ";
            DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(query);
                // Rows with an empty cSelfID take their barcode as SelfID. This runs before
                // GetQueryData, so those rows group and export by barcode value in the SelfID
                // column.
                query = "update ScanInfo set cSelfID =cBarcode  where cSelfID='' ";
                DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(query);
            return true;
        }

        /// <summary>
        ///从中间表中读出前要导出的数据
        /// </summary>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag) 
        {
            // The always-true "1=1" lets each optional filter be appended with " and" whether or
            // not an earlier one was added.
            string querybase = "select * from ScanInfo  where 1=1 ";
            if (orginType >= 0)
            {
                querybase += " and nOrginType = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(orginType);
            }
            // "*" disables the flag filter, so rows are read regardless of bUseFlag.
            if (!struseflag.Equals("*"))
            {
            querybase += " and bUseFlag = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(struseflag.Trim());
            }
            // The filtered select becomes the inner table "a". The outer query renames the columns
            // to the names that the export methods read, such as SelfID, Amount and Bill.
            if (statisticType == 1) //原始明细，未经过合并
            {
                querybase = " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( " + querybase + ") a  ";
                querybase += "  order by ID ";
            }
            else   //按单据号进行合并，数量相加
            {
               // Any other statisticType groups rows that share type, origin type, SelfID, barcode
               // and bill, and sums their amounts. For example, two rows with amounts 3 and 5 and
               // IDs 10 and 12 become one row with Amount 8 and FID 12. Columns outside the group,
               // such as Channel, are not returned.
               querybase = " select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cSelfID as SelfID,cBarcode as Barcode,sum(nAmount) as Amount   from ( " + querybase + ") a group by nType,nOrginType,cSelfID,cBarcode,cBill ";
               querybase += "  order by cBill,nType,nOrginType,cSelfID,cBarcode ";
            }
            return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(querybase);
        }

        /// <summary>
        ///导出出库和入库
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        public bool ExportText(string filename, DataTable dtData) 
        {
            // The file goes into the configured save directory and replaces any earlier file with
            // the same name, because append is false.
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
                    // Each output line is "SelfID,amount", one per grouped row.
                    data = dr["SelfID"].ToString();
                    temp += data + ",";
                    j++;

                    data = dr["Amount"].ToString();
                    double dd;
                    // An amount that cannot be parsed is written as 0 and does not stop the
                    // export.
                    try
                    {
                        dd = double.Parse(data);
                    }
                    catch
                    {
                        dd = 0;
                    }
                    // "f0" writes the amount with no decimals, rounded. For example, 12.7 becomes
                    // "13".
                    data = dd.ToString("f0");
                    temp += data;
                    j++;

                    sw.WriteLine(temp);
                }
            }
            catch (Exception err)
            {
                // Any write error is logged and returns false. Lines already written stay in the
                // file, and ExportFile leaves these rows pending.
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                // The finally block flushes and closes on both success and failure, so the file
                // handle is released before the next type is exported.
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
            // Uses the same path and overwrite rule as ExportText.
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
                    // The line starts with the barcode instead of the SelfID: "Barcode,amount".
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
                    data = dd.ToString("f0");
                    temp += data;
                    j++;

                    sw.WriteLine(temp);

                }
            }
            catch (Exception err)
            {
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
        public bool ExportText3(string filename, DataTable dtData)
        {
            string filesname = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir + "\\" + filename;
            //进行写文件
            StreamWriter sw = new StreamWriter(filesname, false);
            try
            {
                string data = string.Empty;
                string temp = string.Empty;
                int j = 0;
                //eg:B0001,S0001,13010200011236,100							
                foreach (DataRow dr in dtData.Rows)
                {
                    temp = string.Empty;

                    j = 0;
                    // Four fields per line: bill, SelfID, barcode, amount. The first assignment
                    // uses "=", so each line starts fresh.
                    data = dr["Bill"].ToString();
                    temp = data + ",";
                    j++;

                    data = dr["SelfID"].ToString();
                    temp += data + ",";
                    j++;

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
                    // Amount handling matches ExportText: an unparsable value becomes 0, and the
                    // result is rounded to whole units.
                    data = dd.ToString("f0");
                    temp += data;
                    j++;
                    
                    sw.WriteLine(temp);

                }
            }
            catch (Exception err)
            {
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
