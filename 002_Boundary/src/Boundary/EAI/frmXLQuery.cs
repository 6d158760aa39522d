using System.Data;
using BRATENO.Properties;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// XL 数据查询：按条码、商品名称汇总采集数据（ClsXLDataControl），
    /// 导入商品文件 comm.txt 和条码文件 barcode.txt，按通道导出出入库文本（ClsXLFileOPControl）。
    /// </summary>
    public partial class frmXLQuery : FrmBarcodeQueryBase
    {
        private ClsXLDataControl objXLDataControl = new ClsXLDataControl();

        public frmXLQuery()
        {
            InitializeComponent();
        }

        protected override DataTable QueryData()
        {
            return objXLDataControl.GetQueryData(txtBarcode.Text, txtName.Text, ckbAccurate.Checked);
        }

        protected override void deleteQueryData(string strBarcode, string strName, bool isAccurate)
        {
            objXLDataControl.DeleteQueryData(strBarcode, strName, isAccurate);
        }

        protected override string getGoodsFileName()
        {
            return ClsXLDataControl.FILECOMM;
        }

        protected override bool importGoods(string filename)
        {
            return objXLDataControl.ImportTextCOMM(filename);
        }

        protected override string getBarcodeFileName()
        {
            return ClsXLDataControl.FILEBARCODE;
        }

        protected override bool importBarcode(string filename)
        {
            return objXLDataControl.ImportTextBarcode(filename);
        }

        /// <summary>
        /// 导出要填部门编号和操作员号；每个通道一个文件（文件名的"."前加通道号）
        /// </summary>
        protected override void ExportData(DataTable dt)
        {
            txtDepartNo.Text = txtDepartNo.Text.Trim();
            if (txtDepartNo.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtDepartNo.Focus();
                return;
            }
            txtOperatorNo.Text = txtOperatorNo.Text.Trim();
            if (txtOperatorNo.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtOperatorNo.Focus();
                return;
            }

            string filename = getSaveFileName(ClsXLDataControl.FILEDATA, TXTFILTER);
            if (filename.Length == 0)
            {
                return;
            }
            ClsXLFileOPControl objFileOPControl = new ClsXLFileOPControl();
            showExportResult(objFileOPControl.ExportText(filename, dt, txtDepartNo.Text, txtOperatorNo.Text));
        }
    }
}
