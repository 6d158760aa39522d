/*
 * Queries scan data by barcode and name through ClsScanDataControl, and exports the single result
 * table through ClsZMFileOPControl's text export.
 */
using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// ZM 数据查询：按条码、商品名称汇总采集数据（ClsScanDataControl），导出为“编码 TAB 数量”的文本（ClsZMFileOPControl）。
    /// </summary>
    public partial class frmZMQuery : FrmBarcodeQueryBase
    {
        private ClsScanDataControl objScanDataControl = new ClsScanDataControl();

        public frmZMQuery()
        {
            InitializeComponent();
        }

        protected override DataTable QueryData()
        {
            // The accurate checkbox is passed straight through with the two search texts.
            return objScanDataControl.GetQueryData(txtBarcode.Text, txtName.Text, ckbAccurate.Checked);
        }

        /// <summary>
        /// 只有查询结果一张表，作为“编码 TAB 数量”部分导出；只写条码的那一部分没有对应的数据，传 null
        /// </summary>
        protected override bool exportFile(string filename, DataTable dt)
        {
            ClsZMFileOPControl objFileOPControl = new ClsZMFileOPControl();
            return objFileOPControl.ExportText(filename, null, dt);
        }
    }
}
