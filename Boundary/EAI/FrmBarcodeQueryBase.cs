/*
 * Query form base that adds barcode, product-name and exact-match condition controls to
 * FrmQueryBase.
 */
namespace Boundary.EAI
{
    /// <summary>
    /// 按条码、商品名称（精确或模糊）查询采集数据的客户查询窗体的共用条件
    /// </summary>
    public partial class FrmBarcodeQueryBase : FrmQueryBase
    {
        public FrmBarcodeQueryBase()
        {
            InitializeComponent();
        }
    }
}
