/*
 * Holds process-wide state as public static fields: customer and system codes as constants, then
 * the current customer and system, paths, culture, serial and socket settings, save switches,
 * export and barcode-cutting lengths, and keyboard-output options. xmlConfigPath is read by
 * ClsErrorLogControl to place Error.log and by ClsOleDataHepler to place LocalDB.db, so it must
 * hold its final value before the first log write or database open. objDataConnect and
 * objTempDataConnect start as null, while objErrorControl is created when the class is first used.
 * The path fields take Application.StartupPath at that same moment.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 全局变量：客户/系统编号常量、运行参数和公用连接对象。
    /// 运行参数由 ClsParameterControl.FreshGlobalValues() 从配置读入，这里只是初始值。
    /// </summary>
    public static class ClsGlobal
    {
        #region 客户编号（ImgResources.rsSystemCustomer 的取值）

        /// <summary>
        /// These are const, so the compiler copies their values into every assembly that reads
        /// them; changing one means rebuilding those assemblies, while the static fields below can
        /// change at run time. defaultCustomer starts equal to this value.
        /// </summary>
        public const string defaultCustomerDefault = "Default";
        /// <summary>
        /// This is a customer code, separate from the system code 9800 below; the two lists
        /// describe different settings.
        /// </summary>
        public const string defaultCustomerAK9800 = "AK9800";
        public const string defaultCustomerALNEDEX = "ALNEDEX";
        public const string defaultCustomerASSET = "ASSET";
        /// <summary>
        /// ASSET, ASSET3 and ASSETTWO are three separate strings; an equality test against one
        /// matches neither of the others, and the same holds for the CALLATO and FENRIDOR groups.
        /// </summary>
        public const string defaultCustomerASSET3 = "ASSET3";
        public const string defaultCustomerASSETTWO = "ASSETTWO";
        public const string defaultCustomerBELDEVEX = "BELDEVEX";
        public const string defaultCustomerCALLATO = "CALLATO";
        public const string defaultCustomerCALLATO2 = "CALLATO2";
        public const string defaultCustomerCALLATO3 = "CALLATO3";
        public const string defaultCustomerDELIVERY = "DELIVERY";
        public const string defaultCustomerDRARATEC = "DRARATEC";
        public const string defaultCustomerEVDELIN = "EVDELIN";
        public const string defaultCustomerEVLETIA = "EVLETIA";
        public const string defaultCustomerEVMETOR = "EVMETOR";
        public const string defaultCustomerFENRIDOR = "FENRIDOR";
        public const string defaultCustomerFENRIDOR2 = "FENRIDOR2";
        public const string defaultCustomerFENTEZA = "FENTEZA";
        public const string defaultCustomerGALMERIA = "GALMERIA";
        public const string defaultCustomerGARVOVIO = "GARVOVIO";
        public const string defaultCustomerGZABFZ = "GZABFZ";
        public const string defaultCustomerGZABYY = "GZABYY";
        public const string defaultCustomerHYSOFTDB = "HYSOFTDB";
        public const string defaultCustomerJALRIMEX = "JALRIMEX";
        public const string defaultCustomerLANDANIX = "LANDANIX";
        public const string defaultCustomerLORDEFEN = "LORDEFEN";
        public const string defaultCustomerMIRAVIO = "MIRAVIO";
        public const string defaultCustomerNORBETOR = "NORBETOR";
        public const string defaultCustomerNORVIZO = "NORVIZO";
        public const string defaultCustomerOBM777 = "OBM777";
        public const string defaultCustomerPELVEVEL = "PELVEVEL";
        public const string defaultCustomerRAIN = "RAIN";
        public const string defaultCustomerRENSATIXC = "RENSATIXC";
        public const string defaultCustomerS7433TOOL = "S7433TOOL";
        public const string defaultCustomerSELTEREN = "SELTEREN";
        public const string defaultCustomerSOLRILIN = "SOLRILIN";
        public const string defaultCustomerTELLANIA = "TELLANIA";
        public const string defaultCustomerTELNERIX = "TELNERIX";
        public const string defaultCustomerTORRINIX = "TORRINIX";
        public const string defaultCustomerVALRANIA = "VALRANIA";
        public const string defaultCustomerVALRELIA = "VALRELIA";
        public const string defaultCustomerZALBEVIO = "ZALBEVIO";
        /// <summary>
        /// Every value here except Default is upper-case, so a case-sensitive comparison such as
        /// string == would match none of them for a value that differs only in case.
        /// </summary>
        public const string defaultCustomerZALTARIA = "ZALTARIA";

        #endregion

        #region 系统（硬件）编号（ImgResources.rsSystemNo 的取值）

        /// <summary>
        /// defaultSystemNo starts as an empty string, which equals none of these codes, so every
        /// test against them is false until it is assigned. These values are strings, and X6 and X7
        /// show the codes are not limited to digits.
        /// </summary>
        public const string defaultSystemNo737 = "737";
        public const string defaultSystemNo747 = "747";
        public const string defaultSystemNo757 = "757";
        public const string defaultSystemNo767 = "767";
        public const string defaultSystemNo787 = "787";
        public const string defaultSystemNo8848 = "8848";
        public const string defaultSystemNo9800 = "9800";
        public const string defaultSystemNo9900 = "9900";
        public const string defaultSystemNoX6 = "X6";
        public const string defaultSystemNoX7 = "X7";

        #endregion

        #region 程序环境

        /// <summary>
        /// 当前客户编号，启动时由 Program 从资源设定
        /// </summary>
        public static string defaultCustomer = defaultCustomerDefault;

        /// <summary>
        /// 当前系统编号，启动时由 Program 从资源设定
        /// </summary>
        public static string defaultSystemNo = "";

        /// <summary>
        /// 程序文件所在目录（配置、日志、导出文件都放在这里）
        /// </summary>
        public static string xmlConfigPath = Application.StartupPath;

        /// <summary>
        /// 写错误日志时使用的配置类型名
        /// </summary>
        public static string ConfigTypeName = "BRATENO";

        /// <summary>
        /// 界面语言
        /// </summary>
        public static CultureInfo AppCultureInfo = CultureInfo.CurrentCulture;

        /// <summary>
        /// 程序图标
        /// </summary>
        public static Icon appicon = null;

        /// <summary>
        /// 日期时间格式
        /// </summary>
        public static string dtFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 日期格式
        /// </summary>
        public static string dtShortFormat = "yyyy-MM-dd";

        /// <summary>
        /// 皮肤文件
        /// </summary>
        public static string defaultSkinName = "";

        /// <summary>
        /// 开发(调试)模式
        /// </summary>
        public static bool isDevelop = false;

        /// <summary>
        /// 旧版数据格式
        /// </summary>
        public static bool isOldver = false;

        /// <summary>
        /// 启动时自动打开端口
        /// </summary>
        public static bool isAutoRunOnStart = false;

        #endregion

        #region 通讯参数

        /// <summary>
        /// 串口
        /// </summary>
        public static string defaultComPort = "/dev/ttyUSB0";

        /// <summary>
        /// 波特率
        /// </summary>
        public static int defaultBaudRate = 9600;

        /// <summary>
        /// 数据服务地址
        /// </summary>
        public static string defaultSocketIP = "127.0.0.1";

        /// <summary>
        /// 数据服务端口
        /// </summary>
        public static int defaultSocketPort = 8080;

        #endregion

        #region 数据库与保存

        /// <summary>
        /// 对接的软件名（插件程序集为 "junction" + 该名称；"default" 表示不对接）
        /// </summary>
        public static string defaultUsedSoftware = "default";

        /// <summary>
        /// 保存到对接软件的数据库
        /// </summary>
        public static bool isInsertSoftwareDB = false;

        /// <summary>
        /// 保存到数据库
        /// </summary>
        public static bool isInsertDB = false;

        /// <summary>
        /// 本地备份扫描数据
        /// </summary>
        public static bool isLocalBackup = true;

        /// <summary>
        /// 查询本地数据
        /// </summary>
        public static bool isLocalQuery = true;

        /// <summary>
        /// 条码允许重复（否则累加数量）
        /// </summary>
        public static bool isBarcodeRepeat = true;

        /// <summary>
        /// 按单据处理
        /// </summary>
        public static bool isAccordingtoBills = false;

        /// <summary>
        /// 下载时选择数据条件
        /// </summary>
        public static bool defaultSelectDataSetting = false;

        /// <summary>
        /// 显示数据库设定按钮
        /// </summary>
        public static bool defaultShowDBSetting = false;

        /// <summary>
        /// 统计方式
        /// </summary>
        public static int defaultStatisticalType = 0;

        /// <summary>
        /// 主数据库连接
        /// </summary>
        public static ClsDataConnect objDataConnect = null;

        /// <summary>
        /// 本地临时数据库连接
        /// </summary>
        public static ClsOleDataHepler objTempDataConnect = null;

        /// <summary>
        /// 错误日志
        /// </summary>
        public static ClsErrorLogControl objErrorControl = new ClsErrorLogControl();

        #endregion

        #region 文件

        /// <summary>
        /// 文件保存目录
        /// </summary>
        public static string ssFileSaveDir = Application.StartupPath;

        /// <summary>
        /// 文件发送(导出)目录
        /// </summary>
        public static string ssFileSendDir = Application.StartupPath;

        /// <summary>
        /// 分段导出的标题（逗号分隔）
        /// </summary>
        public static string defaultFZTitle = "";

        /// <summary>
        /// 分段导出时条码第一段长度
        /// </summary>
        public static int defaultFZBarcodeFirstLen = 0;

        /// <summary>
        /// 分段导出时条码第二段长度
        /// </summary>
        public static int defaultFZBarcodeSecondLen = 0;

        /// <summary>
        /// 分段导出时条码第三段长度
        /// </summary>
        public static int defaultFZBarcodeThirdLen = 0;

        #endregion

        #region 条码处理

        /// <summary>
        /// 条码尾部数量位数（0 不拆分）
        /// </summary>
        public static int defaultNumber = 0;

        /// <summary>
        /// 条码左截位数
        /// </summary>
        public static int defaultBarcodeLeftCutNum = 0;

        /// <summary>
        /// 条码左取位数
        /// </summary>
        public static int defaultBarcodeLeftUseNum = 0;

        /// <summary>
        /// 条码右截位数
        /// </summary>
        public static int defaultBarcodeRightCutNum = 0;

        /// <summary>
        /// 条码右取位数
        /// </summary>
        public static int defaultBarcodeRightUseNum = 0;

        /// <summary>
        /// 组合条码右截位数
        /// </summary>
        public static int defaultUnionBarcodeRightCutNum = 0;

        #endregion

        #region 键盘输出

        /// <summary>
        /// 扫描数据以键盘方式输出
        /// </summary>
        public static bool isOutputCursorKey = false;

        /// <summary>
        /// 输出方式：0 条码+数量，其他 按数量重复条码
        /// </summary>
        public static int defaultOutputCursorKeyType = 0;

        /// <summary>
        /// 条码与数量之间的分隔符（ClsFileFormatControl.SEPARATER*）
        /// </summary>
        public static string defaultBarcodeBetweenSeparate = "Tab";

        /// <summary>
        /// 条码与数量之间分隔符个数
        /// </summary>
        public static int defaultBarcodeBetweenSeparateNum = 1;

        /// <summary>
        /// 每条记录后的分隔符（ClsFileFormatControl.SEPARATER*）
        /// </summary>
        public static string defaultBarcodeSeparate = "CR";

        /// <summary>
        /// 每条记录后分隔符个数
        /// </summary>
        public static int defaultBarcodeSeparateNum = 1;

        #endregion
    }
}
