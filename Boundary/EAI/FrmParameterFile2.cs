/*
 * Edits two groups of settings, chosen by the active tab. On tabPage3 it edits the directories for
 * saving and sending files through ClsParameterControl. On tabPage4 it edits the import, export
 * and database layout of one data format through ClsFileFormatControl. The position selected in
 * cmbFormatType picks, by the same position in cmbFileTypeParams, a key that gets the suffixes
 * "IN", "OUT" and "DB". cmbFileType_SelectedIndexChanged loads that key into the controls and into
 * the grid's table dtData. button4_Click writes the controls and the changed grid rows back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Control.STK;
using DBAccess.BRATANIA;
using BRATENO.Properties;

namespace Boundary.EAI
{
    public class FrmParameterFile2 : Form
    {
        /// <summary>
        /// Every read and write of format settings goes through this one instance. Its
        /// getFileFormat result becomes dtData, and updateFileFormat receives the rows changed in
        /// it.
        /// </summary>
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// Created lazily by whichever runs first, getFormProcess or the Load handler, so both hand
        /// out the same instance.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// Backs the field grid for the currently selected format and is replaced on each format
        /// change. It stays null until a format has been loaded, and the save handler then skips
        /// the row updates.
        /// </summary>
        private DataTable dtData;

        private IContainer components;

        private Panel panel1;

        private Button button1;

        private Button button4;

        private Button button3;

        private FolderBrowserDialog folderBrowserDialog1;

        private ImageList imageList1;

        private TabPage tabPage4;

        private GroupBox groupBox2;

        private GroupBox groupBox5;

        private CheckBox ckbhasTitleto;

        private CheckBox ckbisConfirminDelete;

        private ComboBox cmbSeparateCharto;

        private Label label1;

        private CheckBox ckbAllowEmpty;

        private GroupBox gpbExportType;

        private RadioButton rdnCount;

        private RadioButton rdnAll;

        private CheckBox ckbisDeleteExport;

        private ComboBox cmbFileFormatto;

        private Label label6;

        private GroupBox groupBox4;

        private CheckBox ckbhasTitleFrom;

        private ComboBox cmbFileTypeFrom;

        private Label label5;

        private ComboBox cmbSeparateCharFrom;

        private Label label3;

        /// <summary>
        /// Runs parallel to cmbFormatType: the item at the same position is the key text for that
        /// format. The Load handler only removes cmbFormatType items from the end, so the positions
        /// that remain still line up with this list.
        /// </summary>
        private ComboBox cmbFileTypeParams;

        private Label label2;

        /// <summary>
        /// Its SelectedIndexChanged event is wired to cmbFileType_SelectedIndexChanged, so setting
        /// SelectedIndex in code reloads the whole format page. Positions 0 and 1 are treated as
        /// export formats and positions 2 and up as import formats.
        /// </summary>
        private ComboBox cmbFormatType;

        private TabPage tabPage3;

        private Button btnSelectDir;

        private TextBox txtFileSaveDir;

        private TabControl tabControl1;

        private Button btnSelectDir2;

        private Label label7;

        private TextBox txtFileSendDir;

        private Label label8;

        private CheckBox ckbNumberExcept;

        private TextBox txtbQuote;

        private Label label4;

        /// <summary>
        /// Holds the separator values as they are stored. Its SelectedIndex serves as a scratch
        /// position: while loading, it turns a stored value into a position for
        /// cmbSeparateCharFrom, cmbSeparateCharto and cmbSeparateFixed, and on save its item at
        /// that position becomes the value stored.
        /// </summary>
        private ComboBox cmbSeparateChar;

        private TextBox txtbFixedSEPARATER;

        private Label label9;

        private GroupBox groupBox1;

        private TextBox txtbSQL;

        private Button button2;

        private TextBox txtbCONDITION;

        private Label lblCONDITION;

        private TextBox txtbTABLENAME;

        private Label label10;

        private Panel panel2;

        private DataGridView dgFields;

        private ComboBox cmbNumberDigit;

        private Label label11;

        private Button btnClearSet;

        private Button btnEgSet;

        private Button btnTestDB;

        private Button btnCopy;

        /// <summary>
        /// Holds three items against five in cmbSeparateChar, so a stored fixed separator found at
        /// position 3 or 4 is shown as typed text instead of a selection.
        /// </summary>
        private ComboBox cmbSeparateFixed;

        private DataGridViewTextBoxColumn cfieldName;

        private DataGridViewTextBoxColumn cdisplayName;

        private DataGridViewTextBoxColumn ctitle;

        /// <summary>
        /// A Y/N column. It is toggled by clicks in dgFields_CellDoubleClick, which finds it by its
        /// column position 3 (bexportFlag is position 6), so the designer column order must stay as
        /// it is.
        /// </summary>
        private DataGridViewComboBoxColumn bimportFlag;

        private DataGridViewTextBoxColumn nimportIndex;

        private DataGridViewTextBoxColumn nimportLen;

        private DataGridViewComboBoxColumn bexportFlag;

        private DataGridViewTextBoxColumn nexportIndex;

        private DataGridViewTextBoxColumn nexportLen;

        private DataGridViewTextBoxColumn cFormatStr;

        private DataGridViewTextBoxColumn cCustField;

        private DataGridViewTextBoxColumn nseqno;

        private DataGridViewTextBoxColumn ctype;

        private DataGridViewTextBoxColumn bdisplayFlag;

        private DataGridViewTextBoxColumn bDataFlag;

        private DataGridViewTextBoxColumn bisNumber;

        public FrmParameterFile2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the shared form-process object and creates it on first use with this form and
        /// true.
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            return pClsFormProcess;
        }

        /// <summary>
        /// Cuts the format list down for the configured system number and customer, then fills the
        /// page through button1_Click. The checks run in order, so a later block trims the list
        /// that earlier blocks left.
        /// </summary>
        private void FrmParameterFile_Load(object sender, EventArgs e)
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            // tabPage4 is added to the tab control first, so position 0 is the format tab, and
            // button1_Click then loads the selected format.
            this.tabControl1.SelectedIndex = 0;

            if ((DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo757))
                || (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo767))
                || (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9800))
                || (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9900)))
            {
                if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerPELVEVEL))
                {
                    // Removes items from the end down to position 6, which leaves six items
                    // (positions 0 to 5). Selecting position 5 fires the format loader.
                    for (int i = cmbFormatType.Items.Count - 1; i > 5; i--)
                    {
                        cmbFormatType.Items.RemoveAt(i);
                    }

                    // 商品资料
                    cmbFormatType.SelectedIndex = 5;
                }
                else
                {
                    // Keeps the first four formats, at positions 0 to 3.
                    for (int i = cmbFormatType.Items.Count - 1; i > 3; i--)
                    {
                        cmbFormatType.Items.RemoveAt(i);
                    }
                }
            }

            if ((DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo737))
                || (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo747)))
            {
                // Keeps the first three formats, at positions 0 to 2.
                for (int i = cmbFormatType.Items.Count - 1; i > 2; i--)
                {
                    cmbFormatType.Items.RemoveAt(i);
                }
            }

            if ((DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNoX7))
                || (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNoX6))
                || (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo787)))
            {
                // Keeps the first eight formats, at positions 0 to 7.
                for (int i = cmbFormatType.Items.Count - 1; i > 7; i--)
                {
                    cmbFormatType.Items.RemoveAt(i);
                }

                if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                {
                    // Rewrites the display text of every remaining item by substring replacement.
                    // Only the shown text changes; the key still comes from cmbFileTypeParams at
                    // the same position.
                    for (int i = cmbFormatType.Items.Count - 1; i >= 0; i--)
                    {
                        cmbFormatType.Items[i] = cmbFormatType.Items[i].ToString().Replace("仓库", "快递公司");
                    }
                }

                if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerBELDEVEX))
                {
                    // Narrows the eight items kept above to six, then renames "Storage" to "Room"
                    // inside each item's text.
                    for (int i = cmbFormatType.Items.Count - 1; i > 5; i--)
                    {
                        cmbFormatType.Items.RemoveAt(i);
                    }

                    // 替换一些名字
                    for (int i = cmbFormatType.Items.Count - 1; i >= 0; i--)
                    {
                        cmbFormatType.Items[i] = cmbFormatType.Items[i].ToString().Replace("Storage", "Room");
                    }
                }
            }

            // Called with null arguments only to reuse its directory filling and format reload.
            button1_Click(null, null);
        }

        /// <summary>
        /// Type 0 selects format position 2 and any other value selects position 0. A change of
        /// selection reloads the page through the cmbFormatType event.
        /// </summary>
        public void setType(int type)
        {
            if (type == 0)
            {
                //界面
                cmbFormatType.SelectedIndex = 2;
            }
            else
            {
                cmbFormatType.SelectedIndex = 0;
            }
        }

        public void setTypeBin(int type)
        {
            setType(type);
            // Fixes the chosen format so the user cannot switch to another one.
            cmbFormatType.Enabled = false;
        }

        /// <summary>
        /// Saves whatever the active tab shows. The directory tab writes two global paths; the
        /// format tab writes the header values under the IN, OUT and DB keys and then the changed
        /// grid rows. A failure shows the error and returns before the success message.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabPage3)
            {
                // Runs before the two directory values are assigned, so those assignments are not
                // replaced by the refresh.
                ClsParameterControl.Freshvalues();

                txtFileSaveDir.Text = txtFileSaveDir.Text.Trim();
                if (txtFileSaveDir.Text.Length > 0)
                {
                    ClsParameterControl.ssFileSaveDir = txtFileSaveDir.Text.Trim();
                }
                else
                {
                    // An empty box falls back to the configuration path plus the software name,
                    // for example a config path of C:\cfg and a software name of A gives C:\cfg\A.
                    ClsParameterControl.ssFileSaveDir = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath + "\\" + DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware;
                }

                if (txtFileSendDir.Text.Length > 0)
                {
                    ClsParameterControl.ssFileSendDir = txtFileSendDir.Text.Trim();
                }
                else
                {
                    ClsParameterControl.ssFileSendDir = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath + "\\" + DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware;
                }

                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // The stored values are saved first and the globals are refreshed after that.
                    // An exception in either call skips the success message.
                    ClsParameterControl.Savevalues();
                    ClsParameterControl.FreshGlobalValues();
                }
                catch (Exception ex)
                {
                    ClsFormInfo.ShowSaveFail(this, ex);
                    return;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                ClsFormInfo.ShowEditSuccess(this);

                return;
            }

            if (tabControl1.SelectedTab == tabPage4)
            {
                int index = cmbFormatType.SelectedIndex;
                if (index < 0)
                {
                    return;
                }

                // With a key of X, the import settings go under "XIN", the export settings under
                // "XOUT" and the table settings under "XDB".
                string streamControl = cmbFileTypeParams.Items[index].ToString();

                string cImport = streamControl + "IN";
                string cExport = streamControl + "OUT";

                string ssFileType = cmbFileTypeFrom.Text;
                objFileFormatControl.updateFileFormatValue(cImport, ClsFileFormatControl.FILETYPE, ssFileType);
                // A selected separator is stored as the cmbSeparateChar item at the same position.
                // For example, position 1 in cmbSeparateCharFrom stores item 1 of cmbSeparateChar.
                // Typed text (position -1) is stored as typed.
                if (cmbSeparateCharFrom.SelectedIndex >= 0)
                {
                    ssFileType = cmbSeparateChar.Items[cmbSeparateCharFrom.SelectedIndex].ToString(); //"," ";" "-"
                }
                else
                {
                    ssFileType = cmbSeparateCharFrom.Text;
                }

                objFileFormatControl.updateFileFormatValue(cImport, ClsFileFormatControl.SEPARATER, ssFileType);
                // Checkbox states are stored as "Y" or "N", which the loader compares against "Y".
                ssFileType = ckbhasTitleFrom.Checked ? "Y" : "N";
                objFileFormatControl.updateFileFormatValue(cImport, ClsFileFormatControl.HASTITLE, ssFileType);

                ssFileType = cmbFileFormatto.Text;
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.FILETYPE, ssFileType);
                if (cmbSeparateCharto.SelectedIndex >= 0)
                {
                    ssFileType = cmbSeparateChar.Items[cmbSeparateCharto.SelectedIndex].ToString(); //"," ";" "-"
                }
                else
                {
                    ssFileType = cmbSeparateCharto.Text;
                }

                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.SEPARATER, ssFileType);
                ssFileType = ckbhasTitleto.Checked ? "Y" : "N";
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.HASTITLE, ssFileType);
                ssFileType = txtbQuote.Text;
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.QUOTE, ssFileType);
                ssFileType = ckbNumberExcept.Checked ? "Y" : "N";
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.NUMBEREXCEPT, ssFileType);
                ssFileType = ckbAllowEmpty.Checked ? "Y" : "N";
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.ALLOWNULL, ssFileType);
                if (cmbSeparateFixed.SelectedIndex >= 0)
                {
                    ssFileType = cmbSeparateChar.Items[cmbSeparateFixed.SelectedIndex].ToString(); //"," ";" "-"
                }
                else
                {
                    ssFileType = cmbSeparateFixed.Text;
                }

                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.FIXEDSEPARATER, ssFileType);
                ssFileType = cmbNumberDigit.Text;
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.NUMBERDIGIT, ssFileType);

                // Reuses cExport for the DB key, so anything after this line that needs the OUT
                // key would have to rebuild it.
                cExport = streamControl + "DB";
                ssFileType = txtbTABLENAME.Text;
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.TABLENAME, ssFileType);
                ssFileType = txtbCONDITION.Text;
                objFileFormatControl.updateFileFormatValue(cExport, ClsFileFormatControl.CONDITION, ssFileType);

                // The header values have already been written at this point, so returning here
                // skips only the row updates and the success message.
                if (dtData == null)
                {
                    return;
                }

                // GetChanges returns null when no row was edited, and the save then goes straight
                // to the success message. Rows are written one at a time, so an exception stops at
                // that row and leaves the earlier rows already written.
                DataTable ChangeTable = dtData.GetChanges();
                if (ChangeTable != null)
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        foreach (DataRow thisRow in ChangeTable.Rows)
                        {
                            objFileFormatControl.updateFileFormat(thisRow);
                        }
                    }
                    catch (Exception ex)
                    {
                        ClsFormInfo.ShowSaveFail(this, ex);
                        return;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }

                ClsFormInfo.ShowEditSuccess(this);

            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fills both directory boxes from the globals and falls back to the configuration path
        /// plus the software name when a global is empty. It reloads the format settings only while
        /// the format tab is active.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string ssFilePath = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir;
            if (ssFilePath.Length == 0)
            {
                ssFilePath = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath + "\\" + DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware;
            }

            txtFileSaveDir.Text = ssFilePath;

            ssFilePath = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir;
            if (ssFilePath.Length == 0)
            {
                ssFilePath = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath + "\\" + DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware;
            }

            txtFileSendDir.Text = ssFilePath;

            if (tabControl1.SelectedTab == tabPage4)
            {
                cmbFileType_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Opens the folder picker at the current text, or at the default path if the text is
        /// empty. The box changes only when the dialog returns OK.
        /// </summary>
        private void btnSelectDir_Click(object sender, EventArgs e)
        {
            if (txtFileSaveDir.Text.Length > 0)
            {
                folderBrowserDialog1.SelectedPath = txtFileSaveDir.Text;
            }
            else
            {
                folderBrowserDialog1.SelectedPath = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath + "\\" + DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware;
            }

            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                txtFileSaveDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void rdbText_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The confirmation box follows this checkbox. Unchecking it also clears the confirmation
        /// and disables it.
        /// </summary>
        private void ckbisDeleteExport_CheckedChanged(object sender, EventArgs e)
        {
            ckbisConfirminDelete.Checked = ckbisDeleteExport.Checked;
            ckbisConfirminDelete.Enabled = ckbisDeleteExport.Checked;
        }

        /// <summary>
        /// Loads the selected format: the grid table, then the IN, OUT and DB header values, then
        /// which groups and columns are visible. It does nothing when no format is selected, so
        /// every caller can rely on that check.
        /// </summary>
        private void cmbFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmbFormatType.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            string streamControl = cmbFileTypeParams.Items[index].ToString();

            dtData = objFileFormatControl.getFileFormat(streamControl);

            // With automatic columns off, only the designer columns appear, and each one binds to
            // the table column named in its DataPropertyName.
            dgFields.AutoGenerateColumns = false;
            dgFields.DataSource = dtData.DefaultView;

            string cImportControl = streamControl + "IN";
            string cExportControl = streamControl + "OUT";
            string ssFileType = objFileFormatControl.getFileFormatValue(cImportControl, ClsFileFormatControl.FILETYPE);
            // IndexOf returns -1 for a value that is not in the list, which leaves this drop-down
            // list with no selection.
            cmbFileTypeFrom.SelectedIndex = cmbFileTypeFrom.Items.IndexOf(ssFileType);

            ssFileType = objFileFormatControl.getFileFormatValue(cImportControl, ClsFileFormatControl.SEPARATER);

            // Converts the stored separator into a position in cmbSeparateChar and copies it over
            // only if cmbSeparateCharFrom, which has four items, has that position. For example, a
            // value at position 4 has no slot (only 0 to 3) and is shown as text.
            cmbSeparateChar.SelectedIndex = cmbSeparateChar.Items.IndexOf(ssFileType);
            if (cmbSeparateChar.SelectedIndex < 0 || cmbSeparateChar.SelectedIndex >= cmbSeparateCharFrom.Items.Count)
            {
                cmbSeparateCharFrom.Text = ssFileType;
            }
            else
            {
                cmbSeparateCharFrom.SelectedIndex = cmbSeparateChar.SelectedIndex;
            }

            ssFileType = objFileFormatControl.getFileFormatValue(cImportControl, ClsFileFormatControl.HASTITLE);
            ckbhasTitleFrom.Checked = ssFileType.Equals("Y");

            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.FILETYPE);
            cmbFileFormatto.SelectedIndex = cmbFileFormatto.Items.IndexOf(ssFileType);

            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.SEPARATER);

            // No upper bound is checked here because cmbSeparateCharto has five items, as
            // cmbSeparateChar does, so every position found fits.
            cmbSeparateChar.SelectedIndex = cmbSeparateChar.Items.IndexOf(ssFileType);
            if (cmbSeparateChar.SelectedIndex < 0)
            {
                cmbSeparateCharto.Text = ssFileType;
            }
            else
            {
                cmbSeparateCharto.SelectedIndex = cmbSeparateChar.SelectedIndex;
            }

            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.HASTITLE);
            ckbhasTitleto.Checked = ssFileType.Equals("Y");
            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.QUOTE);
            txtbQuote.Text = ssFileType;
            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.NUMBEREXCEPT);
            ckbNumberExcept.Checked = ssFileType.Equals("Y");
            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.ALLOWNULL);
            ckbAllowEmpty.Checked = ssFileType.Equals("Y");
            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.FIXEDSEPARATER);
            cmbSeparateChar.SelectedIndex = cmbSeparateChar.Items.IndexOf(ssFileType);

            // cmbSeparateFixed has three items, so positions 3 and 4 fall back to showing the raw
            // text.
            if (cmbSeparateChar.SelectedIndex < 0 || cmbSeparateChar.SelectedIndex >= cmbSeparateFixed.Items.Count)
            {
                cmbSeparateFixed.Text = ssFileType;
            }
            else
            {
                cmbSeparateFixed.SelectedIndex = cmbSeparateChar.SelectedIndex;
            }

            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.NUMBERDIGIT);
            cmbNumberDigit.SelectedIndex = cmbNumberDigit.Items.IndexOf(ssFileType);

            cExportControl = streamControl + "DB";
            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.TABLENAME);
            txtbTABLENAME.Text = ssFileType;
            ssFileType = objFileFormatControl.getFileFormatValue(cExportControl, ClsFileFormatControl.CONDITION);
            txtbCONDITION.Text = ssFileType;

            // Position 2 and up shows the import group and the import columns. Positions 0 and 1
            // show the export group and the export columns.
            bool bIsInOut = index >= 2;

            //下面这几个label和texbox是数据库读取表下面的where条件，数据库读取才用
            lblCONDITION.Visible = bIsInOut;
            txtbCONDITION.Visible = bIsInOut;

            // The generated SQL is cleared so that text built for the previous format is not left
            // showing.
            txtbSQL.Text = "";

            groupBox4.Visible = bIsInOut;
            groupBox5.Visible = !bIsInOut;

            dgFields.Columns["bimportFlag"].Visible = bIsInOut;
            dgFields.Columns["nimportIndex"].Visible = bIsInOut;
            // Position 3 of the import separator shows the length column. The same test is in
            // cmbSeparateCharFrom_SelectedIndexChanged, and the two must stay the same.
            dgFields.Columns["nimportLen"].Visible = bIsInOut && (cmbSeparateCharFrom.SelectedIndex == 3);
            dgFields.Columns["bexportFlag"].Visible = !bIsInOut;
            dgFields.Columns["nexportIndex"].Visible = !bIsInOut;

            // On export, the length column shows for separator position 3 or for file format
            // position 8, the last of its nine items. On import it shows only for one system
            // number.
            dgFields.Columns["nexportLen"].Visible = (!bIsInOut && (cmbSeparateCharto.SelectedIndex == 3 || cmbFileFormatto.SelectedIndex == 8))
                || (bIsInOut && DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo8848));

            dgFields.Columns["cFormatStr"].Visible = (!bIsInOut && (!DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerOBM777)));

            // The database mapping group hides for format index 1, for the 747 system on import,
            // and for the ALNEDEX and HYSOFTDB customers. The custom field column and the default
            // buttons depend on this group being visible.
            groupBox1.Visible = DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB
                    && (!bIsInOut || !DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo747))
                    && cmbFormatType.SelectedIndex != 1 && !DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerALNEDEX);

            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerHYSOFTDB))
            {
                groupBox1.Visible = false;
            }

            // This must follow the customer override above, or the column and the two buttons
            // could show while their group is hidden.
            dgFields.Columns["cCustField"].Visible = groupBox1.Visible;

            btnEgSet.Visible = groupBox1.Visible && DBAccess.BRATANIA.ClsGlobal.defaultShowDBSetting;
            btnClearSet.Visible = groupBox1.Visible && DBAccess.BRATANIA.ClsGlobal.defaultShowDBSetting;
        }

        private void dgFields_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        /// <summary>
        /// Turns typed grid text meant for an int column into a whole number through double. For
        /// example, "3.7" becomes 4 and "2.5" becomes 2 because of Convert.ToInt32's rounding,
        /// while text that cannot be parsed, or a null value, becomes 0.
        /// </summary>
        private void dgFields_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.DesiredType == typeof(int))
            {
                int tInt = 0;
                try
                {
                    tInt = Convert.ToInt32(double.Parse(e.Value.ToString()));
                }
                catch
                {
                    tInt = 0;
                }

                e.Value = tInt.ToString();
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Import formats (position 2 and up) get the SQL that ClsFileFormatControl builds from the
        /// format key. Export formats get its insert command built from null. The text goes into
        /// the read-only SQL box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            int index = cmbFormatType.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            if (index >= 2)
            {
                txtbSQL.Text = objFileFormatControl.getSQLCommand(cmbFileTypeParams.Items[index].ToString(), false);
            }
            else
            {
                txtbSQL.Text = objFileFormatControl.getINSERTSQLCommand(null);
            }
        }

        /// <summary>
        /// Recomputes only the export length column's visibility, with the same test the format
        /// loader uses on the export side.
        /// </summary>
        private void cmbSeparateCharto_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmbFormatType.SelectedIndex;
            bool bIsInOut = index >= 2;

            dgFields.Columns["nexportLen"].Visible = !bIsInOut && (cmbSeparateCharto.SelectedIndex == 3 || cmbFileFormatto.SelectedIndex == 8);
        }

        /// <summary>
        /// Recomputes only the import length column's visibility, for the case where the import
        /// separator changes without a format reload.
        /// </summary>
        private void cmbSeparateCharFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cmbFormatType.SelectedIndex;
            bool bIsInOut = index >= 2;

            dgFields.Columns["nimportLen"].Visible = bIsInOut && (cmbSeparateCharFrom.SelectedIndex == 3);
        }

        /// <summary>
        /// Also wired to CellClick, so a single click on a flag cell toggles it. Any value other
        /// than "Y", such as an empty or null cell, becomes "Y". The grid row number is used as the
        /// table row number, which holds while the view stays unsorted and unfiltered. Rebinding
        /// the DataSource redraws the grid.
        /// </summary>
        private void dgFields_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && (e.ColumnIndex == 3 || e.ColumnIndex == 6))
            {
                string ssFileType = string.Empty;

                if (e.ColumnIndex == 3)
                {
                    ssFileType = "bimportFlag";
                }
                else
                {
                    ssFileType = "bexportFlag";
                }

                string index = (this.dtData.Rows[e.RowIndex][ssFileType]).ToString();

                if (index.Equals("Y"))
                {
                    index = "N";
                }
                else
                {
                    index = "Y";
                }

                this.dtData.Rows[e.RowIndex][ssFileType] = index;
                dgFields.DataSource = dtData.DefaultView;
            }
        }

        /// <summary>
        /// Works like btnSelectDir_Click, but for the send directory box.
        /// </summary>
        private void btnSelectDir2_Click(object sender, EventArgs e)
        {
            if (txtFileSendDir.Text.Length > 0)
            {
                folderBrowserDialog1.SelectedPath = txtFileSendDir.Text;
            }
            else
            {
                folderBrowserDialog1.SelectedPath = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath + "\\" + DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware;
            }

            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                txtFileSendDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// After confirmation, applies the default setting to the selected format key, then reloads
        /// the page so the grid and the controls show the result.
        /// </summary>
        private void btnEgSet_Click(object sender, EventArgs e)
        {
            DialogResult dResult;
            dResult = ClsFormInfo.ShowConfirm(this, CommResource.rsSetDBDefault);
            if (dResult != DialogResult.OK)
            {
                return;
            }

            int index = cmbFormatType.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            string streamControl = cmbFileTypeParams.Items[index].ToString();

            objFileFormatControl.useFileFormatDefaultSetting(streamControl);

            cmbFileType_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// After confirmation, clears the default setting for the selected format key, then reloads
        /// the page.
        /// </summary>
        private void btnClearSet_Click(object sender, EventArgs e)
        {
            DialogResult dResult;
            dResult = ClsFormInfo.ShowConfirm(this, CommResource.rsClearDBDefault);
            if (dResult != DialogResult.OK)
            {
                return;
            }

            int index = cmbFormatType.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            string streamControl = cmbFileTypeParams.Items[index].ToString();

            objFileFormatControl.clearFileFormatDefaultSetting(streamControl);

            cmbFileType_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Copies the generated SQL as plain text to the clipboard.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(txtbSQL.Text, TextDataFormat.Text);
        }

        /// <summary>
        /// Runs the SQL box text on the shared global connection, creating the connection if it
        /// does not exist yet. A null DataSet from the query counts as failure and anything else
        /// counts as success. The connection is opened again on each test.
        /// </summary>
        private void btnTestDB_Click(object sender, EventArgs e)
        {
            if (txtbSQL.Text.Length == 0)
            {
                return;
            }

            if (DBAccess.BRATANIA.ClsGlobal.objDataConnect == null)
            {
                DBAccess.BRATANIA.ClsGlobal.objDataConnect = new DBAccess.BRATANIA.ClsDataConnect();

                if (DBAccess.BRATANIA.ClsGlobal.objDataConnect == null)
                {
                    ClsFormInfo.ShowError(this, Resources.rsConnectDBFail);
                    return;
                }
            }

            DBAccess.BRATANIA.ClsGlobal.objDataConnect.OpenConnection();

            DataSet objDSet = DBAccess.BRATANIA.ClsGlobal.objDataConnect.DataQuery(txtbSQL.Text);
            if (objDSet == null)
            {
                ClsFormInfo.ShowError(this, Resources.rsTestSQLFailed);
                return;
            }
            else
            {
                ClsFormInfo.ShowInformation(this, Resources.rsTestSQLSuccess);
            }
        }

        private void cmbSeparateChar_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The export length column depends on both the separator and the file format, so a change
        /// of format reuses the separator handler.
        /// </summary>
        private void cmbFileFormatto_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSeparateCharto_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Disposes the designer container, which holds the image list, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls and takes all displayed texts and list items from the form's
        /// resources. It wires cmbFormatType's SelectedIndexChanged to the format loader, and both
        /// CellClick and CellDoubleClick of the grid to the flag toggle.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParameterFile2));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dgFields = new System.Windows.Forms.DataGridView();
            this.cfieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cdisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bimportFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.nimportIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nimportLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bexportFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.nexportIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nexportLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFormatStr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cCustField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nseqno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bdisplayFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bDataFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bisNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnTestDB = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnClearSet = new System.Windows.Forms.Button();
            this.btnEgSet = new System.Windows.Forms.Button();
            this.txtbSQL = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.txtbCONDITION = new System.Windows.Forms.TextBox();
            this.lblCONDITION = new System.Windows.Forms.Label();
            this.txtbTABLENAME = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cmbSeparateFixed = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbNumberDigit = new System.Windows.Forms.ComboBox();
            this.txtbFixedSEPARATER = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtbQuote = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ckbNumberExcept = new System.Windows.Forms.CheckBox();
            this.ckbhasTitleto = new System.Windows.Forms.CheckBox();
            this.ckbisConfirminDelete = new System.Windows.Forms.CheckBox();
            this.cmbSeparateCharto = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbAllowEmpty = new System.Windows.Forms.CheckBox();
            this.gpbExportType = new System.Windows.Forms.GroupBox();
            this.rdnCount = new System.Windows.Forms.RadioButton();
            this.rdnAll = new System.Windows.Forms.RadioButton();
            this.ckbisDeleteExport = new System.Windows.Forms.CheckBox();
            this.cmbFileFormatto = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbSeparateChar = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ckbhasTitleFrom = new System.Windows.Forms.CheckBox();
            this.cmbFileTypeFrom = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbSeparateCharFrom = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFileTypeParams = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFormatType = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btnSelectDir2 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFileSendDir = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSelectDir = new System.Windows.Forms.Button();
            this.txtFileSaveDir = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.panel1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gpbExportType.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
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
            resources.ApplyResources(this.button3, "button3");
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Controls.Add(this.groupBox1);
            this.tabPage4.Controls.Add(this.groupBox2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.dgFields);
            this.panel2.Name = "panel2";
            // 
            // dgFields
            // 
            resources.ApplyResources(this.dgFields, "dgFields");
            this.dgFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cfieldName,
            this.cdisplayName,
            this.ctitle,
            this.bimportFlag,
            this.nimportIndex,
            this.nimportLen,
            this.bexportFlag,
            this.nexportIndex,
            this.nexportLen,
            this.cFormatStr,
            this.cCustField,
            this.nseqno,
            this.ctype,
            this.bdisplayFlag,
            this.bDataFlag,
            this.bisNumber});
            this.dgFields.AllowUserToAddRows = false;
            this.dgFields.AllowUserToDeleteRows = false;
            this.dgFields.Name = "dgFields";
            this.dgFields.RowTemplate.Height = 23;
            this.dgFields.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFields_CellDoubleClick);
            this.dgFields.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFields_CellDoubleClick);
            // 
            // cfieldName
            // 
            this.cfieldName.DataPropertyName = "cfieldName";
            resources.ApplyResources(this.cfieldName, "cfieldName");
            this.cfieldName.Name = "cfieldName";
            this.cfieldName.ReadOnly = true;
            this.cfieldName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cdisplayName
            // 
            this.cdisplayName.DataPropertyName = "cdisplayName";
            resources.ApplyResources(this.cdisplayName, "cdisplayName");
            this.cdisplayName.Name = "cdisplayName";
            this.cdisplayName.ReadOnly = true;
            this.cdisplayName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ctitle
            // 
            this.ctitle.DataPropertyName = "ctitle";
            resources.ApplyResources(this.ctitle, "ctitle");
            this.ctitle.MaxInputLength = 16;
            this.ctitle.Name = "ctitle";
            this.ctitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // nimportIndex
            // 
            this.nimportIndex.DataPropertyName = "nimportIndex";
            resources.ApplyResources(this.nimportIndex, "nimportIndex");
            this.nimportIndex.MaxInputLength = 2;
            this.nimportIndex.Name = "nimportIndex";
            this.nimportIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nimportLen
            // 
            this.nimportLen.DataPropertyName = "nimportLen";
            resources.ApplyResources(this.nimportLen, "nimportLen");
            this.nimportLen.Name = "nimportLen";
            this.nimportLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // nexportIndex
            // 
            this.nexportIndex.DataPropertyName = "nexportIndex";
            resources.ApplyResources(this.nexportIndex, "nexportIndex");
            this.nexportIndex.Name = "nexportIndex";
            this.nexportIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // nexportLen
            // 
            this.nexportLen.DataPropertyName = "nexportLen";
            resources.ApplyResources(this.nexportLen, "nexportLen");
            this.nexportLen.MaxInputLength = 2;
            this.nexportLen.Name = "nexportLen";
            this.nexportLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cFormatStr
            // 
            this.cFormatStr.DataPropertyName = "cFormatStr";
            resources.ApplyResources(this.cFormatStr, "cFormatStr");
            this.cFormatStr.Name = "cFormatStr";
            this.cFormatStr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnTestDB);
            this.groupBox1.Controls.Add(this.btnCopy);
            this.groupBox1.Controls.Add(this.btnClearSet);
            this.groupBox1.Controls.Add(this.btnEgSet);
            this.groupBox1.Controls.Add(this.txtbSQL);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.txtbCONDITION);
            this.groupBox1.Controls.Add(this.lblCONDITION);
            this.groupBox1.Controls.Add(this.txtbTABLENAME);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnTestDB
            // 
            resources.ApplyResources(this.btnTestDB, "btnTestDB");
            this.btnTestDB.Name = "btnTestDB";
            this.btnTestDB.UseVisualStyleBackColor = true;
            this.btnTestDB.Click += new System.EventHandler(this.btnTestDB_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnClearSet
            // 
            resources.ApplyResources(this.btnClearSet, "btnClearSet");
            this.btnClearSet.Name = "btnClearSet";
            this.btnClearSet.UseVisualStyleBackColor = true;
            this.btnClearSet.Click += new System.EventHandler(this.btnClearSet_Click);
            // 
            // btnEgSet
            // 
            resources.ApplyResources(this.btnEgSet, "btnEgSet");
            this.btnEgSet.Name = "btnEgSet";
            this.btnEgSet.UseVisualStyleBackColor = true;
            this.btnEgSet.Click += new System.EventHandler(this.btnEgSet_Click);
            // 
            // txtbSQL
            // 
            resources.ApplyResources(this.txtbSQL, "txtbSQL");
            this.txtbSQL.Name = "txtbSQL";
            this.txtbSQL.ReadOnly = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtbCONDITION
            // 
            resources.ApplyResources(this.txtbCONDITION, "txtbCONDITION");
            this.txtbCONDITION.Name = "txtbCONDITION";
            // 
            // lblCONDITION
            // 
            resources.ApplyResources(this.lblCONDITION, "lblCONDITION");
            this.lblCONDITION.Name = "lblCONDITION";
            // 
            // txtbTABLENAME
            // 
            resources.ApplyResources(this.txtbTABLENAME, "txtbTABLENAME");
            this.txtbTABLENAME.Name = "txtbTABLENAME";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.cmbSeparateChar);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.cmbFileTypeParams);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbFormatType);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox5
            // 
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Controls.Add(this.cmbSeparateFixed);
            this.groupBox5.Controls.Add(this.label11);
            this.groupBox5.Controls.Add(this.cmbNumberDigit);
            this.groupBox5.Controls.Add(this.txtbFixedSEPARATER);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.txtbQuote);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Controls.Add(this.ckbNumberExcept);
            this.groupBox5.Controls.Add(this.ckbhasTitleto);
            this.groupBox5.Controls.Add(this.ckbisConfirminDelete);
            this.groupBox5.Controls.Add(this.cmbSeparateCharto);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.ckbAllowEmpty);
            this.groupBox5.Controls.Add(this.gpbExportType);
            this.groupBox5.Controls.Add(this.ckbisDeleteExport);
            this.groupBox5.Controls.Add(this.cmbFileFormatto);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // cmbSeparateFixed
            // 
            resources.ApplyResources(this.cmbSeparateFixed, "cmbSeparateFixed");
            this.cmbSeparateFixed.FormattingEnabled = true;
            this.cmbSeparateFixed.Items.AddRange(new object[] {
            resources.GetString("cmbSeparateFixed.Items"),
            resources.GetString("cmbSeparateFixed.Items1"),
            resources.GetString("cmbSeparateFixed.Items2")});
            this.cmbSeparateFixed.Name = "cmbSeparateFixed";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // cmbNumberDigit
            // 
            resources.ApplyResources(this.cmbNumberDigit, "cmbNumberDigit");
            this.cmbNumberDigit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumberDigit.Items.AddRange(new object[] {
            resources.GetString("cmbNumberDigit.Items"),
            resources.GetString("cmbNumberDigit.Items1"),
            resources.GetString("cmbNumberDigit.Items2"),
            resources.GetString("cmbNumberDigit.Items3"),
            resources.GetString("cmbNumberDigit.Items4"),
            resources.GetString("cmbNumberDigit.Items5")});
            this.cmbNumberDigit.Name = "cmbNumberDigit";
            // 
            // txtbFixedSEPARATER
            // 
            resources.ApplyResources(this.txtbFixedSEPARATER, "txtbFixedSEPARATER");
            this.txtbFixedSEPARATER.Name = "txtbFixedSEPARATER";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtbQuote
            // 
            resources.ApplyResources(this.txtbQuote, "txtbQuote");
            this.txtbQuote.Name = "txtbQuote";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // ckbNumberExcept
            // 
            resources.ApplyResources(this.ckbNumberExcept, "ckbNumberExcept");
            this.ckbNumberExcept.Name = "ckbNumberExcept";
            this.ckbNumberExcept.UseVisualStyleBackColor = true;
            // 
            // ckbhasTitleto
            // 
            resources.ApplyResources(this.ckbhasTitleto, "ckbhasTitleto");
            this.ckbhasTitleto.Name = "ckbhasTitleto";
            this.ckbhasTitleto.UseVisualStyleBackColor = true;
            // 
            // ckbisConfirminDelete
            // 
            resources.ApplyResources(this.ckbisConfirminDelete, "ckbisConfirminDelete");
            this.ckbisConfirminDelete.Name = "ckbisConfirminDelete";
            this.ckbisConfirminDelete.TabStop = false;
            this.ckbisConfirminDelete.UseVisualStyleBackColor = true;
            // 
            // cmbSeparateCharto
            // 
            resources.ApplyResources(this.cmbSeparateCharto, "cmbSeparateCharto");
            this.cmbSeparateCharto.FormattingEnabled = true;
            this.cmbSeparateCharto.Items.AddRange(new object[] {
            resources.GetString("cmbSeparateCharto.Items"),
            resources.GetString("cmbSeparateCharto.Items1"),
            resources.GetString("cmbSeparateCharto.Items2"),
            resources.GetString("cmbSeparateCharto.Items3"),
            resources.GetString("cmbSeparateCharto.Items4")});
            this.cmbSeparateCharto.Name = "cmbSeparateCharto";
            this.cmbSeparateCharto.SelectedIndexChanged += new System.EventHandler(this.cmbSeparateCharto_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ckbAllowEmpty
            // 
            resources.ApplyResources(this.ckbAllowEmpty, "ckbAllowEmpty");
            this.ckbAllowEmpty.Name = "ckbAllowEmpty";
            this.ckbAllowEmpty.UseVisualStyleBackColor = true;
            // 
            // gpbExportType
            // 
            resources.ApplyResources(this.gpbExportType, "gpbExportType");
            this.gpbExportType.Controls.Add(this.rdnCount);
            this.gpbExportType.Controls.Add(this.rdnAll);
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
            // cmbFileFormatto
            // 
            resources.ApplyResources(this.cmbFileFormatto, "cmbFileFormatto");
            this.cmbFileFormatto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileFormatto.FormattingEnabled = true;
            this.cmbFileFormatto.Items.AddRange(new object[] {
            resources.GetString("cmbFileFormatto.Items"),
            resources.GetString("cmbFileFormatto.Items1"),
            resources.GetString("cmbFileFormatto.Items2"),
            resources.GetString("cmbFileFormatto.Items3"),
            resources.GetString("cmbFileFormatto.Items4"),
            resources.GetString("cmbFileFormatto.Items5"),
            resources.GetString("cmbFileFormatto.Items6"),
            resources.GetString("cmbFileFormatto.Items7"),
            resources.GetString("cmbFileFormatto.Items8")});
            this.cmbFileFormatto.Name = "cmbFileFormatto";
            this.cmbFileFormatto.SelectedIndexChanged += new System.EventHandler(this.cmbFileFormatto_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // cmbSeparateChar
            // 
            resources.ApplyResources(this.cmbSeparateChar, "cmbSeparateChar");
            this.cmbSeparateChar.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.cmbSeparateChar.FormattingEnabled = true;
            this.cmbSeparateChar.Items.AddRange(new object[] {
            resources.GetString("cmbSeparateChar.Items"),
            resources.GetString("cmbSeparateChar.Items1"),
            resources.GetString("cmbSeparateChar.Items2"),
            resources.GetString("cmbSeparateChar.Items3"),
            resources.GetString("cmbSeparateChar.Items4")});
            this.cmbSeparateChar.Name = "cmbSeparateChar";
            this.cmbSeparateChar.SelectedIndexChanged += new System.EventHandler(this.cmbSeparateChar_SelectedIndexChanged);
            // 
            // groupBox4
            // 
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Controls.Add(this.ckbhasTitleFrom);
            this.groupBox4.Controls.Add(this.cmbFileTypeFrom);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.cmbSeparateCharFrom);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // ckbhasTitleFrom
            // 
            resources.ApplyResources(this.ckbhasTitleFrom, "ckbhasTitleFrom");
            this.ckbhasTitleFrom.Name = "ckbhasTitleFrom";
            this.ckbhasTitleFrom.UseVisualStyleBackColor = true;
            // 
            // cmbFileTypeFrom
            // 
            resources.ApplyResources(this.cmbFileTypeFrom, "cmbFileTypeFrom");
            this.cmbFileTypeFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFileTypeFrom.FormattingEnabled = true;
            this.cmbFileTypeFrom.Items.AddRange(new object[] {
            resources.GetString("cmbFileTypeFrom.Items"),
            resources.GetString("cmbFileTypeFrom.Items1"),
            resources.GetString("cmbFileTypeFrom.Items2"),
            resources.GetString("cmbFileTypeFrom.Items3")});
            this.cmbFileTypeFrom.Name = "cmbFileTypeFrom";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cmbSeparateCharFrom
            // 
            resources.ApplyResources(this.cmbSeparateCharFrom, "cmbSeparateCharFrom");
            this.cmbSeparateCharFrom.FormattingEnabled = true;
            this.cmbSeparateCharFrom.Items.AddRange(new object[] {
            resources.GetString("cmbSeparateCharFrom.Items"),
            resources.GetString("cmbSeparateCharFrom.Items1"),
            resources.GetString("cmbSeparateCharFrom.Items2"),
            resources.GetString("cmbSeparateCharFrom.Items3")});
            this.cmbSeparateCharFrom.Name = "cmbSeparateCharFrom";
            this.cmbSeparateCharFrom.SelectedIndexChanged += new System.EventHandler(this.cmbSeparateCharFrom_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmbFileTypeParams
            // 
            resources.ApplyResources(this.cmbFileTypeParams, "cmbFileTypeParams");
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
            resources.GetString("cmbFileTypeParams.Items5"),
            resources.GetString("cmbFileTypeParams.Items6"),
            resources.GetString("cmbFileTypeParams.Items7"),
            resources.GetString("cmbFileTypeParams.Items8"),
            resources.GetString("cmbFileTypeParams.Items9")});
            this.cmbFileTypeParams.Name = "cmbFileTypeParams";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbFormatType
            // 
            resources.ApplyResources(this.cmbFormatType, "cmbFormatType");
            this.cmbFormatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormatType.FormattingEnabled = true;
            this.cmbFormatType.Items.AddRange(new object[] {
            resources.GetString("cmbFormatType.Items"),
            resources.GetString("cmbFormatType.Items1"),
            resources.GetString("cmbFormatType.Items2"),
            resources.GetString("cmbFormatType.Items3"),
            resources.GetString("cmbFormatType.Items4"),
            resources.GetString("cmbFormatType.Items5"),
            resources.GetString("cmbFormatType.Items6"),
            resources.GetString("cmbFormatType.Items7"),
            resources.GetString("cmbFormatType.Items8"),
            resources.GetString("cmbFormatType.Items9")});
            this.cmbFormatType.Name = "cmbFormatType";
            this.cmbFormatType.SelectedIndexChanged += new System.EventHandler(this.cmbFileType_SelectedIndexChanged);
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Controls.Add(this.btnSelectDir2);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.txtFileSendDir);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.btnSelectDir);
            this.tabPage3.Controls.Add(this.txtFileSaveDir);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btnSelectDir2
            // 
            resources.ApplyResources(this.btnSelectDir2, "btnSelectDir2");
            this.btnSelectDir2.Name = "btnSelectDir2";
            this.btnSelectDir2.UseVisualStyleBackColor = true;
            this.btnSelectDir2.Click += new System.EventHandler(this.btnSelectDir2_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtFileSendDir
            // 
            resources.ApplyResources(this.txtFileSendDir, "txtFileSendDir");
            this.txtFileSendDir.Name = "txtFileSendDir";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // btnSelectDir
            // 
            resources.ApplyResources(this.btnSelectDir, "btnSelectDir");
            this.btnSelectDir.Name = "btnSelectDir";
            this.btnSelectDir.UseVisualStyleBackColor = true;
            this.btnSelectDir.Click += new System.EventHandler(this.btnSelectDir_Click);
            // 
            // txtFileSaveDir
            // 
            resources.ApplyResources(this.txtFileSaveDir, "txtFileSaveDir");
            this.txtFileSaveDir.Name = "txtFileSaveDir";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // FrmParameterFile2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmParameterFile2";
            this.Load += new System.EventHandler(this.FrmParameterFile_Load);
            this.panel1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgFields)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.gpbExportType.ResumeLayout(false);
            this.gpbExportType.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
