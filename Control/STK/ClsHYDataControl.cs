/*
 * Loads goods data from two fixed-width text files into the Goods table and updates ScanInfo rows.
 * ImportTextpdstyle passes each line with five field widths to the inherited GetDataFormatDatas
 * and inserts the fields with insertGoodsInfo. ImportTextpdupc uses three widths and
 * updateGoodsInfo, which looks up goods through getGoodsinfoData and inserts a further Goods row
 * under another code. Both imports count failed rows and return false if any row failed. All SQL
 * runs on ClsGlobal.objTempDataConnect.
 */
using System;
using System.Text;
using System.Data;
using Entity.STK;

namespace Control.STK
{
    public class ClsHYDataControl : ClsScanDataControl
    {
        /// <summary>
        /// 修改SCANINFO不存在的INFO
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public Boolean UpdateNullScanInfo(string barcode, String sefid, String goodsname, double stockqty)
        {
            // Fills ScanInfo rows for the barcode that still have bUpdateFlag 'N' and flips them
            // to 'Y'. IIf sets cSelfID only when it is null or empty, while the name and
            // nSumAmount are overwritten. Returns true once the statement has been run.
            string sSQL = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
           + DBAccess.BRATANIA.ClsCommon.GetSqlString(sefid)
           + ",cSelfID) ,cgoodsname=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(goodsname)
           +", nSumAmount=" + DBAccess.BRATANIA.ClsCommon.GetSqlString(stockqty)
           +" where cBarcode= "
           + DBAccess.BRATANIA.ClsCommon.GetSqlString(barcode)
           + " and bUpdateFlag='N'";
            DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(sSQL);

            return true;
        }

        /// <summary>
        /// 商品资料
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public int insertGoodsInfo(string[] values)
        {
            // Expects goods ID, barcode, name, amount and out-price, in that order. Returns 1 for
            // an empty array, 2 after logging a failed INSERT and its SQL, and 0 otherwise. Amount
            // and price become 0.0 when blank, non-numeric or missing.
            if (values.Length == 0) return 1;

            string SQL = string.Empty;
            double famount = 0.0;
            double foutprice_2 = 0.0;


            try
            {
                famount = double.Parse(values[3]);
            }
            catch { 
                famount = 0.0;
            }
            try {
                foutprice_2 = double.Parse(values[4]);
            } catch {
                foutprice_2 = 0.0;
            }

            try
            {
                SQL = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,famount,foutprice_2) ";
                SQL += "values ( "
                 + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[0])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[1])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[2])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(famount)
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(foutprice_2)
                 + ")";

                DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(SQL);
            }
            catch (Exception err)
            {
                Boundary.EAI.ClsFormInfo.LogError(err);
                Boundary.EAI.ClsFormInfo.LogInfo(SQL);

                return 2;
            }

            return 0;
        }
        
        public int updateGoodsInfo(string[] values)
        {
            // values[0] is the existing code, which is written as cbarcode. values[1] is the code
            // whose goods record supplies the name, amount and price. Returns 1 for an empty
            // array, 2 on any failure after logging, and 0 otherwise, including when nothing is
            // inserted.
            if (values.Length == 0) return 1;

            string SQL = string.Empty;


            string odlsfid;
            odlsfid = values[0];

            string nsfid;
            string selfid = odlsfid;
            nsfid = values[1];

            double famount;
            double foutprice_2;
            string cgoodsname;

            try
            {
                DataTable dtgoods = getGoodsinfoData(nsfid);
                if (dtgoods.Rows.Count > 0)
                {
                    // When the looked-up code equals the existing one there is nothing new to add,
                    // so no row is inserted.
                    if (nsfid.Equals(odlsfid)) return 0;

                    // Only the first matching row is used, and numeric fields that do not parse
                    // fall back to 0.
                    cgoodsname = dtgoods.Rows[0]["cgoodsname"].ToString();

                    string temp = dtgoods.Rows[0]["famount"].ToString();
                    try
                    {
                        famount = double.Parse(temp);
                    }
                    catch
                    {
                        famount = 0;
                    }

                    temp = dtgoods.Rows[0]["foutprice_2"].ToString();
                    try
                    {
                        foutprice_2 = double.Parse(temp);
                    }
                    catch
                    {
                        foutprice_2 = 0;
                    }
                    // An empty second field falls back to the first, so the inserted row then has
                    // the same value in cgoodsID and cbarcode.
                    if (nsfid.Length == 0)  nsfid = odlsfid;
                }
                else
                {
                    // When no goods match, a row is still inserted, with an empty name and zero
                    // amount and price.
                    if (nsfid.Length == 0) nsfid = odlsfid;
                    cgoodsname= string.Empty;
                    famount = 0;
                    foutprice_2 = 0;
                }

                // For fields A1 and B2 with B2 found, the new row has cgoodsID B2 and cbarcode A1,
                // and takes B2's name, amount and price.
                SQL = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,famount,foutprice_2) ";
                SQL += "values ( "
                 + DBAccess.BRATANIA.ClsCommon.GetSqlString(nsfid)
                + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(selfid)
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(cgoodsname)
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(famount)
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(foutprice_2)
                 + ")";

                DBAccess.BRATANIA.ClsGlobal.objTempDataConnect.DataExecute(SQL);
            }
            catch (Exception err)
            {
                Boundary.EAI.ClsFormInfo.LogError(err);
                Boundary.EAI.ClsFormInfo.LogInfo(SQL);

                return 2;
            }
            return 0;
        }

        public static string FILEPDSTYLE = "pdstyle.txt";
        public static string FILEPDUPC = "pdupc.txt";
        public static string FILEPDPOSIN = "pdposin.txt";
        /// <summary>
        /// Static initializers run in textual order, so FILEDATA receives "pdstyle.txt". Declared
        /// above FILEPDSTYLE, it would stay null.
        /// </summary>
        public static string FILEDATA = FILEPDSTYLE;

        /// <summary>
        /// 从文本导入数据到数据库
        /// </summary>
        /// <returns>导入数据是否成功</returns>
        public Boolean ImportTextpdstyle(string filename)
        {
            System.Text.Encoding utf8 = Encoding.Default;
            System.IO.StreamReader reader = null;
            try
            {
                // A file that cannot be opened returns false without logging anything.
                reader = new System.IO.StreamReader(filename, utf8);
            }
            catch (Exception er)
            {
                return false;
            }

            // Five field widths, matching the five values insertGoodsInfo reads.
            int[] formatlen = { 13, 32, 14, 8, 1 };
            string sInput = string.Empty;
            int len;
            string[] dataarr = new string[1];

            int iErrNum = 0, iAddNum = 0, i = 0;
            sInput = reader.ReadLine();
            try
            {
                // A blank line or end of file ends the loop, and lines for which
                // GetDataFormatDatas returns 0 are skipped without counting. The UI message queue
                // is pumped every 100 lines.
                while (sInput != null && sInput.Length > 0)
                {
                    if (i % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    len = GetDataFormatDatas(formatlen, sInput, ref dataarr);
                    if (len > 0)
                    {
                        // Any nonzero result counts as an error, and a single error makes the
                        // method return false. The remaining lines are still processed.
                        if (insertGoodsInfo(dataarr) > 0)
                        {
                            iErrNum++;
                        }
                        else
                        {
                            iAddNum++;
                        }
                    }
                    i++;
                    sInput = reader.ReadLine();
                }
            }
            catch (Exception er)
            {
                Boundary.EAI.ClsFormInfo.LogError(er);
                return false;
            }
            finally
            {
                reader.Close();
            }
            if (iErrNum > 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 从文本导入数据到数据库
        /// </summary>
        /// <returns>导入数据是否成功</returns>
        public Boolean ImportTextpdupc(string filename)
        {
            System.Text.Encoding utf8 = Encoding.Default;
            System.IO.StreamReader reader = null;
            try
            {
                reader = new System.IO.StreamReader(filename, utf8);
            }
            catch (Exception er)
            {
                return false;
            }

            // Three widths: the existing code, the code to look up, and a one-character trailing
            // field that updateGoodsInfo does not read.
            int[] formatlen = { 13, 13, 1 };
            string sInput = string.Empty;
            int len;
            string[] dataarr = new string[1];

            int iErrNum = 0, iAddNum = 0, i = 0;
            sInput = reader.ReadLine();
            try
            {
                while (sInput != null && sInput.Length > 0)
                {
                    if (i % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    len = GetDataFormatDatas(formatlen, sInput, ref dataarr);
                    if (len > 0)
                    {
                        // Failures are counted as in ImportTextpdstyle. The early return of 0 from
                        // updateGoodsInfo for unchanged codes counts as a success.
                        if (updateGoodsInfo(dataarr) > 0)
                        {
                            iErrNum++;
                        }
                        else
                        {
                            iAddNum++;
                        }
                    }
                    i++;
                    sInput = reader.ReadLine();
                }
            }
            catch (Exception er)
            {
                Boundary.EAI.ClsFormInfo.LogError(er);
                return false;
            }
            finally
            {
                reader.Close();
            }
            if (iErrNum > 0)
            {
                return false;
            }

            return true;
        }
    }
}
