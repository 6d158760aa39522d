using System;
using System.Data;
using System.Windows.Forms;
using BRATENO.Properties;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 数据查询：按日期、条码、批号、类型、操作员、单号、往来单位、仓库、通道、端口等条件列出或汇总
    /// 采集到的数据（ClsScanDataControl.GetQueryData），并按导出格式设置导出。
    /// </summary>
    public partial class frmQuery : FrmQueryBase
    {
        /// <summary>
        /// 统计方式下拉框各项对应 GetQueryData 的 statisticType：明细 1，汇总(分通道和单价) 0，汇总 2，按条码汇总 3，按编码汇总 4
        /// </summary>
        private static readonly int[] STATISTICTYPES = { 1, 0, 2, 3, 4 };

        /// <summary>
        /// 导出格式下拉框各项对应的档案格式
        /// </summary>
        private static readonly string[] EXPORTTYPES = { ClsFileFormatControl.FILEEXPORT, ClsFileFormatControl.FILEEXPORT_2 };

        protected ClsScanDataControl objScanDataControl = new ClsScanDataControl();

        /// <summary>
        /// 导出用的文件操作类，默认按导出格式设置导出
        /// </summary>
        private ClsFileOPControl objFileOPControl = new ClsFileOPControl();

        /// <summary>
        /// 调用方指定了文件操作类时为 true，这时导出用它的 ExportText(filename, dtData)
        /// </summary>
        private bool isSetFileOPControl = false;

        /// <summary>
        /// 当前结果的统计方式，只有明细（1）才能按行删除
        /// </summary>
        private int nStatisticType = 1;

        public frmQuery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 指定导出用的文件操作类（如 ClsHDFileOPControl），导出时调用它的 ExportText(filename, dtData)
        /// </summary>
        public void setFileOPControl(ClsFileOPControl objControl)
        {
            objFileOPControl = objControl;
            isSetFileOPControl = true;
        }

        protected override void loadConditions()
        {
            cmbType.Items.Clear();
            cmbType.Items.Add("全部");
            for (int i = 0; i <= 4; i++)
            {
                cmbType.Items.Add(objScanDataControl.getTypeName(i));
            }
            cmbType.SelectedIndex = 0;

            cmbEncoding.Items.Clear();
            cmbEncoding.Items.AddRange(Enum.GetNames(typeof(EncodingType)));
            cmbEncoding.SelectedIndex = 0;

            cmbStatistic.SelectedIndex = 0;
            cmbSaveType.SelectedIndex = 0;
            cmbUseFlag.SelectedIndex = 0;
            cmbExportType.SelectedIndex = 0;

            fillComboBox(cmbOperator, objScanDataControl.getOperator());
            fillComboBox(cmbBill, objScanDataControl.getBill());
            fillComboBox(cmbComrade, objScanDataControl.getComrade());
            fillComboBox(cmbStock, objScanDataControl.getStock());
            fillComboBox(cmbChannel, objScanDataControl.getChannel());
            fillComboBox(cmbPort, objScanDataControl.getComPort());
        }

        protected override DataTable QueryData()
        {
            // 类型下拉框第 0 项为全部，第 n 项为类型 n-1，正是 GetQueryData 的 originType
            int statisticType = STATISTICTYPES[cmbStatistic.SelectedIndex];
            DataTable dt = objScanDataControl.GetQueryData(getDateCondition(dtpFrom), getDateCondition(dtpTo),
                txtBarcode.Text, txtBatch.Text, getCondition(cmbOperator), statisticType,
                getCondition(cmbBill), getCondition(cmbComrade), getCondition(cmbStock), cmbType.SelectedIndex,
                getCondition(cmbChannel), getCondition(cmbPort), cmbSaveType.SelectedIndex, ckbAccurate.Checked,
                ckbNum.Checked, ckbOrder.Checked ? 1 : 0, cmbUseFlag.Text);
            nStatisticType = statisticType;
            btnDeleteSelect.Enabled = (nStatisticType == 1);
            return dt;
        }

        protected override void formatColumns()
        {
            setColumnTitles(EXPORTTYPES[cmbExportType.SelectedIndex]);
        }

        /// <summary>
        /// 指定了文件操作类时用它导出文本；否则按所选导出格式的文件类型、分隔符、标题设置导出
        /// </summary>
        protected override void ExportData(DataTable dt)
        {
            string filename;
            if (isSetFileOPControl)
            {
                filename = getSaveFileName(string.Empty, TXTFILTER);
                if (filename.Length == 0)
                {
                    return;
                }
                showExportResult(objFileOPControl.ExportText(filename, dt));
                return;
            }

            string filetype = EXPORTTYPES[cmbExportType.SelectedIndex];
            string outtype = filetype + "OUT";
            string fileformat = objFileFormatControl.getFileFormatValue(outtype, ClsFileFormatControl.FILETYPE);
            bool hastitle = objFileFormatControl.getFileFormatValue(outtype, ClsFileFormatControl.HASTITLE).Equals("Y");
            char separater = objFileFormatControl.getSeparator(objFileFormatControl.getFileFormatValue(outtype, ClsFileFormatControl.SEPARATER));

            if (fileformat.Equals(ClsFileFormatControl.FILETYPECLIPBOARD))
            {
                showExportResult(objFileOPControl.ExportClipBoard(separater, dt, filetype));
                return;
            }

            string filter;
            if (fileformat.Equals(ClsFileFormatControl.FILETYPEEXCEL) || fileformat.Equals(ClsFileFormatControl.FILETYPEWPSET))
            {
                filter = XLSFILTER;
            }
            else if (fileformat.Equals(ClsFileFormatControl.FILETYPETXT))
            {
                filter = TXTFILTER;
            }
            else if (fileformat.Equals(ClsFileFormatControl.FILETYPECSV))
            {
                filter = "CSV文件(*.csv)|*.csv|所有文件(*.*)|*.*";
            }
            else if (fileformat.Equals(ClsFileFormatControl.FILETYPEXML) || fileformat.Equals(ClsFileFormatControl.FILETYPEDRUGXML))
            {
                filter = "XML文件(*.xml)|*.xml|所有文件(*.*)|*.*";
            }
            else if (fileformat.Equals(ClsFileFormatControl.FILETYPEDBF))
            {
                filter = "DBF文件(*.dbf)|*.dbf|所有文件(*.*)|*.*";
            }
            else
            {
                // 没有设置导出文件类型，或是按光标输出（查询窗口自己有焦点，不能用）
                ClsFormInfo.ShowWarning(this, CommResource.rsExportFail + "：" + fileformat);
                return;
            }

            filename = getSaveFileName(string.Empty, filter);
            if (filename.Length == 0)
            {
                return;
            }

            bool isOK;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (fileformat.Equals(ClsFileFormatControl.FILETYPEEXCEL))
                {
                    isOK = objFileOPControl.ExportExcel(filename, hastitle, dt, filetype);
                }
                else if (fileformat.Equals(ClsFileFormatControl.FILETYPEWPSET))
                {
                    isOK = objFileOPControl.ExportWPSET(filename, hastitle, dt, filetype);
                }
                else if (fileformat.Equals(ClsFileFormatControl.FILETYPEXML) || fileformat.Equals(ClsFileFormatControl.FILETYPEDRUGXML))
                {
                    isOK = objFileOPControl.ExportXML(filename, dt, filetype);
                }
                else if (fileformat.Equals(ClsFileFormatControl.FILETYPEDBF))
                {
                    isOK = objFileOPControl.ExportDBF(filename, dt, filetype);
                }
                else
                {
                    EncodingType encodingType = (EncodingType)Enum.Parse(typeof(EncodingType), cmbEncoding.Text);
                    isOK = objFileOPControl.ExportText(filename, hastitle, separater, dt, filetype, encodingType);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            showExportResult(isOK);
        }

        /// <summary>
        /// 按系统号补全采集数据的商品资料（名称、规格、单位、库存），再重新查询
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // 与实时查询相同：查本地库，除非设置了查询软件数据库且保存到软件数据库
            bool isLocal = ClsGlobal.isLocalQuery || !ClsGlobal.isInsertSoftwareDB;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo767))
                {
                    objScanDataControl.updateNullScanData767(isLocal);
                }
                else if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800))
                {
                    objScanDataControl.updateNullScanData9800(isLocal);
                }
                else if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo747))
                {
                    objScanDataControl.updateNullScanData747(isLocal);
                }
                else if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo8848))
                {
                    objScanDataControl.updateNullScanData8848();
                }
                else
                {
                    objScanDataControl.updateNullScanData(isLocal);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            doQuery();
        }

        /// <summary>
        /// 删除符合当前条件的数据
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            doDelete(Resources.rsDeleteQueryData, delegate
            {
                objScanDataControl.DeleteQueryData(getDateCondition(dtpFrom), getDateCondition(dtpTo),
                    txtBarcode.Text, txtBatch.Text, getCondition(cmbOperator), getCondition(cmbBill),
                    getCondition(cmbComrade), getCondition(cmbStock), cmbType.SelectedIndex, getCondition(cmbChannel),
                    getCondition(cmbPort), cmbSaveType.SelectedIndex, ckbAccurate.Checked, cmbUseFlag.Text);
            });
        }

        /// <summary>
        /// 删除选中的明细行（按记录号 FID）
        /// </summary>
        private void btnDeleteSelect_Click(object sender, EventArgs e)
        {
            if (dgvData.SelectedRows.Count == 0)
            {
                ClsFormInfo.ShowWarning(this, CommResource.rsNoData);
                return;
            }
            doDelete(Resources.rsDeleteSelect, delegate
            {
                foreach (DataGridViewRow row in dgvData.SelectedRows)
                {
                    DataRowView rowView = row.DataBoundItem as DataRowView;
                    if (rowView != null)
                    {
                        objScanDataControl.DeleteDatabyID(rowView.Row["FID"].ToString());
                    }
                }
            });
        }
    }
}
