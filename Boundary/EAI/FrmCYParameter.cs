namespace Boundary.EAI
{
    /// <summary>
    /// ZALBEVIO 客户的系统设置（FrmCYMain）：在 FrmParameter 的项目之外，
    /// 还显示导出格式（ClsCYFileOPControl 的 isBarcodenum、isSelfIDBarnum）和对接软件数据库连接按钮。
    /// </summary>
    public class FrmCYParameter : FrmParameter
    {
        public FrmCYParameter()
        {
            this.Name = "FrmCYParameter";
            setItemGroups(false, true);
        }
    }
}
