namespace Boundary.EAI
{
    /// <summary>
    /// JALRIMEX 客户的参数设置（frmMain）：在 FrmParameter 的项目之外，
    /// 还显示分段导出的标题和条码各段长度（ClsFileOPControl.ExportFZExcel 使用）。
    /// </summary>
    public class FrmFZParameterSample : FrmParameter
    {
        public FrmFZParameterSample()
        {
            this.Name = "FrmFZParameterSample";
            setItemGroups(true, false);
        }
    }
}
