namespace BRATENO.Properties {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        
        /// <summary>
        /// Created once on first use and cached for the life of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null means the thread's current UI culture decides which translation is returned.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Lazy creation. Two threads can race here, but each builds an equivalent manager,
                // so whichever one is kept gives the same lookups.
                if ((object.ReferenceEquals(resourceMan, null))) {
                    // The base name must match the embedded resource's full name; if it does not,
                    // every lookup below fails at run time instead of at build time.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRATENO.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                // Always returns the same cached instance once it has been set.
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 按【取消】按钮取消本次通讯，这时要等待MC30所有的工作结束后TOTA才允许此次退出.
        /// </summary>
        internal static string rsCanceling {
            get {
                // GetString returns null when the key is missing from the table, so callers that
                // concatenate or format the result should expect null.
                return ResourceManager.GetString("rsCanceling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 硬件编号不能修改.
        /// </summary>
        internal static string rsChangeSystemNo {
            get {
                return ResourceManager.GetString("rsChangeSystemNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 关闭串口时出现错误，错误原因：{0}.
        /// </summary>
        internal static string rsCloseComError {
            get {
                // The text contains a {0} placeholder; pass it through string.Format with the
                // error reason, or the braces are shown to the user as they are.
                return ResourceManager.GetString("rsCloseComError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 连接数据库.
        /// </summary>
        internal static string rsConnectDB {
            get {
                return ResourceManager.GetString("rsConnectDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 连接数据库失败.
        /// </summary>
        internal static string rsConnectDBFail {
            get {
                return ResourceManager.GetString("rsConnectDBFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 连接数据库成功.
        /// </summary>
        internal static string rsConnectDBSuccess {
            get {
                return ResourceManager.GetString("rsConnectDBSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 创建数据文件发生错误，错误原因：{0}.
        /// </summary>
        internal static string rsCreateFileError {
            get {
                // Holds a {0} placeholder for the error reason; format it before display.
                return ResourceManager.GetString("rsCreateFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 创建数据文件成功.
        /// </summary>
        internal static string rsCreateFileSuccess {
            get {
                return ResourceManager.GetString("rsCreateFileSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 数据库连接.
        /// </summary>
        internal static string rsDBConnect {
            get {
                return ResourceManager.GetString("rsDBConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除查找到的数据.
        /// </summary>
        internal static string rsDeleteQueryData {
            get {
                return ResourceManager.GetString("rsDeleteQueryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 删除选中行的数据.
        /// </summary>
        internal static string rsDeleteSelect {
            get {
                return ResourceManager.GetString("rsDeleteSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 商品资料下载失败.
        /// </summary>
        internal static string rsDownloadFail {
            get {
                return ResourceManager.GetString("rsDownloadFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 商品资料同步完毕.
        /// </summary>
        internal static string rsDownloadGoddsFinished {
            get {
                // The key name carries its own spelling, and the property and the resource key
                // must stay identical for the lookup to succeed.
                return ResourceManager.GetString("rsDownloadGoddsFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 开始下载.
        /// </summary>
        internal static string rsDownloadStart {
            get {
                return ResourceManager.GetString("rsDownloadStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 开始下载库区资料.
        /// </summary>
        internal static string rsDownloadStartIndex {
            get {
                return ResourceManager.GetString("rsDownloadStartIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 开始下载商品资料.
        /// </summary>
        internal static string rsDownloadStartItem {
            get {
                return ResourceManager.GetString("rsDownloadStartItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 开始下载批号资料.
        /// </summary>
        internal static string rsDownloadStartLot {
            get {
                return ResourceManager.GetString("rsDownloadStartLot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 数据正常下载.
        /// </summary>
        internal static string rsDownloadSuccess {
            get {
                return ResourceManager.GetString("rsDownloadSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 错列的代码.
        /// </summary>
        internal static string rsErrorChannel {
            get {
                return ResourceManager.GetString("rsErrorChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 数据长度错误.
        /// </summary>
        internal static string rsErrorLength {
            get {
                return ResourceManager.GetString("rsErrorLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 硬件MC30的响应错误.
        /// </summary>
        internal static string rsErrorRespond {
            get {
                return ResourceManager.GetString("rsErrorRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 错误的设备号.
        /// </summary>
        internal static string rsErrorSystemNo {
            get {
                return ResourceManager.GetString("rsErrorSystemNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 从txt文件导入资料.
        /// </summary>
        internal static string rsImportStart {
            get {
                return ResourceManager.GetString("rsImportStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 信息录入不完整.
        /// </summary>
        internal static string rsIncompleteInfo {
            get {
                return ResourceManager.GetString("rsIncompleteInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请输入代码.
        /// </summary>
        internal static string rsInputChannel {
            get {
                return ResourceManager.GetString("rsInputChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 请输入硬件编号.
        /// </summary>
        internal static string rsInputSystemNo {
            get {
                return ResourceManager.GetString("rsInputSystemNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 硬件信息在本地已存在，插入失败.
        /// </summary>
        internal static string rsisInsertSoftwareDB {
            get {
                // Keys starting with "rsis" differ only in case style from the others; lookups are
                // case-sensitive by default, so the exact casing must be kept.
                return ResourceManager.GetString("rsisInsertSoftwareDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 硬件信息在本地已存在，保存失败.
        /// </summary>
        internal static string rsisSaveSoftwareDB {
            get {
                return ResourceManager.GetString("rsisSaveSoftwareDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 无效的数据.
        /// </summary>
        internal static string rsNoProcess {
            get {
                return ResourceManager.GetString("rsNoProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 打开串口失败.
        /// </summary>
        internal static string rsOpenComError {
            get {
                return ResourceManager.GetString("rsOpenComError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 打开端口错误，原因：{0}.
        /// </summary>
        internal static string rsOpenComError2 {
            get {
                // Holds a {0} placeholder for the failure reason, unlike rsOpenComError, which has
                // none.
                return ResourceManager.GetString("rsOpenComError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 打开端口失败.
        /// </summary>
        internal static string rsOpenPortNoRespond {
            get {
                return ResourceManager.GetString("rsOpenPortNoRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 串口打开成功.
        /// </summary>
        internal static string rsOpenPortSuccess {
            get {
                return ResourceManager.GetString("rsOpenPortSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 打开USB设备失败.
        /// </summary>
        internal static string rsOpenUSBFail {
            get {
                return ResourceManager.GetString("rsOpenUSBFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 打开USB设备成功.
        /// </summary>
        internal static string rsOpenUSBSuccess {
            get {
                return ResourceManager.GetString("rsOpenUSBSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 商品名称为空.
        /// </summary>
        internal static string rsQueryEmptyGoodName {
            get {
                return ResourceManager.GetString("rsQueryEmptyGoodName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 没有找到.
        /// </summary>
        internal static string rsQueryNotFind {
            get {
                return ResourceManager.GetString("rsQueryNotFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 正在上载数据.
        /// </summary>
        internal static string rsReceiveData {
            get {
                return ResourceManager.GetString("rsReceiveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 正在注册硬件编号.
        /// </summary>
        internal static string rsRegistering {
            get {
                return ResourceManager.GetString("rsRegistering", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 收到MC30的数据.
        /// </summary>
        internal static string rsRespond {
            get {
                return ResourceManager.GetString("rsRespond", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 正在保存本次数据.
        /// </summary>
        internal static string rsSaveLocal {
            get {
                return ResourceManager.GetString("rsSaveLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 数据保存错误.
        /// </summary>
        internal static string rsSaveLocalFail {
            get {
                return ResourceManager.GetString("rsSaveLocalFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 户口已经存在.
        /// </summary>
        internal static string rsSaveRepeat {
            get {
                return ResourceManager.GetString("rsSaveRepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 配置文件设置发生错误.
        /// </summary>
        internal static string rsSetupFail {
            get {
                return ResourceManager.GetString("rsSetupFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 配置文件设置成功.
        /// </summary>
        internal static string rsSetupSucess {
            get {
                // The key spelling must match the resource entry exactly; renaming only the
                // property keeps working, but renaming the key string breaks the lookup.
                return ResourceManager.GetString("rsSetupSucess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL服务器连接错误.
        /// </summary>
        internal static string rsTestSQLFailed {
            get {
                return ResourceManager.GetString("rsTestSQLFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL服务器连接正常.
        /// </summary>
        internal static string rsTestSQLSuccess {
            get {
                return ResourceManager.GetString("rsTestSQLSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 传送号重复，但允许写入.
        /// </summary>
        internal static string rsTransRepeat {
            get {
                return ResourceManager.GetString("rsTransRepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 盘点数据上传完毕.
        /// </summary>
        internal static string rsWebConnect {
            get {
                return ResourceManager.GetString("rsWebConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MC30正在发送数据，请放入座机.
        /// </summary>
        internal static string rsWirelessScaner {
            get {
                // Like every accessor here, this returns the translation for resourceCulture, or
                // for the UI culture when that is null.
                return ResourceManager.GetString("rsWirelessScaner", resourceCulture);
            }
        }
    }
}
