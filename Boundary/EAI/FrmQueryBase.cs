/*
 * Gives query forms a shared flow built from virtual hooks that subclasses override. Showing the
 * form calls loadConditions. The Query button runs doQuery: checkConditions, then QueryData, then
 * the result is bound to the grid, kept in dtData, passed through formatColumns and summarised in
 * the status label. The Export button needs dtData to hold rows, then ExportData runs checkExport,
 * asks for a file with getSaveFileName, calls exportFile and reports the result. dtData is the
 * state the two buttons share, so an export always writes the table from the last successful
 * query.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 查询窗体的共用布局：上面是查询条件，中间是数据列表，下面是记录数和查询、导出、关闭按钮。
    /// 各查询窗体继承它，只写自己的条件、查询和导出。
    /// </summary>
    public partial class FrmQueryBase : Form
    {
        /// <summary>
        /// 文本文件的保存过滤
        /// </summary>
        protected const string TXTFILTER = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";

        /// <summary>
        /// Excel文件的保存过滤
        /// </summary>
        protected const string XLSFILTER = "Excel文件(*.xls)|*.xls|所有文件(*.*)|*.*";

        /// <summary>
        /// Used by setColumnTitles to read the display format and the hidden-field list for a file
        /// type.
        /// </summary>
        protected ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// 最近一次查询的结果，导出用的就是它
        /// </summary>
        protected DataTable dtData;

        public FrmQueryBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 装入条件列表。窗体可能在本地数据库打开之前就被创建（frmMain 的字段初始化），
        /// 所以数据库只在显示时才读。
        /// </summary>
        private void FrmQueryBase_Load(object sender, EventArgs e)
        {
            // The error is shown instead of being rethrown, so the form still opens with whatever
            // conditions were loaded before the failure.
            try
            {
                loadConditions();
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
            }
        }

        /// <summary>
        /// 窗体显示时装入条件，子类按需重写
        /// </summary>
        protected virtual void loadConditions()
        {
        }

        /// <summary>
        /// 查询前检查条件；返回 false 时不查询（子类自己提示）
        /// </summary>
        protected virtual bool checkConditions()
        {
            return true;
        }

        /// <summary>
        /// 按当前条件取数据；null 表示查询失败
        /// </summary>
        protected virtual DataTable QueryData()
        {
            // The base returns null, so doQuery reports a failure unless a subclass overrides
            // this.
            return null;
        }

        /// <summary>
        /// 导出文件的默认文件名
        /// </summary>
        protected virtual string getExportFileName()
        {
            // An empty default leaves the save dialog's file name box blank.
            return string.Empty;
        }

        /// <summary>
        /// 导出文件的保存过滤
        /// </summary>
        protected virtual string getExportFilter()
        {
            return TXTFILTER;
        }

        /// <summary>
        /// 导出前检查（如必填的导出参数）；返回 false 时不导出（子类自己提示）
        /// </summary>
        protected virtual bool checkExport()
        {
            return true;
        }

        /// <summary>
        /// 把数据导出到文件，成功返回 true
        /// </summary>
        protected virtual bool exportFile(string filename, DataTable dt)
        {
            // The base returns false, so a subclass that does not override this always gets the
            // export-failed message.
            return false;
        }

        /// <summary>
        /// 导出 dtData（已确认有数据）：选择文件后调用 exportFile 并提示结果
        /// </summary>
        protected virtual void ExportData(DataTable dt)
        {
            if (!checkExport())
            {
                return;
            }
            // getSaveFileName returns an empty string when the dialog is cancelled, and that is
            // checked next.
            string filename = getSaveFileName(getExportFileName(), getExportFilter());
            if (filename.Length == 0)
            {
                return;
            }
            bool isOK;
            // The finally block restores the cursor even if exportFile throws. The exception then
            // reaches btnExport_Click, which shows rsExportFail, and showExportResult is skipped.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                isOK = exportFile(filename, dt);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showExportResult(isOK);
        }

        /// <summary>
        /// 数据绑定后设置列标题，子类按需重写
        /// </summary>
        protected virtual void formatColumns()
        {
        }

        /// <summary>
        /// 查询并显示结果和合计
        /// </summary>
        protected void doQuery()
        {
            if (!checkConditions())
            {
                return;
            }

            DataTable dt = null;
            try
            {
                // The cursor is set inside the try, so the finally resets it on the success, null
                // and exception paths alike.
                this.Cursor = Cursors.WaitCursor;
                dt = QueryData();
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                // Returning here leaves dtData and the grid showing the previous result.
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // A null result, which is what the base QueryData returns, gets the generic failure
            // message and also keeps the previous result.
            if (dt == null)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail);
                return;
            }

            // dtData is replaced only after a successful query, so the Export button uses exactly
            // this table.
            dtData = dt;
            dgvData.DataSource = dtData;
            // This is called after DataSource is set because the grid columns exist only once the
            // table is bound.
            formatColumns();
            showStatus();
        }

        /// <summary>
        /// 状态栏：记录数，有数量列（Amount）时再加数量合计
        /// </summary>
        private void showStatus()
        {
            // For example, 3 rows with Amount values "3", "" and "2.5" give "记录数：3    数量合计：5.5".
            string strInfo = "记录数：" + dtData.Rows.Count.ToString();
            if (dtData.Columns.Contains("Amount"))
            {
                double dblSum = 0;
                double dblValue;
                foreach (DataRow row in dtData.Rows)
                {
                    // Values that do not parse are skipped rather than counted as errors; a DBNull
                    // gives an empty string and is skipped. Parsing uses the current culture.
                    if (double.TryParse(row["Amount"].ToString(), out dblValue))
                    {
                        dblSum += dblValue;
                    }
                }
                strInfo += "    数量合计：" + dblSum.ToString();
            }
            lblStatus.Text = strInfo;
        }

        /// <summary>
        /// 用档案格式 filetype 的标题（ctitle）作列标题，并隐藏该格式里设为不显示的栏位
        /// </summary>
        protected void setColumnTitles(string filetype)
        {
            DataTable dtFormat = objFileFormatControl.getFileFormat(filetype);
            DataTable dtHide = objFileFormatControl.getHideFields(filetype);
            foreach (DataGridViewColumn column in dgvData.Columns)
            {
                // getFieldName lets a subclass map a bound column name to a different format field
                // name.
                string strField = getFieldName(column.DataPropertyName);
                DataRow row = findField(dtFormat, strField);
                if (row != null)
                {
                    // A match in the format table wins. The hide list is checked only for columns
                    // that have no title in the format.
                    column.HeaderText = row["ctitle"].ToString();
                }
                else if (findField(dtHide, strField) != null)
                {
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// 数据列名对应的档案格式栏位名，默认相同
        /// </summary>
        protected virtual string getFieldName(string columnName)
        {
            return columnName;
        }

        /// <summary>
        /// 按栏位名（不分大小写）找档案格式的行
        /// </summary>
        private static DataRow findField(DataTable dtFormat, string fieldName)
        {
            // A null table matches nothing, so if there is no format the columns keep their data
            // column names as headers.
            if (dtFormat == null)
            {
                return null;
            }
            foreach (DataRow row in dtFormat.Rows)
            {
                // The format table must have a cfieldName column. Matching ignores case, and the
                // first match is returned.
                if (string.Equals(row["cfieldName"].ToString(), fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// 用 "*" 作第一项（全部），再加上查到的不为空的值
        /// </summary>
        protected static void fillComboBox(ComboBox cmb, DataTable dt)
        {
            cmb.Items.Clear();
            // "*" stands for no restriction, and selecting index 0 makes that the default.
            cmb.Items.Add("*");
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Only the first column of each row is used. Empty values are dropped, but
                    // duplicates are kept as they are.
                    string strValue = row[0].ToString();
                    if (strValue.Length > 0)
                    {
                        cmb.Items.Add(strValue);
                    }
                }
            }
            cmb.SelectedIndex = 0;
        }

        /// <summary>
        /// 条件框的值；空白当作 "*"（不限）
        /// </summary>
        protected static string getCondition(System.Windows.Forms.Control ctl)
        {
            // Text made only of whitespace also becomes "*".
            string strValue = ctl.Text.Trim();
            if (strValue.Length == 0)
            {
                return "*";
            }
            return strValue;
        }

        /// <summary>
        /// 日期条件：勾选时为 yyyy-MM-dd，否则 "*"（不限）
        /// </summary>
        protected static string getDateCondition(DateTimePicker dtp)
        {
            if (!dtp.Checked)
            {
                return "*";
            }
            // The format comes from ClsGlobal.dtShortFormat.
            return dtp.Value.ToString(ClsGlobal.dtShortFormat);
        }

        /// <summary>
        /// 选择导出文件，默认在文件保存目录；取消时返回空串
        /// </summary>
        protected string getSaveFileName(string defaultName, string filter)
        {
            sfdExport.Filter = filter;
            sfdExport.FileName = defaultName;
            // InitialDirectory is set only when the directory exists. Otherwise the dialog uses
            // its own default, and RestoreDirectory is set in the designer.
            if (Directory.Exists(ClsGlobal.ssFileSaveDir))
            {
                sfdExport.InitialDirectory = ClsGlobal.ssFileSaveDir;
            }
            // Callers treat an empty result as a cancel.
            if (sfdExport.ShowDialog(this) != DialogResult.OK)
            {
                return string.Empty;
            }
            return sfdExport.FileName;
        }

        /// <summary>
        /// 按导出方法的返回值提示
        /// </summary>
        protected void showExportResult(bool isOK)
        {
            if (isOK)
            {
                ClsFormInfo.ShowInformation(this, Resources.rsCreateFileSuccess);
            }
            else
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            doQuery();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // This check guarantees ExportData always receives a table that has at least one row.
            if (dtData == null || dtData.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return;
            }
            try
            {
                // Any exception from ExportData, including one from exportFile, is shown as an
                // export failure.
                ExportData(dtData);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail, ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
