/*
 * Lists or summarises collected scan data under the conditions picked on the form, and exports the
 * result. loadConditions fills the drop-downs whose selected indexes QueryData later maps onto
 * GetQueryData's arguments. The export-format drop-down picks a format name, and the file type,
 * separator and title flag are read under that name plus "OUT". checkExport, getExportFilter and
 * exportFile all branch first on isSetFileOPControl. Once setFileOPControl has been called, they
 * skip the configured format and use a plain ExportText(filename, dt).
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 数据查询：按日期、条码、批号、类型、操作员、单号、往来单位、仓库、通道、端口等条件列出或汇总
    /// 采集到的数据（ClsScanDataControl.GetQueryData），并按导出格式设置导出。
    /// </summary>
    public partial class frmQuery : FrmQueryBase
    {
        /// <summary>
        /// 统计方式下拉框各项对应 GetQueryData 的 statisticType：明细 1，汇总(分通道和单价) 0，汇总 2，按条码汇总 3，按编码汇总 4
        /// </summary>
        private static readonly int[] STATISTICTYPES = { 1, 0, 2, 3, 4 };

        /// <summary>
        /// 导出格式下拉框各项对应的档案格式
        /// </summary>
        private static readonly string[] EXPORTTYPES = { ClsFileFormatControl.FILEEXPORT, ClsFileFormatControl.FILEEXPORT_2 };

        protected ClsScanDataControl objScanDataControl = new ClsScanDataControl();

        /// <summary>
        /// 导出用的文件操作类，默认按导出格式设置导出
        /// </summary>
        private ClsFileOPControl objFileOPControl = new ClsFileOPControl();

        /// <summary>
        /// 调用方指定了文件操作类时为 true，这时导出用它的 ExportText(filename, dtData)
        /// </summary>
        private bool isSetFileOPControl = false;

        public frmQuery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 指定导出用的文件操作类（如 ClsHDFileOPControl），导出时调用它的 ExportText(filename, dtData)
        /// </summary>
        public void setFileOPControl(ClsFileOPControl objControl)
        {
            // The control and the flag must be set together, because only the flag decides the
            // export path in the three overrides; without it the given control would be called
            // through the format-driven overloads instead.
            objFileOPControl = objControl;
            isSetFileOPControl = true;
        }

        protected override void loadConditions()
        {
            cmbType.Items.Clear();
            cmbType.Items.Add("全部");
            // Adds five type names after "全部", so item n is type n-1, which QueryData passes on
            // unchanged.
            for (int i = 0; i <= 4; i++)
            {
                cmbType.Items.Add(objScanDataControl.getTypeName(i));
            }
            cmbType.SelectedIndex = 0;

            cmbEncoding.Items.Clear();
            // The items must stay exactly the EncodingType names, because exportFile turns
            // cmbEncoding.Text back into the enum with Enum.Parse.
            cmbEncoding.Items.AddRange(Enum.GetNames(typeof(EncodingType)));
            cmbEncoding.SelectedIndex = 0;

            // QueryData indexes STATISTICTYPES with this SelectedIndex, so the item order must
            // match that array: the second item, for example, sends statisticType 0.
            cmbStatistic.SelectedIndex = 0;
            cmbSaveType.SelectedIndex = 0;
            cmbUseFlag.SelectedIndex = 0;
            // Index 0 selects FILEEXPORT, the first entry of EXPORTTYPES, as the default export
            // format.
            cmbExportType.SelectedIndex = 0;

            fillComboBox(cmbOperator, objScanDataControl.getOperator());
            fillComboBox(cmbBill, objScanDataControl.getBill());
            fillComboBox(cmbComrade, objScanDataControl.getComrade());
            fillComboBox(cmbStock, objScanDataControl.getStock());
            fillComboBox(cmbChannel, objScanDataControl.getChannel());
            fillComboBox(cmbPort, objScanDataControl.getComPort());
        }

        /// <summary>
        /// The save type is passed as its raw index, the use flag as its display text, and the
        /// order checkbox as 1 or 0.
        /// </summary>
        protected override DataTable QueryData()
        {
            // 类型下拉框第 0 项为全部，第 n 项为类型 n-1，正是 GetQueryData 的 originType
            return objScanDataControl.GetQueryData(getDateCondition(dtpFrom), getDateCondition(dtpTo),
                txtBarcode.Text, txtBatch.Text, getCondition(cmbOperator), STATISTICTYPES[cmbStatistic.SelectedIndex],
                getCondition(cmbBill), getCondition(cmbComrade), getCondition(cmbStock), cmbType.SelectedIndex,
                getCondition(cmbChannel), getCondition(cmbPort), cmbSaveType.SelectedIndex, ckbAccurate.Checked,
                ckbNum.Checked, ckbOrder.Checked ? 1 : 0, cmbUseFlag.Text);
        }

        protected override void formatColumns()
        {
            // Titles use the same format name as the export, so the shown columns match what a
            // file export of that format writes.
            setColumnTitles(getExportType());
        }

        /// <summary>
        /// 导出设置为剪贴板时直接导出到剪贴板，不再选择文件；没有设置导出文件类型
        /// （或是按光标输出，查询窗口自己有焦点，不能用）时提示
        /// </summary>
        protected override bool checkExport()
        {
            // A caller-supplied control always exports text, so the clipboard branch and the
            // filter check are skipped.
            if (isSetFileOPControl)
            {
                return true;
            }
            string fileformat = getExportFileType();
            if (fileformat.Equals(ClsFileFormatControl.FILETYPECLIPBOARD))
            {
                // The clipboard export uses the form's current dtData and the configured
                // separator. It returns false so that no file is chosen afterwards.
                showExportResult(objFileOPControl.ExportClipBoard(getExportSeparater(), dtData, getExportType()));
                return false;
            }
            // The filter is empty only when the file type matches none of the known types.
            if (getExportFilter().Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsExportFail + "：" + fileformat);
                return false;
            }
            return true;
        }

        protected override string getExportFilter()
        {
            // A caller-supplied control always writes text files.
            if (isSetFileOPControl)
            {
                return TXTFILTER;
            }
            string fileformat = getExportFileType();
            // Excel and WPS spreadsheet formats share the .xls filter.
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEEXCEL) || fileformat.Equals(ClsFileFormatControl.FILETYPEWPSET))
            {
                return XLSFILTER;
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPETXT))
            {
                return TXTFILTER;
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPECSV))
            {
                return "CSV文件(*.csv)|*.csv|所有文件(*.*)|*.*";
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEXML) || fileformat.Equals(ClsFileFormatControl.FILETYPEDRUGXML))
            {
                return "XML文件(*.xml)|*.xml|所有文件(*.*)|*.*";
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEDBF))
            {
                return "DBF文件(*.dbf)|*.dbf|所有文件(*.*)|*.*";
            }
            // Unknown types reach here, and checkExport treats the empty filter as an export
            // failure.
            return string.Empty;
        }

        /// <summary>
        /// 指定了文件操作类时用它的 ExportText(filename, dt)；否则按所选导出格式的文件类型、分隔符、标题设置导出
        /// </summary>
        protected override bool exportFile(string filename, DataTable dt)
        {
            if (isSetFileOPControl)
            {
                return objFileOPControl.ExportText(filename, dt);
            }
            string filetype = getExportType();
            string fileformat = getExportFileType();
            // A title row is written only when the setting is exactly "Y"; any other value,
            // including empty, means no title.
            bool hastitle = objFileFormatControl.getFileFormatValue(filetype + "OUT", ClsFileFormatControl.HASTITLE).Equals("Y");
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEEXCEL))
            {
                return objFileOPControl.ExportExcel(filename, hastitle, dt, filetype);
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEWPSET))
            {
                return objFileOPControl.ExportWPSET(filename, hastitle, dt, filetype);
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEXML) || fileformat.Equals(ClsFileFormatControl.FILETYPEDRUGXML))
            {
                return objFileOPControl.ExportXML(filename, dt, filetype);
            }
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEDBF))
            {
                return objFileOPControl.ExportDBF(filename, dt, filetype);
            }
            // TXT, CSV and every other type not handled above fall through to a text export with
            // the chosen encoding and separator.
            EncodingType encodingType = (EncodingType)Enum.Parse(typeof(EncodingType), cmbEncoding.Text);
            return objFileOPControl.ExportText(filename, hastitle, getExportSeparater(), dt, filetype, encodingType);
        }

        /// <summary>
        /// 所选导出格式（EXPORT 或 EXPORT_2）
        /// </summary>
        private string getExportType()
        {
            return EXPORTTYPES[cmbExportType.SelectedIndex];
        }

        /// <summary>
        /// 所选导出格式设置的文件类型
        /// </summary>
        private string getExportFileType()
        {
            // The setting key is the format name plus "OUT", the same key used for the title flag
            // and the separator.
            return objFileFormatControl.getFileFormatValue(getExportType() + "OUT", ClsFileFormatControl.FILETYPE);
        }

        /// <summary>
        /// 所选导出格式设置的分隔符
        /// </summary>
        private char getExportSeparater()
        {
            // getSeparator turns the configured separator text into the single char used by the
            // text and clipboard exports.
            return objFileFormatControl.getSeparator(objFileFormatControl.getFileFormatValue(getExportType() + "OUT", ClsFileFormatControl.SEPARATER));
        }
    }
}
