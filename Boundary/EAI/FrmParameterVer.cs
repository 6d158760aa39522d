namespace Boundary.EAI
{
    /// <summary>
    /// GARVOVIO 客户的参数设置（frmMain）。
    /// 与 FrmParameter 显示相同的项目，保留调用方使用的类名。
    /// </summary>
    public class FrmParameterVer : FrmParameter
    {
        public FrmParameterVer()
        {
            this.Name = "FrmParameterVer";
        }
    }
}
