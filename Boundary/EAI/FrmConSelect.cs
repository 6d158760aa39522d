/*
 * Edits the download conditions for goods. Each condition is a FileFormat row holding an operator
 * and a value, and the and/or joiner between conditions is stored separately. Load reads the
 * joiner and calls LoadData, which builds the operator choices and strips SQL quotes from text
 * values so they can be shown. OK puts the quotes back on text values, writes each row, and then
 * saves the joiner. Clear wipes the stored conditions and reloads. dtData is bound to the grid, so
 * OK writes back exactly what the user edited there.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 商品下载条件设置：编辑 FileFormat 中商品(GOODS)各栏位的条件(cOperator, cReducedValue)
    /// 和条件之间的连接方式(GOODSSELECT/CONSEPARATE)，下载商品时由 ClsFileFormatControl.getSelectCon 取用
    /// </summary>
    public partial class FrmConSelect : Form
    {
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// 条件栏位（FileFormat 行）
        /// </summary>
        private DataTable dtData;

        /// <summary>
        /// 本地库取 bimportFlag='Y' 的栏位，对接软件库取有 cCustField 的栏位
        /// </summary>
        private bool isLocal;

        public FrmConSelect()
        {
            InitializeComponent();
        }

        private void FrmConSelect_Load(object sender, EventArgs e)
        {
            // 与主窗体一致：启用对接软件库时下载的是软件库商品
            isLocal = !ClsGlobal.isInsertSoftwareDB;
            try
            {
                string strSeparate = objFileFormatControl.getFileFormatValue(ClsFileFormatControl.FILEGOODS + "SELECT", ClsFileFormatControl.SELECTCONSEPARATE);
                // Anything other than "or" (ignoring case and spaces) selects index 0, including
                // an empty value, and OK saves index 0 as "and".
                cmbSeparate.SelectedIndex = strSeparate.Trim().ToLower().Equals("or") ? 1 : 0;
                LoadData();
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.ShowError(this, ex.Message);
            }
        }

        /// <summary>
        /// 读取条件栏位，文字条件值去掉引号显示
        /// </summary>
        private void LoadData()
        {
            dtData = objFileFormatControl.getFileFormatSelect(ClsFileFormatControl.FILEGOODS, isLocal);
            foreach (DataRow row in dtData.Rows)
            {
                string strOperator = row["cOperator"].ToString();
                // Each distinct, non-empty stored operator is added to the cOperator choices once,
                // so a saved operator can be displayed and picked in the grid.
                if (strOperator.Length > 0 && !cOperator.Items.Contains(strOperator))
                {
                    cOperator.Items.Add(strOperator);
                }
                string strValue = row["cReducedValue"].ToString();
                // For example, a stored text value 'O''Brien' is shown as O'Brien. Number fields
                // (bisNumber "Y") and values not wrapped in quotes are left unchanged.
                if (!row["bisNumber"].ToString().Equals("Y") && strValue.Length >= 2 && strValue.StartsWith("'") && strValue.EndsWith("'"))
                {
                    row["cReducedValue"] = strValue.Substring(1, strValue.Length - 2).Replace("''", "'");
                }
            }
            // Marks the unquoting as the rows' original state, so the table does not record that
            // display change as an edit.
            dtData.AcceptChanges();
            dgvCondition.DataSource = dtData;
        }

        /// <summary>
        /// 确定：保存各栏位条件和连接方式。文字栏位的条件值保存为 SQL 字符串（加引号）。
        /// getSelectCon 直接拼接 栏位+条件+值，而保存时条件会去掉前后空格，所以只提供比较符号，不提供 like
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited into dtData; otherwise the last typed value
            // would be skipped when the rows are read.
            dgvCondition.EndEdit();
            try
            {
                if (dtData != null)
                {
                    foreach (DataRow row in dtData.Rows)
                    {
                        string strValue = row["cReducedValue"].ToString().Trim();
                        // Empty values stay empty instead of becoming a quoted empty string.
                        // Number fields are saved trimmed but unquoted.
                        if (strValue.Length > 0 && !row["bisNumber"].ToString().Equals("Y"))
                        {
                            strValue = ClsCommon.GetSqlString(strValue);
                        }
                        row["cReducedValue"] = strValue;
                        objFileFormatControl.updateFileFormatSELECT(row);
                    }
                }
                // The joiner is saved after all rows. Index 1 maps to "or" and any other index to
                // "and", mirroring the load mapping.
                objFileFormatControl.updateFileFormatValueSELECT(ClsFileFormatControl.FILEGOODS + "SELECT", ClsFileFormatControl.SELECTCONSEPARATE, cmbSeparate.SelectedIndex == 1 ? "or" : "and");
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.ShowSaveFail(this, ex);
                // The dialog stays open on failure. Rows already passed to updateFileFormatSELECT
                // are not rolled back here.
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 清除全部条件
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                objFileFormatControl.clearFileFormatSelect(ClsFileFormatControl.FILEGOODS);
                // Reloads so the grid shows the cleared conditions instead of the stale ones.
                LoadData();
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.ShowError(this, ex.Message);
            }
        }
    }
}
