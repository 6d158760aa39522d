/*
 * Static helpers for forms: message boxes with fixed Chinese captions and icons, and appends to
 * Log.txt in the folder held by ClsGlobal.xmlConfigPath. LogError and LogInfo both go through
 * WriteLog. The ShowError overload that takes an exception logs it before showing the box, and
 * ShowSaveFail goes through that overload.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 窗体公用信息：提示框和运行日志
    /// </summary>
    public static class ClsFormInfo
    {
        /// <summary>
        /// Shared by all callers, so concurrent WriteLog calls within this process append whole
        /// lines one at a time.
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// 记录异常到程序目录下的 Log.txt
        /// </summary>
        /// <param name="ex">异常</param>
        public static void LogError(Exception ex)
        {
            // A null exception still writes an ERROR line, with empty text.
            WriteLog("ERROR", ex == null ? "" : ex.ToString());
        }

        /// <summary>
        /// 记录信息到程序目录下的 Log.txt
        /// </summary>
        /// <param name="info">信息</param>
        public static void LogInfo(string info)
        {
            WriteLog("INFO", info);
        }

        /// <summary>
        /// 追加一行日志，出错时忽略
        /// </summary>
        private static void WriteLog(string level, string text)
        {
            try
            {
                // Each entry starts with the local time as yyyy-MM-dd HH:mm:ss, then the level in
                // brackets, then the text; a multi-line exception string spans several lines in
                // the file.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + text + Environment.NewLine;
                lock (lockObj)
                {
                    // Any failure to append is swallowed by the empty catch below, so logging
                    // never throws to the caller.
                    File.AppendAllText(Path.Combine(ClsGlobal.xmlConfigPath, "Log.txt"), line);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        public static void ShowError(Form owner, string msg)
        {
            MessageBox.Show(owner, msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 显示错误信息和异常原因，并记录异常
        /// </summary>
        public static void ShowError(Form owner, string msg, Exception ex)
        {
            LogError(ex);
            // The exception message goes on a new line after msg, so the user sees both the
            // context and the cause.
            MessageBox.Show(owner, msg + Environment.NewLine + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 显示警告信息
        /// </summary>
        public static void ShowWarning(Form owner, string msg)
        {
            MessageBox.Show(owner, msg, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        public static void ShowInformation(Form owner, string msg)
        {
            MessageBox.Show(owner, msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 显示保存失败，并记录异常
        /// </summary>
        public static void ShowSaveFail(Form owner, Exception ex)
        {
            ShowError(owner, "保存失败！", ex);
        }

        /// <summary>
        /// 显示修改成功
        /// </summary>
        public static void ShowEditSuccess(Form owner)
        {
            ShowInformation(owner, "修改成功！");
        }

        /// <summary>
        /// 确认框，返回 OK 或 Cancel
        /// </summary>
        public static DialogResult ShowConfirm(Form owner, string msg)
        {
            // With OKCancel buttons the result is DialogResult.OK or DialogResult.Cancel; closing
            // the box with Esc also gives Cancel.
            return MessageBox.Show(owner, msg, "确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
