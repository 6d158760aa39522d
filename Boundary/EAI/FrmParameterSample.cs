namespace Boundary.EAI
{
    /// <summary>
    /// 9800/9900 系统和 ZALTARIA、FENRIDOR、CALLATO、EVLETIA、DRARATEC、LANDANIX、EVMETOR 等客户的参数设置（frmMain）。
    /// 与 FrmParameter 显示相同的项目，保留调用方使用的类名。
    /// </summary>
    public class FrmParameterSample : FrmParameter
    {
        public FrmParameterSample()
        {
            this.Name = "FrmParameterSample";
        }
    }
}
