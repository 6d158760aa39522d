/*
 * Sums collected data by barcode and goods name and exports it as the stock-count text file.
 * QueryData passes the inherited barcode, name and exact-match inputs to
 * ClsHYDataControl.GetQueryData, getExportFileName supplies the fixed file name, and
 * ClsHYFileOPControl.ExportText writes the table.
 */
using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// HY 数据查询：按条码、商品名称汇总采集数据（ClsHYDataControl），导出盘点文件 pdposin.txt（ClsHYFileOPControl）。
    /// </summary>
    public partial class frmHYQuery : FrmBarcodeQueryBase
    {
        private ClsHYDataControl objHYDataControl = new ClsHYDataControl();

        public frmHYQuery()
        {
            InitializeComponent();
        }

        protected override DataTable QueryData()
        {
            return objHYDataControl.GetQueryData(txtBarcode.Text, txtName.Text, ckbAccurate.Checked);
        }

        protected override string getExportFileName()
        {
            return ClsHYDataControl.FILEPDPOSIN;
        }

        protected override bool exportFile(string filename, DataTable dt)
        {
            ClsHYFileOPControl objFileOPControl = new ClsHYFileOPControl();
            return objFileOPControl.ExportText(filename, dt);
        }
    }
}
