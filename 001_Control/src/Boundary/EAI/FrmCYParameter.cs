using Control.STK;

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
            // FrmCYMain 启动时不读参数文件，所以先从参数文件刷新 ClsGlobal，窗体显示的才是已保存的参数
            ClsParameterControl.FreshGlobalValues();
            setItemGroups(false, true);
        }
    }
}
