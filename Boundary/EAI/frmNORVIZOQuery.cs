/*
 * Follows the same flow as the HY query, but ClsNORVIZODataControl supplies the summed rows and
 * the file name. The designer relabels the inherited barcode box as code, so txtBarcode holds a
 * code here.
 */
using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// NORVIZO 数据查询：按编码、商品名称汇总采集数据（ClsNORVIZODataControl.GetQueryDataHY）。
    /// ClsNORVIZODataControl 没有导出方法，它的查询结果与 HY 的格式相同，所以盘点文件 PDPOSIN.TXT 用 ClsHYFileOPControl 导出。
    /// </summary>
    public partial class frmNORVIZOQuery : FrmBarcodeQueryBase
    {
        private ClsNORVIZODataControl objNORVIZODataControl = new ClsNORVIZODataControl();

        public frmNORVIZOQuery()
        {
            InitializeComponent();
        }

        protected override DataTable QueryData()
        {
            return objNORVIZODataControl.GetQueryDataHY(txtBarcode.Text, txtName.Text, ckbAccurate.Checked);
        }

        protected override string getExportFileName()
        {
            return ClsNORVIZODataControl.FILEPDPOSIN;
        }

        protected override bool exportFile(string filename, DataTable dt)
        {
            // Any change to the columns that GetQueryDataHY returns must keep the layout that
            // ClsHYFileOPControl.ExportText expects.
            ClsHYFileOPControl objFileOPControl = new ClsHYFileOPControl();
            return objFileOPControl.ExportText(filename, dt);
        }
    }
}
