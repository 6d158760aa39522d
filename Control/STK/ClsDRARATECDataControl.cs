/*
 * Loads the goods master from a text file into the Goods table and fills scan rows with goods
 * details, both through ClsGlobal.objTempDataConnect. ImportText opens goods.txt in the send
 * directory and passes each line, with seven field widths, to GetDataFormatDatas. It then hands
 * each parsed array to insertGoodsInfo, which turns positions 0 to 6 into one INSERT.
 * UpdateNullScanInfo fills the pending scan rows for a barcode and marks them done.
 */
using Boundary.EAI;
using DBAccess.BRATANIA;
using System;
using System.Windows.Forms;
using Entity.STK;
using System.IO;
using System.Text;

namespace Control.STK
{
    public class ClsDRARATECDataControl : ClsScanDataControl
    {
        /// <summary>
        /// ImportText joins this file name to ClsGlobal.ssFileSendDir.
        /// </summary>
        public static string FILEGODDS = "goods.txt";

        /// <summary>
        /// Only rows for this barcode that are still flagged N change, and each becomes Y, so a
        /// second call for the same barcode leaves them alone. An existing non-empty cSelfID is
        /// kept, while the goods name and nSumAmount are overwritten.
        /// </summary>
        public bool UpdateNullScanInfo(string barcode, string sefid, string goodsname, double stockqty)
        {
            string SQL;
            SQL = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
                   + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cgoodsname="
                   + ClsCommon.GetSqlString(goodsname) + ", nSumAmount="
                   + ClsCommon.GetSqlString(stockqty) + " where cBarcode= " + ClsCommon.GetSqlString(barcode) + " and bUpdateFlag='N'";
            ClsGlobal.objTempDataConnect.DataExecute(SQL);
            return true;
        }


        /* * **************** 函数说明 ************************ * 
         *功能：       追加传输商品库档案数据导入
         *输入参数：   数组变量 
         *
         *返回值：     0:成功 2:失败 其他错误代码参见程序常量说明
         * ************************************************ */
        public int insertGoodsInfo(string[] values)
        {
            // An empty array returns 1 at once, before any SQL is built.
            if (values.Length == 0)
            {
                return 1;
            }
            string SQL = string.Empty;
            try
            {
                double finprice = 0;
                double foutprice_1 = 0;
                double famount = 0;
                // Each numeric field that is missing or fails to parse with the current culture
                // becomes 0 instead of failing the row; for example, "abc" in position 3 stores a
                // price of 0.
                try
                {
                    finprice = double.Parse(values[3]);
                }
                catch
                {
                    finprice = 0;
                }

                try
                {
                    foutprice_1 = double.Parse(values[4]);
                }
                catch
                {
                    foutprice_1 = 0;
                }
                try
                {
                    famount = double.Parse(values[6]);
                }
                catch
                {
                    famount = 0;
                }

                // values[5] has no fallback, so an array shorter than six throws while this SQL is
                // built, and the row is logged and returned as an error.
                SQL = "Insert into Goods (cbarcode,cgoodsname,cspec,finprice,foutprice_1,cunits,famount) ";
                SQL = SQL + "values ( " + ClsCommon.GetSqlString(values[0]) + "," + ClsCommon.GetSqlString(values[1]) + "," + ClsCommon.GetSqlString(values[2]) + "," + ClsCommon.GetSqlString(finprice) +
                       "," + ClsCommon.GetSqlString(foutprice_1) + "," + ClsCommon.GetSqlString(values[5]) + "," + ClsCommon.GetSqlString(famount) + ")";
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

        public bool ImportText()
        {
            // The file is decoded with the system's default code page.
            Encoding encoding = Encoding.Default;
            string FileName ;
            FileName = ClsGlobal.ssFileSendDir + "\\" + FILEGODDS;
            //读数据
            StreamReader objRdr=null;
            try
            {
                 objRdr = new StreamReader(FileName, encoding);
            }
            catch (Exception)
            {
                // A missing or unreadable file returns false without logging.
                return false;
            }
           
            // Holds seven widths, one for each position that insertGoodsInfo reads.
            int[] liIndex = { 20, 20, 20, 9, 9, 8, 9 };

            string strLine;
            int liResult;
            string[] lsValues = new string[1];

            int errCount;
            int succeedCount;
            int nCount;

            errCount = 0;
            succeedCount = 0;

            nCount = 0;
        
            strLine = objRdr.ReadLine();
            try
            {
                // Reading stops at end of file or at the first empty line; lines after a blank one
                // are not imported.
                while ((strLine != null) && (strLine.Length > 0))
                {
                    // Every hundredth line, starting with the first, lets the UI process pending
                    // messages during a long import.
                    if ((nCount % 100) == 0)
                    {
                        Application.DoEvents();
                    }
                    liResult = GetDataFormatDatas(liIndex, strLine, ref lsValues);
                    // Lines for which GetDataFormatDatas returns 0 or less are skipped and counted
                    // in neither succeedCount nor errCount.
                    if (liResult > 0)
                    {
                        if (insertGoodsInfo(lsValues) > 0)
                        {
                            succeedCount = succeedCount + 1;
                        }
                        else
                        {
                            errCount = errCount + 1;
                        }

                    }

                    nCount = nCount + 1;
                    strLine = objRdr.ReadLine();
                }

            }
            catch (Exception err)
            {
                ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                objRdr.Close();
            }

            // Returns false when at least one row was counted in succeedCount, and true when none
            // was.
            if (succeedCount > 0)
            {
                return false;
            }
            return true;
        }


    }
}
