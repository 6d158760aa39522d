using Boundary;
namespace Boundary.STK
{
    partial class frm787Main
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm787Main));
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.ckbIsNotQuery = new System.Windows.Forms.CheckBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listView2 = new Boundary.EAI.DoubleBufferListView();
            this.chSeqno = new System.Windows.Forms.ColumnHeader();
            this.chDataType = new System.Windows.Forms.ColumnHeader();
            this.chbm = new System.Windows.Forms.ColumnHeader();
            this.chBarcode = new System.Windows.Forms.ColumnHeader();
            this.cSLot = new System.Windows.Forms.ColumnHeader();
            this.chQty = new System.Windows.Forms.ColumnHeader();
            this.chPrice = new System.Windows.Forms.ColumnHeader();
            this.chPosId = new System.Windows.Forms.ColumnHeader();
            this.Flag = new System.Windows.Forms.ColumnHeader();
            this.cBill = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDownload = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tsbtnOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDownload = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiDownloadProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportFileBills = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportFileVendor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportFileCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportFileUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportFileStorage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadLocal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadLocalBill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadLocalVendor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadLocalCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadLocalUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadLocalStorage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadDB = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadDBBill = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadDBVendor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadDBCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadDBUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownloadDBStorage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpdateLIB = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGoodsQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDiffQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnReceiveUSB = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnSystemSetup = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSetup = new System.Windows.Forms.ToolStripButton();
            this.tsBtnQuery = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExport = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExit = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZHS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRun = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPause = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAccept = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine(((System.ComponentModel.Component)(this)));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.ofdCommodity = new System.Windows.Forms.OpenFileDialog();
            this.ofdProgram = new System.Windows.Forms.OpenFileDialog();
            this.sfdGoods = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.timerReset = new System.Windows.Forms.Timer(this.components);
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tsDownload.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.ckbIsNotQuery);
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            // 
            // ckbIsNotQuery
            // 
            resources.ApplyResources(this.ckbIsNotQuery, "ckbIsNotQuery");
            this.ckbIsNotQuery.Name = "ckbIsNotQuery";
            this.ckbIsNotQuery.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listView2);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            // 
            // listView2
            // 
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSeqno,
            this.chDataType,
            this.chbm,
            this.chBarcode,
            this.cSLot,
            this.chQty,
            this.chPrice,
            this.chPosId,
            this.Flag,
            this.cBill});
            this.listView2.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.listView2, "listView2");
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // chSeqno
            // 
            this.chSeqno.Tag = "chSeqno";
            resources.ApplyResources(this.chSeqno, "chSeqno");
            // 
            // chDataType
            // 
            this.chDataType.Tag = "chDataType";
            resources.ApplyResources(this.chDataType, "chDataType");
            // 
            // chbm
            // 
            this.chbm.Tag = "chbm";
            resources.ApplyResources(this.chbm, "chbm");
            // 
            // chBarcode
            // 
            this.chBarcode.Tag = "chBarcode";
            resources.ApplyResources(this.chBarcode, "chBarcode");
            // 
            // cSLot
            // 
            this.cSLot.Tag = "cSLot";
            resources.ApplyResources(this.cSLot, "cSLot");
            // 
            // chQty
            // 
            this.chQty.Tag = "chQty";
            resources.ApplyResources(this.chQty, "chQty");
            // 
            // chPrice
            // 
            this.chPrice.Tag = "chPrice";
            resources.ApplyResources(this.chPrice, "chPrice");
            // 
            // chPosId
            // 
            this.chPosId.Tag = "chPosId";
            resources.ApplyResources(this.chPosId, "chPosId");
            // 
            // Flag
            // 
            this.Flag.Tag = "Flag";
            resources.ApplyResources(this.Flag, "Flag");
            // 
            // cBill
            // 
            this.cBill.Tag = "cBill";
            resources.ApplyResources(this.cBill, "cBill");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem,
            this.clearAllToolStripMenuItem,
            this.disableToolStripMenuItem,
            this.enableToolStripMenuItem2,
            this.tsmiSave});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            resources.ApplyResources(this.clearToolStripMenuItem, "clearToolStripMenuItem");
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            resources.ApplyResources(this.clearAllToolStripMenuItem, "clearAllToolStripMenuItem");
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
            // 
            // disableToolStripMenuItem
            // 
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            resources.ApplyResources(this.disableToolStripMenuItem, "disableToolStripMenuItem");
            // 
            // enableToolStripMenuItem2
            // 
            this.enableToolStripMenuItem2.Name = "enableToolStripMenuItem2";
            resources.ApplyResources(this.enableToolStripMenuItem2, "enableToolStripMenuItem2");
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            resources.ApplyResources(this.tsmiSave, "tsmiSave");
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel3,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
            this.toolStripStatusLabel3.Spring = true;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.MarqueeAnimationSpeed = 60;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // tsDownload
            // 
            this.tsDownload.ImageScalingSize = new System.Drawing.Size(35, 35);
            this.tsDownload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.tsbtnOpen,
            this.tsbtnClose,
            this.tsbtnDownload,
            this.tsbtnReceiveUSB,
            this.toolStripSeparator5,
            this.tsbtnSystemSetup,
            this.tsBtnSetup,
            this.tsBtnQuery,
            this.tsbtnExport,
            this.tsbtnClear,
            this.tsbtnExit,
            this.toolStripLabel1});
            resources.ApplyResources(this.tsDownload, "tsDownload");
            this.tsDownload.Name = "tsDownload";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // tsbtnOpen
            // 
            this.tsbtnOpen.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tsbtnOpen, "tsbtnOpen");
            this.tsbtnOpen.Name = "tsbtnOpen";
            this.tsbtnOpen.Click += new System.EventHandler(this.tsbtnOpen_Click);
            // 
            // tsbtnClose
            // 
            this.tsbtnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tsbtnClose, "tsbtnClose");
            this.tsbtnClose.Name = "tsbtnClose";
            this.tsbtnClose.Click += new System.EventHandler(this.tsbtnClose_Click);
            // 
            // tsbtnDownload
            // 
            this.tsbtnDownload.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDownloadProgram,
            this.tsmiFileFormat,
            this.tsmiImportFile,
            this.tsmiImportFileBills,
            this.tsmiImportFileVendor,
            this.tsmiImportFileCustomer,
            this.tsmiImportFileUsers,
            this.tsmiImportFileStorage,
            this.tsmiDownloadLocal,
            this.tsmiDownloadLocalBill,
            this.tsmiDownloadLocalVendor,
            this.tsmiDownloadLocalCustomer,
            this.tsmiDownloadLocalUsers,
            this.tsmiDownloadLocalStorage,
            this.tsmiDownloadDB,
            this.tsmiDownloadDBBill,
            this.tsmiDownloadDBVendor,
            this.tsmiDownloadDBCustomer,
            this.tsmiDownloadDBUsers,
            this.tsmiDownloadDBStorage,
            this.tsmiUpdateLIB,
            this.tsmiGoodsQuery,
            this.tsmiDiffQuery});
            resources.ApplyResources(this.tsbtnDownload, "tsbtnDownload");
            this.tsbtnDownload.Name = "tsbtnDownload";
            this.tsbtnDownload.ButtonClick += new System.EventHandler(this.tsbtnDownload_ButtonClick);
            // 
            // tsmiDownloadProgram
            // 
            this.tsmiDownloadProgram.Name = "tsmiDownloadProgram";
            resources.ApplyResources(this.tsmiDownloadProgram, "tsmiDownloadProgram");
            this.tsmiDownloadProgram.Click += new System.EventHandler(this.tsmiDownloadProgram_Click);
            // 
            // tsmiFileFormat
            // 
            this.tsmiFileFormat.Name = "tsmiFileFormat";
            resources.ApplyResources(this.tsmiFileFormat, "tsmiFileFormat");
            this.tsmiFileFormat.Click += new System.EventHandler(this.ToolStripMenuItem4_Click);
            // 
            // tsmiImportFile
            // 
            this.tsmiImportFile.Name = "tsmiImportFile";
            resources.ApplyResources(this.tsmiImportFile, "tsmiImportFile");
            this.tsmiImportFile.Click += new System.EventHandler(this.ToolStripMenuItem3_Click);
            // 
            // tsmiImportFileBills
            // 
            this.tsmiImportFileBills.Name = "tsmiImportFileBills";
            resources.ApplyResources(this.tsmiImportFileBills, "tsmiImportFileBills");
            this.tsmiImportFileBills.Click += new System.EventHandler(this.tsmiImportFileBills_Click);
            // 
            // tsmiImportFileVendor
            // 
            this.tsmiImportFileVendor.Name = "tsmiImportFileVendor";
            resources.ApplyResources(this.tsmiImportFileVendor, "tsmiImportFileVendor");
            this.tsmiImportFileVendor.Click += new System.EventHandler(this.tsmiImportFileVendor_Click);
            // 
            // tsmiImportFileCustomer
            // 
            this.tsmiImportFileCustomer.Name = "tsmiImportFileCustomer";
            resources.ApplyResources(this.tsmiImportFileCustomer, "tsmiImportFileCustomer");
            this.tsmiImportFileCustomer.Click += new System.EventHandler(this.tsmiImportFileCustomer_Click);
            // 
            // tsmiImportFileUsers
            // 
            this.tsmiImportFileUsers.Name = "tsmiImportFileUsers";
            resources.ApplyResources(this.tsmiImportFileUsers, "tsmiImportFileUsers");
            this.tsmiImportFileUsers.Click += new System.EventHandler(this.tsmiImportFileUsers_Click);
            // 
            // tsmiImportFileStorage
            // 
            this.tsmiImportFileStorage.Name = "tsmiImportFileStorage";
            resources.ApplyResources(this.tsmiImportFileStorage, "tsmiImportFileStorage");
            this.tsmiImportFileStorage.Click += new System.EventHandler(this.tsmiImportFileStorage_Click);
            // 
            // tsmiDownloadLocal
            // 
            this.tsmiDownloadLocal.Name = "tsmiDownloadLocal";
            resources.ApplyResources(this.tsmiDownloadLocal, "tsmiDownloadLocal");
            this.tsmiDownloadLocal.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // tsmiDownloadLocalBill
            // 
            this.tsmiDownloadLocalBill.Name = "tsmiDownloadLocalBill";
            resources.ApplyResources(this.tsmiDownloadLocalBill, "tsmiDownloadLocalBill");
            this.tsmiDownloadLocalBill.Click += new System.EventHandler(this.tsmiDownloadLocalBill_Click);
            // 
            // tsmiDownloadLocalVendor
            // 
            this.tsmiDownloadLocalVendor.Name = "tsmiDownloadLocalVendor";
            resources.ApplyResources(this.tsmiDownloadLocalVendor, "tsmiDownloadLocalVendor");
            this.tsmiDownloadLocalVendor.Click += new System.EventHandler(this.tsmiDownloadLocalVendor_Click);
            // 
            // tsmiDownloadLocalCustomer
            // 
            this.tsmiDownloadLocalCustomer.Name = "tsmiDownloadLocalCustomer";
            resources.ApplyResources(this.tsmiDownloadLocalCustomer, "tsmiDownloadLocalCustomer");
            this.tsmiDownloadLocalCustomer.Click += new System.EventHandler(this.tsmiDownloadLocalCustomer_Click);
            // 
            // tsmiDownloadLocalUsers
            // 
            this.tsmiDownloadLocalUsers.Name = "tsmiDownloadLocalUsers";
            resources.ApplyResources(this.tsmiDownloadLocalUsers, "tsmiDownloadLocalUsers");
            this.tsmiDownloadLocalUsers.Click += new System.EventHandler(this.tsmiDownloadLocalUsers_Click);
            // 
            // tsmiDownloadLocalStorage
            // 
            this.tsmiDownloadLocalStorage.Name = "tsmiDownloadLocalStorage";
            resources.ApplyResources(this.tsmiDownloadLocalStorage, "tsmiDownloadLocalStorage");
            this.tsmiDownloadLocalStorage.Click += new System.EventHandler(this.tsmiDownloadLocalStorage_Click);
            // 
            // tsmiDownloadDB
            // 
            this.tsmiDownloadDB.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tsmiDownloadDB.Name = "tsmiDownloadDB";
            resources.ApplyResources(this.tsmiDownloadDB, "tsmiDownloadDB");
            this.tsmiDownloadDB.Click += new System.EventHandler(this.ToolStripMenuItem7_Click);
            // 
            // tsmiDownloadDBBill
            // 
            this.tsmiDownloadDBBill.Name = "tsmiDownloadDBBill";
            resources.ApplyResources(this.tsmiDownloadDBBill, "tsmiDownloadDBBill");
            this.tsmiDownloadDBBill.Click += new System.EventHandler(this.tsmiDownloadDBBill_Click);
            // 
            // tsmiDownloadDBVendor
            // 
            this.tsmiDownloadDBVendor.Name = "tsmiDownloadDBVendor";
            resources.ApplyResources(this.tsmiDownloadDBVendor, "tsmiDownloadDBVendor");
            this.tsmiDownloadDBVendor.Click += new System.EventHandler(this.tsmiDownloadDBVendor_Click);
            // 
            // tsmiDownloadDBCustomer
            // 
            this.tsmiDownloadDBCustomer.Name = "tsmiDownloadDBCustomer";
            resources.ApplyResources(this.tsmiDownloadDBCustomer, "tsmiDownloadDBCustomer");
            this.tsmiDownloadDBCustomer.Click += new System.EventHandler(this.tsmiDownloadDBCustomer_Click);
            // 
            // tsmiDownloadDBUsers
            // 
            this.tsmiDownloadDBUsers.Name = "tsmiDownloadDBUsers";
            resources.ApplyResources(this.tsmiDownloadDBUsers, "tsmiDownloadDBUsers");
            this.tsmiDownloadDBUsers.Click += new System.EventHandler(this.tsmiDownloadDBUsers_Click);
            // 
            // tsmiDownloadDBStorage
            // 
            this.tsmiDownloadDBStorage.Name = "tsmiDownloadDBStorage";
            resources.ApplyResources(this.tsmiDownloadDBStorage, "tsmiDownloadDBStorage");
            this.tsmiDownloadDBStorage.Click += new System.EventHandler(this.tsmiDownloadDBStorage_Click);
            // 
            // tsmiUpdateLIB
            // 
            this.tsmiUpdateLIB.Name = "tsmiUpdateLIB";
            resources.ApplyResources(this.tsmiUpdateLIB, "tsmiUpdateLIB");
            this.tsmiUpdateLIB.Click += new System.EventHandler(this.tsmiUpdateLIB_Click);
            // 
            // tsmiGoodsQuery
            // 
            this.tsmiGoodsQuery.Name = "tsmiGoodsQuery";
            resources.ApplyResources(this.tsmiGoodsQuery, "tsmiGoodsQuery");
            this.tsmiGoodsQuery.Click += new System.EventHandler(this.tsmiGoodsQuery_Click);
            // 
            // tsmiDiffQuery
            // 
            this.tsmiDiffQuery.Name = "tsmiDiffQuery";
            resources.ApplyResources(this.tsmiDiffQuery, "tsmiDiffQuery");
            this.tsmiDiffQuery.Click += new System.EventHandler(this.tsmiDiffQuery_Click);
            // 
            // tsbtnReceiveUSB
            // 
            resources.ApplyResources(this.tsbtnReceiveUSB, "tsbtnReceiveUSB");
            this.tsbtnReceiveUSB.Name = "tsbtnReceiveUSB";
            this.tsbtnReceiveUSB.Click += new System.EventHandler(this.tsbtnReceiveUSB_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbtnSystemSetup
            // 
            this.tsbtnSystemSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tsbtnSystemSetup, "tsbtnSystemSetup");
            this.tsbtnSystemSetup.Name = "tsbtnSystemSetup";
            this.tsbtnSystemSetup.Click += new System.EventHandler(this.tsbtnSystemSetup_Click);
            // 
            // tsBtnSetup
            // 
            this.tsBtnSetup.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tsBtnSetup, "tsBtnSetup");
            this.tsBtnSetup.Name = "tsBtnSetup";
            this.tsBtnSetup.Click += new System.EventHandler(this.tsBtnSetup_Click);
            // 
            // tsBtnQuery
            // 
            this.tsBtnQuery.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            resources.ApplyResources(this.tsBtnQuery, "tsBtnQuery");
            this.tsBtnQuery.Name = "tsBtnQuery";
            this.tsBtnQuery.Click += new System.EventHandler(this.tsBtnQuery_Click);
            // 
            // tsbtnExport
            // 
            resources.ApplyResources(this.tsbtnExport, "tsbtnExport");
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Click += new System.EventHandler(this.tsbtnExport_Click);
            // 
            // tsbtnClear
            // 
            resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
            this.tsbtnClear.Name = "tsbtnClear";
            this.tsbtnClear.Click += new System.EventHandler(this.tsbtnClear_Click);
            // 
            // tsbtnExit
            // 
            resources.ApplyResources(this.tsbtnExit, "tsbtnExit");
            this.tsbtnExit.Name = "tsbtnExit";
            this.tsbtnExit.Click += new System.EventHandler(this.tsbtnExit_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.tsmiLanguage,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // tsmiLanguage
            // 
            this.tsmiLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiZHS,
            this.tsmiEnglish});
            this.tsmiLanguage.Name = "tsmiLanguage";
            resources.ApplyResources(this.tsmiLanguage, "tsmiLanguage");
            // 
            // tsmiZHS
            // 
            this.tsmiZHS.Name = "tsmiZHS";
            resources.ApplyResources(this.tsmiZHS, "tsmiZHS");
            this.tsmiZHS.Click += new System.EventHandler(this.tsmiZHS_Click);
            // 
            // tsmiEnglish
            // 
            this.tsmiEnglish.AutoToolTip = true;
            this.tsmiEnglish.Name = "tsmiEnglish";
            resources.ApplyResources(this.tsmiEnglish, "tsmiEnglish");
            this.tsmiEnglish.Click += new System.EventHandler(this.tsmiEnglish_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShow,
            this.tsmiRun,
            this.tsmiPause,
            this.tsmiAccept,
            this.tsmiExit});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            // 
            // tsmiShow
            // 
            this.tsmiShow.Name = "tsmiShow";
            resources.ApplyResources(this.tsmiShow, "tsmiShow");
            this.tsmiShow.Click += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // tsmiRun
            // 
            this.tsmiRun.Name = "tsmiRun";
            resources.ApplyResources(this.tsmiRun, "tsmiRun");
            this.tsmiRun.Click += new System.EventHandler(this.tsbtnOpen_Click);
            // 
            // tsmiPause
            // 
            this.tsmiPause.Name = "tsmiPause";
            resources.ApplyResources(this.tsmiPause, "tsmiPause");
            this.tsmiPause.Click += new System.EventHandler(this.tsbtnClose_Click);
            // 
            // tsmiAccept
            // 
            this.tsmiAccept.Name = "tsmiAccept";
            resources.ApplyResources(this.tsmiAccept, "tsmiAccept");
            this.tsmiAccept.Click += new System.EventHandler(this.tsbtnReceiveUSB_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            resources.ApplyResources(this.tsmiExit, "tsmiExit");
            this.tsmiExit.Click += new System.EventHandler(this.tsbtnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            // 
            // serialPort1
            // 
            this.serialPort1.ReadBufferSize = 2048;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            // 
            // skinEngine1
            // 
            this.skinEngine1.SerialNumber = "";
            this.skinEngine1.SkinFile = null;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip2;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // ofdCommodity
            // 
            resources.ApplyResources(this.ofdCommodity, "ofdCommodity");
            this.ofdCommodity.FilterIndex = 4;
            // 
            // ofdProgram
            // 
            this.ofdProgram.FileName = "update.bin";
            resources.ApplyResources(this.ofdProgram, "ofdProgram");
            // 
            // sfdGoods
            // 
            this.sfdGoods.FileName = "GOODS.TXT";
            resources.ApplyResources(this.sfdGoods, "sfdGoods");
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // oleDbConnection1
            // 
            this.oleDbConnection1.ConnectionString = "Provider=VFPOLEDB.1;Data Source=O:\\部门文件\\客户需求\\示例客户\\dbf数据样表";
            // 
            // timerReset
            // 
            this.timerReset.Interval = 5000;
            this.timerReset.Tick += new System.EventHandler(this.timerReset_Tick);
            // 
            // frm787Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.tsDownload);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "frm787Main";
            this.Load += new System.EventHandler(this.frm787Main_Load);
            this.SizeChanged += new System.EventHandler(this.frm787Main_SizeChanged);
            this.Shown += new System.EventHandler(this.frm787Main_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm787Main_FormClosing);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tsDownload.ResumeLayout(false);
            this.tsDownload.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip tsDownload;
     

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem tsmiShow;

        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timer1;


        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiRun;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        
        
        
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;

        private System.Windows.Forms.ToolStripButton tsbtnOpen;
        private System.Windows.Forms.ToolStripButton tsbtnClose;
        private System.Windows.Forms.ToolStripButton tsbtnExit;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

        private System.Windows.Forms.ToolStripButton tsbtnClear;
        private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiPause;
        private System.Windows.Forms.ToolStripMenuItem enableToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsbtnSystemSetup;
        private System.Windows.Forms.ToolStripButton tsBtnQuery;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;



        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;

        private System.Windows.Forms.ToolStripButton tsBtnSetup;

        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocal;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadProgram;
        public System.Windows.Forms.ToolStripSplitButton tsbtnDownload;

        private System.Windows.Forms.OpenFileDialog ofdCommodity;
        
        private System.Windows.Forms.OpenFileDialog ofdProgram;

        private System.Windows.Forms.SaveFileDialog sfdGoods;
      

        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.CheckBox ckbIsNotQuery;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Boundary.EAI.DoubleBufferListView listView2;
        private System.Windows.Forms.ColumnHeader chSeqno;
        private System.Windows.Forms.ColumnHeader chDataType;
        private System.Windows.Forms.ColumnHeader chBarcode;
        private System.Windows.Forms.ColumnHeader cSLot;
        private System.Windows.Forms.ColumnHeader chQty;
        private System.Windows.Forms.ColumnHeader chPrice;
        private System.Windows.Forms.ColumnHeader chPosId;
        private System.Windows.Forms.ColumnHeader Flag;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileFormat;
        private System.Windows.Forms.ToolStripMenuItem tsmiLanguage;
        private System.Windows.Forms.ToolStripMenuItem tsmiZHS;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnglish;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDB;
        private System.Windows.Forms.ToolStripMenuItem tsmiGoodsQuery;
        private System.Windows.Forms.ColumnHeader cBill;

        private System.Windows.Forms.ToolStripButton tsbtnReceiveUSB;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ColumnHeader chbm;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileBills;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Windows.Forms.ToolStripMenuItem tsmiAccept;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdateLIB;
        private System.Windows.Forms.ToolStripMenuItem tsmiDiffQuery;
        private System.Windows.Forms.Timer timerReset;

        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalBill;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileVendor;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileUsers;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalVendor;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalUsers;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDBVendor;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDBUsers;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalStorage;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDBStorage;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileStorage;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileCustomer;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalCustomer;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDBBill;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDBCustomer;

    }
}
