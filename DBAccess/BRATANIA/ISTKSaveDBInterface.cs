using System;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 对接软件的保存接口，由插件程序集 "junction" + ClsGlobal.defaultUsedSoftware 中的 ClsSTKSaveDBControl 实现
    /// </summary>
    public interface ISTKSaveDBInterface
    {
    }
}
