/*
 * Asset query screen built on FrmQueryBase. The QueryData override reads the date pickers, text
 * boxes and the exact-match box and passes thirteen filter values to queryASSETData, which asks
 * objASSETScanDataControl for the table. Excel export goes through exportFile to the virtual
 * exportExcel, using an XLS default name and filter. A separate button writes the held result
 * dtData as text. Subclasses swap the data control and override the two virtual methods.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRATENO.Properties;
using Boundary.EAI;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.DORREVIK
{
    /// <summary>
    /// 资产查询：按盘点日期、条码、使用者、使用部门、购置日期、领用日期列出资产盘点数据和未盘到的资产
    /// （ClsASSETScanDataControl.GetQueryData），导出 Excel 或条码文本（ClsASSETFileOPControl）。
    /// </summary>
    public partial class frmASSETQuery : FrmQueryBase
    {
        /// <summary>
        /// Protected and not readonly so a subclass constructor can replace it; frmASSETTWOQuery
        /// overwrites the instance created here right after the base constructor runs.
        /// </summary>
        protected ClsASSETScanDataControl objASSETScanDataControl = new ClsASSETScanDataControl();

        public frmASSETQuery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fixed values fill the operator and use-flag arguments ("*") and the origin type (0), so
        /// these do not depend on the screen. The pickers and txtStock go through the base helpers
        /// getDateCondition and getCondition rather than passing their raw values.
        /// </summary>
        protected override DataTable QueryData()
        {
            // 查询语句没有操作员列，操作员只能不限；类型和使用标志查询时不用
            return queryASSETData(getDateCondition(dtpFrom), getDateCondition(dtpTo), txtBarcode.Text, txtBatch.Text, "*",
                getCondition(txtStock), 0, ckbAccurate.Checked, "*",
                getDateCondition(dtpBuyFrom), getDateCondition(dtpBuyTo), getDateCondition(dtpUseFrom), getDateCondition(dtpUseTo));
        }

        /// <summary>
        /// 资产数据查询（明细）
        /// </summary>
        protected virtual DataTable queryASSETData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,
            string strStock, int originType, bool isAccurate, string struseflag,
            string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            // Virtual so a subclass can call another query on the same control while keeping the
            // filter collection in QueryData.
            return objASSETScanDataControl.GetQueryData(strFrom, strTo, strBarcode, strbatch, strOPer, strStock, originType, isAccurate,
                struseflag, strBuyFrom, strBuyTo, strUseFrom, strUseTo);
        }

        /// <summary>
        /// 导出 Excel（带标题）
        /// </summary>
        protected virtual bool exportExcel(string filename, DataTable dt)
        {
            // A new file control is created on each export; the true argument asks for the title
            // row mentioned in the summary.
            ClsASSETFileOPControl objFileOPControl = new ClsASSETFileOPControl();
            return objFileOPControl.ExportExcel(filename, true, dt);
        }

        protected override string getExportFileName()
        {
            return ClsASSETFileOPControl.FILEDATAXLS;
        }

        protected override string getExportFilter()
        {
            return XLSFILTER;
        }

        protected override bool exportFile(string filename, DataTable dt)
        {
            // This only forwards to exportExcel, so the Excel format is chosen by whichever
            // override of exportExcel is in force.
            return exportExcel(filename, dt);
        }

        /// <summary>
        /// 导出条码文本，每行一个条码
        /// </summary>
        private void btnExportText_Click(object sender, EventArgs e)
        {
            // dtData holds the last query result kept by the base form; if nothing has been
            // queried or there are no rows, a warning is shown and no file dialog opens.
            if (dtData == null || dtData.Rows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return;
            }
            string filename = getSaveFileName(ClsASSETFileOPControl.FILEDATA, TXTFILTER);
            // An empty file name ends the export without any message.
            if (filename.Length == 0)
            {
                return;
            }
            try
            {
                ClsASSETFileOPControl objFileOPControl = new ClsASSETFileOPControl();
                // The result of ExportText is handed to the base showExportResult. Any exception
                // is caught below, logged through ClsFormInfo.ShowError and shown with its
                // message.
                showExportResult(objFileOPControl.ExportText(filename, dtData));
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsExportFail, ex);
            }
        }
    }
}
