/*
 * Imports goods records from text files into the Goods table, and queries and updates scanned
 * records in ScanInfo, all through ClsGlobal.objTempDataConnect. ImportTextpdstyle and
 * ImportTextpdupc read a file line by line and split each line with the inherited
 * GetDataFormatDatas. They then pass the fields to insertGoodsInfo or updateGoodsInfo, which build
 * an INSERT statement and log any failure. GetQueryDataHY reads ScanInfo summarised per cSelfID,
 * and UpdateNullScanInfo fills in goods details for scanned rows not yet marked as updated. Each
 * statement is assembled as text, with values passed through ClsCommon.GetSqlString.
 */
using System;
using System.Data;
using DBAccess.BRATANIA;
using Boundary.EAI;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using Control;

namespace Control.STK 
{
    /// <summary>
    /// 资料导入
    /// </summary>
    public class ClsNORVIZODataControl : ClsScanDataControl
    {

        /// <summary>
        /// 信息查询
        /// </summary>
        /// <param name="strBarcode"> 条码</param>
        /// <param name="strName">商品名称</param>
        /// <param name="isAccurate">true:精确查询 false: 模糊查询</param>
        /// <returns></returns>
        public DataTable GetQueryDataHY(string strBarcode, string strName, bool isAccurate)
        {
            // The query returns one row per cSelfID: Amount is the sum over that group, Price is
            // the average rounded to two places, and the other columns take the group's maximum;
            // "where 1=1" lets each optional filter start with " and".
            string strSQL = " select cSelfID as SelfID,max(cBarcode) as Barcode,max(cbatch) as batch,sum(nAmount) as Amount,round(avg(nPrice),2) as Price,max(dtReceive) as Receive,max(cOPTime) as OPTime, max(cgoodsname) as goodsname,max(cspec) as spec ,max(nSumAmount) as SumAmount from ScanInfo  where 1=1 ";
            // An empty string or "*" means no barcode filter; the Trim happens only after this
            // check, so " " passes it and, in accurate mode, filters on cSelfID equal to the
            // trimmed empty string.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strSQL = strSQL + " and cSelfID = " + ClsCommon.GetSqlString(strBarcode.Trim());
                }
                else
                {
                    // Fuzzy mode wraps the value in % on both sides, so "123" matches any cSelfID
                    // containing 123.
                    strSQL = strSQL + " and cSelfID like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%");
                }
            }
            // The name filter follows the same rules as the barcode filter, and when both are
            // given they are combined with AND.
            if (strName.Length > 0 && !strName.Equals("*"))
            {
                if (isAccurate)
                {
                    strSQL = strSQL + " and cgoodsname = " + ClsCommon.GetSqlString(strName.Trim());
                }
                else
                {
                    strSQL = strSQL + " and cgoodsname like " + ClsCommon.GetSqlString("%" + strName.Trim() + "%");
                }
            }
            strSQL += "   group by cSelfID ";
            return ClsGlobal.objTempDataConnect.DataQuery(strSQL);


        }

        public bool UpdateNullScanInfo(string barcode, string sefid, string goodsname, double stockqty)
        {
            string strSql;

            // Only rows for this barcode whose bUpdateFlag is 'N' are touched, and setting the
            // flag to 'Y' keeps a repeated call from changing them again; cSelfID is replaced only
            // where it is null or empty, while cgoodsname and nSumAmount are always overwritten.
            strSql = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID='',"
            + ClsCommon.GetSqlString(sefid) + ",cSelfID) ,cgoodsname=" +
            ClsCommon.GetSqlString(goodsname) + ", nSumAmount=" +
            ClsCommon.GetSqlString(stockqty)
            + " where cBarcode= " + ClsCommon.GetSqlString(barcode)
            + " and bUpdateFlag='N'";

            ClsGlobal.objTempDataConnect.DataExecute(strSql);

            // Returns true whatever the outcome of DataExecute.
            return true;
        }

        /// <summary>
        /// 插入新商品信息
        /// </summary>
        /// <param name="values"></param>
        /// <returns>0成功，1为空记录，2未知错误</returns>
        public int insertGoodsInfo(string[] values)
        {
            // values[0] is written to both cgoodsID and cbarcode, values[1] is the name, values[2]
            // the spec, values[3] the amount and values[4] the price.
            if (values.Length == 0)
            {
                return 1;
            }

            string strSql = string.Empty;
            double famount; double foutprice_1;
            try
            {
                // The inner catch blocks take any exception, so a missing, unparsable or
                // culture-mismatched amount or price becomes 0 instead of failing the row.
                try
                {
                    famount = double.Parse(values[3]);
                }
                catch
                {
                    famount = 0;
                }

                try
                {
                    foutprice_1 = double.Parse(values[4]);
                }
                catch
                {
                    foutprice_1 = 0;
                }

                strSql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,cspec,famount,foutprice_1) ";
                strSql += "values ( " + ClsCommon.GetSqlString(values[0]) + ","
                    + ClsCommon.GetSqlString(values[0]) + "," + ClsCommon.GetSqlString(values[1]) + "," + ClsCommon.GetSqlString(values[2])
                    + "," + ClsCommon.GetSqlString(famount) + "," + ClsCommon.GetSqlString(foutprice_1) + ")";

                // A line with fewer than three fields throws at the values[0..2] reads above,
                // which lands in the outer catch and returns 2.
                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }

            return 0;


        }

        /// <summary>
        /// 更新商品信息
        /// </summary>
        /// <param name="values"></param>
        /// <returns>0正常1空值2位置错误</returns>
        public int updateGoodsInfo(string[] values)
        {
            if (values.Length == 0)
            {
                return 1;
            }

            string strSql = string.Empty;
            string barcode, goodsname, spec;
            string sgoodsid = values[1];
            barcode = values[0];
            double stock, price;
            try
            {

                // The lookup uses the goods id from values[1]; values[0] is the barcode.
                DataTable data = getGoodsinfoData(sgoodsid);
                if (data.Rows.Count > 0)
                {
                    // If an existing goods row is found and its id equals the barcode, nothing is
                    // inserted and the call still reports 0.
                    if (sgoodsid.Equals(barcode))
                    {
                        return 0;
                    }
                    // Otherwise the existing name, spec, stock and price are copied onto a new
                    // Goods row for the new barcode, so one goods id can carry several barcodes;
                    // unparsable stock or price becomes 0 through TryParse.
                    goodsname = data.Rows[0]["cgoodsname"].ToString();
                    spec = data.Rows[0]["cspec"].ToString();
                    double.TryParse(data.Rows[0]["famount"].ToString(), out stock);
                    double.TryParse(data.Rows[0]["foutprice_1"].ToString(), out price);
                    if (sgoodsid.Length == 0)
                    {
                        sgoodsid = barcode;
                    }
                }
                else
                {
                    // With no matching row, an empty goods id falls back to the barcode and the
                    // descriptive fields start empty with zero stock and price.
                    if (sgoodsid.Length == 0)
                    {
                        sgoodsid = barcode;
                    }
                    goodsname = string.Empty;
                    spec = string.Empty;
                    stock = 0;
                    price = 0;
                }

                strSql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,cspec,famount,foutprice_1) ";
                strSql += "values ( " + ClsCommon.GetSqlString(sgoodsid) + ","
                    + ClsCommon.GetSqlString(barcode) + "," + ClsCommon.GetSqlString(goodsname) + "," + ClsCommon.GetSqlString(spec)
                    + "," + ClsCommon.GetSqlString(stock) + "," + ClsCommon.GetSqlString(price) + ")";

                ClsGlobal.objTempDataConnect.DataExecute(strSql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strSql);
                return 2;
            }

            return 0;


        }

        public bool ImportTextpdstyle(string filename)
        {

            // Encoding.Default reads the file in the system's default code page.
            Encoding encoding = Encoding.Default;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filename, encoding);
            }
            catch
            {
                return false;
            }
            // This layout array is handed to GetDataFormatDatas to cut each line into the fields
            // that insertGoodsInfo reads.
            int[] formats = new int[] { 13, 20, 12, 7, 7, 8, 10, 1 };
            string line = string.Empty;
            int validate;
            string[] valuearry = new string[1];
            int fail = 0;
            int success = 0;
            int line_gif = 0;

            line = sr.ReadLine();
            try
            {
                // Reading stops at end of file or at the first empty line, so any lines after a
                // blank line are not imported.
                while (line != null && line.Length > 0)
                {
                    // Every 100th line, starting with the first, the UI message loop is pumped so
                    // the form stays responsive during a long import.
                    if (line_gif % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    validate = this.GetDataFormatDatas(formats, line, ref valuearry);
                    if (validate > 0)
                    {
                        // insertGoodsInfo returns nonzero only for an empty array (1) or an error
                        // (2), so success counts those lines and fail counts the lines inserted
                        // with result 0.
                        if (insertGoodsInfo(valuearry) > 0)
                        {
                            success++;
                        }
                        else
                            fail++;

                    }
                    line_gif++;
                    line = sr.ReadLine();
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                sr.Close();
            }
            // The method returns true only when no line returned a nonzero code.
            if (success > 0)
                return false;
            return true;

        }

        public bool ImportTextpdupc(string filename)
        {
            Encoding encoding = Encoding.Default;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filename, encoding);
            }
            catch
            {
                return false;
            }
            // A shorter layout whose fields give updateGoodsInfo a barcode in values[0] and a
            // goods id in values[1].
            int[] formats = new int[] { 13, 13, 1 };
            string line = string.Empty;
            int validate;
            string[] valuearry = new string[1];
            int fail = 0;
            int success = 0;
            int line_gif = 0;
            line = sr.ReadLine();
            try
            {
                while (line != null && line.Length > 0)
                {
                    if (line_gif % 100 == 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    validate = this.GetDataFormatDatas(formats, line, ref valuearry);
                    if (validate > 0)
                    {
                        // As in ImportTextpdstyle, success counts lines that returned 1 or 2, and
                        // fail counts lines that returned 0.
                        if (updateGoodsInfo(valuearry) > 0)
                        {
                            success++;
                        }
                        else
                            fail++;
                    }
                    line_gif++;
                    line = sr.ReadLine();
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                sr.Close();
            }

            if (success > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Names of the import files: FILEPDSTYLE goes with ImportTextpdstyle, FILEPDUPC with
        /// ImportTextpdupc, and FILEPDPOSIN is not used in this class.
        /// </summary>
        public static string FILEPDSTYLE = "pdstyle.txt";
        public static string FILEPDUPC = "PDUPC.TXT";
        public static string FILEPDPOSIN = "PDPOSIN.TXT";

        public ClsNORVIZODataControl()
        {
        }
    }
}
