/*
 * Reads and writes dBase III files made of a header, 32-byte field descriptors, fixed-length
 * records and an end marker. All operations share the public dbf array: callers fill it before
 * creatdbf, and opendbf replaces it with the file's own field list. read_fileds and add_record
 * then move one record at a time between the array and the FileStream kept open until close.
 * headLength and recordLength are set only by opendbf, so reading or appending needs an opened
 * file.
 */
using System;
using System.IO;
using System.Text;

namespace Control.STK
{
    /// <summary>
    /// dBase III (.dbf) 文件读写。
    /// 写：先填 dbf[0..n-1] 的 name/type/width，creatdbf 建文件，opendbf 打开，
    /// 每条记录 clear_dbfvalues、填 dbf[i].value、add_record，最后 close。
    /// 读：opendbf 后 dbf 按文件的字段重建（dbf.Length 即字段数），
    /// dbstr.reCord 为记录数，read_fileds(i) 把第 i 条记录读入 dbf[].value。
    /// 字段内容按 GB2312（代码页 936）编码，与程序其他文件的 ANSI（中文 Windows 为 936）一致。
    /// </summary>
    public class clsDBFParser
    {
        /// <summary>
        /// 字段：名称、类型（'C' 'N' 'D' 'L' 等）、宽度、当前记录的值
        /// </summary>
        public struct dbfField
        {
            public string name;
            public byte type;
            public byte width;
            public string value;
        }

        /// <summary>
        /// 文件头信息
        /// </summary>
        public struct dbfHead
        {
            /// <summary>
            /// 记录数
            /// </summary>
            public int reCord;
        }

        /// <summary>
        /// 字段表。新建时可填 255 个字段；opendbf 后按文件的字段数重建。
        /// </summary>
        public dbfField[] dbf = new dbfField[255];

        /// <summary>
        /// 文件头（记录数）
        /// </summary>
        public dbfHead dbstr;

        private static readonly Encoding encoding = Encoding.GetEncoding(936);

        private FileStream fs;

        /// <summary>
        /// 文件头长度（第一条记录的位置）
        /// </summary>
        private int headLength;

        /// <summary>
        /// 每条记录的长度（含删除标志）
        /// </summary>
        private int recordLength;

        /// <summary>
        /// 新建一个没有记录的 dbf 文件（已存在则覆盖）
        /// </summary>
        /// <param name="file">文件名</param>
        /// <param name="fieldCount">字段数</param>
        /// <param name="fields">字段定义（取前 fieldCount 个的 name/type/width）</param>
        public void creatdbf(string file, int fieldCount, ref dbfField[] fields)
        {
            // Record length starts at 1 for the deletion flag byte; fields of width 10 and 8 give
            // 19.
            int length = 1;
            for (int i = 0; i < fieldCount; i++)
            {
                length += fields[i].width;
            }

            // The array holds 32 header bytes, 32 per field, the 0x0D terminator and a final 0x1A;
            // two fields give 98 bytes, but the stored header length is 97, so add_record writes
            // the first record over that 0x1A.
            byte[] head = new byte[32 + 32 * fieldCount + 2];
            DateTime now = DateTime.Now;
            head[0] = 0x03;
            head[1] = (byte)(now.Year - 1900);
            head[2] = (byte)now.Month;
            head[3] = (byte)now.Day;
            // 记录数 0（4-7），文件头长度（8-9），记录长度（10-11），低位在前
            BitConverter.GetBytes((ushort)(32 + 32 * fieldCount + 1)).CopyTo(head, 8);
            // BitConverter uses the machine byte order, which on x86 and x64 is the low-byte-first
            // order the format needs.
            BitConverter.GetBytes((ushort)length).CopyTo(head, 10);
            // 语言驱动：GBK（代码页 936）
            head[29] = 0x4D;

            for (int i = 0; i < fieldCount; i++)
            {
                int pos = 32 + 32 * i;
                byte[] name = encoding.GetBytes(fields[i].name);
                // Names longer than 10 bytes are cut, leaving descriptor byte 10 zero as the
                // terminator opendbf searches for.
                Array.Copy(name, 0, head, pos, Math.Min(10, name.Length));
                head[pos + 11] = fields[i].type;
                head[pos + 16] = fields[i].width;
            }

            head[head.Length - 2] = 0x0D;
            head[head.Length - 1] = 0x1A;
            File.WriteAllBytes(file, head);
        }

        /// <summary>
        /// 打开 dbf 文件，读出记录数和字段表
        /// </summary>
        /// <param name="file">文件名</param>
        public void opendbf(string file)
        {
            fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            byte[] head = new byte[32];
            fs.Read(head, 0, 32);
            dbstr.reCord = BitConverter.ToInt32(head, 4);
            headLength = BitConverter.ToUInt16(head, 8);
            recordLength = BitConverter.ToUInt16(head, 10);

            // 字段描述每个 32 字节，以 0x0D 结束
            byte[] descriptors = new byte[headLength - 32];
            // The descriptor area is headLength - 32 bytes including the 0x0D; with headLength 97
            // that is 65 bytes, and the loop stops at offset 64, giving two fields.
            fs.Read(descriptors, 0, descriptors.Length);
            int count = 0;
            while (count * 32 < descriptors.Length && descriptors[count * 32] != 0x0D)
            {
                count++;
            }

            dbf = new dbfField[count];
            for (int i = 0; i < count; i++)
            {
                int pos = i * 32;
                // IndexOf returns -1 when the 11-byte name area has no zero byte, which makes
                // nameLength negative and selects all 11 bytes.
                int nameLength = Array.IndexOf(descriptors, (byte)0, pos, 11) - pos;
                if (nameLength < 0)
                {
                    nameLength = 11;
                }

                dbf[i].name = encoding.GetString(descriptors, pos, nameLength);
                dbf[i].type = descriptors[pos + 11];
                dbf[i].width = descriptors[pos + 16];
                dbf[i].value = string.Empty;
            }
        }

        /// <summary>
        /// 把第 index 条记录（从 0 起）读入 dbf[].value，去掉前后空格
        /// </summary>
        /// <param name="index">记录序号</param>
        public void read_fileds(int index)
        {
            byte[] record = new byte[recordLength];
            // Record index starts at byte headLength + index * recordLength, with index counted
            // from 0.
            fs.Seek(headLength + (long)index * recordLength, SeekOrigin.Begin);
            fs.Read(record, 0, recordLength);

            // 第 0 字节是删除标志
            int pos = 1;
            for (int i = 0; i < dbf.Length; i++)
            {
                // Each field is decoded from its fixed width in turn and stripped of padding
                // spaces and zero bytes.
                dbf[i].value = encoding.GetString(record, pos, dbf[i].width).Trim(' ', '\0');
                pos += dbf[i].width;
            }
        }

        /// <summary>
        /// 把 dbf[].value 作为一条新记录加到文件末尾。
        /// 数字字段（N、F）右对齐，其他左对齐，超长的截断。
        /// </summary>
        public void add_record()
        {
            // The extra byte holds the 0x1A end marker; filling with spaces also leaves byte 0 as
            // a space, marking the record as not deleted.
            byte[] record = new byte[recordLength + 1];
            for (int i = 0; i < record.Length; i++)
            {
                record[i] = (byte)' ';
            }

            int pos = 1;
            for (int i = 0; i < dbf.Length; i++)
            {
                string value = dbf[i].value ?? string.Empty;
                byte[] data = encoding.GetBytes(value);
                // 按字符截断，不把双字节汉字截成半个
                while (data.Length > dbf[i].width)
                {
                    // Dropping one character at a time: two double-byte characters (4 bytes) in a
                    // width-3 field lose the last one and take 2 bytes.
                    value = value.Substring(0, value.Length - 1);
                    data = encoding.GetBytes(value);
                }

                if (dbf[i].type == (byte)'N' || dbf[i].type == (byte)'F')
                {
                    // Numbers are right-aligned: "12.5" in a width-8 field is written after 4
                    // spaces.
                    data.CopyTo(record, pos + dbf[i].width - data.Length);
                }
                else
                {
                    data.CopyTo(record, pos);
                }

                pos += dbf[i].width;
            }

            // 新记录之后是文件结束标志 0x1A
            record[recordLength] = 0x1A;
            // The new record goes right after the last counted one, overwriting the previous 0x1A
            // end marker.
            fs.Seek(headLength + (long)dbstr.reCord * recordLength, SeekOrigin.Begin);
            fs.Write(record, 0, record.Length);

            dbstr.reCord++;
            // The record count at bytes 4-7 is rewritten after each append.
            fs.Seek(4, SeekOrigin.Begin);
            fs.Write(BitConverter.GetBytes(dbstr.reCord), 0, 4);
        }

        /// <summary>
        /// 清空 dbf[].value
        /// </summary>
        public void clear_dbfvalues()
        {
            for (int i = 0; i < dbf.Length; i++)
            {
                dbf[i].value = string.Empty;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="file">文件名</param>
        public void del_file(string file)
        {
            File.Delete(file);
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        public void close()
        {
            if (fs != null)
            {
                fs.Close();
                fs = null;
            }
        }
    }
}
