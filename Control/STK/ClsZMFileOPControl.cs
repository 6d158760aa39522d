/*
 * Exchanges goods data through tab-separated text files. ExportText writes an identifier list from
 * one table and ID-and-quantity lines from another into a single file. ImportText splits each line
 * of an incoming file on tabs and inserts it into the Goods table through insertGoodsInfo. Both
 * paths use fixed column positions, so the field order in the files must match the code.
 */
using System;
using System.Text;
using Boundary.EAI;
using DBAccess.BRATANIA;
using System.Windows.Forms;
using System.Data;

namespace Control.STK
{
    public class ClsZMFileOPControl : ClsFileOPControl
    {
        //导出数据
        public bool ExportText(string filename, System.Data.DataTable dtData1, System.Data.DataTable dtData)
        {
            // Any existing file is removed first, and a failure to delete is ignored; the writer
            // below opens with append false and overwrites the file anyway.
            try
            {
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }
            }
            catch
            { }

            System.IO.StreamWriter writer = new System.IO.StreamWriter(filename, false);
            try
            {
                string temp = string.Empty;
                string txt = string.Empty;
                double dblNumber;
                int itemp = 0;
                if (dtData1 != null)
                {
                    // The first table gives one line per row holding just the barcode, or SelfID
                    // when the barcode is empty.
                    foreach (DataRow row in dtData1.Rows)
                    {
                        txt = string.Empty;
                        itemp = 0;

                        temp = row["Barcode"].ToString();
                        if (temp == null || temp.Length == 0)
                        {
                            temp = row["SelfID"].ToString();
                        }
                        txt = temp;
                        itemp++;

                        writer.WriteLine(txt);

                    }

                }
                if (dtData != null)
                {
                    // The second table gives "SelfID<tab>Amount" lines after any lines from the
                    // first table. The amount is parsed and written with no decimals, so 12.7
                    // becomes 13, and text that does not parse is written as 0.
                    foreach (DataRow row in dtData.Rows)
                    {
                        txt = string.Empty;
                        itemp = 0;

                        temp = row["SelfID"].ToString();
                       
                        txt = temp;
                        itemp++;

                     
                           txt += '\t';

                        temp = row["Amount"].ToString();
                        try
                        {
                            dblNumber = Double.Parse(temp);
                        }
                        catch
                        {
                            dblNumber = 0;
                        }
                        temp = dblNumber.ToString("f0");
                        txt += temp;
                        itemp++;



                        writer.WriteLine(txt);

                    }

                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
            return true;
        }

        /// <summary>
        /// Maps tab-split fields by position to cgoodsID, cbarcode, cgoodsname, cunits, cspec,
        /// finprice and foutprice_1, so cunits comes before cspec here. Fields 5 and 6 are parsed
        /// as numbers, with 0 for unparseable text. A short line is padded: "A01\t123\tName" leaves
        /// units and spec as '' and both prices as '0'. Fields past index 6 are ignored. Returns 0
        /// on success, or logs the error and the SQL and returns 2 when the insert fails.
        /// </summary>
        private int insertGoodsInfo(string[] values)
        {
            if (values.Length < 1)
            {
                return 1;
            }
            string sql = string.Empty;
            try
            {
                sql = "Insert into Goods (cgoodsID, cbarcode, cgoodsname,  cunits,cspec, finprice,foutprice_1) ";
                sql += "values ( ";
                sql += ClsCommon.GetSqlString(values[0]);


                for (int i = 1; i < 7; i++)
                {
                    if (values.Length > i)
                    {
                        if (i == 5 || i == 6)
                        {
                            double dblnumber;
                            try
                            {
                                dblnumber = double.Parse(values[i]);
                            }
                            catch
                            {
                                dblnumber = 0;
                            }
                            sql += "," + ClsCommon.GetSqlString(dblnumber);
                        }
                        else
                        {

                            sql += "," + ClsCommon.GetSqlString(values[i]);
                        }
                    }
                    else
                    {
                        if (i == 5 || i == 6)
                        {
                            sql += ",'0'";
                        }
                        else
                        {

                            sql += ",''";
                        }
                    }
                }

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
        public bool ImportText(string filename, bool hastitle)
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
                    // When hastitle is true the first line is treated as a header and skipped.
                    if ((!hastitle) || pos != 0)
                    {
                        sFields = strText.Split((char)9);

                        iFieldNum = sFields.Length;
                        if (iFieldNum > 0)
                        {

                            // insertGoodsInfo returns 0 on success. A line counts in successcount
                            // when the insert returned non-zero, or when it returned 0 with an
                            // empty first field; other lines count as errors.
                            if (insertGoodsInfo(sFields) > 0)
                            {
                                successcount++;
                            }
                            else
                            {
                                if (sFields[0].Length == 0)
                                {
                                    successcount++;
                                }
                                else
                                {
                                    errorcount++;

                                }
                            }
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
            // Returns true only when no line fell into successcount. An exception in the loop is
            // logged and gives false, and the reader is closed in every case.
            if (successcount > 0)
            {
                return false;
            }
            return true;
        }
    }
}
