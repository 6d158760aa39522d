/*
 * Shows stock-versus-count differences without any conditions. The condition panel is hidden,
 * OnShown runs the query as soon as the form appears, and export writes the result to Excel
 * through ClsFileOPControl.
 */
using System;
using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// 盘点差异查询：商品表的库存与盘点数量的差异（ClsDataOPControl.getDatas 盘点差异），
    /// 打开时即查询，导出为 Excel（ClsFileOPControl.ExportExcel，与差异表的 9 列相同）。
    /// </summary>
    public partial class frmDiffQuery : FrmQueryBase
    {
        /// <summary>
        /// One data-access instance is kept for the form's lifetime and reused by every query.
        /// </summary>
        private ClsDataOPControl objDataOPControl = new ClsDataOPControl();

        public frmDiffQuery()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // This is called after base.OnShown, so the query starts only once the form is
            // displayed.
            doQuery();
        }

        protected override DataTable QueryData()
        {
            // 差异查询的语句与档案类型无关；类型只决定是否按商品重排，差异表没有排序列，所以不能用商品类型
            return objDataOPControl.getDatas(ClsFileFormatControl.FILESAVEDATA);
        }

        protected override string getExportFilter()
        {
            return XLSFILTER;
        }

        protected override bool exportFile(string filename, DataTable dt)
        {
            ClsFileOPControl objFileOPControl = new ClsFileOPControl();
            return objFileOPControl.ExportExcel(filename, true, dt);
        }
    }
}
