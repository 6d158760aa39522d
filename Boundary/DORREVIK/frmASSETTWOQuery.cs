/*
 * Reuses every filter and the text export of frmASSETQuery, but swaps in a
 * ClsASSETTWOScanDataControl and queries it through GetQueryData2 instead of GetQueryData.
 */
using System.Data;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.DORREVIK
{
    /// <summary>
    /// 资产查询（ASSETTWO、ASSET3）：条件同 frmASSETQuery，按资产汇总（ClsASSETTWOScanDataControl.GetQueryData2）；
    /// ASSET3 客户用 ClsASSET3FileOPControl 的 Excel 格式导出。
    /// </summary>
    public partial class frmASSETTWOQuery : frmASSETQuery
    {
        public frmASSETTWOQuery()
        {
            InitializeComponent();
            // Runs after the base constructor and replaces the control created there; queries then
            // use this instance.
            objASSETScanDataControl = new ClsASSETTWOScanDataControl();
        }

        protected override DataTable queryASSETData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,
            string strStock, int originType, bool isAccurate, string struseflag,
            string strBuyFrom, string strBuyTo, string strUseFrom, string strUseTo)
        {
            return objASSETScanDataControl.GetQueryData2(strFrom, strTo, strBarcode, strbatch, strOPer, strStock, originType, isAccurate,
                struseflag, strBuyFrom, strBuyTo, strUseFrom, strUseTo);
        }

        protected override bool exportExcel(string filename, DataTable dt)
        {
            // The ASSET3 Excel format applies only when the configured default customer equals the
            // ASSET3 value; otherwise the base ASSET file control does the export.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSET3))
            {
                ClsASSET3FileOPControl objFileOPControl = new ClsASSET3FileOPControl();
                return objFileOPControl.ExportExcel(filename, true, dt);
            }
            return base.exportExcel(filename, dt);
        }
    }
}
