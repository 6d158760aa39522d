/*
 * Lists the scan records for one express bill number. checkConditions trims the number and
 * requires it, and QueryData passes it to ClsDeliveryRealTimeControl.getScanInfo. formatColumns
 * titles the columns from the export format, with getFieldName mapping each raw column name to
 * that format's field name.
 */
using System.Data;
using BRATENO.Properties;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// 快递单查询：按快递单号列出采集记录（ClsDeliveryRealTimeControl.getScanInfo）。
    /// 列标题用导出格式的标题（快递客户启动时改为快递单号、快递公司、打包员等）。
    /// ClsDeliveryRealTimeControl 没有导出方法，导出按钮不显示。
    /// </summary>
    public partial class frmDeliveryQuery : FrmQueryBase
    {
        public frmDeliveryQuery()
        {
            InitializeComponent();
        }

        protected override bool checkConditions()
        {
            // The trimmed text is written back to the box, so the query uses exactly what the user
            // sees, and input made only of spaces counts as empty.
            txtBillNo.Text = txtBillNo.Text.Trim();
            if (txtBillNo.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtBillNo.Focus();
                return false;
            }
            return true;
        }

        protected override DataTable QueryData()
        {
            return ClsDeliveryRealTimeControl.getScanInfo(txtBillNo.Text);
        }

        protected override void formatColumns()
        {
            setColumnTitles(ClsFileFormatControl.FILEEXPORT);
        }

        /// <summary>
        /// 这里是 ScanInfo 的原列名，带类型前缀（cBatch、nAmount、dtReceive），
        /// 导出格式的栏位名没有前缀（Batch、Amount、Receive）
        /// </summary>
        protected override string getFieldName(string columnName)
        {
            // For example, dtReceive becomes Receive, while the length and capital-letter checks
            // leave dt or dtx unchanged.
            if (columnName.Length > 2 && columnName.StartsWith("dt") && char.IsUpper(columnName[2]))
            {
                return columnName.Substring(2);
            }
            // For example, cBatch becomes Batch and nAmount becomes Amount, but code stays as it
            // is because its second letter is lowercase.
            if (columnName.Length > 1 && "cnb".IndexOf(columnName[0]) >= 0 && char.IsUpper(columnName[1]))
            {
                return columnName.Substring(1);
            }
            return columnName;
        }
    }
}
