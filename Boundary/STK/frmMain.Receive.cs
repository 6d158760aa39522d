/*
 * Classifies each received byte block from a scanner link and answers it over serialPort1.
 * ClsRealTimeControl.CheckData yields a step code, which is matched in three stages: raw, XORed
 * with SHTPMASK, and XORed with PCMASK; each stage returns once it handles the frame. Scan records
 * are parsed into ClsScanInfo, checked against the last serial and operation time seen on their
 * channel, and passed to insertdata. Query requests are answered in chunks of USBDATALength bytes,
 * and the device echoes a package byte whose high nibble is the chunk count and whose low nibble
 * is the chunk index. Per-channel state lives in psLastSerial slots 0 to 99, which lets a repeated
 * request be answered from the stored reply.
 */
using System;
using System.Windows.Forms;

using System.Net.Sockets;

using System.IO.Ports;
using System.Data.SqlClient;

using Control.STK;
using Control.DORREVIK;
using Control.EAI;
using Control.Common;
using Entity.STK;
using Entity.EAI;
using BRATENO.Properties;
using DBAccess.BRATANIA;


using UCOM;

namespace Boundary.STK
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Entry point for one received block, where data holds nBytesCount valid bytes. Every
        /// reply goes to serialPort1, and any exception from a write is handed to CloseonError
        /// instead of reaching the caller.
        /// </summary>
        private void receivedata(byte[] data, int nBytesCount)
        {
            // All diagnostic tracing in this method is gated by ClsGlobal.isDevelop, so the trace
            // strings are only built in development mode.
            if (ClsGlobal.isDevelop)
            {
                // Traces the byte count and an ASCII rendering of the whole received block before
                // any parsing.
                ShowTestInfo("收到数据:" + nBytesCount.ToString() + ";" + ClsBitDataControl.GetAsciiString(data, nBytesCount));
            }

            // The case labels below are byte-cast enum values, so nStep can only match one of them
            // if it lies between 0 and 255.
            int nStep = ClsRealTimeControl.CheckData(data, nBytesCount);
            // bCanBreak means the frame is handled and the method should stop. Only cases that set
            // it to false let the frame fall through to the masked checks below.
            bool bCanBreak = true;

            // First stage, raw step codes. Frame start and end markers only bump counters, and a
            // parameter error is only traced. Data, dispatch and database-operation steps are
            // ignored at this level, and all of these return at the check below.
            switch (nStep)
            {
                case (byte)ClsRealTimeControl.Steps.FrameHead_First:
                    // Counts frame-start markers. This method only increments the counter and
                    // never resets it.
                    m_nStartFlag++;
                    break;
                case (byte)ClsRealTimeControl.Steps.FrameEnd:
                    // Counts frame-end markers, and the running total is traced in development
                    // mode.
                    m_nEndFlag++;
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("SHTP_CLOSE:" + m_nEndFlag.ToString());
                    }
                    break;
                case (byte)ClsRealTimeControl.Steps.FrameParams_Error:
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("验证失败");
                    }
                    break;
                // A request header must go on to the second stage, where it is decoded after
                // SHTPMASK is applied.
                case (byte)ClsRealTimeControl.Steps.FrameHead_Request:
                    bCanBreak = false;
                    break;
                case (byte)ClsRealTimeControl.Steps.FrameParams_Data:
                case (byte)ClsRealTimeControl.Steps.FrameHead_Dispatch:
                case (byte)ClsRealTimeControl.Steps.FrameHead_DBOpt:

                    break;
                // Unknown raw codes are not rejected, because they may be masked codes. They
                // continue to the SHTPMASK and PCMASK stages.
                default:
                    bCanBreak = false;
                    break;
            }

            if (bCanBreak)
            {
                return;
            }
            // Scratch values shared by the request branches below. Each branch resets the ones it
            // uses before calling its parser, so only what is stored in psLastSerial carries over
            // between frames.
            int nSerial = 0; //整数
            int nBagGo = 0;//整数
            byte msgTYpe = (byte)0; //字节
            uint nPackageSerial = 0;//整数 
            int iDataType = 0;
            // Second stage uses the step code XORed with SHTPMASK. For example, if the raw code
            // equals FrameParams_Data XOR SHTPMASK, msgTYpe becomes FrameParams_Data and the
            // scan-record case below runs.
            msgTYpe = (byte)nStep;
            msgTYpe ^= ClsRealTimeControl.SHTPMASK;
            // Reset to true so that, as in the first stage, every matched case returns and only
            // the default falls through to the PCMASK stage.
            bCanBreak = true;
            byte[] senddata;
            string sBarCode = string.Empty;

            string psBarcode = string.Empty;
            string psBill = string.Empty;
            string psSelfID = string.Empty;
            string psOptime = string.Empty;
            string psMachineNo = string.Empty;
            int packageno = 0;
            byte packageType = 0;
            int returnpackageType;
            int istaticpackageType;
            // Cases are matched against the unmasked code. FrameParams_Data carries a scan record
            // from the serial port, and FrameHead_Request carries a query that needs a reply.
            switch (msgTYpe)
            {
                // Scan record arriving over the serial port. The parsed fields land directly in
                // objscaninfo through ref arguments.
                case (byte)ClsRealTimeControl.Steps.FrameParams_Data:   // 入库检查
                    // The parser fills this four-byte acknowledgement. It is written back before
                    // the duplicate and completeness checks, so the device gets an answer even for
                    // frames that are then dropped.
                    senddata = new byte[4];
                    ClsScanInfo objscaninfo = new ClsScanInfo();
                    // Records on this path are tagged with the configured COM port, while the
                    // PCMASK stage tags its records "USB".
                    objscaninfo.nPort = ClsGlobal.defaultComPort;
                    bool bcomplete = false;
                    // isOldver selects the older record layout. That layout has no production
                    // date, expiry date, bill, machine number or start and end flags, so those
                    // fields keep whatever values a new ClsScanInfo holds.
                    if (ClsGlobal.isOldver)
                    {
                        // The false argument marks this as the serial-port path. The PCMASK path
                        // makes the same call with true.
                        bcomplete = ClsRealTimeControl.AnalyseData(data, nBytesCount, false, senddata, ref objscaninfo.cBarcode, ref objscaninfo.cBatch, ref objscaninfo.cSelfID, ref objscaninfo.nAmount, ref objscaninfo.nPrice, ref objscaninfo.nOrginType, ref objscaninfo.nChannel, ref objscaninfo.nSerial, ref objscaninfo.cOPTime);
                    }
                    else
                    {
                        bcomplete = ClsRealTimeControl.AnalyseData2(data, nBytesCount, false, senddata, ref objscaninfo.cBarcode, ref objscaninfo.cBatch, ref objscaninfo.cProductDate, ref objscaninfo.cExpireDate, ref objscaninfo.cSelfID, ref objscaninfo.cBill, ref objscaninfo.nAmount, ref objscaninfo.nPrice, ref objscaninfo.nOrginType, ref objscaninfo.nChannel, ref objscaninfo.nSerial, ref objscaninfo.cOPTime, ref objscaninfo.cMachineNo, ref objscaninfo.nStartFlag, ref objscaninfo.nEndFlag);
                    }
                    // A failed write does not stop processing. After CloseonError the record is
                    // still checked and may still be stored.
                    try
                    {
                        // Exactly four bytes are sent regardless of how many the parser filled.
                        serialPort1.Write(senddata, 0, 4);
                    }
                    catch (Exception ex)
                    {
                        CloseonError(ex);
                    }
                    // The channel indexes psLastSerial, so values outside 0 to 99 are folded into
                    // slot 1. Devices reporting invalid channels then share slot 1's
                    // duplicate-check state.
                    if (objscaninfo.nChannel > 99 || objscaninfo.nChannel < 0)
                    {
                        objscaninfo.nChannel = 1;
                    }
                    // The receive time is taken after the acknowledgement write, so it includes
                    // any time spent in that write.
                    objscaninfo.dtReceive = DateTime.Now;
                    // A frame is a repeat when both its serial and its operation-time string match
                    // the last ones stored for the channel. A repeat is acknowledged above but not
                    // inserted again. For example, with serial 15 and time T stored, another
                    // serial 15 with time T is dropped, while serial 15 with a different time is
                    // accepted.
                    if (psLastSerial[objscaninfo.nChannel].nLastSerial == (int)objscaninfo.nSerial && psLastSerial[objscaninfo.nChannel].sOPTime == objscaninfo.cOPTime)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowRepeatInfo((int)objscaninfo.nSerial);
                        }
                    }
                    else
                    {
                        // The serial and time are stored before the completeness check. A resend
                        // of an incomplete frame carrying the same serial and time is therefore
                        // afterwards treated as a repeat.
                        psLastSerial[objscaninfo.nChannel].nLastSerial = (int)objscaninfo.nSerial;
                        psLastSerial[objscaninfo.nChannel].sOPTime = objscaninfo.cOPTime;
                        // An incomplete parse only leaves the switch. The method still returns at
                        // the bCanBreak check, because bCanBreak is true.
                        if (!bcomplete)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo(Resources.rsErrorLength);
                            }
                            break;
                        }
                        // Only complete, non-repeated records reach insertdata.
                        insertdata(objscaninfo);
                    }
                    break;
                // Query request. Customers HYSOFTDB and SOLRILIN each have their own parser and
                // reply builder, and each of those branches ends with break. Every other customer
                // uses the generic path that follows them.
                case (byte)ClsRealTimeControl.Steps.FrameHead_Request:    //请求
                    // HYSOFTDB path. Each data type maps to one ClsHYDBRealTimeControl call that
                    // either writes a reply into the channel's QueryDatas or, for the two download
                    // types, returns a table to stream record by record.
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerHYSOFTDB))
                    {
                        // istaticpackageType receives the record number the device asks for. It
                        // starts at -1 in case the parser leaves it unset, and it is clamped into
                        // range before use.
                        istaticpackageType = -1;
                        iDataType = 0;
                        nBagGo = 0;
                        nPackageSerial = 0;
                        nSerial = 0;
                        senddata = new byte[4];
                        sBarCode = string.Empty;
                        string gdsincode = string.Empty;
                        string customer_no = string.Empty;
                        string inorderno = string.Empty;
                        int amountstart = 0;
                        int todaydiscount = 0;
                        int nextserial = 0;
                        string start_date = string.Empty;
                        double amount = 0;
                        double price = 0;
                        string cur_date = string.Empty;
                        int serino = 0;
                        string billno = string.Empty;
                        string fortyword = string.Empty;
                        string productdate = string.Empty;
                        double expiredate = 0;
                        double pricestart = 0;

                        // The parser writes a reply header into senddata and returns its length,
                        // or a negative value on failure. The header is later copied to the front
                        // of the channel's SendData, and the reply body is appended after it.
                        nBytesCount = ClsHYDBRealTimeControl.AnalyseQueryData(data, nBytesCount, senddata, ref sBarCode, ref iDataType, ref packageno, ref istaticpackageType, ref nSerial, ref nPackageSerial,
                            ref gdsincode, ref customer_no, ref inorderno, ref amountstart, ref todaydiscount, ref nextserial, ref start_date, ref amount, ref price,
                            ref cur_date, ref serino, ref billno, ref fortyword, ref productdate, ref expiredate, ref pricestart);
                        // nSerial selects the psLastSerial slot for this device. Out-of-range
                        // values map to slot 1, as for scan records.
                        if (nSerial > 99 || nSerial < 0)
                        {
                            nSerial = 1;
                        }
                        // packageno is the package byte echoed by the device. A value of 0 asks
                        // for a fresh answer; otherwise the high nibble is the chunk count and the
                        // low nibble is the last chunk received.
                        packageType = (byte)packageno;
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("包标识:" + packageType.ToString());
                            ShowTestInfo("序列号:" + nPackageSerial.ToString());
                        }
                        // A failed parse returns without sending anything and without touching the
                        // slot.
                        if (nBytesCount < 0)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("分析出错");
                            }
                            return;
                        }
                        {
                            // SendData is allocated once per slot and reused. The copied header is
                            // followed by the reply body, so a whole reply is assembled in this
                            // buffer.
                            if (psLastSerial[nSerial].SendData == null)
                            {
                                psLastSerial[nSerial].SendData = new byte[128];
                            }
                            for (int i = 0; i < nBytesCount; i++)
                            {
                                psLastSerial[nSerial].SendData[i] = senddata[i];
                            }
                        }
                        // returnlen tracks the write position in SendData and starts just after
                        // the header.
                        psLastSerial[nSerial].returnlen = nBytesCount;
                        // The same package serial means the device is asking for the next chunk or
                        // record of the current query, so no query is run. A new serial starts a
                        // new query.
                        if (psLastSerial[nSerial].nLastQuerySerial == nPackageSerial)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("同一条件申请" + nPackageSerial.ToString());
                            }
                        }
                        else
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("不同条件申请" + nPackageSerial.ToString());
                            }
                            // Non-download types produce one in-memory reply, recorded as record 1
                            // of 1, so the chunking code below treats it as a single record.
                            psLastSerial[nSerial].recordno = 1;
                            psLastSerial[nSerial].recordcount = 1;
                            {
                                // QueryDatas holds the full reply body for the slot, ReadLength
                                // bytes long. It keeps that body between requests so later chunks
                                // can be served from it.
                                if (psLastSerial[nSerial].QueryDatas == null)
                                {
                                    psLastSerial[nSerial].QueryDatas = new byte[ReadLength];
                                }
                            }
                            // Each data type calls one ClsHYDBRealTimeControl function with the
                            // relevant decoded fields. The returned value becomes querylen, the
                            // number of bytes written into QueryDatas from offset 0.
                            switch (iDataType)
                            {
                                case (byte)ClsRealTimeControl.DataType.GLOBALPARAMETERSDOWNLOAD:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.get_global_value(psLastSerial[nSerial].QueryDatas, 0);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.INORDER_CREATE:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.get_stockapply_serial_number(psLastSerial[nSerial].QueryDatas, 0, gdsincode, customer_no);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.GET_TODAY_DISCOUNT:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.get_discountno(psLastSerial[nSerial].QueryDatas, 0, gdsincode);
                                    break;
                                // This download type keeps a table in dtData instead of filling
                                // QueryDatas. Its rows are serialised one at a time further down.
                                case (byte)ClsRealTimeControl.DataType.DOWNLOAD_TODAY_DISCOUNT:
                                    psLastSerial[nSerial].dtData = ClsHYDBRealTimeControl.get_discountnos(gdsincode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.ORDER_STOCK_CHECK:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.stockapply_goods_check(psLastSerial[nSerial].QueryDatas, 0, gdsincode, amountstart, sBarCode, start_date, todaydiscount, nextserial, inorderno, billno, fortyword);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.ORDER_AMOUNT_CHERNGED:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.changed_stockamount(psLastSerial[nSerial].QueryDatas, 0, gdsincode, amountstart, sBarCode, amount, price);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.ORDER_SEND:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.insert_stockapply(psLastSerial[nSerial].QueryDatas, 0, gdsincode, amountstart, start_date, cur_date, nextserial, inorderno, serino);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.DELIVERY_ORDERNO_CHANGED:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.changed_inorderno(psLastSerial[nSerial].QueryDatas, 0, gdsincode, start_date);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.DELIVERY_GOODS_CHECK:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.inorder_check_goods(psLastSerial[nSerial].QueryDatas, 0, start_date, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.DELIVERY_PRICE_CHANGED:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.changed_inprice(psLastSerial[nSerial].QueryDatas, 0, productdate, sBarCode, expiredate);
                                    break;
                                // Besides building the reply, a delivery submission is shown on
                                // the form with its barcode, price, expiry, channel and start
                                // date.
                                case (byte)ClsRealTimeControl.DataType.DELIVERY_SEND:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.insert_inorder(psLastSerial[nSerial].QueryDatas, 0, start_date, sBarCode, serino, price, amount, expiredate, billno, cur_date);
                                    ShowSubmitInfo("按单验收", sBarCode, price, expiredate, nSerial, start_date);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.LOG_IN:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.login(psLastSerial[nSerial].QueryDatas, 0, productdate, gdsincode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.INORDERNO_CEHCK:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.check_inorderno(psLastSerial[nSerial].QueryDatas, 0, gdsincode, start_date);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BARCODE_SUPPLIER_CHECK:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.check_supplier(psLastSerial[nSerial].QueryDatas, 0, gdsincode, customer_no, productdate);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BARCODE_GOODSNAME_QUERY:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.goods_getgdsname(psLastSerial[nSerial].QueryDatas, 0, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BARCODE_SEASONCIRCLE_CHECK:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.goods_check_seasoncircle(psLastSerial[nSerial].QueryDatas, 0, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.NORMAL_DELIVERY_GOODS_CHECK:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.no_inorder_check_goods(psLastSerial[nSerial].QueryDatas, 0, gdsincode, customer_no, productdate);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.NORMAL_DELIVERY_PRICE_CHANGED:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.amount_check(psLastSerial[nSerial].QueryDatas, 0, productdate, expiredate);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.NORMAL_DELIVERY_SEND:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.insert_no_inorder(psLastSerial[nSerial].QueryDatas, 0, start_date, gdsincode, productdate, cur_date);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.NORMAL_DELIVERY_SEND_DETAIL:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.insert_inorderdtl(psLastSerial[nSerial].QueryDatas, 0, start_date, sBarCode, gdsincode, cur_date, productdate,
                                                                                                            price, amount, expiredate, pricestart, billno, fortyword, customer_no, serino, (int)nPackageSerial);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.SALE_QUERY:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.salequery_bygdsincode(psLastSerial[nSerial].QueryDatas, 0, gdsincode, customer_no);
                                    break;
                                // The goods table comes from get_goods when local query is on or
                                // the software database is not in use, and otherwise from
                                // get_chkgoods. The same pair of flags drives the goods lookup in
                                // the generic path.
                                case (byte)ClsRealTimeControl.DataType.GOODSDISTRIBUTION_CODE_DOWNLOAD:
                                    if (ClsGlobal.isLocalQuery||!ClsGlobal.isInsertSoftwareDB)
                                    {
                                        psLastSerial[nSerial].dtData = ClsHYDBRealTimeControl.get_goods(gdsincode);
                                    }
                                    else
                                    {
                                        psLastSerial[nSerial].dtData = ClsHYDBRealTimeControl.get_chkgoods(gdsincode);
                                    }
                                    // The row count is announced as the start of a goods download,
                                    // and a null table shows zero.
                                    int nUID = 0;
                                    if (psLastSerial[nSerial].dtData != null)
                                    {
                                        nUID = psLastSerial[nSerial].dtData.Rows.Count;
                                    }
                                    ShowInfo("开始下载品名表,总记录数" + nUID.ToString());
                                    break;
                                // Unknown types leave querylen unchanged, so the slot's previous
                                // reply length is what gets chunked.
                                default:
                                    break;
                            }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("查询数据长度:" + psLastSerial[nSerial].querylen.ToString());
                                ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].QueryDatas, psLastSerial[nSerial].querylen));
                            }
                            // For the two download types, recordcount becomes the table's row
                            // count and recordno becomes -1. No clamped record number can equal
                            // -1, so the first request always serialises a row.
                            if (iDataType == (byte)ClsRealTimeControl.DataType.DOWNLOAD_TODAY_DISCOUNT || iDataType == (byte)ClsRealTimeControl.DataType.GOODSDISTRIBUTION_CODE_DOWNLOAD)
                            {
                                if (psLastSerial[nSerial].dtData == null)
                                {
                                    psLastSerial[nSerial].recordcount = 0;
                                }
                                else
                                {
                                    psLastSerial[nSerial].recordcount = psLastSerial[nSerial].dtData.Rows.Count;
                                }

                                psLastSerial[nSerial].recordno = -1;
                            }
                        }
                        // Zero records, from an empty or null table, are answered at once with a
                        // fixed reply after the header. It holds the data type, the serial byte
                        // and the package byte, then 0x01 and three zero bytes. The serial is
                        // stored, so later requests with it land here again.
                        if (psLastSerial[nSerial].recordcount == 0)
                        {
                            nBagGo = psLastSerial[nSerial].returnlen;
                            psLastSerial[nSerial].SendData[nBagGo] = (byte)iDataType;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = (byte)nPackageSerial;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = packageType;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0x01; //DataType
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0;
                            nBagGo++;
                            psLastSerial[nSerial].returnlen = nBagGo;
                            try
                            {
                                serialPort1.Write(psLastSerial[nSerial].SendData, 0, psLastSerial[nSerial].returnlen);
                                if (ClsGlobal.isDevelop)
                                {
                                    ShowTestInfo("记录为0,发送数据:" + psLastSerial[nSerial].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].SendData, psLastSerial[nSerial].returnlen));
                                }
                            }
                            catch (Exception ex)
                            {
                                CloseonError(ex);
                            }
                            psLastSerial[nSerial].nLastQuerySerial = (int)nPackageSerial;
                            break;
                        }
                        // The requested record number is clamped to the range 1 to recordcount.
                        // For example, with 40 rows a request for 55 becomes 40, and the initial
                        // -1 or 0 becomes 1.
                        if (istaticpackageType > psLastSerial[nSerial].recordcount)
                        {
                            istaticpackageType = psLastSerial[nSerial].recordcount;
                        }
                        if (istaticpackageType <= 0)
                        {
                            istaticpackageType = 1;
                        }
                        // The current record is kept when the serial is unchanged and the same
                        // record is requested again, and whenever the type is not a download type.
                        // Otherwise the requested record is serialised into QueryDatas and
                        // restarts at its first chunk.
                        if ((psLastSerial[nSerial].nLastQuerySerial == nPackageSerial && psLastSerial[nSerial].recordno == istaticpackageType)
                            || (iDataType != (byte)ClsRealTimeControl.DataType.DOWNLOAD_TODAY_DISCOUNT && iDataType != (byte)ClsRealTimeControl.DataType.GOODSDISTRIBUTION_CODE_DOWNLOAD))
                        {
                            // Package byte 0 asks for the first chunk. The chunk count is querylen
                            // divided by USBDATALength, rounded up, placed in the high nibble with
                            // index 1 in the low nibble. For example, a chunk length of 60 and 130
                            // bytes give 2 remainder 10, so 3 chunks and package byte 0x31; an
                            // empty reply gives 0 and no body.
                            if (packageType == 0)
                            {
                                int iLength = psLastSerial[nSerial].querylen / USBDATALength;
                                if (psLastSerial[nSerial].querylen % USBDATALength > 0)
                                {
                                    iLength++;
                                }
                                if (iLength == 0)
                                {
                                    packageType = 0;
                                }
                                else
                                {
                                    packageType = (byte)((iLength << 4) + 0x01);
                                }
                            }
                            else
                            {
                                // A nonzero package byte names the chunk just received: its low
                                // nibble is the index and its high nibble the count. Each nibble
                                // is isolated by shifting within a byte, so 0x32 gives index 2 of
                                // 3.
                                byte bytebuff;
                                bytebuff = packageType;
                                bytebuff <<= 4;
                                bytebuff >>= 4;
                                int ilast = bytebuff;
                                bytebuff = packageType;
                                bytebuff >>= 4;
                                int ifirst = bytebuff;
                                // Once the index has reached the count, as with 0x33, there is no
                                // further chunk. The request gets no reply, and the slot is left
                                // unchanged.
                                if (ifirst <= ilast)
                                {
                                    return;
                                }
                                // Otherwise the index advances by one, so 0x32 becomes 0x33 and
                                // chunk 3 is sent.
                                ilast++;
                                packageType = (byte)((ifirst << 4) + ilast);
                            }
                        }
                        else
                        {
                            // A different record, or a new query of a download type. QueryDatas is
                            // refilled with one table row, and rows are indexed from 0, so record
                            // n is row n-1.
                            if (psLastSerial[nSerial].QueryDatas == null)
                            {
                                psLastSerial[nSerial].QueryDatas = new byte[ReadLength];
                            }
                            switch (iDataType)
                            {
                                case (byte)ClsRealTimeControl.DataType.DOWNLOAD_TODAY_DISCOUNT:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.get_discountnoChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.GOODSDISTRIBUTION_CODE_DOWNLOAD:
                                    psLastSerial[nSerial].querylen = ClsHYDBRealTimeControl.get_chkgoodsChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                default:
                                    break;
                            }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("查询数据长度:" + psLastSerial[nSerial].querylen.ToString());
                                ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].QueryDatas, psLastSerial[nSerial].querylen));
                            }
                            {
                                // A freshly serialised record always starts at chunk 1 of its own
                                // count, whatever package byte the device sent.
                                int iLength = psLastSerial[nSerial].querylen / USBDATALength;
                                if (psLastSerial[nSerial].querylen % USBDATALength > 0)
                                {
                                    iLength++;
                                }
                                if (iLength == 0)
                                {
                                    packageType = 0;
                                }
                                else
                                {
                                    packageType = (byte)((iLength << 4) + 0x01);
                                }
                            }
                        }
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("处理后包标识:" + packageType.ToString());
                        }
                        // After the parser's header, the reply header adds the data type, the
                        // package serial and the new package byte. The package byte is also kept
                        // in the slot.
                        nBagGo = psLastSerial[nSerial].returnlen;
                        psLastSerial[nSerial].SendData[nBagGo] = (byte)iDataType;
                        nBagGo++;
                        // Only the low eight bits of the package serial are sent back, so serial
                        // 300 is echoed as 44.
                        psLastSerial[nSerial].SendData[nBagGo] = (byte)nPackageSerial;
                        nBagGo++;
                        psLastSerial[nSerial].SendData[nBagGo] = packageType;
                        nBagGo++;
                        psLastSerial[nSerial].returnlen = nBagGo;
                        psLastSerial[nSerial].packageType = packageType;
                        byte bytesbuff;
                        bytesbuff = packageType;
                        bytesbuff <<= 4;
                        bytesbuff >>= 4;
                        // ifirstpackage gets the low nibble, which is the index of the chunk to
                        // send. Zero means the reply has no body beyond the header.
                        int ifirstpackage = bytesbuff;
                        bytesbuff = packageType;
                        bytesbuff >>= 4;
                        int ilastpackage = bytesbuff;
                        if (ifirstpackage != 0)
                        {
                            int ilength = 0;
                            // Every chunk except the last is USBDATALength bytes, and the last
                            // carries what remains. For example, with 130 bytes in chunks of 60,
                            // index 2 sends 60 bytes from offset 60, and index 3 sends 130 - 2*60
                            // = 10 bytes from offset 120.
                            if (psLastSerial[nSerial].querylen > ifirstpackage * USBDATALength)
                            {
                                ilength = USBDATALength;
                            }
                            else
                            {
                                ilength = psLastSerial[nSerial].querylen - (ifirstpackage - 1) * USBDATALength;
                            }
                            // returnlen already points at the end of the header, and the loop
                            // moves it past the copied chunk.
                            for (int i = 0; i < ilength; i++)
                            {
                                psLastSerial[nSerial].SendData[nBagGo + i] = psLastSerial[nSerial].QueryDatas[(ifirstpackage - 1) * USBDATALength + i];
                                psLastSerial[nSerial].returnlen = nBagGo + ilength;
                            }
                        }
                        try
                        {
                            serialPort1.Write(psLastSerial[nSerial].SendData, 0, psLastSerial[nSerial].returnlen);
                        }
                        catch (Exception ex)
                        {
                            CloseonError(ex);
                        }
                        // The completion notice appears for each request served for the last
                        // record of the goods table, including every chunk of that record.
                        if (iDataType == (byte)ClsRealTimeControl.DataType.GOODSDISTRIBUTION_CODE_DOWNLOAD && istaticpackageType == psLastSerial[nSerial].recordcount)
                        {
                            ShowInfo("下载品名表完成");
                        }

                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("发送数据:" + psLastSerial[nSerial].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].SendData, psLastSerial[nSerial].returnlen));
                            ShowTestInfo("记录序号:" + istaticpackageType.ToString());
                        }

                        // Storing the serial and record number lets the next request with the same
                        // serial and record advance the chunk instead of rebuilding the record.
                        psLastSerial[nSerial].nLastQuerySerial = (int)nPackageSerial;
                        psLastSerial[nSerial].recordno = istaticpackageType;
                        break;
                    }
                    // SOLRILIN path, using the same chunking and record scheme as above with
                    // ClsBNRealTimeControl. The barcode and detail types fetch a table that is
                    // streamed a record at a time, while SET_DEFAULT builds a single in-memory
                    // reply.
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerSOLRILIN))
                    {
                        istaticpackageType = -1;
                        iDataType = 0;
                        nBagGo = 0;
                        nPackageSerial = 0;
                        nSerial = 0;
                        senddata = new byte[4];
                        sBarCode = string.Empty;
                        // The returned value is used directly as the number of header bytes copied
                        // from senddata into the slot's SendData.
                        nBytesCount = ClsBNRealTimeControl.AnalyseQueryData(data, nBytesCount, senddata, ref sBarCode, ref iDataType, ref packageno, ref istaticpackageType, ref nSerial, ref nPackageSerial);
                        if (nSerial > 99 || nSerial < 0)
                        {
                            nSerial = 1;
                        }
                        packageType = (byte)packageno;
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("包标识:" + packageType.ToString());
                            ShowTestInfo("序列号:" + nPackageSerial.ToString());
                        }
                        {
                            if (psLastSerial[nSerial].SendData == null)
                            {
                                psLastSerial[nSerial].SendData = new byte[128];
                            }
                            for (int i = 0; i < nBytesCount; i++)
                            {
                                psLastSerial[nSerial].SendData[i] = senddata[i];
                            }
                        }
                        psLastSerial[nSerial].returnlen = nBytesCount;
                        if (psLastSerial[nSerial].nLastQuerySerial == nPackageSerial)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("同一条件申请" + nPackageSerial.ToString());
                            }
                        }
                        else
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("不同条件申请" + nPackageSerial.ToString());
                            }
                            switch (iDataType)
                            {
                                // The three bar types share getconGoods and the two detail types
                                // share getconDetail. Each call also receives the data type itself
                                // along with the barcode.
                                case (byte)ClsRealTimeControl.DataType.FUNCTION_BAR:
                                    psLastSerial[nSerial].dtData = ClsBNRealTimeControl.getconGoods(iDataType, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BATCH_BAR:
                                    psLastSerial[nSerial].dtData = ClsBNRealTimeControl.getconGoods(iDataType, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.UNDO_FUNCTION_BAR:
                                    psLastSerial[nSerial].dtData = ClsBNRealTimeControl.getconGoods(iDataType, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.HALFGOODS_DETAIL:
                                    psLastSerial[nSerial].dtData = ClsBNRealTimeControl.getconDetail(iDataType, sBarCode);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BACKGOODS_DETAIL:
                                    psLastSerial[nSerial].dtData = ClsBNRealTimeControl.getconDetail(iDataType, sBarCode);
                                    break;

                                // SET_DEFAULT is the only type here that fills QueryDatas
                                // directly, and it is recorded as record 1 of 1.
                                case (byte)ClsRealTimeControl.DataType.SET_DEFAULT:
                                    if (psLastSerial[nSerial].QueryDatas == null)
                                    {
                                        psLastSerial[nSerial].QueryDatas = new byte[ReadLength];
                                    }
                                    psLastSerial[nSerial].querylen = ClsBNRealTimeControl.getBadBillInfo(psLastSerial[nSerial].QueryDatas, 0);
                                    psLastSerial[nSerial].recordno = 1;
                                    psLastSerial[nSerial].recordcount = 1;
                                    break;
                                default:
                                    break;
                            }
                            // Every other type takes its record count from dtData, including
                            // unknown types that left dtData as the slot last held it. A null
                            // table gives 0, which leads to the empty reply below.
                            if (iDataType != (byte)ClsRealTimeControl.DataType.SET_DEFAULT)
                            {
                                if (psLastSerial[nSerial].dtData == null)
                                {
                                    psLastSerial[nSerial].recordcount = 0;
                                }
                                else
                                {
                                    psLastSerial[nSerial].recordcount = psLastSerial[nSerial].dtData.Rows.Count;
                                }

                                psLastSerial[nSerial].recordno = -1;
                            }
                        }
                        // The same fixed empty reply as in the HYSOFTDB path, sent when the
                        // fetched table is null or has no rows.
                        if (psLastSerial[nSerial].recordcount == 0)
                        {
                            nBagGo = psLastSerial[nSerial].returnlen;
                            psLastSerial[nSerial].SendData[nBagGo] = (byte)iDataType;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = (byte)nPackageSerial;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = packageType;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0x01; //DataType
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0;
                            nBagGo++;
                            psLastSerial[nSerial].SendData[nBagGo] = 0;
                            nBagGo++;
                            psLastSerial[nSerial].returnlen = nBagGo;
                            try
                            {
                                serialPort1.Write(psLastSerial[nSerial].SendData, 0, psLastSerial[nSerial].returnlen);
                            }
                            catch (Exception ex)
                            {
                                CloseonError(ex);
                            }
                            psLastSerial[nSerial].nLastQuerySerial = (int)nPackageSerial;
                            break;
                        }
                        // The requested record is clamped to the range 1 to recordcount, as in the
                        // HYSOFTDB path.
                        if (istaticpackageType > psLastSerial[nSerial].recordcount)
                        {
                            istaticpackageType = psLastSerial[nSerial].recordcount;
                        }
                        if (istaticpackageType <= 0)
                        {
                            istaticpackageType = 1;
                        }
                        // SET_DEFAULT always uses the chunk-advance logic on its single reply.
                        // Table types do so only when the same serial asks for the same record
                        // again.
                        if ((psLastSerial[nSerial].nLastQuerySerial == nPackageSerial && psLastSerial[nSerial].recordno == istaticpackageType) || iDataType == (byte)ClsRealTimeControl.DataType.SET_DEFAULT)
                        {
                            if (packageType == 0)
                            {
                                int iLength = psLastSerial[nSerial].querylen / USBDATALength;
                                if (psLastSerial[nSerial].querylen % USBDATALength > 0)
                                {
                                    iLength++;
                                }
                                if (iLength == 0)
                                {
                                    packageType = 0;
                                }
                                else
                                {
                                    packageType = (byte)((iLength << 4) + 0x01);
                                }
                            }
                            else
                            {
                                byte bytebuff;
                                bytebuff = packageType;
                                bytebuff <<= 4;
                                bytebuff >>= 4;
                                int ilast = bytebuff;
                                bytebuff = packageType;
                                bytebuff >>= 4;
                                int ifirst = bytebuff;
                                if (ifirst <= ilast)
                                {
                                    return;
                                }
                                ilast++;
                                packageType = (byte)((ifirst << 4) + ilast);
                            }
                        }
                        else
                        {
                            if (psLastSerial[nSerial].QueryDatas == null)
                            {
                                psLastSerial[nSerial].QueryDatas = new byte[ReadLength];
                            }
                            // Bar types are serialised with getGoodChar and detail types with
                            // getDetailChar. SET_DEFAULT never gets here because the condition
                            // above always takes the other branch for it, and unknown types leave
                            // querylen unchanged.
                            switch (iDataType)
                            {
                                case (byte)ClsRealTimeControl.DataType.FUNCTION_BAR:
                                    psLastSerial[nSerial].querylen = ClsBNRealTimeControl.getGoodChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BATCH_BAR:
                                    psLastSerial[nSerial].querylen = ClsBNRealTimeControl.getGoodChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.UNDO_FUNCTION_BAR:
                                    psLastSerial[nSerial].querylen = ClsBNRealTimeControl.getGoodChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.HALFGOODS_DETAIL:
                                    psLastSerial[nSerial].querylen = ClsBNRealTimeControl.getDetailChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                case (byte)ClsRealTimeControl.DataType.BACKGOODS_DETAIL:
                                    psLastSerial[nSerial].querylen = ClsBNRealTimeControl.getDetailChar(psLastSerial[nSerial].QueryDatas, 0, psLastSerial[nSerial].dtData, istaticpackageType - 1, psLastSerial[nSerial].recordcount);
                                    break;
                                default:
                                    break;
                            }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("查询数据长度:" + psLastSerial[nSerial].querylen.ToString());
                                ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].QueryDatas, psLastSerial[nSerial].querylen));
                            }
                            {
                                int iLength = psLastSerial[nSerial].querylen / USBDATALength;
                                if (psLastSerial[nSerial].querylen % USBDATALength > 0)
                                {
                                    iLength++;
                                }
                                if (iLength == 0)
                                {
                                    packageType = 0;
                                }
                                else
                                {
                                    packageType = (byte)((iLength << 4) + 0x01);
                                }
                            }
                        }
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("处理后包标识:" + packageType.ToString());
                        }
                        // Header and body are assembled exactly as in the HYSOFTDB path, with the
                        // package byte also kept in the slot.
                        nBagGo = psLastSerial[nSerial].returnlen;
                        psLastSerial[nSerial].SendData[nBagGo] = (byte)iDataType;
                        nBagGo++;
                        psLastSerial[nSerial].SendData[nBagGo] = (byte)nPackageSerial;
                        nBagGo++;
                        psLastSerial[nSerial].SendData[nBagGo] = packageType;
                        nBagGo++;
                        psLastSerial[nSerial].returnlen = nBagGo;
                        psLastSerial[nSerial].packageType = packageType;
                        byte bytesbuff;
                        bytesbuff = packageType;
                        bytesbuff <<= 4;
                        bytesbuff >>= 4;
                        int ifirstpackage = bytesbuff;
                        bytesbuff = packageType;
                        bytesbuff >>= 4;
                        int ilastpackage = bytesbuff;
                        // A low nibble of zero means an empty reply, so only the header is
                        // written.
                        if (ifirstpackage != 0)
                        {
                            int ilength = 0;
                            if (psLastSerial[nSerial].querylen > ifirstpackage * USBDATALength)
                            {
                                ilength = USBDATALength;
                            }
                            else
                            {
                                ilength = psLastSerial[nSerial].querylen - (ifirstpackage - 1) * USBDATALength;
                            }
                            for (int i = 0; i < ilength; i++)
                            {
                                psLastSerial[nSerial].SendData[nBagGo + i] = psLastSerial[nSerial].QueryDatas[(ifirstpackage - 1) * USBDATALength + i];
                                psLastSerial[nSerial].returnlen = nBagGo + ilength;
                            }
                        }
                        try
                        {
                            serialPort1.Write(psLastSerial[nSerial].SendData, 0, psLastSerial[nSerial].returnlen);
                        }
                        catch (Exception ex)
                        {
                            CloseonError(ex);
                        }
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("发送数据:" + psLastSerial[nSerial].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].SendData, psLastSerial[nSerial].returnlen));
                            ShowTestInfo("记录序号:" + istaticpackageType.ToString());
                        }
                        // These two values decide whether the next request continues this record
                        // or serialises a new one.
                        psLastSerial[nSerial].nLastQuerySerial = (int)nPackageSerial;
                        psLastSerial[nSerial].recordno = istaticpackageType;
                        break;
                    }
                    // Generic path for all other customers. Here a repeat of the last package
                    // serial is answered by resending the stored reply unchanged. The chunked
                    // query types listed in the check below are the exception: they advance their
                    // chunk instead.
                    iDataType = 0;
                    nBagGo = 0;
                    nPackageSerial = 0;
                    nSerial = 0;
                    senddata = new byte[4];
                    sBarCode = string.Empty;
                    psBarcode = string.Empty;
                    psBill = string.Empty;
                    psSelfID = string.Empty;
                    psOptime = string.Empty;
                    returnpackageType = 0;
                    // returnpackageType comes from the request. Below it decides whether the
                    // reply's data-type byte is marked with PCMASK, and it is also passed to one
                    // lookup.
                    nBytesCount = ClsRealTimeControl.AnalyseQueryData3(data, nBytesCount, senddata, ref sBarCode, ref psBill, ref psBarcode, ref iDataType, ref packageno, ref nSerial, ref nPackageSerial, ref psSelfID, ref psOptime, ref psMachineNo, ref returnpackageType);
                    if (nSerial > 99 || nSerial < 0)
                    {
                        nSerial = 1;
                    }
                    packageType = (byte)packageno;
                    // For example, if the last reply on this slot was for serial 7 and serial 7
                    // arrives again with BARCODE_NAME_QUERY, the bytes already in SendData up to
                    // returnlen are sent again without a new lookup.
                    if (
                        psLastSerial[nSerial].nLastQuerySerial == nPackageSerial
                        && iDataType != (byte)ClsRealTimeControl.DataType.SETUPMODE
                        && iDataType != (byte)ClsRealTimeControl.DataType.QUERY_SHELFLIFE
                        && iDataType != (byte)ClsRealTimeControl.DataType.BILL_BARCODE_QUERY
                        && iDataType != (byte)ClsRealTimeControl.DataType.BARCODE_BILLNO_QUERY
                        && iDataType != (byte)ClsRealTimeControl.DataType.QUERY_BILLNOS
                        )
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowRepeatInfo((int)nPackageSerial);
                            ShowTestInfo("发送保留数据:" + psLastSerial[nSerial].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].SendData, psLastSerial[nSerial].returnlen));
                        }
                        try
                        {
                            serialPort1.Write(psLastSerial[nSerial].SendData, 0, psLastSerial[nSerial].returnlen);
                        }
                        catch (Exception ex)
                        {
                            CloseonError(ex);
                        }
                        break;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("包标识:" + packageType.ToString());
                        ShowTestInfo("序列号:" + nPackageSerial.ToString());
                    }
                    {
                        // From here on, the new header overwrites the front of the slot's buffer
                        // and replaces the stored reply.
                        if (psLastSerial[nSerial].SendData == null)
                        {
                            psLastSerial[nSerial].SendData = new byte[128];
                        }
                        for (int i = 0; i < nBytesCount; i++)
                        {
                            psLastSerial[nSerial].SendData[i] = senddata[i];
                        }
                    }
                    psLastSerial[nSerial].returnlen = nBytesCount;
                    switch (iDataType)
                    {
                        // Goods name lookup, answered in one reply. ReturnGoodsInfo appends the
                        // name, two unit names with their amounts, and the price after the header,
                        // and returns the total reply length.
                        case (byte)ClsRealTimeControl.DataType.BARCODE_NAME_QUERY:
                            {
                                string sQueryGoodsName;
                                string gsl1_units;
                                string gsl2_units;
                                double gsl1_amount;
                                double gsl2_amount;
                                double price;
                                sQueryGoodsName = string.Empty;
                                gsl1_units = string.Empty;
                                gsl2_units = string.Empty;
                                gsl1_amount = 0;
                                gsl2_amount = 0;
                                price = 0;
                                // With ckbIsNotQuery checked, no lookup is made. The reply carries
                                // the rsQueryEmptyGoodName resource with empty units and zero
                                // amounts and price.
                                if (ckbIsNotQuery.Checked)
                                {
                                    sQueryGoodsName = Resources.rsQueryEmptyGoodName;
                                }
                                else
                                {
                                    // The first argument picks local data when isLocalQuery is set
                                    // or the software database is not in use. The lookup receives
                                    // both barcodes and the bill number.
                                    objDataQueryControl.getGoodsInfo(ClsGlobal.isLocalQuery||!ClsGlobal.isInsertSoftwareDB, sBarCode, psBarcode, psBill, ref sQueryGoodsName, ref gsl1_units, ref gsl2_units, ref gsl1_amount, ref gsl2_amount, ref price);
                                }
                                psLastSerial[nSerial].returnlen = ClsRealTimeControl.ReturnGoodsInfo(psLastSerial[nSerial].SendData, nBytesCount, sQueryGoodsName, 
                                    gsl1_units, gsl2_units, gsl1_amount, gsl2_amount, price);
                            }
                            break;

                        // Chunked query types. These skip the resend check above, so a repeated
                        // serial can fetch the next chunk.
                        case (byte)ClsRealTimeControl.DataType.QUERY_SHELFLIFE:
                        case (byte)ClsRealTimeControl.DataType.BILL_BARCODE_QUERY:
                        case (byte)ClsRealTimeControl.DataType.BARCODE_BILLNO_QUERY:
                        case (byte)ClsRealTimeControl.DataType.QUERY_BILLNOS:
                        case (byte)ClsRealTimeControl.DataType.SETUPMODE:
                            {
                                // A new package serial runs the query once and starts at chunk 1.
                                // The same serial means the device is walking through the chunks
                                // of the stored result.
                                if (psLastSerial[nSerial].nLastQuerySerial != nPackageSerial)
                                {
                                    if (psLastSerial[nSerial].QueryDatas == null)
                                    {
                                        psLastSerial[nSerial].QueryDatas = new byte[ReadLength];
                                    }
                                    switch (iDataType)
                                    {
                                        case (byte)ClsRealTimeControl.DataType.BARCODE_BILLNO_QUERY:
                                            // returnpackageType is passed to this lookup as well
                                            // as being used for the reply marker below.
                                            psLastSerial[nSerial].querylen = objDataQueryControl.getconGoodsChar3(ClsGlobal.isLocalQuery, psLastSerial[nSerial].QueryDatas, 0, sBarCode, psBarcode, returnpackageType);
                                            break;
                                        case (byte)ClsRealTimeControl.DataType.BILL_BARCODE_QUERY:
                                            psLastSerial[nSerial].querylen = objDataQueryControl.getconLotsChar(ClsGlobal.isLocalQuery, psLastSerial[nSerial].QueryDatas, 0, sBarCode, psBarcode);
                                            break;
                                        case (byte)ClsRealTimeControl.DataType.QUERY_SHELFLIFE:
                                            psLastSerial[nSerial].querylen = objDataQueryControl.getconBillsChar(ClsGlobal.isLocalQuery, psLastSerial[nSerial].QueryDatas, 0, psMachineNo, sBarCode, psBarcode);
                                            break;
                                        case (byte)ClsRealTimeControl.DataType.QUERY_BILLNOS:
                                            psLastSerial[nSerial].querylen = objDataQueryControl.getBillNosChar(psLastSerial[nSerial].QueryDatas, 0);
                                            break;
                                        // SETUPMODE runs no query, so querylen keeps the slot's
                                        // previous value and the chunk count is computed from
                                        // that.
                                        case (byte)ClsRealTimeControl.DataType.SETUPMODE:
                                            break;
                                        case (byte)ClsRealTimeControl.DataType.FUNCTION_BAR:
                                        case (byte)ClsRealTimeControl.DataType.BATCH_BAR:
                                        case (byte)ClsRealTimeControl.DataType.UNDO_FUNCTION_BAR:
                                        default:
                                            return;
                                    }
                                    if (ClsGlobal.isDevelop)
                                    {
                                        ShowTestInfo("查询数据长度:" + psLastSerial[nSerial].querylen.ToString());
                                        ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].QueryDatas, psLastSerial[nSerial].querylen));
                                    }
                                    {
                                        int iLength = psLastSerial[nSerial].querylen / USBDATALength;
                                        if (psLastSerial[nSerial].querylen % USBDATALength > 0)
                                        {
                                            iLength++;
                                        }
                                        if (iLength == 0)
                                        {
                                            packageType = 0;
                                        }
                                        else
                                        {
                                            packageType = (byte)((iLength << 4) + 0x01);
                                        }
                                    }
                                }
                                else
                                {
                                    // The same chunk-advance rule as the other paths applies.
                                    // Package byte 0 restarts at chunk 1, an index equal to the
                                    // count returns with no reply, and otherwise the index
                                    // advances by one.
                                    if (packageType == 0)
                                    {
                                        int iLength = psLastSerial[nSerial].querylen / USBDATALength;
                                        if (psLastSerial[nSerial].querylen % USBDATALength > 0)
                                        {
                                            iLength++;
                                        }
                                        if (iLength == 0)
                                        {
                                            packageType = 0;
                                        }
                                        else
                                        {
                                            packageType = (byte)((iLength << 4) + 0x01);
                                        }
                                    }
                                    else
                                    {

                                        byte bytebuff;
                                        bytebuff = packageType;
                                        bytebuff <<= 4;
                                        bytebuff >>= 4;
                                        int ilast = bytebuff;
                                        bytebuff = packageType;
                                        bytebuff >>= 4;
                                        int ifirst = bytebuff;
                                        if (ifirst <= ilast)
                                        {
                                            return;
                                        }
                                        ilast++;

                                        packageType = (byte)((ifirst << 4) + ilast);
                                    }
                                }
                                if (ClsGlobal.isDevelop)
                                {
                                    ShowTestInfo("处理后包标识:" + packageType.ToString());
                                }
                                nBagGo = psLastSerial[nSerial].returnlen;
                                // When returnpackageType is 1, the data-type byte is XORed with
                                // PCMASK, the same mask the third stage removes from incoming
                                // codes.
                                if(returnpackageType==1)
                                {
                                    psLastSerial[nSerial].SendData[nBagGo] = (byte)iDataType;
                                    psLastSerial[nSerial].SendData[nBagGo] ^= ClsRealTimeControl.PCMASK;
                                }
                                else
                                {
                                    psLastSerial[nSerial].SendData[nBagGo] = (byte)iDataType;
                                }

                                nBagGo++;
                                psLastSerial[nSerial].SendData[nBagGo] = (byte)nPackageSerial;
                                nBagGo++;
                                psLastSerial[nSerial].SendData[nBagGo] = packageType;
                                nBagGo++;

                                psLastSerial[nSerial].returnlen = nBagGo;
                                psLastSerial[nSerial].packageType = packageType;
                                byte bytesbuff;
                                bytesbuff = packageType;
                                bytesbuff <<= 4;
                                bytesbuff >>= 4;
                                int ifirstpackage = bytesbuff;
                                bytesbuff = packageType;
                                bytesbuff >>= 4;
                                int ilastpackage = bytesbuff;
                                // A reply with no body leaves the switch here and is sent as the
                                // header only.
                                if (ifirstpackage == 0)
                                {
                                    break;
                                }
                                int ilength = 0;
                                if (psLastSerial[nSerial].querylen > ifirstpackage * USBDATALength)
                                {
                                    ilength = USBDATALength;
                                }
                                else
                                {
                                    ilength = psLastSerial[nSerial].querylen - (ifirstpackage - 1) * USBDATALength;
                                }
                                for (int i = 0; i < ilength; i++)
                                {
                                    psLastSerial[nSerial].SendData[nBagGo + i] = psLastSerial[nSerial].QueryDatas[(ifirstpackage - 1) * USBDATALength + i];
                                    psLastSerial[nSerial].returnlen = nBagGo + ilength;
                                }
                            }
                            break;
                        // A code equal to FrameParams_Data is answered by getRecordChar. It writes
                        // after the header and returns the full reply length.
                        case (byte)ClsRealTimeControl.Steps.FrameParams_Data:
                            psLastSerial[nSerial].returnlen = objDataQueryControl.getRecordChar(psLastSerial[nSerial].SendData, nBytesCount);
                            break;
                        // These three numbered record types share getTypeRecordChar. It receives
                        // the package byte, the decoded barcode, self ID, operation time, second
                        // barcode and bill number.
                        case (byte)ClsRealTimeControl.DataType.BACKGOODS_NO:
                        case (byte)ClsRealTimeControl.DataType.HALFGOODS_NO:
                        case (byte)ClsRealTimeControl.DataType.ONLINEREFUND_NO:
                            psLastSerial[nSerial].returnlen = objDataQueryControl.getTypeRecordChar(psLastSerial[nSerial].SendData, nBytesCount, packageType, sBarCode, psSelfID, psOptime, psBarcode, psBill);
                            break;
                        // These bar types get no reply on this path, and neither do unknown types.
                        // The slot's package serial is then left as it was.
                        case (byte)ClsRealTimeControl.DataType.FUNCTION_BAR:
                        case (byte)ClsRealTimeControl.DataType.BATCH_BAR:
                        case (byte)ClsRealTimeControl.DataType.UNDO_FUNCTION_BAR:
                            return;
                        default:
                            return;
                    }
                    // Every case that reaches this point has set returnlen, so the write sends
                    // exactly the assembled reply.
                    try
                    {
                        serialPort1.Write(psLastSerial[nSerial].SendData, 0, psLastSerial[nSerial].returnlen);
                    }
                    catch (Exception ex)
                    {
                        CloseonError(ex);
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + psLastSerial[nSerial].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nSerial].SendData, psLastSerial[nSerial].returnlen));
                    }
                    // Stored only after a reply has been built. A retry with this serial is then
                    // served from SendData by the repeat check.
                    psLastSerial[nSerial].nLastQuerySerial = (int)nPackageSerial;
                    break;
                // Dispatch and database-operation codes after SHTPMASK, and the query codes listed
                // below, are matched and ignored. The frame ends at the check that follows.
                case (byte)ClsRealTimeControl.Steps.FrameHead_Dispatch:
                case (byte)ClsRealTimeControl.Steps.FrameHead_DBOpt:
                    break;

                case (byte)ClsRealTimeControl.DataType.BARCODE_BILLNO_QUERY:
                case (byte)ClsRealTimeControl.DataType.BILL_BARCODE_QUERY:
                case (byte)ClsRealTimeControl.DataType.QUERY_SHELFLIFE:
                case (byte)ClsRealTimeControl.DataType.SETUPMODE:
                    break;
                // Any other code goes on to the PCMASK stage.
                default:
                    bCanBreak = false;
                    break;
            }
            if (bCanBreak)
            {
                return;
            }
            // Third stage uses the raw code XORed with PCMASK, the same mask that marks replies in
            // the generic path.
            msgTYpe = (byte)nStep;
            msgTYpe ^= ClsRealTimeControl.PCMASK;
            bCanBreak = true;
            switch (msgTYpe)
            {
                // Scan record arriving over the USB link. It is handled like the serial-port
                // record but tagged "USB" and parsed with the flag set to true.
                case (byte)ClsRealTimeControl.Steps.FrameHead_Dispatch:
                case (byte)ClsRealTimeControl.DataType.FIXED_DYNAMIC_DATA_PACKAGET:
                    // The parser fills this acknowledgement, but on this path nothing writes it to
                    // serialPort1.
                    senddata = new byte[4];
                    ClsScanInfo obj = new ClsScanInfo();
                    obj.nPort = "USB";
                    bool bcomplete = false;
                    if (ClsGlobal.isOldver)
                    {
                        bcomplete = ClsRealTimeControl.AnalyseData(data, nBytesCount, true, senddata, ref obj.cBarcode, ref obj.cBatch, ref obj.cSelfID, ref obj.nAmount, ref obj.nPrice, ref obj.nOrginType, ref obj.nChannel, ref obj.nSerial, ref obj.cOPTime);
                    }
                    else
                    {
                        bcomplete = ClsRealTimeControl.AnalyseData2(data, nBytesCount, true, senddata, ref obj.cBarcode, ref obj.cBatch, ref obj.cProductDate, ref obj.cExpireDate, ref obj.cSelfID, ref obj.cBill, ref obj.nAmount, ref obj.nPrice, ref obj.nOrginType, ref obj.nChannel, ref obj.nSerial, ref obj.cOPTime, ref obj.cMachineNo, ref obj.nStartFlag, ref obj.nEndFlag);
                    }
                    // Here the receive time is taken right after parsing, before the channel is
                    // range-checked.
                    obj.dtReceive = DateTime.Now;
                    // The same 0 to 99 rule applies. USB and serial records share psLastSerial
                    // slots, so records with the same channel number are checked for repeats
                    // across both links.
                    if (obj.nChannel > 99 || obj.nChannel < 0)
                    {
                        obj.nChannel = 1;
                    }
                    // The same repeat rule as the serial path: the serial and operation time must
                    // both match the stored pair for the record to be dropped.
                    if (psLastSerial[obj.nChannel].nLastSerial == (int)obj.nSerial && psLastSerial[obj.nChannel].sOPTime == obj.cOPTime)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowRepeatInfo((int)obj.nSerial);
                        }
                    }
                    else
                    {
                        // As on the serial path, the pair is stored before the completeness check,
                        // so an incomplete frame still updates the repeat state.
                        psLastSerial[obj.nChannel].nLastSerial = (int)obj.nSerial;
                        psLastSerial[obj.nChannel].sOPTime = obj.cOPTime;
                        if (!bcomplete)
                        {
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo(Resources.rsErrorLength);
                            }
                            break;
                        }
                        // Only complete, non-repeated USB records are inserted.
                        insertdata(obj);
                    }
                    break;
                // Codes that match no stage are dropped without a reply.
                default:
                    bCanBreak = false;
                    break;
            }
            if (bCanBreak)
            {
                return;
            }
        }
    }
}
