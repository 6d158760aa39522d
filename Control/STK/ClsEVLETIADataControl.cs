/*
 * Imports goods records from a fixed-width text file into the Goods table and maps scan record
 * type numbers to labels. ImportText reads each line and passes it, with the field widths, to the
 * inherited GetDataFormatDatas, which fills dataarr. insertGoodsInfo then builds and runs one
 * INSERT on ClsGlobal.objTempDataConnect. UpdateNullScanInfo and update work on ScanInfo rows and
 * ClsScanInfo objects separately from the import.
 */
using System;
using System.Text;
using Entity.STK;

namespace Control.STK
{   
    /// <summary>
    /// Goods import and scan-type mapping for the EVLETIA back office.
    /// </summary>
    public class ClsEVLETIADataControl : ClsScanDataControl
    {    
        /// <summary>
        /// 修改SCANINFO不存在的INFO
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public Boolean UpdateNullScanInfo(string barcode, String sefid, String goodsname, double stockqty)
        {
            // Only rows still flagged bUpdateFlag 'N' are touched, and each is set to 'Y', so a
            // second call for the same barcode changes nothing. IIf is the Access SQL conditional:
            // cSelfID takes sefid only when it is null or empty. The goods name and nSumAmount are
            // always overwritten. Returns true whether or not any row matched.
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
            // Returns 1 for an empty array, 2 when building or running the INSERT fails (the SQL
            // is logged as well), and 0 on success. Fields come in the order barcode, name, units,
            // in-price, out-price, spec, amount.
            if (values.Length == 0) return 1;

            string SQL = string.Empty;
            double finprice=0.0;
            double foutprice_1=0.0;
            double famount=0.0;

            // Each numeric field falls back to 0.0 when it is blank, non-numeric or missing from a
            // short array, so "12.5" gives 12.5 and "" gives 0.0. The text fields have no such
            // fallback, and a missing one ends in a return of 2.
            try {
                finprice = double.Parse(values[3]);
            }catch { 
                finprice=0.0;
            }

            try {
                foutprice_1 = double.Parse(values[4]);
            }
            catch
            {
                foutprice_1 = 0.0;
            }

            try {
                famount = double.Parse(values[6]);
            } catch { 
                famount = 0.0;
            }

            try
            {
                SQL = "Insert into Goods (cbarcode,cgoodsname,cunits,finprice,foutprice_1,cspec,famount) ";
                SQL += "values ( "
                 + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[0])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[1])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[2])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(finprice)
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(foutprice_1)
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(values[5])
                 + "," + DBAccess.BRATANIA.ClsCommon.GetSqlString(famount)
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

        public static string FILEGODDS = "goods.txt";
        

        /// <summary>
        /// 从文本导入数据到数据库
        /// </summary>
        /// <returns>导入数据是否成功</returns>
        public Boolean ImportText()
        {
            System.Text.Encoding utf8 = Encoding.Default;
            // The source is always goods.txt in ClsGlobal.ssFileSendDir. If it cannot be opened,
            // the method returns false without logging.
            string filename = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\" + FILEGODDS;
            System.IO.StreamReader reader = null;
            try
            {
                reader = new System.IO.StreamReader(filename, utf8);
            }
            catch (Exception er)
            {
                return false;
            }

            // Field widths for the seven values insertGoodsInfo reads, in the same order.
            int[] formatlen = { 20,20,20,9,9,20,9};
            string sInput = string.Empty;
            int len;
            string[] dataarr = new string[1];

            int iErrNum = 0, iAddNum = 0, i = 0;
            sInput = reader.ReadLine();
            try
            {
                // Reading stops at end of file or at the first empty line, so nothing after a
                // blank line is imported. Lines for which GetDataFormatDatas returns 0 are skipped
                // without being counted.
                while (sInput != null && sInput.Length > 0)
                {
                    if (i % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    len = GetDataFormatDatas(formatlen, sInput, ref dataarr);
                    if (len > 0)
                    {
                        // A nonzero result from insertGoodsInfo is counted in iAddNum, and
                        // successful inserts are counted in iErrNum. Any count in iAddNum makes
                        // the method return false after the whole file has been read.
                        if (insertGoodsInfo(dataarr) > 0)
                        {
                            iAddNum++;
                        }
                        else
                        {
                            iErrNum++;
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
            if (iAddNum > 0)
            {
                return false;
            }
            
            return true;
        }

 


        /// <summary>
        /// 获取销售管理系类 转换后数据变量
        /// </summary>
        /// <param name="nOrginType"></param>
        /// <returns></returns>
        public static string getEVLETIATypeName(int nOrginType)
        {
            string typeName = string.Empty;

            // Numbers 0 to 4 map to five fixed labels, and any other value gives an empty string.
            switch (nOrginType)
            {
                case 0:
                    typeName = "收货";
                    break;
                case 1:
                    typeName = "退货";
                    break;
                case 2:
                    typeName = "配送";
                    break;
                case 3:
                    typeName = "盘点";
                    break;
                case 4:
                    typeName = "批发";
                    break;
            }

            return typeName;
        }

        public static void update(ClsScanInfo Aobj)
        {
            // nType receives the label and nSubType the original number as text, so nOrginType 3
            // gives nSubType "3".
            Aobj.nType = getEVLETIATypeName(Aobj.nOrginType);
            Aobj.nSubType = Aobj.nOrginType.ToString();
        }
    }
}
