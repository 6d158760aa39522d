/*
 * Manages the scan and goods tables of the shared temporary database: it queries, filters and
 * deletes ScanInfo rows, fills in goods details on scans, and imports two fixed-width text files
 * into the Goods table. GetNullScanInfoData lists barcodes whose rows are still flagged
 * bUpdateFlag 'N', and UpdateNullScanInfo completes those rows and flips the flag to 'Y'.
 * ImportTextCOMM and ImportTextBarcode read a file line by line and cut each line into fields with
 * GetDataFormatDatas. They then hand the fields to insertGoodsInfo or updateGoodsInfo
 * respectively. Every statement is built as a string and run through ClsGlobal.objTempDataConnect.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using DBAccess.BRATANIA;
using System.Windows.Forms;
using Boundary.EAI;

namespace Control.STK
{
    public class ClsXLDataControl : ClsScanDataControl
    {

        /// <summary>
        /// These file names are public static fields without readonly, so other code can read or
        /// reassign them.
        /// </summary>
        public static string FILECOMM = "comm.txt";
        public static string FILEBARCODE = "barcode.txt";
        public static string FILEDEPART = "depart.txt";
   


        public static string FILEDATA = "pdd.txt";



        /// <summary>
        /// An empty or "*" argument adds no filter for that column. isAccurate chooses an exact
        /// match; otherwise the trimmed text is wrapped in % for a contains match, so "690" finds
        /// any barcode holding 690. Rows are grouped per bill, self ID, barcode, batch, channel and
        /// operator, summing amounts and averaging prices to two decimals.
        /// </summary>
        public DataTable GetQueryData(string strBarcode, string strName, bool isAccurate)
        {
            string strSql = " select cSelfID as SelfID,max(cBarcode) as Barcode,cbatch as batch,cbill as bill,cOperator as Operator,nChannel as Channel,sum(nAmount) as Amount,round(avg(nPrice),2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime, max(cgoodsname) as goodsname,max(cspec) as spec ,max(nSumAmount) as SumAmount from ScanInfo  where 1=1 ";
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql += " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    strSql += " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
            if (strName.Length > 0 && !strName.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql += " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                }
                else
                {
                    strSql += " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
                }

            }

            strSql += "   group by cbill,cSelfID,cBarcode,cbatch,nChannel,cOperator ";
            strSql += "   order by nChannel,cbill,cSelfID,cOperator ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);

        }

        /// <summary>
        /// Uses the same filter rules as GetQueryData, so passing empty or "*" for both barcode and
        /// name deletes every ScanInfo row. It always returns true, and database errors are not
        /// caught here.
        /// </summary>
        public bool DeleteQueryData(string strBarcode, string strName, bool isAccurate)
        {
            string strSql = " delete from ScanInfo  where 1=1 ";
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql += " and cBarcode = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    strSql += " and cBarcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
            if (strName.Length > 0 && !strName.Equals("*"))
            {
                if (isAccurate)
                {
                    strSql += " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                }
                else
                {
                    strSql += " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
                }
            }
            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;

        }

        /// <summary>
        /// Each barcode returned can be passed to UpdateNullScanInfo, which sets the same flag to
        /// 'Y'.
        /// </summary>
        public DataTable GetNullScanInfoData()
        {
            string strSql = " select distinct  cBarcode  from ScanInfo  where bUpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }

        /// <summary>
        /// An empty selfid adds no filter and returns the whole Goods table.
        /// </summary>
        public DataTable getGoodsinfoData(string selfid)
        {
            string strSql = "select cgoodsID,cbarcode,cgoodsname,cspec,famount,cunits,finprice,foutprice_1 from Goods where 1=1 ";
            if (selfid.Length > 0)
            {
                strSql += "and cgoodsID=" + ClsCommon.GetSqlString(selfid);
            }
            return ClsGlobal.objTempDataConnect.DataQuery(strSql);
        }


        /// <summary>
        /// Only rows of this barcode still flagged 'N' are touched. cSelfID is set only where it is
        /// null or empty, because IIf keeps an existing value. cgoodsname and nSumAmount are always
        /// overwritten and the flag becomes 'Y', so a second call for the same barcode changes
        /// nothing.
        /// </summary>
        public bool UpdateNullScanInfo(string barcode, string sefid, string goodsname, double stockqty)
        {
            string strSql = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
                           + ClsCommon.GetSqlString(sefid)+",cSelfID) ,cgoodsname=" + ClsCommon.GetSqlString(goodsname)
                            + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty);
            strSql += " where cBarcode= " + ClsCommon.GetSqlString(barcode) + " and bUpdateFlag='N'";

            ClsGlobal.objTempDataConnect.DataExecute(strSql);
            return true;
        }


        /// <summary>
        /// Cuts strData into fixed-width fields: field j starts at the sum of the widths before it,
        /// so widths 19 and 10 read from offsets 0 and 19. Each field is trimmed and stripped of
        /// tabs. Returns the field count, or returns 0 without touching values when the data or the
        /// width list is empty.
        /// </summary>
        public int GetDataFormatDatas(int[] fieldlen, string strData, ref string[] values)
        {
            if (strData == null || strData.Length == 0)
            {
                return 0;
            }
            if (fieldlen.Length == 0)
            {
                return 0;
            }
            values = new string[fieldlen.Length];
            int valuelen = 0;
            int ilen;
            string temp;
            int flagpos;

            valuelen = 0;
            flagpos = 0;
            for (int j = 0; j < fieldlen.Length; j++)
            {
                ilen = fieldlen[j];
                temp = ClsBitDataControl.getSubString(strData, flagpos, ilen);
                temp = temp.Trim();
                temp = temp.Replace("\t", "");
                values[valuelen] = temp;
                flagpos += ilen;
                valuelen++;
            }
            return valuelen;
        }

        /// <summary>
        /// Expects at least six fields in the order ImportTextCOMM cuts them. values[0] becomes
        /// cgoodsID, values[1..3] name, spec and units, and values[4] and values[5] the two prices.
        /// cbarcode is stored empty and famount as 0. Returns 0 on success and 1 on an empty array.
        /// When the insert fails it logs the error and the SQL and returns 2.
        /// </summary>
        public int insertGoodsInfo(string[] values)
        {
            if (values.Length == 0)
            {
                return 1;
            }
            string sql = string.Empty;
            double dblnumber, dblnumber1;
            try
            {
                // A price that does not parse as a number is stored as 0 rather than failing the
                // row.
                try
                {
                    dblnumber = double.Parse(values[4]);
                }
                catch
                {
                    dblnumber = 0;
                }
                try
                {

                    dblnumber1 = double.Parse(values[5]);
                }
                catch
                {
                    dblnumber1 = 0;
                }


                sql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,finprice,foutprice_1) ";
                sql += "values ( ";
                sql += ClsCommon.GetSqlString(values[0]);
                sql += ",";
                sql += ClsCommon.GetSqlString("");
                sql += "," + ClsCommon.GetSqlString(values[1]);
                sql += "," + ClsCommon.GetSqlString(values[2]);
                sql += "," + ClsCommon.GetSqlString(values[3]);
                sql += ",0, " + ClsCommon.GetSqlString(dblnumber);
                sql += "," + ClsCommon.GetSqlString(dblnumber1);
                sql += ")";

                ClsGlobal.objTempDataConnect.DataExecute(sql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(sql);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Takes a barcode in values[0] and a goods ID in values[1]. If that ID exists with no
        /// barcode, the barcode is written onto the existing row and nothing is inserted. Otherwise
        /// a new Goods row is inserted for the barcode. It copies name, spec, units, stock and
        /// prices from the first row found, or uses blanks and zeros when none is found. Returns 0,
        /// 1 or 2 as insertGoodsInfo does.
        /// </summary>
        public int updateGoodsInfo(string[] values)
        {
            if (values.Length == 0)
            {
                return 1;
            }
            string sql = string.Empty;
            double dblnumber, dblnumber1, dblnumber2;
            string selfid = values[1];
            string barcode = values[0];
            string goodsname, cspec, cunits, famount;
            DataTable dtstock;
            try
            {
                // With an empty selfid this lookup is unfiltered, so Rows[0] is simply the first
                // row of the Goods table.
                dtstock = getGoodsinfoData(selfid);
                if (dtstock.Rows.Count > 0)
                {
                    if (selfid.Length > 0 && dtstock.Rows[0]["cbarcode"].ToString().Length == 0)
                    {
                        sql = "update Goods set cbarcode = " + ClsCommon.GetSqlString(barcode);
                        sql += " where cgoodsID= " + ClsCommon.GetSqlString(selfid);

                        ClsGlobal.objTempDataConnect.DataExecute(sql);
                        return 0;
                    }
                    goodsname = dtstock.Rows[0]["cgoodsname"].ToString();
                    cspec = dtstock.Rows[0]["cspec"].ToString();
                    cunits = dtstock.Rows[0]["cunits"].ToString();
                    famount = dtstock.Rows[0]["famount"].ToString();
                    try
                    {
                        dblnumber = double.Parse(famount);
                    }
                    catch
                    {
                        dblnumber = 0;
                    }
                    famount = dtstock.Rows[0]["finprice"].ToString();
                    try
                    {
                        dblnumber1 = double.Parse(famount);
                    }
                    catch
                    {
                        dblnumber1 = 0;
                    }
                    famount = dtstock.Rows[0]["foutprice_1"].ToString();
                    try
                    {
                        dblnumber2 = double.Parse(famount);
                    }
                    catch
                    {
                        dblnumber2 = 0;
                    }


                    // With no goods ID in the line, the barcode itself becomes the new row's
                    // cgoodsID.
                    if (selfid.Length == 0)
                    {
                        selfid = barcode;

                    }
                }
                else
                {
                    goodsname = string.Empty;
                    cspec = string.Empty;
                    cunits = string.Empty;
                    dblnumber = 0;
                    dblnumber1 = 0;
                    dblnumber2 = 0;

                }


                sql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,cspec,cunits,famount,finprice,foutprice_1) ";
                sql += "values ( ";
                sql += ClsCommon.GetSqlString(selfid);
                sql += "," + ClsCommon.GetSqlString(barcode);
                sql += "," + ClsCommon.GetSqlString(goodsname);
                sql += "," + ClsCommon.GetSqlString(cspec);
                sql += "," + ClsCommon.GetSqlString(cunits);
                sql += "," + ClsCommon.GetSqlString(dblnumber);
                sql += "," + ClsCommon.GetSqlString(dblnumber1);
                sql += "," + ClsCommon.GetSqlString(dblnumber2);
                sql += ")";

                ClsGlobal.objTempDataConnect.DataExecute(sql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(sql);
                return 2;
            }
            return 0;
        }


        /// <summary>
        /// Reads the file in the system default encoding, and a file that cannot be opened gives
        /// false. Reading stops at end of file or at the first empty line.
        /// </summary>
        public bool ImportTextCOMM(string filename)
        {
            Encoding objEncoding = Encoding.Default;

            // Create the reader instance.
            System.IO.StreamReader objReader = null;
            try
            {
                objReader = new System.IO.StreamReader(filename, objEncoding);
            }
            catch
            {
                return false;
            }

            // Six fields of 11, 31, 11, 5, 11 and 8 characters start at offsets 0, 11, 42, 53, 58
            // and 69, so a full line is 77 characters wide.
            int[] fieldlen = new int[6];
            fieldlen[0] = 11;
            fieldlen[1] = 31;
            fieldlen[2] = 11;
            fieldlen[3] = 5;
            fieldlen[4] = 11;
            fieldlen[5] = 8;

            string strText = string.Empty;
            int iFieldNum;
            string[] sFields = new string[1];
            int errorcount = 0;
            int successcount = 0;
            int pos = 0;
            strText = objReader.ReadLine();



            try
            {
                while (strText != null && strText.Length > 0)//循环按行
                {
                    // On every 100th line (0, 100, 200, ...) the Windows Forms message loop runs,
                    // so the window keeps responding during long imports.
                    if (pos % 100 == 0) Application.DoEvents();
                    iFieldNum = GetDataFormatDatas(fieldlen, strText, ref sFields);
                    if (iFieldNum > 0)
                    {

                        // insertGoodsInfo returns 0 on success, so successcount here counts lines
                        // whose insert returned 1 or 2.
                        if (insertGoodsInfo(sFields) > 0)
                        {
                            successcount++;
                        }
                        else
                        {


                            errorcount++;


                        }
                    }

                    pos++;
                    strText = objReader.ReadLine();

                }


            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                objReader.Close();
            }
            // The result is true only when every line's insert returned 0; any non-zero result
            // makes it false. An exception in the loop is logged and also gives false, and the
            // reader is closed in every case.
            if (successcount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same reading loop as ImportTextCOMM. Here each line holds a 19-character
        /// barcode followed by a 10-character goods ID, and the pair is passed to updateGoodsInfo.
        /// </summary>
        public bool ImportTextBarcode(string filename)
        {
            Encoding objEncoding = Encoding.Default;

            // Create the reader instance.
            System.IO.StreamReader objReader = null;
            try
            {
                objReader = new System.IO.StreamReader(filename, objEncoding);
            }
            catch
            {
                return false;
            }

            int[] fieldlen = { 19, 10 };

            string strText = string.Empty;
            int iFieldNum;
            string[] sFields = new string[1];
            int errorcount = 0;
            int successcount = 0;
            int pos = 0;
            strText = objReader.ReadLine();



            try
            {

                while (strText != null && strText.Length > 0)//循环按行
                {

                    if (pos % 100 == 0)
                    {
                        Application.DoEvents();
                    }

                    iFieldNum = GetDataFormatDatas(fieldlen, strText, ref sFields);
                    if (iFieldNum > 0)
                    {

                        // As in ImportTextCOMM, this counter records a non-zero result from
                        // updateGoodsInfo, and any such line makes the method return false.
                        if (updateGoodsInfo(sFields) > 0)
                        {
                            successcount++;
                        }
                        else
                        {
                            errorcount++;


                        }
                    }

                    pos++;
                    strText = objReader.ReadLine();

                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                objReader.Close();
            }
            if (successcount > 0)
            {
                return false;
            }
            return true;
        }
    }
}
