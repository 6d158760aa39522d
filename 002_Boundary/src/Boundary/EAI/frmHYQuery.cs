using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// HY 数据查询：按条码、商品名称汇总采集数据（ClsHYDataControl），
    /// 导入款式文件 pdstyle.txt 和条码文件 pdupc.txt，导出盘点文件 pdposin.txt（ClsHYFileOPControl）。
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

        protected override void deleteQueryData(string strBarcode, string strName, bool isAccurate)
        {
            objHYDataControl.DeleteQueryData(strBarcode, strName, isAccurate);
        }

        protected override string getGoodsFileName()
        {
            return ClsHYDataControl.FILEPDSTYLE;
        }

        protected override bool importGoods(string filename)
        {
            return objHYDataControl.ImportTextpdstyle(filename);
        }

        protected override string getBarcodeFileName()
        {
            return ClsHYDataControl.FILEPDUPC;
        }

        protected override bool importBarcode(string filename)
        {
            return objHYDataControl.ImportTextpdupc(filename);
        }

        protected override void ExportData(DataTable dt)
        {
            string filename = getSaveFileName(ClsHYDataControl.FILEPDPOSIN, TXTFILTER);
            if (filename.Length == 0)
            {
                return;
            }
            ClsHYFileOPControl objFileOPControl = new ClsHYFileOPControl();
            showExportResult(objFileOPControl.ExportText(filename, dt));
        }
    }
}
