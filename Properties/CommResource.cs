namespace BRATENO.Properties {
    using System;
    
    
    /// <summary>
    ///   公用提示文字（CommResource.resx；英文在 CommResource.en.resx）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class CommResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CommResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BRATENO.Properties.CommResource", typeof(CommResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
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
        ///   Looks up a localized string similar to 报损.
        /// </summary>
        internal static string rsBadName {
            get {
                return ResourceManager.GetString("rsBadName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确定要清除数据库默认设置吗？.
        /// </summary>
        internal static string rsClearDBDefault {
            get {
                return ResourceManager.GetString("rsClearDBDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确定要退出系统吗？.
        /// </summary>
        internal static string rsCloseSystem {
            get {
                return ResourceManager.GetString("rsCloseSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 数据不能为空.
        /// </summary>
        internal static string rsEmptyData {
            get {
                return ResourceManager.GetString("rsEmptyData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 导出失败.
        /// </summary>
        internal static string rsExportFail {
            get {
                return ResourceManager.GetString("rsExportFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 补货.
        /// </summary>
        internal static string rsFillName {
            get {
                return ResourceManager.GetString("rsFillName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 导入失败.
        /// </summary>
        internal static string rsImportFail {
            get {
                return ResourceManager.GetString("rsImportFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 导入成功.
        /// </summary>
        internal static string rsImportSuccess {
            get {
                return ResourceManager.GetString("rsImportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 入库.
        /// </summary>
        internal static string rsInputName {
            get {
                return ResourceManager.GetString("rsInputName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 没有数据.
        /// </summary>
        internal static string rsNoData {
            get {
                return ResourceManager.GetString("rsNoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 操作失败.
        /// </summary>
        internal static string rsOPFail {
            get {
                return ResourceManager.GetString("rsOPFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 其他.
        /// </summary>
        internal static string rsOtherName {
            get {
                return ResourceManager.GetString("rsOtherName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 出库.
        /// </summary>
        internal static string rsOutputName {
            get {
                return ResourceManager.GetString("rsOutputName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保存数据库失败.
        /// </summary>
        internal static string rsSaveDBFail {
            get {
                return ResourceManager.GetString("rsSaveDBFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 保存数据库成功.
        /// </summary>
        internal static string rsSaveDBSuccess {
            get {
                return ResourceManager.GetString("rsSaveDBSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 确定要使用数据库默认设置吗？.
        /// </summary>
        internal static string rsSetDBDefault {
            get {
                return ResourceManager.GetString("rsSetDBDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 盘点.
        /// </summary>
        internal static string rsTakeStockName {
            get {
                return ResourceManager.GetString("rsTakeStockName", resourceCulture);
            }
        }
    }
}
