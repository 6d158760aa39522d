/*
 * Writes a table of rows to a text file, one line per row with nine tab-separated fixed-width
 * columns. Text columns are padded and wrapped in doubled single quotes, while numeric columns are
 * formatted to two decimals. The file is always flushed and closed, and any error is logged and
 * reported as false.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DBAccess.BRATANIA;

namespace Control.STK
{
    public class ClsHDFileOPControl:ClsFileOPControl
    {
        #region 射频导出配置文件
        public override bool ExportText(string filename, System.Data.DataTable dtData)
        {
            //导出文本文件
            Encoding pageEncoding = Encoding.Default;
            // The writer is created before the try, so an error opening the file propagates
            // instead of returning false.
            StreamWriter sw = new StreamWriter(filename, false, pageEncoding);
            try
            {
                // One width per output column, in the order they are written; text columns pass
                // width minus 4 to FillString to leave room for the four quote characters.
                int[] m_nAllLen = new int[] { 14,4,14, 14, 17,23,9, 13, 13 }; //总的长度
                string strValue = string.Empty;

                int nIdx = 0;
                int nRecid = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    string strLine = string.Empty;
                    nIdx = 0;
                    nRecid++;

                    //单据 编码
                    strValue = row["remark1"].ToString();
                    strValue = ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx] - 4);
                    strValue = "''" + strValue+ "''"; // 添加单引号
                    strLine += strValue;
                    nIdx++;

                    //编号
                    strLine += '\t';
                    // Takes the last four characters of the padded record number: 7 becomes "
                    // 7", while 12345 becomes "2345".
                    strValue = "    " + nRecid.ToString();
                    strValue = strValue.Substring(strValue.Length - m_nAllLen[nIdx]);
                    strLine += strValue + " ";
                    nIdx++;

                    //库位
                    strLine += '\t';
                    strValue = row["remark2"].ToString();
                    strValue = ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx] - 4);
                    strValue = "''" + strValue + "''"; // 添加单引号
                    strLine += strValue;
                    nIdx++;

                    //单据
                    strLine += '\t';
                    strValue = row["bill"].ToString();
                    strValue = ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx] - 4);
                    strValue = "''" + strValue + "''"; // 添加单引号
                    strLine += strValue;
                    nIdx++;

                    //业务员
                    strLine += '\t';
                    strValue = row["selfid"].ToString();
                    strValue = ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx] - 4);
                    strValue = "''" + strValue + "''"; // 添加单引号
                    strLine += strValue;
                    nIdx++;

                    //时间
                    strLine += '\t';
                    // Dashes in the time become dots before padding.
                    strValue = row["optime"].ToString().Replace("-",".");
                    strValue = ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx] - 4);
                    strValue = "''" + strValue + "''"; // 添加单引号
                    strLine += strValue;
                    nIdx++;

                    //实配量
                    strLine += '\t';
                    strValue = row["Amount"].ToString();
                    double nAmount = 0;
                    try
                    {
                        // A value that fails to parse is written as 0.00 instead of stopping the
                        // export.
                        nAmount = double.Parse(strValue);
                    }
                    catch
                    {
                        nAmount = 0;
                    }
                    strValue = nAmount.ToString("f2");
                    strLine += ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx]);
                    nIdx++;

                    //单价
                    strLine += '\t';
                    strValue = row["price"].ToString();
                    double nPrice = 0;
                    try
                    {
                        nPrice = double.Parse(strValue);
                    }
                    catch
                    {
                        nPrice = 0;
                    }
                    strValue = nPrice.ToString("f2");
                    strLine += ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx]);
                    nIdx++;

                    strLine += '\t';
                    // The last column is amount times price, using the parsed or zeroed values.
                    double nValue = nAmount * nPrice;
                    strValue = nValue.ToString("f2");
                    strLine += ClsBitDataControl.FillString(strValue, m_nAllLen[nIdx]);
                    nIdx++;

                    // Every line ends with a trailing tab after the ninth column.
                    strLine += '\t';

                    sw.WriteLine(strLine);
                }
            }
            catch (Exception e)
            {
                Boundary.EAI.ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }
            return true;
        }
        #endregion
    }
}
