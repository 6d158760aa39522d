/*
 * Turns each GB2312 level-one Chinese character into the capital initial of its pinyin. It encodes
 * the character with code page 936 and finds which alphabetical range of area codes its two bytes
 * fall in. Every other character is copied unchanged, including single-byte ones and those outside
 * the table. A null text throws at the loop.
 */
using System.Text;

namespace Control.STK
{
    /// <summary>
    /// 汉字拼音首字母（简码）
    /// </summary>
    public static class ClsChSFirstControl
    {
        /// <summary>
        /// GB2312 一级汉字按拼音排列，每个首字母的第一个汉字的区位码（高字节*256+低字节）
        /// </summary>
        private static readonly int[] areaCodes =
        {
            45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896,
            50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481, 55290
        };

        /// <summary>
        /// 与 areaCodes 对应的首字母（没有 I、U、V）
        /// </summary>
        private const string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        private static readonly Encoding encoding = Encoding.GetEncoding(936);

        /// <summary>
        /// 取字符串中每个汉字的拼音首字母（大写），其他字符原样保留。
        /// 例："条码ABC1" 得到 "TMABC1"。二级汉字不在表中，原样保留。
        /// </summary>
        /// <param name="text">字符串</param>
        /// <returns>简码</returns>
        public static string GetChineseSpell(string text)
        {
            StringBuilder spell = new StringBuilder();
            foreach (char c in text)
            {
                byte[] data = encoding.GetBytes(c.ToString());
                if (data.Length == 2)
                {
                    // For example, bytes 0xB0 0xF4 give 176*256+244 = 45300.
                    int code = data[0] * 256 + data[1];
                    int i = letters.Length - 1;
                    // Walks down from the last range start to the first one not above code: 45300
                    // stops at areaCodes[1] = 45253, giving 'B'; codes below 45217 end with i =
                    // -1.
                    while (i >= 0 && code < areaCodes[i])
                    {
                        i--;
                    }

                    // areaCodes has one more entry than letters, and that extra last entry is the
                    // exclusive upper bound of the table.
                    if (i >= 0 && code < areaCodes[letters.Length])
                    {
                        spell.Append(letters[i]);
                        continue;
                    }
                }

                spell.Append(c);
            }

            return spell.ToString();
        }
    }
}
