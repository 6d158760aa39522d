/*
 * Declares the fields of the main window class: constants for receive buffer and USB data lengths,
 * the menu, toolbar, status bar, list view, dialog and timer controls, a serial port and an OLE DB
 * connection, references to secondary forms, a database save interface, and flags for thread,
 * language, receive mode, connection and error count. Dispose releases the component container
 * holding the designer-created components and then runs the base form's cleanup.
 */
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Boundary.EAI;
using Boundary;
using DBAccess.BRATANIA;

namespace Boundary.STK
{
    public partial class frmMain : Form
    {
        
        private const int ReadLength = 1024;                //接收数据缓冲区大小

        private const int USBDATALength = 52;            //插入USB时数据长度

        /// <summary>
        /// Container for designer-created components; Dispose disposes it together with the form,
        /// so components added to it need no separate cleanup.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        /// <summary>
        /// Serial port component kept as a field so any method of the partial class can open, read
        /// from or close the same port.
        /// </summary>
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
        /// <summary>
        /// Skin engine component that applies a visual theme to the form's controls.
        /// </summary>
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripButton tsBtnSetup;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocal;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadProgram;
        /// <summary>
        /// Public, unlike every other control field here, so code outside frmMain can reach the
        /// download split button directly.
        /// </summary>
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
        private System.Windows.Forms.ToolStripMenuItem tsmiUpUSBData;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadDB;
        private System.Windows.Forms.ToolStripMenuItem tsmiGoodsQuery;
        private System.Windows.Forms.ColumnHeader cBill;
        private System.Windows.Forms.ToolStripButton tsbtnReceiveUSB;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadBill;
        private System.Windows.Forms.ColumnHeader chbm;
        private System.Windows.Forms.ToolStripMenuItem tsmitestDownload;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileBills;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadGoods;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadCollaborator;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadPDS;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadOrders;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadPrices;
        /// <summary>
        /// OLE DB connection component shared across the partial class; opening and closing it is
        /// left to the methods that use it.
        /// </summary>
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadOrg;
        private System.Windows.Forms.ToolStripMenuItem tsmiAccept;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileSize;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportFileColor;
        private System.Windows.Forms.ToolStripMenuItem tsmichooseview;
        private System.Windows.Forms.ToolStripMenuItem tsmigoods;
        private System.Windows.Forms.ToolStripMenuItem tsmicheck;
        private System.Windows.Forms.ToolStripMenuItem tsmiUpdateLIB;
        private System.Windows.Forms.ToolStripMenuItem tsmiDiffQuery;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalUsers;
        private System.Windows.Forms.ToolStripMenuItem tsmiSToolDiffQuery;
        /// <summary>
        /// Second timer, separate from timer1, so the two can run on different intervals and be
        /// started or stopped independently.
        /// </summary>
        private System.Windows.Forms.Timer timerReset;
        private System.Windows.Forms.ToolStripMenuItem tsmiDownloadLocalBill;

        /// <summary>
        /// Secondary form references; apart from pfrmQuery, they stay null until code elsewhere
        /// assigns them.
        /// </summary>
        AboutUS pAboutWMS;
        FrmParameter pFrmParameter;

        FrmParameterSample pFrmParameterS;

        /// <summary>
        /// Built when frmMain is constructed, so this query form exists before any handler runs,
        /// unlike the other form fields, which start null.
        /// </summary>
        frmQuery pfrmQuery = new frmQuery();
        frmGoodsQuery2 pfrmGoodsQuery2;
        frmDiffQuery pfrmDiffQuery;

        /// <summary>
        /// Typed as an interface, so the class can be given any implementation of
        /// ISTKSaveDBInterface without changing the calling code.
        /// </summary>
        DBAccess.BRATANIA.ISTKSaveDBInterface iSaveDB;//oracle数据库类型

        /// <summary>
        /// Both start at zero when the form is constructed.
        /// </summary>
        int m_nStartFlag=0;
        int m_nEndFlag=0;

        /// <summary>
        /// 是否开始线程
        /// </summary>
        bool threadrunflag = false;

        /// <summary>
        /// Starts null; methods using it must run after it has been assigned.
        /// </summary>
        private Boundary.EAI.ClsFormProcess2 pClsFormProcess ;

        /// <summary>
        /// 语言类型 0：中文 1：英文
        /// </summary>
        int languagetype = 0;

        private int receivetype = 127;      //是否接受USB数据：0：接收手持机数据：1：接收USB数据。

        /// <summary>
        /// Starts false when the form is created, so code reading it sees no connection until
        /// another method sets it.
        /// </summary>
        private bool hasConnected = false;

        /// <summary>
        /// Starts at zero when the form is created and keeps its value for the life of the form
        /// unless other code resets it.
        /// </summary>
        private int errorinsertcount = 0;

        /// <summary>
        /// Follows the standard Dispose(bool) pattern: disposing is true when called through
        /// Dispose() and false when called from a finalizer, where managed objects may already be
        /// finalized and must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form whose component container was never created, so Dispose
            // cannot throw a NullReferenceException in that case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Called last and in both cases, so the base Form always releases its own window and
            // control resources after this class's components are gone.
            base.Dispose(disposing);
        }

    }
}
