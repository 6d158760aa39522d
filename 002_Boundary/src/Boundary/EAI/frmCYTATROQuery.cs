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
            InitializeComponent();
        }

        protected override void ExportData(DataTable dt)
        {
            string filename = getSaveFileName(string.Empty, TXTFILTER);
            if (filename.Length == 0)
            {
                return;
            }
            ClsCYTATROFileOPControl objFileOPControl = new ClsCYTATROFileOPControl();
            showExportResult(objFileOPControl.ExportText(filename, dt));
        }
    }
}
