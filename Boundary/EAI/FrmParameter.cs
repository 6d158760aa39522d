/*
 * Shows the program's runtime settings in a dialog and saves the user's edits. On Load, most
 * controls are filled from ClsGlobal, while the two directories and the two CY flags come from
 * ClsParameterControl after Freshvalues. On OK, each ClsGlobal value is written with savevalue
 * under its field name. Then ClsParameterControl's own fields are set, Savevalues persists them,
 * and FreshGlobalValues runs last. The separateValues array maps separator combo indexes to stored
 * values in both directions. FZ and CY rows start hidden, and the 433 button appears only after
 * set433SetupForm receives a form.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using Boundary.STK;
using Control.STK;
using DBAccess.BRATANIA;

namespace Boundary.EAI
{
    /// <summary>
    /// 系统参数设置：显示并修改 ClsGlobal 的运行参数（端口、开关、条码处理、键盘输出、目录、皮肤等），
    /// 确定时通过 ClsParameterControl 存入参数文件并刷新 ClsGlobal。
    /// 其他参数窗体（FrmParameterSample 等）继承本窗体，只是显示的项目不同。
    /// </summary>
    public partial class FrmParameter : Form
    {
        /// <summary>
        /// 修改前的皮肤文件；确定后调用方与 ClsGlobal.defaultSkinName 比较，决定是否重新加载皮肤
        /// </summary>
        public string OldSkinName = string.Empty;

        /// <summary>
        /// 主窗体提供的 433 基站设置窗体
        /// </summary>
        private Frm433Setup p433Setup;

        /// <summary>
        /// 分隔符下拉框各项对应的保存值
        /// </summary>
        private static readonly string[] separateValues =
        {
            ClsFileFormatControl.SEPARATERRETURN,
            ClsFileFormatControl.SEPARATERCOMMA,
            ClsFileFormatControl.SEPARATERAffiliate,
            ClsFileFormatControl.SEPARATERTAB
        };

        /// <summary>
        /// setItemGroups runs after InitializeComponent because showRows needs the designer
        /// controls and their TableLayoutPanel parents to exist. Subclasses call setItemGroups
        /// again to reveal the groups they use.
        /// </summary>
        public FrmParameter()
        {
            InitializeComponent();
            // 默认不显示分段导出和导出格式(CY)的项目，由需要的子窗体显示
            setItemGroups(false, false);
        }

        /// <summary>
        /// 设置 433 基站设置窗体，设置后显示“433设置”按钮
        /// </summary>
        public void set433SetupForm(Frm433Setup frm)
        {
            // The click handler calls p433Setup.ShowDialog directly, so the button is shown only
            // while a form is set. Passing null hides it again.
            p433Setup = frm;
            btn433Setup.Visible = frm != null;
        }

        /// <summary>
        /// 显示或隐藏分段导出(FZ)项目和导出格式/数据库连接(CY)项目
        /// </summary>
        protected void setItemGroups(bool showFZ, bool showCY)
        {
            // Each listed editor stands for its whole row: FZ is the title plus three length
            // boxes, CY is the two checkboxes plus the connection button.
            showRows(showFZ, txtdefaultFZTitle, nuddefaultFZBarcodeFirstLen, nuddefaultFZBarcodeSecondLen, nuddefaultFZBarcodeThirdLen);
            showRows(showCY, ckbisBarcodenum, ckbisSelfIDBarnum, btnDBConnect);
        }

        /// <summary>
        /// 显示或隐藏编辑控件所在的整行（标签、控件、按钮）
        /// </summary>
        private void showRows(bool show, params System.Windows.Forms.Control[] editors)
        {
            foreach (System.Windows.Forms.Control editor in editors)
            {
                // The cast assumes every editor sits directly in a TableLayoutPanel. Any other
                // parent raises InvalidCastException.
                TableLayoutPanel tlp = (TableLayoutPanel)editor.Parent;
                int row = tlp.GetRow(editor);
                // Every control in the same panel row is hidden, whatever its column, so a row's
                // label and browse button go with its editor.
                foreach (System.Windows.Forms.Control item in tlp.Controls)
                {
                    if (tlp.GetRow(item) == row)
                    {
                        item.Visible = show;
                    }
                }
            }
        }

        /// <summary>
        /// 显示当前参数
        /// </summary>
        private void FrmParameter_Load(object sender, EventArgs e)
        {
            // If any step throws, the error is logged and shown, and every control after the
            // failing line keeps its designer default.
            try
            {
                // 目录和导出格式取参数文件中的值（ClsParameterControl），其余取程序正在使用的 ClsGlobal
                ClsParameterControl.Freshvalues();

                // The skin name is captured before the user can edit anything. After OK the caller
                // compares it with the refreshed ClsGlobal value.
                OldSkinName = ClsGlobal.defaultSkinName;

                cmbdefaultComPort.Items.AddRange(SerialPort.GetPortNames());
                // Text is set instead of SelectedItem, so a saved port not present on this machine
                // still shows.
                cmbdefaultComPort.Text = ClsGlobal.defaultComPort;
                string strBaudRate = ClsGlobal.defaultBaudRate.ToString(CultureInfo.InvariantCulture);
                // If the stored rate is missing from the list, it is appended so SelectedItem can
                // pick it. For example, 250000 becomes a new last item. The invariant culture
                // keeps digit grouping out of the string.
                if (!cmbdefaultBaudRate.Items.Contains(strBaudRate))
                {
                    cmbdefaultBaudRate.Items.Add(strBaudRate);
                }
                cmbdefaultBaudRate.SelectedItem = strBaudRate;
                txtdefaultSocketIP.Text = ClsGlobal.defaultSocketIP;
                setNumber(nuddefaultSocketPort, ClsGlobal.defaultSocketPort);
                txtdefaultUsedSoftware.Text = ClsGlobal.defaultUsedSoftware;
                ckbisAutoRunOnStart.Checked = ClsGlobal.isAutoRunOnStart;
                ckbisInsertSoftwareDB.Checked = ClsGlobal.isInsertSoftwareDB;
                ckbisInsertDB.Checked = ClsGlobal.isInsertDB;
                ckbisLocalBackup.Checked = ClsGlobal.isLocalBackup;
                ckbisLocalQuery.Checked = ClsGlobal.isLocalQuery;
                ckbdefaultShowDBSetting.Checked = ClsGlobal.defaultShowDBSetting;
                ckbdefaultSelectDataSetting.Checked = ClsGlobal.defaultSelectDataSetting;
                ckbisBarcodeRepeat.Checked = ClsGlobal.isBarcodeRepeat;
                ckbisAccordingtoBills.Checked = ClsGlobal.isAccordingtoBills;
                ckbisOldver.Checked = ClsGlobal.isOldver;
                ckbisDevelop.Checked = ClsGlobal.isDevelop;
                // 0 明细，其他 汇总
                cmbdefaultStatisticalType.SelectedIndex = ClsGlobal.defaultStatisticalType == 0 ? 0 : 1;

                setNumber(nuddefaultNumber, ClsGlobal.defaultNumber);
                setNumber(nuddefaultBarcodeLeftCutNum, ClsGlobal.defaultBarcodeLeftCutNum);
                setNumber(nuddefaultBarcodeLeftUseNum, ClsGlobal.defaultBarcodeLeftUseNum);
                setNumber(nuddefaultBarcodeRightCutNum, ClsGlobal.defaultBarcodeRightCutNum);
                setNumber(nuddefaultBarcodeRightUseNum, ClsGlobal.defaultBarcodeRightUseNum);
                setNumber(nuddefaultUnionBarcodeRightCutNum, ClsGlobal.defaultUnionBarcodeRightCutNum);
                ckbisOutputCursorKey.Checked = ClsGlobal.isOutputCursorKey;
                // 0 条码+数量，其他 按数量重复条码
                cmbdefaultOutputCursorKeyType.SelectedIndex = ClsGlobal.defaultOutputCursorKeyType == 0 ? 0 : 1;
                // IndexOf returns -1 when the stored separator is not one of the four values,
                // which leaves the combo unselected. btnOK_Click then skips that key, so the
                // stored value is kept.
                cmbdefaultBarcodeBetweenSeparate.SelectedIndex = Array.IndexOf(separateValues, ClsGlobal.defaultBarcodeBetweenSeparate);
                setNumber(nuddefaultBarcodeBetweenSeparateNum, ClsGlobal.defaultBarcodeBetweenSeparateNum);
                cmbdefaultBarcodeSeparate.SelectedIndex = Array.IndexOf(separateValues, ClsGlobal.defaultBarcodeSeparate);
                setNumber(nuddefaultBarcodeSeparateNum, ClsGlobal.defaultBarcodeSeparateNum);

                txtFileSaveDir.Text = ClsParameterControl.ssFileSaveDir;
                txtFileSendDir.Text = ClsParameterControl.ssFileSendDir;
                txtdefaultSkinName.Text = ClsGlobal.defaultSkinName;
                txtdefaultFZTitle.Text = ClsGlobal.defaultFZTitle;
                setNumber(nuddefaultFZBarcodeFirstLen, ClsGlobal.defaultFZBarcodeFirstLen);
                setNumber(nuddefaultFZBarcodeSecondLen, ClsGlobal.defaultFZBarcodeSecondLen);
                setNumber(nuddefaultFZBarcodeThirdLen, ClsGlobal.defaultFZBarcodeThirdLen);
                ckbisBarcodenum.Checked = ClsParameterControl.isBarcodenum;
                ckbisSelfIDBarnum.Checked = ClsParameterControl.isSelfIDBarnum;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.ShowError(this, ex.Message);
            }
        }

        /// <summary>
        /// 数值框赋值（超出范围时取边界值）
        /// </summary>
        private void setNumber(NumericUpDown nud, int value)
        {
            // NumericUpDown throws if Value is outside its range, so the stored value is clamped
            // first. For example, with Minimum 0 and Maximum 20, 35 becomes 20 and -3 becomes 0.
            nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, value));
        }

        /// <summary>
        /// 存入一项 ClsGlobal 参数（名称为 ClsGlobal 的字段名）
        /// </summary>
        private void save(string key, object value)
        {
            // The invariant conversion writes booleans as "True"/"False" and ints without culture
            // grouping, so the file reads the same on any locale.
            ClsParameterControl.savevalue(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 确定：保存参数并刷新 ClsGlobal
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The finally block restores the cursor on both success and failure.
                Cursor.Current = Cursors.WaitCursor;

                // Each save writes at once, so if a later line throws, the keys already written
                // stay changed.
                save(nameof(ClsGlobal.defaultComPort), cmbdefaultComPort.Text.Trim());
                // int.Parse throws FormatException if the baud text is not an integer. The catch
                // then shows the save failure and the dialog stays open.
                save(nameof(ClsGlobal.defaultBaudRate), int.Parse(cmbdefaultBaudRate.Text));
                save(nameof(ClsGlobal.defaultSocketIP), txtdefaultSocketIP.Text.Trim());
                save(nameof(ClsGlobal.defaultSocketPort), (int)nuddefaultSocketPort.Value);
                save(nameof(ClsGlobal.defaultUsedSoftware), txtdefaultUsedSoftware.Text.Trim());
                save(nameof(ClsGlobal.isAutoRunOnStart), ckbisAutoRunOnStart.Checked);
                save(nameof(ClsGlobal.isInsertSoftwareDB), ckbisInsertSoftwareDB.Checked);
                save(nameof(ClsGlobal.isInsertDB), ckbisInsertDB.Checked);
                save(nameof(ClsGlobal.isLocalBackup), ckbisLocalBackup.Checked);
                save(nameof(ClsGlobal.isLocalQuery), ckbisLocalQuery.Checked);
                save(nameof(ClsGlobal.defaultShowDBSetting), ckbdefaultShowDBSetting.Checked);
                save(nameof(ClsGlobal.defaultSelectDataSetting), ckbdefaultSelectDataSetting.Checked);
                save(nameof(ClsGlobal.isBarcodeRepeat), ckbisBarcodeRepeat.Checked);
                save(nameof(ClsGlobal.isAccordingtoBills), ckbisAccordingtoBills.Checked);
                save(nameof(ClsGlobal.isOldver), ckbisOldver.Checked);
                save(nameof(ClsGlobal.isDevelop), ckbisDevelop.Checked);
                // Load sets only index 0 or 1, so the saved value follows the same 0 = detail, 1 =
                // summary mapping.
                save(nameof(ClsGlobal.defaultStatisticalType), cmbdefaultStatisticalType.SelectedIndex);

                save(nameof(ClsGlobal.defaultNumber), (int)nuddefaultNumber.Value);
                save(nameof(ClsGlobal.defaultBarcodeLeftCutNum), (int)nuddefaultBarcodeLeftCutNum.Value);
                save(nameof(ClsGlobal.defaultBarcodeLeftUseNum), (int)nuddefaultBarcodeLeftUseNum.Value);
                save(nameof(ClsGlobal.defaultBarcodeRightCutNum), (int)nuddefaultBarcodeRightCutNum.Value);
                save(nameof(ClsGlobal.defaultBarcodeRightUseNum), (int)nuddefaultBarcodeRightUseNum.Value);
                save(nameof(ClsGlobal.defaultUnionBarcodeRightCutNum), (int)nuddefaultUnionBarcodeRightCutNum.Value);
                save(nameof(ClsGlobal.isOutputCursorKey), ckbisOutputCursorKey.Checked);
                save(nameof(ClsGlobal.defaultOutputCursorKeyType), cmbdefaultOutputCursorKeyType.SelectedIndex);
                // An index of -1 would be out of range for separateValues, so no value is written
                // in that case.
                if (cmbdefaultBarcodeBetweenSeparate.SelectedIndex >= 0)
                {
                    save(nameof(ClsGlobal.defaultBarcodeBetweenSeparate), separateValues[cmbdefaultBarcodeBetweenSeparate.SelectedIndex]);
                }
                save(nameof(ClsGlobal.defaultBarcodeBetweenSeparateNum), (int)nuddefaultBarcodeBetweenSeparateNum.Value);
                if (cmbdefaultBarcodeSeparate.SelectedIndex >= 0)
                {
                    save(nameof(ClsGlobal.defaultBarcodeSeparate), separateValues[cmbdefaultBarcodeSeparate.SelectedIndex]);
                }
                save(nameof(ClsGlobal.defaultBarcodeSeparateNum), (int)nuddefaultBarcodeSeparateNum.Value);

                save(nameof(ClsGlobal.defaultSkinName), txtdefaultSkinName.Text.Trim());
                save(nameof(ClsGlobal.defaultFZTitle), txtdefaultFZTitle.Text.Trim());
                save(nameof(ClsGlobal.defaultFZBarcodeFirstLen), (int)nuddefaultFZBarcodeFirstLen.Value);
                save(nameof(ClsGlobal.defaultFZBarcodeSecondLen), (int)nuddefaultFZBarcodeSecondLen.Value);
                save(nameof(ClsGlobal.defaultFZBarcodeThirdLen), (int)nuddefaultFZBarcodeThirdLen.Value);

                // 目录和导出格式是 ClsParameterControl 自己的参数；目录为空时与 FrmParameterFile2 一样取 xmlConfigPath\defaultUsedSoftware
                ClsParameterControl.Freshvalues();
                // An empty box falls back to xmlConfigPath plus the software name taken from the
                // textbox, not from ClsGlobal. For example, "C:\cfg" and "ABC" give "C:\cfg\ABC".
                ClsParameterControl.ssFileSaveDir = txtFileSaveDir.Text.Trim().Length > 0 ? txtFileSaveDir.Text.Trim() : ClsGlobal.xmlConfigPath + "\\" + txtdefaultUsedSoftware.Text.Trim();
                ClsParameterControl.ssFileSendDir = txtFileSendDir.Text.Trim().Length > 0 ? txtFileSendDir.Text.Trim() : ClsGlobal.xmlConfigPath + "\\" + txtdefaultUsedSoftware.Text.Trim();
                ClsParameterControl.isBarcodenum = ckbisBarcodenum.Checked;
                ClsParameterControl.isSelfIDBarnum = ckbisSelfIDBarnum.Checked;
                // This persists only the fields assigned just above. The ClsGlobal keys were
                // already written one by one through savevalue.
                ClsParameterControl.Savevalues();

                // ClsGlobal is refreshed only after both kinds of values are stored, so it
                // reflects the complete saved state.
                ClsParameterControl.FreshGlobalValues();
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.ShowSaveFail(this, ex);
                // Returning skips DialogResult.OK, so the form stays open with the user's edits
                // and the caller sees no success.
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // This line is reached only after every save succeeded. Setting DialogResult tells the
            // caller to check OldSkinName and reload what changed.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 433 基站设置
        /// </summary>
        private void btn433Setup_Click(object sender, EventArgs e)
        {
            // The injected form is shown modally with this dialog as its owner. Its result is not
            // used here.
            p433Setup.ShowDialog(this);
        }

        private void btnSelectDir_Click(object sender, EventArgs e)
        {
            // The browser opens at the current text. If the user cancels, the textbox is left
            // unchanged.
            folderBrowserDialog1.SelectedPath = txtFileSaveDir.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtFileSaveDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void btnSelectDir2_Click(object sender, EventArgs e)
        {
            // The send directory uses the same folder dialog as the save directory, starting from
            // its own textbox value.
            folderBrowserDialog1.SelectedPath = txtFileSendDir.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtFileSendDir.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void btnSelectSkin_Click(object sender, EventArgs e)
        {
            // The current skin path preselects the file. The chosen path is saved on OK through
            // the defaultSkinName key.
            openFileDialog1.FileName = txtdefaultSkinName.Text;
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                txtdefaultSkinName.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// 对接软件数据库连接（FrmCYDBConnect 选择帐套并保存连接串）
        /// </summary>
        private void btnDBConnect_Click(object sender, EventArgs e)
        {
            // The connection form's dialog result is not checked, and no control on this form
            // changes afterward.
            FrmCYDBConnect frmDBConnect = new FrmCYDBConnect();
            frmDBConnect.ShowDialog(this);
        }
    }
}
