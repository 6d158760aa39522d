/*
 * Imports goods from a delimited text file into the local database, one row per line. The goods
 * import format rows map the columns, and the method counts the rows that insert successfully.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Boundary.EAI;

namespace Control.STK
{
    /// <summary>
    /// 文本资料导入
    /// </summary>
    public static class clsRealTimeIntf
    {
        /// <summary>
        /// 把文本文件的商品资料导入本地库 Goods 表（不先清空）。
        /// 各列按商品导入格式（GOODSIN 的导入列和顺序）对应，分隔符用参数 separator 的第一个字符。
        /// 文件按 ANSI（Encoding.Default）读，读到空行或文件末尾为止。
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="titleLines">开头跳过的标题行数（0 表示没有标题行）</param>
        /// <param name="separator">分隔符</param>
        /// <returns>导入的行数；文件打不开或没有导入格式时为 -1</returns>
        public static int ImportText2(string filename, int titleLines, string separator)
        {
            StreamReader reader;
            try
            {
                reader = new StreamReader(filename, Encoding.Default);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;
            }

            ClsDataControl dataControl = new ClsDataControl();
            // Only columns with bimportFlag 'Y' take part, ordered by nimportIndex then nseqno,
            // which fixes which value of a line goes to which column.
            DataRow[] rows = new ClsFileFormatControl().getFileFormat(ClsFileFormatControl.FILEGOODS).Select("bimportFlag='Y'", "nimportIndex,nseqno");
            if (rows.Length == 0)
            {
                reader.Close();
                return -1;
            }

            int count = 0;
            int lineNo = 0;
            // Passed by ref, so GetDataFormatDatas can hand back a different array for each line.
            string[] values = new string[1];
            try
            {
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (lineNo % 100 == 0)
                    {
                        // Processing UI messages every 100 lines keeps the window responsive
                        // during a long import.
                        Application.DoEvents();
                    }

                    if (lineNo >= titleLines)
                    {
                        int length = dataControl.GetDataFormatDatas(rows, separator[0], line, ref values);
                        // A line counts only when parsing yields at least one value and
                        // insertGoodsInfo2 returns 0.
                        if (length > 0 && dataControl.insertGoodsInfo2(rows, values, length) == 0)
                        {
                            count++;
                        }
                    }

                    lineNo++;
                    line = reader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from an empty separator at separator[0], ends the
                // import; rows inserted before it stay, and their count is returned.
                ClsFormInfo.LogError(ex);
            }
            finally
            {
                reader.Close();
            }

            return count;
        }
    }
}
