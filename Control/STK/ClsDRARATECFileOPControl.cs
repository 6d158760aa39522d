namespace Control.STK
{
    /// <summary>
    /// DRARATEC 客户的扫描数据导出（上传或停止采集后调用 ExportFile）。
    /// 该客户的商品导入（ClsDRARATECDataControl：定长 goods.txt）与 EVLETIA 相同，
    /// 导出也同 EVLETIA：未导出的记录按单据类型和单号写成 ssFileSaveDir 下的
    /// SH/TH/PS/PD/PF + 单号 + ".txt"，每行 "条码,数量"，然后标记为已导出。
    /// </summary>
    public class ClsDRARATECFileOPControl : ClsEVLETIAFileOPControl
    {
    }
}
