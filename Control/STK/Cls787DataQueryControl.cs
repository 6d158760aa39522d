/*
 * Runs SQL queries over a temporary data connection and turns goods and base-data tables into byte
 * buffers and binary files. The query methods add optional "and" filters after "where 1=1", and
 * skip any filter whose argument is empty. getconGoodsChar3 and getGoodsInfo use isLocal to choose
 * between local queries and database fetchers, then copy row fields into a caller buffer or into
 * ref parameters. get_BillFile and get_BaseFile both get their rows through get_BaseDatas. Each
 * writes sections made of a header, a table of fixed-size entries and a string area, and fixes
 * entry offsets only when a section is complete. getGoodsFileIndex4 packs goods records into
 * 4096-byte blocks, then writes a separate index sorted with InexComparer that maps each goods ID
 * to its record offsets.
 */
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
    /// <summary>
    /// The class declares no fields of its own, so each result is built only from the rows fetched
    /// inside that call.
    /// </summary>
    public class Cls787DataQueryControl : ClsDataOPControl
    {
        public DataTable getRecordCount()
        {
            // Groups every ScanInfo row by nOrginType. The iif(isnull(...)) turns the null sum of
            // a group with no nAmount values into 0, so Amount is never null.
            string strQuery = "select nOrginType,count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount "
              + "  from ScanInfo group by nOrginType order by nOrginType";
            // Every query in this class runs on ClsGlobal.objTempDataConnect and returns its
            // DataTable as is.
            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        /// <summary>
        /// Totals the count and nAmount of ScanInfo rows that match all non-empty filters. Each
        /// string argument must be non-null, because .Length on null throws NullReferenceException.
        /// An empty string drops that filter.
        /// </summary>
        public DataTable getconBarcordCount(byte ntype, string barcode, string starttime, string endtime, string selfID, string lotNo)
        {
            string strQuery = "select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where 1=1 ";
            // A byte is always >= 0, so only 255 turns the type filter off. Values 0 through 254
            // filter on that type.
            if (ntype >= 0 && ntype < 255) { strQuery += "and nOrginType=" + ClsCommon.GetSqlString(ntype); }
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cSelfID=" + ClsCommon.GetSqlString(selfID); }
            if (lotNo.Length > 0) { strQuery += "and cBatch=" + ClsCommon.GetSqlString(lotNo); }
            // Both time bounds are inclusive, so a row whose cOPTime equals starttime or endtime
            // is counted.
            if (starttime.Length > 0) { strQuery += "and cOPTime>=" + ClsCommon.GetSqlString(starttime); }
            if (endtime.Length > 0) { strQuery += "and cOPTime<=" + ClsCommon.GetSqlString(endtime); }
            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        public DataTable getconGoods(string barcode, string selfID)
        {
            // Returns one row per goods ID and barcode pair. lotcount counts GOODS rows with a
            // non-empty cBatch, qty sums famount over them, and max() picks one value for each
            // descriptive column. Example: rows with batches 'A', '' and 'B' and amounts 2, 3 and
            // 5 give lotcount 2 and qty 10.
            string strQuery = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount,"
              + " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice, "
              + " max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM GOODS "
              + " where 1=1 ";
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cgoodsID=" + ClsCommon.GetSqlString(selfID); }
            // GROUP BY is appended after all filters, so the optional "and" clauses stay inside
            // the WHERE part.
            strQuery += " GROUP BY cgoodsID, cbarcode order BY cgoodsID, cbarcode";

            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        public DataTable getconBills(string bill, string barcode, string selfID)
        {
            // Uses the same aggregation as getconGoods but also groups by bill number, so an item
            // that appears on two bills yields two rows.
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
            // Reports, per batch, the earliest production date, the latest expiry date and the
            // summed quantity. Rows whose cBatch is null fall into one group, separate from rows
            // with an empty batch.
            string strQuery = "SELECT cBatch AS Batch,min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate,"
              + " sum(famount) AS qty FROM GOODS "
              + " where 1=1 ";
            if (barcode.Length > 0) { strQuery += "and cbarcode=" + ClsCommon.GetSqlString(barcode); }
            if (selfID.Length > 0) { strQuery += "and cgoodsID=" + ClsCommon.GetSqlString(selfID); }
            strQuery += " GROUP BY cBatch order BY cBatch";
            return ClsGlobal.objTempDataConnect.DataQuery(strQuery);
        }

        /// <summary>
        /// Writes up to 15 goods records into data, starting at offset start, through
        /// ClsRealTimeControl.ReturnGoodsInfo3, and returns the offset after the last record. With
        /// no matching rows it returns start unchanged. Each call's return value becomes the next
        /// write position, so records sit back to back.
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
                // Local mode runs the GOODS aggregation above; otherwise the database fetcher
                // takes the same two keys.
                datetable = getconGoods(barcode, selfID);
            }
            else
            {
                datetable = getDBconGoods( barcode, selfID);
            }
            // Fuzzy mode: when nothing matches, barcode and selfID are swapped and the query runs
            // again, so a code typed into the wrong field can still be found. Example: barcode
            // '123' with selfID '' that matches no barcode is retried as goods ID '123'.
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
                    // A database null in a DataRow is DBNull, not null, and its ToString() is
                    // empty. Together with the Length tests below, this turns null columns into
                    // empty strings or 0.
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
                        // Double.Parse throws on non-numeric text. No catch exists in this method,
                        // so such an exception reaches the caller.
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
                    // The mode decides which identifiers go into the record. Fuzzy mode sends
                    // both, a barcode query sends only the goods ID, and an ID query sends only
                    // the barcode. When none of these applies, the row still counts toward the 15
                    // but nothing is written.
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
                    // Example: with 20 matching rows, rows 1 to 15 are written and the 15th
                    // increment breaks the loop, so the rest are never sent.
                    if (nMaxSN >= 15)
                    {
                        break;
                    }
                }
            }
            return nLen;
        }

        /// <summary>
        /// Fills the ref outputs from the first matching row and returns 0. When the fetch gives
        /// null or no rows, it puts the resource text in strgoodname and returns -1. A numeric
        /// output keeps the caller's value when its column is empty, while a string output becomes
        /// empty, because DBNull converts to an empty string.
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
            // Only row 0 is read, so when several lots match, the outputs come from whichever row
            // the fetch puts first.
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
                // Only the name carries the not-found text; the other ref values stay as the
                // caller passed them.
                strgoodname = Resources.rsQueryNotFind;
                return -1;
            }
        }

        /// <summary>
        /// Fetches every row of the base data named by filetype from the chosen source, with all
        /// six extra filter arguments empty. Any exception is logged and becomes a null result,
        /// which get_BillFile and get_BaseFile report as -1.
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
        /// 生成单据文件.
        /// </summary>
        public int get_BillFile(byte ctype, string filetype, bool isLocal, string path, string filepathname)
        {
            // Writes one block for each run of consecutive rows that share a cBillNo, so a bill's
            // rows must be adjacent to land in one block. Returns -1 when no table came back, -3
            // when the old file cannot be deleted or the folder cannot be created, -2 when
            // building or writing fails, and otherwise the row count.
            DataTable dtData = null;

            dtData = get_BaseDatas(filetype, isLocal);

            if (dtData == null)
            {
                return -1;
            }

            try
            {

                // An existing file is deleted first. The folder is checked only when no file was
                // there, since an existing file implies its folder exists.
                if (System.IO.File.Exists(filepathname))
                {

                    System.IO.File.Delete(filepathname);
                }
                else if (!Directory.Exists(path))
                {

                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch (System.Exception ex)
                    {
                        ClsFormInfo.LogError(ex);
                        ClsFormInfo.LogInfo(path);
                        return -3;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(filepathname);
                return -3;
            }

            // Encoding.Default depends on the runtime and the machine, so the byte lengths of
            // non-ASCII text can differ between hosts.
            Encoding cencoding = Encoding.Default;
            // FileMode.Create creates the file or truncates it. The stream is flushed and closed
            // in the finally block after the loop, whether building succeeds or fails.
            FileStream fstFilestream = new FileStream(filepathname, FileMode.Create);

            byte[] u8Data;
            // Each block is assembled in three fixed buffers: dataBlock holds the header,
            // dataIndex the 20-byte entries and dataBody the strings. At 400 KB for entries, one
            // bill can hold at most 20480 items. Writing past any buffer throws
            // IndexOutOfRangeException, which the catch turns into -2.
            byte[] dataBlock = new byte[1024];
            byte[] dataIndex = new byte[400 * 1024];
            byte[] dataBody = new byte[800 * 1024];
            int nDataBlockLen = 0;  // 数据块头长度
            int nDataIndexLen = 0;  // 数据块索引长度
            int nDataBodyLen = 0;   // 数据块内容长度
            int blockLen = 0;       // 数据块实际长度
            int blockStart = 0;     // 数据块起始偏移
            int tmpval;
            int tmpi;
            int i,j,k;
            double tmpqty = 0;
            double tmpprice = 0;
            string goodsname = string.Empty;
            string goodbarcode = string.Empty;
            string goodid = string.Empty;
            string goodbatch = string.Empty;
            string goodremark = string.Empty;
            string strspec = string.Empty;
            string strunit = string.Empty;
            // nBlockType goes into header byte 16, and nNameMaxLen caps each encoded goods name at
            // 36 bytes in the body.
            byte nBlockType = 33;
            int nNameMaxLen = 36;
            int nGoodQty = 0;
            int nblockCnt = 0;
            string tmpBillNo = string.Empty;
            string curBillNo = string.Empty;
            DataRow dr=null;
            bool bNewBlockEnd = false;
            bool bNewBlockStart = false;

            try
            {
                // The loop runs one step past the last row so the final block gets written. With
                // an empty table, that step writes nothing because all lengths are 0, and the file
                // stays empty.
                for (i = 0; i <= dtData.Rows.Count; i++)
                {

                    bNewBlockEnd = false;
                    bNewBlockStart = false;

                    if (i == dtData.Rows.Count)
                    {
                        bNewBlockEnd = true;
                    }
                    else
                    {
                        // dr keeps the current row for the field reads further down in the same
                        // step.
                        dr = dtData.Rows[i];

                        curBillNo = string.Empty;

                        if (dr["cBillNo"] != null)
                        {
                            curBillNo = dr["cBillNo"].ToString();
                        }
                        // Any change of bill number starts a new block, including the first
                        // non-empty one. A change ends the current block only when the previous
                        // bill number was non-empty.
                        if (!tmpBillNo.Equals(curBillNo))
                        {
                            bNewBlockStart = true;
                        }


                        if (!tmpBillNo.Equals(curBillNo) && tmpBillNo.Length > 0)
                        {
                            bNewBlockEnd = true;
                        }
                    }

                    // The current block must be finished before the next one starts, because
                    // starting clears the buffers the finished block still needs.
                    if (bNewBlockEnd)
                    {
                        // The total block length goes to header bytes 4-7 and the item count to
                        // bytes 12-15, most significant byte first. On a little-endian host
                        // BitConverter gives the least significant byte first, so the bytes are
                        // copied in reverse.
                        blockLen = nDataBlockLen + nDataIndexLen + nDataBodyLen;
                        k = 4;
                        u8Data = BitConverter.GetBytes(blockLen);
                        dataBlock[k] = u8Data[3];
                        dataBlock[k + 1] = u8Data[2];
                        dataBlock[k + 2] = u8Data[1];
                        dataBlock[k + 3] = u8Data[0];

                        k = 12;
                        u8Data = BitConverter.GetBytes(nGoodQty);
                        dataBlock[k] = u8Data[3];
                        dataBlock[k + 1] = u8Data[2];
                        dataBlock[k + 2] = u8Data[1];
                        dataBlock[k + 3] = u8Data[0];

                        // Entries were written with offsets relative to the start of the body.
                        // Adding the header and index lengths makes them relative to the start of
                        // the block. Example: a 28-byte header plus three entries (60 bytes) turns
                        // body offset 10 into 98.
                        tmpi = nDataIndexLen / 20;
                        blockLen = nDataBlockLen + nDataIndexLen;

                        for (j = 0; j < tmpi; j++)
                        {
                            k = j * 20;
                            // Rebuilds the stored big-endian value: byte k is multiplied by 2^24,
                            // k+1 by 2^16, k+2 by 2^8, and k+3 is added as is.
                            tmpval = dataIndex[k] * 0x100 * 0x100 * 0x100 + dataIndex[k + 1] * 0x100 * 0x100 + dataIndex[k + 2] * 0x100 + dataIndex[k + 3];
                            tmpval += blockLen;
                            u8Data = BitConverter.GetBytes(tmpval);
                            dataIndex[k] = u8Data[3];
                            dataIndex[k + 1] = u8Data[2];
                            dataIndex[k + 2] = u8Data[1];
                            dataIndex[k + 3] = u8Data[0];
                        }

                        // Header, entries and body are written in that order, each only up to its
                        // used length.
                        fstFilestream.Write(dataBlock, 0, nDataBlockLen);
                        fstFilestream.Write(dataIndex, 0, nDataIndexLen);
                        fstFilestream.Write(dataBody, 0, nDataBodyLen);

                        // On the extra final step nothing else remains, so the loop ends here.
                        if (i == dtData.Rows.Count)
                        {
                            break;
                        }
                    }

                    if (bNewBlockStart)  //如果需要做新的块头.
                    {
                        // Resets all three lengths, clears the buffers and lays out the header.
                        // Bytes 0-2 are 0x99 and byte 3 is ctype. Bytes 4-7 and 12-15 are filled
                        // when the block ends, and bytes 8-9 take the header length. Byte 16 is
                        // nBlockType, byte 17 the bill number's character count, and the encoded
                        // bill number starts at byte 20.
                        nDataBlockLen = 0;
                        nDataIndexLen = 0;
                        nDataBodyLen = 0;

                        nGoodQty = 0;

                        // 清空, Array.Clear(Byte[] array, int index, int length)
                        System.Array.Clear(dataBlock, 0, dataBlock.Length);
                        System.Array.Clear(dataIndex, 0, dataIndex.Length);
                        System.Array.Clear(dataBody, 0, dataBody.Length);


                        // tmpBillNo now names the open block; later rows are compared against it
                        // to find the block's end.
                        tmpBillNo = curBillNo;
                        blockStart = nDataBlockLen;

                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = ctype;
                        blockStart++;

                        // Skips bytes 4-9, which receive the block length and header length later,
                        // and sets bytes 10 and 11 to zero.
                        blockStart += 6;
                        dataBlock[blockStart] = 0;
                        blockStart++;
                        dataBlock[blockStart] = 0;
                        blockStart++;

                        // Skips bytes 12-15, which receive the item count when the block ends.
                        blockStart += 4;
                        dataBlock[blockStart] = nBlockType;
                        blockStart++;
                        // Byte 17 holds a character count. It matches the encoded byte count only
                        // when each character encodes to one byte, and the cast keeps only the low
                        // 8 bits of the length.
                        dataBlock[blockStart] = (byte)tmpBillNo.Length;
                        blockStart++;
                        dataBlock[blockStart] = 0;
                        blockStart++;
                        dataBlock[blockStart] = 0;
                        blockStart++;

                        if (tmpBillNo.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(tmpBillNo);
                            for (k = 0; k < u8Data.Length; k++)
                            {
                                dataBlock[blockStart + k] = u8Data[k];
                            }
                            blockStart += u8Data.Length;
                        }

                        // Pads with 0x90 bytes up to the next multiple of 4, adding a full 4 bytes
                        // when the header is already aligned. Example: a 4-byte bill number ends
                        // at 24, 24 % 4 is 0, and 4 pad bytes give a 28-byte header. A 5-byte one
                        // ends at 25 and gets 3 pad bytes, also reaching 28.
                        tmpi = blockStart % 4;
                        for (k = tmpi; k < 4; k++)
                        {
                            dataBlock[blockStart] = 0x90;
                            blockStart++;
                        }

                        nDataBlockLen = blockStart;

                        // The header length is stored in bytes 8-9 as high byte then low byte,
                        // which holds any value below 65536; the 1024-byte buffer keeps it far
                        // smaller.
                        blockStart = 8;
                        dataBlock[blockStart] = (byte)(nDataBlockLen / 0x100);
                        blockStart++;
                        dataBlock[blockStart] = (byte)(nDataBlockLen % 0x100);
                        blockStart++;
                    }



                    // Every row, including the first row of a new block, appends one 20-byte entry
                    // and its strings to the current block.
                    goodbarcode = string.Empty;
                    goodid = string.Empty;
                    tmpqty = 0;
                    tmpprice = 0;

                    goodsname = string.Empty;
                    strspec = string.Empty;
                    strunit = string.Empty;
                    if (dr["cbarcode"] != null)
                    {
                        goodbarcode = dr["cbarcode"].ToString();
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        goodid = dr["cgoodsID"].ToString();
                    }
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        tmpqty = double.Parse(dr["famount"].ToString());
                        // Quantity and price are scaled by 100 so that two decimals fit in an
                        // integer. 12.345 becomes 1234.5, which Convert.ToInt32 rounds to nearest
                        // with ties to even, giving 1234.
                        tmpqty = tmpqty * 100;
                    }
                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        tmpprice = double.Parse(dr["finprice"].ToString());
                        tmpprice = tmpprice * 100;
                    }
                    if (dr["cgoodsname"] != null)
                    {
                        goodsname = dr["cgoodsname"].ToString();
                    }
                    if (dr["cspec"] != null)
                    {
                        strspec = dr["cspec"].ToString();
                    }
                    if (dr["cunits"] != null)
                    {
                        strunit = dr["cunits"].ToString();
                    }


                    // Entry layout: bytes 0-3 body offset, 4-7 all 0xff, 8 barcode length, 9 goods
                    // ID length, 10 name length, 11 spec plus unit length, 12-15 price and 16-19
                    // quantity. Multi-byte values are stored most significant byte first.
                    blockStart = nDataIndexLen;
                    tmpval = nDataBodyLen;
                    u8Data = BitConverter.GetBytes(tmpval);
                    dataIndex[blockStart] = u8Data[3];
                    dataIndex[blockStart + 1] = u8Data[2];
                    dataIndex[blockStart + 2] = u8Data[1];
                    dataIndex[blockStart + 3] = u8Data[0];
                    blockStart += 4;

                    dataIndex[blockStart] = 0xff;
                    blockStart++;
                    dataIndex[blockStart] = 0xff;
                    blockStart++;
                    dataIndex[blockStart] = 0xff;
                    blockStart++;
                    dataIndex[blockStart] = 0xff;
                    blockStart++;
                    // The barcode and ID length bytes are character counts cast to byte; the body
                    // copies the encoded bytes.
                    dataIndex[blockStart] = (byte)goodbarcode.Length;
                    blockStart++;
                    dataIndex[blockStart] = (byte)goodid.Length;
                    blockStart++;

                    dataIndex[blockStart] = (byte)goodsname.Length;
                    // j and k mark where the name length and the spec length sit, so they can be
                    // replaced with encoded byte counts once the strings are written.
                    j = blockStart;
                    blockStart++;
                    dataIndex[blockStart] = (byte)(strspec.Length + strunit.Length);
                    k = blockStart;
                    blockStart++;

                    // Convert.ToInt32 throws OverflowException for values outside the int range,
                    // such as a price above about 21474836 before scaling. The catch turns that
                    // into -2.
                    tmpval = Convert.ToInt32(tmpprice);
                    u8Data = BitConverter.GetBytes(tmpval);
                    dataIndex[blockStart] = u8Data[3];
                    dataIndex[blockStart + 1] = u8Data[2];
                    dataIndex[blockStart + 2] = u8Data[1];
                    dataIndex[blockStart + 3] = u8Data[0];

                    blockStart += 4;
                    tmpval = Convert.ToInt32(tmpqty);
                    u8Data = BitConverter.GetBytes(tmpval);
                    dataIndex[blockStart] = u8Data[3];
                    dataIndex[blockStart + 1] = u8Data[2];
                    dataIndex[blockStart + 2] = u8Data[1];
                    dataIndex[blockStart + 3] = u8Data[0];
                    blockStart += 4;

                    // The 20 bytes added here match the fixed entry size that the block-end loop
                    // divides by.
                    nDataIndexLen += 20;


                    // Body strings are stored with no separators or terminators, so a reader
                    // splits them using the entry's length bytes.
                    blockStart = nDataBodyLen;
                    if (goodbarcode.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(goodbarcode);
                        for (int m = 0; m < u8Data.Length; m++)
                        {
                            dataBody[blockStart + m] = u8Data[m];
                        }
                        blockStart += u8Data.Length;
                    }
                    if (goodid.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(goodid);
                        for (int m = 0; m < u8Data.Length; m++)
                        {
                            dataBody[blockStart + m] = u8Data[m];
                        }
                        blockStart += u8Data.Length;
                    }
                    if (goodsname.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(goodsname);

                        // A name longer than 36 encoded bytes is cut to its first 36 bytes, and
                        // the entry's name length is set to the stored byte count.
                        if (u8Data.Length > nNameMaxLen)
                        {
                            dataIndex[j] = (byte)nNameMaxLen;

                            for (int m = 0; m < nNameMaxLen; m++)
                            {
                                dataBody[blockStart + m] = u8Data[m];
                            }
                            blockStart += nNameMaxLen;
                        }
                        else
                        {
                            dataIndex[j] = (byte)u8Data.Length;

                            for (int m = 0; m < u8Data.Length; m++)
                            {
                                dataBody[blockStart + m] = u8Data[m];
                            }
                            blockStart += u8Data.Length;
                        }
                    }
                    // Spec and unit are stored as the spec bytes, a 0x09 byte, then the unit
                    // bytes, and the entry's combined length counts all three. The separator is
                    // written even when one of them is empty. Example: spec '500ml' and unit 'btl'
                    // give 5 + 1 + 3 = 9.
                    if (strspec.Length + strunit.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(strspec);
                        for (int m = 0; m < u8Data.Length; m++)
                        {
                            dataBody[blockStart + m] = u8Data[m];
                        }
                        blockStart += u8Data.Length;
                        tmpi = u8Data.Length;
                        dataBody[blockStart] = (byte)0x09;
                        blockStart++;
                        tmpi++;

                        u8Data = cencoding.GetBytes(strunit);
                        for (int m = 0; m < u8Data.Length; m++)
                        {
                            dataBody[blockStart + m] = u8Data[m];
                        }
                        blockStart += u8Data.Length;
                        tmpi += u8Data.Length;

                        dataIndex[k] = (byte)tmpi;
                    }
                    // The body length moves to just past this item's strings, which is where the
                    // next item's strings will start.
                    nDataBodyLen = blockStart;

                    // nGoodQty counts the items in the open block and is reset when a new block
                    // starts; it ends up in header bytes 12-15.
                    nGoodQty++;
                    nblockCnt++;
                }
            }
            catch (System.Exception ex)
            {
                // A failure while building or writing is logged and reported as -2. The finally
                // still closes the stream, so a partly written file can remain on disk.
                ClsFormInfo.LogError(ex);
                return -2;
            }

            finally
            {
                fstFilestream.Flush();
                fstFilestream.Close();
            }
            
            // Success returns the number of rows, not the number of blocks.
            return dtData.Rows.Count;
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
            // Writes base records as one header, an 8-byte entry per row and a string area. The
            // fields are chosen by comparing filetype with the ClsFileFormatControl file
            // constants. Return codes match get_BillFile: -1 for no data, -3 when preparing the
            // file or folder fails, -2 when building or writing fails, and otherwise the row
            // count.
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
                    // An existing file is removed first. The folder is checked only when no file
                    // was present.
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
            // FileMode.Create creates or truncates the target. The stream is closed in the finally
            // block after the loop.
            FileStream pstream = new FileStream(filepathname, FileMode.Create);
            byte[] pb;
            byte[] head = new byte[1024];
            // db holds the 8-byte entries and ttdb the concatenated strings. Both start at 25600
            // bytes and grow on demand further down.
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
                // The loop takes one extra step past the last row to write the pending section.
                // For an empty table nheadlen is 0, so nothing is written.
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
                        // The grouping key is a fixed string, so only the first row starts a
                        // group, and every row ends up in one section written after the last row.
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
                        // Header bytes 4-7 receive the record count, most significant byte first.
                        npos = 4;
                        pb = BitConverter.GetBytes(nsameSN);
                        head[npos] = pb[3];
                        head[npos + 1] = pb[2];
                        head[npos + 2] = pb[1];
                        head[npos + 3] = pb[0];
                        npos += 4;
                        // Entry offsets were stored relative to the string area. Adding the header
                        // and entry lengths makes them relative to the section start. Example: an
                        // 8-byte header and 2 entries (16 bytes) add 24, so a string offset of 5
                        // becomes 29.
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
                        // Pads with zeros up to the next 4096-byte boundary before another
                        // section. A total of 5000 bytes gives 5000 % 4096 = 904, so 3192 zero
                        // bytes are written. An exact multiple of 4096 gets a full 4096 bytes of
                        // padding.
                        npos = nsn % (4*1024);
                        for (i = 0; i < (4*1024) - npos; i++)
                        {
                            pstream.WriteByte(0);
                        }
                    }
                    if (isNewBill)
                    {
                        // Starting a section resets the lengths and buffers and writes three 0x99
                        // bytes and ctype. Bytes 4-7 are reserved for the record count, which
                        // gives an 8-byte header.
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
                    // The three strings are filled according to the file type. For users,
                    // strcompanyID takes the user name, strid the user ID and strname the password
                    // column. Vendors, customers and storage areas take their own ID, name and
                    // czjf columns. Any other filetype leaves all three empty and still emits an
                    // entry.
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
                    // db doubles in size whenever the next 8-byte entry would not fit.
                    if (db.Length < ndbLen + 8)
                    {
                        Array.Resize(ref db, db.Length * 2);
                    }
                    // ttdb grows to at least the bytes this row's three strings need. The size is
                    // computed from encoded byte counts, not character counts.
                    nsn = nttdbLen + encode.GetByteCount(strcompanyID) + encode.GetByteCount(strid) + encode.GetByteCount(strname);
                    if (ttdb.Length < nsn)
                    {
                        Array.Resize(ref ttdb, Math.Max(ttdb.Length * 2, nsn));
                    }
                    // Entry layout: bytes 0-3 string-area offset, byte 4 ctype, byte 5 company
                    // length, byte 6 ID length, byte 7 name length. The company and name lengths
                    // start as character counts and are replaced with encoded byte counts when
                    // those strings are written.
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
                    // Strings go into ttdb back to back in the order company, ID, name, with no
                    // separators, so readers split them using the entry's length bytes.
                    npos = nttdbLen;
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
                    // nbases counts all rows written; nsameSN counts the rows in the open section
                    // and becomes the header's record count.
                    nbases++;
                    nsameSN++;
                }
            }
            catch (System.Exception ex)
            {
                // A failure is logged and returns -2; the finally block still flushes and closes
                // the stream.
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
        /// Writes one record for each run of rows that share the same barcode and goods ID, keeping
        /// every record inside a 4096-byte block. It then writes an index file that maps goods IDs
        /// to record offsets. Returns -1 when no table came back, -2 when writing either file
        /// fails, and otherwise the number of fetched rows, including rows folded into an earlier
        /// record.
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
                // A failure to delete the old file is ignored. The FileStream below then creates
                // or truncates the file, and any exception it throws is not caught in this method.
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
                // glist gathers one entry per written record that has a goods ID, for sorting
                // after the data file is complete.
                glist = new List<GoodsIndex>();
            }
            GoodsIndex gIndex;
            int nLen = 0;// 商品记录长度
            int nBarPos, nIdPos, nNamePos, nSpecPos, nUnitPos, nPDatePos, nRemarkPos;
            int nCountPos;
            int nsn, i, k;
            double nqty = 0, npri = 0, nopri1 = 0, nopri2 = 0;
            byte[] pb;
            // head holds one record at a time. A record's 28 fixed bytes plus its strings and
            // terminators must fit in 1024 bytes; a larger record throws and the method returns
            // -2.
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
            // nwPos is the file offset where the next record will start, and nBlockPos is how much
            // of the current 4096-byte block is used.
            int nwPos = nBlocks * 4096; //记录写入位置
            string lastBarcode = string.Empty;
            string lastGoodsID = string.Empty;
            // nlotCount holds the file offset of the first record of the current barcode and goes
            // into bytes 8-11 of each record.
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
                    // Clearing head for each row keeps bytes from a longer previous record from
                    // leaking into this one.
                    Array.Clear(head, 0, head.Length);
                    nqty = 0;
                    npri = 0;
                    nopri1 = 0;
                    nopri2 = 0;
                    //增加商品条码
                    if (rows["cbarcode"] != null)
                    {
                        strbarcode = rows["cbarcode"].ToString();
                        // Database values are trimmed, but local values are kept exactly as read.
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
                        nqty = Double.Parse(rows["famount"].ToString());
                        // Stock and prices are scaled by 100 and later converted to int, so two
                        // decimals survive. Example: 3.5 becomes 350.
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
                    // A record is produced only when the barcode or goods ID differs from the
                    // previous row. Consecutive rows of the same item, such as several lots,
                    // therefore contribute only the first row's data. Rows of one item must be
                    // adjacent to be merged.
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
                        // Bytes 8-11 take that first-record offset, most significant byte first;
                        // they are rewritten below if the record moves to a new block.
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
                            // The barcode's length byte uses its character count plus 1, and that
                            // many bytes are copied from the encoded text.
                            head[nBarPos] = (byte)(strbarcode.Length + 1);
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
                            // nIndex is 0, so the XOR leaves the plain value, and byte 0 becomes
                            // the encoded ID length plus 1. nIdLen keeps the bare byte count for
                            // the index.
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
                            // Names longer than 36 encoded bytes keep only their first 36 bytes,
                            // and the length byte becomes 37 to include the terminator.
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
                        // lastGoodsID and lastBarcode now describe this record, so the next row is
                        // compared against it.
                        nCount++;
                        lastGoodsID = strgoodsid;
                        lastBarcode = strbarcode;
                        // 写入文件，超出当前4K块则从下一块开始
                        if (nBlockPos + nLen > 4096)
                        {
                            // If this record is the first of its barcode, bytes 8-11 still hold
                            // its old position, so they are rewritten to the new block start.
                            // nlotCount follows, so later records of this barcode point to the
                            // same place.
                            if (nlotCount == nwPos)
                            {
                                nlotCount = (nBlocks + 1) * 4096;
                                pb = BitConverter.GetBytes(nlotCount);
                                head[8] = pb[3];
                                head[9] = pb[2];
                                head[10] = pb[1];
                                head[11] = pb[0];
                            }
                            for (i = 0; i < 4096 - nBlockPos; i++)
                            {
                                pstream.WriteByte(0);
                            }
                            pstream.Write(head, 0, nLen);
                            nBlockPos = nLen;
                            nBlocks++;
                            //记录每4K开始位置
                            nwPos = nBlocks * 4096;
                            // Index entries are added only for non-empty goods IDs, and they use
                            // the position where the record was actually written.
                            if (isIndex && nIdLen > 0)// 0表示商品ID为空
                            {
                                gIndex = new GoodsIndex(strgoodsid, nIdLen, nwPos);
                                glist.Add(gIndex);
                            }
                            nwPos += nLen;
                        }
                        else
                        {
                            // Here the entry is recorded before writing, while nwPos still equals
                            // the record's start.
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
                // After a logged failure, -2 is returned before the index file is written.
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
                // The index is built only after the data file is complete, because every entry
                // needs the final record offsets.
                indexstream = new FileStream(filePathNameIndex, FileMode.Create,FileAccess.ReadWrite);
                // Sorting by ID byte length and then by ID puts equal IDs next to each other, so
                // one index record can list all their offsets.
                glist.Sort(0, glist.Count, new InexComparer());
                strlastgoods = string.Empty;
                nBlocks = 0;
                nBlockPos = 0;
                nLen = 0;
                nCount = 0;
                nCountPos = 1;
                try
                {
                    // As in the writers above, the loop goes one step past the last entry so the
                    // pending index record gets written.
                    for (i = 0; i <= glist.Count; i++)
                    {
                        if (i <glist.Count)
                        {
                            strgoodsid = glist[i].strGoodsNum;
                        }
                        // A new ID (after at least one earlier ID) or the end of the list writes
                        // out the assembled record. A record that would cross a 4096-byte boundary
                        // moves to the next block, the same rule the data file uses.
                        if (i == glist.Count || (!strgoodsid.Equals(strlastgoods) && strlastgoods.Length > 0))
                        {
                            if (nLen > 0)
                            {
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
                        // A repeated ID appends another 4-byte offset and raises the count byte.
                        // The 1024-byte buffer limits one record to about 254 offsets for a 5-byte
                        // ID.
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
                            // A new ID starts a record. Byte 0 is 0xc0 XORed with the encoded ID
                            // length plus 1, byte 1 is the offset count, and the ID bytes, a 0
                            // byte and the offsets follow. Example: ID 'A100' gives 0xc0 ^ 5 =
                            // 0xc5 and a count of 1.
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
                            // strlastgoods holds the ID whose record is open, so the next entries
                            // are checked against it.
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
            // The row count covers all fetched rows, not the records or index entries written.
            return dataset.Rows.Count;
        }

        /// <summary>
        /// Pairs a goods ID with its encoded byte length and the data-file offset of its record.
        /// The constructor takes the length before the offset.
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
            /// <summary>
            /// Puts shorter IDs first and breaks ties with string.CompareTo, which is
            /// culture-sensitive. Example: '99' sorts before '100' because it is shorter, while
            /// 'A10' and 'A09' have equal length and sort by text, 'A09' first.
            /// </summary>
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)//长度相同按商品编号排序
                {
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                }
                else// 按编号长度排序
                {
                    // Both lengths are small and non-negative, so their difference cannot overflow
                    // and serves directly as the comparison result.
                    return x.nLen - y.nLen;
                }
            }
        }
    }
}
