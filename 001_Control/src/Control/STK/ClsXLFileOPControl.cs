/*
 * Writes the rows of a table as tab-separated text lines, starting a new file each time the
 * Channel value changes, and names each file after the given path with the channel put before the
 * extension. Each line holds six fields, and each field goes through ClsBitDataControl.FillString
 * with its own width. The open writer is closed when the channel changes and again in finally.
 */
namespace Control.STK
{
    using Boundary.EAI;
    using DBAccess.BRATANIA;
    using System;
    using System.Data;
    using System.IO;

    public class ClsXLFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// Returns true when every row is written, including for an empty table, which creates no
        /// file. Any exception is logged and gives false, and files finished before it stay on
        /// disk.
        /// </summary>
        public bool ExportText(string filename, DataTable dtData, string departno, string operatorno)
        {
            StreamWriter writer = null;
            string str = string.Empty;
            string str2 = string.Empty;
            
            try
            {
                string str3;
                int num;
                double num2;
                int num3;
                // Widths of the six fields in line order: SelfID, Amount, department, Bill,
                // operator and row number; num3 steps through them.
                int[] numArray = new int[] { 10, 8, 8, 10, 8, 6 };                        
                string text = string.Empty;
                num3 = 0;
                num = 0;
                foreach (DataRow row in dtData.Rows)
                {
                    num++;
                    text = string.Empty;
                    num3 = 0;
                    str3 = row["SelfID"].ToString();
                    text = ClsBitDataControl.FillString(str3, numArray[num3]);
                    num3++;
                    text = text + '\t';
                    str3 = row["Amount"].ToString();
                    // An Amount that does not parse gives 0. The "f0" format then rounds away the
                    // decimals, so "12.6" becomes "13".
                    try
                    {
                        num2 = double.Parse(str3);
                    }
                    catch
                    {
                        num2 = 0;
                    }
                    str3 = num2.ToString("f0");
                    text = text + ClsBitDataControl.FillString(str3, numArray[num3]);
                    num3++;
                    text = text + '\t';
                    str3 = departno;
                    text = text + ClsBitDataControl.FillString(str3, numArray[num3]);
                    num3++;
                    text = text + '\t';
                    str3 = row["Bill"].ToString();
                    text = text + ClsBitDataControl.FillString(str3, numArray[num3]);
                    num3++;
                    text = text + '\t';
                    str3 = operatorno;
                    text = text + ClsBitDataControl.FillString(str3, numArray[num3]);
                    num3++;
                    text = text + '\t';
                    // num counts rows over the whole table and is not reset per channel, so the
                    // first row of a second channel file carries 4 if three rows went to the first
                    // file.
                    str3 = num.ToString();
                    text = text + ClsBitDataControl.FillString(str3, numArray[num3]);
                    num3++;
                    str2 = row["Channel"].ToString();
                    // str starts empty, so the first row always opens a file, whatever its Channel.
                    if (writer != null && str2.Equals(str))
                    {
                        writer.WriteLine(text);
                        continue;
                    }
                    if (writer != null)
                    {
                        writer.Flush();
                        writer.Close();
                    }
                    str = str2;
                    // The channel is inserted before the file's extension, e.g. "out.txt" with
                    // channel 3 becomes "out3.txt". Rows must be sorted by Channel, otherwise a
                    // returning channel overwrites its earlier file.
                    writer = new StreamWriter(Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + str + Path.GetExtension(filename)), false);
                    writer.WriteLine(text);
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                return false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
            }
            return true;
        }
    }
}
