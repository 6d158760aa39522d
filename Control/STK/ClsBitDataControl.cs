using System.Text;

namespace Control.STK
{
    /// <summary>
    /// 字节和定长字段处理。定长字段的长度按 Encoding.Default 的字节计算（与下载文件、导出文件的编码一致），
    /// 所以一个汉字在 GBK 下占两个字节。
    /// </summary>
    public static class ClsBitDataControl
    {
        /// <summary>
        /// 把前 count 个字节显示成十六进制文本，例如 "FD FA 01 01"（调试输出用）
        /// </summary>
        public static string GetAsciiString(byte[] data, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                if (i > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(data[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 左对齐：右边补空格到 len 个字节；超长时截到 len 个字节以内（不拆开汉字，再补空格）
        /// </summary>
        public static string FillString(string str, int len)
        {
            string text = CutString(str, len);
            return text + new string(' ', len - Encoding.Default.GetByteCount(text));
        }

        /// <summary>
        /// 右对齐：左边补空格到 len 个字节；超长时同 FillString 截断
        /// </summary>
        public static string FillStringLeft(string str, int len)
        {
            string text = CutString(str, len);
            return new string(' ', len - Encoding.Default.GetByteCount(text)) + text;
        }

        /// <summary>
        /// 按字节取子串：从第 start 个字节起取 len 个字节；剩余不足 len 时取到末尾，start 超出时返回空串
        /// </summary>
        public static string getSubString(string str, int start, int len)
        {
            byte[] bytes = Encoding.Default.GetBytes(str);
            if (start >= bytes.Length)
            {
                return string.Empty;
            }
            if (start + len > bytes.Length)
            {
                len = bytes.Length - start;
            }
            return Encoding.Default.GetString(bytes, start, len);
        }

        /// <summary>
        /// 取开头不超过 len 个字节的整字符
        /// </summary>
        private static string CutString(string str, int len)
        {
            int count = 0;
            int i = 0;
            while (i < str.Length)
            {
                int n = Encoding.Default.GetByteCount(str.Substring(i, 1));
                if (count + n > len)
                {
                    break;
                }
                count += n;
                i++;
            }
            return str.Substring(0, i);
        }
    }
}
