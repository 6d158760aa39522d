namespace Control.STK
{
    /// <summary>
    /// CALLATO2 客户上传后的导出（ExpoftTXT）。
    /// 该客户的数据类（ClsHXDataControl2）与 CALLATO3 的 ClsHXDataControl3 单据类型相同，
    /// 导出也同 ClsHXFileOPControl3：类型 1-8 的未导出记录写成 ssFileSaveDir 下的
    /// zpf.dbf、pddata.txt、pfsalef.dbf、pfreturn.dbf、askf.dbf、acceptf.txt、returnf.dbf、pandian.txt。
    /// </summary>
    public class ClsHXFileOPControl2 : ClsHXFileOPControl3
    {
    }
}
