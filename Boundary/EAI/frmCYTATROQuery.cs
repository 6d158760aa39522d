/*
 * Keeps the frmQuery conditions and query, and replaces only the export: checkExport always allows
 * it, the save dialog uses the text filter, and ClsCYTATROFileOPControl.ExportText writes the
 * table and returns its success flag.
 */
using System.Data;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// 数据查询（CYTATRO）：条件和查询与 frmQuery 相同，导出为 ClsCYTATROFileOPControl 的文本（单号,条码,ID,导入时间）
    /// </summary>
    public partial class frmCYTATROQuery : frmQuery
    {
        public frmCYTATROQuery()
        {
            // InitializeComponent hides the inherited export-type and encoding selectors, since
            // exportFile below never reads them.
            InitializeComponent();
        }

        protected override bool checkExport()
        {
            return true;
        }

        protected override string getExportFilter()
        {
            return TXTFILTER;
        }

        protected override bool exportFile(string filename, DataTable dt)
        {
            ClsCYTATROFileOPControl objFileOPControl = new ClsCYTATROFileOPControl();
            return objFileOPControl.ExportText(filename, dt);
        }
    }
}
