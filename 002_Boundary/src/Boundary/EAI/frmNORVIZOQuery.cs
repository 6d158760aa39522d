using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// NORVIZO 数据查询：按编码、商品名称汇总采集数据（ClsNORVIZODataControl.GetQueryDataHY），
    /// 导入款式文件 pdstyle.txt 和条码文件 PDUPC.TXT。ClsNORVIZODataControl 没有导出方法，
    /// 它的查询结果与 HY 的格式相同，所以盘点文件 PDPOSIN.TXT 用 ClsHYFileOPControl 导出。
    /// 没有与按编码查询条件相同的删除方法，删除按钮不显示。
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

        protected override string getGoodsFileName()
        {
            return ClsNORVIZODataControl.FILEPDSTYLE;
        }

        protected override bool importGoods(string filename)
        {
            return objNORVIZODataControl.ImportTextpdstyle(filename);
        }

        protected override string getBarcodeFileName()
        {
            return ClsNORVIZODataControl.FILEPDUPC;
        }

        protected override bool importBarcode(string filename)
        {
            return objNORVIZODataControl.ImportTextpdupc(filename);
        }

        protected override void ExportData(DataTable dt)
        {
            string filename = getSaveFileName(ClsNORVIZODataControl.FILEPDPOSIN, TXTFILTER);
            if (filename.Length == 0)
            {
                return;
            }
            ClsHYFileOPControl objFileOPControl = new ClsHYFileOPControl();
            showExportResult(objFileOPControl.ExportText(filename, dt));
        }
    }
}
