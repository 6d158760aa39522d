/*
 * Stores program parameters as name=value lines in one UTF-8 file; readValues loads the whole file
 * into a dictionary and writeValues writes it all back. Every public method re-reads the file, so
 * each call sees its latest contents. Every save is a read-modify-write that keeps keys it does
 * not touch, including ones written by savevalue. FreshGlobalValues copies the globalKeys entries
 * into the same-named ClsGlobal fields through reflection, while Freshvalues and Savevalues move
 * this class's directories and export flags. Because ssFileSaveDir and ssFileSendDir share their
 * names with ClsGlobal fields, a value saved here reaches ClsGlobal on the next FreshGlobalValues.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Boundary.EAI;
using DBAccess.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// 程序参数：保存在程序目录（ClsGlobal.xmlConfigPath）下的 Parameter.ini，
    /// 每行一项 "名称=值"（UTF-8）。第一次读取时按 ClsGlobal 的初始值建立该文件。
    /// 名称就是 ClsGlobal 的字段名，另加本类的 isBarcodenum、isSelfIDBarnum，
    /// 以及 savevalue 存入的其他名称。
    /// </summary>
    public static class ClsParameterControl
    {
        /// <summary>
        /// 参数文件名
        /// </summary>
        private const string PARAMETERFILE = "Parameter.ini";

        /// <summary>
        /// 读入 ClsGlobal 的参数（ClsGlobal 同名字段）。
        /// 客户、系统编号来自程序资源，语言由语言菜单设定，都不在此列。
        /// </summary>
        private static readonly string[] globalKeys =
        {
            nameof(ClsGlobal.dtFormat),
            nameof(ClsGlobal.dtShortFormat),
            nameof(ClsGlobal.defaultSkinName),
            nameof(ClsGlobal.isDevelop),
            nameof(ClsGlobal.isOldver),
            nameof(ClsGlobal.isAutoRunOnStart),
            nameof(ClsGlobal.defaultComPort),
            nameof(ClsGlobal.defaultBaudRate),
            nameof(ClsGlobal.defaultSocketIP),
            nameof(ClsGlobal.defaultSocketPort),
            nameof(ClsGlobal.defaultUsedSoftware),
            nameof(ClsGlobal.isInsertSoftwareDB),
            nameof(ClsGlobal.isInsertDB),
            nameof(ClsGlobal.isLocalBackup),
            nameof(ClsGlobal.isLocalQuery),
            nameof(ClsGlobal.isBarcodeRepeat),
            nameof(ClsGlobal.isAccordingtoBills),
            nameof(ClsGlobal.defaultSelectDataSetting),
            nameof(ClsGlobal.defaultShowDBSetting),
            nameof(ClsGlobal.defaultStatisticalType),
            nameof(ClsGlobal.ssFileSaveDir),
            nameof(ClsGlobal.ssFileSendDir),
            nameof(ClsGlobal.defaultFZTitle),
            nameof(ClsGlobal.defaultFZBarcodeFirstLen),
            nameof(ClsGlobal.defaultFZBarcodeSecondLen),
            nameof(ClsGlobal.defaultFZBarcodeThirdLen),
            nameof(ClsGlobal.defaultNumber),
            nameof(ClsGlobal.defaultBarcodeLeftCutNum),
            nameof(ClsGlobal.defaultBarcodeLeftUseNum),
            nameof(ClsGlobal.defaultBarcodeRightCutNum),
            nameof(ClsGlobal.defaultBarcodeRightUseNum),
            nameof(ClsGlobal.defaultUnionBarcodeRightCutNum),
            nameof(ClsGlobal.isOutputCursorKey),
            nameof(ClsGlobal.defaultOutputCursorKeyType),
            nameof(ClsGlobal.defaultBarcodeBetweenSeparate),
            nameof(ClsGlobal.defaultBarcodeBetweenSeparateNum),
            nameof(ClsGlobal.defaultBarcodeSeparate),
            nameof(ClsGlobal.defaultBarcodeSeparateNum)
        };

        /// <summary>
        /// 文件保存目录（Savevalues 写入，FreshGlobalValues 后成为 ClsGlobal.ssFileSaveDir）
        /// </summary>
        public static string ssFileSaveDir = ClsGlobal.ssFileSaveDir;

        /// <summary>
        /// 文件发送目录（Savevalues 写入，FreshGlobalValues 后成为 ClsGlobal.ssFileSendDir）
        /// </summary>
        public static string ssFileSendDir = ClsGlobal.ssFileSendDir;

        /// <summary>
        /// 导出时写条码（ClsCYFileOPControl）
        /// </summary>
        public static bool isBarcodenum = false;

        /// <summary>
        /// 导出时写单号、商品编码和条码（ClsCYFileOPControl）
        /// </summary>
        public static bool isSelfIDBarnum = false;

        /// <summary>
        /// 参数文件的完整路径
        /// </summary>
        private static string getFileName()
        {
            return Path.Combine(ClsGlobal.xmlConfigPath, PARAMETERFILE);
        }

        /// <summary>
        /// 读出参数文件的全部 名称=值；文件不存在时先用 ClsGlobal 的初始值建立
        /// </summary>
        private static Dictionary<string, string> readValues()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            string fileName = getFileName();
            // A missing file is created from the current ClsGlobal field values, so the first read
            // returns those values and later reads find the file.
            if (!File.Exists(fileName))
            {
                foreach (string key in globalKeys)
                {
                    // Each key must name a public static field of ClsGlobal; values are written
                    // with the invariant culture, which is also the culture FreshGlobalValues
                    // parses them with.
                    values[key] = Convert.ToString(typeof(ClsGlobal).GetField(key).GetValue(null), CultureInfo.InvariantCulture);
                }

                // bool.ToString gives "True" or "False", which bool.Parse in Freshvalues accepts.
                values[nameof(isBarcodenum)] = isBarcodenum.ToString();
                values[nameof(isSelfIDBarnum)] = isSelfIDBarnum.ToString();
                writeValues(values);
                return values;
            }

            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                int pos = line.IndexOf('=');
                // Lines without '=' or starting with '=' are skipped; a repeated name keeps its
                // last value.
                if (pos > 0)
                {
                    // Only the name is trimmed: the value keeps any spaces after '=' and is stored
                    // exactly as written in the file.
                    values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1);
                }
            }

            return values;
        }

        /// <summary>
        /// 把 名称=值 全部写回参数文件
        /// </summary>
        private static void writeValues(Dictionary<string, string> values)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> item in values)
            {
                lines.Add(item.Key + "=" + item.Value);
            }

            // WriteAllLines replaces the whole file, so any entry missing from values is lost.
            File.WriteAllLines(getFileName(), lines.ToArray(), Encoding.UTF8);
        }

        /// <summary>
        /// 从参数文件刷新本类的参数（目录和导出选项）
        /// </summary>
        public static void Freshvalues()
        {
            Dictionary<string, string> values = readValues();
            string value;
            if (values.TryGetValue(nameof(ssFileSaveDir), out value))
            {
                ssFileSaveDir = value;
            }

            if (values.TryGetValue(nameof(ssFileSendDir), out value))
            {
                ssFileSendDir = value;
            }

            if (values.TryGetValue(nameof(isBarcodenum), out value))
            {
                // bool.Parse ignores case but throws FormatException on anything other than true
                // or false, and nothing in this method catches it.
                isBarcodenum = bool.Parse(value);
            }

            if (values.TryGetValue(nameof(isSelfIDBarnum), out value))
            {
                isSelfIDBarnum = bool.Parse(value);
            }
        }

        /// <summary>
        /// 从参数文件刷新 ClsGlobal 的运行参数。某项的值读不懂时记日志并保留原值。
        /// </summary>
        public static void FreshGlobalValues()
        {
            Dictionary<string, string> values = readValues();
            foreach (string key in globalKeys)
            {
                string value;
                if (!values.TryGetValue(key, out value))
                {
                    continue;
                }

                // ChangeType converts the text to the field's own type with the invariant culture;
                // for a numeric field "9600" becomes 9600, while "abc" throws and is handled
                // below.
                FieldInfo field = typeof(ClsGlobal).GetField(key);
                try
                {
                    field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                }
                catch (Exception ex)
                {
                    // A bad value leaves the field at its previous value; the name and text are
                    // logged and the loop moves on to the next key.
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(key + "=" + value);
                }
            }
        }

        /// <summary>
        /// 把本类的参数（目录和导出选项）存入参数文件
        /// </summary>
        public static void Savevalues()
        {
            // Reading first keeps every other entry in the file; the four fields then overwrite
            // their entries, or add them if absent.
            Dictionary<string, string> values = readValues();
            values[nameof(ssFileSaveDir)] = ssFileSaveDir;
            values[nameof(ssFileSendDir)] = ssFileSendDir;
            values[nameof(isBarcodenum)] = isBarcodenum.ToString();
            values[nameof(isSelfIDBarnum)] = isSelfIDBarnum.ToString();
            writeValues(values);
        }

        /// <summary>
        /// 存入一项参数
        /// </summary>
        /// <param name="key">名称</param>
        /// <param name="value">值</param>
        public static void savevalue(string key, string value)
        {
            // A key equal to a globalKeys name changes that ClsGlobal value on the next
            // FreshGlobalValues; any other key is only kept in the file.
            Dictionary<string, string> values = readValues();
            values[key] = value;
            writeValues(values);
        }
    }
}
