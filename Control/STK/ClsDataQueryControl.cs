using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DBAccess.BRATANIA;
using Boundary.EAI;
using Control.DORREVIK;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace Control.STK
{
    public class ClsDataQueryControl : ClsDataOPControl
    {
        public DataTable getRecordCount()
        {
            // The iif and isnull syntax targets the local store's SQL dialect. A type with no
            // amounts reports 0 instead of null.
            string strsql = "select nOrginType,count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount   from ScanInfo group by nOrginType order by nOrginType";
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }
        /// <summary>
        /// An ntype of 255 (byte.MaxValue) applies no origin-type filter. Each empty string skips
        /// its filter, and "where 1=1" lets every filter start with "and".
        /// </summary>
        public DataTable getconBarcordCount(byte ntype, string barcode, string starttime, string endtime, string selfID, string lotNo)
        {
            string strsql = "select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where 1=1 ";
            if (ntype >= 0 && ntype < byte.MaxValue)
            {
                strsql += "and nOrginType=" + ClsCommon.GetSqlString((int)ntype);
            }
            if (barcode.Length > 0)
            {
                strsql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                strsql += "and cSelfID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                strsql += "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            if (starttime.Length > 0)
            {
                strsql += "and cOPTime>=" + ClsCommon.GetSqlString(starttime);
            }
            if (endtime.Length > 0)
            {
                strsql += "and cOPTime<=" + ClsCommon.GetSqlString(endtime);
            }

            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }
        public DataTable getconGoods(string barcode, string selfID)
        {
            // Lines of one goods ID and barcode are merged. lotcount counts the rows with a
            // non-empty batch, and qty sums all rows.
            string strsql = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, max(cremark) as remark, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount,  max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice, max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM GOODS  where 1=1 ";
            if (barcode.Length > 0)
            {
                strsql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                strsql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            strsql += " GROUP BY cgoodsID, cbarcode order BY cgoodsID, cbarcode";
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }
        public DataTable getconBills(string bill, string barcode, string selfID)
        {
            string strsql = "SELECT cBillNo as Bill,cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount,  max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice, max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM BILLS  where 1=1 ";
            if (bill.Length > 0)
            {
                strsql += "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }
            if (barcode.Length > 0)
            {
                strsql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                strsql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            strsql += " GROUP BY cBillNo,cgoodsID, cbarcode order BY cBillNo,cgoodsID, cbarcode";
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }
        public DataTable getconLots(string barcode, string selfID)
        {
            string strsql = "SELECT cBatch AS Batch,min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate, sum(famount) AS qty FROM GOODS  where 1=1 ";
            if (barcode.Length > 0)
            {
                strsql += "and cbarcode=" + ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                strsql += "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            strsql += " GROUP BY cBatch order BY cBatch";
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }
        /// <summary>
        /// Writes up to 15 goods into data from start and returns the next free offset. With
        /// isBlurQery 1 and no hit, the query is retried with barcode and ID swapped, so a code
        /// typed into either field can match the other column.
        /// </summary>
        public int getconGoodsChar3(bool isLocal, byte[] data, int start, string barcode, string selfID,int isBlurQery)
        {
            int ret = start;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunits = string.Empty;
            double famount = 0;
            double finprice = 0;
            double foutprice = 0;
            double foutprice2 = 0;
            string cbarcode = string.Empty;
            string cgoodsID = string.Empty;
            int nlotcount = 0;
            string strremark = string.Empty;
            byte bremark = 0;
            int iGoodsNum = 0;
            DataTable dt = null;

            if (isLocal)
            {
                dt = getconGoods(barcode, selfID);
            }
            else{
                dt = getDBconGoods(barcode, selfID);
            }
            if (isBlurQery == 1)
            {
                if (dt == null || dt.Rows.Count == 0)
                {
                    if (isLocal)
                    {
                        dt = getconGoods( selfID,barcode );
                    }
                    else
                    {
                        dt = getDBconGoods( selfID,barcode);
                    }
                }
            }
            if (dt != null && dt.Rows.Count>0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        cgoodsID = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        cgoodsID = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        cbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        cbarcode = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        strgoodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        strgoodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        strspec = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        strspec = string.Empty;
                    }

                    if (dr["units"] != null)
                    {
                        strunits = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        strunits = string.Empty;
                    }
                    if (dr["qty"] != null && dr["qty"].ToString().Length > 0)
                    {
                        famount = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        famount = 0;
                    }
                    if (dr["inprice"] != null && dr["inprice"].ToString().Length > 0)
                    {
                        finprice = double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        finprice = 0;
                    }
                    if (dr["outprice"] != null && dr["outprice"].ToString().Length > 0)
                    {
                        foutprice = double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        foutprice = 0;
                    }
                    if (dr["outprice2"] != null && dr["outprice2"].ToString().Length > 0)
                    {
                        foutprice2 = double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        foutprice2 = 0;
                    }
                    
                    if (dr["remark"] != null)
                    {
                        strremark = dr["remark"].ToString();
                        if (!isLocal)
                        {
                            strremark = strremark.Trim();
                        }
                    }

                    if (strremark.Equals("1"))
                    {
                        bremark = 1;
                    }
                    else
                    {
                        bremark = 0;
                    }
                    // The remark flag becomes bit 7 of the byte passed on, so 0x80 when the remark
                    // is "1" and 0 otherwise. Local remarks are compared untrimmed, so "1 " does
                    // not count.
                    bremark = (byte)(bremark * 128);
                    if (dr["lotcount"] != null && dr["lotcount"].ToString().Length > 0)
                    {
                        nlotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        nlotcount = 0;
                    }
 
                    if (isBlurQery == 1)
                    {
                        ret = ClsRealTimeControl.ReturnGoodsInfo3(data, ret, cgoodsID, cbarcode, strgoodsname, strspec, strunits, famount, finprice, foutprice, foutprice2, nlotcount, bremark );
                    
                    }
                    else
                    {
                        // Outside blur mode, a row is emitted only when a barcode or an ID was
                        // given. A query with both empty returns start unchanged.
                        if (barcode.Length > 0)
                        {
                             ret = ClsRealTimeControl.ReturnGoodsInfo3(data, ret, cgoodsID, cbarcode, strgoodsname, strspec, strunits, famount, finprice, foutprice, foutprice2, nlotcount, bremark );
                        }
                        else if (selfID.Length > 0)
                        {
                            ret = ClsRealTimeControl.ReturnGoodsInfo3(data, ret, cgoodsID, cbarcode, strgoodsname, strspec, strunits, famount, finprice, foutprice, foutprice2, nlotcount, bremark );
                        }
                    }                    
                    iGoodsNum++;
                    // Answers carry at most 15 items, whatever the number of matches.
                    if (iGoodsNum >= 15)
                    {
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Writes up to 15 bill lines and returns the next offset. A barcode query sends the ID and
        /// leaves the barcode empty, and an ID query does the reverse, so the terminal gets the
        /// field it does not already know.
        /// </summary>
        public int getconBillsChar(bool isLocal, byte[] data, int start, string bill, string barcode, string selfID)
        {
            int ret = start;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunits = string.Empty;
            double famount = 0;
            double finprice = 0;
            double foutprice = 0;
            double foutprice2 = 0;
            string cbarcode = string.Empty;
            string cgoodsID = string.Empty;
            int nlotcount = 0;
            int iGoodsNum = 0;
            DataTable dt = null;

            if (isLocal)
            {
                dt = getconBills(bill,barcode, selfID);
            }
            else
            {
                dt = getDBconBills(bill, barcode, selfID);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        cgoodsID = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        cgoodsID = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        cbarcode = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        cbarcode = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        strgoodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        strgoodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        strspec = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        strspec = string.Empty;
                    }

                    if (dr["units"] != null)
                    {
                        strunits = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        strunits = string.Empty;
                    }
                    if (dr["qty"] != null && dr["qty"].ToString().Length > 0)
                    {
                        famount = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        famount = 0;
                    }
                    if (dr["inprice"] != null && dr["inprice"].ToString().Length > 0)
                    {
                        finprice = double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        finprice = 0;
                    }
                    if (dr["outprice"] != null && dr["outprice"].ToString().Length > 0)
                    {
                        foutprice = double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        foutprice = 0;
                    }
                    if (dr["outprice2"] != null && dr["outprice2"].ToString().Length > 0)
                    {
                        foutprice2 = double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        foutprice2 = 0;
                    }
                    if (dr["lotcount"] != null && dr["lotcount"].ToString().Length > 0)
                    {
                        nlotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        nlotcount = 0;
                    }

                    if (barcode.Length > 0)
                        {
                            ret = ClsRealTimeControl.ReturnGoodsInfo3(data, ret, cgoodsID, string.Empty, strgoodsname, strspec, strunits, famount, finprice, foutprice, foutprice2, nlotcount, 0 );
                        }
                        else if (selfID.Length > 0)
                        {
                            ret = ClsRealTimeControl.ReturnGoodsInfo3(data, ret, string.Empty, cbarcode, strgoodsname, strspec, strunits, famount, finprice, foutprice, foutprice2, nlotcount, 0 );
                        }
                    iGoodsNum++;
                    if (iGoodsNum >= 15)
                    {
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes up to 15 batches. The batch number, production date and expiry date travel in the
        /// slots named for name, spec and units.
        /// </summary>
        public int getconLotsChar(bool isLocal, byte[] data, int start, string barcode, string selfID)
        {
            int ret = start;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunits = string.Empty;
            double famount = 0;
            int iGoodsNum = 0;
            DataTable dt = null;

            if (isLocal)
            {
                dt = getconLots(barcode, selfID);
            }
            else
            {
                dt = getDBconLots(barcode, selfID);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["Batch"] != null)
                    {
                        strgoodsname = dr["Batch"].ToString().Trim();
                    }
                    else
                    {
                        strgoodsname = string.Empty;
                    }
                    if (dr["ProductDate"] != null)
                    {
                        strspec = dr["ProductDate"].ToString().Trim();
                    }
                    else
                    {
                        strspec = string.Empty;
                    }
                    if (dr["ExpireDate"] != null)
                    {
                        strunits = dr["ExpireDate"].ToString().Trim();
                    }
                    else
                    {
                        strunits = string.Empty;
                    }
                    
                    if (dr["qty"] != null && dr["qty"].ToString().Length > 0)
                    {
                        famount = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        famount = 0;
                    }
                     ret = ClsRealTimeControl.ReturnLotInfo2(data, ret, strgoodsname, strspec, strunits, famount);
                    iGoodsNum++;
                    if (iGoodsNum >= 15)
                    {
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Writes five big-endian 4-byte counts, for origin types 0 to 4, and returns start + 20. A
        /// type with no scans gives 0. Example: 300 scans give 00 00 01 2C.
        /// </summary>
        public int getRecordChar(byte[] data, int start)
        {
            DataTable dt = getRecordCount();
            int ret = start;
            int val1 = 0;
            for (int i = 0; i < 5; i++)
            {
                DataRow[] drs = dt.Select("nOrginType=" + i);
                val1 = 0;
                if (drs.Length > 0)
                {
                    val1 = int.Parse(drs[0]["qty"].ToString());
                }
                data[ret] = (byte)(val1 / 16777216);
                data[ret + 1] = (byte)(val1 / 65536);
                data[ret + 2] = (byte)(val1 / 256);
                data[ret + 3] = (byte)(val1 % 256);

                ret += 4; 

            }
            return ret;
        }
        /// <summary>
        /// Writes the matching scan count and the amount ×100 as two big-endian 4-byte values, 8
        /// bytes in all. Example: an amount of 5.5 becomes 550.
        /// </summary>
        public int getTypeRecordChar(byte[] data, int start,
            byte ntype, string barcode, string starttime, string endtime, string selfID, string lotNo)
        {
            DataTable dt = getconBarcordCount(ntype, barcode, starttime, endtime, selfID,lotNo);
            int ret = start;
            double val1 = 0;
            for (int i = 0; i < 2; i++)
            {
                val1 = 0;
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (dt.Rows[0][i] != null && dt.Rows[0][i].ToString().Length > 0)
                    {
                        string strqty = dt.Rows[0][i].ToString();
                        val1 = double.Parse(strqty);
                        
                    }
                    if (1 == i)
                    {
                        val1 *= 100;

                    }
                }
                int iValue = Convert.ToInt32(val1);
                byte[] bCon = BitConverter.GetBytes(iValue);
                data[ret] = bCon[3];
                data[ret + 1] = bCon[2];
                data[ret + 2] = bCon[1];
                data[ret + 3] = bCon[0];
                ret += 4;
            }
            return ret;
        }
        public DataTable getBillNos()
        {
            string strsql = "select BillNo   from Bill order by BillNo";
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }
        /// <summary>
        /// The first byte holds the total byte length, which is count × 8. It is followed by up to
        /// 7 bill numbers, each made 8 wide by FillString. The byte stays 0 when there are no
        /// bills.
        /// </summary>
        public int getBillNoChar(byte[] data, int start)
        {
            int len = 8;
            int ret = start;
            int iCount = 0;
            data[start] = 0;
            ret++;
            byte[] bt;
            string strbt = string.Empty;
            DataTable dt = getBillNos();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strbt = ClsBitDataControl.FillString(dr[0].ToString().Trim(), len);
                    bt = System.Text.Encoding.Default.GetBytes(strbt);
                    for (int i = 0; i < bt.Length; i++)
                    {
                        data[ret + i] = bt[i];
                    }
                    ret += bt.Length;
                    iCount++;
                    if (iCount >= 7)
                        break;
                }

                data[start] = (byte)(iCount * len);
            }
            return ret;
        }
        /// <summary>
        /// Each bill number is written as a length byte followed by its bytes. The length is capped
        /// at 18 bytes per bill, and at most 10 bills are written.
        /// </summary>
        public int getBillNosChar(byte[] data, int start)
        {
            int ret = start;
            int iCount = 0;
            byte[] bt;
            string strbt = string.Empty;
            DataTable dt = getBillNos();
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strbt = dr[0].ToString().Trim();
                    bt = System.Text.Encoding.Default.GetBytes(strbt);
                    if (bt.Length > 18)
                    {
                        data[ret] = 18;
                    }
                    else
                    {
                        data[ret] = (byte)bt.Length;
                    }
                    ret++;
                    for (int i = 0; i < bt.Length; i++)
                    
                    {
                        if (i >= 18)
                        {
                            break;
                        }
                        data[ret + i] = bt[i];
                    }
                    ret += Math.Min(bt.Length, 18);
                    iCount++;
                    if (iCount >= 10)
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Joins up to 7 bill numbers, each made 8 wide by FillString. Returns an empty string when
        /// there are none.
        /// </summary>
        public string getBillNoStrs()
        {
            int len = 8;
            string strbill=string.Empty;
            DataTable dt = getBillNos();
            int iCount = 0;
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    strbill += ClsBitDataControl.FillString(dr[0].ToString().Trim(), len);
                    iCount++;
                    if (iCount >= 7)
                        break;
                }

            }
            return strbill;
        }
        /// <summary>
        /// Returns the first bill number in sort order, or the literal "NULL" when there are none.
        /// </summary>
        public string getBillNo()
        {

            DataTable dt = getBillNos();
            if (dt != null && dt.Rows.Count > 0)
            {
                return dt.Rows[0][0].ToString().Trim();
            }
            return "NULL";
        }
        /// <summary>
        /// Fills the out parameters from the first matching row only and returns 0. When nothing
        /// matches it returns -1 and puts the not-found text in the name, while the other
        /// parameters keep their passed-in values.
        /// </summary>
        public int getGoodsInfo(bool isLocal, string barcode, string selfID, string lotNo, ref string strgoodname, ref string strspec, ref string strunit, ref double stockqty, ref double inprice, ref double outprice)
        {
            DataTable dt= null;

            if (isLocal)
            {
                dt = getGoodsinfoData(barcode, selfID, lotNo);
            }
            else
            {
                dt = getDBGoodsinfoData(barcode, selfID, lotNo);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt.Rows[0]["cgoodsname"] != null)
                {
                    strgoodname = dt.Rows[0]["cgoodsname"].ToString().Trim();
                }
                if (dt.Rows[0]["cspec"] != null)
                {
                    strspec = dt.Rows[0]["cspec"].ToString().Trim();
                }
                if (dt.Rows[0]["cunits"] != null)
                {
                    strunit = dt.Rows[0]["cunits"].ToString().Trim();
                }
                if (dt.Rows[0]["famount"] != null && dt.Rows[0]["famount"].ToString().Length > 0)
                {
                    stockqty = double.Parse(dt.Rows[0]["famount"].ToString());
                }
                if (dt.Rows[0]["finprice"] != null && dt.Rows[0]["finprice"].ToString().Length > 0)
                {
                    inprice = double.Parse(dt.Rows[0]["finprice"].ToString());
                }
                if (dt.Rows[0]["foutprice_1"] != null && dt.Rows[0]["foutprice_1"].ToString().Length > 0)
                {
                    outprice = double.Parse(dt.Rows[0]["foutprice_1"].ToString());
                }
                return 0;
            }
            else
            {
                strgoodname = BRATENO.Properties.Resources.rsQueryNotFind;

            }
 

            
            return -1;
        }
        /// <summary>
        /// Writes the goods data file in 4096-byte blocks and builds a sorted 16-byte-entry ID
        /// index alongside it. Returns the number of source rows, or -1 when the query gives no
        /// table. Both files are recreated from scratch each call.
        /// </summary>
        public int getGoodsFile(bool  isLocal,string filepathname, string filePathNameIndex)
        {
            DataTable dt = null;
            if (isLocal)
            {
                 dt = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dt = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            } 
           if (dt == null)
            {
                return -1;
            }
            // The default ANSI code page of the running machine decides the byte encoding, so
            // files built on machines with different code pages can differ.
            System.Text.Encoding enc = System.Text.Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);

                }
            }
            catch
            {
            }
            // FileMode.Create truncates any existing file. A failed delete above is therefore
            // ignored on purpose, and the open here still fails if the file is locked.
            FileStream fs = new FileStream(filepathname,FileMode.Create );
            bool bIndex = true;
            FileStream fp = null;
            if (bIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);

                    }
                }
                catch
                {
                }
                fp = new FileStream(filePathNameIndex, FileMode.Create,FileAccess.ReadWrite );
            }
            int nLen=0;
            int nSeq = 0;
            int iLen = 0;
            double famount = 0;
            double finprice = 0;
            double foutprice = 0;
            byte[] btCon;
            byte[] bt;
            byte[] btMove = new byte[4096];
            string strcbarcode = string.Empty;
            string strcgoodsID = string.Empty;
            string strcgoodsname = string.Empty;
            string strcspec = string.Empty;
            string strcunits = string.Empty;
            string str = string.Empty;
            int i;
            int length;
            int nFlag = 0;
            int nFlag1 = 0;
            int nFlag2 = 0;
            int nFlag3 = 0;
            System.Int64 nPos = 0;
            System.Int64 nPos2 = 0;
            System.Int64 nMove = 0;
            int nCounts = 0;
            int nCounts1 = 0;
            int low = 0;
            int mid = 0;
            int high = 0;
            int j = 0;
            foreach (DataRow dr in dt.Rows)
            {
                i = 0;
                strcbarcode = string.Empty;
                strcgoodsID = string.Empty;
                strcgoodsname = string.Empty;
                strcspec = string.Empty;
                strcunits = string.Empty;
                // This fresh 256-byte buffer bounds one record. Barcode, ID, name, spec and units
                // together, after encoding, must stay under about 240 bytes or the writes index
                // past it.
                bt = new byte[256];
                famount = 0;
                finprice = 0;
                foutprice = 0;
                if (dr["cbarcode"] != null)
                {
                    strcbarcode = dr["cbarcode"].ToString();
                    if (!isLocal)
                    {
                        strcbarcode = strcbarcode.Trim();
                    }
                }
                if (dr["cgoodsID"] != null)
                {
                    strcgoodsID = dr["cgoodsID"].ToString();
                    if (!isLocal)
                    {
                        strcgoodsID = strcgoodsID.Trim();
                    }
                }
                if (dr["cgoodsname"] != null)
                {
                    strcgoodsname = dr["cgoodsname"].ToString();
                    if (!isLocal)
                    {
                        strcgoodsname = strcgoodsname.Trim();
                    }
                }
                if (dr["cspec"] != null)
                {
                    strcspec = dr["cspec"].ToString();
                    if (!isLocal)
                    {
                        strcspec = strcspec.Trim();
                    }
                }
                if (dr["cunits"] != null)
                {
                    strcunits = dr["cunits"].ToString();
                    if (!isLocal)
                    {
                        strcunits = strcunits.Trim();
                    }
                }
                if (dr["famount"] != null && dr["famount"].ToString().Length > 0 )
                {
                    famount = double.Parse(dr["famount"].ToString());
                    famount *= 100;
                }
                if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                {
                    finprice = double.Parse(dr["finprice"].ToString());
                    finprice *= 100;
                }
                if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                {
                    foutprice = double.Parse(dr["foutprice_1"].ToString());
                    foutprice *= 100;
                }
                // The first byte is 0x80 combined with the ID length. The next three bytes hold
                // the barcode, name+spec and unit lengths. Each length slot is rewritten below as
                // byte count + 1 when its text is present, and the + 1 covers the zero terminator.
                nLen = strcgoodsname.Length + strcspec.Length;
                bt[i] = 0x80;
                nFlag = i;
                bt[i] = (byte)(bt[i] ^ strcgoodsID.Length);
                i++;
                bt[i] = (byte)strcbarcode.Length;
                nFlag1 = i;
                i++;
                bt[i] = (byte)nLen;
                nFlag2 = i;
                i++;
                bt[i] = (byte)strcunits.Length;
                nFlag3 = i;
                i++;
               
                
                 // Prices and quantity were scaled by 100 above and are stored as big-endian
                 // 32-bit integers. For example, 12.34 becomes 1234 and is written as 00 00 04 D2.
                 // Convert.ToInt32 rounds halves to even and throws above 21474836.47 after
                 // scaling.
                 int iValue = Convert.ToInt32(finprice);
                btCon = BitConverter.GetBytes(iValue);
                bt[i] = btCon[3];
                bt[i+1] = btCon[2];
                bt[i+2] = btCon[1];
                bt[i+3] = btCon[0];
                i+=4;
               
                 iValue = Convert.ToInt32(foutprice);
                btCon = BitConverter.GetBytes(iValue);
                bt[i] = btCon[3];
                bt[i+1] = btCon[2];
                bt[i+2] = btCon[1];
                bt[i+3] = btCon[0];
                i += 4;
               
                 iValue = Convert.ToInt32(famount);
                btCon = BitConverter.GetBytes(iValue);
                bt[i] = btCon[3];
                bt[i + 1] = btCon[2];
                bt[i + 2] = btCon[1];
                bt[i + 3] = btCon[0];
                i += 4;

                // The variable parts follow in fixed order: barcode, ID, name+spec, units. Each
                // part is zero-terminated and is present only when its text is non-empty, so a
                // reader must use the length slots to know which parts exist.
                if (strcbarcode.Length > 0)
                {
                    btCon = enc.GetBytes(strcbarcode);
                    bt[nFlag1] = (byte)(btCon.Length + 1);
                    for (length = 0; length < btCon.Length; length++)
                    {
                        bt[i + length] = btCon[length];
                    }
                    i += btCon.Length;
                    bt[i] = 0;
                    i++;
                }

                // The header byte is rebuilt from 0x80 using the encoded byte count + 1, not the
                // character count. These differ when the default ANSI code page uses multi-byte
                // characters.
                if (strcgoodsID.Length > 0)
                {
                    btCon = enc.GetBytes(strcgoodsID);
                    bt[nFlag] = 0x80;
                    bt[nFlag] = (byte)(bt[nFlag] ^ (byte)(btCon.Length + 1));

                    for (length = 0; length < btCon.Length; length++)
                    {
                        bt[i + length] = btCon[length];
                    }
                    i += btCon.Length;
                    bt[i] = 0;
                    i++;
                }

                // Name and spec are joined into one field by a space byte and a byte of value 7.
                // The length slot counts the encoded bytes of both plus these two separators plus
                // the terminator.
                if (nLen > 0)
                {
                    btCon = enc.GetBytes(strcgoodsname);
                    for (length = 0; length < btCon.Length; length++)
                    {
                        bt[i + length] = btCon[length];
                    }
                    nLen = btCon.Length;
                    i += btCon.Length;

                    bt[i] = (byte)0x20;
                    i++;
                    nLen++;

                    bt[i] = (byte)7;
                    i++;
                    nLen++;

                    btCon = enc.GetBytes(strcspec);
                    for (length = 0; length < btCon.Length; length++)
                    {
                        bt[i + length] = btCon[length];
                    }
                    nLen += btCon.Length;
                    i += btCon.Length;

                    bt[nFlag2] = (byte)(nLen+1);

                    bt[i] = 0;
                    i++;
                }

                if (strcunits.Length > 0)
                {
                    btCon = enc.GetBytes(strcunits);
                    bt[nFlag3] = (byte)(btCon.Length+1);
                    for (length = 0; length < btCon.Length; length++)
                    {
                        bt[i + length] = btCon[length];
                    }
                    i += (btCon.Length);
                    bt[i] = 0;
                    i++;
                }

                if (bIndex)
                {
                    btCon = new byte[14];
                    // Before each goods record is written, its ID is inserted into the index file
                    // in sorted position. Each index entry is 16 bytes: the ID's bytes padded with
                    // zeros to 14, then the 2-byte big-endian number of the 4096-byte block that
                    // holds the record. For example, an ID in block 3 ends with 00 03.
                    nPos2 = fp.Length;
                    // The index holds only whole 16-byte entries, so its length divided by 16 is
                    // the number of IDs already inserted. It is zero for the first row, which
                    // makes the search below fall through to position 0.
                    nCounts1 = (int)nPos2 / 16;
                    nCounts = 0;
                    low = 0;
                    high = nCounts1  - 1;
                    if (high <= low)
                    {
                        high = low;
                    }
                    mid = (low + high) / 2;
                    // This is a binary search over the entries, sorted by ID length and then by
                    // text. The trailing zero padding is removed before comparing, so a stored ID
                    // compares against the new ID with the same length. On a match, mid moves one
                    // past it, so the new entry goes after the equal one.
                    do
                    {
                        fp.Seek(mid * 16, System.IO.SeekOrigin.Begin);
                        fp.Read(btCon, 0, 14);
                        str = enc.GetString(btCon);
                        str = str.Replace("\0", "");
                        if (strcgoodsID.Length == str.Length &&  strcgoodsID.Equals(str))
                        {
                            mid++;
                            break;
                        }
                        else if ( strcgoodsID.Length < str.Length ||  (strcgoodsID.Length == str.Length && strcgoodsID.CompareTo(str)<0))
                        {
                            if (high <= low)
                            {
                                break;
                            }
                            high = mid - 1;
                            if (high <= low)
                            {
                                high = low;
                            }
                            mid = (low + high) / 2;

                            if (mid > high)
                            {
                                mid = high;
                            }
                        }
                        else
                        {
                            if (high <= low)
                            {
                                mid++;
                                break;
                            }
                            low = mid + 1;
                            if (high <= low)
                            {
                                low = high;
                            }
                            mid = (low + high) / 2;

                            if (mid < low)
                            {
                                mid = low;
                            }
                        }
                        if (high < mid || mid < low)
                        {
                            break;
                        }
                        nCounts++;
                    }
                    while (nCounts < nCounts1);
                    // Clamp the insertion slot to 0..count, so an insert at the very end appends
                    // instead of writing past the data.
                    if (mid > nCounts1)
                    {
                        mid = nCounts1;
                    }
                    if (mid < 0)
                    {
                        mid = 0;
                    }
                    
                    // Open a 16-byte gap at the slot by moving the tail back one entry. The copy
                    // runs in chunks of at most 4096 bytes, from the end of the file toward the
                    // slot, so no chunk overwrites bytes that have not been moved yet. Example:
                    // with 10 entries and slot 4, the 96 bytes at offset 64 move to offset 80.
                    if (mid * 16 < nPos2)
                    {
                          nMove = nPos2;
                          nCounts = 0;
                        for (; ; )
                        {
                            if (nMove - mid * 16 > 4096)
                            {
                                iLen = 4096;
                                nMove -= 4096;
                            }
                            else
                            {
                                iLen = (int)nMove - mid * 16;
                                nMove = (System.Int64)mid * 16;
                            }
                            
                            if (iLen <= 0)
                            {
                                break;
                            }
                            fp.Seek(nMove, System.IO.SeekOrigin.Begin);
                            fp.Read(btMove, 0, iLen);
                            fp.Seek(nMove + 16, System.IO.SeekOrigin.Begin);
                            fp.Write(btMove, 0, iLen);
                            nCounts++;
                        }
                    }
                    fp.Seek(mid * 16, System.IO.SeekOrigin.Begin);
                    btCon = enc.GetBytes(strcgoodsID);
                    iLen = Math.Min(btCon.Length, 14);
                    fp.Write(btCon, 0, iLen);
                    for (j = iLen; j < 14; j++)
                    {
                        fp.WriteByte(0);
                    }
                    // The block number is the sequence of the 4096-byte data block this record
                    // lands in, the next one when the record does not fit the current block. It
                    // is stored high byte first, so it holds at most 65535 blocks.
                    iLen = (nPos + i > 4096) ? nSeq + 1 : nSeq;
                    fp.WriteByte((byte)(iLen / 256));
                    fp.WriteByte((byte)(iLen % 256));
                }
                // A record never straddles a 4096-byte block boundary. If it does not fit, the
                // rest of the block is padded with zeros, the record starts the next block, and
                // the block sequence advances. Example: at nPos 4000 with a 120-byte record, 96
                // zero bytes are written and nPos becomes 120.
                if (nPos+i > 4096)
                {
                    for (j = 0; j < 4096 - nPos; j++)
                    {
                        fs.WriteByte(0);
                    }
                     fs.Write(bt, 0, i);
                    nPos = i;
                    nSeq++;
                }
                else
                {
                    fs.Write(bt, 0, i);
                    nPos += i;
                }

            }
            fs.Flush();
            fs.Close();
            if (bIndex)
            {
                fp.Flush();
                fp.Close();
            }
            return dt.Rows.Count;
        }
        /// <summary>
        /// Writes three files from the goods table: the record file, a lot file and an ID index.
        /// Record offsets in the lot and index files are absolute byte positions in the record
        /// file. Returns the row count, -1 when there is no table, or -2 after logging a write
        /// error.
        /// </summary>
        public int getGoodsFileIndex(bool isLocal, string filepathname, string filePathNameIndex,string filepathnameLot)
        {
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dt = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dt == null)
            {
                return -1;
            }
            System.Text.Encoding enc = System.Text.Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);

                }
            }
            catch
            {
            }
            FileStream fs = new FileStream(filepathname,FileMode.Create );
            bool bIndex = true;
            bool bLots = true;

            FileStream fp = null;
            FileStream fpLot = null;

            List<GoodsIndex> lstIndex = null;
            GoodsIndex gdsIndex;
            if (bIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);

                    }
                }
                catch
                {
                }
                lstIndex = new List<GoodsIndex>();
            }
            string strLotNo = string.Empty;
            List<GoodsLot> lstLots = null;
            GoodsLot lot;

            if (bLots)
            {
                try
                {
                    if (File.Exists(filepathnameLot))
                    {
                        File.Delete(filepathnameLot);

                    }
                }
                catch
                {
                }
                lstLots = new List<GoodsLot>();
            }
            int iLen = 0;
            int nItem = 0;
            int nSeq = 0;
            int nLen = 0;
            int iLenName = 0;
            int iLenSpec = 0;
            double famount = 0;
            double finprice = 0;
            double foutprice = 0;
            byte[] btCon;
            // One shared 1024-byte buffer holds a single goods, lot or index record, and it is
            // cleared before each new record starts.
            byte[] bt = new byte[1024];
            string strcbarcode = string.Empty;
            string strcgoodsID = string.Empty;
            string strcgoodsname = string.Empty;
            string strcspec = string.Empty;
            string strcunits = string.Empty;
            string str = string.Empty;
            string strLastBarcode = string.Empty;
            string strLastGoodsID = string.Empty;
            string strLastLot = string.Empty;
            int i;
            int length;
            int nFlag = 0;
            int nFlag1 = 0;
            int nFlag2 = 0;
            int nFlag3 = 0;
            System.Int64 nPos = 0;
            int nCounts = 0;
            int j = 0;
            int nIndex = 0;
            int nIndexStart = 0;
            // The cap, in encoded bytes, applied to goods names in the record file.
            int nSNLen = 36;
            string strProductDate=string.Empty;
            string strExpireDate = string.Empty;
            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    i = 0;
                    strcbarcode = string.Empty;
                    strcgoodsID = string.Empty;
                    strcgoodsname = string.Empty;
                    strcspec = string.Empty;
                    strcunits = string.Empty;
                    strLotNo = string.Empty;
                    strProductDate = string.Empty;
                    strExpireDate = string.Empty;
        
                    Array.Clear(bt, 0, bt.Length);
                    finprice = 0;
                    foutprice = 0;
                    famount = 0;
                    if (dr["cbarcode"] != null)
                    {
                        strcbarcode = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strcbarcode = strcbarcode.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        strcgoodsID = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strcgoodsID = strcgoodsID.Trim();
                        }
                    }
                    if (dr["cbatch"] != null)
                    {
                        strLotNo = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strLotNo = strLotNo.Trim();
                        }
                    }
                    if (dr["cgoodsname"] != null)
                    {
                        strcgoodsname = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strcgoodsname = strcgoodsname.Trim();
                        }
                    }
                    if (dr["cspec"] != null)
                    {
                        strcspec = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strcspec = strcspec.Trim();
                        }
                    }
                    if (dr["cunits"] != null)
                    {
                        strcunits = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strcunits = strcunits.Trim();
                        }
                    }
                    if (dr["cProductDate"] != null)
                    {
                        strProductDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strProductDate = strProductDate.Trim();
                        }
                    }
                    if (dr["cExpireDate"] != null)
                    {
                        strExpireDate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strExpireDate = strExpireDate.Trim();
                        }
                    }
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        famount = double.Parse(dr["famount"].ToString());
                        famount *= 100;
                    }
                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        finprice = double.Parse(dr["finprice"].ToString());
                        finprice *= 100;
                    }
                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        foutprice = double.Parse(dr["foutprice_1"].ToString());
                        foutprice *= 100;
                    }
                    // nItem counts distinct goods. It advances whenever barcode or ID differs from
                    // the previous row, so rows for one item must arrive consecutively or the item
                    // gets more than one number. The first row always advances it, because the
                    // last values start empty.
                    if (!strcbarcode.Equals(strLastBarcode) || !strcgoodsID.Equals(strLastGoodsID))
                    {
                        nItem++;
                    }
                    if (bLots)
                    {
                        // Every row with a batch number yields one lot entry tagged with the
                        // current item number. This includes the repeat rows of an item, which
                        // write no goods record.
                        if (strLotNo.Length > 0)
                        {
                            
                            lot = new GoodsLot(strcgoodsID, strLotNo, famount, nItem, strProductDate, strExpireDate);
                            lstLots.Add(lot);
                        }
                    }
                    
                    // Only the first row of each item writes a goods record. Its later batch rows
                    // contribute only to the lot list.
                    if (!strcbarcode.Equals(strLastBarcode) || !strcgoodsID.Equals(strLastGoodsID))
                    {
                        bt[i] = 0x80;
                        nFlag = i;
                        bt[i] = (byte)(bt[i] ^ strcgoodsID.Length);
                        i++;
                        bt[i] = (byte)(strcbarcode.Length);
                        nFlag1 = i;
                        i++;
                        bt[i] = (byte)(strcgoodsname.Length);

                        nFlag2 = i;
                        i++;
                        // In this format the third length slot is the name alone and the fourth is
                        // spec+units. These slots are overwritten below with byte count + 1 once
                        // the text is known.
                        bt[i] = (byte)(strcunits.Length + strcspec.Length);
                        nFlag3 = i;
                        i++;
                        // After the four header bytes come six big-endian 32-bit values: item
                        // number, start offset of the barcode group, in price ×100, out price ×100
                        // and quantity ×100.
                        int iValue = Convert.ToInt32(nItem);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[i] = btCon[3];
                        bt[i + 1] = btCon[2];
                        bt[i + 2] = btCon[1];
                        bt[i + 3] = btCon[0];
                        i += 4;
                        // nIndexStart holds the file offset of the first record that carried this
                        // barcode. Consecutive items sharing a barcode all point back to that
                        // first record.
                        if (!strcbarcode.Equals(strLastBarcode))
                        {
                            strLastBarcode = strcbarcode;
                            nIndexStart = iLen;
                        }
                        iValue = Convert.ToInt32(nIndexStart);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[i] = btCon[3];
                        bt[i + 1] = btCon[2];
                        bt[i + 2] = btCon[1];
                        bt[i + 3] = btCon[0];
                        i += 4;

                        iValue = Convert.ToInt32(finprice);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[i] = btCon[3];
                        bt[i + 1] = btCon[2];
                        bt[i + 2] = btCon[1];
                        bt[i + 3] = btCon[0];
                        i += 4;

                        iValue = Convert.ToInt32(foutprice);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[i] = btCon[3];
                        bt[i + 1] = btCon[2];
                        bt[i + 2] = btCon[1];
                        bt[i + 3] = btCon[0];
                        i += 4;

                        iValue = Convert.ToInt32(famount);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[i] = btCon[3];
                        bt[i + 1] = btCon[2];
                        bt[i + 2] = btCon[1];
                        bt[i + 3] = btCon[0];
                        i += 4;
                        if (strcbarcode.Length > 0)
                        {
                            btCon = enc.GetBytes(strcbarcode);
                            // The barcode length and copy count use characters, while the ID and
                            // name below use encoded bytes. The two agree only for single-byte
                            // text.
                            bt[nFlag1] = (byte)(strcbarcode.Length + 1);
                            for (length = 0; length < strcbarcode.Length; length++)
                            {
                                bt[i + length] = btCon[length];
                            }
                            i += strcbarcode.Length;
                            bt[i] = 0;
                            i++;
                        }

                        if (strcgoodsID.Length > 0)
                        {
                            btCon = enc.GetBytes(strcgoodsID);
                            bt[nFlag] = 0x80;
                            bt[nFlag] = (byte)(bt[nFlag] ^ (byte)(btCon.Length + 1));

                            for (length = 0; length < btCon.Length; length++)
                            {
                                bt[i + length] = btCon[length];
                            }
                            i += btCon.Length;
                            bt[i] = 0;
                            i++;
                            iLenName = btCon.Length;
                        }
                        else
                        {
                            iLenName = 0;
                        }

                        if (strcgoodsname.Length > 0)
                        {
                            btCon = enc.GetBytes(strcgoodsname);
                            // Names are cut to 36 encoded bytes. A cut can fall inside a
                            // multi-byte character, and the length slot then reads 37.
                            if (btCon.Length > nSNLen)
                            {
                                bt[nFlag2] = (byte)(nSNLen + 1);
                                for (length = 0; length < nSNLen; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                i += nSNLen;
                            }
                            else
                            {
                                bt[nFlag2] = (byte)(btCon.Length + 1);
                                for (length = 0; length < btCon.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                i += btCon.Length;
                            }
                            bt[i] = 0;
                            i++;
                            
                        }

                        // Spec and units are always written, separated by a tab byte. This field
                        // is present even when both are empty, in which case it is the tab plus
                        // the terminator with length slot 2.
                        btCon = enc.GetBytes(strcspec);
                        for (length = 0; length < btCon.Length; length++)
                        {
                            bt[i + length] = btCon[length];
                        }
                        iLenSpec = btCon.Length;
                        i += btCon.Length;

                        bt[i] = 9;
                        i++;
                        iLenSpec++;

                        btCon = enc.GetBytes(strcunits);
                        for (length = 0; length < btCon.Length; length++)
                        {
                            bt[i + length] = btCon[length];
                        }
                        i += (btCon.Length);
                        iLenSpec += btCon.Length;

                        bt[nFlag3] = (byte)(iLenSpec + 1);

                        bt[i] = 0;
                        i++;
                        nIndex++;

                        strLastGoodsID = strcgoodsID;
                        strLastBarcode = strcbarcode;
                        // iLen tracks the absolute offset of the next record: block sequence ×
                        // 4096 plus the bytes used in the current block. Example: 2 full blocks
                        // with 300 bytes used gives 8492. On a block change it is reset to the new
                        // block's start before the index entry captures it.
                        if (nPos + i > 4096)
                        {
                            // A barcode run starting with this record begins after the padding.
                            if (nIndexStart == iLen)
                            {
                                nIndexStart = (nSeq + 1) * 4096;
                                btCon = BitConverter.GetBytes(nIndexStart);
                                bt[8] = btCon[3];
                                bt[9] = btCon[2];
                                bt[10] = btCon[1];
                                bt[11] = btCon[0];
                            }
                            for (j = 0; j < 4096 - nPos; j++)
                            {
                                fs.WriteByte(0);
                            }
                            fs.Write(bt, 0, i);
                            nPos = i;
                            nSeq++;
                            iLen = nSeq * 4096;
                            // Only goods with a non-empty ID get an index entry. The entry is
                            // sorted by byte length first, then by text.
                            if (bIndex && iLenName > 0)
                            {
                                gdsIndex = new GoodsIndex(strcgoodsID, iLenName, iLen);
                                lstIndex.Add(gdsIndex);
                            }
                            iLen += i;
                        }
                        else
                        {
                            if (bIndex && iLenName > 0)
                            {
                                gdsIndex = new GoodsIndex(strcgoodsID, iLenName, iLen);
                                lstIndex.Add(gdsIndex);
                            }
                            fs.Write(bt, 0, i);
                            nPos += i;
                            iLen += i;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures are logged and return -2. finally still closes the record file,
                // but the lot and index files are then neither rewritten nor closed here.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }

            if (bLots)
            {

                // Lots are sorted by item number, then by lot number length, then by lot text.
                // Equal item + lot entries thus become adjacent and can be merged.
                fpLot = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);
                lstLots.Sort(0, lstLots.Count, new LotComparer());

                str = string.Empty;
                strLastLot = string.Empty;
                nIndex = 0;
                nSeq = 0;
                nPos = 0;
                i = 0;
                nItem = 0;
                nLen = 1;
                nCounts = 0;
                j = 0;
                iLen = 0;
                nIndexStart = 0;
                try
                {
                    // The loop runs one step past the last lot so that the record still in the
                    // buffer is flushed before leaving.
                    for (int lotindex = 0; lotindex <= lstLots.Count; lotindex++)
                    {

                        if (lotindex < lstLots.Count)
                        {
                            str = lstLots[lotindex].strbm;
                            strLotNo = lstLots[lotindex].strlotno;
                            nItem = lstLots[lotindex].nitemindex;
                            strProductDate = lstLots[lotindex].strProductDate;
                            strExpireDate = lstLots[lotindex].strExpireDate;
                        }
                        // A pending record is written once the item or lot changes. On the first
                        // lot strLastLot is empty, but nIndex is 0 while items start at 1, so the
                        // item test starts the first record.
                        if (lotindex == lstLots.Count || (nItem != nIndex || !strLotNo.Equals(strLastLot) && strLastLot.Length > 0))
                        {
                            if (i > 0)
                            {
                                if (nPos + i > 4096)
                                {
                                    // An item's lots starting here begin after the padding.
                                    if (nIndexStart == iLen)
                                    {
                                        nIndexStart = (nSeq + 1) * 4096;
                                        btCon = BitConverter.GetBytes(nIndexStart);
                                        bt[6] = btCon[3];
                                        bt[7] = btCon[2];
                                        bt[8] = btCon[1];
                                        bt[9] = btCon[0];
                                    }
                                    for (j = 0; j < 4096 - nPos; j++)
                                    {
                                        fpLot.WriteByte(0);
                                    }
                                    fpLot.Write(bt, 0, i);
                                    nPos = i;
                                    nSeq++;
                                    // The lot file uses the same 4096-byte block rule and
                                    // absolute-offset tracking as the record file.
                                    iLen = nSeq * 4096;
                                    iLen += i;
                                }
                                else
                                {
 
                                    fpLot.Write(bt, 0, i);
                                    nPos += i;

                                    iLen += i;
                                }
                            }
                            
                            if (lotindex == lstLots.Count)
                            {
                                break;
                            }
                            
                        }
                        // This is a repeat of the same item and lot. The quantity is summed, and
                        // the total is patched into the 4-byte quantity slot of the record still
                        // in the buffer, so no new record is made.
                        if (nItem == nIndex && strLotNo.Equals(strLastLot))
                        {
                            famount += lstLots[lotindex].nstockqty;
                            int iValue = Convert.ToInt32(famount);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[nFlag3] = btCon[3];
                            bt[nFlag3 + 1] = btCon[2];
                            bt[nFlag3 + 2] = btCon[1];
                            bt[nFlag3 + 3] = btCon[0];
                            nCounts++;
                        }
                        else
                        {
                            i = 0;
                            nCounts = 0;
                            famount = 0;
                            Array.Clear(bt, 0, bt.Length);

                            // A lot record has a fixed first byte, a length byte, then big-endian
                            // item number, lot-file offset of this item's first lot, and quantity
                            // ×100. After these come lot, production date and expiry date,
                            // separated by tabs and ended by a zero.
                            bt[i] = (byte)(208);
                            nFlag = i;
                            i++;
                            bt[i] = (byte)strLotNo.Length;
                            nFlag2 = i;
                            i++;
                            // nIndexStart changes only when the item changes, so all lots of one
                            // item share the offset of that item's first lot record.
                            if (nItem != nIndex)
                            {
                                nIndexStart = iLen;
                            }
                            int iValue = Convert.ToInt32(nItem);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;

                            iValue = Convert.ToInt32(nIndexStart);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;
                            nFlag3 = i;
                            famount = lstLots[lotindex].nstockqty;

                            iValue = Convert.ToInt32(famount);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                        
                            i += 4;
                            btCon = enc.GetBytes(strLotNo);
                            for (length = 0; length < btCon.Length; length++)
                            {
                                bt[i + length] = btCon[length];
                            }
                            iLenName = btCon.Length;
                            i += btCon.Length;

                            bt[i] = 9;
                            i++;
                            iLenName++;

                            btCon = enc.GetBytes(strProductDate);
                            if (btCon.Length > 0)
                            {
                                for (length = 0; length < btCon.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                iLenName += btCon.Length;
                                i += btCon.Length;
                            }

                            bt[i] = 9;
                            i++;
                            iLenName++;

                            btCon = enc.GetBytes(strExpireDate);
                            if (btCon.Length > 0)
                            {
                                for (length = 0; length < btCon.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                iLenName += btCon.Length;
                                i += btCon.Length;
                            }
                            bt[i] = (byte)0;
                            iLenName++;
                            i++;

                            // The length byte counts lot, both tabs, both dates and the
                            // terminator, in encoded bytes. It cannot hold more than 255.
                            bt[nFlag2] = (byte)(iLenName);

                            nCounts++;
                            strLastLot = strLotNo;
                            nIndex = nItem;
                           
                           
                        }

                    }
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fpLot.Flush();
                    fpLot.Close();
                }

            }
            if (bIndex)
            {
                fp = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
                // Index entries are sorted by ID byte length, then by ID text, so equal IDs end up
                // adjacent.
                lstIndex.Sort(0, lstIndex.Count, new InexComparer());

                str = string.Empty;
                strLastGoodsID = string.Empty;
                nSeq = 0;
                nPos = 0;
                i = 0;
                nCounts = 0;
                nLen = 1;
                j = 0;
                iLen = 0;
                try
                {
                    for (int lotindex = 0; lotindex <= lstIndex.Count; lotindex++)
                    {

                        if (lotindex < lstIndex.Count)
                        {
                            str = lstIndex[lotindex].strGoodsNum;
                            
                        }
                        // A record is flushed whenever the ID changes, and once more at the end.
                        // Before the first record strLastGoodsID is empty, which starts a new
                        // record.
                        if (lotindex == lstIndex.Count || (!str.Equals(strLastGoodsID) && strLastGoodsID.Length > 0))
                        {
                            if (i > 0)
                            {
                                if (nPos + i > 4096)
                                {
                                    for (j = 0; j < 4096 - nPos; j++)
                                    {
                                        fp.WriteByte(0);
                                    }
                                    fp.Write(bt, 0, i);
                                    nPos = i;
                                    nSeq++;
                                }
                                else
                                {
                                    fp.Write(bt, 0, i);
                                    nPos += i;
                                }
                            }

                            if (lotindex == lstIndex.Count)
                            {
                                break;
                            }
                            
                        }
                        // Repeats of the same ID add another 4-byte offset to the current record
                        // and raise the count byte at position 1. Example: three goods with one ID
                        // produce a count of 3 followed by 12 offset bytes.
                        if (str.Equals(strLastGoodsID))
                        {
                            bt[nLen] = (byte)(nCounts + 1);
                            int iValue = Convert.ToInt32(lstIndex[lotindex].nIndex);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;
                            nCounts++;
                        }
                        else
                        {
                            i = 0;
                            nCounts = 0;
                           
                            Array.Clear(bt, 0, bt.Length);

                            // The first byte of an index record is 0xC0 combined with the ID's
                            // byte count + 1. Then come the count byte, the ID bytes, a zero and
                            // the big-endian record offsets.
                            bt[i] = (byte)0xc0;
                            nFlag = i;
                            bt[i] ^= (byte)str.Length;
                            i++;
 
                            bt[i] = (byte)1;
                            nLen = i;
                            i++;
                            btCon = enc.GetBytes(str);
                            bt[nFlag] = (byte)0xc0;
                            bt[nFlag] = (byte)(bt[nFlag] ^ (byte)(btCon.Length +1));
                            for (j = 0; j < btCon.Length; j++)
                            {
                                bt[i ]=btCon[j];
                                i++;
                            }
                            
                            bt[i] = 0;
                            i++;

                            int iValue = Convert.ToInt32(lstIndex[lotindex].nIndex);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = (byte)(btCon[3]);
                            bt[i + 1] = (byte)(btCon[2]);
                            bt[i + 2] = (byte)(btCon[1]);
                            bt[i + 3] = (byte)(btCon[0]);
                            i += 4;
                            nCounts++;
                            strLastGoodsID = str;
                        }

                    }
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fp.Flush();
                    fp.Close();
                }

            }
            return dt.Rows.Count;
        }


        /// <summary>
        /// Same three-file output as getGoodsFileIndex. The differences: each record carries a
        /// second out price, and a customer-dependent flag sits in the high bit of the first byte.
        /// Returns the row count, -1 when there is no table, or -2 after logging a write error.
        /// </summary>
        public int getGoodsFileIndex3(bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot)
        {
            DataTable dt = null;
            if (isLocal)
            {
                dt = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dt = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dt == null)
            {
                return -1;
            }
            System.Text.Encoding enc = System.Text.Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);

                }
            }
            catch
            {
            }
            FileStream fs = new FileStream(filepathname,FileMode.Create );
            bool bIndex = true;
            bool bLots = true;

            FileStream fp = null;
            FileStream fpLot = null;

            List<GoodsIndex> lstIndex = null;
            GoodsIndex gdsIndex;
            if (bIndex)
            {
                try
                {
                    if (File.Exists(filePathNameIndex))
                    {
                        File.Delete(filePathNameIndex);

                    }
                }
                catch
                {
                }
                lstIndex = new List<GoodsIndex>();
            }
            string strLotNo = string.Empty;
            List<GoodsLot> lstLots = null;
            GoodsLot lot;

            if (bLots)
            {
                try
                {
                    if (File.Exists(filepathnameLot))
                    {
                        File.Delete(filepathnameLot);

                    }
                }
                catch
                {
                }
 
                lstLots = new List<GoodsLot>();
            }
            int iLen = 0;
            int nItem = 0;
            int nSeq = 0;
            int nLen = 0;
            int iLenName = 0;
            int iLenSpec = 0;
            double famount = 0;
            double finprice = 0;
            double foutprice = 0;
            double foutprice2 = 0;
            byte[] btCon;
            byte[] bt = new byte[1024];
            string strcbarcode = string.Empty;
            string strcgoodsID = string.Empty;
            string strcgoodsname = string.Empty;
            string strcspec = string.Empty;
            string strcunits = string.Empty;
            string str = string.Empty;
            string strLastBarcode = string.Empty;
            string strLastGoodsID = string.Empty;
            string strLastLot = string.Empty;
            string strProductDate = string.Empty;
            string strExpireDate = string.Empty;
            string strremark = string.Empty;

            int i;
            byte bremark = 0;
            int length;
            int nFlag = 0;
            int nFlag1 = 0;
            int nFlag2 = 0;
            int nFlag3 = 0;
            System.Int64 nPos = 0;
            int nCounts = 0;
            int j = 0;
            int nIndex = 0;
            int nIndexStart = 0;
            int nSNLen = 36;

            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    i = 0;
                    strcbarcode = string.Empty;
                    strcgoodsID = string.Empty;
                    strcgoodsname = string.Empty;
                    strcspec = string.Empty;
                    strcunits = string.Empty;
                    strLotNo = string.Empty;
                    strProductDate = string.Empty;
                    strExpireDate = string.Empty;
                    strremark = string.Empty;

                    Array.Clear(bt, 0, bt.Length);
                    finprice = 0;
                    foutprice = 0;
                    foutprice2 = 0;
                    famount = 0;
                    if (dr["cbarcode"] != null)
                    {
                        strcbarcode = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strcbarcode = strcbarcode.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        strcgoodsID = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strcgoodsID = strcgoodsID.Trim();
                        }
                    }
                    if (dr["cbatch"]!= null)
                    {
                        strLotNo = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strLotNo = strLotNo.Trim();
                        }
                    }
                    if (dr["cgoodsname"] != null)
                    {
                        strcgoodsname = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strcgoodsname = strcgoodsname.Trim();
                        }
                    }
                    if (dr["cspec"] != null)
                    {
                        strcspec = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strcspec = strcspec.Trim();
                        }
                    }
                    if (dr["cunits"] != null)
                    {
                        strcunits = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strcunits = strcunits.Trim();
                        }
                    }
                    if (dr["cProductDate"] != null)
                    {
                        strProductDate = dr["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strProductDate = strProductDate.Trim();
                        }
                    }
                    if (dr["cExpireDate"] != null)
                    {
                        strExpireDate = dr["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strExpireDate = strExpireDate.Trim();
                        }
                    }
                    if (dr["cremark"] != null)
                    {
                        strremark = dr["cremark"].ToString();
                        if (!isLocal)
                        {
                            strremark = strremark.Trim();
                        }
                    }

                    // For the defaultCustomerDELIVERY setting, the flag follows the row's remark,
                    // where "1" sets it. For every other customer it is always set. After × 128 it
                    // becomes bit 7 of the record's first byte.
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                    {
                        if (strremark.Equals("1"))
                        {
                            bremark = 1;
                        }
                        else
                        {
                            bremark = 0;
                        }
                    }
                    else
                    {
                        bremark = 1;
                    }
                    bremark = (byte)(bremark*128);
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        famount = double.Parse(dr["famount"].ToString());
                        famount *= 100;
                    }
                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        finprice = double.Parse(dr["finprice"].ToString());
                        finprice *= 100;
                    }
                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        foutprice = double.Parse(dr["foutprice_1"].ToString());
                        foutprice *= 100;
                    }
                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
                    {
                        foutprice2 = double.Parse(dr["foutprice_2"].ToString());
                        foutprice2 *= 100;
                    }
                    if (!strcbarcode.Equals(strLastBarcode) || !strcgoodsID.Equals(strLastGoodsID))
                    {
                        nItem++;
                    }
                    if (bLots)
                    {
                        if (strLotNo.Length > 0)
                        {
                            lot = new GoodsLot(strcgoodsID, strLotNo, famount, nItem, strProductDate, strExpireDate);
                            lstLots.Add(lot);
                        }
                    }

                        if (!strcbarcode.Equals(strLastBarcode) || !strcgoodsID.Equals(strLastGoodsID))
                        {
                            // The flag replaces the fixed 0x80 used by the other format, and it is
                            // reapplied when the ID length is rewritten below.
                            bt[i] = bremark;
                            nFlag = i;
                            bt[i] = (byte)(bt[i] ^ strcgoodsID.Length);

                            i++;
                            bt[i] = (byte)(strcbarcode.Length);
                            nFlag1 = i;
                            i++;
                            bt[i] = (byte)(strcgoodsname.Length);

                            nFlag2 = i;
                            i++;
                            bt[i] = (byte)(strcunits.Length + strcspec.Length);
                            nFlag3 = i;
                            i++;
                            int iValue = Convert.ToInt32(nItem);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;
                            if (!strcbarcode.Equals(strLastBarcode))
                            {
                                strLastBarcode = strcbarcode;
                                nIndexStart = iLen;
                            }
                            iValue = Convert.ToInt32(nIndexStart);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;

                            iValue = Convert.ToInt32(finprice);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;

                            iValue = Convert.ToInt32(foutprice);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;

                            // In this format a second out price ×100 sits between the out price
                            // and the quantity, making seven 4-byte values after the header.
                            iValue = Convert.ToInt32(foutprice2);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;

                            iValue = Convert.ToInt32(famount);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;

                        if (strcbarcode.Length > 0)
                            {
                                btCon = enc.GetBytes(strcbarcode);
                                bt[nFlag1] = (byte)(strcbarcode.Length + 1);
                                for (length = 0; length < strcbarcode.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                i += strcbarcode.Length;
                                bt[i] = 0;
                                i++;
                            }

                            if (strcgoodsID.Length > 0)
                            {
                                btCon = enc.GetBytes(strcgoodsID);
                                bt[nFlag] = bremark;
                                bt[nFlag] = (byte)(bt[nFlag] ^ (byte)(btCon.Length + 1));

                                for (length = 0; length < btCon.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                i += btCon.Length;
                                bt[i] = 0;
                                i++;
                                iLenName = btCon.Length;
                            }
                            else
                            {
                                iLenName = 0;
                            }

                            if (strcgoodsname.Length > 0)
                            {
                                btCon = enc.GetBytes(strcgoodsname);
                                if (btCon.Length > nSNLen)
                                {
                                    bt[nFlag2] = (byte)(nSNLen + 1);
                                    for (length = 0; length < nSNLen; length++)
                                    {
                                        bt[i + length] = btCon[length];
                                    }
                                    i += nSNLen;
                                }
                                else
                                {
                                    bt[nFlag2] = (byte)(btCon.Length + 1);
                                    for (length = 0; length < btCon.Length; length++)
                                    {
                                        bt[i + length] = btCon[length];
                                    }
                                    i += btCon.Length;
                                }
                                bt[i] = 0;
                                i++;

                            }

                            btCon = enc.GetBytes(strcspec);
                            for (length = 0; length < btCon.Length; length++)
                            {
                                bt[i + length] = btCon[length];
                            }
                            iLenSpec = btCon.Length;
                            i += btCon.Length;

                        bt[i] = 9;
                            i++;
                            iLenSpec++;

                            btCon = enc.GetBytes(strcunits);
                            for (length = 0; length < btCon.Length; length++)
                            {
                                bt[i + length] = btCon[length];
                            }
                            i += (btCon.Length);
                            iLenSpec += btCon.Length;

                            bt[nFlag3] = (byte)(iLenSpec + 1);

                            bt[i] = 0;
                            i++;
                            nIndex++;

                            strLastGoodsID = strcgoodsID;
                            strLastBarcode = strcbarcode;
                            if (nPos + i > 4096)
                            {
                                // A barcode run starting with this record begins after the padding.
                                if (nIndexStart == iLen)
                                {
                                    nIndexStart = (nSeq + 1) * 4096;
                                    btCon = BitConverter.GetBytes(nIndexStart);
                                    bt[8] = btCon[3];
                                    bt[9] = btCon[2];
                                    bt[10] = btCon[1];
                                    bt[11] = btCon[0];
                                }
                                for (j = 0; j < 4096 - nPos; j++)
                                {
                                    fs.WriteByte(0);
                                }
                                fs.Write(bt, 0, i);
                                nPos = i;
                                nSeq++;
                                iLen = nSeq * 4096;
                                if (bIndex && iLenName > 0)
                                {
                                    gdsIndex = new GoodsIndex(strcgoodsID, iLenName, iLen);
                                    lstIndex.Add(gdsIndex);
                                }
                                iLen += i;
                            }
                            else
                            {
                                if (bIndex && iLenName > 0)
                                {
                                    gdsIndex = new GoodsIndex(strcgoodsID, iLenName, iLen);
                                    lstIndex.Add(gdsIndex);
                                }
                                fs.Write(bt, 0, i);
                                nPos += i;
                                iLen += i;
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                fs.Flush();
                fs.Close();
            }

            if (bLots)
            {

                fpLot = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);
                lstLots.Sort(0, lstLots.Count, new LotComparer());

                str = string.Empty;
                strLastLot = string.Empty;
                nIndex = 0;
                nSeq = 0;
                nPos = 0;
                i = 0;
                nItem = 0;
                nLen = 1;
                nCounts = 0;
                j = 0;
                iLen = 0;
                nIndexStart = 0;
                try
                {
                for (int lotindex = 0; lotindex <= lstLots.Count; lotindex++)
                {

                    if (lotindex < lstLots.Count)
                    {
                        str = lstLots[lotindex].strbm;
                        strLotNo = lstLots[lotindex].strlotno;
                        nItem = lstLots[lotindex].nitemindex;
                        strProductDate = lstLots[lotindex].strProductDate;
                        strExpireDate = lstLots[lotindex].strExpireDate;
                    }
                    if (lotindex == lstLots.Count || ( nItem != nIndex|| !strLotNo.Equals(strLastLot) && strLastLot.Length>0))
                    {
                        if (i > 0)
                        {
                            if (nPos + i > 4096)
                            {
                                // An item's lots starting here begin after the padding.
                                if (nIndexStart == iLen)
                                {
                                    nIndexStart = (nSeq + 1) * 4096;
                                    btCon = BitConverter.GetBytes(nIndexStart);
                                    bt[6] = btCon[3];
                                    bt[7] = btCon[2];
                                    bt[8] = btCon[1];
                                    bt[9] = btCon[0];
                                }
                                for (j = 0; j < 4096 - nPos; j++)
                                {
                                    fpLot.WriteByte(0);
                                }
                                fpLot.Write(bt, 0, i);
                                nPos = i;
                                nSeq++;
                                iLen = nSeq * 4096;
                                iLen += i;
                            }
                            else
                            {

                                fpLot.Write(bt, 0, i);
                                nPos += i;

                                iLen += i;
                            }
                        }
                        
                        if (lotindex == lstLots.Count)
                        {
                            break;
                        }

                    }
                    if (nItem == nIndex && strLotNo.Equals(strLastLot))
                    {
                        famount += lstLots[lotindex].nstockqty;
                        int iValue = Convert.ToInt32(famount);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[nFlag3] = btCon[3];
                        bt[nFlag3 + 1] = btCon[2];
                        bt[nFlag3 + 2] = btCon[1];
                        bt[nFlag3 + 3] = btCon[0];
                        nCounts++;
                    }
                    else
                    {
                        i = 0;
                        nCounts = 0;
                        famount = 0;
                        Array.Clear(bt, 0, bt.Length);

                        bt[i] = (byte)(208);
                        nFlag = i;

                        i++;
                        bt[i] = (byte)strLotNo.Length;
                        nFlag2 = i;
                        i++;
                        if (nItem != nIndex)
                        {

                            nIndexStart = iLen;
                        }
                        int iValue = Convert.ToInt32(nItem);
                                btCon = BitConverter.GetBytes(iValue);
                                bt[i] = btCon[3];
                                bt[i + 1] = btCon[2];
                                bt[i + 2] = btCon[1];
                                bt[i + 3] = btCon[0];
                                i += 4;

                                iValue = Convert.ToInt32(nIndexStart);
                                btCon = BitConverter.GetBytes(iValue);
                                bt[i] = btCon[3];
                                bt[i + 1] = btCon[2];
                                bt[i + 2] = btCon[1];
                                bt[i + 3] = btCon[0];
                                i += 4;
                                nFlag3 = i;
                        famount=lstLots[lotindex].nstockqty;

                        iValue = Convert.ToInt32(famount);
                        btCon = BitConverter.GetBytes(iValue);
                        bt[i] = btCon[3];
                        bt[i + 1] = btCon[2];
                        bt[i + 2] = btCon[1];
                        bt[i + 3] = btCon[0];

                        i += 4;
                        btCon = enc.GetBytes(strLotNo);
                        for (length = 0; length < btCon.Length; length++)
                        {
                            bt[i + length] = btCon[length];
                        }
                        iLenName = btCon.Length;
                            i += btCon.Length;
                            
                            bt[i] = 9;
                            i++;
                            iLenName++;

                            btCon = enc.GetBytes(strProductDate);
                            if (btCon.Length > 0)
                            {
                                for (length = 0; length < btCon.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                iLenName += btCon.Length;
                                i += btCon.Length;
                            }

                            bt[i] = 9;
                            i++;
                            iLenName++;

                            btCon = enc.GetBytes(strExpireDate);
                            if (btCon.Length > 0)
                            {
                                for (length = 0; length < btCon.Length; length++)
                                {
                                    bt[i + length] = btCon[length];
                                }
                                iLenName += btCon.Length;
                                i += btCon.Length;
                            }
                            bt[i] = (byte)0;
                            iLenName++;
                            i++;

                            bt[nFlag2] = (byte)(iLenName);
                            nIndex = nItem;
                            nCounts++;
                            strLastLot = strLotNo;

                    }

                }

                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fpLot.Flush();
                    fpLot.Close();
                }

            }
            if (bIndex)
            {
                fp = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
                lstIndex.Sort(0, lstIndex.Count, new InexComparer());

                str = string.Empty;
                strLastGoodsID = string.Empty;
                nSeq = 0;
                nPos = 0;
                i = 0;
                nCounts = 0;
                nLen = 1;
                j = 0;
                iLen = 0;
                try
                {
                    // For the defaultCustomerS7433TOOL setting no index records are written. The
                    // index file is still created and left empty.
                    if (!DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerS7433TOOL))
                    {
                    for (int lotindex = 0; lotindex <= lstIndex.Count; lotindex++)
                    {

                        if (lotindex < lstIndex.Count)
                        {
                            str = lstIndex[lotindex].strGoodsNum;

                        }
                        if (lotindex == lstIndex.Count || (!str.Equals(strLastGoodsID) && strLastGoodsID.Length > 0))
                        {
                            if (i > 0)
                            {
                                if (nPos + i > 4096)
                                {
                                    for (j = 0; j < 4096 - nPos; j++)
                                    {
                                        fp.WriteByte(0);
                                    }
                                    fp.Write(bt, 0, i);
                                    nPos = i;
                                    nSeq++;
                                }
                                else
                                {
                                    fp.Write(bt, 0, i);
                                    nPos += i;
                                }
                            }

                            if (lotindex == lstIndex.Count)
                            {
                                break;
                            }

                        }
                        if (str.Equals(strLastGoodsID))
                        {
                            bt[nLen] = (byte)(nCounts + 1);
                            int iValue = Convert.ToInt32(lstIndex[lotindex].nIndex);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = btCon[3];
                            bt[i + 1] = btCon[2];
                            bt[i + 2] = btCon[1];
                            bt[i + 3] = btCon[0];
                            i += 4;
                            nCounts++;
                        }
                        else
                        {
                            i = 0;
                            nCounts = 0;
                            Array.Clear(bt, 0, bt.Length);

                            bt[i] = (byte)0xc0;
                            nFlag = i;
                            bt[i] ^= (byte)str.Length;
                            i++;

                            bt[i] = (byte)1;
                            nLen = i;
                            i++;
                            btCon = enc.GetBytes(str);
                            bt[nFlag] = (byte)0xc0;
                            bt[nFlag] = (byte)(bt[nFlag] ^ (byte)(btCon.Length + 1));
                            for (j = 0; j < btCon.Length; j++)
                            {
                                bt[i] = btCon[j];
                                i++;
                            }

                            bt[i] = 0;
                            i++;

                            int iValue = Convert.ToInt32(lstIndex[lotindex].nIndex);
                            btCon = BitConverter.GetBytes(iValue);
                            bt[i] = (byte)(btCon[3]);
                            bt[i + 1] = (byte)(btCon[2]);
                            bt[i + 2] = (byte)(btCon[1]);
                            bt[i + 3] = (byte)(btCon[0]);
                            i += 4;
                            nCounts++;
                            strLastGoodsID = str;
                        }

                    }
                    }
                }
                catch (Exception ex)
                {
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    fp.Flush();
                    fp.Close();
                }

            }
            return dt.Rows.Count;
        }

        /// <summary>
        /// Any exception is logged and null is returned. strsql is never assigned here, so the
        /// second log line records an empty string.
        /// </summary>
        public DataTable get_BaseDatas(string filetype, bool isLocal)
        {
            string strsql = string.Empty;
            try
            {
                
                DataTable dt = null;
                if (isLocal)
                {
                    dt = getDatasinfoData(filetype,string.Empty , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    dt = getDBDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                return dt;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strsql);
            }

            return null;
        }



        /// <summary>
        /// Index source entry: ID, its encoded byte length and the absolute offset of its goods
        /// record.
        /// </summary>
        private class GoodsIndex
        {
            public string strGoodsNum;
            public int nIndex;
            public int nLen;
            public GoodsIndex(string bm, int len, int index)
            {
                this.strGoodsNum = bm;
                this.nLen = len;
                this.nIndex = index;
            }
        }
        /// <summary>
        /// Orders by length first, so shorter IDs always sort before longer ones. Equal lengths
        /// compare with string.CompareTo, which is culture-sensitive.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                {
                    return x.strGoodsNum.CompareTo (y.strGoodsNum);
                }
              
                return x.nLen - y.nLen ;
            }
        }
        /// <summary>
        /// One batch row. The quantity is already scaled by 100, and the item index ties the row to
        /// its goods record.
        /// </summary>
        private class GoodsLot
        {
            public string strbm;
            public int nbmlen;
            public string strlotno;
            public int nlotlen;
            public double nstockqty;
            public int nitemindex;
            public string strProductDate;
            public string strExpireDate;
            public GoodsLot(string bm, string lotno, double stockqty, int itemindex,string productDate,string ExpireDate)
            {
                this.strbm = bm;
                this.strlotno = lotno;
                this.nbmlen = bm.Length;
                this.nlotlen = this.strlotno.Length;
                this.nitemindex = itemindex;
                this.nstockqty = stockqty;
                this.strProductDate = productDate;
                this.strExpireDate = ExpireDate;
            }
        }
        /// <summary>
        /// Groups lots by item, then orders them by lot number length and text, so identical lots
        /// of one item are adjacent for merging.
        /// </summary>
        private class LotComparer : IComparer<GoodsLot>
        {
            public int Compare(GoodsLot x, GoodsLot y)
            {
                if (x.nitemindex == y.nitemindex)
                {
                    if (x.nlotlen == y.nlotlen)
                    {
                        return x.strlotno.CompareTo(y.strlotno);
                    }
                    return x.nlotlen - y.nlotlen;
                }

                return x.nitemindex - y.nitemindex;
            }
        }
    }
}
