namespace Boundary.EAI
{
    partial class FrmParameter
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tlpComm = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbdefaultComPort = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbdefaultBaudRate = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtdefaultSocketIP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nuddefaultSocketPort = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.txtdefaultUsedSoftware = new System.Windows.Forms.TextBox();
            this.ckbisAutoRunOnStart = new System.Windows.Forms.CheckBox();
            this.ckbisInsertSoftwareDB = new System.Windows.Forms.CheckBox();
            this.ckbisInsertDB = new System.Windows.Forms.CheckBox();
            this.ckbisLocalBackup = new System.Windows.Forms.CheckBox();
            this.ckbisLocalQuery = new System.Windows.Forms.CheckBox();
            this.ckbdefaultShowDBSetting = new System.Windows.Forms.CheckBox();
            this.ckbdefaultSelectDataSetting = new System.Windows.Forms.CheckBox();
            this.ckbisBarcodeRepeat = new System.Windows.Forms.CheckBox();
            this.ckbisAccordingtoBills = new System.Windows.Forms.CheckBox();
            this.ckbisOldver = new System.Windows.Forms.CheckBox();
            this.ckbisDevelop = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbdefaultStatisticalType = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tlpBarcode = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.nuddefaultNumber = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.nuddefaultBarcodeLeftCutNum = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.nuddefaultBarcodeLeftUseNum = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nuddefaultBarcodeRightCutNum = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.nuddefaultBarcodeRightUseNum = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.nuddefaultUnionBarcodeRightCutNum = new System.Windows.Forms.NumericUpDown();
            this.ckbisOutputCursorKey = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbdefaultOutputCursorKeyType = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbdefaultBarcodeBetweenSeparate = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.nuddefaultBarcodeBetweenSeparateNum = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbdefaultBarcodeSeparate = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.nuddefaultBarcodeSeparateNum = new System.Windows.Forms.NumericUpDown();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tlpFile = new System.Windows.Forms.TableLayoutPanel();
            this.label18 = new System.Windows.Forms.Label();
            this.txtFileSaveDir = new System.Windows.Forms.TextBox();
            this.btnSelectDir = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.txtFileSendDir = new System.Windows.Forms.TextBox();
            this.btnSelectDir2 = new System.Windows.Forms.Button();
            this.label20 = new System.Windows.Forms.Label();
            this.txtdefaultSkinName = new System.Windows.Forms.TextBox();
            this.btnSelectSkin = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.txtdefaultFZTitle = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.nuddefaultFZBarcodeFirstLen = new System.Windows.Forms.NumericUpDown();
            this.label23 = new System.Windows.Forms.Label();
            this.nuddefaultFZBarcodeSecondLen = new System.Windows.Forms.NumericUpDown();
            this.label24 = new System.Windows.Forms.Label();
            this.nuddefaultFZBarcodeThirdLen = new System.Windows.Forms.NumericUpDown();
            this.ckbisBarcodenum = new System.Windows.Forms.CheckBox();
            this.ckbisSelfIDBarnum = new System.Windows.Forms.CheckBox();
            this.btnDBConnect = new System.Windows.Forms.Button();
            this.btn433Setup = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tlpComm.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tlpBarcode.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tlpFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultSocketPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeLeftCutNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeLeftUseNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeRightCutNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeRightUseNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultUnionBarcodeRightCutNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeBetweenSeparateNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeSeparateNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultFZBarcodeFirstLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultFZBarcodeSecondLen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultFZBarcodeThirdLen)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(460, 446);
            this.tabControl1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "串口：";
            // 
            // cmbdefaultComPort
            // 
            this.cmbdefaultComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmbdefaultComPort.Name = "cmbdefaultComPort";
            this.cmbdefaultComPort.Size = new System.Drawing.Size(200, 20);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.Text = "波特率：";
            // 
            // cmbdefaultBaudRate
            // 
            this.cmbdefaultBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultBaudRate.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.cmbdefaultBaudRate.Name = "cmbdefaultBaudRate";
            this.cmbdefaultBaudRate.Size = new System.Drawing.Size(200, 20);
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Name = "label3";
            this.label3.Text = "服务地址：";
            // 
            // txtdefaultSocketIP
            // 
            this.txtdefaultSocketIP.Name = "txtdefaultSocketIP";
            this.txtdefaultSocketIP.Size = new System.Drawing.Size(200, 21);
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Text = "服务端口：";
            // 
            // nuddefaultSocketPort
            // 
            this.nuddefaultSocketPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nuddefaultSocketPort.Name = "nuddefaultSocketPort";
            this.nuddefaultSocketPort.Size = new System.Drawing.Size(80, 21);
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            this.label5.Text = "对接软件：";
            // 
            // txtdefaultUsedSoftware
            // 
            this.txtdefaultUsedSoftware.Name = "txtdefaultUsedSoftware";
            this.txtdefaultUsedSoftware.Size = new System.Drawing.Size(200, 21);
            // 
            // ckbisAutoRunOnStart
            // 
            this.ckbisAutoRunOnStart.AutoSize = true;
            this.ckbisAutoRunOnStart.Name = "ckbisAutoRunOnStart";
            this.ckbisAutoRunOnStart.Text = "启动时自动运行";
            this.ckbisAutoRunOnStart.UseVisualStyleBackColor = true;
            // 
            // ckbisInsertSoftwareDB
            // 
            this.ckbisInsertSoftwareDB.AutoSize = true;
            this.ckbisInsertSoftwareDB.Name = "ckbisInsertSoftwareDB";
            this.ckbisInsertSoftwareDB.Text = "保存到对接软件数据库";
            this.ckbisInsertSoftwareDB.UseVisualStyleBackColor = true;
            // 
            // ckbisInsertDB
            // 
            this.ckbisInsertDB.AutoSize = true;
            this.ckbisInsertDB.Name = "ckbisInsertDB";
            this.ckbisInsertDB.Text = "保存到数据库";
            this.ckbisInsertDB.UseVisualStyleBackColor = true;
            // 
            // ckbisLocalBackup
            // 
            this.ckbisLocalBackup.AutoSize = true;
            this.ckbisLocalBackup.Name = "ckbisLocalBackup";
            this.ckbisLocalBackup.Text = "本地备份扫描数据";
            this.ckbisLocalBackup.UseVisualStyleBackColor = true;
            // 
            // ckbisLocalQuery
            // 
            this.ckbisLocalQuery.AutoSize = true;
            this.ckbisLocalQuery.Name = "ckbisLocalQuery";
            this.ckbisLocalQuery.Text = "查询本地数据";
            this.ckbisLocalQuery.UseVisualStyleBackColor = true;
            // 
            // ckbdefaultShowDBSetting
            // 
            this.ckbdefaultShowDBSetting.AutoSize = true;
            this.ckbdefaultShowDBSetting.Name = "ckbdefaultShowDBSetting";
            this.ckbdefaultShowDBSetting.Text = "显示数据库设置";
            this.ckbdefaultShowDBSetting.UseVisualStyleBackColor = true;
            // 
            // ckbdefaultSelectDataSetting
            // 
            this.ckbdefaultSelectDataSetting.AutoSize = true;
            this.ckbdefaultSelectDataSetting.Name = "ckbdefaultSelectDataSetting";
            this.ckbdefaultSelectDataSetting.Text = "下载商品时选择条件";
            this.ckbdefaultSelectDataSetting.UseVisualStyleBackColor = true;
            // 
            // ckbisBarcodeRepeat
            // 
            this.ckbisBarcodeRepeat.AutoSize = true;
            this.ckbisBarcodeRepeat.Name = "ckbisBarcodeRepeat";
            this.ckbisBarcodeRepeat.Text = "条码允许重复";
            this.ckbisBarcodeRepeat.UseVisualStyleBackColor = true;
            // 
            // ckbisAccordingtoBills
            // 
            this.ckbisAccordingtoBills.AutoSize = true;
            this.ckbisAccordingtoBills.Name = "ckbisAccordingtoBills";
            this.ckbisAccordingtoBills.Text = "按单据处理";
            this.ckbisAccordingtoBills.UseVisualStyleBackColor = true;
            // 
            // ckbisOldver
            // 
            this.ckbisOldver.AutoSize = true;
            this.ckbisOldver.Name = "ckbisOldver";
            this.ckbisOldver.Text = "旧版数据格式";
            this.ckbisOldver.UseVisualStyleBackColor = true;
            // 
            // ckbisDevelop
            // 
            this.ckbisDevelop.AutoSize = true;
            this.ckbisDevelop.Name = "ckbisDevelop";
            this.ckbisDevelop.Text = "调试模式";
            this.ckbisDevelop.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Name = "label6";
            this.label6.Text = "统计方式：";
            // 
            // cmbdefaultStatisticalType
            // 
            this.cmbdefaultStatisticalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultStatisticalType.Items.AddRange(new object[] {
            "明细",
            "汇总"});
            this.cmbdefaultStatisticalType.Name = "cmbdefaultStatisticalType";
            this.cmbdefaultStatisticalType.Size = new System.Drawing.Size(200, 20);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tlpComm);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(452, 420);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "通讯与运行";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tlpComm
            // 
            this.tlpComm.AutoScroll = true;
            this.tlpComm.ColumnCount = 3;
            this.tlpComm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tlpComm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.Controls.Add(this.label1, 0, 0);
            this.tlpComm.Controls.Add(this.cmbdefaultComPort, 1, 0);
            this.tlpComm.Controls.Add(this.label2, 0, 1);
            this.tlpComm.Controls.Add(this.cmbdefaultBaudRate, 1, 1);
            this.tlpComm.Controls.Add(this.label3, 0, 2);
            this.tlpComm.Controls.Add(this.txtdefaultSocketIP, 1, 2);
            this.tlpComm.Controls.Add(this.label4, 0, 3);
            this.tlpComm.Controls.Add(this.nuddefaultSocketPort, 1, 3);
            this.tlpComm.Controls.Add(this.label5, 0, 4);
            this.tlpComm.Controls.Add(this.txtdefaultUsedSoftware, 1, 4);
            this.tlpComm.Controls.Add(this.ckbisAutoRunOnStart, 1, 5);
            this.tlpComm.Controls.Add(this.ckbisInsertSoftwareDB, 1, 6);
            this.tlpComm.Controls.Add(this.ckbisInsertDB, 1, 7);
            this.tlpComm.Controls.Add(this.ckbisLocalBackup, 1, 8);
            this.tlpComm.Controls.Add(this.ckbisLocalQuery, 1, 9);
            this.tlpComm.Controls.Add(this.ckbdefaultShowDBSetting, 1, 10);
            this.tlpComm.Controls.Add(this.ckbdefaultSelectDataSetting, 1, 11);
            this.tlpComm.Controls.Add(this.ckbisBarcodeRepeat, 1, 12);
            this.tlpComm.Controls.Add(this.ckbisAccordingtoBills, 1, 13);
            this.tlpComm.Controls.Add(this.ckbisOldver, 1, 14);
            this.tlpComm.Controls.Add(this.ckbisDevelop, 1, 15);
            this.tlpComm.Controls.Add(this.label6, 0, 16);
            this.tlpComm.Controls.Add(this.cmbdefaultStatisticalType, 1, 16);
            this.tlpComm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpComm.Location = new System.Drawing.Point(3, 3);
            this.tlpComm.Name = "tlpComm";
            this.tlpComm.RowCount = 18;
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpComm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpComm.Size = new System.Drawing.Size(446, 414);
            this.tlpComm.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Name = "label7";
            this.label7.Text = "条码尾部数量位数：";
            // 
            // nuddefaultNumber
            // 
            this.nuddefaultNumber.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultNumber.Name = "nuddefaultNumber";
            this.nuddefaultNumber.Size = new System.Drawing.Size(80, 21);
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Name = "label8";
            this.label8.Text = "条码左截位数：";
            // 
            // nuddefaultBarcodeLeftCutNum
            // 
            this.nuddefaultBarcodeLeftCutNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultBarcodeLeftCutNum.Name = "nuddefaultBarcodeLeftCutNum";
            this.nuddefaultBarcodeLeftCutNum.Size = new System.Drawing.Size(80, 21);
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Name = "label9";
            this.label9.Text = "条码左取位数：";
            // 
            // nuddefaultBarcodeLeftUseNum
            // 
            this.nuddefaultBarcodeLeftUseNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultBarcodeLeftUseNum.Name = "nuddefaultBarcodeLeftUseNum";
            this.nuddefaultBarcodeLeftUseNum.Size = new System.Drawing.Size(80, 21);
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Name = "label10";
            this.label10.Text = "条码右截位数：";
            // 
            // nuddefaultBarcodeRightCutNum
            // 
            this.nuddefaultBarcodeRightCutNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultBarcodeRightCutNum.Name = "nuddefaultBarcodeRightCutNum";
            this.nuddefaultBarcodeRightCutNum.Size = new System.Drawing.Size(80, 21);
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.label11.Name = "label11";
            this.label11.Text = "条码右取位数：";
            // 
            // nuddefaultBarcodeRightUseNum
            // 
            this.nuddefaultBarcodeRightUseNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultBarcodeRightUseNum.Name = "nuddefaultBarcodeRightUseNum";
            this.nuddefaultBarcodeRightUseNum.Size = new System.Drawing.Size(80, 21);
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label12.AutoSize = true;
            this.label12.Name = "label12";
            this.label12.Text = "组合条码右截位数：";
            // 
            // nuddefaultUnionBarcodeRightCutNum
            // 
            this.nuddefaultUnionBarcodeRightCutNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultUnionBarcodeRightCutNum.Name = "nuddefaultUnionBarcodeRightCutNum";
            this.nuddefaultUnionBarcodeRightCutNum.Size = new System.Drawing.Size(80, 21);
            // 
            // ckbisOutputCursorKey
            // 
            this.ckbisOutputCursorKey.AutoSize = true;
            this.ckbisOutputCursorKey.Name = "ckbisOutputCursorKey";
            this.ckbisOutputCursorKey.Text = "扫描数据以键盘方式输出";
            this.ckbisOutputCursorKey.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label13.AutoSize = true;
            this.label13.Name = "label13";
            this.label13.Text = "输出方式：";
            // 
            // cmbdefaultOutputCursorKeyType
            // 
            this.cmbdefaultOutputCursorKeyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultOutputCursorKeyType.Items.AddRange(new object[] {
            "条码+数量",
            "按数量重复条码"});
            this.cmbdefaultOutputCursorKeyType.Name = "cmbdefaultOutputCursorKeyType";
            this.cmbdefaultOutputCursorKeyType.Size = new System.Drawing.Size(200, 20);
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label14.AutoSize = true;
            this.label14.Name = "label14";
            this.label14.Text = "条码与数量间分隔符：";
            // 
            // cmbdefaultBarcodeBetweenSeparate
            // 
            this.cmbdefaultBarcodeBetweenSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultBarcodeBetweenSeparate.Items.AddRange(new object[] {
            "回车",
            "逗号",
            "分号",
            "Tab"});
            this.cmbdefaultBarcodeBetweenSeparate.Name = "cmbdefaultBarcodeBetweenSeparate";
            this.cmbdefaultBarcodeBetweenSeparate.Size = new System.Drawing.Size(200, 20);
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label15.AutoSize = true;
            this.label15.Name = "label15";
            this.label15.Text = "分隔符个数：";
            // 
            // nuddefaultBarcodeBetweenSeparateNum
            // 
            this.nuddefaultBarcodeBetweenSeparateNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultBarcodeBetweenSeparateNum.Name = "nuddefaultBarcodeBetweenSeparateNum";
            this.nuddefaultBarcodeBetweenSeparateNum.Size = new System.Drawing.Size(80, 21);
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label16.AutoSize = true;
            this.label16.Name = "label16";
            this.label16.Text = "记录结束符：";
            // 
            // cmbdefaultBarcodeSeparate
            // 
            this.cmbdefaultBarcodeSeparate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdefaultBarcodeSeparate.Items.AddRange(new object[] {
            "回车",
            "逗号",
            "分号",
            "Tab"});
            this.cmbdefaultBarcodeSeparate.Name = "cmbdefaultBarcodeSeparate";
            this.cmbdefaultBarcodeSeparate.Size = new System.Drawing.Size(200, 20);
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label17.AutoSize = true;
            this.label17.Name = "label17";
            this.label17.Text = "结束符个数：";
            // 
            // nuddefaultBarcodeSeparateNum
            // 
            this.nuddefaultBarcodeSeparateNum.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultBarcodeSeparateNum.Name = "nuddefaultBarcodeSeparateNum";
            this.nuddefaultBarcodeSeparateNum.Size = new System.Drawing.Size(80, 21);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tlpBarcode);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(452, 420);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "条码与键盘输出";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tlpBarcode
            // 
            this.tlpBarcode.AutoScroll = true;
            this.tlpBarcode.ColumnCount = 3;
            this.tlpBarcode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tlpBarcode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.Controls.Add(this.label7, 0, 0);
            this.tlpBarcode.Controls.Add(this.nuddefaultNumber, 1, 0);
            this.tlpBarcode.Controls.Add(this.label8, 0, 1);
            this.tlpBarcode.Controls.Add(this.nuddefaultBarcodeLeftCutNum, 1, 1);
            this.tlpBarcode.Controls.Add(this.label9, 0, 2);
            this.tlpBarcode.Controls.Add(this.nuddefaultBarcodeLeftUseNum, 1, 2);
            this.tlpBarcode.Controls.Add(this.label10, 0, 3);
            this.tlpBarcode.Controls.Add(this.nuddefaultBarcodeRightCutNum, 1, 3);
            this.tlpBarcode.Controls.Add(this.label11, 0, 4);
            this.tlpBarcode.Controls.Add(this.nuddefaultBarcodeRightUseNum, 1, 4);
            this.tlpBarcode.Controls.Add(this.label12, 0, 5);
            this.tlpBarcode.Controls.Add(this.nuddefaultUnionBarcodeRightCutNum, 1, 5);
            this.tlpBarcode.Controls.Add(this.ckbisOutputCursorKey, 1, 6);
            this.tlpBarcode.Controls.Add(this.label13, 0, 7);
            this.tlpBarcode.Controls.Add(this.cmbdefaultOutputCursorKeyType, 1, 7);
            this.tlpBarcode.Controls.Add(this.label14, 0, 8);
            this.tlpBarcode.Controls.Add(this.cmbdefaultBarcodeBetweenSeparate, 1, 8);
            this.tlpBarcode.Controls.Add(this.label15, 0, 9);
            this.tlpBarcode.Controls.Add(this.nuddefaultBarcodeBetweenSeparateNum, 1, 9);
            this.tlpBarcode.Controls.Add(this.label16, 0, 10);
            this.tlpBarcode.Controls.Add(this.cmbdefaultBarcodeSeparate, 1, 10);
            this.tlpBarcode.Controls.Add(this.label17, 0, 11);
            this.tlpBarcode.Controls.Add(this.nuddefaultBarcodeSeparateNum, 1, 11);
            this.tlpBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBarcode.Location = new System.Drawing.Point(3, 3);
            this.tlpBarcode.Name = "tlpBarcode";
            this.tlpBarcode.RowCount = 13;
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpBarcode.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBarcode.Size = new System.Drawing.Size(446, 414);
            this.tlpBarcode.TabIndex = 0;
            // 
            // label18
            // 
            this.label18.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label18.AutoSize = true;
            this.label18.Name = "label18";
            this.label18.Text = "文件保存目录：";
            // 
            // txtFileSaveDir
            // 
            this.txtFileSaveDir.Name = "txtFileSaveDir";
            this.txtFileSaveDir.Size = new System.Drawing.Size(260, 21);
            // 
            // btnSelectDir
            // 
            this.btnSelectDir.Name = "btnSelectDir";
            this.btnSelectDir.Size = new System.Drawing.Size(30, 21);
            this.btnSelectDir.Text = "...";
            this.btnSelectDir.UseVisualStyleBackColor = true;
            this.btnSelectDir.Click += new System.EventHandler(this.btnSelectDir_Click);
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label19.AutoSize = true;
            this.label19.Name = "label19";
            this.label19.Text = "文件发送目录：";
            // 
            // txtFileSendDir
            // 
            this.txtFileSendDir.Name = "txtFileSendDir";
            this.txtFileSendDir.Size = new System.Drawing.Size(260, 21);
            // 
            // btnSelectDir2
            // 
            this.btnSelectDir2.Name = "btnSelectDir2";
            this.btnSelectDir2.Size = new System.Drawing.Size(30, 21);
            this.btnSelectDir2.Text = "...";
            this.btnSelectDir2.UseVisualStyleBackColor = true;
            this.btnSelectDir2.Click += new System.EventHandler(this.btnSelectDir2_Click);
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label20.AutoSize = true;
            this.label20.Name = "label20";
            this.label20.Text = "皮肤文件：";
            // 
            // txtdefaultSkinName
            // 
            this.txtdefaultSkinName.Name = "txtdefaultSkinName";
            this.txtdefaultSkinName.Size = new System.Drawing.Size(260, 21);
            // 
            // btnSelectSkin
            // 
            this.btnSelectSkin.Name = "btnSelectSkin";
            this.btnSelectSkin.Size = new System.Drawing.Size(30, 21);
            this.btnSelectSkin.Text = "...";
            this.btnSelectSkin.UseVisualStyleBackColor = true;
            this.btnSelectSkin.Click += new System.EventHandler(this.btnSelectSkin_Click);
            // 
            // label21
            // 
            this.label21.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label21.AutoSize = true;
            this.label21.Name = "label21";
            this.label21.Text = "分段导出标题：";
            // 
            // txtdefaultFZTitle
            // 
            this.txtdefaultFZTitle.Name = "txtdefaultFZTitle";
            this.txtdefaultFZTitle.Size = new System.Drawing.Size(200, 21);
            // 
            // label22
            // 
            this.label22.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label22.AutoSize = true;
            this.label22.Name = "label22";
            this.label22.Text = "条码第一段长度：";
            // 
            // nuddefaultFZBarcodeFirstLen
            // 
            this.nuddefaultFZBarcodeFirstLen.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultFZBarcodeFirstLen.Name = "nuddefaultFZBarcodeFirstLen";
            this.nuddefaultFZBarcodeFirstLen.Size = new System.Drawing.Size(80, 21);
            // 
            // label23
            // 
            this.label23.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label23.AutoSize = true;
            this.label23.Name = "label23";
            this.label23.Text = "条码第二段长度：";
            // 
            // nuddefaultFZBarcodeSecondLen
            // 
            this.nuddefaultFZBarcodeSecondLen.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultFZBarcodeSecondLen.Name = "nuddefaultFZBarcodeSecondLen";
            this.nuddefaultFZBarcodeSecondLen.Size = new System.Drawing.Size(80, 21);
            // 
            // label24
            // 
            this.label24.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label24.AutoSize = true;
            this.label24.Name = "label24";
            this.label24.Text = "条码第三段长度：";
            // 
            // nuddefaultFZBarcodeThirdLen
            // 
            this.nuddefaultFZBarcodeThirdLen.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nuddefaultFZBarcodeThirdLen.Name = "nuddefaultFZBarcodeThirdLen";
            this.nuddefaultFZBarcodeThirdLen.Size = new System.Drawing.Size(80, 21);
            // 
            // ckbisBarcodenum
            // 
            this.ckbisBarcodenum.AutoSize = true;
            this.ckbisBarcodenum.Name = "ckbisBarcodenum";
            this.ckbisBarcodenum.Text = "导出条码";
            this.ckbisBarcodenum.UseVisualStyleBackColor = true;
            // 
            // ckbisSelfIDBarnum
            // 
            this.ckbisSelfIDBarnum.AutoSize = true;
            this.ckbisSelfIDBarnum.Name = "ckbisSelfIDBarnum";
            this.ckbisSelfIDBarnum.Text = "导出单号、商品编码和条码";
            this.ckbisSelfIDBarnum.UseVisualStyleBackColor = true;
            // 
            // btnDBConnect
            // 
            this.btnDBConnect.Name = "btnDBConnect";
            this.btnDBConnect.Size = new System.Drawing.Size(120, 23);
            this.btnDBConnect.Text = "数据库连接...";
            this.btnDBConnect.UseVisualStyleBackColor = true;
            this.btnDBConnect.Click += new System.EventHandler(this.btnDBConnect_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tlpFile);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(452, 420);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "文件与界面";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tlpFile
            // 
            this.tlpFile.AutoScroll = true;
            this.tlpFile.ColumnCount = 3;
            this.tlpFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tlpFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.Controls.Add(this.label18, 0, 0);
            this.tlpFile.Controls.Add(this.txtFileSaveDir, 1, 0);
            this.tlpFile.Controls.Add(this.btnSelectDir, 2, 0);
            this.tlpFile.Controls.Add(this.label19, 0, 1);
            this.tlpFile.Controls.Add(this.txtFileSendDir, 1, 1);
            this.tlpFile.Controls.Add(this.btnSelectDir2, 2, 1);
            this.tlpFile.Controls.Add(this.label20, 0, 2);
            this.tlpFile.Controls.Add(this.txtdefaultSkinName, 1, 2);
            this.tlpFile.Controls.Add(this.btnSelectSkin, 2, 2);
            this.tlpFile.Controls.Add(this.label21, 0, 3);
            this.tlpFile.Controls.Add(this.txtdefaultFZTitle, 1, 3);
            this.tlpFile.Controls.Add(this.label22, 0, 4);
            this.tlpFile.Controls.Add(this.nuddefaultFZBarcodeFirstLen, 1, 4);
            this.tlpFile.Controls.Add(this.label23, 0, 5);
            this.tlpFile.Controls.Add(this.nuddefaultFZBarcodeSecondLen, 1, 5);
            this.tlpFile.Controls.Add(this.label24, 0, 6);
            this.tlpFile.Controls.Add(this.nuddefaultFZBarcodeThirdLen, 1, 6);
            this.tlpFile.Controls.Add(this.ckbisBarcodenum, 1, 7);
            this.tlpFile.Controls.Add(this.ckbisSelfIDBarnum, 1, 8);
            this.tlpFile.Controls.Add(this.btnDBConnect, 1, 9);
            this.tlpFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFile.Location = new System.Drawing.Point(3, 3);
            this.tlpFile.Name = "tlpFile";
            this.tlpFile.RowCount = 11;
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tlpFile.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFile.Size = new System.Drawing.Size(446, 414);
            this.tlpFile.TabIndex = 0;
            // 
            // btn433Setup
            // 
            this.btn433Setup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn433Setup.Location = new System.Drawing.Point(12, 468);
            this.btn433Setup.Name = "btn433Setup";
            this.btn433Setup.Size = new System.Drawing.Size(90, 23);
            this.btn433Setup.TabIndex = 1;
            this.btn433Setup.Text = "433设置...";
            this.btn433Setup.UseVisualStyleBackColor = true;
            this.btn433Setup.Visible = false;
            this.btn433Setup.Click += new System.EventHandler(this.btn433Setup_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(316, 468);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 468);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "皮肤文件 (*.ssk)|*.ssk|所有文件 (*.*)|*.*";
            // 
            // FrmParameter
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 503);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btn433Setup);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmParameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "系统参数设置";
            this.Load += new System.EventHandler(this.FrmParameter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultSocketPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeLeftCutNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeLeftUseNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeRightCutNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeRightUseNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultUnionBarcodeRightCutNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeBetweenSeparateNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultBarcodeSeparateNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultFZBarcodeFirstLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultFZBarcodeSecondLen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuddefaultFZBarcodeThirdLen)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tlpComm.ResumeLayout(false);
            this.tlpComm.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tlpBarcode.ResumeLayout(false);
            this.tlpBarcode.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tlpFile.ResumeLayout(false);
            this.tlpFile.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TableLayoutPanel tlpComm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbdefaultComPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbdefaultBaudRate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtdefaultSocketIP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nuddefaultSocketPort;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtdefaultUsedSoftware;
        private System.Windows.Forms.CheckBox ckbisAutoRunOnStart;
        private System.Windows.Forms.CheckBox ckbisInsertSoftwareDB;
        private System.Windows.Forms.CheckBox ckbisInsertDB;
        private System.Windows.Forms.CheckBox ckbisLocalBackup;
        private System.Windows.Forms.CheckBox ckbisLocalQuery;
        private System.Windows.Forms.CheckBox ckbdefaultShowDBSetting;
        private System.Windows.Forms.CheckBox ckbdefaultSelectDataSetting;
        private System.Windows.Forms.CheckBox ckbisBarcodeRepeat;
        private System.Windows.Forms.CheckBox ckbisAccordingtoBills;
        private System.Windows.Forms.CheckBox ckbisOldver;
        private System.Windows.Forms.CheckBox ckbisDevelop;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbdefaultStatisticalType;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tlpBarcode;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nuddefaultNumber;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nuddefaultBarcodeLeftCutNum;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown nuddefaultBarcodeLeftUseNum;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nuddefaultBarcodeRightCutNum;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown nuddefaultBarcodeRightUseNum;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nuddefaultUnionBarcodeRightCutNum;
        private System.Windows.Forms.CheckBox ckbisOutputCursorKey;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbdefaultOutputCursorKeyType;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbdefaultBarcodeBetweenSeparate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown nuddefaultBarcodeBetweenSeparateNum;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbdefaultBarcodeSeparate;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown nuddefaultBarcodeSeparateNum;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TableLayoutPanel tlpFile;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtFileSaveDir;
        private System.Windows.Forms.Button btnSelectDir;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtFileSendDir;
        private System.Windows.Forms.Button btnSelectDir2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtdefaultSkinName;
        private System.Windows.Forms.Button btnSelectSkin;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtdefaultFZTitle;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown nuddefaultFZBarcodeFirstLen;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.NumericUpDown nuddefaultFZBarcodeSecondLen;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.NumericUpDown nuddefaultFZBarcodeThirdLen;
        private System.Windows.Forms.CheckBox ckbisBarcodenum;
        private System.Windows.Forms.CheckBox ckbisSelfIDBarnum;
        private System.Windows.Forms.Button btnDBConnect;
        private System.Windows.Forms.Button btn433Setup;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
