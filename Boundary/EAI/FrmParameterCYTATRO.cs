namespace Boundary.EAI
{
    /// <summary>
    /// VALRANIA、GALMERIA 客户（frmMain）和资产系统（frmASSETMain）的参数设置。
    /// 与 FrmParameter 显示相同的项目，保留调用方使用的类名。
    /// </summary>
    public class FrmParameterCYTATRO : FrmParameter
    {
        public FrmParameterCYTATRO()
        {
            this.Name = "FrmParameterCYTATRO";
        }
    }
}
