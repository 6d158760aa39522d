/*
 * Queries collected data by barcode and name through ClsXLDataControl, and exports it as text with
 * ClsXLFileOPControl. Before any export, checkExport requires a department number and an operator
 * number. exportFile then passes both values along with the table, under the default file name
 * FILEDATA.
 */
using System.Data;
using BRATENO.Properties;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// XL 数据查询：按条码、商品名称汇总采集数据（ClsXLDataControl），按通道导出出入库文本（ClsXLFileOPControl）。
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

        /// <summary>
        /// 导出要填部门编号和操作员号
        /// </summary>
        protected override bool checkExport()
        {
            // The trimmed value is written back into the box, so whitespace-only input counts as
            // empty and the exported value carries no padding.
            txtDepartNo.Text = txtDepartNo.Text.Trim();
            if (txtDepartNo.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtDepartNo.Focus();
                return false;
            }
            // This is checked only after the department passes, so focus goes to the first missing
            // field.
            txtOperatorNo.Text = txtOperatorNo.Text.Trim();
            if (txtOperatorNo.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtOperatorNo.Focus();
                return false;
            }
            return true;
        }

        protected override string getExportFileName()
        {
            return ClsXLDataControl.FILEDATA;
        }

        /// <summary>
        /// 每个通道一个文件（文件名的"."前加通道号）
        /// </summary>
        protected override bool exportFile(string filename, DataTable dt)
        {
            // A new file control is made for each export. It reads the two values trimmed in
            // checkExport.
            ClsXLFileOPControl objFileOPControl = new ClsXLFileOPControl();
            return objFileOPControl.ExportText(filename, dt, txtDepartNo.Text, txtOperatorNo.Text);
        }
    }
}
