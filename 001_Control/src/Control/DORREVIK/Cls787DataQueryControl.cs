/*
 * Reads scan, goods, bill and lot data and turns it into one of three things: DataTables, goods
 * records packed into a caller-supplied byte buffer, or binary export files. The query methods
 * build SQL by appending one AND clause for each non-empty filter and run it on
 * ClsGlobal.objTempDataConnect. The ...Char methods run those queries, or the getDB... variants
 * when isLocal is false, and pass each row to ClsRealTimeControl.ReturnGoodsInfo4, carrying the
 * write offset from call to call. get_BillFile and get_BaseFile load rows through get_BaseDatas
 * and write blocks, each made of a header, fixed-size index entries and a string body.
 * getGoodsFileIndex4 writes goods records in 4096-byte pages, then a second file that lists, for
 * each goods ID, the offsets of its records; all multi-byte integers in these files are
 * big-endian.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DBAccess.BRATANIA;
using Boundary.EAI;
using System.IO;

namespace Control.DORREVIK
{
    /// <summary>
    ///  787数据查询控件
    /// </summary>
    public class Cls787DataQueryControl : ClsDataOPControl
    {

        #region 统计类查询

        /// <summary>
        /// 按类型统计记录数.
        /// </summary>
        public DataTable getRecordCount()
        {
            // Groups every ScanInfo row by nOrginType, giving one result row per type with its row
            // count and its summed nAmount, ordered by type. The iif(isnull(...)) wrapper turns a
            // null sum into 0, so Amount reads 0 rather than null. A null sum happens, for
            // example, for a type whose nAmount values are all null.
            string strSQL = "select nOrginType,count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount " +
                        "  from ScanInfo group by nOrginType order by nOrginType";


            // The SQL text built in this class runs on this temporary connection, so the result
            // reflects whatever that store holds at the moment of the call.
            return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strSQL);
        }

        /// <summary>
        /// 用条码找记录数
        /// </summary>
        /// <param name="ntype">类型 0:未传送 1:已传送</param>
        /// <param name="barcode">条码</param>
        /// <param name="starttime">开始时间</param>
        /// <param name="endtime">结束时间</param>
        /// <param name="selfID">商品编码</param>
        /// <param name="lotNo">批号</param>
        /// <returns>返回条数</returns>
        public DataTable getconBarcordCount(byte ntype, string barcode, string starttime, string endtime, string selfID, string lotNo)
        {
            
            // Starting from "where 1=1" lets each optional filter below be appended as an "and
            // ..." clause without tracking whether it is the first. With no filter set, the single
            // result row covers the whole ScanInfo table.
            string strSQL = "select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where 1=1 ";

            // Because ntype is a byte, this test passes for every value from 0 to 254. 255 is the
            // one value that adds no clause, so it counts records of all types.
            if (ntype < 255 && ntype >= 0)
            {
                strSQL += "and nOrginType=" + DBAccess.BRATANIA.ClsCommon.GetSqlString((int)ntype);
            }
            // Each text filter is applied only when the string is non-empty, so an empty string
            // means "no filter". A null argument is not treated as empty: reading Length on it
            // throws before any query runs.
            if (barcode.Length > 0)
            {
                strSQL += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
            }
            if (selfID.Length > 0)
            {
                strSQL += "and cSelfID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                strSQL += "and cBatch=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(lotNo);
            }

            // The time bounds are inclusive, and either one may be left empty to give an open
            // range. For example, starttime set and endtime empty counts every record from
            // starttime onward.
            if (starttime.Length > 0)
            {
                strSQL += "and cOPTime>=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(starttime);
            }
            if (endtime.Length > 0)
            {
                strSQL += "and cOPTime<=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(endtime);
            }

            return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strSQL);
        }


        /// <summary>
        /// 用条码找商品库存
        /// </summary>
        public DataTable getconGoods(string barcode, string selfID)
        {
            // Produces one row per (cgoodsID, cbarcode) pair from GOODS. lotcount counts the
            // grouped rows whose cBatch is neither null nor empty, and qty sums famount over them.
            // The descriptive columns use max(), which returns the shared value when the rows
            // agree. Example: three rows for one goods with batches "L1", "L2" and "" and amounts
            // 5, 3 and 2 give lotcount 2 and qty 10.
            string strSQL = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount, " +
                            " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice," +
                            " max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty,max(cProductDate) as ProductDate,max(cRemark) as Remark FROM GOODS " +
                            " where 1=1 ";

            // barcode filters cbarcode and selfID filters cgoodsID; with both empty, every goods
            // group is returned. getconGoodsChar3 calls this method with the two arguments swapped
            // for its retry, so each argument must stay bound to its own column.
            if (barcode.Length > 0)
            {
                strSQL += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode); 

            }
            if (selfID.Length > 0)
            {
                strSQL += "and cgoodsID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(selfID);

            }
            // This ordering decides which groups getconGoodsChar3 packs when it stops after 15
            // rows.
            strSQL += " GROUP BY cgoodsID, cbarcode order BY cgoodsID, cbarcode";


            return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strSQL);

        }

        /// <summary>
        /// 用条码找订货单商品库存
        /// </summary>
        public DataTable getconBills(string bill, string barcode, string selfID)
        {
            // Same aggregation as getconGoods, but over BILLS and additionally keyed by cBillNo,
            // so one goods item that appears on two bills yields two rows. No product date or
            // remark column is selected, which is why getconBillsChar passes empty strings in
            // those positions.
            string strSQL = "SELECT cBillNo as Bill,cgoodsID AS goodsID, cbarcode AS barcode, sum(iif(cBatch is null or cBatch='',0,1)) AS lotcount, " +
                            " max(cgoodsname) AS goodsname, max(cspec) AS spec, max(cunits) AS units, max(finprice) AS inprice," +
                            " max(foutprice_1) AS outprice, max(foutprice_2) AS outprice2, sum(famount) AS qty FROM BILLS " +
                            " where 1=1 ";

            // An empty bill searches all bills. Together with an empty barcode and an empty
            // selfID, the query returns every bill-line group.
            if (bill.Length > 0)
            {
                strSQL += "and cBillNo=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(bill);

            }
            if (barcode.Length > 0)
            {
                strSQL += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);

            }
            if (selfID.Length > 0)
            {
                strSQL += "and cgoodsID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(selfID);

            }
            strSQL += " GROUP BY cBillNo,cgoodsID, cbarcode order BY cBillNo,cgoodsID, cbarcode";

            return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strSQL);

        }

        /// <summary>
        /// 用条码找all货位商品库存
        /// </summary>
        public DataTable getconLots(string barcode, string selfID)
        {
            // Lists the batches of the matched goods: one row per cBatch with the earliest product
            // date, the latest expiry date and the summed quantity. Rows with a null or empty
            // batch are not dropped; they form groups of their own.
            string strSQL = "SELECT cBatch AS Batch,min(cProductDate) as ProductDate,max(cExpireDate) as ExpireDate, sum(famount) AS qty FROM GOODS " +
                            " where 1=1 ";

            if (barcode.Length > 0)
            {
                strSQL += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);

            }
            if (selfID.Length > 0)
            {
                strSQL += "and cgoodsID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(selfID);

            }
            strSQL += " GROUP BY cBatch order BY cBatch";


            return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strSQL);

        }

       
        /// <summary>
        /// 本地检查
        /// </summary>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <param name="barcode"></param>
        /// <param name="selfID"></param>
        /// <returns></returns>
        public int getconGoodsChar3(bool isLocal,byte[] data, int start, string barcode, string selfID,int isBlurQery)
        {
            // nLen is the running write position in data. It starts at start and is replaced by
            // the return value of each ReturnGoodsInfo4 call, so the value returned tells the
            // caller where the packed records end. When no row is packed, it comes back equal to
            // start.
            int nLen = start;
            string goodsname = string.Empty;
            string spec = string.Empty;
            string strunits = string.Empty;

            double qty = 0;
            double price = 0;
            double price2 = 0;
            double price3 = 0;
            string barcord = string.Empty;
            string goodsID = string.Empty;
            int nlotcount = 0;
            string strlotcount = string.Empty;
            string strProductDate = string.Empty;
            string strRemark = string.Empty;
            int nFlag = 0;
            int i = 0;
            DataTable dtData = null;

            // isLocal chooses between getconGoods on the temporary connection and getDBconGoods.
            // The loop below reads columns by the aliases goodsID, barcode, goodsname, spec,
            // units, qty, inprice, outprice, outprice2, lotcount, ProductDate and remark, so both
            // sources must supply them.
            if (isLocal)
            {
                dtData = getconGoods(barcode, selfID);
            }
            else
            {
                dtData = getDBconGoods(barcode, selfID);
            }
            // In blur mode, when the first lookup finds nothing, the lookup is retried once with
            // barcode and selfID swapped, so a code typed into the wrong field still matches.
            // Example: barcode "1001" with an empty selfID finds no such barcode, so the retry
            // searches cgoodsID = "1001". A non-empty first result is kept as it is.
            if (isBlurQery == 1)
            {
                if (dtData==null||dtData.Rows.Count == 0)
                {
                    if (isLocal)
                    {
                        dtData = getconGoods(selfID, barcode);
                    }
                    else
                    {
                        dtData = getDBconGoods(selfID, barcode);
                    }

                }
            }
            if (dtData != null && dtData.Rows.Count > 0)
            {
                foreach (DataRow dr in dtData.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        goodsID = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        goodsID = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        barcord = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        barcord = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        goodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        goodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        spec = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        spec = string.Empty;
                    }
                    if (dr["units"] != null)
                    {
                        strunits = dr["units"].ToString().Trim();
                    }
                    else
                    {
                        strunits = string.Empty;
                    }
                    // Numeric columns are parsed only when their text is non-empty. A database
                    // null comes back as DBNull, whose ToString() is an empty string, and
                    // double.Parse throws on that. Such fields send 0 instead.
                    if (dr["qty"] != null && dr["qty"].ToString().Length > 0)
                    {
                        qty = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        qty = 0;
                    }
                    if (dr["inprice"] != null && dr["inprice"].ToString().Length > 0)
                    {
                        price = double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        price = 0;
                    }
                    if (dr["outprice"] != null && dr["outprice"].ToString().Length > 0)
                    {
                        price2 = double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        price2 = 0;
                    }
                    if (dr["outprice2"] != null && dr["outprice2"].ToString().Length > 0)
                    {
                        price3 = double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        price3 = 0;
                    }
                    // Product date and remark are trimmed only for the non-local source. Local
                    // values are passed to ReturnGoodsInfo4 with any padding intact.
                    if (dr["ProductDate"] != null)
                    {
                        strProductDate = dr["ProductDate"].ToString();
                        if (!isLocal)
                        {
                            strProductDate = strProductDate.Trim();
                        }
                    }
                    if (dr["remark"] != null)
                    {
                        strRemark = dr["remark"].ToString();
                        if (!isLocal)
                        {
                            strRemark = strRemark.Trim();
                        }
                    }
                    // The flag works out to 1 * 128 = 128 for every stock row packed here.
                    nFlag = 1;
                    nFlag *= (int)128;
                    if (dr["lotcount"] != null && dr["lotcount"].ToString().Length > 0)
                    {
                        nlotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        nlotcount = 0;
                    }
                    // A row is packed when blur mode is on or when either search code is
                    // non-empty. With both codes empty and blur mode off, the query still returns
                    // all goods, but nothing is written and start is returned unchanged.
                    if (isBlurQery==1)
                    {
                        nLen = ClsRealTimeControl.ReturnGoodsInfo4(data, nLen, goodsID, barcord,
                            goodsname, spec, strunits, qty, price, price2, price3, strProductDate, strRemark,nlotcount, nFlag);
                    }
                    else if (barcode.Length > 0)
                    {

                        nLen = ClsRealTimeControl.ReturnGoodsInfo4(data, nLen, goodsID, barcord,
                            goodsname, spec, strunits, qty, price, price2, price3, strProductDate, strRemark,nlotcount, nFlag);
                    }
                    else if (selfID.Length > 0)
                    {

                        nLen = ClsRealTimeControl.ReturnGoodsInfo4(data, nLen, goodsID, barcord,
                            goodsname, spec, strunits, qty, price, price2, price3,strProductDate, strRemark,nlotcount, nFlag);
                    }
                    // i counts every row examined, so the scan stops after the 15th row even if
                    // some of those rows were not packed.
                    i++;
                    if (i >= 15)
                    {
                        break;
                    }
                }

            }

            return nLen;
        }

        /// <summary>
        /// 本地检查
        /// </summary>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <param name="barcode"></param>
        /// <param name="selfID"></param>
        /// <returns></returns>
        public int getconBillsChar(bool isLocal,byte[] data, int start, string bill, string barcode, string selfID, int isBlurQery)
        {
            // Bill counterpart of getconGoodsChar3. It uses the same offset threading, the same
            // null handling and the same 15-row cap, but every matched row is packed whatever
            // codes were given.
            int nLen = start;
            string goodsname = string.Empty;
            string spec = string.Empty;
            string strunits = string.Empty;

            double qty = 0;
            double price = 0;
            double price2 = 0;
            double price3 = 0;
            string barcord = string.Empty;
            string goodsID = string.Empty;
            int nlotcount = 0;
         
            int i = 0;
            DataTable dtData = null;

            if (isLocal)
            {
                dtData = getconBills(bill, barcode, selfID);
            }
            else
            {
                dtData = getDBconBills(bill, barcode, selfID);
            }
            // The blur retry swaps only barcode and selfID. The bill number stays fixed, so the
            // retry still searches within the same bill, or within all bills when bill is empty.
            if (isBlurQery == 1)
            {
                if (dtData == null || dtData.Rows.Count == 0)
                {
                    if (isLocal)
                    {
                        dtData = getconBills(bill, selfID, barcode);
                    }
                    else
                    {
                        dtData = getDBconBills(bill, selfID, barcode);
                    }

                }
            }
            if (dtData != null && dtData.Rows.Count > 0)
            {
                foreach (DataRow dr in dtData.Rows)
                {
                    if (dr["goodsID"] != null)
                    {
                        goodsID = dr["goodsID"].ToString().Trim();
                    }
                    else
                    {
                        goodsID = string.Empty;
                    }
                    if (dr["barcode"] != null)
                    {
                        barcord = dr["barcode"].ToString().Trim();
                    }
                    else
                    {
                        barcord = string.Empty;
                    }
                    if (dr["goodsname"] != null)
                    {
                        goodsname = dr["goodsname"].ToString().Trim();
                    }
                    else
                    {
                        goodsname = string.Empty;
                    }
                    if (dr["spec"] != null)
                    {
                        spec = dr["spec"].ToString().Trim();
                    }
                    else
                    {
                        spec = string.Empty;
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
                        qty = double.Parse(dr["qty"].ToString());
                    }
                    else
                    {
                        qty = 0;
                    }
                    if (dr["inprice"] != null && dr["inprice"].ToString().Length > 0)
                    {
                        price = double.Parse(dr["inprice"].ToString());
                    }
                    else
                    {
                        price = 0;
                    }
                    if (dr["outprice"] != null && dr["outprice"].ToString().Length > 0)
                    {
                        price2 = double.Parse(dr["outprice"].ToString());
                    }
                    else
                    {
                        price2 = 0;
                    }
                    if (dr["outprice2"] != null && dr["outprice2"].ToString().Length > 0)
                    {
                        price3 = double.Parse(dr["outprice2"].ToString());
                    }
                    else
                    {
                        price3 = 0;
                    }
                    if (dr["lotcount"] != null && dr["lotcount"].ToString().Length > 0)
                    {
                        nlotcount = int.Parse(dr["lotcount"].ToString());
                    }
                    else
                    {
                        nlotcount = 0;
                    }
                    // Bill rows carry no product date or remark, so empty strings are passed. The
                    // flag argument is 0, where getconGoodsChar3 passes 128.
                    nLen = ClsRealTimeControl.ReturnGoodsInfo4(data, nLen, goodsID, barcord,
                            goodsname, spec, strunits, qty, price, price2, price3,string.Empty, string.Empty, nlotcount, 0);
                    i++;
                    if (i >= 15)
                    {
                        break;
                    }
                }

            }

            return nLen;
        }

        /// <summary>
        /// 取得指定商品资料
        /// </summary>
        public int getGoodsInfo(bool isLocal,string barcode, string selfID, string lotNo,
            ref string strgoodname, ref string strspec, ref string strunit,
            ref double stockqty, ref double inprice, ref double outprice)
        {
            // isLocal chooses the local or the getDB... goods-info query. Only the first returned
            // row fills the ref fields; any later rows are ignored.
            DataTable dtData = null;

            if (isLocal)
            {
                dtData = getGoodsinfoData(barcode, selfID, lotNo);
            }
            else
            {
                dtData = getDBGoodsinfoData(barcode, selfID, lotNo);
            }
           

            // A field whose column text is empty is left untouched rather than cleared, so the
            // caller's earlier value survives. Initialise the ref arguments before the call if
            // leftover values would mislead. A hit returns 0.
            if (dtData != null && dtData.Rows.Count > 0)
            {
                if (dtData.Rows[0]["cgoodsname"] != null)
                {
                    strgoodname = dtData.Rows[0]["cgoodsname"].ToString().Trim();
                }
                if (dtData.Rows[0]["cspec"] != null)
                {
                    strspec = dtData.Rows[0]["cspec"].ToString().Trim();
                }
                if (dtData.Rows[0]["cunits"] != null)
                {
                    strunit = dtData.Rows[0]["cunits"].ToString().Trim();
                }
                if (dtData.Rows[0]["famount"] != null && dtData.Rows[0]["famount"].ToString().Length > 0)
                {
                    stockqty = double.Parse(dtData.Rows[0]["famount"].ToString());
                }
                if (dtData.Rows[0]["finprice"] != null && dtData.Rows[0]["finprice"].ToString().Length > 0)
                {
                    inprice = double.Parse(dtData.Rows[0]["finprice"].ToString());
                }
                if (dtData.Rows[0]["foutprice_1"] != null && dtData.Rows[0]["foutprice_1"].ToString().Length > 0)
                {
                    outprice = double.Parse(dtData.Rows[0]["foutprice_1"].ToString());
                }
                return 0;
            }
            else
            {
                // On a miss, the name field receives the not-found text from the resources and -1
                // is returned. The other ref values stay as the caller passed them.
                strgoodname = BRATENO.Properties.Resources.rsQueryNotFind;
                return -1;
            }

        }


        #endregion


        /// <summary>
        /// Loads every row for a file type, with all other filters passed empty. Any exception is
        /// logged and turned into null, which get_BillFile and get_BaseFile report as -1.
        /// </summary>
        public DataTable get_BaseDatas(string filetype, bool isLocal)
        {
            string strSQL = string.Empty;
            DataTable dtData = null;

            try
            {

                if (isLocal)
                {
                    dtData = getDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,string.Empty);
                }
                else
                {
                    dtData = getDBDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                }

                return dtData;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSQL);
            }

            return null;
        }


        /// <summary>
        /// 生成单据文件.
        /// </summary>
        public int get_BillFile(byte ctype, string filetype, bool isLocal, string path, string filepathname)
        {
            // Return codes: -1 when get_BaseDatas yields null; -3 when the old file cannot be
            // deleted or the folder cannot be created; -2 when building or writing the blocks
            // throws. Otherwise the method returns the number of data rows read.
            DataTable dtData = null;

            dtData = get_BaseDatas(filetype, isLocal);

            if (dtData == null)
            {
                return -1;
            }

            try
            {

                // An existing target file is deleted first. The folder is checked and created only
                // when the file was absent, since an existing file implies that its folder exists.
                // Deleting before FileMode.Create means a locked file is reported as -3 here.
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

            Encoding cencoding = Encoding.Default;
            // The stream is opened before the try block, so an exception from this constructor
            // reaches the caller instead of becoming a return code. Once the stream is open, the
            // finally below flushes and closes it on both success and -2.
            FileStream fstFilestream = new FileStream(filepathname, FileMode.Create);

            byte[] u8Data;
            // One block is assembled in memory per bill: dataBlock holds the header, dataIndex
            // holds one 20-byte entry per goods row, and dataBody holds the row strings. These
            // sizes bound one bill to 20,480 rows (400 KB / 20) and 800 KB of text. Exceeding
            // either limit throws IndexOutOfRangeException, which the catch turns into -2.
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
            // nBlockType (33) is written into byte 16 of each bill header. nNameMaxLen caps the
            // encoded goods name in the body at 36 bytes.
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
                // The loop runs one step past the last row. That extra pass (i == Rows.Count) has
                // no row; it only closes and writes the final block. Rows must arrive grouped by
                // cBillNo, because a block ends whenever the bill number differs from the previous
                // row's, and a bill that reappears later gets a second block.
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
                        dr = dtData.Rows[i];

                        curBillNo = string.Empty;

                        if (dr["cBillNo"] != null)
                        {
                            curBillNo = dr["cBillNo"].ToString();
                        }
                        // tmpBillNo holds the bill number of the open block. A different number
                        // opens a new block. It also closes the previous block, except when no
                        // block has been opened yet (tmpBillNo is still empty), which is the case
                        // for the first row.
                        if (!tmpBillNo.Equals(curBillNo))
                        {
                            bNewBlockStart = true;
                        }


                        if (!tmpBillNo.Equals(curBillNo) && tmpBillNo.Length > 0)
                        {
                            bNewBlockEnd = true;
                        }
                    }

                    if (bNewBlockEnd)
                    {
                        // Closing a block writes the total block length into header bytes 4-7 and
                        // the goods count into bytes 12-15. Both are stored most-significant byte
                        // first by reversing the output of BitConverter.GetBytes, which gives
                        // big-endian order on a little-endian machine.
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

                        // Each index entry was written with its row's offset within the body
                        // alone. Adding the header length plus the index length turns it into an
                        // offset from the start of the block. Example: a 28-byte header and two
                        // rows (40 index bytes) move body offsets 0 and 30 to 68 and 98.
                        tmpi = Convert.ToInt32(nDataIndexLen / 20);
                        blockLen = nDataBlockLen + nDataIndexLen;

                        for (j = 0; j < tmpi; j++)
                        {
                            k = j * 20;
                            tmpval = dataIndex[k] * 0x100 * 0x100 * 0x100 + dataIndex[k + 1] * 0x100 * 0x100 + dataIndex[k + 2] * 0x100 + dataIndex[k + 3];
                            tmpval += blockLen;
                            u8Data = BitConverter.GetBytes(tmpval);
                            dataIndex[k] = u8Data[3];
                            dataIndex[k + 1] = u8Data[2];
                            dataIndex[k + 2] = u8Data[1];
                            dataIndex[k + 3] = u8Data[0];
                        }

                        // The block is written in header, index, body order, which matches the
                        // offsets just rebased. On the final pass the loop breaks here, so with no
                        // rows at all every length is 0 and the file is left empty.
                        fstFilestream.Write(dataBlock, 0, nDataBlockLen);
                        fstFilestream.Write(dataIndex, 0, nDataIndexLen);
                        fstFilestream.Write(dataBody, 0, nDataBodyLen);

                        if (i == dtData.Rows.Count)
                        {
                            break;
                        }
                    }

                    // Opening a block clears all three buffers, so no bytes from the previous bill
                    // remain in gaps such as the zero fields of the header.
                    if (bNewBlockStart)  //如果需要做新的块头.
                    {
                        nDataBlockLen = 0;
                        nDataIndexLen = 0;
                        nDataBodyLen = 0;

                        nGoodQty = 0;

                        // 清空, Array.Clear(Byte[] array, int index, int length)
                        System.Array.Clear(dataBlock, 0, dataBlock.Length);
                        System.Array.Clear(dataIndex, 0, dataIndex.Length);
                        System.Array.Clear(dataBody, 0, dataBody.Length);


                        tmpBillNo = curBillNo;
                        blockStart = nDataBlockLen;

                        // Header layout: bytes 0-2 are 0x99, byte 3 is ctype, bytes 4-7 hold the
                        // block length and bytes 12-15 the goods count (both filled in at close),
                        // bytes 8-9 the header length, and bytes 10-11 zero. Byte 16 is the block
                        // type, byte 17 the bill number's character count, bytes 18-19 zero, and
                        // the encoded bill number starts at byte 20.
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = ctype;
                        blockStart++;

                        blockStart += 6;
                        dataBlock[blockStart] = 0;
                        blockStart++;
                        dataBlock[blockStart] = 0;
                        blockStart++;

                        blockStart += 4;
                        dataBlock[blockStart] = nBlockType;
                        blockStart++;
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

                        // The bill number is followed by 0x90 padding. The loop writes 4 -
                        // (blockStart % 4) bytes, which leaves the header at a multiple of 4 and
                        // adds four bytes when it already was one. Example: a 4-character
                        // single-byte bill number ends at 24 and gets 4 bytes (header 28); a
                        // 3-character one ends at 23 and gets 1 byte (header 24).
                        tmpi = blockStart % 4;
                        for (k = tmpi; k < 4; k++)
                        {
                            dataBlock[blockStart] = (byte)0x90;
                            blockStart++;
                        }

                        nDataBlockLen = blockStart;

                        // Bytes 8-9 receive the final header length, high byte first. For example,
                        // 28 is stored as 0x00, 0x1C.
                        blockStart = 8;
                        dataBlock[blockStart] = (byte)(nDataBlockLen / 0x100);
                        blockStart++;
                        dataBlock[blockStart] = (byte)(nDataBlockLen % 0x100);
                        blockStart++;
                    }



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
                        // Quantities and prices are scaled by 100 so they can be stored as
                        // integers. Convert.ToInt32 rounds to the nearest integer, with exact
                        // halves going to the even neighbour. Example: 3.5 units become 350, and a
                        // price of 12.80 becomes 1280.
                        tmpqty = double.Parse(dr["famount"].ToString());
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


                    // Index entry, 20 bytes: 0-3 body offset (rebased at close), 4-7 all 0xFF, 8
                    // barcode length, 9 goods ID length, 10 name length, 11 spec-plus-unit length,
                    // 12-15 price x 100, 16-19 quantity x 100, integers big-endian. Bytes 8 and 9
                    // are character counts. Bytes 10 and 11 are overwritten below with encoded
                    // byte counts, which is why j and k remember their positions.
                    blockStart = nDataIndexLen;
                    tmpval = Convert.ToInt32(nDataBodyLen);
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
                    dataIndex[blockStart] = (byte)goodbarcode.Length;
                    blockStart++;
                    dataIndex[blockStart] = (byte)goodid.Length;
                    blockStart++;

                    dataIndex[blockStart] = (byte)goodsname.Length;
                    j = blockStart;
                    blockStart++;
                    dataIndex[blockStart] = (byte)(strspec.Length + strunit.Length);
                    k = blockStart;
                    blockStart++;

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

                    nDataIndexLen += 20;


                    // Body strings follow one another with no terminators; the only separator is
                    // the tab between spec and unit. A reader finds the string boundaries through
                    // the lengths in the index entry.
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

                        // Names longer than 36 encoded bytes are cut to exactly 36, and the stored
                        // length is 36. Shorter names store their real byte count. Example: a
                        // 40-byte name writes only its first 36 bytes.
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
                    // Spec and unit are written as the spec, a tab byte (0x09), then the unit.
                    // Byte 11 of the entry gets their combined encoded length plus one for the
                    // tab. Example: spec "500ml" and unit "box" give 5 + 1 + 3 = 9. When both are
                    // empty, nothing is written and byte 11 stays 0.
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
                    // The new end of the body becomes the next row's offset. This is why the index
                    // entry above could record nDataBodyLen before this row's strings were
                    // appended.
                    nDataBodyLen = blockStart;

                    nGoodQty++;
                    nblockCnt++;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure while building or writing is logged and reported as -2. The finally
                // still flushes and closes the stream, so the file keeps whatever blocks were
                // written before the failure.
                ClsFormInfo.LogError(ex);
                return -2;
            }

            finally
            {
                fstFilestream.Flush();
                fstFilestream.Close();
            }
            
            // Success returns the number of rows read, not the number of blocks or bytes written.
            return dtData.Rows.Count;
        }

        /// <summary>
        /// 生成数据文件.
        /// </summary>
        public int get_BaseFile(byte ctype, string filetype, bool isLocal, string path, string filepathname)
        {
            // Uses the same file preparation and return codes as get_BillFile. The block format
            // differs: an 8-byte header, 8-byte index entries, and a choice, made per file type,
            // of which columns fill the code, ID and name slots.
            DataTable dtData = null;

            dtData = get_BaseDatas(filetype, isLocal);

            if (dtData == null)
            {
                return -1;
            }

            try
            {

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

            Encoding cencoding = Encoding.Default;
            FileStream fstFilestream = new FileStream(filepathname, FileMode.Create);

            byte[] u8Data;
            byte[] dataBlock = new byte[1024];
            // The 25 KB index buffer holds 3,200 entries of 8 bytes, so one block can carry at
            // most 3,200 rows. More rows, or more than 25 KB of strings, throw an exception and
            // the method returns -2.
            byte[] dataIndex = new byte[25 * 1024];
            byte[] dataBody = new byte[25 * 1024];
            int nDataBlockLen = 0;  // 数据块头长度
            int nDataIndexLen = 0;  // 数据块索引长度
            int nDataBodyLen = 0;   // 数据块内容长度
            int datafilelen = 0;    // 数据文件总长度
            int blockLen = 0;       // 数据块实际长度
            int blockStart = 0;     // 数据块起始偏移
            int tmpi = 0;
            int codePos = 0;
            int namePos = 0;
            string strID = string.Empty;
            string strName = string.Empty;
            string strCode = string.Empty;
            int nGoodQty = 0;
            int nblockCnt = 0;
            string curBatchNo = string.Empty;
            string tmpBatchNo = string.Empty;
            DataRow dr = null;
            bool bNewBlockEnd = false;
            bool bNewBlockStart = false;

            try
            {
                for (int i = 0; i <= dtData.Rows.Count; i++)
                {
                    bNewBlockEnd = false;
                    bNewBlockStart = false;

                    if (i == dtData.Rows.Count)
                    {
                        bNewBlockEnd = true;
                    }
                    else
                    {
                        dr = dtData.Rows[i];

                        // The block key is the same constant for every row. The first row
                        // therefore opens the block, every later row joins it, and the whole table
                        // becomes one block, closed by the final extra pass.
                        curBatchNo = "TESTTEST";
                        if (!tmpBatchNo.Equals(curBatchNo))
                        {
                            bNewBlockStart = true;
                        }

                        if (!tmpBatchNo.Equals(curBatchNo) && tmpBatchNo.Length > 0)
                        {
                            bNewBlockEnd = true;
                        }
                    }

                    if (bNewBlockEnd)
                    {
                        // Closing writes the row count into header bytes 4-7, big-endian. The
                        // header is only 8 bytes here, so the amount used to rebase index offsets
                        // is 8 plus 8 per row. Example: three rows shift every body offset by 8 +
                        // 24 = 32.
                        blockStart = 4;

                        u8Data = BitConverter.GetBytes(nGoodQty);
                        dataBlock[blockStart] = u8Data[3];
                        dataBlock[blockStart + 1] = u8Data[2];
                        dataBlock[blockStart + 2] = u8Data[1];
                        dataBlock[blockStart + 3] = u8Data[0];
                        blockStart += 4;
                                             
                        tmpi = Convert.ToInt32(nDataIndexLen / 8);
                        blockLen = nDataBlockLen + nDataIndexLen;

                        for (int j = 0; j < tmpi; j++)
                        {
                            blockStart = j * 8;
                            datafilelen = dataIndex[blockStart] * 0x100 * 0x100 * 0x100 + dataIndex[blockStart + 1] * 0x100 * 0x100 + dataIndex[blockStart + 2] * 0x100 + dataIndex[blockStart + 3];
                            datafilelen += blockLen;
                            u8Data = BitConverter.GetBytes(datafilelen);
                            dataIndex[blockStart] = u8Data[3];
                            dataIndex[blockStart + 1] = u8Data[2];
                            dataIndex[blockStart + 2] = u8Data[1];
                            dataIndex[blockStart + 3] = u8Data[0];
                        }

                        fstFilestream.Write(dataBlock, 0, nDataBlockLen);
                        fstFilestream.Write(dataIndex, 0, nDataIndexLen);
                        fstFilestream.Write(dataBody, 0, nDataBodyLen);

                        if (i == dtData.Rows.Count)
                        {
                            break;
                        }

                        datafilelen = nDataBlockLen + nDataIndexLen + nDataBodyLen;
                        datafilelen = datafilelen % 4096;
                        for (int k = 0; k < 4096 - datafilelen; k++)
                        {
                            fstFilestream.WriteByte(0);
                        }
                    }

                    if (bNewBlockStart)  //如果需要做新的块头.
                    {
                        nDataBlockLen = 0;
                        nDataIndexLen = 0;
                        nDataBodyLen = 0;

                        nGoodQty = 0;

                        // 清空, Array.Clear(Byte[] array, int index, int length)
                        System.Array.Clear(dataBlock, 0, dataBlock.Length);
                        System.Array.Clear(dataIndex, 0, dataIndex.Length);
                        System.Array.Clear(dataBody, 0, dataBody.Length);

                        tmpBatchNo = curBatchNo;

                        //块头.
                        blockStart = nDataBlockLen;
                        // Header: three 0x99 bytes and ctype, followed by four bytes reserved for
                        // the row count, so nDataBlockLen ends at 8.
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = 0x99;
                        blockStart++;
                        dataBlock[blockStart] = ctype;
                        blockStart++;
                        blockStart += 4;

                        nDataBlockLen = blockStart;
                    }

                    strID = string.Empty;
                    strName = string.Empty;
                    strCode = string.Empty;

                    // filetype picks which columns fill the three string slots. For users, the
                    // code slot takes cusername, the ID slot cuserID and the name slot
                    // cuserpassword. For vendors, customers and storage places, the ID and name
                    // come from their ID and name columns and the code from czjf. Any other
                    // filetype leaves all three slots empty but still writes an index entry for
                    // the row.
                    if (filetype.Equals(ClsFileFormatControl.FILEUSERS))
                    {
                        if (dr["cusername"] != null)
                        {
                            strCode = dr["cusername"].ToString();
                        }
                        if (dr["cuserID"] != null)
                        {
                            strID = dr["cuserID"].ToString();
                        }
                        if (dr["cuserpassword"] != null)
                        {
                            strName = dr["cuserpassword"].ToString();
                        }
                    }
                    else if (filetype.Equals(ClsFileFormatControl.FILEVENDOR))
                    {
                        if (dr["cvendorID"] != null)
                        {
                            strID = dr["cvendorID"].ToString();
                        }
                        if (dr["cvendorname"] != null)
                        {
                            strName = dr["cvendorname"].ToString();
                        }
                        if (dr["czjf"] != null)
                        {
                            strCode = dr["czjf"].ToString();
                        }
                    }
                    else if (filetype.Equals(ClsFileFormatControl.FILECUSTOMER))
                    {
                        if (dr["ccustomerID"] != null)
                        {
                            strID = dr["ccustomerID"].ToString();
                        }
                        if (dr["ccustomername"] != null)
                        {
                            strName = dr["ccustomername"].ToString();
                        }
                        if (dr["czjf"] != null)
                        {
                            strCode = dr["czjf"].ToString();
                        }
                    }
                    else if (filetype.Equals(ClsFileFormatControl.FILESTOCK))
                    {
                        if (dr["cstorageID"] != null)
                        {
                            strID = dr["cstorageID"].ToString();
                        }
                        if (dr["cstoragename"] != null)
                        {
                            strName = dr["cstoragename"].ToString();
                        }
                        if (dr["czjf"] != null)
                        {
                            strCode = dr["czjf"].ToString();
                        }
                    }

                    // Index entry, 8 bytes: 0-3 body offset (rebased at close), 4 ctype, 5 code
                    // length, 6 ID length, 7 name length. Bytes 5-7 start as character counts;
                    // codePos and namePos let the code and name lengths be replaced with encoded
                    // byte counts. The body holds code, ID and name back to back with no
                    // separators.
                    blockStart = nDataIndexLen;

                    datafilelen = Convert.ToInt32(nDataBodyLen);
                    u8Data = BitConverter.GetBytes(datafilelen);
                    dataIndex[blockStart] = u8Data[3];
                    dataIndex[blockStart + 1] = u8Data[2];
                    dataIndex[blockStart + 2] = u8Data[1];
                    dataIndex[blockStart + 3] = u8Data[0];
                    blockStart += 4;

                    dataIndex[blockStart] = ctype;
                    blockStart++;
                    dataIndex[blockStart] = (byte)strCode.Length;
                    codePos = blockStart;
                    blockStart++;
                    dataIndex[blockStart] = (byte)strID.Length;
                    blockStart++;
                    dataIndex[blockStart] = (byte)strName.Length;
                    namePos = blockStart;
                    blockStart++;

                    nDataIndexLen += 8;


                    blockStart = nDataBodyLen;
                    if (strID.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(strCode);
                        for (int j = 0; j < u8Data.Length; j++)
                        {
                            dataBody[blockStart + j] = u8Data[j];
                        }
                        blockStart += u8Data.Length;
                        dataIndex[codePos] = (byte)u8Data.Length;
                    }
                    if (strID.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(strID);
                        for (int j = 0; j < u8Data.Length; j++)
                        {
                            dataBody[blockStart + j] = u8Data[j];
                        }
                        blockStart += u8Data.Length;
                    }
                    if (strName.Length > 0)
                    {
                        u8Data = cencoding.GetBytes(strName);
                        for (int j = 0; j < u8Data.Length; j++)
                        {
                            dataBody[blockStart + j] = u8Data[j];
                        }
                        blockStart += u8Data.Length;
                        dataIndex[namePos] = (byte)u8Data.Length;
                    }

                    // The end of the body becomes the offset recorded by the next row.
                    nDataBodyLen = blockStart;

                    nblockCnt++;
                    nGoodQty++;
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -2;
            }

            finally
            {
                fstFilestream.Flush();
                fstFilestream.Close();
            }

            // Success returns the number of rows read. After a logged exception the method returns
            // -2, and the finally still closes the stream.
            return dtData.Rows.Count;
        }

        /// <summary>
        /// 生成商品索引数据文件后四位.
        /// </summary>
        public int getGoodsFileIndex4(bool isLocal, string filepathname, string filePathNameIndex)
        {
            // Writes two files. filepathname receives one packed record per goods in 4096-byte
            // pages, and filePathNameIndex receives, for each goods ID, the offsets of its records
            // in that file. Returns -1 when the goods query yields null, -2 when writing either
            // file throws, and otherwise the number of goods rows read.
            DataTable dtData = null;

            if (isLocal)
            {
                dtData = getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }
            else
            {
                dtData = getDBGoodsinfoData(string.Empty, string.Empty, string.Empty);
            }


            if (dtData == null)
            {
                return -1;
            }

            Encoding cencoding = Encoding.Default;

            // Failures while deleting the old files are swallowed. If a file is still locked, the
            // FileStream constructor that follows throws to the caller.
            try
            {
                if (System.IO.File.Exists(filepathname))
                {
                    System.IO.File.Delete(filepathname);
                }
            }
            catch { }

            FileStream fstFilestream = new FileStream(filepathname, FileMode.Create);

            // bBuild enables the index list and the index file. It is set to true here, so both
            // files are written on each call.
            bool bBuild = true;    
            FileStream findexfstream = null;
            List<GoodsIndex> inexlist = null;
            if (bBuild)
            {
                try
                {
                    if (System.IO.File.Exists(filePathNameIndex))
                    {
                        System.IO.File.Delete(filePathNameIndex);
                    }
                }
                catch { }
                inexlist = new List<GoodsIndex>();
            }
            GoodsIndex curInex;
            int tmplen = 0;
            int i,j,k;
            int unitPos, datePos, remarkPos;
            double tmpqty = 0;
            double tmpinprice = 0;
            double tmpoutprice = 0;
            double tmpoutprice2 = 0;
            byte[] u8Data;
            // dataBlock holds one goods record at a time and is later reused for one index group.
            // Content over 1024 bytes throws, and the method ends with -2.
            byte[] dataBlock = new byte[1024];
            string goodsname = string.Empty;
            string goodbarcode = string.Empty;
            string goodid = string.Empty;
            string goodbatch = string.Empty;
            string goodremark = string.Empty;
            string strspec = string.Empty;
            string strunit = string.Empty;
            string strProductDate = string.Empty;
            string strExpireDate = string.Empty;
            string strOther = string.Empty;
            int nFlag;
            int nBlockSize = 0;
            int nblockLen = 0;
            // noffset is the absolute file offset where the next record will start. nblockLen
            // counts the bytes already used in the current 4096-byte page, nblocknum is that
            // page's number, and tmplen holds the offset of the first record seen for the current
            // barcode.
            int noffset = 0;
            int dataoffset = 0;
            int nInGoodsNum = 0;
            int nInIndexLen = 0;
            string strTmpInGoodsNum = string.Empty;
            string strTmpInGoodsNumLast4 = string.Empty;
            int ngroups = 0;
            int datafilelen = 0;
            int blockOffLen = 0;
            int nblocknum = 0;

            byte bBlockType = 36;
            try
            {
                foreach (DataRow dr in dtData.Rows)
                {
                    // The record buffer is cleared and dataoffset reset for each row, so fields
                    // left empty keep zero bytes.
                    dataoffset = 0;

                    goodbarcode = string.Empty;
                    goodid = string.Empty;
                    goodsname = string.Empty;
                    strspec = string.Empty;
                    strunit = string.Empty;
                    strProductDate = string.Empty;
                    strExpireDate = string.Empty;
                    strOther = string.Empty;
                    System.Array.Clear(dataBlock, 0, dataBlock.Length);

                    tmpqty = 0;
                    tmpinprice = 0;
                    tmpoutprice = 0;
                    tmpoutprice2 = 0;

                    if (dr["cbarcode"] != null)
                    {  
                        goodbarcode = dr["cbarcode"].ToString();
                        // Values from the non-local source are trimmed. Local values are used as
                        // read, so any padding in local data is written into the file.
                        if (!isLocal)
                        {
                            goodbarcode = goodbarcode.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null)
                    {
                        goodid = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            goodid = goodid.Trim();
                        }
                    }
                    if (dr["cbatch"] != null)
                    {
                        goodbatch = dr["cbatch"].ToString();
                        if (!isLocal)
                        {
                            goodbatch = goodbatch.Trim();
                        }
                    }

                    if (dr["cgoodsname"] != null)
                    {
                        goodsname = dr["cgoodsname"].ToString();
                        if (!isLocal)
                        {
                            goodsname = goodsname.Trim();
                        }
                    }
                    if (dr["cspec"] != null)
                    {
                        strspec = dr["cspec"].ToString();
                        if (!isLocal)
                        {
                            strspec = strspec.Trim();
                        }
                    }
                    if (dr["cunits"] != null)
                    {
                        strunit = dr["cunits"].ToString();
                        if (!isLocal)
                        {
                            strunit = strunit.Trim();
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
                        strOther = dr["cremark"].ToString();
                        if (!isLocal)
                        {
                            strOther = strOther.Trim();
                        }
                    }

                    // nFlag ends up as 0 * 128 = 0, so the first record byte reduces to the XOR
                    // with the ID length.
                    nFlag = 0;

                    nFlag *= (int)128;

                    // The quantity is assigned only when the column has text, so a row with an
                    // empty quantity keeps 0.
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
                    {
                        tmpqty = double.Parse(dr["famount"].ToString());
                        tmpqty = tmpqty * 100;
                    }
                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
                    {
                        tmpinprice = double.Parse(dr["finprice"].ToString());
                        tmpinprice = tmpinprice * 100;
                    }
                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
                    {
                        tmpoutprice = double.Parse(dr["foutprice_1"].ToString());
                        tmpoutprice = tmpoutprice * 100;
                    }
                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
                    {
                        tmpoutprice2 = double.Parse(dr["foutprice_2"].ToString());
                        tmpoutprice2 = tmpoutprice2 * 100;
                    }
                    // A record is produced only when the barcode or the goods ID differs from the
                    // previous row's. Consecutive rows that repeat both add nothing, so only the
                    // first row of such a run is written, with that row's prices and quantity.
                    if (!goodbarcode.Equals(strTmpInGoodsNum) || !goodid.Equals(strTmpInGoodsNumLast4))
                    {
                        nInGoodsNum++;
                    }
                    if (!goodbarcode.Equals(strTmpInGoodsNum) || !goodid.Equals(strTmpInGoodsNumLast4))
                    {
                        // Record header, 28 bytes: 0 ID length, 1 barcode length, 2 name length, 3
                        // spec length, 4 unit length, 5 product date length, 6 remark length, 7
                        // zero. Then come, big-endian, 8-11 link offset, 12-15 in-price, 16-19
                        // out-price, 20-23 second out-price and 24-27 quantity, the last four
                        // scaled by 100. Each length is rewritten below as length + 1 to count the
                        // string's 0 terminator; an empty string keeps 0 and writes nothing.
                        dataBlock[dataoffset] = (byte)nFlag;
                        nBlockSize = dataoffset;
                        dataBlock[dataoffset] ^= (byte)goodid.Length;
                        dataoffset++;
                        dataBlock[dataoffset] = (byte)goodbarcode.Length;
                        k = dataoffset;
                        dataoffset++;
                        dataBlock[dataoffset] = (byte)goodsname.Length;
                        i = dataoffset;
                        dataoffset++;
                        dataBlock[dataoffset] = (byte)strspec.Length;
                        j = dataoffset;
                        dataoffset++;
                        dataBlock[dataoffset] = (byte)strunit.Length;
                        unitPos = dataoffset;
                        dataoffset++;
                        dataBlock[dataoffset] = (byte)strProductDate.Length;
                        datePos = dataoffset;
                        dataoffset++;
                        dataBlock[dataoffset] = (byte)strOther.Length;
                        remarkPos = dataoffset;
                        dataoffset++;
                        dataBlock[dataoffset] = 0;
                        dataoffset++;

                        // tmplen links records that share a barcode. It is set to this record's
                        // own offset when the barcode changes and kept otherwise, so bytes 8-11 of
                        // a later record with the same barcode but another ID point back to the
                        // first record. Example: (690, A1) written at offset 0 and (690, A2) at
                        // offset 39 both store 0.
                        if (!goodbarcode.Equals(strTmpInGoodsNum))
                        {
                            strTmpInGoodsNum = goodbarcode;
                            tmplen = noffset;
                        }

                        nInIndexLen = Convert.ToInt32(tmplen);

                        u8Data = BitConverter.GetBytes(nInIndexLen);
                        dataBlock[dataoffset] = u8Data[3];
                        dataBlock[dataoffset + 1] = u8Data[2];
                        dataBlock[dataoffset + 2] = u8Data[1];
                        dataBlock[dataoffset + 3] = u8Data[0];

                        dataoffset += 4;

                        nInIndexLen = Convert.ToInt32(tmpinprice);
                        u8Data = BitConverter.GetBytes(nInIndexLen);
                        dataBlock[dataoffset] = u8Data[3];
                        dataBlock[dataoffset + 1] = u8Data[2];
                        dataBlock[dataoffset + 2] = u8Data[1];
                        dataBlock[dataoffset + 3] = u8Data[0];

                        dataoffset += 4;
                        nInIndexLen = Convert.ToInt32(tmpoutprice);
                        u8Data = BitConverter.GetBytes(nInIndexLen);
                        dataBlock[dataoffset] = u8Data[3];
                        dataBlock[dataoffset + 1] = u8Data[2];
                        dataBlock[dataoffset + 2] = u8Data[1];
                        dataBlock[dataoffset + 3] = u8Data[0];

                        dataoffset += 4;
                        nInIndexLen = Convert.ToInt32(tmpoutprice2);
                        u8Data = BitConverter.GetBytes(nInIndexLen);
                        dataBlock[dataoffset] = u8Data[3];
                        dataBlock[dataoffset + 1] = u8Data[2];
                        dataBlock[dataoffset + 2] = u8Data[1];
                        dataBlock[dataoffset + 3] = u8Data[0];

                        dataoffset += 4;
                        nInIndexLen = Convert.ToInt32(tmpqty);
                        u8Data = BitConverter.GetBytes(nInIndexLen);
                        dataBlock[dataoffset] = u8Data[3];
                        dataBlock[dataoffset + 1] = u8Data[2];
                        dataBlock[dataoffset + 2] = u8Data[1];
                        dataBlock[dataoffset + 3] = u8Data[0];

                        dataoffset += 4;

                        if (goodbarcode.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(goodbarcode);
                            dataBlock[k] = (byte)(goodbarcode.Length + 1);
                            for (int m = 0; m < goodbarcode.Length; m++)
                            {
                                dataBlock[dataoffset + m] = u8Data[m];
                            }
                            dataoffset += goodbarcode.Length;
                            dataBlock[dataoffset] = 0;
                            dataoffset++;
                        }

                        if (goodid.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(goodid);

                            // The ID length byte is rebuilt from the encoded length: 0 XOR (bytes
                            // + 1). blockOffLen keeps the ID's byte count for the index list. It
                            // stays 0 for a record without an ID, and such a record gets no index
                            // entry.
                            dataBlock[nBlockSize] = (byte)nFlag;
                            dataBlock[nBlockSize] ^= (byte)(u8Data.Length + 1);  // 异或.

                            for (int m = 0; m < u8Data.Length; m++)
                            {
                                dataBlock[dataoffset + m] = u8Data[m];
                            }
                            dataoffset += u8Data.Length;
                            dataBlock[dataoffset] = 0;
                            dataoffset++;

                            blockOffLen = u8Data.Length;
                        }
                        else
                        {
                            blockOffLen = 0;
                        }
                        


                        if (goodsname.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(goodsname);

                            // Names are capped at bBlockType (36) encoded bytes, which gives a
                            // stored length of 37 with the terminator. Example: a 50-byte name
                            // writes 36 bytes plus the 0 byte, and its length byte is 37.
                            if (u8Data.Length > bBlockType)
                            {
                                dataBlock[i] = (byte)(bBlockType + 1);

                                for (int m = 0; m < bBlockType; m++)
                                {
                                    dataBlock[dataoffset + m] = u8Data[m];
                                }
                                dataoffset += bBlockType;
                            }
                            else
                            {
                                dataBlock[i] = (byte)(u8Data.Length + 1);

                                for (int m = 0; m < u8Data.Length; m++)
                                {
                                    dataBlock[dataoffset + m] = u8Data[m];
                                }
                                dataoffset += u8Data.Length;
                            }


                            dataBlock[dataoffset] = 0;
                            dataoffset++;
                        }
                        if (strspec.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(strspec);

                            dataBlock[j] = (byte)(u8Data.Length + 1);
                            for (int m = 0; m < u8Data.Length; m++)
                            {
                                dataBlock[dataoffset + m] = u8Data[m];
                            }
                            dataoffset += u8Data.Length;
                            dataBlock[dataoffset] = 0;
                            dataoffset++;
                        }
                        if (strunit.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(strunit);

                            dataBlock[unitPos] = (byte)(u8Data.Length + 1);
                            for (int m = 0; m < u8Data.Length; m++)
                            {
                                dataBlock[dataoffset + m] = u8Data[m];
                            }
                            dataoffset += u8Data.Length;
                            dataBlock[dataoffset] = 0;
                            dataoffset++;
                        }
                        if (strProductDate.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(strProductDate);

                            dataBlock[datePos] = (byte)(u8Data.Length + 1);
                            for (int m = 0; m < u8Data.Length; m++)
                            {
                                dataBlock[dataoffset + m] = u8Data[m];
                            }
                            dataoffset += u8Data.Length;
                            dataBlock[dataoffset] = 0;
                            dataoffset++;
                        }
                        if (strOther.Length > 0)
                        {
                            u8Data = cencoding.GetBytes(strOther);

                            dataBlock[remarkPos] = (byte)(u8Data.Length + 1);
                            for (int m = 0; m < u8Data.Length; m++)
                            {
                                dataBlock[dataoffset + m] = u8Data[m];
                            }
                            dataoffset += u8Data.Length;
                            dataBlock[dataoffset] = 0;
                            dataoffset++;
                        }

                        // The current barcode and ID become the keys that the next row's duplicate
                        // test compares against.
                        ngroups++;
                        strTmpInGoodsNumLast4 = goodid;
                        strTmpInGoodsNum = goodbarcode;


                        // Paging: a record never crosses a 4096-byte boundary. If it would
                        // overflow the current page, the rest of the page is zero-filled and the
                        // record starts the next page. Example: with 4080 bytes used, a 39-byte
                        // record causes 16 zero bytes, lands at 4096, and leaves 39 bytes used on
                        // the new page.
                        if (nblockLen + dataoffset > 4096)
                        {
                            for (int m = 0; m < 4096 - nblockLen; m++)
                            {
                                fstFilestream.WriteByte(0);
                            }

                            // tmplen equals noffset only when this record opened its barcode
                            // group, because noffset still holds the position the record would
                            // have taken on the old page. In that case the link field is moved to
                            // the new page start.
                            if (tmplen == noffset)
                            {
                                tmplen = (nblocknum + 1) * 4096;
                                u8Data = BitConverter.GetBytes(tmplen);
                                dataBlock[8] = u8Data[3];
                                dataBlock[9] = u8Data[2];
                                dataBlock[10] = u8Data[1];
                                dataBlock[11] = u8Data[0];
                            }

                            fstFilestream.Write(dataBlock, 0, dataoffset);

                            nblockLen = dataoffset;

                            nblocknum++;
                            noffset = nblocknum * 4096;

                            // The index entry records where the record's first byte lands. In this
                            // branch that offset is taken after the page jump; in the other branch
                            // it is taken before the write.
                            if (bBuild && blockOffLen > 0)
                            {
                                curInex = new GoodsIndex(goodid, blockOffLen, noffset);
                                inexlist.Add(curInex);
                            }


                            noffset += dataoffset;

                        }
                        else
                        {
                            if (bBuild && blockOffLen > 0)
                            {
                                curInex = new GoodsIndex(goodid, blockOffLen, noffset);
                                inexlist.Add(curInex);
                            }

                            fstFilestream.Write(dataBlock, 0, dataoffset);
                            nblockLen += dataoffset;

                            noffset = noffset + dataoffset;
                        }


                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure while writing the data file is logged with an error code and returns
                // -2. The index file is then not written, although any old one was already deleted
                // above.
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                fstFilestream.Flush();
                fstFilestream.Close();
            }

            if (bBuild)
            {
                findexfstream = new FileStream(filePathNameIndex, System.IO.FileMode.Create,System.IO.FileAccess.ReadWrite);

                // InexComparer orders entries by ID byte length and then by ID text. This puts all
                // records of one ID next to each other, so the grouping loop below detects a new
                // ID by comparing with the previous entry.
                inexlist.Sort(0, inexlist.Count, new InexComparer());

                strTmpInGoodsNum = string.Empty;
                i = j = k = 0;
                tmplen=0;
                // Index writer state: strTmpInGoodsNum is the ID of the open group, tmplen the
                // bytes built for that group in dataBlock, and i its offset count. j counts the
                // bytes used in the current 4096-byte page of the index file, and datafilelen is
                // the position of the count byte (1).
                datafilelen = 1;

                try
                {
                    // Like the file writers above, this loop runs one step past the end, so the
                    // final group is flushed on the extra pass.
                    for (int m = 0; m <= inexlist.Count; m++)
                    {
                        if (m < inexlist.Count)
                        {
                            strTmpInGoodsNumLast4 = inexlist[m].strGoodsNum;
                        }

                        // A group is flushed when the ID changes while a group is open, or when
                        // the list is exhausted. Groups never cross a page boundary: if a group
                        // would pass 4096 bytes, the page is zero-filled and the group starts the
                        // next page.
                        if (m == inexlist.Count || (!strTmpInGoodsNumLast4.Equals(strTmpInGoodsNum) && strTmpInGoodsNum.Length > 0))  //新的一组信息做文件头。
                        {
                            if (tmplen > 0)
                            {
                                if (j + tmplen > 4096)
                                {
                                    for (int p = 0; p < 4096 - j; p++)
                                    {
                                        findexfstream.WriteByte(0);
                                    }


                                    findexfstream.Write(dataBlock, 0, tmplen);
                                    j = tmplen;
                                    k++;
                                }
                                else
                                {
                                    findexfstream.Write(dataBlock, 0, tmplen);
                                    j += tmplen;
                                }
                            }

                            if (m == inexlist.Count)
                            {
                                break;
                            }
                        }
                        // A repeated ID appends another 4-byte big-endian offset and updates the
                        // count byte to the number of offsets so far.
                        if (strTmpInGoodsNumLast4.Equals(strTmpInGoodsNum))   
                        {
                            dataBlock[datafilelen] = (byte)(i + 1);
                            nInIndexLen = Convert.ToInt32(inexlist[m].nIndex);
                            u8Data = BitConverter.GetBytes(nInIndexLen);
                            dataBlock[tmplen] = u8Data[3];
                            dataBlock[tmplen + 1] = u8Data[2];
                            dataBlock[tmplen + 2] = u8Data[1];
                            dataBlock[tmplen + 3] = u8Data[0];
                            tmplen += 4;
                       
                            i++;
                        }
                        else
                        {
                            // A new ID starts a group: byte 0 is 0xC0 XOR (ID bytes + 1), byte 1
                            // the offset count, then the ID bytes, a 0 terminator and the first
                            // offset. The first write of byte 0, which uses the character count,
                            // is replaced once the ID is encoded. Example: ID "A1" with offsets 0
                            // and 4096 becomes C3 02 'A' '1' 00, then 00 00 00 00, then 00 00 10
                            // 00, 13 bytes.
                            tmplen = 0;
                           
                            i = 0;

                            System.Array.Clear(dataBlock, 0, dataBlock.Length);

                            dataBlock[tmplen] = (byte)(0xC0);

                            dataoffset = tmplen;

                            dataBlock[tmplen] ^= (byte)strTmpInGoodsNumLast4.Length;

                            tmplen++;
                       

                            dataBlock[tmplen] = 1;

                            datafilelen = tmplen;

                            tmplen++;

                            u8Data = cencoding.GetBytes(strTmpInGoodsNumLast4);

                            dataBlock[dataoffset] = (byte)(0xC0);
                            dataBlock[dataoffset] ^= (byte)(u8Data.Length + 1); // 异或.


                            for (int n = 0; n < u8Data.Length; n++)
                            {
                                dataBlock[tmplen + n] = u8Data[n];
                            }
                            tmplen += u8Data.Length;
                            dataBlock[tmplen] = 0;
                            tmplen++;

                            blockOffLen = u8Data.Length;

                            nInIndexLen = Convert.ToInt32(inexlist[m].nIndex);
                            u8Data = BitConverter.GetBytes(nInIndexLen);
                            dataBlock[tmplen] = u8Data[3];
                            dataBlock[tmplen + 1] = u8Data[2];
                            dataBlock[tmplen + 2] = u8Data[1];
                            dataBlock[tmplen + 3] = u8Data[0];
                            tmplen += 4;

                            i++;
                            strTmpInGoodsNum = strTmpInGoodsNumLast4;
                        }


                    }
                }
                catch (System.Exception ex)
                {
                    // Index write failures are logged the same way and also return -2. The data
                    // file written above remains on disk.
                    DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", ex.Message, DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    findexfstream.Flush();
                    findexfstream.Close();
                }
            }

            // Success returns the number of goods rows queried. This can exceed the number of
            // records written, because consecutive rows that repeat barcode and ID are skipped.
            return dtData.Rows.Count;
        
        }
        /// <summary>
        /// One index-list entry per written goods record: the goods ID, the ID's encoded byte
        /// length, and the absolute offset of the record in the data file. The constructor takes
        /// the length before the offset, so its argument order differs from the field order.
        /// </summary>
        private class GoodsIndex // 商品编码、编码字节数、在内容区的位置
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
        /// <summary>
        /// Sorts shorter IDs first and breaks ties with string.CompareTo, which follows the current
        /// culture's ordering rather than byte values. Subtracting the two lengths gives the needed
        /// sign, because both are small non-negative byte counts.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                {
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                }
                return x.nLen - y.nLen;
            }
        }
    
    }
}
