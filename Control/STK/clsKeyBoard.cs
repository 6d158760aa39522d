/*
 * Converts text into a SendKeys key string and sends it to the focused window, waiting until the
 * keys are processed.
 */
using System.Text;
using System.Windows.Forms;

namespace Control.STK
{
    /// <summary>
    /// 键盘输出：把文字当作按键送到当前有焦点的窗口
    /// </summary>
    public static class clsKeyBoard
    {
        /// <summary>
        /// 把文字逐字送到当前窗口。回车("\r"、"\n" 或 "\r\n")送 Enter，"\t" 送 Tab，
        /// SendKeys 的特殊字符 + ^ % ~ ( ) { } [ ] 按原字符送出。
        /// </summary>
        /// <param name="text">要输出的文字</param>
        public static void SetCharTokeyboard(string text)
        {
            // For example, "1\t2\r\n" becomes "1{TAB}2{ENTER}".
            StringBuilder keys = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                switch (c)
                {
                    case '\r':
                        keys.Append("{ENTER}");
                        // "\r\n" 只算一次回车
                        if (i + 1 < text.Length && text[i + 1] == '\n')
                        {
                            // Skipping the '\n' of a "\r\n" pair sends one Enter instead of two.
                            i++;
                        }
                        break;
                    case '\n':
                        keys.Append("{ENTER}");
                        break;
                    case '\t':
                        keys.Append("{TAB}");
                        break;
                    case '+':
                    case '^':
                    case '%':
                    case '~':
                    case '(':
                    case ')':
                    case '{':
                    case '}':
                    case '[':
                    case ']':
                        // Braces make SendKeys send these characters literally; "a+b" becomes
                        // "a{+}b", where a bare '+' would press Shift with b.
                        keys.Append('{').Append(c).Append('}');
                        break;
                    default:
                        keys.Append(c);
                        break;
                }
            }

            // A null text throws at the loop before anything is sent.
            SendKeys.SendWait(keys.ToString());
        }
    }
}
