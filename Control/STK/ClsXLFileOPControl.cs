/*
 * Writes grouped scan rows as tab-separated, padded lines, splitting them into one file per
 * Channel value. Rows are processed in table order. Whenever Channel differs from the previous
 * row's value, the current writer is closed and a file named with the new channel is opened.
 * Department and operator numbers are the same on every line, and the last field is a running row
 * number.
 */
using System;
using System.IO;
using System.Data;

namespace Control.STK
{
    public class ClsXLFileOPControl:ClsFileOPControl
    {
        /// <summary>
        ///导出出库和入库
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="dtData"></param>
        /// <param name="departno"></param>
        /// <param name="operatorno"></param>
        public bool ExportText(string filename, DataTable dtData, string departno, string operatorno)
        {
            StreamWriter sw = null;
            string channelch = string.Empty;
            string temp2 = string.Empty;
            try
            {
                // Field widths in output order: SelfID 10, amount 8, department 8, bill 10,
                // operator 8, row number 6. j steps through this array.
                int[] length = { 10, 8, 8, 10, 8, 6 };
                string data = string.Empty;
                string temp = string.Empty;
                int j = 0;
                int i = 0;

                foreach (DataRow dr in dtData.Rows)
                {
                    // The row number counts across the whole table and is not reset when the
                    // channel changes. For example, the first row of a second channel might be
                    // numbered 4.
                    i += 1;

                    temp = string.Empty;
                    j = 0;
                    data = dr["SelfID"].ToString();
                    temp = ClsBitDataControl.FillString(data, length[j]);
                    j++;
                    temp += '\t';
                    data = dr["Amount"].ToString();
                    double dd;
                    try
                    {
                        dd = double.Parse(data);
                    }
                    catch
                    {
                        dd = 0;
                    }
                    data = dd.ToString("f0");
                    temp += ClsBitDataControl.FillString(data, length[j]);
                    j++;
                    temp += '\t';
                    data = departno;
                    temp += ClsBitDataControl.FillString(data, length[j]);
                    j++;
                    temp += '\t';
                    data = dr["Bill"].ToString();
                    temp += ClsBitDataControl.FillString(data, length[j]);
                    j++;
                    temp += '\t';
                    data = operatorno;
                    temp += ClsBitDataControl.FillString(data, length[j]);
                    j++;
                    temp += '\t';
                    data = i.ToString();
                    temp += ClsBitDataControl.FillString(data, length[j]);
                    j++;

                    // Channel must be a column of dtData. The grouped GetQueryData result does not
                    // include it.
                    temp2 = dr["Channel"].ToString();

                    // A row is appended to the open file only when its channel matches the
                    // previous row's. On the first row sw is null, so a file is always opened,
                    // even when the channel is empty.
                    if (temp2.Equals(channelch) && sw != null)
                    {
                        sw.WriteLine(temp);
                    }
                    else
                    {
                        if (sw != null)
                        {
                            sw.Flush();
                            sw.Close();
                            sw = null;
                        }
                        channelch = temp2;
                        // The channel is inserted before the file's extension. For example, with
                        // channel 3, "out.txt" becomes "out3.txt". If a channel appears again
                        // after a different one, its file is reopened with append false and
                        // overwritten.
                        sw = new StreamWriter(Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + channelch + Path.GetExtension(filename)), false);

                        sw.WriteLine(temp);

                    }
                }
            }
            catch (Exception err)
            {
                // On error the exception is logged and false is returned. Files for channels
                // already finished stay written.
                Boundary.EAI.ClsFormInfo.LogError(err);
                return false;
            }
            finally
            {
                // The writer for the last channel is still open after the loop and is closed here.
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
            return true;
        }
    }
}
