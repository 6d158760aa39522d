/*
 * Lets a user view and edit the per-field display settings of one file format type, and save them
 * as a compact format string. Choosing an entry in cmbFormatType loads that type's rows into
 * dtData through objFileFormatControl. While loading, stored numeric indexes become titles taken
 * from the cmbComradeList and cmbPriceList item lists. Clicks on grid cells then cycle those
 * titles and the Y/N flags in place. Saving puts the shared display name on every row, then for
 * each changed row turns titles back into indexes, builds cFormatStr and writes the row back. Load
 * and save both use the item order of those two combo boxes, so that order is the only mapping
 * between stored numbers and titles.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Control;
using Control.KC;
using BRATENO.Properties;

namespace Boundary.EAI
{
    #region 文件格式设置界面
    public class FrmSubDataTypeSetup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads format rows when the type changes and writes each changed row on save.
        /// </summary>
        private Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();
        #region 变量定义
        /// <summary>
        /// Created by getFormProcess or by the Load handler, whichever runs first; the same
        /// instance is kept after that.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        #endregion

        #region 初始化
        public FrmSubDataTypeSetup()
        {
            InitializeComponent();
        } 
        #endregion

        #region 获取功能类
        /// <summary>
        /// Creates the helper on first call, so callers can get it before Load has run.
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                //创建功能类
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            return pClsFormProcess;
        }
        #endregion

        #region 界面消息处理
        private void FrmParameterFile_Load(object sender, EventArgs e)
        {
            //创建功能类
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            // Setting index 0 from the initial -1 raises SelectedIndexChanged, which loads the
            // first type's rows.
            cmbFormatType.SelectedIndex = 0;
            tabControl1.SelectedIndex = 0;

            // The grid's combo columns take their item lists from the two list combo boxes and
            // drop the designer literals. Every title that the loader or a cell click writes into
            // a row then matches an item of its column.
            this.cFirstPrice.Items.Clear();
            for (int i = 0; i < cmbPriceList.Items.Count; i++)
            {
                this.cFirstPrice.Items.Add(this.cmbPriceList.Items[i].ToString());
            }
            this.cSecondPrice.Items.Clear();
            for (int i = 0; i < cmbPriceList.Items.Count; i++)
            {
                this.cSecondPrice.Items.Add(this.cmbPriceList.Items[i].ToString());
            }
            this.ccomrade.Items.Clear();
            for (int i = 0; i < cmbComradeList.Items.Count; i++)
            {
                this.ccomrade.Items.Add(this.cmbComradeList.Items[i].ToString());
            }

            // Reloads the current type through the same path as button1, so the grid is filled
            // even if setting the index above raised no change event.
            this.button1_Click(null, null);
        }
        #endregion

        #region 子界面回调

        #region 保存按钮事件
        private void button4_Click(object sender, EventArgs e)
        {
            // Save acts only while the field page is the selected tab; otherwise the click does
            // nothing.
            if (this.tabControl1.SelectedTab == this.tabPage4)
            {
                if (this.cmbFormatType.SelectedIndex < 0)
                {
                    return;
                }
                if (this.dtData == null)
                {
                    return;
                }
                // The trimmed text is written back, so the name stored in the rows has no
                // surrounding spaces.
                this.txtbOPName.Text=this.txtbOPName.Text.Trim();
                if (this.txtbOPName.Text.Length==0)
                {
                    ClsFormInfo.ShowWarning(this, CommResource.rsEmptyData);
                    this.txtbOPName.Focus();
                    return;
                }
                string strvalue, strformatstr;
                int pint = 0;
                // The display name is shared by every row, so a row whose name differs from the
                // box is marked changed and written with the others.
                foreach (System.Data.DataRow prow in dtData.Rows)
                {
                    if (!prow["cdisplayName"].ToString().Equals(this.txtbOPName.Text))
                    {
                        prow["cdisplayName"] = this.txtbOPName.Text;
                    }
                }
                // GetChanges returns a separate table holding only the rows changed since the last
                // AcceptChanges, or null when nothing changed; with null the success message still
                // shows.
                System.Data.DataTable dtDatatmp = dtData.GetChanges();
                if (dtDatatmp != null)
                {
                    try
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        // Rows go to updateFileFormatShowTitle one at a time. If one throws, the
                        // loop stops with a failure message after earlier rows have already been
                        // passed to the update call.
                        foreach (System.Data.DataRow pr in dtDatatmp.Rows)
                        {
                            // Each changed row receives the display name and a new format string.
                            pr["cdisplayName"] = this.txtbOPName.Text;
                            // The string is built in this order: showStock flag, comrade index,
                            // useprices flag, first price index, second price index, checkBill
                            // flag, then a fixed "00". Empty flags become "N", and titles not
                            // found in their list become index 0. For example, showStock "Y", the
                            // comrade title at item 1, empty useprices, the first price at item 2,
                            // an unknown second price and checkBill "Y" give "Y1N20Y00".
                            strformatstr = string.Empty;
                            strvalue = pr["showStock"].ToString();
                            if (strvalue.Length == 0)
                            {
                                strvalue = "N";
                            }
                            strformatstr+= strvalue;
                            strvalue = pr["comradetitle"].ToString();
                            // IndexOf searches the same list the loader used to produce the title,
                            // so a title maps back to the number it was loaded from.
                            pint = this.cmbComradeList.Items.IndexOf(strvalue);
                            if (pint < 0)
                            {
                                pint = 0;
                            }
                            strvalue = pint.ToString();
                            strformatstr +=strvalue;

                            strvalue = pr["useprices"].ToString();
                            if (strvalue.Length == 0)
                            {
                                strvalue = "N";
                            }
                            strformatstr += strvalue;
                            strvalue = pr["FirstPricetitle"].ToString();
                            pint = this.cmbPriceList.Items.IndexOf(strvalue);
                            if (pint < 0)
                            {
                                pint = 0;
                            }
                            strvalue = pint.ToString();
                            strformatstr += strvalue;
                            strvalue = pr["SecondPricetitle"].ToString();
                            pint = this.cmbPriceList.Items.IndexOf(strvalue);
                            if (pint < 0)
                            {
                                pint = 0;
                            }
                            strvalue = pint.ToString();
                            strformatstr += strvalue;
                            strvalue = pr["checkBill"].ToString();
                            if (strvalue.Length == 0)
                            {
                                strvalue = "N";
                            }
                            strformatstr += strvalue;
                            strformatstr += "00";
                            // cFormatStr is set on the row of the copied change table, which is
                            // the row that gets written; the row bound to the grid keeps its
                            // previous string until the type is reloaded.
                            pr["cFormatStr"] = strformatstr;
                            this.objFileFormatControl.updateFileFormatShowTitle(pr);
                        }
                    }
                    catch (Exception exc)
                    {
                        ClsFormInfo.ShowSaveFail(this,exc);
                        return;
                    }
                    finally
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
                // Reached both after a successful loop and when there were no changes.
                ClsFormInfo.ShowEditSuccess(this);
            }
        } 
        #endregion

        #region 退出按钮
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reloads the selected type's rows, dropping any unsaved grid edits, but only while the
        /// field page is shown.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tabPage4)
            {
                this.cmbFileType_SelectedIndexChanged(null, null);
            }
        }
        #endregion

        #region 是否删除已导出功能
        /// <summary>
        /// The confirm option follows the delete-after-export box: checking that box also checks it
        /// and enables it, and unchecking clears and disables it.
        /// </summary>
        private void ckbisDeleteExport_CheckedChanged(object sender, EventArgs e)
        {
            this.ckbisConfirminDelete.Checked = this.ckbisDeleteExport.Checked;
            this.ckbisConfirminDelete.Enabled = this.ckbisDeleteExport.Checked;
        } 
        #endregion

        #region 选择文件类型
        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first means a failed or empty lookup leaves an empty grid and name instead
            // of the previous type's data.
            this.dgFields.DataSource=null;
            this.txtbOPName.Text = string.Empty;
            if (this.cmbFormatType.SelectedIndex < 0)
            {
                return;
            }
            // cmbFileTypeParams holds the type names in the same order as the visible
            // cmbFormatType entries, so the selected position picks the name passed to the lookup.
            string ptypename = this.cmbFileTypeParams.Items[this.cmbFormatType.SelectedIndex].ToString();
            
            this.dtData = objFileFormatControl.getFileFormatShowTitle(Control.STK.ClsFileFormatControl.TYPESHOWTITLE, ptypename);
            if (this.dtData != null)
            {
                // With AutoGenerateColumns off, only the designer columns appear, each bound to a
                // field by its DataPropertyName.
                this.dgFields.AutoGenerateColumns = false;
                this.dgFields.DataSource = this.dtData.DefaultView;
                if (dtData.Rows.Count > 0)
                {
                    int pint = 0;
                    string strvalue = string.Empty;
                    foreach (System.Data.DataRow pr in dtData.Rows)
                    {
                        // Stored values are list positions. Text that does not parse becomes 0,
                        // and a number at or past the list length falls back to item 0. For
                        // example, FirstPrice "4" with six price items gives item 4, while "9"
                        // gives item 0.
                        strvalue = pr["showcomrade"].ToString();
                        try
                        {
                            pint = int.Parse(strvalue);
                        }
                        catch
                        {
                            pint = 0;
                        }

                        if (pint < this.cmbComradeList.Items.Count)
                        {
                            strvalue = this.cmbComradeList.Items[pint].ToString();
                        }
                        else
                        {
                            strvalue = this.cmbComradeList.Items[0].ToString();
                        }
                        pr["comradetitle"] = strvalue;

                        strvalue = pr["FirstPrice"].ToString();
                        try
                        {
                            pint = int.Parse(strvalue);
                        }
                        catch
                        {
                            pint = 0;
                        }
                        if (pint < this.cmbPriceList.Items.Count)
                        {
                            strvalue = this.cmbPriceList.Items[pint].ToString();
                        }
                        else
                        {
                            strvalue = this.cmbPriceList.Items[0].ToString();
                        }
                        pr["FirstPricetitle"] = strvalue;

                        strvalue = pr["SecondPrice"].ToString();
                        try
                        {
                            pint = int.Parse(strvalue);
                        }
                        catch
                        {
                            pint = 0;
                        }
                        if (pint < this.cmbPriceList.Items.Count)
                        {
                            strvalue = this.cmbPriceList.Items[pint].ToString();
                        }
                        else
                        {
                            strvalue = this.cmbPriceList.Items[0].ToString();
                        }
                        pr["SecondPricetitle"] = strvalue;
                    }
                    // The box shows the name of the first row only; save later writes the box's
                    // text to every row.
                    this.txtbOPName.Text = dtData.Rows[0]["cdisplayName"].ToString();
                }
            }
        }
        #endregion

        #region 字段点击切换选项
        /// <summary>
        /// Wired to both CellClick and CellDoubleClick, so a single click already advances the
        /// value.
        /// </summary>
        private void dgFields_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row arrive with RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
            {
                return;
            }
            string strvalue = string.Empty;
            string strCol = string.Empty;
            int pint = 0;
            // Columns are matched by their designer position: 2 showStock, 3 comrade, 4 useprices,
            // 5 and 6 the two prices, 7 checkBill. Reordering the designer columns changes which
            // field a click edits.
            switch (e.ColumnIndex)
            {
                case 2:
                case 4:
                case 7:
                    if (e.ColumnIndex == 2)
                    {
                        strCol = "showStock";
                    }
                    else if (e.ColumnIndex == 4)
                    {
                        strCol = "useprices";
                    }
                    else
                    {
                        strCol = "checkBill";
                    }
                    // dtData.Rows is indexed with the grid row index, which matches while the view
                    // has no sort or filter applied.
                    strvalue = dtData.Rows[e.RowIndex][strCol].ToString();
                    // Any value other than "Y", including an empty one, becomes "Y".
                    if (strvalue.Equals("Y"))
                    {
                        strvalue = "N";
                    }
                    else
                    {
                        strvalue = "Y";
                    }
                    dtData.Rows[e.RowIndex][strCol] = strvalue;
                    // Rebinding the view makes the grid show the new value at once.
                    dgFields.DataSource = dtData.DefaultView;
                    break;
                case 3:
                    strCol = "comradetitle";
                    strvalue = dtData.Rows[e.RowIndex][strCol].ToString();
                    // Steps to the next title in list order and wraps to the first. A title not in
                    // the list gives IndexOf -1, so it becomes item 0. With three items, item 2
                    // steps to 3, which wraps to 0.
                    pint = this.cmbComradeList.Items.IndexOf(strvalue);
                    pint++;
                    if (pint > this.cmbComradeList.Items.Count - 1)
                    {
                        pint = 0;
                    }
                    strvalue = this.cmbComradeList.Items[pint].ToString();
                    dtData.Rows[e.RowIndex][strCol] = strvalue;
                    dgFields.DataSource = dtData.DefaultView;
                    break;
                case 5:
                case 6:
                    if (e.ColumnIndex == 5)
                    {
                        strCol = "FirstPricetitle";
                    }
                    else
                    {
                        strCol = "SecondPricetitle";
                    }
                    strvalue = dtData.Rows[e.RowIndex][strCol].ToString();
                    // Same cycling over the price list: with six items, item 5 wraps to 0, and an
                    // unknown title moves to item 0.
                    pint = this.cmbPriceList.Items.IndexOf(strvalue);
                    pint++;
                    if (pint > this.cmbPriceList.Items.Count - 1)
                    {
                        pint = 0;
                    }
                    strvalue = this.cmbPriceList.Items[pint].ToString();
                    dtData.Rows[e.RowIndex][strCol] = strvalue;
                    dgFields.DataSource = dtData.DefaultView;
                    break;
                default:
                    break;
            }

        }

        private void dgFields_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }
        #endregion

        #endregion

        #region 界面类控制
        #region 内部变量定义
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox groupBox2;

        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox ckbisConfirminDelete;
        private System.Windows.Forms.GroupBox gpbExportType;
        private System.Windows.Forms.RadioButton rdnCount;
        private System.Windows.Forms.RadioButton rdnAll;
        private System.Windows.Forms.CheckBox ckbisDeleteExport;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Hidden parallel list of type names, indexed by the selected position of cmbFormatType.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbFileTypeParams;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbFormatType;
        #endregion
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridView dgFields;
        private System.Windows.Forms.TextBox txtbOPName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ctitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn nimportIndex;
        private System.Windows.Forms.DataGridViewComboBoxColumn cshowStock;
        /// <summary>
        /// Its item order defines the numbers stored in showcomrade and written into the format
        /// string; the grid column ccomrade copies these items on Load.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbComradeList;
        private System.Windows.Forms.DataGridViewComboBoxColumn ccomrade;
        private System.Windows.Forms.DataGridViewComboBoxColumn cuseprices;
        private System.Windows.Forms.DataGridViewComboBoxColumn cFirstPrice;
        private System.Windows.Forms.DataGridViewComboBoxColumn cSecondPrice;
        private System.Windows.Forms.DataGridViewComboBoxColumn ccheckBill;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFormatStr;
        private System.Windows.Forms.DataGridViewTextBoxColumn nimportLen;
        /// <summary>
        /// Its item order defines the numbers stored in FirstPrice and SecondPrice; both price
        /// columns of the grid copy these items on Load.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPriceList;
        private System.Windows.Forms.DataGridViewTextBoxColumn cdisplayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn nexportIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn cfieldName;
        private System.Windows.Forms.DataGridViewComboBoxColumn bexportFlag;
        private System.Windows.Forms.DataGridViewComboBoxColumn bimportFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn nexportLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn cCustField;
        private System.Windows.Forms.DataGridViewTextBoxColumn nseqno;
        private System.Windows.Forms.DataGridViewTextBoxColumn ctype;
        private System.Windows.Forms.DataGridViewTextBoxColumn bdisplayFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn bDataFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn bisNumber;
        /// <summary>
        /// Rows of the selected type, bound to the grid through DefaultView. It is null until a
        /// lookup returns a table, and while null, save returns without action.
        /// </summary>
        private System.Data.DataTable dtData;

        #region 组建事件
        /// <summary>
        /// Releases the container holding components such as the image list before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region 用户界面设计
        #region 界面布局
        /// <summary>
        /// Builds the controls and takes their text and layout from the form's resources; the items
        /// of the list combo boxes also come from resources. It wires the grid's click,
        /// double-click and formatting events, the format type change, and the Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSubDataTypeSetup));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgFields = new System.Windows.Forms.DataGridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbComradeList = new System.Windows.Forms.ComboBox();
            this.cmbPriceList = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtbOPName = new System.Windows.Forms.TextBox();
            this.ckbisConfirminDelete = new System.Windows.Forms.CheckBox();
            this.gpbExportType = new System.Windows.Forms.GroupBox();
            this.rdnCount = new System.Windows.Forms.RadioButton();
            this.rdnAll = new System.Windows.Forms.RadioButton();
            this.ckbisDeleteExport = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbFileTypeParams = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFormatType = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ctitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nimportIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cshowStock = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ccomrade = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cuseprices = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cFirstPrice = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cSecondPrice = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ccheckBill = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cFormatStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nimportLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cdisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nexportIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cfieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bexportFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.bimportFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.nexportLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cCustField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nseqno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bdisplayFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bDataFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bisNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gpbExportType.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "eeeeee3.bmp");
            this.imageList1.Images.SetKeyName(1, "eeeeee6.bmp");
            this.imageList1.Images.SetKeyName(2, "eeeeee5.bmp");
            this.imageList1.Images.SetKeyName(3, "eeeeee.bmp");
            this.imageList1.Images.SetKeyName(4, "eeeeee4.bmp");
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dgFields);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // dgFields
            // 
            this.dgFields.AllowUserToAddRows = false;
            this.dgFields.AllowUserToDeleteRows = false;
            this.dgFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ctitle,
            this.nimportIndex,
            this.cshowStock,
            this.ccomrade,
            this.cuseprices,
            this.cFirstPrice,
            this.cSecondPrice,
            this.ccheckBill,
            this.cFormatStr,
            this.nimportLen,
            this.cdisplayName,
            this.nexportIndex,
            this.cfieldName,
            this.bexportFlag,
            this.bimportFlag,
            this.nexportLen,
            this.cCustField,
            this.nseqno,
            this.ctype,
            this.bdisplayFlag,
            this.bDataFlag,
            this.bisNumber});
            resources.ApplyResources(this.dgFields, "dgFields");
            this.dgFields.Name = "dgFields";
            this.dgFields.RowTemplate.Height = 23;
            this.dgFields.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFields_CellDoubleClick);
            this.dgFields.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgFields_CellFormatting);
            this.dgFields.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFields_CellDoubleClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbComradeList);
            this.groupBox2.Controls.Add(this.cmbPriceList);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.cmbFileTypeParams);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbFormatType);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // cmbComradeList
            // 
            this.cmbComradeList.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("cmbComradeList.AutoCompleteCustomSource"),
            resources.GetString("cmbComradeList.AutoCompleteCustomSource1")});
            this.cmbComradeList.FormattingEnabled = true;
            this.cmbComradeList.Items.AddRange(new object[] {
            resources.GetString("cmbComradeList.Items"),
            resources.GetString("cmbComradeList.Items1"),
            resources.GetString("cmbComradeList.Items2")});
            resources.ApplyResources(this.cmbComradeList, "cmbComradeList");
            this.cmbComradeList.Name = "cmbComradeList";
            // 
            // cmbPriceList
            // 
            this.cmbPriceList.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("cmbPriceList.AutoCompleteCustomSource"),
            resources.GetString("cmbPriceList.AutoCompleteCustomSource1")});
            this.cmbPriceList.FormattingEnabled = true;
            this.cmbPriceList.Items.AddRange(new object[] {
            resources.GetString("cmbPriceList.Items"),
            resources.GetString("cmbPriceList.Items1"),
            resources.GetString("cmbPriceList.Items2"),
            resources.GetString("cmbPriceList.Items3"),
            resources.GetString("cmbPriceList.Items4"),
            resources.GetString("cmbPriceList.Items5")});
            resources.ApplyResources(this.cmbPriceList, "cmbPriceList");
            this.cmbPriceList.Name = "cmbPriceList";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtbOPName);
            this.groupBox5.Controls.Add(this.ckbisConfirminDelete);
            this.groupBox5.Controls.Add(this.gpbExportType);
            this.groupBox5.Controls.Add(this.ckbisDeleteExport);
            this.groupBox5.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // txtbOPName
            // 
            resources.ApplyResources(this.txtbOPName, "txtbOPName");
            this.txtbOPName.Name = "txtbOPName";
            // 
            // ckbisConfirminDelete
            // 
            resources.ApplyResources(this.ckbisConfirminDelete, "ckbisConfirminDelete");
            this.ckbisConfirminDelete.Name = "ckbisConfirminDelete";
            this.ckbisConfirminDelete.TabStop = false;
            this.ckbisConfirminDelete.UseVisualStyleBackColor = true;
            // 
            // gpbExportType
            // 
            this.gpbExportType.Controls.Add(this.rdnCount);
            this.gpbExportType.Controls.Add(this.rdnAll);
            resources.ApplyResources(this.gpbExportType, "gpbExportType");
            this.gpbExportType.Name = "gpbExportType";
            this.gpbExportType.TabStop = false;
            // 
            // rdnCount
            // 
            resources.ApplyResources(this.rdnCount, "rdnCount");
            this.rdnCount.Name = "rdnCount";
            this.rdnCount.UseVisualStyleBackColor = true;
            // 
            // rdnAll
            // 
            resources.ApplyResources(this.rdnAll, "rdnAll");
            this.rdnAll.Checked = true;
            this.rdnAll.Name = "rdnAll";
            this.rdnAll.TabStop = true;
            this.rdnAll.UseVisualStyleBackColor = true;
            // 
            // ckbisDeleteExport
            // 
            resources.ApplyResources(this.ckbisDeleteExport, "ckbisDeleteExport");
            this.ckbisDeleteExport.Name = "ckbisDeleteExport";
            this.ckbisDeleteExport.TabStop = false;
            this.ckbisDeleteExport.UseVisualStyleBackColor = true;
            this.ckbisDeleteExport.CheckedChanged += new System.EventHandler(this.ckbisDeleteExport_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbFileTypeParams
            // 
            this.cmbFileTypeParams.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("cmbFileTypeParams.AutoCompleteCustomSource"),
            resources.GetString("cmbFileTypeParams.AutoCompleteCustomSource1")});
            this.cmbFileTypeParams.FormattingEnabled = true;
            this.cmbFileTypeParams.Items.AddRange(new object[] {
            resources.GetString("cmbFileTypeParams.Items"),
            resources.GetString("cmbFileTypeParams.Items1"),
            resources.GetString("cmbFileTypeParams.Items2"),
            resources.GetString("cmbFileTypeParams.Items3"),
            resources.GetString("cmbFileTypeParams.Items4"),
            resources.GetString("cmbFileTypeParams.Items5")});
            resources.ApplyResources(this.cmbFileTypeParams, "cmbFileTypeParams");
            this.cmbFileTypeParams.Name = "cmbFileTypeParams";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbFormatType
            // 
            this.cmbFormatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormatType.FormattingEnabled = true;
            this.cmbFormatType.Items.AddRange(new object[] {
            resources.GetString("cmbFormatType.Items"),
            resources.GetString("cmbFormatType.Items1"),
            resources.GetString("cmbFormatType.Items2"),
            resources.GetString("cmbFormatType.Items3"),
            resources.GetString("cmbFormatType.Items4"),
            resources.GetString("cmbFormatType.Items5")});
            resources.ApplyResources(this.cmbFormatType, "cmbFormatType");
            this.cmbFormatType.Name = "cmbFormatType";
            this.cmbFormatType.SelectedIndexChanged += new System.EventHandler(this.cmbFileType_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // ctitle
            // 
            this.ctitle.DataPropertyName = "ctitle";
            resources.ApplyResources(this.ctitle, "ctitle");
            this.ctitle.MaxInputLength = 16;
            this.ctitle.Name = "ctitle";
            this.ctitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nimportIndex
            // 
            this.nimportIndex.DataPropertyName = "nimportIndex";
            resources.ApplyResources(this.nimportIndex, "nimportIndex");
            this.nimportIndex.MaxInputLength = 2;
            this.nimportIndex.Name = "nimportIndex";
            this.nimportIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cshowStock
            // 
            this.cshowStock.DataPropertyName = "showStock";
            resources.ApplyResources(this.cshowStock, "cshowStock");
            this.cshowStock.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.cshowStock.Name = "cshowStock";
            // 
            // ccomrade
            // 
            this.ccomrade.DataPropertyName = "comradetitle";
            resources.ApplyResources(this.ccomrade, "ccomrade");
            this.ccomrade.Items.AddRange(new object[] {
            "无",
            "供应商",
            "客户"});
            this.ccomrade.Name = "ccomrade";
            // 
            // cuseprices
            // 
            this.cuseprices.DataPropertyName = "useprices";
            resources.ApplyResources(this.cuseprices, "cuseprices");
            this.cuseprices.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.cuseprices.Name = "cuseprices";
            // 
            // cFirstPrice
            // 
            this.cFirstPrice.DataPropertyName = "FirstPricetitle";
            this.cFirstPrice.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.cFirstPrice, "cFirstPrice");
            this.cFirstPrice.Items.AddRange(new object[] {
            "无",
            "进价",
            "售价",
            "优惠价",
            "配送价",
            "批发价"});
            this.cFirstPrice.Name = "cFirstPrice";
            // 
            // cSecondPrice
            // 
            this.cSecondPrice.DataPropertyName = "SecondPricetitle";
            this.cSecondPrice.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.cSecondPrice, "cSecondPrice");
            this.cSecondPrice.Items.AddRange(new object[] {
            "无",
            "进价",
            "售价",
            "优惠价",
            "配送价",
            "批发价"});
            this.cSecondPrice.Name = "cSecondPrice";
            // 
            // ccheckBill
            // 
            this.ccheckBill.DataPropertyName = "checkBill";
            resources.ApplyResources(this.ccheckBill, "ccheckBill");
            this.ccheckBill.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.ccheckBill.Name = "ccheckBill";
            // 
            // cFormatStr
            // 
            this.cFormatStr.DataPropertyName = "cFormatStr";
            resources.ApplyResources(this.cFormatStr, "cFormatStr");
            this.cFormatStr.Name = "cFormatStr";
            this.cFormatStr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nimportLen
            // 
            this.nimportLen.DataPropertyName = "nimportLen";
            resources.ApplyResources(this.nimportLen, "nimportLen");
            this.nimportLen.Name = "nimportLen";
            this.nimportLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cdisplayName
            // 
            this.cdisplayName.DataPropertyName = "cdisplayName";
            resources.ApplyResources(this.cdisplayName, "cdisplayName");
            this.cdisplayName.Name = "cdisplayName";
            this.cdisplayName.ReadOnly = true;
            this.cdisplayName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nexportIndex
            // 
            this.nexportIndex.DataPropertyName = "nexportIndex";
            resources.ApplyResources(this.nexportIndex, "nexportIndex");
            this.nexportIndex.Name = "nexportIndex";
            this.nexportIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cfieldName
            // 
            this.cfieldName.DataPropertyName = "cfieldName";
            resources.ApplyResources(this.cfieldName, "cfieldName");
            this.cfieldName.Name = "cfieldName";
            this.cfieldName.ReadOnly = true;
            this.cfieldName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bexportFlag
            // 
            this.bexportFlag.DataPropertyName = "bexportFlag";
            resources.ApplyResources(this.bexportFlag, "bexportFlag");
            this.bexportFlag.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.bexportFlag.Name = "bexportFlag";
            // 
            // bimportFlag
            // 
            this.bimportFlag.DataPropertyName = "bimportFlag";
            resources.ApplyResources(this.bimportFlag, "bimportFlag");
            this.bimportFlag.Items.AddRange(new object[] {
            "Y",
            "N"});
            this.bimportFlag.Name = "bimportFlag";
            // 
            // nexportLen
            // 
            this.nexportLen.DataPropertyName = "nexportLen";
            resources.ApplyResources(this.nexportLen, "nexportLen");
            this.nexportLen.MaxInputLength = 2;
            this.nexportLen.Name = "nexportLen";
            this.nexportLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cCustField
            // 
            this.cCustField.DataPropertyName = "cCustField";
            resources.ApplyResources(this.cCustField, "cCustField");
            this.cCustField.MaxInputLength = 60;
            this.cCustField.Name = "cCustField";
            this.cCustField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nseqno
            // 
            this.nseqno.DataPropertyName = "nseqno";
            resources.ApplyResources(this.nseqno, "nseqno");
            this.nseqno.Name = "nseqno";
            this.nseqno.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ctype
            // 
            this.ctype.DataPropertyName = "ctype";
            resources.ApplyResources(this.ctype, "ctype");
            this.ctype.Name = "ctype";
            this.ctype.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bdisplayFlag
            // 
            this.bdisplayFlag.DataPropertyName = "bdisplayFlag";
            resources.ApplyResources(this.bdisplayFlag, "bdisplayFlag");
            this.bdisplayFlag.Name = "bdisplayFlag";
            this.bdisplayFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bDataFlag
            // 
            this.bDataFlag.DataPropertyName = "bDataFlag";
            resources.ApplyResources(this.bDataFlag, "bDataFlag");
            this.bDataFlag.Name = "bDataFlag";
            this.bDataFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // bisNumber
            // 
            this.bisNumber.DataPropertyName = "bisNumber";
            resources.ApplyResources(this.bisNumber, "bisNumber");
            this.bisNumber.Name = "bisNumber";
            this.bisNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FrmSubDataTypeSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmSubDataTypeSetup";
            this.Load += new System.EventHandler(this.FrmParameterFile_Load);
            this.panel1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.gpbExportType.ResumeLayout(false);
            this.gpbExportType.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        
        
        #endregion
        #endregion

    }
    #endregion
}
