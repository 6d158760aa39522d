using System;
using System.Windows.Forms;

namespace Boundary.STK
{
    public class frm787Main : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frm787Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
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
            this.toolStripSeparator1,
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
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

        private AboutUS pAboutWMS;
        private Boundary.EAI.FrmParameter pFrmParameter;
        private Boundary.EAI.FrmParameterSample pFrmParameterS;
        private Boundary.EAI.frmGoodsQuery2 pfrmGoodsQuery2;
        private Boundary.EAI.frmDiffQuery pfrmDiffQuery;
        private DBAccess.BRATANIA.ISTKSaveDBInterface iSaveDB;
        private Boundary.EAI.ClsFormProcess2 pClsFormProcess;
        private System.Windows.Forms.ToolStripMenuItem enableToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsbtnSystemSetup;
        private System.Windows.Forms.ToolStripButton tsBtnQuery;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripButton tsBtnSetup;

        Control.STK.ClsScanDataControl objControl = new Control.STK.ClsScanDataControl();
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocal;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadProgram;
        public System.Windows.Forms.ToolStripSplitButton tsbtnDownload;
        private System.Windows.Forms.OpenFileDialog ofdCommodity;
        private System.Windows.Forms.OpenFileDialog ofdProgram;
        private System.Windows.Forms.SaveFileDialog sfdGoods;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.CheckBox ckbIsNotQuery;
        private struct sLastSerial
        {
            public byte cPosID;
            public int nLastSerial;
            public string sOPTime;
            public int nLastQuerySerial;
            public byte[] SendData;
            public byte[] QueryDatas;
            public byte packageType;
            public int returnlen;
            public int querylen;
            public System.Data.DataTable dtData;
            public int recordcount;
            public int recordno;
        }

        private sLastSerial[] psLastSerial = new sLastSerial[100];

        const int ReadLength = 1024;
        const int USBDATALength = 52;

        int m_nStartFlag = 0;
        int m_nEndFlag   = 0;
        bool threadrunflag = false;
        Control.STK.Cls787DataQueryControl objDataQueryControl = new Control.STK.Cls787DataQueryControl();

        private SplitContainer splitContainer1;
        private Boundary.EAI.DoubleBufferListView listView2;
        private ColumnHeader chSeqno;
        private ColumnHeader chDataType;
        private ColumnHeader chBarcode;
        private ColumnHeader cSLot;
        private ColumnHeader chQty;
        private ColumnHeader chPrice;
        private ColumnHeader chPosId;
        private ColumnHeader Flag;
        private ToolStripMenuItem tsmiImportFile;
        private ToolStripMenuItem tsmiFileFormat;
        private ToolStripMenuItem tsmiLanguage;
        private ToolStripMenuItem tsmiZHS;
        private ToolStripMenuItem tsmiEnglish;
        private ToolStripMenuItem tsmiDownloadDB;
        private ToolStripMenuItem tsmiGoodsQuery;
        private ColumnHeader cBill;
        private ToolStripButton tsbtnReceiveUSB;
        private SaveFileDialog saveFileDialog1;
        private ColumnHeader chbm;
        private ToolStripMenuItem tsmiImportFileBills;
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private ToolStripMenuItem tsmiAccept;
        private ToolStripMenuItem tsmiUpdateLIB;
        private ToolStripMenuItem tsmiDiffQuery;
        private Timer timerReset;
        private ToolStripMenuItem tsmiDownloadLocalBill;
        private ToolStripMenuItem tsmiImportFileVendor;
        private ToolStripMenuItem tsmiImportFileUsers;
        private ToolStripMenuItem tsmiDownloadLocalVendor;
        private ToolStripMenuItem tsmiDownloadLocalUsers;
        private ToolStripMenuItem tsmiDownloadDBVendor;
        private ToolStripMenuItem tsmiDownloadDBUsers;
        private ToolStripMenuItem tsmiDownloadLocalStorage;
        private ToolStripMenuItem tsmiDownloadDBStorage;
        private ToolStripMenuItem tsmiImportFileStorage;
        private ToolStripMenuItem tsmiImportFileCustomer;
        private ToolStripMenuItem tsmiDownloadLocalCustomer;
        private ToolStripMenuItem tsmiDownloadDBBill;
        private ToolStripMenuItem tsmiDownloadDBCustomer;
        private ToolStripSeparator toolStripSeparator1;


        public string AssemblyTrademark
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTrademarkAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((System.Reflection.AssemblyTrademarkAttribute)attributes[0]).Trademark;
            }
        }
        public string AssemblyTitle
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }
        /// <summary>
        /// 设置菜单显示
        /// </summary>
        private void setShowMenu()
        {
            tsBtnSetup.Visible = true;
            tsmiFileFormat.Visible = true;
            tsmiLanguage.Visible = true;
            tsbtnDownload.Visible = true;
            tsBtnSetup.Visible = true;
            tsBtnQuery.Visible = true;
            tsbtnReceiveUSB.Visible = true;
            tsmiGoodsQuery.Visible = true;
            Control.STK.ClsParameterControl.Freshvalues();
            Control.STK.ClsParameterControl.FreshGlobalValues();
            tsmiImportFile.Enabled = !DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB;
            tsmiImportFileBills.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileVendor.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileCustomer.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileStorage.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileUsers.Enabled = tsmiImportFile.Enabled;
            tsmiDownloadLocal.Enabled = !DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadLocalBill.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalVendor.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalCustomer.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalStorage.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalUsers.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadDB.Enabled = DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadDBBill.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBCustomer.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBVendor.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBStorage.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBUsers.Enabled = tsmiDownloadDB.Enabled;
            foreach (ToolStripItem toolstrip in this.tsbtnDownload.DropDownItems)
            {
                toolstrip.Visible = toolstrip.Enabled;
            }
            if(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNoX6))
            {
                tsbtnOpen.Visible = false;
                tsbtnClose.Visible = false;
            }

            tsmiUpdateLIB.Visible = false;

            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
            {
                tsmiImportFile.Visible = false;
                tsmiImportFileBills.Visible = false;
                tsmiImportFileVendor.Visible = false;
                tsmiImportFileCustomer.Visible = false;

                tsmiDownloadLocal.Visible = false;
                tsmiDownloadLocalBill.Visible = false;
                tsmiDownloadLocalVendor.Visible = false;
                tsmiDownloadLocalCustomer.Visible = false;
                
                tsmiDownloadDB.Visible = false;
                tsmiDownloadDBBill.Visible = false;
                tsmiDownloadDBCustomer.Visible = false;
                tsmiDownloadDBVendor.Visible = false;

                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;

                tsmiImportFileStorage.Text = tsmiImportFileStorage.Text.Replace("仓库", "快递公司");
                tsmiDownloadLocalStorage.Text = tsmiDownloadLocalStorage.Text.Replace("仓库", "快递公司");
                tsmiDownloadDBStorage.Text = tsmiDownloadDBStorage.Text.Replace("仓库", "快递公司");

                listView2.Columns[2].Text = "操作员";
                listView2.Columns[3].Text = "快递公司";
                listView2.Columns[4].Text = "快递单号";
                listView2.Columns[6].Width = 0;
                listView2.Columns[9].Width = 90;
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABJJ))
            {
                tsmiImportFileBills.Visible = false;
                tsmiImportFileVendor.Visible = false;
                tsmiImportFileCustomer.Visible = false;

                tsmiDownloadLocalBill.Visible = false;
                tsmiDownloadLocalVendor.Visible = false;
                tsmiDownloadLocalCustomer.Visible = false;

                tsmiLanguage.Visible = false;

                listView2.Columns[2].Text = "Name";
                listView2.Columns[3].Text = "ID";
                listView2.Columns[5].Text = "Weight";
                listView2.Columns[6].Text = "Quality";
                listView2.Columns[9].Text = "RoomNum";

                listView2.Columns[4].Width = 0;
                listView2.Columns[5].Width = 60;
                listView2.Columns[6].Width = 60;
                listView2.Columns[9].Width = 100;

                tsmiImportFileStorage.Text = tsmiImportFileStorage.Text.Replace("storage", "room");
                tsmiDownloadDBStorage.Text = tsmiDownloadDBStorage.Text.Replace("Storage", "Room");
                tsmiDownloadLocalStorage.Text = tsmiDownloadLocalStorage.Text.Replace("Storage", "Room");

                tsmiImportFile.Text = tsmiImportFile.Text.Replace("item", "Worker");
                tsmiDownloadDB.Text = tsmiDownloadDB.Text.Replace("Item", "Worker");
                tsmiDownloadLocal.Text = tsmiDownloadLocal.Text.Replace("Item", "Worker");

                tsmiFileFormat.Visible = false;
            }

            tsmiDiffQuery.Visible = false;
            tsBtnSetup.Visible = false;
        }

        /// <summary>
        /// 主界面打开
        /// </summary>
        private void frm787Main_Load(object sender, EventArgs e)
        {
            DBAccess.BRATANIA.ClsGlobal.defaultSystemNo = BRATENO.Properties.ImgResources.rsSystemNo;
            DBAccess.BRATANIA.ClsGlobal.defaultCustomer = BRATENO.Properties.ImgResources.rsSystemCustomer;
            DBAccess.BRATANIA.ClsGlobal.appicon = BRATENO.Properties.ImgResources.form_Icon;
            notifyIcon1.Icon = DBAccess.BRATANIA.ClsGlobal.appicon;

            if (pClsFormProcess == null)
            {
                pClsFormProcess = new Boundary.EAI.ClsFormProcess2(this, true);
            }

            skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;

            for (int i = 0; i < 100; i++)
            {
                psLastSerial[i].cPosID = (byte)i;
                psLastSerial[i].nLastSerial = -1;
                psLastSerial[i].nLastQuerySerial = -1;
                psLastSerial[i].returnlen = 0;
                psLastSerial[i].querylen = 0;
                psLastSerial[i].packageType = 255;
                psLastSerial[i].recordcount = 0;
                psLastSerial[i].recordno = -1;
            }

            //100个POS
            listView2.Items.Clear();
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABJJ))
            {
                languagetype = 1;
                helpToolStripMenuItem.Visible = false;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");//zh-cn,en
                DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
            }
            else
            {
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("zh-cn")>=0)
                {
                    languagetype = 0;
                    helpToolStripMenuItem.Visible = true;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
                    DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("");
                }
                else
                {
                    languagetype = 1;
                    helpToolStripMenuItem.Visible = false;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                    DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
                }
            }
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
            if (languagetype == 0)
            {
                this.Text = AssemblyTitle;
            }
            else
            {
                tsmiEnglish_Click(null, null);
            }
            timerReset.Enabled = false;
            setShowMenu();
            setStateMode(false);

            DBAccess.BRATANIA.ClsGlobal.objTempDataConnect = new DBAccess.BRATANIA.ClsOleDataHepler();
            Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();
            objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "ComradeName", "Y");
            objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "OperatorName", "Y");
            objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "StockName", "Y");

            objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "ComradeName", "Y");
            objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "OperatorName", "Y");
            objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "StockName", "Y");

            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
            {
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "Batch", "快递单号");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "Stock", "快递公司");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "Operator", "打包员");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "Optime", "打包时间");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "Comrade", "发货员");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "ProductDate", "发货时间");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT, "Amount", "重量");

                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "Barcode", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "SelfID", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "Qbarcode", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "goodsname", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "spec", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "units", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "Price", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT, "ExpireDate", "N");

                
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Batch", "快递单号");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Stock", "快递公司");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Operator", "打包员");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Optime", "打包时间");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Comrade", "发货员");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "ProductDate", "发货时间");
                objFileFormatControl.updateFileFormatTitle(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Amount", "重量");

                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Barcode", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "SelfID", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Qbarcode", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "goodsname", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "spec", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "units", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "Price", "N");
                objFileFormatControl.updateFileFormatdisplayFlag(Control.STK.ClsFileFormatControl.FILEEXPORT_2, "ExpireDate", "N");
                
            }
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDefault))
            {
                objFileFormatControl.updateFileFormatNameTitle(Control.STK.ClsFileFormatControl.FILEFORMATNAME, Control.STK.ClsFileFormatControl.FILEGOODS, "cProductDate", "产地");
                objFileFormatControl.updateFileFormatNameTitle(Control.STK.ClsFileFormatControl.FILEFORMATNAME_EN, Control.STK.ClsFileFormatControl.FILEGOODS, "cProductDate", "Area");
            }
        }
        private delegate bool CloseonErrorCallback(System.Exception ex);
        private delegate bool ShowInfoCallback(string msg);
        private delegate bool ShowSubmitInfoCallback(string type, string barcode, double qty, double price, int nChannel,string billno);
        private delegate bool ShowCallback(Entity.STK.ClsScanInfo Aobj);
        private delegate bool ShowTestInfoCallback(string msg);
        private delegate bool ShowRepeatInfoCallback(int serial);

        private int languagetype;
        private int receivetype = 0;

        private int errorinsertcount = 0;

        /// <summary>
        /// 最小化窗体
        /// </summary>
        private void MinimizeForm()
        {

            this.Hide();

            notifyIcon1.Visible = true;
            notifyIcon1.ShowBalloonTip(30);

        }
        /// <summary>
        /// 退出菜单
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbtnExit_Click(sender, e);
        }
        /// <summary>
        /// 关于菜单
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pAboutWMS != null && !pAboutWMS.IsDisposed)
            {
                pAboutWMS.Close();
                pAboutWMS = null;
            }
            pAboutWMS = new AboutUS();
            pAboutWMS.ShowDialog();
        }

        private void openconnect()
        {
            if (DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB == true)
            {
                if (!DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
                {
                    if (DBAccess.BRATANIA.ClsGlobal.objDataConnect == null)
                    {
                        toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDB;
                        DBAccess.BRATANIA.ClsGlobal.objDataConnect = new DBAccess.BRATANIA.ClsDataConnect();
                        if (DBAccess.BRATANIA.ClsGlobal.objDataConnect == null)
                        {
                            toolStripStatusLabel3.Text = "";
                            ShowInfo(BRATENO.Properties.Resources.rsConnectDBFail);
                            return;
                        }
                        else
                        {
                            toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBSuccess;
                        }
                    }
                    DBAccess.BRATANIA.ClsGlobal.objDataConnect.OpenConnection();
                }
                //数据
                iSaveDB = DBAccess.BRATANIA.DataAccess.CreateSTKSaveDBInterface();
            }
        }

        /// <summary>
        /// 打开通讯端口
        /// </summary>
        private void tsbtnOpen_Click(object sender, EventArgs e)
        {
            openconnect();
            receivetype = 1;
            try
            {
                
                InitializeSerialPort();
                serialPort1.RtsEnable = false;
                // Open the port for communications
                if (!serialPort1.IsOpen)
                    serialPort1.Open();
                serialPort1.DataReceived -= serialPort_DataReceived;
                serialPort1.DataReceived += serialPort_DataReceived;
                m_nStartFlag = 0;
                serialPort1.RtsEnable = false;
                byte[] startdata = new byte[5];

                Control.STK.Cls787RealTimeControl.GetOpenCode(startdata);
                for (int i = 0; i < 3; i++)
                {
                    serialPort1.Write(startdata, 0, 3);
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + Control.STK.ClsBitDataControl.GetAsciiString(startdata, 3));
                    }
                    System.Threading.Thread.Sleep(300);

                    Application.DoEvents();
                }
                if (m_nStartFlag == 0)
                {
                    toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortNoRespond;
                    Boundary.EAI.ClsFormInfo.ShowError(this,BRATENO.Properties.Resources.rsRespond);
                    tsbtnClose_Click(null,null);
                    return ;
                }
                else
                {
                    toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortSuccess;
                    setStateMode(true);
                    timerReset.Interval =3600000;
                    timerReset.Enabled = true;
                }
            }
            catch (System.Exception eOP)
            {
                setStateMode(false);
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.Resources.rsOpenComError, eOP);
            }
            this.errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
        }

        /// <summary>
        /// 设置菜单样式
        /// </summary>
        /// <param name="isOn"></param>
        private void setStateMode(bool isOn)
        {
            tsbtnOpen.Enabled = !isOn;
            tsbtnDownload.Enabled = !isOn;
            tsbtnOpen.Enabled = !isOn;
            tsbtnClose.Enabled =  isOn;
            tsbtnSystemSetup.Enabled = !isOn;
            tsBtnQuery.Enabled = !isOn;
            tsbtnExport.Enabled = !isOn;
            tsbtnExit.Enabled = !isOn;
            tsbtnReceiveUSB.Enabled = !isOn;

            //下面的
            tsmiShow.Visible = true;
            tsmiRun.Visible = tsbtnOpen.Enabled  && tsbtnOpen.Visible;
            tsmiPause.Visible = tsbtnClose.Enabled && tsbtnClose.Visible;
            tsmiAccept.Visible = tsbtnReceiveUSB.Enabled;
            tsmiExit.Visible = !isOn;

            toolStripProgressBar1.Visible = false;
            this.splitContainer2.Visible = false;

            if (!isOn)
            {
                toolStripStatusLabel3.Text = "ready";
            }
            else
            {
                toolStripStatusLabel3.Text = "start...";
            }
        }

        /// <summary>
        /// 关闭通讯端口
        /// </summary>
        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (serialPort1 != null && serialPort1.IsOpen)
                {
                    byte[] enddata = new byte[7];

                    Control.STK.Cls787RealTimeControl.GetCloseCode(enddata);
                    m_nEndFlag = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        serialPort1.Write(enddata, 0, 3);
                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("发送数据:" + Control.STK.ClsBitDataControl.GetAsciiString(enddata, 3));
                        }
                        System.Threading.Thread.Sleep(100);

                        Application.DoEvents();
                        if (m_nEndFlag > 0)
                        {
                            break;
                        }
                    }
                    serialPort1.DataReceived -= serialPort_DataReceived;
                    if (m_nEndFlag == 0)
                    {
                        toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortNoRespond;
                    }
                    timerReset.Enabled = false;
                    serialPort1.Close();
                }
               
            }
            catch (System.Exception exp)
            {
                Boundary.EAI.ClsFormInfo.LogError(exp);
            }
            if (threadrunflag == true)
            {
                threadrunflag = false;
                System.Threading.Thread.Sleep(300);
            }
           
            try
            {
                objControl.DeleteFlaseData();
            }
            catch (System.Exception exp)
            {
                Boundary.EAI.ClsFormInfo.LogError(exp);
            }
            receivetype = 0;
            setStateMode(false);
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
        }
        /// <summary>
        /// 退出按钮
        /// </summary>
        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 清除按钮
        /// </summary>
        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            listView2.Items.Clear();
        }

        public System.IO.Ports.SerialPort SerialPort
        {
            get
            {
                return serialPort1;
            }
            set
            {
                serialPort1 = value;
            }
        }


        /// <summary>
        /// 初始化COM
        /// </summary>
        private void InitializeSerialPort()
        {
            serialPort1.DataBits = 8;
            serialPort1.DiscardNull = false;
            serialPort1.DtrEnable = false;
            serialPort1.Handshake = System.IO.Ports.Handshake.None;
            serialPort1.Parity = System.IO.Ports.Parity.None;
            serialPort1.ParityReplace = System.Convert.ToByte("63");
            serialPort1.RtsEnable = false;
            serialPort1.StopBits = System.IO.Ports.StopBits.One;
            if (serialPort1.PortName != DBAccess.BRATANIA.ClsGlobal.defaultComPort)
                serialPort1.PortName = DBAccess.BRATANIA.ClsGlobal.defaultComPort;
            serialPort1.BaudRate = DBAccess.BRATANIA.ClsGlobal.defaultBaudRate;
        }
        /// <summary>
        /// 清除表格菜单
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.listView2.Items.Clear();
        }
        /// <summary>
        /// 清除表格菜单
        /// </summary>
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }
        /// <summary>
        /// 清除表格菜单
        /// </summary>
        private void clearAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }
        /// <summary>
        /// 清除表格菜单
        /// </summary>
        private void clearAllToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }

        /// <summary>
        /// 串口接受进程
        /// </summary>
        public void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                if (!serialPort1.IsOpen)
                {
                    return;
                }
            }
            catch (System.Exception exp)
            {
                CloseonError(exp);
            }
            byte[] receivedata = new byte[ReadLength];
            int nBytesCount = ReadLength;
            try
           {
               while (true)
               {
                   nBytesCount = serialPort1.BytesToRead;
                   System.Threading.Thread.Sleep(10);
                   if (nBytesCount == serialPort1.BytesToRead)
                   {
                       break;
                   }
               }
            }
            catch (System.Exception exp)
            {
                this.CloseonError(exp);
                return;
            }
            try
            {
                if (nBytesCount >= ReadLength)
                {
                    int count = nBytesCount;
                    nBytesCount = serialPort1.Read(receivedata, 0, ReadLength);
                    count = count - nBytesCount;
                    byte[] receivedata2 = new byte[ReadLength];
                    while (count > 0)
                    {
                        if (count > ReadLength)
                        {
                            serialPort1.Read(receivedata2, 0, ReadLength);
                            count = count - ReadLength;
                        }
                        else
                        {
                            serialPort1.Read(receivedata2, 0, count);
                            count = 0;
                        }
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("丢弃:" + nBytesCount.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(receivedata, nBytesCount));
                    }
                    return;
                }
                else
                {
                    nBytesCount = serialPort1.Read(receivedata, 0, nBytesCount);
                }
            }
            catch (System.Exception exp)
            {
                this.CloseonError(exp);
                return;
            }
            this.receivedata(receivedata,nBytesCount);
        }
        /// <summary>
        /// 接收数据
        /// </summary>
        private void receivedata(byte[] data, int nBytesCount)
        {
            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
            {
                ShowTestInfo("收到数据:" + nBytesCount.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(data, nBytesCount));
            }
            int nPackageType = Control.STK.Cls787RealTimeControl.CheckData(data, nBytesCount);
            bool isok = true;
            switch ((byte)nPackageType)
            {
                case 0xff:
                    m_nStartFlag =m_nStartFlag+1;
                    break;
                case 0x00:
                    m_nEndFlag = m_nEndFlag + 1;
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("SHTP_CLOSE:" + m_nEndFlag.ToString());
                    }
                    break;
                case 254:
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("验证失败");
                    }
                    break;
                case 1:
                case 3:
                case 4:
                    break;
                default:
                    isok = false;
                    break;
            }
            if (isok)
            {
                return;
            }
            int cResuan = 0;
            int nFlag = 0;
            byte nPosID = (byte)nPackageType;
            nPosID ^= 64;
            isok = true;
            string strQuery=string.Empty;
            string strOperate=string.Empty;
            string strBill = string.Empty;
            byte ptype = 0;
            int nRelen = 0;
            switch (nPosID)
            {
                case 1:
                    byte[] OpenInfo = new byte[4];
                    Entity.STK.ClsScanInfo objScanInfo = new Entity.STK.ClsScanInfo();
                    objScanInfo.nPort = DBAccess.BRATANIA.ClsGlobal.defaultComPort;
                    bool isresult = false;
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))//处理快递接口
                    {
                        isresult= Control.STK.ClsDeliveryRealTimeControl.AnalyseData2(data, nBytesCount, false, OpenInfo,
                        ref objScanInfo.cStock, ref objScanInfo.cBatch, ref objScanInfo.cOperator, ref objScanInfo.cComrade, ref objScanInfo.cBill,
                        ref objScanInfo.nAmount, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial,
                        ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo);
                        objScanInfo.cSelfID = objScanInfo.cBatch;
                        objScanInfo.cBarcode = objScanInfo.cBatch;
                    }
                    else
                    {
                        isresult = Control.STK.Cls787RealTimeControl.AnalyseData2(data, nBytesCount,false, OpenInfo,
                        ref objScanInfo.cBarcode, ref objScanInfo.cBatch, ref objScanInfo.cProductDate, ref objScanInfo.cExpireDate, ref objScanInfo.cSelfID, ref objScanInfo.cBill,
                        ref objScanInfo.cStock, ref objScanInfo.cComrade, ref objScanInfo.nAmount, ref objScanInfo.nPrice, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial,
                        ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo, ref objScanInfo.cOperator, ref objScanInfo.nStartFlag, ref objScanInfo.nEndFlag, ref objScanInfo.cRemark3);
                    }
                    try
                    {
                        serialPort1.Write(OpenInfo, 0, 4);
                    }
                    catch (System.Exception exp)
                    {
                        CloseonError(exp);
                    }
                    if (objScanInfo.nChannel > 99 || objScanInfo.nChannel < 0)
                    {
                        objScanInfo.nChannel = 1;
                    }
                    //显示记录
                    objScanInfo.dtReceive = DateTime.Now;
                    //处理重复记录
                    if (psLastSerial[objScanInfo.nChannel].nLastSerial == (int)objScanInfo.nSerial && psLastSerial[objScanInfo.nChannel].sOPTime == objScanInfo.cOPTime)
                    {
                        if (!DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            break;
                        }
                        ShowRepeatInfo((int)objScanInfo.nSerial);
                    }
                    psLastSerial[objScanInfo.nChannel].nLastSerial = (int)objScanInfo.nSerial;
                    psLastSerial[objScanInfo.nChannel].sOPTime = objScanInfo.cOPTime;
                    if (isresult == false && DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                        break;
                    }
                    this.insertdata(objScanInfo);
                    break;
                case 2:
                    ptype = 0;
                    cResuan = 0;
                    uint nseril = 0;
                    int nStock = 0;
                    byte[] BITin = new byte[4];
                    nRelen = Control.STK.Cls787RealTimeControl.AnalyseQueryData3(data, nBytesCount, BITin, ref cResuan, ref nFlag, ref nStock, ref nseril, ref strBill, ref strQuery, ref strOperate);
                    if (nRelen < 0 || nRelen > BITin.Length)
                    {
                        break;
                    }
                    if (nStock > 99 || nStock < 0)
                    {
                        nStock = 1;
                    }
                    ptype = (byte)nFlag;
                    //删除重复的记录
                    if (psLastSerial[nStock].nLastQuerySerial == (int)nseril && cResuan != 17 && cResuan != 18 
                        && cResuan != 19 && cResuan != 20 && cResuan != 0
                        && cResuan != 41)//重新发送
                    {
                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            ShowRepeatInfo((int)nseril);
                            ShowTestInfo("发送保留数据:" + psLastSerial[nStock].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nStock].SendData, psLastSerial[nStock].returnlen));
                        }
                        serialPort1.Write(psLastSerial[nStock].SendData, 0, psLastSerial[nStock].returnlen);
                        break;
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("包标识:" + ptype.ToString());
                        ShowTestInfo("序列号:" + nseril.ToString());
                    }
                    //处理是否有完整的缓存信息
                    if (psLastSerial[nStock].SendData == null)
                    {
                        psLastSerial[nStock].SendData = new byte[128];
                    }
                    for (int i = 0; i < nRelen; i++)
                    {
                        psLastSerial[nStock].SendData[i] = BITin[i];
                    }
                    psLastSerial[nStock].returnlen = nRelen;
                    byte lbybye;
                    int nfalg;
                    int nfalg2;
                    switch (cResuan)
                    {
                        case 0://查询商品指令
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 41:
                            if (psLastSerial[nStock].nLastQuerySerial != (int)nseril)
                            {
                                if (psLastSerial[nStock].QueryDatas == null)
                                {
                                    psLastSerial[nStock].QueryDatas = new byte[ReadLength];
                                }
                                switch (cResuan)
                                {
                                    case 0:
                                    case 17:
                                        psLastSerial[nStock].querylen = objDataQueryControl.getconGoodsChar3(DBAccess.BRATANIA.ClsGlobal.isLocalQuery,psLastSerial[nStock].QueryDatas, 0, strQuery, strOperate,1);
                                        break;
                                    case 19:
                                        psLastSerial[nStock].querylen = objDataQueryControl.getconBillsChar(DBAccess.BRATANIA.ClsGlobal.isLocalQuery, psLastSerial[nStock].QueryDatas, 0, strBill, strQuery, strOperate, 1);
                                        break;
                                    case 41:
                                        psLastSerial[nStock].querylen = Control.STK.ClsDeliveryRealTimeControl.getScanInfoChar(psLastSerial[nStock].QueryDatas, 0, strBill);
                                        break;
                                }
                                if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                                {
                                    ShowTestInfo("查询数据长度:" + psLastSerial[nStock].querylen.ToString());
                                    ShowTestInfo("查询数据:" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nStock].QueryDatas, psLastSerial[nStock].querylen));
                                }
                                
                                int sendPackageCount = psLastSerial[nStock].querylen / USBDATALength;
                                if (psLastSerial[nStock].querylen % USBDATALength>0)
                                {
                                    sendPackageCount++;
                                }
                                if (sendPackageCount == 0)
                                {
                                    ptype = 0;
                                }
                                else
                                {
                                    ptype = (byte)(sendPackageCount * 16 + 1);
                                }
                            }
                            else
                            {
                                if (ptype == 0)
                                {
                                    int sendPackageCount = psLastSerial[nStock].querylen / USBDATALength;
                                    if (psLastSerial[nStock].querylen % USBDATALength > 0)
                                    {
                                        sendPackageCount++;
                                    }
                                    if (sendPackageCount == 0)
                                    {
                                        ptype = 0;
                                    }
                                    else
                                    {
                                        ptype = (byte)(sendPackageCount * 16 + 1);
                                    }
                                }
                                else
                                {
                                    lbybye = ptype;
                                    lbybye <<= 4;
                                    lbybye >>= 4;
                                    nfalg = lbybye;
                                    lbybye = ptype;
                                    lbybye >>=4;
                                    nfalg2 =  lbybye;
                                    if (nfalg2 <= nfalg)
                                    {
                                        return;
                                    }
                                    nfalg++;
                                    ptype =(byte)( nfalg2 * 16 + nfalg);
                                }
                            }
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                 ShowTestInfo("处理后包标识:" + ptype.ToString());
                            }
                            nRelen = psLastSerial[nStock].returnlen;
                            psLastSerial[nStock].SendData[nRelen] = (byte)cResuan;
                            nRelen++;
                            psLastSerial[nStock].SendData[nRelen] = (byte)nseril;
                            nRelen++;
                            psLastSerial[nStock].SendData[nRelen] = ptype;
                            nRelen++;
                            psLastSerial[nStock].returnlen = nRelen;
                            psLastSerial[nStock].packageType = ptype;
                            lbybye = ptype;
                            lbybye <<= 4;
                            lbybye >>= 4;
                            nfalg = lbybye;
                            lbybye = ptype;
                            lbybye >>= 4;
                            nfalg2 = lbybye;
                            if (nfalg > 0)
                            {
                                int len=0;
                                if (psLastSerial[nStock].querylen > nfalg * USBDATALength)
                                {
                                    len = USBDATALength;
                                }
                                else
                                {
                                    len = psLastSerial[nStock].querylen - (nfalg - 1) * USBDATALength;
                                }
                                for (int j = 0; j < len; j++)
                                {
                                    psLastSerial[nStock].SendData[nRelen + j] = psLastSerial[nStock].QueryDatas[(nfalg - 1) * USBDATALength + j];
                                    psLastSerial[nStock].returnlen = nRelen + len;
                                }
                            }
                            try
                            {
                                serialPort1.Write(psLastSerial[nStock].SendData, 0, psLastSerial[nStock].returnlen);
                            }
                            catch (System.Exception exp)
                            {
                                CloseonError(exp);
                            }
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("发送数据:" + psLastSerial[nStock].returnlen.ToString() + ";" + Control.STK.ClsBitDataControl.GetAsciiString(psLastSerial[nStock].SendData, psLastSerial[nStock].returnlen));
                            }
                            psLastSerial[nStock].nLastQuerySerial = (int)nseril;
                            break;
                        default:
                            return;
                    }
                    break;
                case 3:
                case 4:
                case 17:
                case 18:
                case 19:
                case 20:
                    break;
                default:
                    isok = false;
                    break;
            }
            if(isok)
            {
               return;
            }
            nPosID = (byte)nPackageType;
            nPosID ^= 128;
            switch (nPosID)
            {
                case 3:
                    byte[] OpenInfo = new byte[4];
                    Entity.STK.ClsScanInfo objScanInfo = new Entity.STK.ClsScanInfo();
                    objScanInfo.nPort = "USB";
                    bool isresult = false;
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                    {
                        isresult = Control.STK.ClsDeliveryRealTimeControl.AnalyseData2(data, nBytesCount, true, OpenInfo,
                        ref objScanInfo.cStock, ref objScanInfo.cBatch, ref objScanInfo.cOperator, ref objScanInfo.cComrade, ref objScanInfo.cBill,
                        ref objScanInfo.nAmount, ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial,
                        ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo);
                        objScanInfo.cSelfID = objScanInfo.cBatch;
                        objScanInfo.cBarcode = objScanInfo.cBatch;
                    }
                    else
                    {
                        isresult = Control.STK.Cls787RealTimeControl.AnalyseData2(data, nBytesCount, true, OpenInfo,
                        ref objScanInfo.cBarcode, ref objScanInfo.cBatch, ref objScanInfo.cProductDate, ref objScanInfo.cExpireDate, ref objScanInfo.cSelfID, ref objScanInfo.cBill,
                        ref objScanInfo.cStock, ref objScanInfo.cComrade, ref objScanInfo.nAmount, ref objScanInfo.nPrice, 
                        ref objScanInfo.nOrginType, ref objScanInfo.nChannel, ref objScanInfo.nSerial,
                        ref objScanInfo.cOPTime, ref objScanInfo.cMachineNo, ref objScanInfo.cOperator, ref objScanInfo.nStartFlag, ref objScanInfo.nEndFlag, ref objScanInfo.cRemark3);
                    }
                    //显示记录
                    objScanInfo.dtReceive = DateTime.Now;
                    //处理重复记录
                    if (objScanInfo.nChannel > 99 || objScanInfo.nChannel < 0)
                    {
                        objScanInfo.nChannel = 1;
                    }
                    //删除重复的记录
                    if (psLastSerial[objScanInfo.nChannel].nLastSerial == (int)objScanInfo.nSerial && psLastSerial[objScanInfo.nChannel].sOPTime == objScanInfo.cOPTime)
                    {
                        if (!DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            break;
                        }
                        ShowRepeatInfo((int)objScanInfo.nSerial);
                    }
                    psLastSerial[objScanInfo.nChannel].nLastSerial = (int)objScanInfo.nSerial;
                    psLastSerial[objScanInfo.nChannel].sOPTime = objScanInfo.cOPTime;
                    if (isresult == false && DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                        return;
                    }
                    this.insertdata(objScanInfo);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 处理错误
        /// </summary>
        bool CloseonError(System.Exception ex)
        {
            m_nStartFlag = 0;
            m_nEndFlag = 1;
            return true;
        }

        /// <summary>
        /// 提交消息
        /// </summary>
        bool ShowSubmitInfo(string type, string barcode, double qty, double price,int nChannel,string billno)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowSubmitInfoCallback d = new ShowSubmitInfoCallback(ShowSubmitInfo);
                    Invoke(d, new object[] {
                    type, barcode, qty, price,nChannel,billno});
                }
                else
                {
                    int nSeqno = listView2.Items.Count;

                    ListViewItem lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        "订单收货",//数据类型
                        "",
                        barcode,
                        "",
                        qty.ToString(),
                        price.ToString(),
                        nChannel.ToString(),
                        System.DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff"),
                        billno});
                    this.listView2.Items.Add(lviMessage);
                }
            }
            catch (System.Exception ee)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ee);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 提示信息
        /// </summary>
        bool ShowInfo(string msg)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowInfoCallback d = new ShowInfoCallback(ShowInfo);
                    Invoke(d, new object[] { msg });
                }
                else
                {
                    int nSeqno = listView2.Items.Count;

                    ListViewItem lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        string.Empty,//数据类型
                        string.Empty,
                        msg,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                       System.DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff"),
                       });
                    this.listView2.Items.Add(lviMessage);
                }
            }
            catch (System.Exception ee)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ee);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        bool ShowTestInfo(string msg)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowTestInfoCallback d = new ShowTestInfoCallback(ShowTestInfo);
                    Invoke(d, new object[] { msg });
                }
                else
                {
                    int nSeqno = listView2.Items.Count;

                    ListViewItem lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        string.Empty,//数据类型
                        string.Empty,
                        "收到信息",//
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        msg + "," + System.DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff")
                        });
                    this.listView2.Items.Add(lviMessage);
                }
            }
            catch (System.Exception ee)
            {
                 
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ee);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 重复交易信息
        /// </summary>
        bool ShowRepeatInfo(int serial)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowRepeatInfoCallback d = new ShowRepeatInfoCallback(ShowRepeatInfo);
                    Invoke(d, new object[] { serial });
                }
                else
                {
                    int nSeqno = listView2.Items.Count;

                    ListViewItem lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        string.Empty,//数据类型
                        string.Empty,
                        BRATENO.Properties.Resources.rsTransRepeat,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        serial.ToString()+","+System.DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff")
                        });
                    this.listView2.Items.Add(lviMessage);
                }
            }
            catch (System.Exception ee)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ee);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 入库操作
        /// </summary>
        private bool insertdata(Entity.STK.ClsScanInfo Aobj)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    Entity.STK.ClsScanInfo objScanInfo = Aobj;
                    ShowCallback d = new ShowCallback(insertdata);
                    Invoke(d, new object[] { objScanInfo });
                }
                else
                {
                    if (Aobj.nOrginType <0 || Aobj.nOrginType >10)
                    {
                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo(BRATENO.Properties.Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else
                        {
                            return false;
                        }
                        
                    }
                    if (Aobj.nAmount == 1 && DBAccess.BRATANIA.ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Length > DBAccess.BRATANIA.ClsGlobal.defaultNumber)
                    {
                        string tempstr = Aobj.cBarcode.Replace("\r", "");
                        string tempstr1 = tempstr.Substring(0, tempstr.Length - DBAccess.BRATANIA.ClsGlobal.defaultNumber);
                        string tempstr2 = tempstr.Substring(tempstr.Length - DBAccess.BRATANIA.ClsGlobal.defaultNumber, DBAccess.BRATANIA.ClsGlobal.defaultNumber);
                        try
                        {
                          Aobj.nAmount=  short.Parse(tempstr2);
                          Aobj.cBarcode = tempstr1;
                        }
                        catch
                        {
                            Aobj.nAmount =1;
                        }
                    }
                    string step=Aobj.cRemark1;
                    Control.STK.ClsX7ScanDataControl.updateX7(Aobj);

                    if (Aobj.cBarcode != null)
                    {
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\0", "");
                    }
                    if (Aobj.cBatch != null)
                    {
                        Aobj.cBatch = Aobj.cBatch.Replace("\0", "");
                    }
                    if (Aobj.cSelfID != null)
                    {
                        Aobj.cSelfID = Aobj.cSelfID.Replace("\0", "");
                    }
                    if (Aobj.cProductDate != null)
                    {
                        Aobj.cProductDate = Aobj.cProductDate.Replace("\0", "");
                    }
                    if (Aobj.cExpireDate != null)
                    {
                        Aobj.cExpireDate = Aobj.cExpireDate.Replace("\0", "");
                    }
                    if (Aobj.cMachineNo != null)
                    {
                        Aobj.cMachineNo = Aobj.cMachineNo.Replace("\0", "");
                    }
                    if (Aobj.cBill != null)
                    {
                        Aobj.cBill = Aobj.cBill.Replace("\0", "");
                    }
                    if (Aobj.cMachineNo.Length > 0)
                    {
                        byte[] byteMachineNo = System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (byteMachineNo[0] >= 0x20 || byteMachineNo[0] <= 0x7f)
                        {
                            Aobj.cMachineNo = System.Text.Encoding.Default.GetString(byteMachineNo, 0, byteMachineNo.Length>40?40:byteMachineNo.Length);
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                    {
                        Control.STK.ClsDeliveryRealTimeControl.update(Aobj);
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABJJ))
                    {
                        Control.STK.ClsEVRARAScanDataControl.update(Aobj);
                    }
                    
                    string prompt = string.Empty;
                    bool dbSystemSave = false;
                    if (DBAccess.BRATANIA.ClsGlobal.isInsertDB)
                    {
                        int SAVEDBOK = -1;
                        SAVEDBOK = objControl.insertDB(Aobj);
                        switch (SAVEDBOK)
                        {
                            case 0:
                                prompt = prompt + BRATENO.Properties.CommResource.rsSaveDBSuccess;
                                dbSystemSave = true;
                                break;
                            case 2:
                                prompt = prompt + BRATENO.Properties.CommResource.rsSaveDBFail;
                                dbSystemSave = false;
                                break;
                            default:
                                break;
                        }
                    }
                    //采集数据写入
                    if (dbSystemSave)
                    {
                        Aobj.bUseFlag = "Y";
                    }
                    else
                    {
                        Aobj.bUseFlag = "N";
                        this.errorinsertcount = this.errorinsertcount + 1;
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.isLocalBackup)
                    {
                        int SAVELOCALOK = 0;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                        {
                            SAVELOCALOK = Control.STK.ClsDeliveryRealTimeControl.insertScanInfo(Aobj);
                        }
                        else
                        {
                            SAVELOCALOK = objControl.insertScanInfo(Aobj);
                        }
                        switch (SAVELOCALOK)
                        {
                            case 0:
                                prompt = prompt + BRATENO.Properties.Resources.rsSaveLocal;
                                dbSystemSave = true;
                                break;
                            case 1:
                                prompt = prompt + BRATENO.Properties.Resources.rsSaveRepeat;
                                dbSystemSave = false;
                                break;
                            case 2:
                                prompt = prompt + BRATENO.Properties.Resources.rsSaveLocalFail;
                                dbSystemSave = false;
                                break;
                            default:
                                break;
                        }
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.isOutputCursorKey)
                    {
                        string inputcursor = string.Empty;
                        int nCount = 1;
                        string topSeparatestr = string.Empty;
                        string btmSeparatestr = string.Empty;
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");
                        btmSeparatestr = string.Empty;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERRETURN))
                        {
                            btmSeparatestr = "\r";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            btmSeparatestr = ",";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            btmSeparatestr = ";";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERTAB))
                        {
                            btmSeparatestr = "\t";
                        }
                        topSeparatestr = string.Empty;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERRETURN))
                        {
                            topSeparatestr = "\r";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            topSeparatestr = ",";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            topSeparatestr = ";";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERTAB))
                        {
                            topSeparatestr = "\t";
                        }
                        if (DBAccess.BRATANIA.ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            inputcursor = Aobj.cBarcode;
                            Control.STK.clsKeyBoard.SetCharTokeyboard(inputcursor);
                            for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparateNum; i++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(btmSeparatestr);
                            }
                            Control.STK.clsKeyBoard.SetCharTokeyboard(Aobj.nAmount.ToString());
                            for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(topSeparatestr);
                            }
                        }
                        else
                        {
                            inputcursor = Aobj.cBarcode;
                            nCount = (int)Math.Ceiling(Aobj.nAmount);
                            for (int j = 0; j < nCount; j++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(inputcursor);
                                for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparateNum; i++)
                                {
                                    Control.STK.clsKeyBoard.SetCharTokeyboard(topSeparatestr);
                                }
                            }
                        }
                    }
                    if (prompt.Length == 0)
                    {
                        prompt = BRATENO.Properties.Resources.rsNoProcess;
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        prompt = prompt + step + "," + Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff");
                    }
                    else
                    {
                        prompt = prompt+Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff");
                    }
                    int nSeqno = listView2.Items.Count;
                    ListViewItem lviMessage = null;
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABJJ))
                    {
                        lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        Aobj.nType,
                        Aobj.cSelfID,
                        Aobj.cBarcode,
                        Aobj.cBatch,
                        Aobj.nAmount.ToString(),
                        Aobj.nPrice.ToString(),
                        Aobj.nChannel.ToString(),
                        prompt,
                        Aobj.cStock});
                    }
                    else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                    {
                        string cpackageName=Aobj.cOperator;
                        if (Aobj.nOrginType > 0)
                        {
                            cpackageName = Aobj.cComrade;
                        }
                        lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        Aobj.nType,
                        cpackageName,
                        Aobj.cStock,
                        Aobj.cBatch,
                        Aobj.nAmount.ToString(),
                        Aobj.nPrice.ToString(),
                        Aobj.nChannel.ToString(),
                        prompt,
                        Aobj.cBill});
                    }
                    else
                    {
                        lviMessage = new ListViewItem(new string[] {
                        nSeqno.ToString(), //序号
                        Aobj.nType,
                        Aobj.cSelfID,
                        Aobj.cBarcode,
                        Aobj.cBatch,
                        Aobj.nAmount.ToString(),
                        Aobj.nPrice.ToString(),
                        Aobj.nChannel.ToString(),
                        prompt,
                        Aobj.cBill});
                    }
                    this.listView2.Items.Add(lviMessage);
                    this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible();
                    this.listView2.Items[this.listView2.Items.Count - 1].Selected = true;
                }
            }
            catch (System.Exception ee)
            {
                 
                Boundary.EAI.ClsFormInfo.ShowSaveFail(this, ee);
                
                tsbtnClose_Click(null,null);
                return false;
            }
            return true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.toolStripStatusLabel1.Text = DateTime.Now.ToLocalTime().ToString();
        }

        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {
            bool IsResult = false;
            
            Frm433Setup objform = new Frm433Setup();
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABJJ))
            {
                Boundary.EAI.FrmParameterSample parameterform = new Boundary.EAI.FrmParameterSample();
                parameterform.set433SetupForm(objform);
                parameterform.ShowDialog();
                if (parameterform.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != parameterform.OldSkinName)
                    {
                        skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                    }
                }
            }
            else
            {
                if (pFrmParameter != null && !pFrmParameter.IsDisposed)
                {
                    pFrmParameter.Close();
                    pFrmParameter = null;
                }
                pFrmParameter = new Boundary.EAI.FrmParameter();
                pFrmParameter.set433SetupForm(objform);
                pFrmParameter.ShowDialog();
                if (pFrmParameter.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != pFrmParameter.OldSkinName)
                    {
                        skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                    }
                }
                IsResult = pFrmParameter.DialogResult == DialogResult.OK;
            }
            if (IsResult)
            {
                setShowMenu();
                try
                {
                    if (!System.IO.Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                        }
                        catch (System.Exception ee)
                        {
                            this.ShowInfo("创建目录失败");
                            Boundary.EAI.ClsFormInfo.LogError(ee);
                            Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                        }
                    }
                }
                catch (System.Exception ee)
                {
                    this.ShowInfo("判断目录失败");
                    this.ShowInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                    Boundary.EAI.ClsFormInfo.LogError(ee);
                    Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
            }
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
            {
                Boundary.EAI.frmDeliveryQuery objfrmEVRARAQuery = new Boundary.EAI.frmDeliveryQuery();
                objfrmEVRARAQuery.ShowDialog();
            }
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABJJ))
            {
                Boundary.EAI.frmEVRARAQuery objfrmEVRARAQuery = new Boundary.EAI.frmEVRARAQuery();
                objfrmEVRARAQuery.ShowDialog();
            }
            else
            {
                pfrmQuery = new Boundary.EAI.frmQuery();
                pfrmQuery.ShowDialog();
            }
        }
        private Boundary.EAI.frmQuery pfrmQuery;


        private void frm787Main_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized && DBAccess.BRATANIA.ClsGlobal.isAutoRunOnStart==true)
            {
                MinimizeForm();
            }
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.notifyIcon1.Visible = false;
        }

        private void frm787Main_Shown(object sender, EventArgs e)
        {
            if (DBAccess.BRATANIA.ClsGlobal.isAutoRunOnStart)
            {
                tsbtnOpen_Click(sender, e);
                MinimizeForm();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void tsBtnSetup_Click(object sender, EventArgs e)
        {
            if (DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware != "default")
            {
                openconnect();
                Form frmPa = DBAccess.BRATANIA.DataAccess.CreateParameterDB();
                frmPa.ShowDialog();
                if (frmPa.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            else
            {
                Form frmPa = DBAccess.BRATANIA.DataAccess.CreateParameterDB();
                frmPa.ShowDialog();
            }
        }
        private void frm787Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = Boundary.EAI.ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsCloseSystem);
            e.Cancel = !(result == DialogResult.OK);
            if (e.Cancel)
            {
                return;
            }
            if (tsbtnClose.Enabled)
            {
                tsbtnClose_Click(sender, e);
            }
        }

        /// <summary>
        /// 保存表记录
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            string strPathName = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir;

            if (strPathName.Trim().Length == 0)
            {
                strPathName = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath;
            }
            strPathName += "\\"+System.DateTime.Now.ToString("yyyyMMddHHmmss") + "listview.txt";
            System.IO.StreamWriter sw = new System.IO.StreamWriter(strPathName, false);
            // 写入
            try
            {
                string st; string row;

                // 写列标题
                row = "";
                foreach (ColumnHeader ch in listView2.Columns)
                {
                    st = ch.Text;
                    if (row.Length == 0)
                        row = st;
                    else
                        row = row + ";" + st;
                }
                sw.WriteLine(row);
                foreach (ListViewItem lvi in listView2.Items)
                {
                    row = string.Empty;
                    foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                    {
                        st = lvsi.Text;
                        if (row.Length == 0)
                            row = st;
                        else
                            row = row + ";" + st;
                    }
                    sw.WriteLine(row);
                }
            }
            catch (System.Exception ee)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail, ee);
            }
            finally
            {
                // 关闭流
                sw.Flush();
                sw.Close();
            }
        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }



        bool hasConnected = false;
        private bool AttemptConnection()
        {
            if (hasConnected == false)
            {
                if (Control.STK.clsDownLoadIntf.AttemptConnection() != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBFail);
                    return false;
                }
                ShowInfo(BRATENO.Properties.Resources.rsOpenUSBSuccess);
            }
            return true;
        }

        void downloadfile(string filename)
        {
            int rs = Control.STK.clsDownLoadIntf.Transferfile(filename);
            if (rs == 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadSuccess);
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadFail);
            }
        }


        /// <summary>
        /// 检查机器码
        /// </summary>
        /// <returns></returns>
        bool CheckMachineCode()
        {
            bool rs = false;
            byte cmd = 0x14;
            int msgType = 0;
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(10);
            int Length = 0;
            byte[] readBuffer = new byte[512];
            DateTime dtFreshTime = System.DateTime.Now;
            Control.STK.clsDownLoadIntf.DownloadDATA(-1, cmd);
            System.Threading.Thread.Sleep(20);
            string respondstr = string.Empty;
            string respondcode = string.Empty;
            while (true)
            {
                if (msgType > 100)
                {
                    msgType = 0;
                    System.Windows.Forms.Application.DoEvents();
                }
                DateTime dtLaterTime = System.DateTime.Now;
                if (dtLaterTime.AddSeconds(-3).CompareTo(dtFreshTime) > 0)
                {
                    //是否超时
                    break;
                }
                try
                {
                    Length = Control.STK.clsDownLoadIntf.ListenerUSBCMD(readBuffer);
                }
                catch (System.Exception e)
                {
                    this.toolStripStatusLabel3.Text = e.Message;
                    break;
                }
                if (Length > 4)
                {
                    dtFreshTime = System.DateTime.Now;
                    if (readBuffer[2] != cmd)
                    {
                        //命令不对
                        break;
                    }
                    int machinecodeLen = readBuffer[3];
                    int machinecodeToLen = readBuffer[4];
                    if (machinecodeLen + 5 > Length)
                    {//长度不对
                        break;
                    }
                    respondstr = System.Text.Encoding.UTF8.GetString(readBuffer, 5, machinecodeLen);
                    respondstr = respondstr.Replace("\0", "").Trim();
                    respondcode = System.Text.Encoding.UTF8.GetString(readBuffer, 5 + machinecodeLen, machinecodeToLen);
                    respondcode = respondcode.Replace("\0", "").Trim();
                    rs = true;
                    break;
                }
                msgType++;
                System.Threading.Thread.Sleep(20);
            }//while true
            if (rs)
            {
                string loginpwd = DBAccess.BRATANIA.ClsEncryption.StringToMD5Hash(respondstr);
                if (!respondcode.Equals(loginpwd))
                {
                    rs = false;
                }
            }
            if (!rs)
            {
                ShowInfo("加密串不对");
            }
            return rs;
        }

        //下载货品
        void DownloadGoods(bool isLocal, bool isIndex)
        {
            string filename = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string Indexfilename = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            if (!System.IO.Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
                catch (System.Exception ee)
                {
                    this.ShowInfo("创建目录失败");
                    Boundary.EAI.ClsFormInfo.LogError(ee);
                    Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                    return;
                }
            }
            int isok = 0;
            
            if (DBAccess.BRATANIA.ClsGlobal.defaultSelectDataSetting)
            {
                Boundary.EAI.FrmConSelect objConSelect = new Boundary.EAI.FrmConSelect();
                objConSelect.ShowDialog();
            }
            isok = objDataQueryControl.getGoodsFileIndex4(isLocal, filename, Indexfilename);
            if (isok > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (isok == 0)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                return;
            }
            System.Threading.Thread.Sleep(1000);
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            System.IO.FileInfo fileinfo = new System.IO.FileInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            System.IO.FileInfo indexfileinfo = new System.IO.FileInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            long filelen = fileinfo.Length;
            long indexfilelen = indexfileinfo.Length;
            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStartItem);
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            this.Cursor = Cursors.WaitCursor;
            int nTime;
            int isStart = Control.STK.clsDownLoadIntf.ItemDownloadCMD(filename);
            switch (isStart)
            {
                case 0:
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(filename);
                    break;
                case -2:
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                    break;
                case -1:
                default:
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
            }
            if (isIndex && DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerMIRAVIO))
            {
                System.Threading.Thread.Sleep(2000);
            }
            if (isIndex)
            {
               

                nTime = 5;
                //先判断文件大小
                int isqv = 0;
                if (indexfilelen > 1024 * 1024 * 3)
                {
                    isqv = 1;//60秒
                }
                else if (indexfilelen > 1024 * 1024 * 2 && indexfilelen < 1024 * 1024 * 3)
                {
                    isqv = 2;//40秒
                }
                else if (indexfilelen > 1024 * 1024 * 1 && indexfilelen < 1024 * 1024 * 2)
                {
                    isqv = 3;//30
                }
                else if (indexfilelen > 1024 * 512 && indexfilelen < 1024 * 1024 * 1)
                {
                    isqv = 4;//20
                }
                else if (indexfilelen > 0)
                {
                    isqv = 5;//5
                }
                else
                    isqv = 6;//2
                switch (isqv)
                {
                    case 1:
                        nTime = 60000;
                        break;
                    case 2:
                        nTime = 40000;
                        break;
                    case 3:
                        nTime = 30000;
                        break;
                    case 4:
                        nTime = 20000;
                        break;
                    case 5:
                        nTime = 5000;
                        break;
                    case 6:
                        nTime = 2000;
                        break;
                }
                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartIndex);
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(nTime);

                switch (Control.STK.clsDownLoadIntf.IndexDownloadCMD(Indexfilename))
                {
                    case 0:
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(500);
                        downloadfile(Indexfilename);
                        break;
                    case -2:
                        ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                        break;
                    case -1:
                    default:
                        ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                }
            }
            ShowInfo(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 下载货品
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DownloadGoods(true, true);
        }
        //下载程序或者固件
        void downloadprogramandlib(int type)
        {
            string filename = string.Empty;
            if (System.Windows.Forms.DialogResult.OK != ofdProgram.ShowDialog())
            {
                return;
            }
            filename = ofdProgram.FileName;
             if (!AttemptConnection())
            {
                return;
            }
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(3000);
             int isok = -1;
            if (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9800))
            {
                if (type != 0)
                {
                    isok = Control.STK.clsDownLoadIntf.DownloadCMD(filename, (byte)146);
                }
                
            }
            else
            {
                 isok = Control.STK.clsDownLoadIntf.FIREDownloadCMD(filename);
            }
            if (isok != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(3000); 
            downloadfile(filename);
        }

        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            string filename = string.Empty;
            if (System.Windows.Forms.DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            filename = ofdCommodity.FileName;
            this.Cursor = Cursors.WaitCursor;
            Control.STK.ClsDataControl objCommodityControl = new Control.STK.ClsDataControl();
            objCommodityControl.DeleteData(Control.STK.ClsFileFormatControl.FILEGOODS);
            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string str = objCommodityControl.importdata(Control.STK.ClsFileFormatControl.FILEGOODS, filename);
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerVALRANIA))
            {
                Control.STK.ClsCYTATROScanDataControl.updategoodsID();
            }
            ShowInfo(str);
            this.Cursor = Cursors.Default;
        }

        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            Boundary.EAI.FrmParameterFile2 objForm = new Boundary.EAI.FrmParameterFile2();
            objForm.setType(0);
            objForm.ShowDialog();
        }

        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            openconnect();
            DownloadGoods(false,true);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        void ApplyResource()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm787Main));
            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                resources.ApplyResources(c, c.Name);
            }
            resources.ApplyResources(ckbIsNotQuery, ckbIsNotQuery.Name);

            for (int i = 0, l = menuStrip1.Items.Count; i < l; i++)
            {
                object t = menuStrip1.Items[i];
                if (t.GetType() == typeof(ToolStripMenuItem))
                {
                    resources.ApplyResources(t, ((ToolStripMenuItem)t).Name);
                    for (int j = 0, k = ((ToolStripMenuItem)t).DropDownItems.Count; j < k; j++)
                    {
                        object s = ((ToolStripMenuItem)t).DropDownItems[j];
                        if (s.GetType() == typeof(ToolStripMenuItem))
                            resources.ApplyResources(s, ((ToolStripMenuItem)s).Name);
                    }
                }
            }

            for (int i = 0, l = tsDownload.Items.Count; i < l; i++)
            {
                object t = tsDownload.Items[i];
                if (t.GetType() == typeof(ToolStripButton))
                    resources.ApplyResources(t, ((ToolStripButton)t).Name);
                if (t.GetType() == typeof(ToolStripSplitButton))
                {
                    resources.ApplyResources(t, ((ToolStripSplitButton)t).Name);
                    for (int j = 0; j < ((ToolStripSplitButton)t).DropDownItems.Count; j++)
                    {
                        ToolStripItem s = ((ToolStripSplitButton)t).DropDownItems[j];
                        resources.ApplyResources(s, s.Name);
                    }
                }
            }

            for (int i = 0; i < listView2.Columns.Count; i++)
            {
                ColumnHeader ch = listView2.Columns[i];
                resources.ApplyResources(ch, ch.Tag.ToString());
            }
            if (languagetype == 0)
            {
                this.Text = AssemblyTitle;
            }
            
            else
            {
                this.Text = AssemblyTrademark;
            }

        }

        private void tsmiZHS_Click(object sender, EventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("");
            helpToolStripMenuItem.Visible = true;
            languagetype = 0;
            ApplyResource();
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
        }

        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");//zh-cn,en
            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
            helpToolStripMenuItem.Visible = false;
            languagetype = 1;
            ApplyResource();
            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
        }

        private void tsmiGoodsQuery_Click(object sender, EventArgs e)
        {
            if (DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB == true&& DBAccess.BRATANIA.ClsGlobal.isLocalQuery==false)
            {
                openconnect();
            }
            if (pfrmGoodsQuery2 != null && !pfrmGoodsQuery2.IsDisposed)
            {
                pfrmGoodsQuery2.Close();
                pfrmGoodsQuery2 = null;
            }
            pfrmGoodsQuery2 = new Boundary.EAI.frmGoodsQuery2();
            pfrmGoodsQuery2.ShowDialog();
        }

        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            openconnect();
            //usb接受
            this.errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
            receivetype = 2;
            if (!AttemptConnection())
            {
                return;
            }
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            int isStart = -1;
            isStart = Control.STK.clsDownLoadIntf.ItemUploadCMD();
            if (isStart != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }
            threadrunflag = true;
            setStateMode(true);
            int msgtype = 0;
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(10);
            int Length = 0;            
            byte[] readBuffer = new byte[ReadLength];
            DateTime dtFreshTime = System.DateTime.Now;
            while (true)
            {
                if (msgtype > 200)
                {
                    msgtype = 0;//打开消息循环 
                    System.Windows.Forms.Application.DoEvents();
                }
                if(!threadrunflag)
                {
                    break;
                }
                DateTime dtLaterTime = System.DateTime.Now;
                if (dtLaterTime.AddSeconds(-5).CompareTo(dtFreshTime) > 0)
                {
                    //是否超时
                    break;
                }
                try
                {
                    Length = Control.STK.clsDownLoadIntf.ListenerPOS(readBuffer, 14);
                }
                catch (System.Exception ee)
                {
                    Boundary.EAI.ClsFormInfo.LogError(ee);
                    break;
                }
                if (Length > 0)
                {
                    dtFreshTime = System.DateTime.Now;
                    receivedata(readBuffer, Length);
                }
                msgtype = msgtype + 1;
            }//while true
            setStateMode(false);
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
        }

        private void tsbtnDownload_ButtonClick(object sender, EventArgs e)
        {
            tsbtnDownload.ShowDropDown();
        }

        private void tsmiImportFileBills_Click(object sender, EventArgs e)
        {
            importFile(Control.STK.ClsFileFormatControl.FILEBILLS);
        }

        void DownloadBillData(string filename,string info,int type, Control.STK.ClsHXDataControl datacontrol)
        {
            if (!System.IO.Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
                catch (System.Exception ee)
                {
                    this.ShowInfo("创建目录失败");
                    Boundary.EAI.ClsFormInfo.LogError(ee);
                    Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
            }
            int isok = 0;
            isok = datacontrol.getBillDataFile(true, type, filename);
            if (isok > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (isok == 0)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                return;
            }
            System.Threading.Thread.Sleep(1000);
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo(info);
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(2000);

            switch (Control.STK.clsDownLoadIntf.BillDataDownloadCMD(filename))
            {
                case 0:
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(filename);
                    break;
                case -2:
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                    break;
                case -1:
                default:
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    break;
            }
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
        }

        private void tsmiDiffQuery_Click(object sender, EventArgs e)
        {
            if (pfrmDiffQuery != null && !pfrmDiffQuery.IsDisposed)
            {
                pfrmDiffQuery.Close();
                pfrmDiffQuery = null;
            }
            pfrmDiffQuery = new Boundary.EAI.frmDiffQuery();
            pfrmDiffQuery.ShowDialog();
        }

        private void timerReset_Tick(object sender, EventArgs e)
        {
            if (tsbtnClose.Enabled)
            {
                byte[] startdata = new byte[5];

                Control.STK.Cls787RealTimeControl.GetOpenCode(startdata);
                for (int i = 0; i < 3; i++)
                {
                    serialPort1.Write(startdata, 0, 3);
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + Control.STK.ClsBitDataControl.GetAsciiString(startdata, 3));
                    }
                    System.Threading.Thread.Sleep(300);

                    Application.DoEvents();
                }
                ShowTestInfo("重发命令");
            }
        }

        //更新算法库
        private void tsmiUpdateLIB_Click(object sender, EventArgs e)
        {
            this.downloadprogramandlib(1);
        }
        //更新程序
        private void tsmiDownloadProgram_Click(object sender, EventArgs e)
        {
            this.downloadprogramandlib(0);
        }

        private void tsmiImportFileUsers_Click(object sender, EventArgs e)
        {
            importFile(Control.STK.ClsFileFormatControl.FILEUSERS);
        }

        private void tsmiImportFileVendor_Click(object sender, EventArgs e)
        {
            importFile(Control.STK.ClsFileFormatControl.FILEVENDOR);
        }


        private void tsmiDownloadLocalVendor_Click(object sender, EventArgs e)
        {
            DownloadBaseData(157, Control.STK.ClsFileFormatControl.FILEVENDOR, true,
                157, Control.STK.ClsFileFormatControl.FILEVENDOR + ".DLF");
        }

        private void tsmiDownloadLocalUsers_Click(object sender, EventArgs e)
        {
            DownloadBaseData(154, Control.STK.ClsFileFormatControl.FILEUSERS, true,
                154, Control.STK.ClsFileFormatControl.FILEUSERS + ".DLF");
        }

        private void tsmiDownloadDBVendor_Click(object sender, EventArgs e)
        {
            DownloadBaseData(157, Control.STK.ClsFileFormatControl.FILEVENDOR, false
                , 157, Control.STK.ClsFileFormatControl.FILEVENDOR + ".DLF");
        }

        private void tsmiDownloadDBUsers_Click(object sender, EventArgs e)
        {
            DownloadBaseData(154, Control.STK.ClsFileFormatControl.FILEUSERS, false, 
                154, Control.STK.ClsFileFormatControl.FILEUSERS + ".DLF");
        }

        void DownloadBaseData(byte CMD_TYPE,  string filetype,bool isLocal, byte DATA_TYPE, string sfilename)
        {
            if (!isLocal)
            {
                openconnect();
            }
            string filepath = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir;
            string filename =filepath+"\\"+ sfilename;
            int isok = -1;
            if (DATA_TYPE == 158)
            {
                isok = objDataQueryControl.get_BillFile(DATA_TYPE, filetype, isLocal, filepath, filename);
            }
            else
            {
                isok = objDataQueryControl.get_BaseFile(DATA_TYPE, filetype,isLocal, filepath, filename);
            }
            if (isok > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (isok == 0)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileError);
                return;
            }
            System.Threading.Thread.Sleep(1000);
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);
            if (!AttemptConnection())
            {
                return;
            }
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(2000);

            switch (Control.STK.clsDownLoadIntf.DownloadCMD(filename, CMD_TYPE))
            {
                case 0:
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(filename);
                    break;
                case -2:
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                    break;
                case -1:
                default:
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    break;
            }
        }


        private void tsmiDownloadLocalStorage_Click(object sender, EventArgs e)
        {
            DownloadBaseData(155, Control.STK.ClsFileFormatControl.FILESTOCK, true,
                155, Control.STK.ClsFileFormatControl.FILESTOCK + ".DLF");
        }

        private void tsmiDownloadDBStorage_Click(object sender, EventArgs e)
        {
            DownloadBaseData(155, Control.STK.ClsFileFormatControl.FILESTOCK, false,
                155, Control.STK.ClsFileFormatControl.FILESTOCK + ".DLF");
        }

        private void tsmiImportFileStorage_Click(object sender, EventArgs e)
        {
            importFile(Control.STK.ClsFileFormatControl.FILESTOCK);
        }

        private void tsmiImportFileCustomer_Click(object sender, EventArgs e)
        {
            importFile(Control.STK.ClsFileFormatControl.FILECUSTOMER);
        }

        void importFile(string filetype)
        {
            string filename = string.Empty;
            if (System.Windows.Forms.DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            filename = ofdCommodity.FileName;
            Control.STK.ClsDataControl objCommodityControl = new Control.STK.ClsDataControl();
            objCommodityControl.DeleteData(filetype);
            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string str = objCommodityControl.importdata(filetype, filename);
            ShowInfo(str);
        }

        private void tsmiDownloadLocalCustomer_Click(object sender, EventArgs e)
        {
            DownloadBaseData(156, Control.STK.ClsFileFormatControl.FILECUSTOMER, true,
                156, Control.STK.ClsFileFormatControl.FILECUSTOMER + ".DLF");
        }

        private void tsmiDownloadDBCustomer_Click(object sender, EventArgs e)
        {
            DownloadBaseData(156, Control.STK.ClsFileFormatControl.FILECUSTOMER, false,
                156, Control.STK.ClsFileFormatControl.FILECUSTOMER + ".DLF");
        }

        private void tsmiDownloadLocalBill_Click(object sender, EventArgs e)
        {
            DownloadBaseData(158, Control.STK.ClsFileFormatControl.FILEBILLS, true,
                158, Control.STK.ClsFileFormatControl.FILEBILLS + ".DLF");
        }

        private void tsmiDownloadDBBill_Click(object sender, EventArgs e)
        {
            DownloadBaseData(158, Control.STK.ClsFileFormatControl.FILEBILLS, false,
                158, Control.STK.ClsFileFormatControl.FILEBILLS + ".DLF");
        }
    }
}
