/*
 * Writes the rows of a data table to a text file as fixed-width lines. Each line holds the product
 * code, name, total quantity and per-item quantity, padded by ClsBitDataControl.FillString to 13,
 * 32, 14 and 8, and ends with a semicolon.
 */
using System;
using System.IO;
using System.Data;
using Entity.STK;
using DBAccess.BRATANIA;
using System.Data.Common;
using Boundary.EAI;

namespace Control.STK
{
    public class ClsHYFileOPControl:ClsFileOPControl
    {
        /// <summary>
        /// Overwrites the file and returns true once every row has been written. Any exception is
        /// logged and gives false. The finally block flushes and closes the writer on both paths,
        /// so rows written before a failure stay in the file.
        /// </summary>
        public bool ExportText(string filename, System.Data.DataTable dtData)
        {
            // Created before the try, so a bad path throws to the caller instead of returning
            // false.
            StreamWriter baseTargetFile = new StreamWriter(filename, false);
          
            try
            {
                //字符规格：英文和数字占1个字节，汉字占3个字节

                int[] fillLen = { 13, 32, 14, 8, 1 };
                string strValue = string.Empty;

                int icurrentIndex = 0;
                foreach (DataRow currentRow in dtData.Rows)
                {
                    string strline = string.Empty;
                    icurrentIndex = 0;

                    //产品编码 13位 
                    strValue = currentRow["SelfID"].ToString();
                    strline = ClsBitDataControl.FillString(strValue, fillLen[icurrentIndex]);

                    //产品名称 32位
                    icurrentIndex++;
                    strValue = currentRow["goodsname"].ToString();
                    strline += ClsBitDataControl.FillString(strValue, fillLen[icurrentIndex]);
                    //数量 14位
                    icurrentIndex++;
                    strValue = currentRow["SumAmount"].ToString();
                    // Quantities that don't parse become 0. Format "f0" drops decimals by
                    // rounding, so 12.6 is written as "13".
                    double dValue = 0;
                    try
                    {
                        dValue = double.Parse(strValue);

                    }
                    catch
                    {
                        dValue = 0;
                    }
                    strValue = dValue.ToString("f0");
                    strline += ClsBitDataControl.FillString(strValue, fillLen[icurrentIndex]);

                   //单笔数量 8位
                    icurrentIndex++;
                    strValue = currentRow["Amount"].ToString();
                    try
                    {
                        dValue = double.Parse(strValue);

                    }
                    catch
                    {
                        dValue = 0;
                    }
                    strValue = dValue.ToString("f0");
                    strline += ClsBitDataControl.FillString(strValue, fillLen[icurrentIndex]);

                    icurrentIndex++;

                    //结尾
                    strline += ";";

                    baseTargetFile.WriteLine(strline);
                }
            }
            catch (Exception Err)
            {
                ClsFormInfo.LogError(Err);
                return false;
            }
            finally
            {
                baseTargetFile.Flush();
                baseTargetFile.Close();
            }

            return true;
        }
    }
}
