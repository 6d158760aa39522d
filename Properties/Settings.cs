/*
 * Holds the program's per-user configuration as typed properties over the ApplicationSettingsBase
 * store, all reached through the one shared Default instance. Each property reads or writes the
 * base indexer under a key equal to its own name. The DefaultSettingValue attribute on each
 * property supplies the value used when the user has nothing stored yet. The values cover five
 * display names, three parallel column lists, export and file options, five groups of per-kind
 * bill fields, and web service connection fields. A setter changes only the in-memory value;
 * keeping it across runs needs a Save call on the base class.
 */
namespace BRATENO.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGe" +
        "nerator", "8.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The single instance behind Default, created once when the class is first used.
        /// ApplicationSettingsBase.Synchronized wraps it so reads and writes from several threads
        /// go through the base class's locking, and the result is cast back to Settings. Code
        /// elsewhere should use Default rather than constructing its own Settings, or it will hold
        /// a separate copy of the values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Every caller shares this one wrapped instance, so a value set in one place is seen
        /// everywhere else before any Save.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Display name for the inbound ("入库") document kind, paired with ssINBillType below. Being
        /// user-scoped, it can be changed and saved at runtime, unlike application-scoped settings,
        /// which are read-only.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("入库")]
        public string ssInputName {
            // The indexer key must match the property name exactly, because the base class
            // registers each setting under its property name. Renaming the property without
            // changing this string makes the lookup fail at runtime.
            get {
                return ((string)(this["ssInputName"]));
            }
            set {
                // Assigning updates only the in-memory store; the value falls back to the saved
                // value or the default on the next start unless Save is called.
                this["ssInputName"] = value;
            }
        }
        
        /// <summary>
        /// Internal identifiers for the exported data columns, read from the XML default as a
        /// StringCollection with 14 entries. Position is the link between this list, sscColumnName
        /// and sscColumnSelected: entry i in all three describes the same column. Adding, removing
        /// or reordering an entry here without doing the same in the other two lists shifts every
        /// later column out of step.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.o" +
            "rg/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <" +
            "string>Type</string>\r\n  <string>SubType</string>\r\n  <string>Barcode</string>\r" +
            "\n  <string>Amount</string>\r\n  <string>Receive</string>\r\n  <string>Bill</strin" +
            "g>\r\n  <string>Comrade</string>\r\n  <string>Operator</string>\r\n  <string>Stock" +
            "</string>\r\n  <string>Channel</string>\r\n  <string>Port</string>\r\n  <string>Rem" +
            "ark1</string>\r\n  <string>Remark2</string>\r\n  <string>Remark3 </string>\r\n</" +
            "ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection sscColumnID {
            get {
                // The stored value is turned back into a StringCollection by the settings
                // serializer, then cast here.
                return ((global::System.Collections.Specialized.StringCollection)(this["sscColumnID"]));
            }
            set {
                this["sscColumnID"] = value;
            }
        }
        
        /// <summary>
        /// Display name for the outbound ("出库") kind, paired with the OUT bill fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("出库")]
        public string ssOutputName {
            get {
                return ((string)(this["ssOutputName"]));
            }
            set {
                this["ssOutputName"] = value;
            }
        }

        /// <summary>
        /// Display name for the stock-take ("盘点") kind, paired with the TS bill fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("盘点")]
        public string ssTakeStockName {
            get {
                return ((string)(this["ssTakeStockName"]));
            }
            set {
                this["ssTakeStockName"] = value;
            }
        }

        /// <summary>
        /// Display name for the loss-report ("报损") kind, paired with the BAD bill fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("报损")]
        public string ssBadName {
            get {
                return ((string)(this["ssBadName"]));
            }
            set {
                this["ssBadName"] = value;
            }
        }
        
        /// <summary>
        /// Column headings shown to the user, one per entry of sscColumnID and in the same order,
        /// 14 in all. Worked example: index 3 gives ID "Amount" and heading "数量"; index 8 gives ID
        /// "Stock" and heading "仓库". Both lists are read by position, so a heading edited here must
        /// stay at the index of its ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.o" +
            "rg/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <" +
            "string>数据类型</string>\r\n  <string>单据类型</string>\r\n  <string>条码</string" +
            ">\r\n  <string>数量</string>\r\n  <string>接收时间</string>\r\n  <string>单据编号</str" +
            "ing>\r\n  <string>往来单位</string>\r\n  <string>操作员</string>\r\n  <string>仓库</s" +
            "tring>\r\n  <string>频道</string>\r\n  <string>接收端口</string>\r\n  <string>备注一</s" +
            "tring>\r\n  <string>备注二</string>\r\n  <string>备注三</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection sscColumnName {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["sscColumnName"]));
            }
            set {
                this["sscColumnName"] = value;
            }
        }
        
        /// <summary>
        /// Per-column flags stored as the text "1" or "0", one per entry of sscColumnID. The
        /// default marks the first 11 columns "1" and the last 3, the three remark columns, "0".
        /// For example, index 11 is ID "Remark1", heading "备注一", flag "0". The flags are strings,
        /// so readers compare text or parse them; the list needs the same length as the other two
        /// for every index to line up.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.o" +
            "rg/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <" +
            "string>1</string>\r\n  <string>1</string>\r\n  <string>1</string>\r\n  <string>1" +
            "</string>\r\n  <string>1</string>\r\n  <string>1</string>\r\n  <string>1</string>" +
            "\r\n  <string>1</string>\r\n  <string>1</string>\r\n  <string>1</string>\r\n  <str" +
            "ing>1</string>\r\n  <string>0</string>\r\n  <string>0</string>\r\n  <string>0</s" +
            "tring>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection sscColumnSelected {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["sscColumnSelected"]));
            }
            set {
                this["sscColumnSelected"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to the empty string, so code that uses this directory must cope with no folder
        /// having been chosen yet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFileSaveDir {
            get {
                return ((string)(this["ssFileSaveDir"]));
            }
            set {
                this["ssFileSaveDir"] = value;
            }
        }

        /// <summary>
        /// Export file format kept as free text, defaulting to "MSExcel"; nothing here limits it to
        /// known values, so readers must match the exact text they expect.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MSExcel")]
        public string ssFileType {
            get {
                return ((string)(this["ssFileType"]));
            }
            set {
                this["ssFileType"] = value;
            }
        }
        
        /// <summary>
        /// Export selection mode kept as free text with default "All"; any other value means
        /// whatever the reading code checks for.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("All")]
        public string ssExportType {
            get {
                return ((string)(this["ssExportType"]));
            }
            set {
                this["ssExportType"] = value;
            }
        }
        
        /// <summary>
        /// A real bool, default True, read by unboxing the stored object; unlike sisConfirminDelete
        /// below, callers get a bool directly.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool sisAllowEmpty {
            get {
                return ((bool)(this["sisAllowEmpty"]));
            }
            set {
                this["sisAllowEmpty"] = value;
            }
        }

        /// <summary>
        /// A bool defaulting to False, stored the same way as sisAllowEmpty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool sisDeleteExport {
            get {
                return ((bool)(this["sisDeleteExport"]));
            }
            set {
                this["sisDeleteExport"] = value;
            }
        }
        
        /// <summary>
        /// The IN group starts here: a bill type code plus ID, Stock, OPer, Coll and Remark1 to
        /// Remark3. The OUT, TS, BAD and FILL groups below repeat the same eight names with their
        /// own prefix, so code that picks a group by prefix needs all eight keys present for each
        /// kind. Only the bill type code has a non-empty default, "IN" for this group.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IN")]
        public string ssINBillType {
            get {
                return ((string)(this["ssINBillType"]));
            }
            set {
                this["ssINBillType"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to empty, like every other non-code field in the five bill groups, so callers
        /// see an empty string rather than null until a value is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINID {
            get {
                return ((string)(this["ssINID"]));
            }
            set {
                this["ssINID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINStock {
            get {
                return ((string)(this["ssINStock"]));
            }
            set {
                this["ssINStock"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINOPer {
            // The setting key keeps the mixed-case "OPer" spelling used in all five groups; a
            // lookup with any other casing would not find it.
            get {
                return ((string)(this["ssINOPer"]));
            }
            set {
                this["ssINOPer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINColl {
            get {
                return ((string)(this["ssINColl"]));
            }
            set {
                this["ssINColl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINRemark1 {
            get {
                return ((string)(this["ssINRemark1"]));
            }
            set {
                this["ssINRemark1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINRemark2 {
            get {
                return ((string)(this["ssINRemark2"]));
            }
            set {
                this["ssINRemark2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssINRemark3 {
            get {
                return ((string)(this["ssINRemark3"]));
            }
            set {
                this["ssINRemark3"] = value;
            }
        }
        
        /// <summary>
        /// OUT group: same eight fields as the IN group, with bill type code "OUT" by default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OUT")]
        public string ssOUTBillType {
            get {
                return ((string)(this["ssOUTBillType"]));
            }
            set {
                this["ssOUTBillType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTID {
            get {
                return ((string)(this["ssOUTID"]));
            }
            set {
                this["ssOUTID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTStock {
            get {
                return ((string)(this["ssOUTStock"]));
            }
            set {
                this["ssOUTStock"] = value;
            }
        }
        
        /// <summary>
        /// Empty by default, like the matching IN field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTOPer {
            get {
                return ((string)(this["ssOUTOPer"]));
            }
            set {
                this["ssOUTOPer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTColl {
            get {
                return ((string)(this["ssOUTColl"]));
            }
            set {
                this["ssOUTColl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTRemark1 {
            get {
                return ((string)(this["ssOUTRemark1"]));
            }
            set {
                this["ssOUTRemark1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTRemark2 {
            get {
                return ((string)(this["ssOUTRemark2"]));
            }
            set {
                this["ssOUTRemark2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssOUTRemark3 {
            get {
                return ((string)(this["ssOUTRemark3"]));
            }
            set {
                this["ssOUTRemark3"] = value;
            }
        }
        
        /// <summary>
        /// TS group: same eight fields, with bill type code "TS" by default; it pairs with the
        /// ssTakeStockName display name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TS")]
        public string ssTSBillType {
            get {
                return ((string)(this["ssTSBillType"]));
            }
            set {
                this["ssTSBillType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSID {
            get {
                return ((string)(this["ssTSID"]));
            }
            set {
                this["ssTSID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSStock {
            get {
                return ((string)(this["ssTSStock"]));
            }
            set {
                this["ssTSStock"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSOPer {
            get {
                return ((string)(this["ssTSOPer"]));
            }
            set {
                this["ssTSOPer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSColl {
            get {
                return ((string)(this["ssTSColl"]));
            }
            set {
                this["ssTSColl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSRemark1 {
            get {
                return ((string)(this["ssTSRemark1"]));
            }
            set {
                this["ssTSRemark1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSRemark2 {
            get {
                return ((string)(this["ssTSRemark2"]));
            }
            set {
                this["ssTSRemark2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssTSRemark3 {
            get {
                return ((string)(this["ssTSRemark3"]));
            }
            set {
                this["ssTSRemark3"] = value;
            }
        }
        
        /// <summary>
        /// BAD group: same eight fields, but the default bill type code is "BD", not the "BAD" used
        /// in the property names. Code that builds a code from the prefix gets a different string
        /// than the one stored here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BD")]
        public string ssBADBillType {
            get {
                return ((string)(this["ssBADBillType"]));
            }
            set {
                this["ssBADBillType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADID {
            get {
                return ((string)(this["ssBADID"]));
            }
            set {
                this["ssBADID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADStock {
            get {
                return ((string)(this["ssBADStock"]));
            }
            set {
                this["ssBADStock"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADOPer {
            get {
                return ((string)(this["ssBADOPer"]));
            }
            set {
                this["ssBADOPer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADColl {
            get {
                return ((string)(this["ssBADColl"]));
            }
            set {
                this["ssBADColl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADRemark1 {
            get {
                return ((string)(this["ssBADRemark1"]));
            }
            set {
                this["ssBADRemark1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADRemark2 {
            get {
                return ((string)(this["ssBADRemark2"]));
            }
            set {
                this["ssBADRemark2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssBADRemark3 {
            get {
                return ((string)(this["ssBADRemark3"]));
            }
            set {
                this["ssBADRemark3"] = value;
            }
        }
        
        /// <summary>
        /// FILL group: same eight fields, with bill type code "FILL" by default; it pairs with the
        /// ssFillName display name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FILL")]
        public string ssFILLBillType {
            get {
                return ((string)(this["ssFILLBillType"]));
            }
            set {
                this["ssFILLBillType"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLID {
            get {
                return ((string)(this["ssFILLID"]));
            }
            set {
                this["ssFILLID"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLStock {
            get {
                return ((string)(this["ssFILLStock"]));
            }
            set {
                this["ssFILLStock"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLOPer {
            get {
                return ((string)(this["ssFILLOPer"]));
            }
            set {
                this["ssFILLOPer"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLColl {
            get {
                return ((string)(this["ssFILLColl"]));
            }
            set {
                this["ssFILLColl"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLRemark1 {
            get {
                return ((string)(this["ssFILLRemark1"]));
            }
            set {
                this["ssFILLRemark1"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLRemark2 {
            get {
                return ((string)(this["ssFILLRemark2"]));
            }
            set {
                this["ssFILLRemark2"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFILLRemark3 {
            get {
                return ((string)(this["ssFILLRemark3"]));
            }
            set {
                this["ssFILLRemark3"] = value;
            }
        }

        /// <summary>
        /// Stored as the string "0" even though the name begins like the numeric settings; callers
        /// must parse it, and what each value selects is decided by the reading code, not here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string sidefaultSeparateChar {
            get {
                return ((string)(this["sidefaultSeparateChar"]));
            }
            set {
                this["sidefaultSeparateChar"] = value;
            }
        }
        
        /// <summary>
        /// Typed as string although its default is the text "False", so readers must compare or
        /// parse text (for example bool.Parse) rather than read a bool as with sisAllowEmpty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public string sisConfirminDelete {
            get {
                return ((string)(this["sisConfirminDelete"]));
            }
            set {
                this["sisConfirminDelete"] = value;
            }
        }
        
        /// <summary>
        /// Address of the web service endpoint, user-scoped so it can be changed and saved per user
        /// at runtime. Its default points at the local machine.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/WEBTEST/Service.asmx")]
        public string ssWEBServiceasmxURL {
            get {
                return ((string)(this["ssWEBServiceasmxURL"]));
            }
            set {
                this["ssWEBServiceasmxURL"] = value;
            }
        }
        
        /// <summary>
        /// User name for the web service, empty until set; code that connects must handle the empty
        /// case.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssWEBSUser {
            get {
                return ((string)(this["ssWEBSUser"]));
            }
            set {
                this["ssWEBSUser"] = value;
            }
        }
        
        /// <summary>
        /// Password for the web service, kept in the same user settings store as every other value
        /// here. The getter returns whatever text was saved, with no transformation in this class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssWEBSPass {
            get {
                return ((string)(this["ssWEBSPass"]));
            }
            set {
                this["ssWEBSPass"] = value;
            }
        }
        
        /// <summary>
        /// Display name for the replenishment ("补货") kind, paired with the FILL bill fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("补货")]
        public string ssFillName {
            get {
                return ((string)(this["ssFillName"]));
            }
            set {
                this["ssFillName"] = value;
            }
        }
        
        /// <summary>
        /// Second directory setting, empty by default like ssFileSaveDir, so a caller cannot assume
        /// a folder exists until one has been chosen and saved.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ssFileSendDir {
            get {
                return ((string)(this["ssFileSendDir"]));
            }
            set {
                this["ssFileSendDir"] = value;
            }
        }
    }
}
