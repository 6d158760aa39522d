/*
 * Builds, parses and stores delivery scan records held in the ScanInfo table. AnalyseData2 decodes
 * a raw scanner frame into its fields and writes a four-byte reply header into the caller's
 * buffer. insertScanInfo then inserts a row keyed by cBatch, or updates the row that already has
 * that cBatch. getScanInfoChar reads a stored row back through getScanInfo and packs it into a
 * length-prefixed byte record. The two name lookups turn the nOrginType code into a display label
 * and a short code, and update copies both onto a scan object.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DBAccess.BRATANIA;

namespace Control.STK
{
    public class ClsDeliveryRealTimeControl: ClsDataOPControl
    {
        //快递实时
        public static string getDeliveryTypeName(int nOrginType)
        {
            // Turns a delivery code into its Chinese label; any code outside the four cases
            // returns the empty string.
            string strResult = string.Empty;
            switch (nOrginType)
            {
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Single:
                    strResult = "拣货打包";
                    break;
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Send:
                    strResult = "快递发货";
                    break;
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Cancel:
                    strResult = "快递取消";
                    break;
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Update:
                    strResult = "快递修改";
                    break;

            }
            return strResult;
        }
        public static string getDeliveryBillName(int nOrginType)
        {
            // Uses the same four codes as getDeliveryTypeName but returns a short English code;
            // unmatched values give the empty string.
            string strResult = string.Empty;
            switch (nOrginType)
            {
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Single:
                    strResult = "PACK";
                    break;
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Send:
                    strResult = "SEND";
                    break;
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Cancel:
                    strResult = "CANCEL";
                    break;
                case (int)ClsLandanixFlag.ClsDeliveryBillType.Update:
                    strResult = "UPDATE";
                    break;

            }
            return strResult;
        }
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            // insertScanInfo writes nType and nSubType as they stand, so this is the step that
            // fills both from nOrginType before a save.
            Aobj.nType = getDeliveryTypeName(Aobj.nOrginType);
            Aobj.nSubType = getDeliveryBillName(Aobj.nOrginType);
        }
        public static DataTable getScanInfo(string dbillno)
        {
            // Looks up rows by cBatch through the temporary data connection; getScanInfoChar uses
            // only the first row it returns.
            string strSql = "select *   from ScanInfo  where cBatch=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(dbillno);
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);   //再取得正常数据

        }
        public static int getScanInfoChar(byte[] data, int start, string dbillno)
        {
            //得到USB扫描的发货记录的数据
            int nEnd = start;

            // Reserves the record's length byte, which is overwritten once the record is complete.
            data[start] = 0;
            nEnd++;
            int nLen = 0;
            DataTable dt = getScanInfo(dbillno);
            if ((dt != null) && (dt.Rows.Count > 0))
            {
                // A found row begins with a flag byte and a zero byte; neither is counted in nLen.
                data[nEnd] = (byte)ClsCommunicateCommandHD.nPackFlag_1;  // (byte)1;
                nEnd++;
                data[nEnd] = 0;
                nEnd++;
                DataRow dr = dt.Rows[0];

                // Each text field is copied as bytes in Encoding.Default and followed by a zero
                // separator, in the order cBill, cOperator, cOPtime, cComrade, cProductDate,
                // nAmount, cStock.
                string strValue = dr["cBill"].ToString();
                byte[] btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                // nLen sums the field bytes plus one for each separator. With every field empty it
                // reaches 9: seven separators, the type byte and the closing zero.
                nLen += btArray.Length;

                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["cOperator"].ToString();
                btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;

                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["cOPtime"].ToString();
                btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;

                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["cComrade"].ToString();
                btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;


                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["cProductDate"].ToString();
                btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;

                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["nAmount"].ToString();
                btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;

                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["cStock"].ToString();
                btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;

                data[nEnd] = 0;
                nEnd++;
                nLen++;
                strValue = dr["nOrginType"].ToString();
                // int.Parse throws if the column is not integer text, and no handler here catches
                // it; the cast then keeps only the low 8 bits.
                int nOrginType = int.Parse(strValue);
                data[nEnd] = (byte)nOrginType;
                nEnd++;
                nLen++;
                data[nEnd] = 0;
                nEnd++;
                nLen++;
            }
            else
            {
                // With no row, or a null table, the record is a zero byte, the message bytes, a
                // zero terminator and eight zero pad bytes, so nLen is the message length plus 10.
                data[nEnd] = 0;
                nEnd++;
                nLen++;

                
                string strValue = "没有快递数据";
                byte[] btArray = Encoding.Default.GetBytes(strValue);
                for (int i = 0; i < btArray.Length; i++)
                {
                    data[nEnd + i] = btArray[i];
                }
                nEnd += btArray.Length;
                nLen += btArray.Length;
                data[nEnd] = 0;
                nEnd++;
                nLen++;
                // Runs eight times (i from 2 to 9) to pad the no-data record with zero bytes.
                for (int i = 2; i < 10; i++)
                {
                    data[nEnd] = 0;
                    nEnd++;
                    nLen++;
                }
            }
            // The length is stored in one byte, so only the low 8 bits survive. A found row with
            // 20 field bytes gives nLen 29, while nEnd moves 32 bytes past start.
            data[start] = (byte)nLen;  //设置该条数据的长度
            // Returns the next free offset, so a caller can pack several records one after another
            // into the same buffer; the caller must size data for all of them.
            return nEnd;
        }

        public static bool AnalyseData2(byte[] data, int nBytesCount, 
            bool isUSBUPLoad,
            byte[] SendData,
            ref string dcompany,
            ref string lotno,
            ref string packager,
            ref string sender,
            ref string BillNo,
            ref double qty,
            ref int nType,
            ref int nChannel,
            ref uint nSerial,
            ref string cOPTime,ref string cmachine)
        {
            //解释数据 
            try
            {

                int nAdd;
                int nLen;
                int nCount;
                double nAmount;
                byte bValue;
                byte bUnion;
                byte bType;
                int nChannelValue;
                string strOPTime;
                int n1;
                int n2;
                int n3;
                int n4;
                int n5;
                int n6;

                // USB uploads shift the header offsets: the channel byte is data[3] instead of
                // data[2], and the field header starts at data[4] instead of data[5].
                if (isUSBUPLoad == true)
                    nAdd = 1;
                else
                    nAdd = 0;


                nChannelValue = data[2 + nAdd];

                if (isUSBUPLoad == true)
                    nAdd = -2;
                else
                    nAdd = 0;


                nLen = data[3 + nAdd];
                nCount = 0;
                n1 = 0;
                n2 = 0;
                n3 = 0;
                n4 = 0;
                n5 = 0;
                n6 = 0;

                if (isUSBUPLoad == true)
                    nAdd = -1;
                else
                    nAdd = 0;

                nSerial = 0;
                int nPos = 5 + nAdd;

                // Shifting left then right on a byte clears the high bits, so bType keeps the low
                // 4 bits, e.g. 0x37 gives 7.
                bValue = data[nPos];
                bUnion = (byte)(bValue);
                bUnion <<= 4;
                bUnion >>= 4;
                bType = bUnion;
                nPos++;

                // The same trick with 2 bits keeps the low 6 bits as the lot-number length, e.g.
                // 0xC5 gives 5; the next byte gives the bill-number length the same way.
                bValue = data[nPos];
                bUnion = (byte)(bValue);
                bUnion <<= 2;
                bUnion >>= 2;
                n2 = bUnion;
                nPos++;

                bValue = data[nPos];
                bUnion = (byte)bValue;
                bUnion <<= 2;
                bUnion >>= 2;
                n3 = bUnion;
                nPos++;

                // These four header bytes are whole-byte lengths for company, packager, sender and
                // machine, read in that header order.
                bValue = data[nPos];
                n1 = bValue;
                nPos++;

                bValue = data[nPos];
                n4 = bValue;
                nPos++;

                bValue = data[nPos];
                n6 = bValue;
                nPos++;

                bValue = data[nPos];
                n5 = bValue;
                nPos++;

                // The reply header is written before the rest of the frame is parsed, so SendData
                // is already filled even if a later step throws and false is returned.
                SendData[0] = (byte)ClsCommunicateCommandHD.CommandSuccess_1; // 0xfd;
                SendData[1] = (byte)ClsCommunicateCommandHD.CommandSuccess_2; // 0xfa;
                SendData[2] = (byte)nChannelValue;
                SendData[3] = (byte)ClsCommunicateCommandHD.CommandSuccess_3;

                // Two bytes, high byte first: 0x01 0x2C gives serial 300.
                nSerial = (uint)(data[nPos] * 256 + data[nPos + 1]);
                nPos += 2;

                // Each time byte is printed as two hex digits, which reads it as a binary-coded
                // decimal pair: 0x45 becomes "45", and the year gets "20" in front.
                strOPTime = "20" + data[nPos].ToString("X2") + "-"
                        + data[nPos + 1].ToString("X2") + "-"
                        + data[nPos + 2].ToString("X2") + " "
                        + data[nPos + 3].ToString("X2") + ":"
                        + data[nPos + 4].ToString("X2") + ":"
                        + data[nPos + 5].ToString("X2");
                nPos += 6;

                // Four bytes, high byte first, in hundredths: 0x00 0x00 0x04 0xD2 is 1234, which
                // gives 12.34.
                nAmount = data[nPos] * 256 * 256 * 256 + data[nPos + 1] * 256 * 256 + data[nPos + 2] * 256 + data[nPos + 3];
                nAmount = nAmount / 100;
                nPos += 4;

                // The text fields follow in body order lot, bill, company, packager, sender,
                // machine. This differs from the header order of their lengths, so each length
                // must be matched to its field as shown. A zero length gives the empty string.
                Encoding encInfo = Encoding.Default;
                if (n2 > 0)
                {
                    lotno = encInfo.GetString(data, nPos, n2);
                    lotno = lotno.Trim();
                    nPos += n2;
                }
                else
                    lotno = string.Empty;

                if (n3 > 0)
                {
                    BillNo = encInfo.GetString(data, nPos, n3);
                    BillNo = BillNo.Trim();
                    nPos += n3;
                }
                else
                    BillNo = string.Empty;

                if (n1 > 0)
                {
                    dcompany = encInfo.GetString(data, nPos, n1);
                    dcompany = dcompany.Trim();
                    nPos += n1;
                }
                else
                    dcompany = string.Empty;

                if (n4 > 0)
                {
                    packager = encInfo.GetString(data, nPos, n4);
                    packager = packager.Trim();
                    nPos += n4;
                }
                else
                    packager = string.Empty;

                if (n6 > 0)
                {
                    sender = encInfo.GetString(data, nPos, n6);
                    sender = sender.Trim();
                    nPos += n6;
                }
                else
                    sender = string.Empty;

                if (n5 > 0)
                {
                    cmachine = encInfo.GetString(data, nPos, n5);
                    cmachine = cmachine.Trim();
                    nPos += n5;
                }
                else
                    cmachine = string.Empty;

                // The remaining ref outputs are assigned only after every field is read, so on
                // failure they keep their old values, while the text fields may already be
                // overwritten.
                nType = bType;
                qty = nAmount;
                nChannel = nChannelValue;
                cOPTime = strOPTime;
            }
            catch (Exception e)
            {
                // Any error, such as a length that runs past the end of data, is logged and
                // reported as false.
                Boundary.EAI.ClsFormInfo.LogError(e);
                return false;
            }
            return true;
        }

        public static int insertScanInfo(Entity.STK.ClsScanInfo Aobj)
        {
            //插入扫描信息表
            string strSql = string.Empty;
            try
            {
                // One row per cBatch: an existing row turns this call into an update instead of an
                // insert.
                strSql = "select * from ScanInfo  where  cBatch=" + ClsCommon.GetSqlString(Aobj.cBatch);
                DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strSql);
                int nOrginType = 0;
                bool bHaveData = false;
                if (dt.Rows.Count > 0)
                {
                    nOrginType = int.Parse(dt.Rows[0]["nOrginType"].ToString());
                    // Once a stored row has a type above Send, the call returns Repet without
                    // writing anything.
                    if (nOrginType > (int)ClsLandanixFlag.ClsDeliveryBillType.Send)
                    {
                        return (int)ClsLandanixFlag.ClsScanInfoValueType.Repet;
                    }
                    bHaveData = true;
                }

                if (bHaveData)//已有数据
                {
                    //用修改语句
                    strSql = "update ScanInfo  set ";
                    // Send updates the shipping columns (date taken from cOPTime, comrade,
                    // amount); Single updates stock, operator, bill and operation time.
                    if (Aobj.nOrginType == (int)ClsLandanixFlag.ClsDeliveryBillType.Send)
                    {
                        strSql += "cProductDate=" + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                        strSql += "cComrade=" + ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                        strSql += "nAmount=" + ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                    }
                    else if (Aobj.nOrginType == (int)ClsLandanixFlag.ClsDeliveryBillType.Single)
                    {
                        strSql += "cStock=" + ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                        strSql += "cOperator=" + ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                        strSql += "cBill=" + ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                        strSql += "cOPtime=" + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                    }
                    // This is a separate if, so Send and Single also take the else branch and
                    // overwrite the type columns. An Update keeps the stored type columns and
                    // instead moves cBatch to the value of cBill.
                    if (Aobj.nOrginType == (int)ClsLandanixFlag.ClsDeliveryBillType.Update)
                    {
                        strSql += "cStock=" + ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                        strSql += "cBatch=" + ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                        strSql += "cOPtime=" + ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";

                    }

                    else
                    {
                        strSql += "nOrginType=" + ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                        strSql += "nSubType=" + ClsCommon.GetSqlString(Aobj.nSubType) + ", ";
                        strSql += "nType=" + ClsCommon.GetSqlString(Aobj.nType) + ", ";
                    }

                    // Every update also sets the receive time, formatted with the global date
                    // format.
                    strSql += "dtReceive=" + ClsCommon.GetSqlString(Aobj.dtReceive.ToString(ClsGlobal.dtFormat));
                    strSql += "where cBatch=" + ClsCommon.GetSqlString(Aobj.cBatch);
                }
                else
                {
                    //用新增语句
                    strSql = "Insert into ScanInfo (nType,cBarcode,cBatch,cStock,cExpireDate,cSelfID,nAmount,nPrice,dtReceive,nChannel,nPort,nSubType,cBill,cComrade,cProductDate,cOperator,cOPtime,nOrginType,cRemark1,cRemark2,cRemark3,cMachineNo,bUseFlag,cScanner) ";
                    // The values below must stay in the same order as the 24 columns listed above.
                    strSql += "values ( ";
                    strSql += ClsCommon.GetSqlString(Aobj.nType) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cBarcode) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cStock) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cExpireDate) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cSelfID) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.nAmount) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.nPrice) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.dtReceive.ToString(ClsGlobal.dtFormat)) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.nChannel) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.nPort) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.nSubType) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cBill) + ", ";
                    // Only Single fills all four of cComrade, cProductDate, cOperator and cOPtime.
                    // Send puts cComrade and cOPTime into the first two and leaves the others
                    // empty, and any other type leaves all four empty.
                    if (Aobj.nOrginType == (int)ClsLandanixFlag.ClsDeliveryBillType.Single)
                    {
                        strSql += ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                        strSql += ClsCommon.GetSqlString(Aobj.cProductDate) + ", ";
                        strSql += ClsCommon.GetSqlString(Aobj.cOperator) + ", ";
                        strSql += ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                    }
                    else if (Aobj.nOrginType == (int)ClsLandanixFlag.ClsDeliveryBillType.Send)
                    {
                        strSql += ClsCommon.GetSqlString(Aobj.cComrade) + ", ";
                        strSql += ClsCommon.GetSqlString(Aobj.cOPTime) + ", ";
                        strSql += "'', ";
                        strSql += "'', ";
                    }
                    else
                    {
                        strSql += "'', ";
                        strSql += "'', ";
                        strSql += "'', ";
                        strSql += "'', ";
                    }

                    strSql += ClsCommon.GetSqlString(Aobj.nOrginType) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cRemark1) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cRemark2) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cRemark3) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cMachineNo) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.bUseFlag) + ", ";
                    strSql += ClsCommon.GetSqlString(Aobj.cScanner);
                    strSql += ")";
                }
                // Executes whichever statement was built, either the update or the insert.
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception e)
            {
                Boundary.EAI.ClsFormInfo.LogError(e);
                // Logs the SQL text along with the error, so the failing statement can be seen.
                Boundary.EAI.ClsFormInfo.LogInfo(strSql);
                return (int)ClsLandanixFlag.ClsScanInfoValueType.Error;
            }
            return (int)ClsLandanixFlag.ClsScanInfoValueType.OK;
        }

    }
}
