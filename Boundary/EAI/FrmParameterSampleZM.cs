namespace Boundary.EAI
{
    /// <summary>
    /// NORBETOR 客户的参数设置（frmMain，无 433 设置）。
    /// 与 FrmParameter 显示相同的项目，保留调用方使用的类名。
    /// </summary>
    public class FrmParameterSampleZM : FrmParameter
    {
        public FrmParameterSampleZM()
        {
            this.Name = "FrmParameterSampleZM";
        }
    }
}
