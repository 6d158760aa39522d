/*
 * Looks up goods by barcode or code, optionally narrowed by lot number. checkConditions trims all
 * three boxes and needs a barcode or a code. QueryData chooses the local or the software database
 * and calls getGoodsData. formatColumns titles the grid from the goods format and then hides the
 * sort-only columns.
 */
using System.Data;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 商品查询：按条码或编码（可加批号）查商品资料（ClsDataOPControl.getGoodsData），
    /// 查本地商品表，设置了查询软件数据库时查软件数据库。
    /// </summary>
    public partial class frmGoodsQuery2 : FrmQueryBase
    {
        /// <summary>
        /// 本地商品查询多出的排序用列，不显示
        /// </summary>
        private static readonly string[] SORTCOLUMNS = { "barcodelen", "barcodeflag", "IDlen", "IDFlag" };

        private ClsDataOPControl objDataOPControl = new ClsDataOPControl();

        public frmGoodsQuery2()
        {
            InitializeComponent();
        }

        protected override bool checkConditions()
        {
            txtBarcode.Text = txtBarcode.Text.Trim();
            txtSelfID.Text = txtSelfID.Text.Trim();
            txtLotNo.Text = txtLotNo.Text.Trim();
            // A lot number alone is not enough: entering only a lot number shows the warning and
            // moves the focus to the barcode box.
            if (txtBarcode.Text.Length == 0 && txtSelfID.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                txtBarcode.Focus();
                return false;
            }
            return true;
        }

        protected override DataTable QueryData()
        {
            // 与实时查询相同：查本地库，除非设置了查询软件数据库且保存到软件数据库
            bool isLocal = ClsGlobal.isLocalQuery || !ClsGlobal.isInsertSoftwareDB;
            DataTable dt = objDataOPControl.getGoodsData(isLocal, txtBarcode.Text, txtSelfID.Text, txtLotNo.Text);
            // A null table shows no message. An empty table shows the not-found notice but is
            // still returned to the caller.
            if (dt != null && dt.Rows.Count == 0)
            {
                ClsFormInfo.ShowInformation(this, Resources.rsQueryNotFind);
            }
            return dt;
        }

        protected override void formatColumns()
        {
            setColumnTitles(ClsFileFormatControl.FILEGOODS);
            foreach (DataGridViewColumn column in dgvData.Columns)
            {
                foreach (string name in SORTCOLUMNS)
                {
                    // The comparison ignores case, so a column bound to IDLEN or BarcodeLen is
                    // hidden as well.
                    if (string.Equals(column.DataPropertyName, name, System.StringComparison.OrdinalIgnoreCase))
                    {
                        column.Visible = false;
                    }
                }
            }
        }
    }
}
