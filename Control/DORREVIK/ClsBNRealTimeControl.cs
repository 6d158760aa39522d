/*
 * Decodes binary frames from a serial device and builds byte replies from database rows.
 * AnalyseData2 reads an operation record: a packed header, a BCD timestamp, scaled price and
 * quantity, then a run of length-prefixed text fields. AnalyseQueryData reads a query request and
 * returns its command code and search key. The codes it accepts are the same ones getconGoods and
 * getconDetail switch on, so its outputs fit their parameters. getGoodChar, getDetailChar and
 * getBadBillInfo write rows into a caller-supplied buffer as NUL-terminated strings behind length
 * header bytes. The only shared state is the static connection ClsGlobal.objTempDataConnect, which
 * every query goes through.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Data;
using Control.DORREVIK;
using Control.STK;

namespace Control.DORREVIK
{
    /// <summary>
    /// All members are static, so no state is kept between calls apart from the shared database
    /// connection used by the query methods.
    /// </summary>
    public class ClsBNRealTimeControl : ClsCOMMonitorControl
    {


        /// <summary>
        /// 定时取数据
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="nBytesCount">长度</param>
        /// <param name="isUSBUPLoad">USB升级包标记</param>
        /// <param name="SendData">应答数据</param>
        /// <param name="barcode">条码</param>
        /// <param name="lotno">批号</param>
        /// <param name="productDate">生产日期</param>
        /// <param name="expireDate">失效日期</param>
        /// <param name="selfID">内部编码</param>
        /// <param name="BillNo">单号</param>
        /// <param name="qty">获取的数量</param>
        /// <param name="price">零售价</param>
        /// <param name="nType">指令</param>
        /// <param name="nChannel">频道</param>
        /// <param name="nSerial">设备号</param>
        /// <param name="cOPTime">设备时间</param>
        /// <param name="cmachine">机台号</param>
        /// <returns></returns>
        public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad,
            byte[] SendData, ref string barcode, ref string lotno, ref string productDate, ref string expireDate, 
            ref string selfID, ref string BillNo, ref double qty, ref double price, ref int nType, ref int nChannel, 
            ref uint nSerial, ref string cOPTime, ref string cmachine, ref int nStartFlag, ref int nEndFlag)
        {
            // An index past the end of data or SendData throws here; it is logged and false is
            // returned. nType, qty, price, nChannel and cOPTime are assigned only at the end, so
            // after a failure they keep the caller's values.
            try
            {
                // The USB flag moves the offsets: the channel is read from data[3] instead of
                // data[2], the length byte from data[1] instead of data[3], and the header fields
                // start at data[4] instead of data[5].
                int i = 0;
                if (isUSBUPLoad)
                    i = 1;
                else
                    i = 0;
                int nChannelData = data[2 + i];//频道   

                if (isUSBUPLoad)
                    i = -2;
                else
                    i = 0;
                int len2 = data[3 + i];

                int lenBarcode = 0, lenLot = 0, lenBill = 0, lenSelfID = 0, lenMachine = 0;//条码，文本，批号，单据号，项目明细号，货道
                byte bType = 0;//动作类别，取样
                byte bq;
                double dqty = 0, dprice = 0;              

                nSerial = 0;
                if (isUSBUPLoad)
                    i = -1;
                else
                    i = 0;
                int idx = 5 + i;
                // The compound shifts on a byte truncate back to 8 bits, so this keeps only the
                // low nibble: 0x3A becomes 0xA0 after the left shift, then 0x0A.
                bType = data[idx];
                bType <<= 4;
                bType >>= 4;
                idx++;
                bq = data[idx];//lenBarcode
                // The same trick with 2 keeps the low 6 bits, so each of these lengths is 0 to 63:
                // 0xC5 becomes 0x14 after the left shift, then 0x05.
                bq <<= 2;
                bq >>= 2;
                lenBarcode = bq;
                idx++;
                bq = data[idx];//lenSelfID
                bq <<= 2;
                bq >>= 2;
                lenSelfID = bq;
                idx++;
                bq = data[idx];//lenLot
                bq <<= 2;
                bq >>= 2;
                lenLot = bq;
                idx++;
                bq = data[idx];//lenBill
                bq <<= 2;
                bq >>= 2;
                lenBill = bq;
                idx++;
                bq = data[idx];//lenMachine
                // Unlike the other lengths, the machine length uses the whole byte, 0 to 255.
                lenMachine = bq;
                idx++;
                bq = data[idx];//流程
                // Both flags come from one byte. The start flag keeps the high nibble in place, so
                // 0xA3 gives 0xA0 (160), not 0x0A. The end flag keeps the low nibble, so 0xA3
                // gives 0x03.
                bq >>= 4;
                bq <<= 4;
                nStartFlag = bq;
                bq = data[idx];//流程
                bq <<= 4;
                bq >>= 4;
                nEndFlag = bq;
                idx++;

                // Only the first four reply bytes are set here: two fixed marker bytes, the
                // channel echoed from the request, and a direction byte.
                SendData[0] = 0xFD;
                SendData[1] = 0xFA;
                SendData[2] = (byte)nChannelData;
                SendData[3] = 0x01;//数据方向还是主机-终端。

                // The serial is a big-endian 16-bit value: bytes 0x01 0x2C give 300.
                nSerial = (uint)data[idx] * 256 + data[idx + 1];//设备序列号
                idx += 2;
                string sSelCd;//操作时间
                // The six time bytes are BCD, so printing each as two hex digits gives its decimal
                // digits unchanged (0x59 prints as "59"). "20" is prepended to the year.
                sSelCd = "20" + data[idx].ToString("X2") + "-" + data[idx + 1].ToString("X2") + "-" + data[idx + 2].ToString("X2") + " "
                    + data[idx + 3].ToString("X2") + ":" + data[idx + 4].ToString("X2") + ":" + data[idx + 5].ToString("X2");
                idx += 6;

                // Price and quantity are each big-endian 32-bit integers in hundredths: bytes 00
                // 00 04 D2 give 1234, which becomes 12.34.
                dprice = data[idx] * 256 * 256 * 256 + data[idx + 1] * 256 * 256 + data[idx + 2] * 256 + data[idx + 3];
                dprice = dprice / 100;//
                idx += 4;

                dqty = data[idx] * 256 * 256 * 256 + data[idx + 1] * 256 * 256 + data[idx + 2] * 256 + data[idx + 3];
                dqty = dqty / 100;//
                idx += 4;
                // Encoding.Default is the process default encoding, so how these bytes map to text
                // depends on the host.
                System.Text.Encoding encode = System.Text.Encoding.Default;
                // The text fields follow in a fixed order: barcode, selfID, lot, bill, machine.
                // Each is read only when its length is above zero, and idx moves by the declared
                // length, so a wrong length shifts every later field.
                if (lenBarcode > 0)
                {
                    barcode = encode.GetString(data, idx, lenBarcode);
                    barcode = barcode.Trim();
                    idx += lenBarcode;
                }
                else
                {
                    barcode = string.Empty;
                }
                if (lenSelfID > 0)
                {
                    selfID = encode.GetString(data, idx, lenSelfID);
                    selfID = selfID.Trim();
                    idx += lenSelfID;
                }
                else
                {
                    selfID = string.Empty;
                }
               // The dates are cleared first, so only the lot field can supply them.
               productDate = string.Empty;
               expireDate = string.Empty;
                if (lenLot > 0)
                {
                    // Trim also strips tabs at both ends, so a leading tab is gone before the
                    // split.
                    lotno = encode.GetString(data, idx, lenLot);
                    lotno = lotno.Trim();
                    string[] strArray = lotno.Split('\t');
                    lotno = string.Empty;
                    // The raw first byte of the field decides the layout. A leading tab means no
                    // lot number: "\tP\tE" trims to "P\tE", giving productDate P, expireDate E and
                    // an empty lotno. Otherwise "L\tP\tE" gives lot L, product date P and expire
                    // date E.
                    if(data[idx]==0x09)
                    {
                        if (strArray.Length > 0)//生产日期
                        {
                            productDate = strArray[0];
                        }
                        if (strArray.Length > 1)//失效日期
                        {
                            expireDate = strArray[1];
                        }
                    }
                    else
                    {
                        if (strArray.Length > 0)//批号
                        {
                            lotno = strArray[0];
                        }
                        if (strArray.Length > 1)//生产日期
                        {
                            productDate = strArray[1];
                        }
                        if (strArray.Length > 2)//失效日期
                        {
                            expireDate = strArray[2];
                        }
                    }
                    
                    // idx moves by the declared length, not by the trimmed text length.
                    idx += lenLot;
                }
                else
                {
                    lotno = string.Empty;                   
                }
                if (lenBill > 0)
                {
                    BillNo = encode.GetString(data, idx, lenBill);
                    BillNo = BillNo.Trim();
                    idx += lenBill;
                }
                else
                {
                    BillNo = string.Empty;
                }
                if (lenMachine > 0)
                {
                    cmachine = encode.GetString(data, idx, lenMachine);
                    cmachine = cmachine.Trim();
                    idx += lenMachine;
                }
                else
                {
                    cmachine = string.Empty;
                }
                // The decoded values are copied to the ref outputs only after every field parsed.
                nType = bType;
                qty = dqty;
                price = dprice;
                nChannel = nChannelData;
                cOPTime = sSelCd;

            }
            catch (Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }

            return true;
        }
         #region 读取数据库数据

         /// <summary>
         /// The column aliases match the names getGoodChar reads, and LastDate is a constant
         /// literal for every row. The barcode argument is matched against cbarcode, cBatch or
         /// cgoodsID depending on the command. A type matching no case adds no filter, so every
         /// GOODS row comes back.
         /// </summary>
         public static DataTable getconGoods(int type, string barcode)
         {
             string strsql = "SELECT cgoodsID AS goodsID, cbarcode AS barcode, cBatch as selfCode,corigin as origin ,\r\n" +
                 "                 cgoodsname AS goodsname, cspec AS spec, cunits AS units, cProductDate as ProductDate, cExpireDate as ExpireDate,cremark as brand,finprice AS price,famount AS qty,'2012-12-31' as LastDate,cStock as Blocks " +
                  " FROM GOODS " +
                  " where 1=1 ";
             // The value is passed through ClsCommon.GetSqlString before it is appended to the
             // query text.
             switch (type)
             {
                 case (int)Constant.CommandType.DispensingMachine.CMD_GETGOODBYBARCODE:
                     strsql += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
                     break;
                 case (int)Constant.CommandType.DispensingMachine.CMD_GETGOODSBYROW:
                     strsql += "and cBatch=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
                     break;
                 case (int)Constant.CommandType.DispensingMachine.CMD_GETGOODBYGOODSID:
                     strsql += "and cgoodsID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
                     break;
             }
             strsql += " order BY cgoodsID, cbarcode";
             return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strsql);
         }
         /// <summary>
         /// Each filter is added only when its argument is non-empty, so with both empty every
         /// Bills row is returned; a null argument throws at Length. TotalLimitQty and LotQty are
         /// the constants 10000 and 200 for every row, and the newest start date comes first.
         /// </summary>
         public static DataTable getconPrices(string barcode, string selfID)
         {
             string sqlPrices = "select  cgoodsname as PriceType,cProductDate as StartData,cExpireDate as EndData,foutprice_2 AS FreePrice,famount as LimitQty,10000 as TotalLimitQty,200 as LotQty " +
                 " FROM Bills " +
                 " where 1=1 ";
             if (barcode.Length > 0)
             {
                 sqlPrices += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
             }
             if (selfID.Length > 0)
             {
                 sqlPrices += "and cgoodsID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(selfID);
             }
             sqlPrices += " order BY cProductDate desc";
             return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(sqlPrices);
         }
         /// <summary>
         /// Same pattern as getconGoods for the two stock commands, with aliases matching the
         /// columns getDetailChar reads; any other type returns all rows.
         /// </summary>
         public static DataTable getconDetail(int type, string barcode)
         {
             string strsql = "SELECT cgoodsID AS selfCode, cbarcode AS barcode, cgoodsname AS goodsname, cStock as Storage ,cBatch as LotNo,famount AS qty " +
                  " FROM GOODS " +
                  " where 1=1 ";
             switch (type)
             {
                 case (int)Constant.CommandType.DispensingMachine.CMD_GETSTOCKBYBARCODE:
                     strsql += "and cbarcode=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
                     break;
                 case (int)Constant.CommandType.DispensingMachine.CMD_GETSTOCKBYGOODSID:
                     strsql += "and cgoodsID=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode);
                     break;
             }
             strsql += " order BY cgoodsID, cbarcode";
             return DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataQuery(strsql);
         }
         #endregion

         #region 组发送包
         /// <summary>
         /// Writes one goods record at start. The 4-byte header holds the record count, the byte
         /// length of the goods block, the byte length of the price block and the number of price
         /// rows. After it come 13 NUL-terminated strings, then 7 per price row. Returns the index
         /// just past the last byte written, so records can be chained. data must be large enough;
         /// nothing is caught here. dtData needs the columns aliased in getconGoods, and each call
         /// runs one getconPrices query.
         /// </summary>
         public static int getGoodChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
         {
             int idx = start;
             string selfCode = dtData.Rows[recordno]["selfCode"].ToString();
             string goodsID = dtData.Rows[recordno]["goodsID"].ToString();
             string barcode = dtData.Rows[recordno]["barcode"].ToString();
             string goodsname = dtData.Rows[recordno]["goodsname"].ToString();
             string origin = dtData.Rows[recordno]["origin"].ToString();
             string spec = dtData.Rows[recordno]["spec"].ToString();
             string units = dtData.Rows[recordno]["units"].ToString();
             string brand = dtData.Rows[recordno]["brand"].ToString();
             string ProductDate = dtData.Rows[recordno]["ProductDate"].ToString();
             string ExpireDate = dtData.Rows[recordno]["ExpireDate"].ToString();
             string Blocks = dtData.Rows[recordno]["Blocks"].ToString();
             string LastDate = dtData.Rows[recordno]["LastDate"].ToString();

             double qty = 0, price = 0;
             // A database null reads as DBNull, whose ToString is empty, so it falls to 0.
             // double.Parse uses the current culture.
             if (dtData.Rows[recordno]["qty"] != null && dtData.Rows[recordno]["qty"].ToString().Length > 0)
             {
                 qty = double.Parse(dtData.Rows[recordno]["qty"].ToString());
             }
             else
             {
                 qty = 0;
             }
             if (dtData.Rows[recordno]["price"] != null && dtData.Rows[recordno]["price"].ToString().Length > 0)
             {
                 price = double.Parse(dtData.Rows[recordno]["price"].ToString());
             }
             else
             {
                 price = 0;
             }

             // Price rows for this record are looked up by its barcode and goods ID.
             DataTable dt = getconPrices(barcode, goodsID);

             // The three length and count bytes are zeroed now and filled in once the strings have
             // been written.
             data[start] = (byte)recordcount;
             data[start + 1] = 0;
             data[start + 2] = 0;
             data[start + 3] = 0;

             idx = start + 4;
             int byteLen = 0;
             // Each field is encoded, copied, and followed by a 0 byte, and byteLen counts the
             // terminator too: goodsID "A1" adds 3.
             byte[] dest = System.Text.Encoding.Default.GetBytes(goodsID);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(goodsname);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(origin);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(spec);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(barcode);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(units);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             // The expire date comes before the product date in this block. The receiver reads
             // fields by position, so this order is part of the layout.
             dest = System.Text.Encoding.Default.GetBytes(ExpireDate);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(ProductDate);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(brand);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             // Numbers go out as text in the current culture: 5.5 becomes "5.5" and a missing
             // quantity "0".
             dest = System.Text.Encoding.Default.GetBytes(qty.ToString());
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(price.ToString());
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(00);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(LastDate.ToString());
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(Blocks.ToString());
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             // The cast keeps only the low 8 bits: a 300-byte block stores 44.
             data[start + 1] = (byte)byteLen;
             // byteLen restarts so the price block is counted separately from the goods block.
             byteLen = 0;
             if (dt != null && dt.Rows.Count > 0)
             {
                 foreach (System.Data.DataRow dr in dt.Rows)
                 {
                     string PriceType, FreePrice, LimitQty, TotalLimitQty, LotQty;
                     // A null date from the database arrives as DBNull, whose ToString is empty,
                     // so it is sent as an empty string.
                     if (dr["StartData"] != null)
                     {
                         ProductDate = dr["StartData"].ToString().Trim();
                     }
                     else
                     {
                         ProductDate = string.Empty;
                     }
                     if (dr["EndData"] != null)
                     {
                         ExpireDate = dr["EndData"].ToString().Trim();
                     }
                     else
                     {
                         ExpireDate = string.Empty;
                     }
                     PriceType = dr["PriceType"].ToString().Trim();
                     FreePrice = dr["FreePrice"].ToString().Trim();
                     LimitQty = dr["LimitQty"].ToString().Trim();
                     TotalLimitQty = dr["TotalLimitQty"].ToString().Trim();
                     LotQty = dr["LotQty"].ToString().Trim();

                     dest = System.Text.Encoding.Default.GetBytes(PriceType);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;

                     dest = System.Text.Encoding.Default.GetBytes(ProductDate);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;

                     dest = System.Text.Encoding.Default.GetBytes(ExpireDate);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;

                     dest = System.Text.Encoding.Default.GetBytes(FreePrice);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;

                     dest = System.Text.Encoding.Default.GetBytes(LimitQty);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;

                     dest = System.Text.Encoding.Default.GetBytes(TotalLimitQty);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;

                     dest = System.Text.Encoding.Default.GetBytes(LotQty);
                     for (int i = 0; i < dest.Length; i++)
                     {
                         data[idx + i] = dest[i];
                     }
                     idx += dest.Length;
                     byteLen += dest.Length;
                     data[idx] = (byte)(0);
                     idx++;
                     byteLen++;
                 }
                 // When there are no price rows, these two bytes stay 0 from the header
                 // initialisation.
                 data[start + 2] = (byte)byteLen;
                 data[start + 3] = (byte)dt.Rows.Count;
             }
             return idx;
         }
         /// <summary>
         /// 取库存
         /// </summary>
         /// <param name="data"></param>
         /// <param name="start"></param>
         /// <param name="dtData"></param>
         /// <param name="recordno"></param>
         /// <param name="recordcount"></param>
         /// <returns></returns>
         public static int getDetailChar(byte[] data, int start, DataTable dtData, int recordno, int recordcount)
         {
             int idx = start;
             string selfCode = dtData.Rows[recordno]["selfCode"].ToString();
             string barcode = dtData.Rows[recordno]["barcode"].ToString();
             string goodsname = dtData.Rows[recordno]["goodsname"].ToString();
             string storage = dtData.Rows[recordno]["Storage"].ToString();
             string batch = dtData.Rows[recordno]["LotNo"].ToString();

             double qty = 0;
             if (dtData.Rows[recordno]["qty"] != null && dtData.Rows[recordno]["qty"].ToString().Length > 0)
             {
                 qty = double.Parse(dtData.Rows[recordno]["qty"].ToString());
             }
             else
             {
                 qty = 0;
             }

             // The length byte is cast the same way as in getGoodChar, so it holds only the low 8
             // bits of the block size.
             data[start] = (byte)recordcount;
             data[start + 1] = 0;

             idx = start + 2;
             int byteLen = 0;
             byte[] dest = System.Text.Encoding.Default.GetBytes(selfCode);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(barcode);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(goodsname);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(storage);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(batch);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             // The quantity is written as text in the current culture, like getGoodChar's numbers.
             dest = System.Text.Encoding.Default.GetBytes(qty.ToString());
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             data[start + 1] = (byte)byteLen;
             return idx;

         }
         #endregion

         /// <summary>
         /// Writes four fixed literal strings, each NUL-terminated, behind a 1-byte total length.
         /// The values are 10+1, 5+1, 6+1 and 7+1 bytes, so data[start] becomes 32 and the return
         /// value is start + 33.
         /// </summary>
         public static int getBadBillInfo(byte[] data, int start)
         {
             int idx = start;
             string cBarcode = "BAD1024561";
             string cDeptID = "D1024";
             string cUserID = "A45201";
             string cBillNo = "B125021";


             data[start] = 0;
             idx = start + 1;
             int byteLen = 0;
             byte[] dest = System.Text.Encoding.Default.GetBytes(cBarcode);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(cDeptID);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(cUserID);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             dest = System.Text.Encoding.Default.GetBytes(cBillNo);
             for (int i = 0; i < dest.Length; i++)
             {
                 data[idx + i] = dest[i];
             }
             idx += dest.Length;
             byteLen += dest.Length;
             data[idx] = (byte)(0);
             idx++;
             byteLen++;

             // The length is written last because it is known only after every string has been
             // copied.
             data[start] = (byte)byteLen;

             return idx;
         }

         #region 解析移动外设的请求发送

         /// <summary>
         /// Parses a query request at fixed offsets: channel data[2], length data[3], reply command
         /// data[4], query command data[5], serial data[6], start flag data[7], record number
         /// data[8]. For the five lookup commands a key length follows at data[9], with the key
         /// from data[10].
         /// </summary>
         public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData,
  ref string barcode, ref int nType,ref int nDataType,
  ref int recordno, ref int nChannel, ref uint nSerial)
         {
             //文本
             {
                 int idx = 0;


                 try
                 {
                     // idx stays 0 throughout, so every offset is absolute.
                     nChannel = data[2 + idx];//频道  
                     int t2 = data[3 + idx];//长度
                     nSerial = 0;//设备号

                     int xx = 6 + idx;
                     int yy = 6 + idx;
                     barcode = string.Empty;

                     byte nt = data[5 + idx];
                     // The reply header echoes the request's first three bytes and puts data[4] in
                     // the fourth.
                     for (int i = 0; i < 3; i++)
                     {
                         SendData[i] = data[i+idx];//
                     }
                     SendData[3] = data[4 + idx];//读取命令

                     {
                         yy = xx;//命令起始位置
                         // Here the serial is a single byte, not the two-byte big-endian value
                         // used in AnalyseData2.
                         nSerial = (uint)data[yy];//设备序列号
                         yy++;
                         int simE = 0;
                         int simEClen = 0;
                         // The key is decoded as UTF-8, whereas AnalyseData2 uses
                         // Encoding.Default, so the same bytes can give different text on the two
                         // paths.
                         System.Text.Encoding encode = System.Text.Encoding.UTF8;//这样才可以转成UTF-8编码加载并转为string

                         simE = data[yy];//起始标志 为0
                         yy++;
                         recordno = (int)data[yy];//记录数量
                         yy++;
                         // Only a zero start flag reads a key. Otherwise barcode stays empty and
                         // the flag is still reported through nDataType.
                         if (simE == 0)
                         {

                             // Only these five commands carry a search key. Any other command
                             // leaves barcode empty but still sets nType.
                             switch (nt)
                             {
                                 
                                 case (int)Constant.CommandType.DispensingMachine.CMD_GETGOODBYBARCODE://自动识别产品信息
                                 case (int)Constant.CommandType.DispensingMachine.CMD_GETGOODSBYROW://自动识别产品信息
                                 case (int)Constant.CommandType.DispensingMachine.CMD_GETGOODBYGOODSID://自动识别产品信息
                                 case (int)Constant.CommandType.DispensingMachine.CMD_GETSTOCKBYBARCODE://自动识别产品信息
                                 case (int)Constant.CommandType.DispensingMachine.CMD_GETSTOCKBYGOODSID://自动识别产品信息
                                     // A zero key length leaves barcode empty. yy moves past the
                                     // key, but nothing after it is read.
                                     simEClen = data[yy];
                                     yy++;
                                     if (simEClen > 0)
                                     {
                                         barcode = encode.GetString(data, yy, simEClen);
                                         barcode = barcode.Trim();
                                         yy += simEClen;
                                     }
                                     break;
                                


                             }

                         }

                         nType = nt;
                         nDataType = simE;
                         // NUL characters are stripped from the key, so a zero-padded key like
                         // "123\0\0" becomes "123".
                         barcode = barcode.Replace("\0","");
                       
                     }
                 }
                 catch (Exception ex)
                 {
                     Boundary.EAI.ClsFormInfo.LogError(ex);
                     return -1;
                 }

                 // Returns 4, the number of SendData bytes written; -1 means a failure was logged,
                 // and in that case nType and nDataType are left unset.
                 return 4;
             }
         }
         #endregion
    }
}
