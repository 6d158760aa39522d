/*
 * Turns scanned label data into outgoing records. update splits a '#'-separated label held in
 * cBarcode into the fields of a ClsScanInfo. insertDB(ClsScanInfo) sends those fields as query
 * parameters of an HTTP request through a shared ClsRunURL. insertDB(DataRow) writes a table row
 * into tblScanDataInfo on ClsGlobal.objDataConnect. getBillName and getTypeName map origin types 0
 * to 3 to short codes and captions.
 */
namespace Control.STK
{
    using Boundary.EAI;
    using DBAccess.BRATANIA;
    using Entity.STK;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Runtime.CompilerServices;
    using System.Text;

    public class ClsPELVEVELScanDataControl
    {
        /// <summary>
        /// One instance shared by every call of the static insertDB.
        /// </summary>
        private static ClsRunURL objRunURL = new ClsRunURL();

        /// <summary>
        /// Origin types outside 0 to 3 give an empty string; getTypeName does the same.
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    return "NO";

                case 1:
                    return "MI";

                case 2:
                    return "PI";

                case 3:
                    return "PO";
            }
            return str;
        }

        public static string getTypeName(int nOrginType)
        {
            string str = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    return "...";

                case 1:
                    return "物料入库";

                case 2:
                    return "成品入库";

                case 3:
                    return "成品出库";
            }
            return str;
        }

        /// <summary>
        /// Reads the fields in the layout update leaves them in. tableNo is label part 0,
        /// deliveryDate is part 1 with ":00" added, boxNo is part 7 and countInBox is part 8.
        /// acquisitionBy and warehouseCode carry the scanner's original cSelfID and cBill. A
        /// non-zero code from RunURL is logged together with the response and the URL, and is
        /// returned to the caller unchanged.
        /// </summary>
        public static int insertDB(ClsScanInfo Aobj, ref string res)
        {
            // Host and port come from ClsGlobal.defaultSocketIP and defaultSocketPort around a
            // fixed path, and every value travels in the query string of a plain http URL.
            StringBuilder builder = new StringBuilder();
            builder.Append("http://");
            builder.Append(ClsGlobal.defaultSocketIP);
            builder.Append(":");
            builder.Append(ClsGlobal.defaultSocketPort);
            builder.Append("/lms-web/third/receivingData?tableNo=");
            builder.Append(Aobj.cBill);
            builder.Append("&deliveryDate=");
            builder.Append(Aobj.cRemark1);
            builder.Append("&&purchaseNo=");
            builder.Append(Aobj.cBatch);
            builder.Append("&countInBox=");
            builder.Append(Aobj.nAmount.ToString());
            builder.Append("&boxNo=");
            builder.Append(Aobj.cSelfID);
            builder.Append("&acquisitionBy=");
            builder.Append(Aobj.cOperator);
            builder.Append("&acquisitionTime=");
            builder.Append(Aobj.cOPTime);
            builder.Append("&partNumber=");
            builder.Append(Aobj.cBarcode);
            builder.Append("&tableType=");
            builder.Append(Aobj.nOrginType.ToString());
            builder.Append("&supplierCode=");
            builder.Append(Aobj.cComrade);
            builder.Append("&warehouseCode=");
            builder.Append(Aobj.cStock);
            string uRLString = builder.ToString();
            int num = objRunURL.RunURL(uRLString, ref res);
            if (num != 0)
            {
                ClsFormInfo.LogInfo(res);
                ClsFormInfo.LogInfo(uRLString);
            }
            return num;
        }

        /// <summary>
        /// Every column is read from the row by name and quoted as a string through GetSqlString,
        /// numbers included. Returns 0 when DataExecute reports success and 2 when it fails or
        /// throws. On an exception the SQL text is logged too, and that text is empty if the
        /// failure came while building it.
        /// </summary>
        public int insertDB(DataRow row)
        {
            string text2 = string.Empty;
            try
            {
                string[] textArray2 = new string[] { "INSERT INTO tblScanDataInfo(DataType,shopCode,BILLNO,PackageNo,GOODCODE,LotNo,ProductDate,ExpireDate,BaseQty,BigQty,MiddleQty,TotalQty,Price,IsSure,IsSure2,Qty,BadQty,NewPackageNo,PossMallQty,MachineNo,Operator,OPtime,Remark) VALUES (", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["DataType"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["shopCode"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["BILLNO"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["PackageNo"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["GOODCODE"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["LotNo"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["ProductDate"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["ExpireDate"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["BaseQty"].ToString()), 
            ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["BigQty"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["MiddleQty"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["TotalQty"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["Price"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["IsSure"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["IsSure2"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["Qty"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["BadQty"].ToString()), 
            ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["NewPackageNo"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["PossMallQty"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["MachineNo"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["Operator"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["OPtime"].ToString()), ",", DBAccess.BRATANIA.ClsCommon.GetSqlString(row["Remark"].ToString()), ")" };
                text2 = string.Concat(textArray2);
                if (ClsGlobal.objDataConnect.DataExecute(text2))
                {
                    return 0;
                }
                return 2;
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                ClsFormInfo.LogInfo(text2);
                return 2;
            }
        }

        /// <summary>
        /// Rearranges a scan in place from its label. For example, cBarcode "A#10
        /// 08#C#D#E#100#2.5#G#20" gives cBill "A", cRemark1 "10 08:00", cBatch "C", cComrade "D",
        /// cBarcode "E", nSumAmount 100, nPrice 2.5, cSelfID "G" and nAmount 20. Parts after the
        /// ninth are ignored.
        /// </summary>
        public static void update(ClsScanInfo Aobj)
        {
            try
            {
                string str = string.Empty;
                str = Aobj.cBarcode;
                char[] separator = new char[] { '#' };
                string[] strArray = str.Split(separator);
                // A label with fewer than nine parts, or a non-numeric quantity, throws here,
                // before the record is changed. The exception is logged and passed to the caller.
                double nAmount = double.Parse(strArray[8]);
                double nSumAmount = double.Parse(strArray[5]);
                double nPrice = double.Parse(strArray[6]);
                // These three copies must come before the fields below are assigned. cBill and
                // cSelfID are overwritten below, so their scanner values are kept in cStock and
                // cOperator first.
                Aobj.nType = getTypeName(Aobj.nOrginType);
                Aobj.cStock = Aobj.cBill;
                Aobj.cOperator = Aobj.cSelfID;
                Aobj.cBill = strArray[0];
                Aobj.cRemark1 = strArray[1] + ":00";
                Aobj.cBatch = strArray[2];
                Aobj.cComrade = strArray[3];
                Aobj.cBarcode = strArray[4];
                Aobj.nSumAmount = nSumAmount;
                Aobj.nPrice = nPrice;
                Aobj.cSelfID = strArray[7];
                Aobj.nAmount = nAmount;
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                throw;
            }
        }
    }
}
