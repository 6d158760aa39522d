using System;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;

namespace Boundary.EAI
{
    /// <summary>
    /// 按条码、商品名称（精确或模糊）查询采集数据的客户查询窗体的共用部分，
    /// 另有删除查询数据、导入商品、导入条码按钮；子类不支持的按钮自己隐藏。
    /// </summary>
    public partial class FrmBarcodeQueryBase : FrmQueryBase
    {
        public FrmBarcodeQueryBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 删除符合条码、商品名称条件的数据
        /// </summary>
        protected virtual void deleteQueryData(string strBarcode, string strName, bool isAccurate)
        {
        }

        /// <summary>
        /// 商品文件的默认文件名
        /// </summary>
        protected virtual string getGoodsFileName()
        {
            return string.Empty;
        }

        /// <summary>
        /// 导入商品文件，成功返回 true
        /// </summary>
        protected virtual bool importGoods(string filename)
        {
            return false;
        }

        /// <summary>
        /// 条码文件的默认文件名
        /// </summary>
        protected virtual string getBarcodeFileName()
        {
            return string.Empty;
        }

        /// <summary>
        /// 导入条码文件，成功返回 true
        /// </summary>
        protected virtual bool importBarcode(string filename)
        {
            return false;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            doDelete(Resources.rsDeleteQueryData, delegate
            {
                deleteQueryData(txtBarcode.Text, txtName.Text, ckbAccurate.Checked);
            });
        }

        /// <summary>
        /// 与主窗体导入商品资料一样，先清空商品表再导入
        /// </summary>
        private void btnImportGoods_Click(object sender, EventArgs e)
        {
            string filename = getOpenFileName(getGoodsFileName(), TXTFILTER);
            if (filename.Length == 0)
            {
                return;
            }
            bool isOK;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ClsDataOPControl objDataOPControl = new ClsDataOPControl();
                objDataOPControl.DeleteData(ClsFileFormatControl.FILEGOODS);
                isOK = importGoods(filename);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsImportFail, ex);
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showImportResult(isOK);
        }

        /// <summary>
        /// 条码文件补充到已导入的商品上，不清空商品表
        /// </summary>
        private void btnImportBarcode_Click(object sender, EventArgs e)
        {
            string filename = getOpenFileName(getBarcodeFileName(), TXTFILTER);
            if (filename.Length == 0)
            {
                return;
            }
            bool isOK;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                isOK = importBarcode(filename);
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsImportFail, ex);
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showImportResult(isOK);
        }
    }
}
