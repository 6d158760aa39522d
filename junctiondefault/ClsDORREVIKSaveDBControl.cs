using DBAccess.BRATANIA;

namespace junctiondefault
{
    /// <summary>
    /// 资产提交接口（对接软件 default），由 DataAccess.CreateDORREVIKSaveDBInterface 按名称创建。
    /// 接口没有成员，调用方只保存创建的实例。
    /// </summary>
    public class ClsDORREVIKSaveDBControl : ISTKSaveDBInterface
    {
    }
}
