using DBAccess.BRATANIA;

namespace junctiondefault
{
    /// <summary>
    /// 出库提交接口（对接软件 default），由 DataAccess.CreateSTKSaveDBInterface 按名称创建。
    /// 接口没有成员，调用方只保存创建的实例。
    /// </summary>
    public class ClsSTKSaveDBControl : ISTKSaveDBInterface
    {
    }
}
