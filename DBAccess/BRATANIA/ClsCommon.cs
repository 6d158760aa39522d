using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 公用函数：SQL 字面量和加密
    /// </summary>
    public static class ClsCommon
    {
        /// <summary>
        /// 字符串转为 SQL 字面量：去掉首尾空格，单引号加倍，前后加单引号
        /// </summary>
        /// <param name="value">字符串（null 按空串处理）</param>
        /// <returns>如 'it''s'</returns>
        public static string GetSqlString(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            return "'" + value.Trim().Replace("'", "''") + "'";
        }

        /// <summary>
        /// 数值转为 SQL 字面量（不加引号，小数点固定为 "."）；整数类型也使用此方法
        /// </summary>
        /// <param name="value">数值</param>
        /// <returns>如 12.5</returns>
        public static string GetSqlString(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 日期转为 SQL 字面量，格式为 ClsGlobal.dtFormat
        /// </summary>
        /// <param name="value">日期</param>
        /// <returns>如 '2024-01-31 08:00:00'</returns>
        public static string GetSqlString(DateTime value)
        {
            return "'" + value.ToString(ClsGlobal.dtFormat, CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// 16 位 MD5：32 位十六进制 MD5 的第 9 到 24 位（大写）
        /// </summary>
        /// <param name="value">原文（UTF-8）</param>
        /// <returns>16 个十六进制字符</returns>
        public static string EncryptMD5Hash16(string value)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                return BitConverter.ToString(hash, 4, 8).Replace("-", "");
            }
        }
    }
}
