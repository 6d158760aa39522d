/*
 * Exposes the web service address as a property backed by the user settings; assignments stay in
 * memory until Savevalues persists them through Settings.Default.Save.
 */
using BRATENO.Properties;

namespace Control.STK
{
    /// <summary>
    /// 文件格式相关参数：Web 服务地址，保存在用户设置（Settings.Default）中
    /// </summary>
    public static class ClsParameterFileFormatControl
    {
        /// <summary>
        /// Web 服务 (asmx) 地址
        /// </summary>
        public static string ssWEBServiceasmxURL
        {
            get
            {
                return Settings.Default.ssWEBServiceasmxURL;
            }
            set
            {
                Settings.Default.ssWEBServiceasmxURL = value;
            }
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        public static void Savevalues()
        {
            Settings.Default.Save();
        }
    }
}
