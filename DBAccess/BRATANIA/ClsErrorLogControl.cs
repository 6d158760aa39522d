/*
 * Appends one tab-separated line per error to Error.log under ClsGlobal.xmlConfigPath, passing
 * writers through a static lock and discarding any failure.
 */
using System;
using System.IO;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 错误日志：写入程序目录下的 Error.log
    /// </summary>
    public class ClsErrorLogControl
    {
        /// <summary>
        /// Static, so the lock covers every instance, including the one ClsGlobal shares.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="code">错误编号</param>
        /// <param name="title">错误标题</param>
        /// <param name="message">错误信息</param>
        /// <param name="configTypeName">配置类型名</param>
        public void WriteErrorLog(string code, string title, string message, string configTypeName)
        {
            try
            {
                // The columns are time, configTypeName, code, title and message; a tab inside
                // message would shift them.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + configTypeName + "\t" + code + "\t" + title + "\t" + message + Environment.NewLine;
                lock (lockObj)
                {
                    File.AppendAllText(Path.Combine(ClsGlobal.xmlConfigPath, "Error.log"), line);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
