using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using DBAccess.BRATANIA;
using Boundary.EAI;
using Control.DORREVIK;
using Common.EAI;
using BRATENO.Properties;
namespace Control.STK
{
    public class Cls787DataQueryControl : ClsDataOPControl
    {
        public DataTable getRecordCount()
        {
            // The iif turns a null sum, which happens when a group has no amounts, into 0.
            string strQuery = "select nOrginType,count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount "
              + "  from ScanInfo group by nOrginType order by nOrginType";
            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        /// <summary>
        /// An ntype of 255 means any origin type. An empty string filter is skipped. The times are
        /// compared as strings, so they need a sortable format.
        /// </summary>
        public DataTable getconBarcordCount(byte ntype, string barcode, string starttime, string endtime, string selfID, string lotNo)
        {
            string strQuery = "select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where 1=1 ";
            if (ntype >= 0 && ntype < 255) { strQuery += "and nOrginType=" + ClsCommon.GetSqlString(ntype); }
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cSelfID=" + ClsCommon.GetSqlString(selfID); }
            if (lotNo.Length > 0) { strQuery += "and cBatch=" + ClsCommon.GetSqlString(lotNo); }
            if (starttime.Length > 0) { strQuery += "and cOPTime>=" + ClsCommon.GetSqlString(starttime); }
            if (endtime.Length > 0) { strQuery += "and cOPTime<=" + ClsCommon.GetSqlString(endtime); }
            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        public DataTable getconGoods(string barcode, string selfID)
        {
            // lotcount counts the rows that have a non-empty batch; qty sums all of them.
            string strQuery = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount,"
              + " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice, "
              + " max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM GOODS "
              + " where 1=1 ";
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cgoodsID=" + ClsCommon.GetSqlString(selfID); }
            strQuery += " GROUP BY cgoodsID, cbarcode order BY cgoodsID, cbarcode";

            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        public DataTable getconBills(string bill, string barcode, string selfID)
        {
            string strQuery = "SELECT cBillNo as Bill,cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount,"
              + " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice, "
              + " max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM BILLS "
              + " where 1=1 ";
            if (bill.Length > 0) { strQuery += "and cBillNo=" + ClsCommon.GetSqlString(bill); }
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cgoodsID=" + ClsCommon.GetSqlString(selfID); }
            strQuery += " GROUP BY cBillNo,cgoodsID, cbarcode order BY cBillNo,cgoodsID, cbarcode";

            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }


        public DataTable getconLots(string barcode, string selfID)
        {
            string strQuery = "SELECT cBatch AS Batch,min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,"
              + " sum(famount) AS qty FROM GOODS "
              + " where 1=1 ";
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cgoodsID=" + ClsCommon.GetSqlString(selfID); }
            strQuery += " GROUP BY cBatch order BY cBatch";
            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        /// <summary>
        /// Appends at most 15 goods results to data starting at start and returns the new end
        /// offset. With fuzzy lookup, when nothing matches it retries with barcode and ID swapped,
        /// so a scanned value is tried as both.
        /// </summary>
        public  int getconGoodsChar3(bool isLocal, byte[] data, int start, string barcode, string selfID, int isBlurQery)
        {
            int nLen = start;
            string strname = string.Empty;
            string strspec = string.Empty;
            string strunits = string.Empty;
            double nqty = 0;
            double ninprice = 0;
            double noutprice = 0;
            double noutprice2 = 0;
            string barcod = string.Empty;
            string goodsid = string.Empty;
            int nLotCount = 0;
            // 一次最多返回15条
            int nMaxSN = 0;
            DataTable datetable = null;
            if (isLocal)
            {
                datetable = getconGoods(barcode, selfID);
            }
            else
            {
                datetable = getDBconGoods( barcode, selfID);
            }
            // The swapped retry runs only in fuzzy mode and only when the first lookup found
            // nothing.
            if (isBlurQery == 1)
            {
                if (datetable == null || datetable.Rows.Count == 0)
                {
                    if (isLocal)
                    {
                        datetable = getconGoods(selfID, barcode);
                    }
                    else
                    {
                        datetable = getDBconGoods(selfID, barcode);
                    }
                }
            }
            if (datetable != null && datetable.Rows.Count > 0)
            {
                foreach (DataRow rows in datetable.Rows)
                {
                    if (rows["goodsID"] != null)
                    {
                        goodsid = rows["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        goodsid = string.Empty;
                    }
                    if (rows["barcode"] != null)
                    {
                        barcod = rows["barcode"].ToString().Trim();
                    }
                    else
                    {
                        barcod = string.Empty;
                    }
                    if (rows["goodsname"] != null)
                    {
                        strname = rows["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        strname = string.Empty;
                    }
                    if (rows["spec"] != null)
                    {
                        strspec = rows["spec"].ToString().Trim();
                    }
                    else
                    {
                        strspec = string.Empty;
                    }
                    if (rows["units"] != null)
                    {
                        strunits = rows["units"].ToString().Trim();
                    }
                    else
                    {
                        strunits = string.Empty;
                    }
                    if (rows["qty"] != null && rows["qty"].ToString().Length > 0)
                    {
                        nqty = Double.Parse(rows["qty"].ToString());
                    }
                    else
                    {
                        nqty = 0;
                    }
                    if (rows["inprice"] != null && rows["inprice"].ToString().Length > 0)
                    {
                        ninprice = Double.Parse(rows["inprice"].ToString());
                    }
                    else
                    {
                        ninprice = 0;
                    }
                    if (rows["outprice"] != null && rows["outprice"].ToString().Length > 0)
                    {
                        noutprice = Double.Parse(rows["outprice"].ToString());
                    }
                    else
                    {
                        noutprice = 0;
                    }
                    if (rows["outprice2"] != null && rows["outprice2"].ToString().Length > 0)
                    {
                        noutprice2 = Double.Parse(rows["outprice2"].ToString());
                    }
                    else
                    {
                        noutprice2 = 0;
                    }
                    if (rows["lotcount"] != null && rows["lotcount"].ToString().Length > 0)
                    {
                        nLotCount = Int32.Parse(rows["lotcount"].ToString());
                    }
                    else
                    {
                        nLotCount = 0;
                    }
                    if (isBlurQery == 1)
                    {
                        nLen = ClsRealTimeControl.ReturnGoodsInfo3(data, nLen, goodsid, barcod, strname, strspec, strunits, nqty, ninprice, noutprice, noutprice2, nLotCount, 0);
                    }
                    else if (barcode.Length > 0)
                    {
                        nLen = ClsRealTimeControl.ReturnGoodsInfo3(data, nLen, goodsid, string.Empty, strname, strspec, strunits, nqty, ninprice, noutprice, noutprice2, nLotCount, 0);
                    }
                    else if (selfID.Length > 0)
                    {
                        nLen = ClsRealTimeControl.ReturnGoodsInfo3(data, nLen, string.Empty, barcod, strname, strspec, strunits, nqty, ninprice, noutprice, noutprice2, nLotCount, 0);
                    }
                    nMaxSN++;
                    // This caps one reply at 15 rows.
                    if (nMaxSN >= 15)
                    {
                        break;
                    }
                }
            }
            return nLen;
        }

        /// <summary>
        /// Fills the ref outputs from the first matching row only and returns 0. When there is no
        /// match, the name is set to the not-found text and -1 is returned, and the other outputs
        /// are left as they were.
        /// </summary>
        public int getGoodsInfo(bool isLocal, string barcode, string selfID, string lotNo, ref string strgoodname, ref string strspec, ref string strunit, ref double stockqty,ref double inprice,ref double outprice)
        {
            DataTable dtable = null;
            if (isLocal)
            {
                dtable = getGoodsinfoData(barcode, selfID, lotNo);
            }
            else
            {
                dtable = getDBGoodsinfoData(barcode, selfID, lotNo);
            }
            if (dtable != null && dtable.Rows.Count > 0)
            {
                if (dtable.Rows[0]["cgoodsname"] != null)
                {
                    strgoodname = dtable.Rows[0]["cgoodsname"].ToString().Trim();
                }
                if (dtable.Rows[0]["cspec"] != null)
                {
                    strspec = dtable.Rows[0]["cspec"].ToString().Trim();
                }
                if (dtable.Rows[0]["cunits"] != null)
                {
                    strunit = dtable.Rows[0]["cunits"].ToString().Trim();
                }
                if (dtable.Rows[0]["famount"] != null && dtable.Rows[0]["famount"].ToString().Length > 0)
                {
                    stockqty = Double.Parse(dtable.Rows[0]["famount"].ToString());
                }
                if (dtable.Rows[0]["finprice"] != null && dtable.Rows[0]["finprice"].ToString().Length > 0)
                {
                    inprice = Double.Parse(dtable.Rows[0]["finprice"].ToString());
                }
                if (dtable.Rows[0]["foutprice_1"] != null && dtable.Rows[0]["foutprice_1"].ToString().Length > 0)
                {
                    outprice = Double.Parse(dtable.Rows[0]["foutprice_1"].ToString());
                }
                return 0;
            }
            else
            {
                strgoodname = Resources.rsQueryNotFind;
                return -1;
            }
        }

        /// <summary>
        /// Returns null on an error, which callers treat as having no data (-1).
        /// </summary>
        public DataTable get_BaseDatas(string filetype, bool isLocal)
        {
            string strQuery = string.Empty;
            try
            {
                DataTable dt = null;
                if (isLocal)
                {
                    dt = getDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    dt = getDBDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }
                return dt;
            }
            catch (System.Exception err)
            {
                ClsFormInfo.LogError(err);
                ClsFormInfo.LogInfo(strQuery);
            }
            return null;
        }

        /// <summary>
        /// Writes all bills from the filetype source into one file, one bill per block group.
        /// Returns the number of rows, -1 when there is no data, -2 on a write error, and -3 when
        /// the file or folder cannot be prepared.
        /// </summary>
        public int get_BillFile(byte ctype,string filetype, bool isLocal, string path, string filepathname)
        {
            DataTable dataset = null;
            dataset = get_BaseDatas(filetype, isLocal);
            if (dataset == null)
            {
                return -1;
            }
            //创建文件
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
                else if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch (System.Exception err)
                    {
                        ClsFormInfo.LogError(err);
                        ClsFormInfo.LogInfo(path);
                        return -3;
                    }
                }
            }
            catch (System.Exception err)
            {
                ClsFormInfo.LogError(err);
                ClsFormInfo.LogInfo(filepathname);
                return -3;
            }
            Encoding encode = Encoding.Default;
            FileStream pstream = new FileStream(filepathname, FileMode.Create);
            byte[] pb;
            byte[] head = new byte[1024];
            byte[] db = new byte[4096 * 100];//单据体缓冲区
            byte[] ttdb = new byte[4096 * 200];//单据体子表缓冲区
            int nheadlen = 0;
            int ndbLen = 0;
            int nttdbLen = 0;//单据体子表长度
            byte[] strfiledate = new byte[6];
            int nstype = 0;
            int nsn, nOffset, nCount, npos, i, k;
            double nbilamount = 0, nbilpamount = 0, nnum = 0;
            int ntSN = 0;
            string barcode="", goodsID="";
            string strbillID = string.Empty;
            string strstorageID = string.Empty;
            string strcstorageID = string.Empty;
            string strOperID = string.Empty;
            string strOperDate = string.Empty;
            DateTime tmDate;
            int nBills = 0;
            int nDBIndex = 0;
            string strsame = string.Empty;
            DataRow rows = null;
            bool isWrite = false;
            bool isNewBill = false;
            try
            {
                // The loop runs one step past the last row so the final bill is flushed. At ni ==
                // Rows.Count, rows still refers to the last row, but isWrite is set and the break
                // happens before that row is reused.
                for (int ni = 0; ni <= dataset.Rows.Count; ni++)
                {
                    isWrite = false;
                    isNewBill = false;
                    if (ni == dataset.Rows.Count)
                    {
                        isWrite = true;
                    }
                    else
                    {
                        rows = dataset.Rows[ni];
                        strbillID = string.Empty;
                        if (rows["SheetID"] != null)
                        {
                            strbillID = rows["SheetID"].ToString();
                        }
                        // Bills are split on SheetID changes, so the rows must be grouped by
                        // SheetID. A bill ID that shows up again in separate runs produces two
                        // bills.
                        if (!strsame.Equals(strbillID))
                        {
                            isNewBill = true;
                        }
                        if (!strsame.Equals(strbillID) && strsame.Length > 0)
                        {
                            isWrite = true;
                        }
                    }
                    if (isWrite)
                    {
                        //写单据总长度
                        nOffset = nheadlen + ndbLen + nttdbLen;
                        npos = 4;
                        pb = BitConverter.GetBytes(nOffset);
                        head[npos] = pb[3];
                        head[npos + 1] = pb[2];
                        head[npos + 2] = pb[1];
                        head[npos + 3] = pb[0];
                        //写单据子表个数
                        npos = 16;
                        head[npos] = (byte)(nDBIndex / 256);
                        npos++;
                        head[npos] = (byte)(nDBIndex % 256);
                        npos++;
                        // Each detail entry is 16 bytes and begins with an offset relative to the
                        // string area. Adding nheadlen + ndbLen turns it into an offset from the
                        // bill start. Example: header 48, 3 lines (48 bytes), local offset 10
                        // becomes 106.
                        nCount = Convert.ToInt32(ndbLen / 16);
                        nOffset = nheadlen + ndbLen;
                        for (i = 0; i < nCount; i++)
                        {
                            npos = i * 16;
                            nsn = ((int)db[npos]) * 256 * 256 * 256 + ((int)db[npos + 1]) * 256 * 256 + ((int)db[npos + 2]) * 256 + (int)db[npos + 3];
                            nsn += nOffset;
                            pb = BitConverter.GetBytes(nsn);
                            db[npos] = pb[3];
                            db[npos + 1] = pb[2];
                            db[npos + 2] = pb[1];
                            db[npos + 3] = pb[0];
                        }
                        
                        pstream.Write(head, 0, nheadlen);
                        // 写单据头
                        pstream.Write(db, 0, ndbLen);
                        // 写单据体
                        pstream.Write(ttdb, 0, nttdbLen);
                        // 写单据体子表
                        if (ni == dataset.Rows.Count)
                        {
                            break;
                        }
                        //写4K位置；
                        nsn = nheadlen + ndbLen + nttdbLen;
                        npos = nsn % (16 * 256);
                        for (i = 0; i < (16 * 256) - npos; i++)
                        {
                            pstream.WriteByte(0);
                        }
                    }
                    if (isNewBill)
                    {
                        nheadlen = 0;
                        ndbLen = 0;
                        nttdbLen = 0;//单据体子表长度
                        nDBIndex = 0;
                        Array.Clear(head, 0, head.Length);
                        Array.Clear(db, 0, db.Length);//单据体缓冲区
                        Array.Clear(ttdb, 0, ttdb.Length);//单据体子表缓冲区
                        strsame = strbillID;
                        strstorageID = string.Empty;
                        strcstorageID = string.Empty;
                        strOperID = string.Empty;
                        strOperDate = string.Empty;
                        nstype = 0;
                        nbilamount = 0;
                        nbilpamount = 0;
                        if (rows["SheetType"] != null && rows["SheetType"].ToString().Length > 0)
                        {
                            nstype = Int32.Parse(rows["SheetType"].ToString());
                        }
                        if (rows["Amount"] != null && rows["Amount"].ToString().Length > 0)
                        {
                            nbilamount = Double.Parse(rows["Amount"].ToString());
                            nbilamount *= 100;
                        }
                        if (rows["PriceAmount"] != null && rows["PriceAmount"].ToString().Length > 0)
                        {
                            nbilpamount = Double.Parse(rows["PriceAmount"].ToString());
                            nbilpamount *= 100;
                        }
                        if (rows["StoreID"] != null)
                        {
                            strstorageID = rows["StoreID"].ToString();
                        }
                        if (rows["ToStoreID"] != null)
                        {
                            strcstorageID = rows["ToStoreID"].ToString();
                        }
                        if (rows["Operator"] != null)
                        {
                            strOperID = rows["Operator"].ToString();
                        }
                        if (rows["OperDate"] != null)
                        {
                            strOperDate = rows["OperDate"].ToString();
                        }
                        // The header layout is: magic 99 99 99 99, total length (4), header length
                        // (2), ctype, 0xff, row index as SN (4), line count (2), ff ff ff, sheet
                        // type, date YYMMDDhhmmss (6), qty*100 (4), amount*100 (4), then
                        // zero-terminated bill ID, store, target store, and operator, padded to 4
                        // with 0x90.
                        npos = nheadlen;
                        //增加魔数
                        head[npos] = 0x99;
                        npos++;
                        head[npos] = 0x99;
                        npos++;
                        head[npos] = 0x99;
                        npos++;
                        head[npos] = 0x99;
                        npos++;
                        //预留单据总长度、表头长度
                        npos += 6;
                        //增加单据类型
                        head[npos] = ctype;
                        npos++;
                        head[npos] = 0xff;
                        npos++;
                        //增加单据SN
                        nsn = Convert.ToInt32(ni);
                        pb = BitConverter.GetBytes(nsn);
                        head[npos] = pb[3];
                        head[npos + 1] = pb[2];
                        head[npos + 2] = pb[1];
                        head[npos + 3] = pb[0];
                        npos += 4;
                        //增加单据子表个数
                        head[npos] = 0;
                        npos++;
                        head[npos] = 0;
                        npos++;
                        //增加标记
                        head[npos] = 0xff;
                        npos++;
                        head[npos] = 0xff;
                        npos++;
                        head[npos] = 0xff;
                        npos++;
                        //增加单据类型
                        head[npos] = (byte)nstype;
                        npos++;
                        //增加日期（时间）
                        if (strOperDate.Length == 0)
                        {
                            for (nsn = 0; nsn < 6; nsn++)
                            {
                                strfiledate[nsn] = 0;
                            }
                        }
                        else
                        {
                            try
                            {
                                tmDate = DateTime.Parse(strOperDate);
                                strfiledate[0] = (byte)(tmDate.Year % 100);
                                strfiledate[1] = (byte)tmDate.Month;
                                strfiledate[2] = (byte)tmDate.Day;
                                strfiledate[3] = (byte)tmDate.Hour;
                                strfiledate[4] = (byte)tmDate.Minute;
                                strfiledate[5] = (byte)tmDate.Second;
                            }
                            catch
                            {
                                for (nsn = 0; nsn < 6; nsn++)
                                {
                                    strfiledate[nsn] = 0;
                                }
                            }
                        }
                        for (nsn = 0; nsn < strfiledate.Length; nsn++)
                        {
                            head[npos + nsn] = strfiledate[nsn];
                        }
                        npos += 6;
                        // The quantity is stored in hundredths, so 12.5 becomes 1250. Values above
                        // 2,000,000,000 are clamped so Convert.ToInt32 cannot overflow. The amount
                        // has no such clamp.
                        if (nbilamount > 2000000000)
                        {
                            nbilamount = 2000000001;
                        }
                        //增加数量
                        nsn = Convert.ToInt32(nbilamount);
                        pb = BitConverter.GetBytes(nsn);
                        head[npos] = pb[3];
                        head[npos + 1] = pb[2];
                        head[npos + 2] = pb[1];
                        head[npos + 3] = pb[0];
                        npos += 4;
                        //增加金额
                        nsn = Convert.ToInt32(nbilpamount);
                        pb = BitConverter.GetBytes(nsn);
                        head[npos] = pb[3];
                        head[npos + 1] = pb[2];
                        head[npos + 2] = pb[1];
                        head[npos + 3] = pb[0];
                        npos += 4;
                        //写单据ID、库区ID、调入库区ID、操作员
                        if (strbillID.Length > 0)
                        {
                            pb = encode.GetBytes(strbillID);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[npos + k] = pb[k];
                            }
                            npos += pb.Length;
                        }
                        head[npos] = 0;
                        npos++;
                        if (strstorageID.Length > 0)
                        {
                            pb = encode.GetBytes(strstorageID);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[npos + k] = pb[k];
                            }
                            npos += pb.Length;
                        }
                        head[npos] = 0;
                        npos++;
                        if (strcstorageID.Length > 0)
                        {
                            pb = encode.GetBytes(strcstorageID);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[npos + k] = pb[k];
                            }
                            npos += pb.Length;
                        }
                        head[npos] = 0;
                        npos++;
                        if (strOperID.Length > 0)
                        {
                            pb = encode.GetBytes(strOperID);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[npos + k] = pb[k];
                            }
                            npos += pb.Length;
                        }
                        //对齐
                        head[npos] = 0;
                        npos++;
                        // This pads the header to a multiple of 4 with 0x90. When the length is
                        // already aligned, four pad bytes are still added, because the loop runs
                        // from 0 to 3.
                        nsn = npos % 4;
                        for (i = nsn; i < 4; i++)
                        {
                            head[npos] = 0x90;
                            npos++;
                        }
                        nheadlen = npos;
                        // The header length goes big-endian at head[8..9], after the terminators
                        // and padding are known.
                        npos = 8;
                        head[npos] = (byte)(nheadlen / 256);
                        npos++;
                        head[npos] = (byte)(nheadlen % 256);
                        npos++;
                    }
                    barcode = string.Empty;
                    goodsID = string.Empty;
                    nnum = 0;
                    ntSN = 0;
                    if (rows["barcode2"] != null)
                    {
                        barcode = rows["barcode2"].ToString();
                    }
                    if (rows["GoodsID"] != null)
                    {
                        goodsID = rows["GoodsID"].ToString();
                    }
                    if (rows["ASKQty"] != null && rows["ASKQty"].ToString().Length > 0)
                    {
                        nnum = Double.Parse(rows["ASKQty"].ToString());
                        nnum *= 100;
                    }
                    if (rows["SN"] != null && rows["SN"].ToString().Length > 0)
                    {
                        ntSN = Int32.Parse(rows["SN"].ToString());
                    }
                    // Detail entry layout: string offset (4), ff ff ff ff, line SN (2), barcode
                    // length, ID length, qty*100 (4). Barcode and ID go back to back in ttdb with
                    // no terminator, so the reader splits them using the two length bytes.
                    npos = ndbLen;
                    nsn = Convert.ToInt32(nttdbLen);
                    pb = BitConverter.GetBytes(nsn);
                    db[npos] = pb[3];
                    db[npos + 1] = pb[2];
                    db[npos + 2] = pb[1];
                    db[npos + 3] = pb[0];
                    npos += 4;
                    //增加标记
                    db[npos] = 0xff;
                    npos++;
                    db[npos] = 0xff;
                    npos++;
                    db[npos] = 0xff;
                    npos++;
                    db[npos] = 0xff;
                    npos++;
                    //增加流水号
                    db[npos] = (byte)(ntSN / 256);
                    npos++;
                    db[npos] = (byte)(ntSN % 256);
                    npos++;
                    //增加二维码长度、ID长度
                    db[npos] = (byte)barcode.Length;
                    npos++;
                    db[npos] = (byte)goodsID.Length;
                    npos++;
                    //增加数量
                    nsn = Convert.ToInt32(nnum);
                    pb = BitConverter.GetBytes(nsn);
                    db[npos] = pb[3];
                    db[npos + 1] = pb[2];
                    db[npos + 2] = pb[1];
                    db[npos + 3] = pb[0];
                    npos += 4;
                    ndbLen += 16;
                    //写二维码、ID
                    npos = nttdbLen;
                    if (barcode.Length > 0)
                    {
                        pb = encode.GetBytes(barcode);
                        for (k = 0; k < pb.Length; k++)
                        {
                            ttdb[npos + k] = pb[k];
                        }
                        npos += pb.Length;
                    }
                    if (goodsID.Length > 0)
                    {
                        pb = encode.GetBytes(goodsID);
                        for (k = 0; k < pb.Length; k++)
                        {
                            ttdb[npos + k] = pb[k];
                        }
                        npos += pb.Length;
                    }
                    nttdbLen = npos;
                    //计算子表
                    nBills++;
                    nDBIndex++;
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -2;
            }
            finally
            {
                //关闭文件流
                pstream.Flush();
                pstream.Close();
            }
            return dataset.Rows.Count;
        }

        /// <summary>
        /// 生成基础的文件，如供应商文件、客户文件、库区文件、用户文件
        /// </summary>
        /// <param name="ctype">文件类型</param>
        /// <param name="filetype">表头名</param>
        /// <param name="isLocal">获取数据库位置</param>
        /// <param name="path">文件路径</param>
        /// <param name="filepathname">文件路径加文件名</param>
        public int get_BaseFile(byte ctype,string filetype, bool isLocal, string path, string filepathname)
        {
            DataTable dataset = null;
            dataset = get_BaseDatas(filetype, isLocal);
            if (dataset == null)
            {
                return -1;
            }
            //创建文件
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
                else if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch (System.Exception err)
                    {
                        ClsFormInfo.LogError(err);
                        ClsFormInfo.LogInfo(path);
                        return -3;
                    }
                }
            }
            catch (System.Exception err)
            {
                ClsFormInfo.LogError(err);
                ClsFormInfo.LogInfo(filepathname);
                return -3;
            }
            Encoding encode = Encoding.Default;
            FileStream pstream = new FileStream(filepathname, FileMode.Create);
            byte[] pb;
            byte[] head = new byte[1024];
            byte[] db = new byte[32 * 800];
            byte[] ttdb = new byte[32 * 800];
            int nheadlen = 0;
            int ndbLen = 0;
            int nttdbLen = 0;//子表字符串长度
            int npos = 0;
            int nsn, nOffset, nCount, nNamePos, nCompanyPos, i, k;
            string strid, strname, strcompanyID;
            string strfiledate = string.Empty;
            int nbases = 0;
            int nsameSN = 0;
            string strsame = string.Empty;
            DataRow rows = null;
            bool isWrite = false;
            bool isNewBill = false;
            try
            {
                for (int ni = 0; ni <= dataset.Rows.Count; ni++)
                {
                    isWrite = false;
                    isNewBill = false;
                    if (ni == dataset.Rows.Count)
                    {
                        isWrite = true;
                    }
                    else
                    {
                        rows = dataset.Rows[ni];
                        strfiledate = string.Empty;
                        // The group key is a constant, so all rows form one block. isNewBill fires
                        // only on the first row and isWrite only after the last.
                        strfiledate = "TESTTEST";
                        if (!strsame.Equals(strfiledate))
                        {
                            isNewBill = true;
                        }
                        if (!strsame.Equals(strfiledate) && strsame.Length > 0)
                        {
                            isWrite = true;
                        }
                    }
                    if (isWrite)
                    {
                        // The record count goes big-endian at head[4..7]. The header is 8 bytes:
                        // 99 99 99, ctype, count.
                        npos = 4;
                        pb = BitConverter.GetBytes(nsameSN);
                        head[npos] = pb[3];
                        head[npos + 1] = pb[2];
                        head[npos + 2] = pb[1];
                        head[npos + 3] = pb[0];
                        npos += 4;
                        // Each 8-byte entry is [string offset (4), ctype, companyLen, idLen,
                        // nameLen]. The offsets are changed from relative-to-strings to
                        // relative-to-block-start.
                        nCount = Convert.ToInt32(ndbLen / 8);
                        nOffset = nheadlen + ndbLen;
                        for (i = 0; i < nCount; i++)
                        {
                            npos = i * 8;
                            nsn = ((int)db[npos]) * 256 * 256 * 256 + ((int)db[npos + 1]) * 256 * 256 + ((int)db[npos + 2]) * 256 + (int)db[npos + 3];
                            nsn += nOffset;
                            pb = BitConverter.GetBytes(nsn);
                            db[npos] = pb[3];
                            db[npos + 1] = pb[2];
                            db[npos + 2] = pb[1];
                            db[npos + 3] = pb[0];
                        }
                        pstream.Write(head, 0, nheadlen);
                        // 写单据头
                        pstream.Write(db, 0, ndbLen);
                        // 写单据体
                        pstream.Write(ttdb, 0, nttdbLen);
                        // 写单据体子表
                        if (ni == dataset.Rows.Count)
                        {
                            break;
                        }
                        //写4K位置；
                        nsn = nheadlen + ndbLen + nttdbLen;
                        npos = nsn % (4*1024);
                        for (i = 0; i < (4*1024) - npos; i++)
                        {
                            pstream.WriteByte(0);
                        }
                    }
                    if (isNewBill)
                    {
                        nheadlen = 0;
                        ndbLen = 0;
                        nttdbLen = 0;
                        nsameSN = 0;
                        Array.Clear(head, 0, head.Length);
                        Array.Clear(db, 0, db.Length);
                        Array.Clear(ttdb, 0, ttdb.Length);
                        strsame = strfiledate;
                        npos = nheadlen;
                        //增加魔数
                        head[npos] = 0x99;
                        npos++;
                        head[npos] = 0x99;
                        npos++;
                        head[npos] = 0x99;
                        npos++;
                        head[npos] = ctype;
                        npos++;
                        //预留记录个数
                        npos += 4;
                        nheadlen = npos;
                    }
                    strid = string.Empty;
                    strname = string.Empty;
                    strcompanyID = string.Empty;
                    // For user files the name column goes in the company slot and the password
                    // goes in the name slot.
                    if (filetype.Equals(ClsFileFormatControl.FILEUSERS))
                    {
                        if (rows["cusername"] != null)
                        {
                            strcompanyID = rows["cusername"].ToString();
                        }
                        if (rows["cuserID"] != null)
                        {
                            strid = rows["cuserID"].ToString();
                        }
                        if (rows["cuserpassword"] != null)
                        {
                            strname = rows["cuserpassword"].ToString();
                        }
                    }else if (filetype.Equals(ClsFileFormatControl.FILEVENDOR))
                    {
                        if (rows["cvendorID"] != null)
                        {
                            strid = rows["cvendorID"].ToString();
                        }
                        if (rows["cvendorname"] != null)
                        {
                            strname = rows["cvendorname"].ToString();
                        }
                        if (rows["czjf"] != null)
                        {
                            strcompanyID = rows["czjf"].ToString();
                        }
                    }else if (filetype.Equals(ClsFileFormatControl.FILECUSTOMER))
                    {
                        if (rows["ccustomerID"] != null)
                        {
                            strid = rows["ccustomerID"].ToString();
                        }
                        if (rows["ccustomername"] != null)
                        {
                            strname = rows["ccustomername"].ToString();
                        }
                        if (rows["czjf"] != null)
                        {
                            strcompanyID = rows["czjf"].ToString();
                        }
                    }else if (filetype.Equals(ClsFileFormatControl.FILESTOCK))
                    {
                        if (rows["cstorageID"] != null)
                        {
                            strid = rows["cstorageID"].ToString();
                        }
                        if (rows["cstoragename"] != null)
                        {
                            strname = rows["cstoragename"].ToString();
                        }
                        if (rows["czjf"] != null)
                        {
                            strcompanyID = rows["czjf"].ToString();
                        }
                    }
                    npos = ndbLen;
                    nsn = Convert.ToInt32(nttdbLen);
                    pb = BitConverter.GetBytes(nsn);
                    db[npos] = pb[3];
                    db[npos + 1] = pb[2];
                    db[npos + 2] = pb[1];
                    db[npos + 3] = pb[0];
                    npos += 4;
                    db[npos] = ctype;
                    npos++;
                    // 增加简称长度
                    db[npos] = (byte)strcompanyID.Length;
                    nCompanyPos = npos;
                    npos++;
                    db[npos] = (byte)strid.Length;
                    npos++;
                    db[npos] = (byte)strname.Length;
                    nNamePos = npos;
                    npos++;
                    ndbLen += 8;
                    npos = nttdbLen;
                    // The company string is written only when strid is non-empty, and its length
                    // byte is then overwritten with the encoded byte count. The ID length byte
                    // stays a character count.
                    if (strid.Length > 0)
                    {
                        pb = encode.GetBytes(strcompanyID);
                        for (k = 0; k < pb.Length; k++)
                        {
                            ttdb[npos + k] = pb[k];
                        }
                        npos += pb.Length;
                        db[nCompanyPos] = (byte)(pb.Length);
                    }
                    if (strid.Length > 0)
                    {
                        pb = encode.GetBytes(strid);
                        for (k = 0; k < pb.Length; k++)
                        {
                            ttdb[npos + k] = pb[k];
                        }
                        npos += pb.Length;
                    }
                    if (strname.Length > 0)
                    {
                        pb = encode.GetBytes(strname);
                        for (k = 0; k < pb.Length; k++)
                        {
                            ttdb[npos + k] = pb[k];
                        }
                        npos += pb.Length;
                        db[nNamePos] = (byte)(pb.Length);
                    }
                    nttdbLen = npos;
                    nbases++;
                    nsameSN++;
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -2;
            }
            finally
            {
                //关闭文件流
                pstream.Flush();
                pstream.Close();
            }
            return dataset.Rows.Count;
        }

        /// <summary>
        /// Writes the goods file in 4096-byte blocks and, when isIndex is set, writes an ID index
        /// file next to it. Returns the number of source rows, -1 when there is no data, and -2 on
        /// a write error.
        /// </summary>
        public int getGoodsFileIndex4(bool isLocal, string filepathname, string filePathNameIndex)
        {
            DataTable dataset = null;
            if (isLocal)
            {
                dataset = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dataset = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            if (dataset == null)
            {
                return -1;
            }
            Encoding encode = Encoding.Default;
            //创建文件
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
            FileStream pstream = new FileStream(filepathname, FileMode.Create);
            bool isIndex = true;// 如果数据必须排商品编号，但这里可以组合排商品分类，可以自定义关键字生成带索引文件，以加快读取速度
            FileStream indexstream = null;
            List<GoodsIndex> glist = null;
            if (isIndex)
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
                glist = new List<GoodsIndex>();
            }
            GoodsIndex gIndex;
            int nLen = 0;// 商品记录长度
            int nBarPos, nIdPos, nNamePos, nSpecPos, nUnitPos, nPDatePos, nRemarkPos;
            int nCountPos;
            int nsn, i, k;
            double nqty = 0, npri = 0, nopri1 = 0, nopri2 = 0;
            byte[] pb;
            byte[] head = new byte[1024];
            string strbarcode = string.Empty;
            string strgoodsid = string.Empty;
            string strbatch = string.Empty;
            string strgoodsname = string.Empty;
            string strspec = string.Empty;
            string strunits = string.Empty;
            string strpdate = string.Empty;
            string strexdate = string.Empty;
            string strremark = string.Empty;
            string strlastgoods = string.Empty;
            int nIndex = 0;
            int nIdLen = 0;// 商品ID长度
            int nCount = 0;
            int nBlockPos = 0;// 当前4K块已写长度
            int nBlocks = 0;
            // Byte offset in the goods file where the next record starts; it begins at 0 because
            // nBlocks is 0. Offsets are counted from the start of the file, so a record that
            // begins in block 2 at byte 100 has offset 2*4096+100 = 8292.
            int nwPos = nBlocks * 4096; //记录写入位置
            string lastBarcode = string.Empty;
            string lastGoodsID = string.Empty;
            int nlotCount = 0;// 同条码首条记录位置
            int nGoodsLot = 0;
            int nConstLen = 36;// 商品名称最大长度
            try
            {
                foreach (DataRow rows in dataset.Rows)
                {
                    nLen = 0;
                    strbarcode = string.Empty;
                    strgoodsid = string.Empty;
                    strbatch = string.Empty;
                    strgoodsname = string.Empty;
                    strspec = string.Empty;
                    strunits = string.Empty;
                    strpdate = string.Empty;
                    strexdate = string.Empty;
                    strremark = string.Empty;
                    Array.Clear(head, 0, head.Length);
                    nqty = 0;
                    npri = 0;
                    nopri1 = 0;
                    nopri2 = 0;
                    //增加商品条码
                    if (rows["cbarcode"] != null)
                    {
                        strbarcode = rows["cbarcode"].ToString();
                        // Only data from the central database is trimmed. Local values are written
                        // exactly as stored.
                        if (!isLocal)
                        {
                            strbarcode = strbarcode.Trim();
                        }
                    }
                    //增加ID
                    if (rows["cgoodsID"] != null)
                    {
                        strgoodsid = rows["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strgoodsid = strgoodsid.Trim();
                        }
                    }
                    if (rows["cbatch"] != null)
                    {
                        strbatch = rows["cbatch"].ToString();
                        if (!isLocal)
                        {
                            strbatch = strbatch.Trim();
                        }
                    }
                    //增加货品名称
                    if (rows["cgoodsname"] != null)
                    {
                        strgoodsname = rows["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            strgoodsname = strgoodsname.Trim();
                        }
                    }
                    //规格
                    if (rows["cspec"] != null)
                    {
                        strspec = rows["cspec"].ToString();
                        if (!isLocal)
                        {
                            strspec = strspec.Trim();
                        }
                    }
                    //增加基本单位
                    if (rows["cunits"] != null)
                    {
                        strunits = rows["cunits"].ToString();
                        if (!isLocal)
                        {
                            strunits = strunits.Trim();
                        }
                    }
                    // 增加生产日期
                    if (rows["cProductDate"] != null)
                    {
                        strpdate = rows["cProductDate"].ToString();
                        if (!isLocal)
                        {
                            strpdate = strpdate.Trim();
                        }
                    }
                    // 增加有效期
                    if (rows["cExpireDate"] != null)
                    {
                        strexdate = rows["cExpireDate"].ToString();
                        if (!isLocal)
                        {
                            strexdate = strexdate.Trim();
                        }
                    }
                    if (rows["cremark"] != null)
                    {
                        strremark = rows["cremark"].ToString();
                        if (!isLocal)
                        {
                            strremark = strremark.Trim();
                        }
                    }
                    nIndex = 0;
                    nIndex *= 128;
                    //增加库存
                    if (rows["famount"] != null && rows["famount"].ToString().Length > 0)
                    {
                        // Stock and prices are stored as 32-bit big-endian integers in hundredths,
                        // so 3.25 becomes 325. Values above about 21,474,836 make Convert.ToInt32
                        // throw, and the whole file then returns -2.
                        nqty = Double.Parse(rows["famount"].ToString());
                        nqty *= 100;
                    }
                    //增加进价
                    if (rows["finprice"] != null && rows["finprice"].ToString().Length > 0)
                    {
                        npri = Double.Parse(rows["finprice"].ToString());
                        npri *= 100;
                    }
                    //增加出价1
                    if (rows["foutprice_1"] != null && rows["foutprice_1"].ToString().Length > 0)
                    {
                        nopri1 = Double.Parse(rows["foutprice_1"].ToString());
                        nopri1 *= 100;
                    }
                    //增加出价2
                    if (rows["foutprice_2"] != null && rows["foutprice_2"].ToString().Length > 0)
                    {
                        nopri2 = Double.Parse(rows["foutprice_2"].ToString());
                        nopri2 *= 100;
                    }
                    // Rows count as one goods item only while both barcode and goods ID match the
                    // previous row. A new batch of the same goods writes no record, so the rows
                    // should arrive sorted by barcode and ID or duplicates will be written.
                    if (!strbarcode.Equals(lastBarcode) || !strgoodsid.Equals(lastGoodsID))
                    {
                        nGoodsLot++;
                    }
                    if (!strbarcode.Equals(lastBarcode) || !strgoodsid.Equals(lastGoodsID))
                    {
                        //标记，各字段长度
                        head[nLen] = (byte)nIndex;
                        nIdPos = nLen;
                        head[nLen] ^= (byte)strgoodsid.Length;
                        nLen++;
                        head[nLen] = (byte)strbarcode.Length;
                        nBarPos = nLen;
                        nLen++;
                        head[nLen] = (byte)strgoodsname.Length;
                        nNamePos = nLen;
                        nLen++;
                        head[nLen] = (byte)strspec.Length;
                        nSpecPos = nLen;
                        nLen++;
                        head[nLen] = (byte)strunits.Length;
                        nUnitPos = nLen;
                        nLen++;
                        head[nLen] = (byte)strpdate.Length;
                        nPDatePos = nLen;
                        nLen++;
                        head[nLen] = (byte)strremark.Length;
                        nRemarkPos = nLen;
                        nLen++;
                        head[nLen] = 0;
                        nLen++;
                        //增加同条码首条记录位置
                        if (!strbarcode.Equals(lastBarcode))
                        {
                            lastBarcode = strbarcode;
                            nlotCount = nwPos;
                        }
                        nsn = Convert.ToInt32(nlotCount);
                        pb = BitConverter.GetBytes(nsn);
                        head[nLen] = pb[3];
                        head[nLen + 1] = pb[2];
                        head[nLen + 2] = pb[1];
                        head[nLen + 3] = pb[0];
                        nLen += 4;
                        //增加进价
                        nsn = Convert.ToInt32(npri);
                        pb = BitConverter.GetBytes(nsn);
                        head[nLen] = pb[3];
                        head[nLen + 1] = pb[2];
                        head[nLen + 2] = pb[1];
                        head[nLen + 3] = pb[0];
                        nLen += 4;
                        //增加出价1
                        nsn = Convert.ToInt32(nopri1);
                        pb = BitConverter.GetBytes(nsn);
                        head[nLen] = pb[3];
                        head[nLen + 1] = pb[2];
                        head[nLen + 2] = pb[1];
                        head[nLen + 3] = pb[0];
                        nLen += 4;
                        //增加出价2
                        nsn = Convert.ToInt32(nopri2);
                        pb = BitConverter.GetBytes(nsn);
                        head[nLen] = pb[3];
                        head[nLen + 1] = pb[2];
                        head[nLen + 2] = pb[1];
                        head[nLen + 3] = pb[0];
                        nLen += 4;
                        //增加库存数
                        nsn = Convert.ToInt32(nqty);
                        pb = BitConverter.GetBytes(nsn);
                        head[nLen] = pb[3];
                        head[nLen + 1] = pb[2];
                        head[nLen + 2] = pb[1];
                        head[nLen + 3] = pb[0];
                        nLen += 4;
                        // 增加条码字符串
                        if (strbarcode.Length > 0)
                        {
                            pb = encode.GetBytes(strbarcode);
                            // Each length byte counts the stored bytes plus the terminating zero,
                            // so 0 means the field is absent. A 5-byte barcode has length byte 6.
                            head[nBarPos] = (byte)(strbarcode.Length + 1);
                            // Only strbarcode.Length bytes are copied, which is character count
                            // and not encoded byte count. Barcodes are therefore expected to be
                            // single-byte characters under Encoding.Default.
                            for (k = 0; k < strbarcode.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += strbarcode.Length;
                            head[nLen] = 0;
                            nLen++;
                        }
                        // 增加商品ID
                        if (strgoodsid.Length > 0)
                        {
                            pb = encode.GetBytes(strgoodsid);
                            head[nIdPos] = (byte)nIndex;
                            head[nIdPos] ^= (byte)(pb.Length + 1);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += pb.Length;
                            head[nLen] = 0;
                            nLen++;
                            nIdLen = pb.Length;
                        }
                        else
                        {
                            nIdLen = 0;
                        }
                        // 增加商品名称  最大36字节
                        if (strgoodsname.Length > 0)
                        {
                            pb = encode.GetBytes(strgoodsname);
                            // Names longer than 36 encoded bytes are cut to 36 and stored with
                            // length byte 37. The cut can split a double-byte character.
                            if (pb.Length > nConstLen)
                            {
                                head[nNamePos] = (byte)(nConstLen + 1);
                                for (k = 0; k < nConstLen; k++)
                                {
                                    head[nLen + k] = pb[k];
                                }
                                nLen += nConstLen;
                            }
                            else
                            {
                                head[nNamePos] = (byte)(pb.Length + 1);
                                for (k = 0; k < pb.Length; k++)
                                {
                                    head[nLen + k] = pb[k];
                                }
                                nLen += pb.Length;
                            }
                            head[nLen] = 0;
                            nLen++;
                        }
                        //增加规格
                        if (strspec.Length > 0)
                        {
                            pb = encode.GetBytes(strspec);
                            head[nSpecPos] = (byte)(pb.Length + 1);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += pb.Length;
                            head[nLen] = 0;
                            nLen++;
                        }
                        // 增加基本单位
                        if (strunits.Length > 0)
                        {
                            pb = encode.GetBytes(strunits);
                            head[nUnitPos] = (byte)(pb.Length + 1);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += pb.Length;
                            head[nLen] = 0;
                            nLen++;
                        }
                        // 增加生产日期
                        if (strpdate.Length > 0)
                        {
                            pb = encode.GetBytes(strpdate);
                            head[nPDatePos] = (byte)(pb.Length + 1);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += pb.Length;
                            head[nLen] = 0;
                            nLen++;
                        }
                        // 增加备注
                        if (strremark.Length > 0)
                        {
                            pb = encode.GetBytes(strremark);
                            head[nRemarkPos] = (byte)(pb.Length + 1);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += pb.Length;
                            head[nLen] = 0;
                            nLen++;
                        }
                        nCount++;
                        lastGoodsID = strgoodsid;
                        lastBarcode = strbarcode;
                        // 写入文件，超出当前4K块则从下一块开始
                        if (nBlockPos + nLen > 4096)
                        {
                            for (i = 0; i < 4096 - nBlockPos; i++)
                            {
                                pstream.WriteByte(0);
                            }
                            pstream.Write(head, 0, nLen);
                            nBlockPos = nLen;
                            nBlocks++;
                            //记录每4K开始位置
                            nwPos = nBlocks * 4096;
                            if (isIndex && nIdLen > 0)// 0表示商品ID为空
                            {
                                gIndex = new GoodsIndex(strgoodsid, nIdLen, nwPos);
                                glist.Add(gIndex);
                            }
                            nwPos += nLen;
                        }
                        else
                        {
                            // In this branch the index entry is added before the write, so it
                            // records the record's start offset while nwPos still points there.
                            if (isIndex && nIdLen > 0)// 0表示商品ID为空
                            {
                                gIndex = new GoodsIndex(strgoodsid, nIdLen, nwPos);
                                glist.Add(gIndex);
                            }
                            pstream.Write(head, 0, nLen);
                            nBlockPos += nLen;
                            nwPos += nLen;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                //关闭文件流
                pstream.Flush();
                pstream.Close();
            }
            //索引文件
            if (isIndex)
            {
                indexstream = new FileStream(filePathNameIndex, FileMode.Create,FileAccess.ReadWrite);
                glist.Sort(0, glist.Count, new InexComparer());
                strlastgoods = string.Empty;
                nBlocks = 0;
                nBlockPos = 0;
                nLen = 0;
                nCount = 0;
                nCountPos = 1;
                try
                {
                    // The loop runs one step past the list so the last pending entry is flushed
                    // when i == glist.Count.
                    for (i = 0; i <= glist.Count; i++)
                    {
                        if (i <glist.Count)
                        {
                            strgoodsid = glist[i].strGoodsNum;
                        }
                        if (i == glist.Count || (!strgoodsid.Equals(strlastgoods) && strlastgoods.Length > 0))
                        {
                            if (nLen > 0)
                            {
                                // Index entries follow the same rule as goods records and are
                                // never split across a 4096-byte block; a block is padded with
                                // zeros first.
                                if (nBlockPos + nLen > 4096)
                                {
                                    for (k = 0; k < 4096 - nBlockPos; k++)
                                    {
                                        indexstream.WriteByte(0);
                                    }
                                    indexstream.Write(head, 0, nLen);
                                    nBlockPos = nLen;
                                    nBlocks++;
                                }
                                else
                                {
                                    indexstream.Write(head, 0, nLen);
                                    nBlockPos += nLen;
                                }
                            }
                            if (i == glist.Count)
                            {
                                break;
                            }
                        }
                        // Entries are sorted, so equal IDs come next to each other. A repeated ID
                        // adds another 4-byte offset, and the count byte at nCountPos is bumped.
                        // Two records for ID "A1" give count 2 and two offsets.
                        if (strgoodsid.Equals(strlastgoods))
                        {
                            head[nCountPos] = (byte)(nCount + 1);
                            nsn = Convert.ToInt32(glist[i].nIndex);
                            pb = BitConverter.GetBytes(nsn);
                            head[nLen] = pb[3];
                            head[nLen + 1] = pb[2];
                            head[nLen + 2] = pb[1];
                            head[nLen + 3] = pb[0];
                            nLen += 4;
                            nCount++;
                        }
                        else
                        {
                            // A new ID starts a fresh entry with layout [0xc0 ^ (idBytes+1)]
                            // [count] [id bytes, 0] [4-byte big-endian offsets...].
                            nLen = 0;
                            nCount = 0;
                            Array.Clear(head, 0, head.Length);
                            head[nLen] = 0xc0;
                            nIdPos = nLen;
                            head[nLen] ^= (byte)strgoodsid.Length;
                            nLen++;
                            head[nLen] = 1;
                            nCountPos = nLen;
                            nLen++;
                            pb = encode.GetBytes(strgoodsid);
                            head[nIdPos] = 0xc0;
                            head[nIdPos] ^= (byte)(pb.Length + 1);
                            for (k = 0; k < pb.Length; k++)
                            {
                                head[nLen + k] = pb[k];
                            }
                            nLen += pb.Length;
                            head[nLen] = 0;
                            nLen++;
                            nIdLen = pb.Length;
                            nsn = Convert.ToInt32(glist[i].nIndex);
                            pb = BitConverter.GetBytes(nsn);
                            head[nLen] = pb[3];
                            head[nLen + 1] = pb[2];
                            head[nLen + 2] = pb[1];
                            head[nLen + 3] = pb[0];
                            nLen += 4;
                            nCount++;
                            strlastgoods = strgoodsid;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    //关闭文件流
                    indexstream.Flush();
                    indexstream.Close();
                }
            }
            return dataset.Rows.Count;
        }

        /// <summary>
        /// One index entry: a goods ID, its encoded byte length, and the goods-file offset of its
        /// record.
        /// </summary>
        private class GoodsIndex
        {
            public string strGoodsNum;
            public int nIndex;
            public int nLen;
            public GoodsIndex(string bm, int len, int index)
            {
                strGoodsNum = bm;
                nLen = len;
                nIndex = index;
            }
        }

        private class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                // IDs are ordered by encoded length first and by string order after that. For
                // example "9" sorts before "10", because the length is 1 against 2.
                if (x.nLen == y.nLen)//长度相同按商品编号排序
                {
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                }
                else// 按编号长度排序
                {
                    return x.nLen - y.nLen;
                }
            }
        }
    }
}
