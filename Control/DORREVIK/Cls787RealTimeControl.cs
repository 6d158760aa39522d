/*
 * Builds and parses byte frames for a serial or USB device protocol. CheckData sorts an incoming
 * frame by its header bytes and, for one frame kind, a 16-bit sum, and returns a status or
 * acknowledgement code. MemoryCompare433MRespond recognises the short box frames that GetOpenCode
 * and GetCloseCode build. AnalyseData2 and AnalyseQueryData3 walk a record frame with a moving
 * index, fill the caller's ref outputs, and write a reply header into SendData. ReturnGoodsInfo
 * and ReturnGoodsInfo3 go the other way: they pack prices, stock and length-prefixed,
 * zero-terminated strings into a caller buffer. Nothing is kept between calls, so each method
 * works only on the arrays it is given.
 */
using System;
using System.Text;
using Control.STK;

namespace Control.DORREVIK
{
    /// <summary>
    /// Every member shown here is static, so callers use the class name and need no instance.
    /// </summary>
    public class Cls787RealTimeControl : ClsCOMMonitorControl
    {
        #region 公共函数
        /// <summary>
        /// CRC校验
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nBytesCount"></param>
        /// <returns></returns>
        public static int CheckData(byte[] data, int nBytesCount)
        {
            // Returns 245 for a frame it does not recognise, 254 for a frame whose checksum index
            // or sum is wrong, and otherwise a value derived from the frame.
            if (nBytesCount < 3)
            {
                return 245;
            }
            // For this header the result is 128 XOR data[2], so 0x03 gives 0x83 and 0x93 gives
            // 0x13. Any other third byte falls through to the 0xFD test below and gives 245.
            if (0x01 == data[0])//电脑下发数据（收）
            {
                if (0x03 == data[2] || 0x93 == data[2])
                {
                    byte shVerify = 128;
                    shVerify ^= data[2];
                    return shVerify;
                }
            }
            if (0xFD != data[0]) //主机号为253
            {
                return 245;
            }
            switch (data[1])
            {
                case 0xFA: //主机应答数据
                    // Checks length first, so that data[4] is only read from frames of at least 8
                    // bytes. Only the command bytes 0x01 to 0x04 and 0x11 to 0x14 get past this
                    // test.
                    if ((nBytesCount < 8)
                        || ((0x01 != data[4])
                            && (0x02 != data[4])
                            && (0x03 != data[4])
                            && (0x04 != data[4])
                            && (0x11 != data[4])
                            && (0x12 != data[4])
                            && (0x13 != data[4])
                            && (0x14 != data[4])
                            && (0x02 != data[4])))
                    {
                        return 245;
                    }
                    int nPoint = 2;
                    int nBytesCountforIButton;
                    long nSum = 0;
                    byte nVerify;
                    byte nVerify1;
                    // Byte 3 holds the index where the checksum sits. Bytes 2 up to that index are
                    // summed, and the 16-bit sum is stored big-endian at data[len] and
                    // data[len+1]. For example, a sum of 0x1234 must be followed by 0x12, 0x34.
                    // An index whose checksum bytes lie past nBytesCount fails the check.
                    nBytesCountforIButton = (int)data[nPoint + 1];
                    if (nBytesCountforIButton + 1 >= nBytesCount)
                    {
                        return 254;
                    }
                    nVerify = data[nBytesCountforIButton];
                    nVerify1 = data[nBytesCountforIButton + 1];
                    // The sum starts at data[2], so it includes byte 3, the checksum index itself.
                    // nSum is a long, so a long frame cannot overflow it before the modulo keeps
                    // the low 16 bits.
                    for (int i = nPoint; i < nBytesCountforIButton; i++)
                    {
                        nSum = nSum + data[i];
                    }
                    byte nVerify2 = (byte)((nSum % (256 * 256)) / 256);
                    byte nVerify3 = (byte)((nSum % (256 * 256)) % 256);
                    if ((nVerify != nVerify2) || (nVerify1 != nVerify3))
                    {
                        return 254;
                    }
                    // On success the frame's command byte is answered with 0x40 XOR data[4]. For
                    // example, 0x01 gives 0x41 and 0x12 gives 0x52. Every accepted command maps
                    // into 0x41 to 0x54, which keeps it apart from 245 and 254.
                    byte shVerify2 = 0x40;
                    shVerify2 ^= data[4];
                    return shVerify2;
                case 0xFC: //计算机发送433MHz设备数据
                    // The result is data[2] itself: 0xFF (255) or 0x00 to 0x04. A 0xFC frame with
                    // any other third byte breaks out and returns 245.
                    if (MemoryCompare433MRespond(data, nBytesCount))
                    {
                        return data[2];
                    }
                    break;
            }
            return 245;
        }

        /// <summary>
        /// 数据比较
        /// </summary>
        /// <param name="b2"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static bool MemoryCompare433MRespond(byte[] b2, int length)
        {
            // Returns true only for a frame of at least 3 bytes that starts FD FC and whose third
            // byte is FF or 00 to 04. This includes the frames that GetOpenCode and GetCloseCode
            // build.
            if(length < 3)
            {
                return false;
            }
            return (
                (0xFD == b2[0]) 
                && (0xFC == b2[1]) 
                && (0xFF == b2[2] || 0x00 == b2[2] || 0x01 == b2[2] || 0x02 == b2[2] || 0x03 == b2[2] || 0x04 == b2[2]));
        }

        /// <summary>
        /// 开盒命令
        /// </summary>
        /// <param name="SendData"></param>
        public static void GetOpenCode(byte[] SendData)
        {
            // Writes only the first three bytes, so SendData must hold at least 3. Passed to
            // CheckData, this frame returns 0xFF.
            SendData[0] = 0xFD;
            SendData[1] = 0xFC;
            SendData[2] = 0xFF;
        }

        /// <summary>
        /// 锁盒命令
        /// </summary>
        /// <param name="SendData"></param>
        public static void GetCloseCode(byte[] SendData)
        {
            // Same three-byte layout as GetOpenCode, but with 0x00 in the third byte. CheckData
            // returns 0 for this frame.
            SendData[0] = 0xFD;
            SendData[1] = 0xFC;
            SendData[2] = 0x00;
        }
        #endregion

        #region 实时通讯
        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nBytesCount"></param>
        /// <param name="isUSBUPLoad"></param>
        /// <param name="SendData">通讯CRC校验失败返回</param>
        /// <param name="nType"></param>
        /// <returns></returns>
        public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno, ref string productDate, ref string expireDate, ref string selfID, ref string BillNo, ref string stock, ref string comrade, ref double qty, ref double price, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime, ref string cmachine, ref string oper, ref int nStartFlag, ref int nEndFlag, ref string Encrypt)
        {
            try
            {
                // The USB flag moves the header fields. The channel is read from data[3] for USB
                // frames and from data[2] otherwise.
                int n = 1;
                if (isUSBUPLoad)
                {
                    n = 1;
                }
                else
                {
                    n = 0;
                }

                int nChannel1 = data[2 + n];
                if (isUSBUPLoad)
                {
                    n = -2;
                }
                else
                {
                    n = 0;
                }

                int nAddress = data[3 + n];
                int nLotnoBytes = 0;
                int nCMachineBytes = 0;
                int nBillNo = 0;
                int nStock = 0;
                int nSelfId = 0;
                int nOper = 0;
                int nEncryptBytes = 0;
                int nOperBytes = 0;
                if (isUSBUPLoad)
                {
                    n = -1;
                }
                else
                {
                    n = 0;
                }

                nSerial = 0;
                // The type byte sits at index 4 for USB frames and at index 5 otherwise. Every
                // later field is found by stepping forward from here.
                int nPoint = 5 + n;
                byte shType = data[nPoint];
                byte byType = shType;
                // Compound shifts on a byte are cut back to a byte after each step, so only the
                // low 4 bits remain. For example, 0x93 becomes 0x30 and then 0x03.
                byType <<= 4;
                byType >>= 4;
                nPoint++;
                byte byMode = data[nPoint];
                // The same trick keeps the low 6 bits, so each of these six lengths runs from 0 to
                // 63. For example, 0xC5 becomes 0x14 and then 0x05.
                byMode <<= 2;
                byMode >>= 2;
                nLotnoBytes = byMode;
                nPoint++;
                byMode = data[nPoint];
                byMode <<= 2;
                byMode >>= 2;
                nSelfId = byMode;
                nPoint++;
                byMode = data[nPoint];
                byMode <<= 2;
                byMode >>= 2;
                nStock = byMode;
                nPoint++;
                byMode = data[nPoint];
                byMode <<= 2;
                byMode >>= 2;
                nBillNo = byMode;
                nPoint++;
                byMode = data[nPoint];
                byMode <<= 2;
                byMode >>= 2;
                nCMachineBytes = byMode;
                nPoint++;
                byMode = data[nPoint];
                byMode <<= 2;
                byMode >>= 2;
                nOper = byMode;
                nPoint++;
                // The last two length bytes are used as full 8-bit values and are not masked.
                byMode = data[nPoint];
                nEncryptBytes = byMode;
                nPoint++;
                byMode = data[nPoint];
                nOperBytes = byMode;
                nPoint++;
                // The byte after the eighth length byte is skipped. The serial number therefore
                // starts 10 bytes after the type byte.
                nPoint++;
                // The four-byte reply (FD FA, channel, 01) is written before the rest of the frame
                // is read. If a later read throws, SendData already holds it.
                SendData[0] = 0xFD;
                SendData[1] = 0xFA;
                SendData[2] = (byte)nChannel1;
                SendData[3] = 0x01;
                // The serial number is big-endian. Bytes 0x01 and 0x02 give 258.
                nSerial = data[nPoint] * 256u + data[nPoint + 1];
                nPoint += 2;
                // Each time byte is printed as two hex digits, so the bytes are read as packed
                // decimal digits. A byte of 0x59 prints as "59", and the year gets a "20" prefix.
                string cOPTime1 = "20" + data[nPoint].ToString("X2") + "-" + data[nPoint + 1].ToString("X2") + "-" + data[nPoint + 2].ToString("X2") + " " + data[nPoint + 3].ToString("X2") + ":" + data[nPoint + 4].ToString("X2") + ":" + data[nPoint + 5].ToString("X2");
                nPoint += 6;
                // Skips two bytes that lie between the time and the price.
                nPoint += 2;
                // Price and quantity are big-endian 4-byte values scaled by 100. For example, 00
                // 00 04 D2 is 1234, which becomes 12.34.
                double dbPriceout = data[nPoint] * 256 * 256 * 256 + data[nPoint + 1] * 256 * 256 + data[nPoint + 2] * 256 + data[nPoint + 3];
                dbPriceout /= 100.0;
                nPoint += 4;
                double dbQty = data[nPoint] * 256 * 256 * 256 + data[nPoint + 1] * 256 * 256 + data[nPoint + 2] * 256 + data[nPoint + 3];
                dbQty /= 100.0;
                nPoint += 4;
                // The string area starts 28 bytes after the type byte, at index 33, or 32 for USB
                // frames. Fields are read in the order of the length bytes: barcode, selfID,
                // lotno, BillNo, stock, comrade, cmachine/Encrypt, oper. Each one is decoded with
                // Encoding.Default and trimmed.
                System.Text.Encoding uform = System.Text.Encoding.Default;
                if (nLotnoBytes > 0)
                {
                    barcode = uform.GetString(data, nPoint, nLotnoBytes);
                    barcode = barcode.Trim();
                    nPoint += nLotnoBytes;
                }
                else
                {
                    barcode = string.Empty;
                }

                if (nSelfId > 0)
                {
                    selfID = (uform.GetString(data, nPoint, nSelfId));
                    selfID = selfID.Trim();
                    nPoint += nSelfId;
                }
                else
                {
                    selfID = string.Empty;
                }

                // The dates are cleared first, so they stay empty unless the lot field supplies
                // them.
                productDate = string.Empty;
                expireDate = string.Empty;
                if (nStock > 0)
                {
                    lotno = uform.GetString(data, nPoint, nStock);
                    lotno = lotno.Trim();
                    string[] ssLotNo = lotno.Split('\t');
                    lotno = string.Empty;
                    // Trim removes a leading tab, so the raw first byte is tested instead of the
                    // string. "L7\tX\tY" gives lotno L7, productDate X and expireDate Y. "\tX\tY"
                    // gives an empty lotno, productDate X and expireDate Y.
                    if (data[nPoint] == 0x09)
                    {
                        if (ssLotNo.Length > 0)
                        {
                            productDate = ssLotNo[0];
                        }

                        if (ssLotNo.Length > 1)
                        {
                            expireDate = ssLotNo[1];
                        }
                    }
                    else
                    {
                        if (ssLotNo.Length > 0)
                        {
                            lotno = (ssLotNo[0]);
                        }

                        if (ssLotNo.Length > 1)
                        {
                            productDate = ssLotNo[1];
                        }

                        if (ssLotNo.Length > 2)
                        {
                            expireDate = ssLotNo[2];
                        }
                    }
                    nPoint += nStock;
                }
                else
                {
                    lotno = string.Empty;
                }

                if (nBillNo > 0)
                {
                    BillNo = uform.GetString(data, nPoint, nBillNo);
                    BillNo = BillNo.Trim();
                    nPoint += nBillNo;
                }
                else
                {
                    BillNo = string.Empty;
                }

                if (nCMachineBytes > 0)
                {
                    stock = (uform.GetString(data, nPoint, nCMachineBytes));
                    stock = stock.Trim();
                    nPoint += nCMachineBytes;
                }
                else
                {
                    stock = string.Empty;
                }

                if (nOper > 0)
                {
                    comrade = uform.GetString(data, nPoint, nOper);
                    comrade = comrade.Trim();
                    nPoint += nOper;
                }
                else
                {
                    comrade = string.Empty;
                }

                // The same leading-tab rule applies to this field. "M1\tK" gives cmachine M1 and
                // Encrypt K, while "\tK" gives only Encrypt K.
                Encrypt = string.Empty;
                if (nEncryptBytes > 0)
                {
                    cmachine = uform.GetString(data, nPoint, nEncryptBytes);
                    cmachine = cmachine.Trim();
                    string[] ss = cmachine.Split('\t');
                    cmachine = string.Empty;
                    if (data[nPoint] == 0x09)
                    {
                        if (ss.Length > 0)
                        {
                            Encrypt = ss[0];
                        }
                    }
                    else
                    {
                        if (ss.Length > 0)
                        {
                            cmachine = ss[0];
                        }
                        if (ss.Length > 1)
                        {
                            Encrypt = ss[1];
                        }
                    }
                    nPoint += nEncryptBytes;
                }
                else
                {
                    cmachine = string.Empty;
                }

                if (nOperBytes > 0)
                {
                    oper = (uform.GetString(data, nPoint, nOperBytes));
                    oper = oper.Trim();
                    nPoint += nOperBytes;
                }
                else
                {
                    oper = string.Empty;
                }

                // The numeric outputs and cOPTime are set only once parsing is complete. The
                // string outputs and nSerial were already overwritten on the way, so after a
                // failure they may be partly updated.
                nType = byType;
                qty = dbQty;
                price = dbPriceout;
                nChannel = nChannel1;
                cOPTime = cOPTime1;
            }
            catch (Exception err)
            {
                // A frame shorter than its declared lengths throws, for example
                // IndexOutOfRangeException. The error is logged here and the method returns false.
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 返回完整信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <param name="strgoodname"></param>
        /// <param name="strspec"></param>
        /// <param name="strunit"></param>
        /// <param name="stockqty"></param>
        /// <param name="inprice"></param>
        /// <param name="outprice"></param>
        /// <returns></returns>
        public static int ReturnGoodsInfo(byte[] data, int start, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice)
        {
            // Writes from start: a name-and-spec length byte, a unit length byte, three 4-byte
            // numbers, then the strings. Returns the index just past the last byte written, so the
            // caller's buffer must leave room for the name (up to 30 bytes plus 2), the spec and
            // unit bytes, and their terminators.
            int nBytesCount = start;
            int pPoint;
            Byte[] byBuf;
            int nbyCount = 0;
            int nValue;

            nbyCount = strgoodname.Length + strspec.Length;
            // This starts as a character count and is overwritten at the backfill below once the
            // encoded byte count is known. If name and spec are both empty it stays 0.
            data[nBytesCount] = (byte)nbyCount;//规格 机型
            pPoint = nBytesCount;
            nBytesCount++;

            data[nBytesCount] = (byte)strunit.Length;//厂家
            int nmaker = nBytesCount;
            nBytesCount++;

            // Convert.ToInt32 rounds to the nearest integer, so 12.34 * 100 becomes 1234 even if
            // the double lands just below it. A value outside the int range throws. On a
            // little-endian machine, writing byBuf[3] first stores 1234 big-endian as 00 00 04 D2.
            nValue = System.Convert.ToInt32(inprice * 100);  //入库价
            byBuf = System.BitConverter.GetBytes(nValue);
            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            nValue = System.Convert.ToInt32(outprice * 100);  //市场价
            byBuf = System.BitConverter.GetBytes(nValue);
            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            nValue = System.Convert.ToInt32(stockqty * 100);  //厂家库存
            byBuf = System.BitConverter.GetBytes(nValue);

            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            // The name is cut to 30 bytes and followed by a space and 0x07. The spec is then
            // written without any cut, and a 0 terminator follows it.
            if (nbyCount > 0)
            {
                byBuf = System.Text.Encoding.Default.GetBytes(strgoodname);
                if (byBuf.Length > 30)
                {
                    for (int i = 0; i < 30; i++)
                    {
                        data[nBytesCount + i] = byBuf[i];
                    }

                    nbyCount = 30;
                    nBytesCount += 30;
                }
                else
                {
                    for (int i = 0; i < byBuf.Length; i++)
                    {
                        data[nBytesCount + i] = byBuf[i];
                    }

                    nbyCount = byBuf.Length;
                    nBytesCount += byBuf.Length;
                }

                data[nBytesCount] = ((byte)' ');
                nBytesCount++;
                nbyCount++;
                data[nBytesCount] = 0x0007;
                nBytesCount++;
                nbyCount++;

                byBuf = System.Text.Encoding.Default.GetBytes(strspec);
                for (int i = 0; i < byBuf.Length; i++)
                {
                    data[nBytesCount + i] = byBuf[i];
                }

                nbyCount += byBuf.Length;
                nBytesCount += byBuf.Length;

                // The stored length counts the name, separator and spec bytes plus the terminator.
                // For name "AB" and spec "C", the bytes are A B ' ' 07 C 00 and the length byte is
                // 6. A total above 255 wraps in the byte cast.
                data[pPoint] = (byte)(nbyCount + 1);

                data[nBytesCount] = (byte)(0);
                nBytesCount++;
            }

            // The unit length byte is the encoded length plus one for its 0 terminator. An empty
            // unit leaves the header byte at 0 and writes nothing.
            if (strunit.Length > 0)
            {
                byBuf = System.Text.Encoding.Default.GetBytes(strunit);
                data[nmaker] = (byte)(byBuf.Length + 1);

                for (int i = 0; i < byBuf.Length; i++)
                {
                    data[nBytesCount + i] = byBuf[i];
                }
                nBytesCount += byBuf.Length;

                data[nBytesCount] = (byte)(0);
                nBytesCount++;
            }

            return nBytesCount;
        }

        /// <summary> 
        /// 返回完整信息 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="start"></param>
        /// <param name="strbm"></param>
        /// <param name="strbarcode"></param>
        /// <param name="strgoodname"></param>
        /// <param name="strspec"></param>
        /// <param name="strunit"></param>
        /// <param name="stockqty"></param>
        /// <param name="inprice"></param>
        /// <param name="outprice"></param>
        /// <param name="outprice2"></param>
        /// <param name="lotcount"></param>
        /// <param name="lotmanage"></param>
        /// <returns></returns>
        public static int ReturnGoodsInfo3(byte[] data, int start, string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, double outprice2, int lotcount, int lotmanage)
        {
            // The header is 21 bytes: lengths for bill, barcode, name and spec/unit, the lot
            // count, then four big-endian 4-byte values. Strings follow in the order barcode,
            // bill, name, spec/unit, which differs from the header order.
            int nBytesCount = start;
            int byCount;
            int pBill, pPoint, pBarcode;
            byte[] byBuf;
            int nbyCount = 0;
            int nValue;

            // lotmanage is added to the bill length byte. With an empty strbm the byte is just
            // lotmanage and no bill bytes are written.
            data[nBytesCount] = (byte)(lotmanage + strbm.Length);  //单据号
            pBill = nBytesCount;
            nBytesCount++;

            data[nBytesCount] = (byte)strbarcode.Length;  //条码长度
            pBarcode = nBytesCount;
            nBytesCount++;

            data[nBytesCount] = (byte)strgoodname.Length;  //品名长度
            pPoint = nBytesCount;
            nBytesCount++;

            nbyCount = strspec.Length + strunit.Length;
            data[nBytesCount] = (byte)nbyCount;//规格 机型配置
            byCount = nBytesCount;
            nBytesCount++;

            data[nBytesCount] = (byte)lotcount;                      //批次个数
            nBytesCount++;

            // Uses the same rounding and big-endian byte order as ReturnGoodsInfo.
            nValue = System.Convert.ToInt32(inprice * 100);  //入库价
            byBuf = System.BitConverter.GetBytes(nValue);
            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            nValue = System.Convert.ToInt32(outprice * 100);  //参考售价
            byBuf = System.BitConverter.GetBytes(nValue);
            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            nValue = System.Convert.ToInt32(outprice2 * 100);  //市场价
            byBuf = System.BitConverter.GetBytes(nValue);
            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            nValue = System.Convert.ToInt32(stockqty * 100);  //厂家库存
            byBuf = System.BitConverter.GetBytes(nValue);

            data[nBytesCount++] = byBuf[3];
            data[nBytesCount++] = byBuf[2];
            data[nBytesCount++] = byBuf[1];
            data[nBytesCount++] = byBuf[0];

            // Each string's header byte is backfilled as its encoded length plus one for its 0
            // terminator.
            if (strbarcode.Length > 0)
            {
                byBuf = System.Text.Encoding.Default.GetBytes(strbarcode);
                data[pBarcode] = (byte)(byBuf.Length + 1);
                for (int i = 0; i < byBuf.Length; i++)
                {
                    data[nBytesCount + i] = byBuf[i];
                }
                nBytesCount += byBuf.Length;
                data[nBytesCount] = (byte)(0);
                nBytesCount++;
            }

            if (strbm.Length > 0)
            {
                byBuf = System.Text.Encoding.Default.GetBytes(strbm);
                // For example, lotmanage 1 and strbm "B9" give 1 + 2 + 1 = 4.
                data[pBill] = (byte)(lotmanage + byBuf.Length + 1);
                for (int i = 0; i < byBuf.Length; i++)
                {
                    data[nBytesCount + i] = byBuf[i];
                }
                nBytesCount += byBuf.Length;
                data[nBytesCount] = (byte)(0);
                nBytesCount++;
            }

            if (strgoodname.Length > 0)
            {
                byBuf = System.Text.Encoding.Default.GetBytes(strgoodname);
                // A name longer than 30 bytes is cut to 30, and its length byte becomes 31.
                if (byBuf.Length > 30)
                {
                    for (int i = 0; i < 30; i++)
                    {
                        data[nBytesCount + i] = byBuf[i];
                    }
                    data[pPoint] = 30 + 1;
                    nBytesCount += 30;
                }
                else
                {
                    for (int i = 0; i < byBuf.Length; i++)
                    {
                        data[nBytesCount + i] = byBuf[i];
                    }

                    data[pPoint] = (byte)(byBuf.Length + 1);
                    nBytesCount += byBuf.Length;
                }
                data[nBytesCount] = (byte)(0);
                nBytesCount++;
            }

            // The test uses the combined character count of spec and unit. If either one is
            // non-empty, the tab separator and the terminator are still written.
            if (nbyCount > 0)
            {
                byBuf = System.Text.Encoding.Default.GetBytes(strspec);
                for (int i = 0; i < byBuf.Length; i++)
                {
                    data[nBytesCount + i] = byBuf[i];
                }

                nbyCount = byBuf.Length;
                nBytesCount += byBuf.Length;

                data[nBytesCount] = (byte)(9);

                nBytesCount++;
                nbyCount++;

                byBuf = System.Text.Encoding.Default.GetBytes(strunit);
                data[byCount] = (byte)(byBuf.Length + 1);
                for (int i = 0; i < byBuf.Length; i++)
                {
                    data[nBytesCount + i] = byBuf[i];
                }

                nbyCount += byBuf.Length;
                nBytesCount += byBuf.Length;
                // The final length covers the spec, the tab, the unit and the terminator. Spec "S"
                // and unit "U" give S 09 U 00, so the length byte is 4.
                data[byCount] = (byte)(nbyCount + 1);

                data[nBytesCount] = (byte)(0);
                nBytesCount++;
            }
            return nBytesCount;
        }

        /// <summary>
        /// 查询下位机返回信息（包括传货品类别，条码，商品序列号）
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nBytesCount"></param>
        /// <param name="SendData"></param>
        /// <param name="nType"></param>
        /// <param name="nDataType"></param>
        /// <param name="nChannel"></param>
        /// <param name="nSerial"></param>
        /// <param name="bill"></param>
        /// <param name="barcode"></param>
        /// <param name="selfID"></param>
        /// <returns></returns>
        public static int AnalyseQueryData3(System.Byte[] data, int nBytesCount, System.Byte[] SendData, ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref string bill, ref string barcode, ref string selfID)
        {
            // nPoint stays 0, so every field below sits at a fixed index.
            int nPoint = 0;
            try
            {
                nChannel = data[2 + nPoint];
                int nAddress = data[3 + nPoint];
                nSerial = 0;
                int nBytes = 6 + nPoint;
                int nBytesRecord = 6 + nPoint;
                byte byType;
                barcode = string.Empty;
                selfID = string.Empty;

                byType = data[5 + nPoint];
                // Only values strictly above 128 are reduced. 0x85 becomes 5 and 0x81 becomes 1,
                // but 0x80 stays 128.
                if (byType > 128)
                {
                    byType -= 128;
                }

                int i;
                // The reply echoes data[0] to data[2], then data[4], into SendData[0] to
                // SendData[3].
                for (i = 0; i < 3; i++)
                {
                    SendData[i] = data[i + nPoint];
                }

                SendData[3] = data[4 + nPoint];

                nBytesRecord = nBytes;
                // Here the serial number is a single byte, unlike the two-byte field in
                // AnalyseData2.
                nSerial = data[nBytesRecord];
                nBytesRecord += 1;

                byte byDataType = 0;

                int shortBarcode = 0;
                int shortSelfiD = 0;
                // Strings here are decoded as UTF-8, while AnalyseData2 uses Encoding.Default.
                System.Text.Encoding uform = System.Text.Encoding.UTF8;
                //获取数据类型
                byDataType = data[nBytesRecord];
                nBytesRecord += 1;

                //获取单据长度
                int nBillNo = 0;

                nBillNo = data[nBytesRecord];
                nBytesRecord += 1;

                //获取条码长度
                shortBarcode = data[nBytesRecord];
                nBytesRecord += 1;

                //获取扩展条码长度（短码）
                shortSelfiD = data[nBytesRecord];
                nBytesRecord += 1;

                // data[11] is skipped, so the strings start at index 12 in the order bill,
                // barcode, selfID.
                nBytesRecord += 1;
                // When the bill length is 0, bill keeps the caller's value. barcode and selfID
                // were already cleared above.
                if (nBillNo > 0)
                {
                    bill = uform.GetString(data, nBytesRecord, nBillNo);
                    bill = bill.Trim();
                    nBytesRecord += nBillNo;
                }
                if (shortBarcode > 0)
                {
                    barcode = uform.GetString(data, nBytesRecord, shortBarcode);
                    barcode = barcode.Trim();
                    nBytesRecord += shortBarcode;
                }
                if (shortSelfiD > 0)
                {
                    selfID = uform.GetString(data, nBytesRecord, shortSelfiD);
                    selfID = selfID.Trim();
                    nBytesRecord += shortSelfiD;
                }
                nType = byType;
                nDataType = byDataType;
                // Trim does not remove NUL characters, so zero padding is stripped from barcode
                // and selfID here. bill is not stripped.
                barcode = barcode.Replace("\0", "");
                selfID = selfID.Replace("\0", "");

            }
            catch (Exception err)
            {
                Boundary.EAI.ClsFormInfo.LogError(err);
                // Any read past the array is logged, and -1 is returned.
                return -1;
            }
            // Success returns the fixed value 4, which matches the number of SendData bytes filled
            // above.
            return 4;
        }
        #endregion
    }
}
