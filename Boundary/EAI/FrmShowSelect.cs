/*
 * Shows a DataTable in a read-only grid where a single row can be selected, and returns one column
 * of the chosen row. The caller must call setData before showing the form; setData stores the
 * column ordinal and binds the table. OK or a double-click on a row copies that row's value into
 * selectvalue, sets DialogResult.OK and closes. Cancel is wired in the designer to
 * DialogResult.Cancel, which leaves selectvalue empty.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Boundary.EAI
{
    /// <summary>
    /// 选择窗体：列出一张表，用户选中一行后返回该行指定列的值（如工作薄名、门店编号）
    /// </summary>
    public partial class FrmShowSelect : Form
    {
        /// <summary>
        /// 选中的值（确定后有效）
        /// </summary>
        public string selectvalue = string.Empty;

        /// <summary>
        /// 取值的列序号
        /// </summary>
        private int nValueIndex;

        public FrmShowSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置要选择的数据
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="index">取值的列序号</param>
        public void setData(DataTable dt, int index)
        {
            // This is an ordinal in dt, not a grid column index. It must be less than dt's column
            // count, or OK throws.
            nValueIndex = index;
            dgvData.DataSource = dt;
        }

        /// <summary>
        /// 确定：取当前行的值
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no current row, for example on an empty table, OK does nothing and the dialog
            // stays open.
            if (dgvData.CurrentRow == null)
            {
                return;
            }
            // The cast assumes the grid is bound to a DataTable, whose rows are exposed as
            // DataRowView.
            DataRowView row = (DataRowView)dgvData.CurrentRow.DataBoundItem;
            selectvalue = row.Row[nValueIndex].ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 双击行等同于确定
        /// </summary>
        private void dgvData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the column header row, so a double-click on a header does not
            // select anything.
            if (e.RowIndex >= 0)
            {
                btnOK_Click(sender, e);
            }
        }
    }
}
