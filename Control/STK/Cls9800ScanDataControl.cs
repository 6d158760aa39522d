/*
 * Fills a scan record's type name and bill name from its nOrginType. update is the only public
 * entry point and writes both fields. Types 0 to 3 have names, and any other value yields empty
 * strings.
 */
using DBAccess.BRATANIA;

namespace Control.STK
{
    /// <summary>
    /// 9800/9900 采集器的扫描数据：按单据类型填写类型名称和单据名称
    /// （0 无线枪、1 入库、2 盘点、3 出库，与 ClsABScanDataControl、ClsCYTATROScanDataControl 相同）
    /// </summary>
    public static class Cls9800ScanDataControl
    {
        /// <summary>
        /// 单据类型名称；语言名含 "en" 时用英文。类型 0 到 3 以外为空。
        /// </summary>
        private static string getTypeName(int nOrginType)
        {
            // Any culture name containing "en" after lower-casing, such as "en-US", selects the
            // English names; "zh-CN" selects Chinese.
            bool isEnglish = ClsGlobal.AppCultureInfo.Name.ToLower().IndexOf("en") >= 0;
            switch (nOrginType)
            {
                case 0:
                    return isEnglish ? "wireless scanner" : "无线枪";
                case 1:
                    return isEnglish ? "Receiving" : "入库";
                case 2:
                    return isEnglish ? "cycle count" : "盘点";
                case 3:
                    return isEnglish ? "Shipping" : "出库";
            }

            // Any type outside 0 to 3, including negative values, gets an empty name.
            return string.Empty;
        }

        /// <summary>
        /// 单据名称。类型 0 到 3 以外为空。
        /// </summary>
        private static string getBillName(int nOrginType)
        {
            switch (nOrginType)
            {
                case 0:
                    // Bill names are not localised: type 0 is always "SCAN" and the others are
                    // always Chinese.
                    return "SCAN";
                case 1:
                    return "入库";
                case 2:
                    return "盘点";
                case 3:
                    return "出库";
            }

            return string.Empty;
        }

        /// <summary>
        /// 按 nOrginType 填写 nType（类型名称）和 nSubType（单据名称）
        /// </summary>
        /// <param name="Aobj">扫描数据</param>
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            // Both fields are overwritten every time, even with empty strings, so earlier values
            // never survive an unknown type.
            Aobj.nType = getTypeName(Aobj.nOrginType);
            Aobj.nSubType = getBillName(Aobj.nOrginType);
        }
    }
}
