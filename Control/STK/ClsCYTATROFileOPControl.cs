/*
 * Writes the rows of a DataTable to a comma-separated text file, one line per row after a fixed
 * header line. Both export methods follow the same steps: open a writer that overwrites the file,
 * write the header and the rows, log any exception through ClsFormInfo and return false, and flush
 * and close the writer in every case.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Control.TN;
using System.IO;
using Boundary.EAI;

namespace Control.STK
{
/// <summary>
/// 档案导出
/// </summary>
    public class ClsCYTATROFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// 导出到TXT
        /// </summary>
        public bool ExportText(string filename, DataTable dtData)
        {
            Encoding coding = Encoding.Default;
            // The writer is opened before the try block, so failing to open the file throws to the
            // caller instead of returning false; the false argument overwrites any existing file.
            StreamWriter writer = new StreamWriter(filename, false, coding);
            try
            {
                string strTemp = string.Empty;

                string strLine = "单号,条码,ID,导入时间";
                writer.WriteLine(strLine);
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    strLine = string.Empty;
                    int j = 0;

                    //单号
                    strTemp = dtData.Rows[i]["Bill"].ToString();
                    // Each field is the cell's ToString text, so a DBNull cell becomes an empty
                    // field; fields are joined with commas and never quoted.
                    strLine = strTemp; j++;

                    //SelfID
                    strTemp = dtData.Rows[i]["SelfID"].ToString();
                    strLine = strLine + "," + strTemp; j++;

                    //条码
                    strTemp = dtData.Rows[i]["Barcode"].ToString();
                    strLine = strLine + "," + strTemp; j++;

                    //导入时间
                    strTemp = dtData.Rows[i]["OPTime"].ToString();
                    strLine = strLine + "," + strTemp; j++;

                    writer.WriteLine(strLine);
                }
            }
            catch (Exception ex)
            {
                // Rows written before the exception stay in the file, because the finally block
                // still flushes and closes it.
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
        /// 导出到TXT
        /// </summary>
        public bool ExportText2(string filename, DataTable dtData)
        {
            Encoding coding = Encoding.Default; 
            StreamWriter writer = new StreamWriter(filename, false, coding);
            try
            {
                string strTemp = string.Empty;

                string strLine = "条码,数量";
                writer.WriteLine(strLine);
                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    strLine = string.Empty;
                    int j = 0;

                    // Each row holds only two columns here, the SelfID value followed by qty.
                    strTemp = dtData.Rows[i]["SelfID"].ToString();
                    strLine = strTemp; j++;


                    strTemp = dtData.Rows[i]["qty"].ToString();
                    strLine = strLine + "," + strTemp; j++;

                    writer.WriteLine(strLine);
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
    }
}
