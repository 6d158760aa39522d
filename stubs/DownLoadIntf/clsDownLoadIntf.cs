// Stand-in for the handheld (USB) transfer library clsDownLoadIntf, written for this build.
// The real library talks to the data collector over USB; it is not available, so here a folder
// plays the handheld's memory:
//   folder: the environment variable BRATENO_HANDHELD, or else the folder "Handheld" beside the
//   program (Application.StartupPath). The handheld counts as connected while the folder exists.
//   Downloads: Transferfile copies the file the program built (GOODS.DLF, GOODS.IDX, ...) into
//   the folder under its own name. Every command (DownloadCMD and the like, DownloadDATA*,
//   TransmitToDevice with the bytes sent in hex, uploads) is noted as a line in HANDHELD.LOG there.
//   Uploads: UploadCMD/ItemUploadCMD load the records the handheld holds from UPLOAD.TXT in the
//   folder; listener/listener2/ListenerPOS hand them out one per call, then return 0.
//   DownloadDATA(len, cmd) loads the handheld's reply from REPLY<cmd as 2 hex digits>.TXT
//   (e.g. REPLY10.TXT for 0x10), handed out by ListenerUSBCMD the same way.
//   Record files hold one record per line, each byte as two hex digits separated by spaces. The
//   main window's receivedata takes a USB record as 01, length, 03 (or 93), channel,
//   then the scan fields as in the serial scan frame from its type byte on: type, barcode length,
//   selfID/lot/bill/machine lengths, flags, serial (2 bytes), BCD time YY MM DD hh mm ss,
//   price*100 and quantity*100 (4 bytes each, high byte first), then the texts; no checksum.
//   Example, stocktake (type 2) of barcode 6901234567892, quantity 2, serial 1, 2024-05-17 09:30:00:
//   01 27 03 01 02 0D 00 00 00 00 00 00 01 24 05 17 09 30 00 00 00 00 00 00 00 00 C8 36 39 30 31 32 33 34 35 36 37 38 39 32
//   frm787Main and frmASSETMain read other layouts (README.md, "Handheld").
// Return codes as the callers test them: 0 success, -2 no data (file missing or empty),
// -1 handheld not connected or error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Boundary.EAI;

namespace Control.STK
{
    /// <summary>
    /// 手持终端传输（替代品：用一个文件夹模拟手持终端，见文件开头说明）
    /// </summary>
    public static class clsDownLoadIntf
    {
        /// <summary>
        /// 等待取走的记录（上传数据或命令回复）
        /// </summary>
        private static readonly Queue<byte[]> records = new Queue<byte[]>();

        /// <summary>
        /// 模拟手持终端的文件夹
        /// </summary>
        private static string getFolder()
        {
            string folder = Environment.GetEnvironmentVariable("BRATENO_HANDHELD");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Application.StartupPath, "Handheld");
            }

            return folder;
        }

        /// <summary>
        /// 在 HANDHELD.LOG 记一行命令
        /// </summary>
        private static void writeLog(string text)
        {
            File.AppendAllText(Path.Combine(getFolder(), "HANDHELD.LOG"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
        }

        /// <summary>
        /// 程序拼接路径用 "\\"，文件名取最后一个 "\\" 或 "/" 之后的部分
        /// </summary>
        private static string getShortName(string file)
        {
            return file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// 下载命令：记下命令和文件。未连接 -1，文件不存在或为空 -2，否则 0。
        /// </summary>
        private static int command(string name, string file)
        {
            if (!Directory.Exists(getFolder()))
            {
                return -1;
            }

            if (!File.Exists(file) || new FileInfo(file).Length == 0)
            {
                return -2;
            }

            try
            {
                writeLog(name + " " + getShortName(file) + " " + new FileInfo(file).Length + " bytes");
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 读入记录文件（每行一条，十六进制字节以空格分隔）到待取队列；文件不存在时队列为空
        /// </summary>
        private static int loadRecords(string name, string recordFile)
        {
            if (!Directory.Exists(getFolder()))
            {
                return -1;
            }

            records.Clear();
            string file = Path.Combine(getFolder(), recordFile);
            try
            {
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] hex = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (hex.Length == 0)
                        {
                            continue;
                        }

                        byte[] record = new byte[hex.Length];
                        for (int i = 0; i < hex.Length; i++)
                        {
                            record[i] = Convert.ToByte(hex[i], 16);
                        }

                        records.Enqueue(record);
                    }
                }

                writeLog(name + " " + records.Count + " records");
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 取一条记录放入 buffer，返回长度；没有记录时返回 0
        /// </summary>
        private static int nextRecord(byte[] buffer)
        {
            if (records.Count == 0)
            {
                return 0;
            }

            byte[] record = records.Dequeue();
            int length = Math.Min(record.Length, buffer.Length);
            Array.Copy(record, buffer, length);
            return length;
        }

        /// <summary>
        /// 连接手持终端：文件夹存在为 0，否则 -1
        /// </summary>
        public static int AttemptConnection()
        {
            return Directory.Exists(getFolder()) ? 0 : -1;
        }

        /// <summary>
        /// 把文件复制到手持终端：成功 0，否则 -1
        /// </summary>
        /// <param name="file">文件名</param>
        public static int Transferfile(string file)
        {
            if (!Directory.Exists(getFolder()))
            {
                return -1;
            }

            try
            {
                File.Copy(file, Path.Combine(getFolder(), getShortName(file)), true);
                writeLog("Transferfile " + getShortName(file));
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 带命令码的下载命令（9800/9900 等）
        /// </summary>
        /// <param name="file">要下载的文件</param>
        /// <param name="cmd">命令码</param>
        public static int DownloadCMD(string file, byte cmd)
        {
            return command("DownloadCMD 0x" + cmd.ToString("X2"), file);
        }

        /// <summary>
        /// 商品资料下载命令
        /// </summary>
        public static int ItemDownloadCMD(string file)
        {
            return command("ItemDownloadCMD", file);
        }

        /// <summary>
        /// 商品索引下载命令
        /// </summary>
        public static int IndexDownloadCMD(string file)
        {
            return command("IndexDownloadCMD", file);
        }

        /// <summary>
        /// 批号资料下载命令
        /// </summary>
        public static int LotDownloadCMD(string file)
        {
            return command("LotDownloadCMD", file);
        }

        /// <summary>
        /// 单据资料下载命令
        /// </summary>
        public static int BillDataDownloadCMD(string file)
        {
            return command("BillDataDownloadCMD", file);
        }

        /// <summary>
        /// 程序（固件）下载命令
        /// </summary>
        public static int FIREDownloadCMD(string file)
        {
            return command("FIREDownloadCMD", file);
        }

        /// <summary>
        /// 带命令码的上传命令：读入手持终端的记录（UPLOAD.TXT）
        /// </summary>
        /// <param name="cmd">命令码</param>
        public static int UploadCMD(byte cmd)
        {
            return loadRecords("UploadCMD 0x" + cmd.ToString("X2"), "UPLOAD.TXT");
        }

        /// <summary>
        /// 上传命令：读入手持终端的记录（UPLOAD.TXT）
        /// </summary>
        public static int ItemUploadCMD()
        {
            return loadRecords("ItemUploadCMD", "UPLOAD.TXT");
        }

        /// <summary>
        /// 取一条上传记录（旧版格式），没有时为 0
        /// </summary>
        public static int listener(byte[] buffer)
        {
            return nextRecord(buffer);
        }

        /// <summary>
        /// 取一条上传记录，没有时为 0
        /// </summary>
        public static int listener2(byte[] buffer)
        {
            return nextRecord(buffer);
        }

        /// <summary>
        /// 取一条上传记录，没有时为 0（第二个参数是调用方的记录头长度，这里不用）
        /// </summary>
        public static int ListenerPOS(byte[] buffer, int headLength)
        {
            return nextRecord(buffer);
        }

        /// <summary>
        /// 取一条命令回复，没有时为 0
        /// </summary>
        public static int ListenerUSBCMD(byte[] buffer)
        {
            return nextRecord(buffer);
        }

        /// <summary>
        /// 发送数据命令：记下命令，并读入手持终端对该命令的回复（REPLYxx.TXT）
        /// </summary>
        /// <param name="length">数据长度（-1 表示没有数据）</param>
        /// <param name="cmd">命令码</param>
        public static void DownloadDATA(int length, byte cmd)
        {
            loadRecords("DownloadDATA 0x" + cmd.ToString("X2") + " " + length, "REPLY" + cmd.ToString("X2") + ".TXT");
        }

        /// <summary>
        /// 单号下载命令：记下要发送的长度
        /// </summary>
        public static void DownloadDATABILL(int length)
        {
            if (Directory.Exists(getFolder()))
            {
                writeLog("DownloadDATABILL " + length);
            }
        }

        /// <summary>
        /// 组织（机构）下载命令：记下要发送的长度
        /// </summary>
        public static void DownloadDATAMACHINE(int length)
        {
            if (Directory.Exists(getFolder()))
            {
                writeLog("DownloadDATAMACHINE " + length);
            }
        }

        /// <summary>
        /// 发送数据：把前 length 个字节以十六进制记入日志
        /// </summary>
        public static void TransmitToDevice(byte[] data, int length)
        {
            if (Directory.Exists(getFolder()))
            {
                writeLog("TransmitToDevice " + BitConverter.ToString(data, 0, length).Replace('-', ' '));
            }
        }
    }
}
