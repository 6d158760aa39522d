/*
 * Turns scan records into database rows. Origin codes 0 to 3 map to two sets of display names, and
 * update copies both names onto a ClsScanInfo. The static insertDB files a stock-in or pick-out
 * scan under a header keyed by today's date plus the bill number. It creates the header on first
 * use and numbers lines within each header. The instance insertDB and DeleteDB fill and clear
 * tblscaninfo. Writes go through ClsGlobal.objDataConnect, except updategoodsID, which uses
 * objTempDataConnect. Failures are logged with the SQL text and returned as ClsProgramConst error
 * codes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Entity.STK;
using DBAccess.BRATANIA;
using Boundary.EAI;

namespace Control.STK
{
    public class ClsCYTATROScanDataControl
    {

        /// <summary>
        /// Codes 0 to 3 each get a fixed scan-type label; any other code yields an empty string.
        /// </summary>
        public static string getJBLLTypeName(int nOrginType)
        {
            string sType = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    sType = "无线枪";
                    break;
                case 1:
                    sType = "收货";
                    break;
                case 2:
                    sType = "盘点";
                    break;
                case 3:
                    sType = "发货";
                    break;
            }
            return sType;
        }

        /// <summary>
        /// Takes the same codes as getJBLLTypeName but gives the bill label, with 0 as "SCAN";
        /// unknown codes give an empty string.
        /// </summary>
        public static string getBillName(int nOrginType)
        {
            string sType = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    sType = "SCAN";
                    break;
                case 1:
                    sType = "入库";
                    break;
                case 2:
                    sType = "盘点";
                    break;
                case 3:
                    sType = "出库";
                    break;
            }
            return sType;
        }

        public static int updategoodsID()
        {
            string SQL = string.Empty;
            try
            {
                // mid is 1-based, so it copies characters 9 to 12 of the barcode; for
                // 6901234567892 that is "6789". The length test skips barcodes too short to hold
                // all four characters.
                SQL = @"UPDATE goods SET cgoodsID = mid(cBarcode,9,4) WHERE len(cBarcode)>=12 ";
                ClsGlobal.objTempDataConnect.DataExecute(SQL);
                return ClsProgramConst.iProgExecSucceed;
            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                ClsFormInfo.LogInfo(SQL);
                return ClsProgramConst.iProgExecError;
            }
        }



        public static void update(ClsScanInfo Aobj)
        {
            // Example: nOrginType 3 sets nType to "发货" and nSubType to "出库". Both fields are
            // overwritten even when the code is unknown and the names are empty.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);
        }
        public int DeleteDB()
        {
            string SQL = string.Empty;
            try
            {
                // Has no WHERE clause, so every row of tblscaninfo is removed.
                SQL = "delete from  tblscaninfo";
                if (ClsGlobal.objDataConnect.DataExecute(SQL))
                {
                    return ClsProgramConst.iProgExecSucceed;
                }
                else
                {
                    return ClsProgramConst.iProgExecError;
                }
            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                ClsFormInfo.LogInfo(SQL);
                return ClsProgramConst.iProgExecError;
            }
        }
        /// <summary>
        /// Only types 1 (stock-in) and 3 (pick-out) select tables. For any other type nothing is
        /// written and the method returns an error.
        /// </summary>
        public static int insertDB(ClsScanInfo Aobj)
        {
            string SQL = string.Empty;
            string SQL1 = string.Empty;
            string SQL2 = string.Empty;
            string SQL3 = string.Empty;

            string tableName1 = string.Empty;
            string tableName2 = string.Empty;
            string FIDName = string.Empty;
            string FNoName = string.Empty;
            string FAmountname = string.Empty;
            string FDateName = string.Empty;
            string emplay = string.Empty;

            DataSet objDs;

            switch (Aobj.nOrginType)
            {
                case 1:
                    tableName1 = "tblWMSStockIn";
                    tableName2 = "tblWMSStockInElem";
                    FIDName = "FStockIn";
                    FNoName = "FStocking";
                    FAmountname = "FInQty";
                    FDateName = "FInDate";
                    emplay = "销退";
                    break;
                case 3:
                    tableName1 = "tblWMSPickOut";
                    tableName2 = "tblWMSPickOutElem";
                    FIDName = "FPickOut";
                    FNoName = "FPicking";
                    FAmountname = "FOutQty";
                    FDateName = "FOutDate";
                    emplay = "普通";
                    break;
                default:
                    return ClsProgramConst.iProgExecError;
            }

            // The header key is eight digits of today's date followed by cBill. Scans of one bill
            // on one day therefore share a header, and the same bill on another day gets a new
            // one.
            SQL = " select * from " + tableName1 +
                  " where FID =" + ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + "";
            SQL1 = " select isnull((select MAX(FID) from " + tableName2 + " where " + FIDName + " =" + ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + "),0) + 1";
            objDs = new DataSet();
            objDs = ClsGlobal.objDataConnect.DataQuery(SQL);

            string FID;
            // If the header already exists, only a line is added; otherwise the header is inserted
            // first so the line has a parent key.
            if (objDs.Tables[0].Rows.Count > 0)
            {
                // The line number is read just before the insert, from the first cell of the
                // one-row result.
                objDs = ClsGlobal.objDataConnect.DataQuery(SQL1);
                FID = objDs.Tables[0].Rows[0][0].ToString();
                try
                {
                    SQL2 = " insert into " + tableName2 + "( FID,FComLotType,FComkey,FComLot," + FAmountname + "," + FIDName + "," + FDateName + ",FCollaborator,FBDate) VALUES (";
                    SQL2 += FID + ",";
                    // '1' is a char, and char plus string concatenates, so this appends the text
                    // 1, and FComLotType gets the value 1 unquoted.
                    SQL2 += '1' + ",";
                    SQL2 += ClsCommon.GetSqlString(Aobj.cBarcode) + ",";
                    SQL2 += ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                    // The column named by FDateName receives the scan's cOPTime, while FBDate at
                    // the end gets the current time.
                    SQL2 += ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                    SQL2 += ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + ",";
                    SQL2 += ClsCommon.GetSqlString(Aobj.cOPTime) + ",";
                    SQL2 += ClsCommon.GetSqlString(Aobj.cBill) + ",";
                    SQL2 += ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
                    if (ClsGlobal.objDataConnect.DataExecute(SQL2))
                    {
                        return ClsProgramConst.iProgExecSucceed;
                    }
                    else
                    {
                        return ClsProgramConst.iProgExecError;
                    }


                }
                catch (Exception err)
                {
                    ClsFormInfo.LogError(err);
                    ClsFormInfo.LogInfo(SQL);
                    return ClsProgramConst.iProgExecError;
                }
            }
            else
            {
                // A new header gets fixed values: the entry-type text chosen in the switch, an
                // empty reference and note, the bill as collaborator, zero amounts, and literal
                // builder and close values.
                SQL3 = " Insert into " + tableName1 + " (FID," + FNoName + ",FRefNo, FNote,FCollaborator,FfreepayAmount,FpayAmount,FBuilder,FClose, FBDate)" +
                       " values (";
                SQL3 += ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + ",";
                SQL3 += ClsCommon.GetSqlString("" + emplay + "") + ",";
                SQL3 += "'',";
                SQL3 += "'',";
                SQL3 += ClsCommon.GetSqlString(Aobj.cBill) + ",";
                SQL3 += "0," + "0,";
                SQL3 += "'1001',";
                SQL3 += "'0',";
                SQL3 += ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
                if (ClsGlobal.objDataConnect.DataExecute(SQL3))
                {
                    // SQL1 runs only after the header insert succeeds, and with no lines yet it
                    // returns 1.
                    objDs = ClsGlobal.objDataConnect.DataQuery(SQL1);
                    FID = objDs.Tables[0].Rows[0][0].ToString();
                    try
                    {
                        // Builds the same line insert as the existing-header branch.
                        SQL2 = " insert into " + tableName2 + "( FID,FComLotType,FComkey,FComLot," + FAmountname + "," + FIDName + "," + FDateName + ",FCollaborator,FBDate) VALUES (";
                        SQL2 += FID + ",";
                        SQL2 += '1' + ",";
                        SQL2 += ClsCommon.GetSqlString(Aobj.cBarcode) + ",";
                        SQL2 += ClsCommon.GetSqlString(Aobj.cSelfID) + ",";
                        SQL2 += ClsCommon.GetSqlString(Aobj.nAmount) + ",";
                        SQL2 += ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyyMMdd") + Aobj.cBill) + ",";
                        SQL2 += ClsCommon.GetSqlString(Aobj.cOPTime) + ",";
                        SQL2 += ClsCommon.GetSqlString(Aobj.cBill) + ",";
                        SQL2 += ClsCommon.GetSqlString(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")";
                        if (ClsGlobal.objDataConnect.DataExecute(SQL2))
                        {
                            return ClsProgramConst.iProgExecSucceed;
                        }
                        else
                        {
                            return ClsProgramConst.iProgExecError;
                        }
                        
                    }
                    catch (Exception err)
                    {
                        ClsFormInfo.LogError(err);
                        ClsFormInfo.LogInfo(SQL);
                        return ClsProgramConst.iProgExecError;
                    }
                }
                else
                {
                    // A failed header insert returns an error, and no line is written.
                    return ClsProgramConst.iProgExecError;
                }
                  
            }

        }




        /// <summary>
        /// Copies one row into tblscaninfo from columns SubType, Barcode, SelfID, Amount, Bill and
        /// OPTime. A missing column or a null Amount throws, which is logged and returned as an
        /// error.
        /// </summary>
        public int insertDB(System.Data.DataRow valuerow)
        {
            string SQL = string.Empty;
          
            try
            {
                SQL = " insert into tblscaninfo( trans_no,barcode,ComLot,check_qty,bill_no,oper_date) VALUES (";
                SQL += ClsCommon.GetSqlString(valuerow["SubType"].ToString()) + ",";
                SQL += ClsCommon.GetSqlString(valuerow["Barcode"].ToString()) + ",";
                SQL += ClsCommon.GetSqlString(valuerow["SelfID"].ToString()) + ",";
                // Amount goes in unquoted and is formatted with the invariant culture, so 2.5 is
                // written as 2.5 and not 2,5, which would split into two values in the list.
                SQL += Convert.ToDouble(valuerow["Amount"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",";
                SQL += ClsCommon.GetSqlString(valuerow["Bill"].ToString()) + ",";
                SQL += ClsCommon.GetSqlString(valuerow["OPTime"].ToString()) + ")";
                if (ClsGlobal.objDataConnect.DataExecute(SQL))
                {
                    return ClsProgramConst.iProgExecSucceed;
                }
                else
                {
                    return ClsProgramConst.iProgExecError;
                }
            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                ClsFormInfo.LogInfo(SQL);
                return ClsProgramConst.iProgExecError;
            }
        }
    }
}
