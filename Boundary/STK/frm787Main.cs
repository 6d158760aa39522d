/*
 * Runs a main window that talks to handheld terminals over a serial port or over a USB download
 * interface. It opens and closes a real-time link, decodes each incoming frame, answers queries
 * with paged replies, and saves and lists scanned records. Serial bytes arrive on the port's event
 * thread and USB bytes arrive in a polling loop on the UI thread; both go to receivedata, which
 * dispatches on the code returned by Cls787RealTimeControl.CheckData. Scan frames go through
 * insertdata, which cleans the fields, saves to the database and the local backup, can type the
 * barcode as keystrokes, and adds a list row. Per-channel state in psLastSerial drops repeated
 * scans and replays or pages query replies, and the counters m_nStartFlag and m_nEndFlag let the
 * open and close buttons see the terminal's handshake answers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Boundary;
using Boundary.EAI;
using Control.STK;
using Control.DORREVIK;

namespace Boundary.STK
{
    public partial class frm787Main : Form
    {
        // 缓冲区大小
        private const int ReadLength = 1024;
        /// <summary>
        /// Bytes of query result carried by one reply package when receivedata pages a query. A
        /// 120-byte result becomes 3 packages of 52, 52 and 16 bytes.
        /// </summary>
        private const int USBDATALength = 52;
        /// <summary>
        /// This holds per-channel state, one entry for each terminal channel 0 to 99. It is used to
        /// spot repeated frames and to page query results. nLastSerial and sOPTime belong to scans;
        /// nLastQuerySerial, SendData, returnlen, QueryDatas, querylen and packageType belong to
        /// queries.
        /// </summary>
        private struct sLastSerial
        {
            public byte cPosID;
            public int nLastSerial;
            public string sOPTime;
            public int nLastQuerySerial;
            /// <summary>
            /// Allocated at 128 bytes on the channel's first query. It holds the last reply, so a
            /// repeated serial can be answered by writing it again without a new lookup.
            /// </summary>
            public byte[] SendData;
            /// <summary>
            /// Allocated at ReadLength bytes on the first paged query. This is the result being
            /// paged, and querylen says how many of its bytes are valid.
            /// </summary>
            public byte[] QueryDatas;
            /// <summary>
            /// High nibble is the package count and low nibble is the current package number, as
            /// built in receivedata. It is 0xff on load.
            /// </summary>
            public byte packageType;
            /// <summary>
            /// Number of valid bytes at the start of SendData; it is exactly what gets written to
            /// the port.
            /// </summary>
            public int returnlen;
            public int querylen;
            public System.Data.DataTable dtData;
            public int recordcount;
            public int recordno;
        }

        /// <summary>
        /// Scan-data controller. insertdata uses it to adjust, save and back up each record, and
        /// tsbtnClose_Click calls its DeleteFlaseData after every stop.
        /// </summary>
        ClsScanDataControl objControl = new ClsScanDataControl();
        /// <summary>
        /// This is an array of structs, so every update indexes psLastSerial[n] directly. Copying
        /// an element into a local and changing that copy would leave the array unchanged. Channels
        /// above 99 are folded to 1 before any index is used.
        /// </summary>
        sLastSerial[] psLastSerial = new sLastSerial[100];

        /// <summary>
        /// Looks up goods for query frames and builds the goods and base-data files that are sent
        /// to the terminal.
        /// </summary>
        Cls787DataQueryControl objDataQueryControl = new Cls787DataQueryControl();

        /// <summary>
        /// These dialog forms are kept in fields so that an instance still open can be closed
        /// before a new one is shown.
        /// </summary>
        AboutUS pAboutWMS;

        FrmParameter pFrmParameter;
        FrmParameterSample pFrmParameterS;

        Boundary.EAI.frmQuery pfrmQuery;
        Boundary.EAI.frmGoodsQuery2 pfrmGoodsQuery2;
        Boundary.EAI.frmDiffQuery pfrmDiffQuery;

        /// <summary>
        /// Created again by openconnect on each call while the software database is in use.
        /// </summary>
        private DBAccess.BRATANIA.ISTKSaveDBInterface iSaveDB;

        /// <summary>
        /// Counts open answers (code 0xff) counted by receivedata. tsbtnOpen_Click zeroes it, sends
        /// the open code, and treats 0 afterwards as no response. It is written on the serial event
        /// thread and read on the UI thread.
        /// </summary>
        int m_nStartFlag = 0;
        /// <summary>
        /// Counts close answers (code 0x00). tsbtnClose_Click stops resending the close code once
        /// this is above 0, and CloseonError sets it to 1.
        /// </summary>
        int m_nEndFlag = 0;

        /// <summary>
        /// True while the USB upload loop in tsbtnReceiveUSB_Click is running; tsbtnClose_Click
        /// clears it to end that loop.
        /// </summary>
        bool threadrunflag = false;

        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// 0 for Chinese (neutral resources) and 1 for English. ApplyResource uses it to choose the
        /// window title.
        /// </summary>
        int languagetype;
        /// <summary>
        /// Set to 1 when the serial link opens, 2 when a USB upload starts, and 0 on close.
        /// </summary>
        int receivetype;
        /// <summary>
        /// Counts records that insertdata did not save to the database. It is shown in
        /// toolStripStatusLabel1 and reset when a serial link opens or a USB upload starts.
        /// </summary>
        int errorinsertcount;
        /// <summary>
        /// When true, AttemptConnection skips opening the USB download interface.
        /// </summary>
        bool hasConnected;

        /// <summary>
        /// Only builds the controls; per-channel state, language and menus are set up in
        /// frm787Main_Load.
        /// </summary>
        public frm787Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trademark of the running assembly, or an empty string when none is set. ApplyResource
        /// uses it as the English window title.
        /// </summary>
        public string AssemblyTrademark
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(
                   typeof(AssemblyTrademarkAttribute), false);
                if (attributes.Length == 0) return "";
                return ((AssemblyTrademarkAttribute)attributes[0]).Trademark;
            }
        }


        /// <summary>
        /// Used as the Chinese window title on load and by ApplyResource.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(
                   typeof(AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension
                   (Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        /// <summary>
        /// Shows, enables and relabels the menus for the current settings. It reloads the
        /// parameters first. isInsertSoftwareDB then picks one of two sets of download items: the
        /// file-import and local-download items when it is false, the database-download items when
        /// it is true. Called on load and after the parameters dialog returns OK.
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

            // Parameters are reloaded before any global flag below is read, so a change saved in
            // the parameters dialog takes effect here.
            ClsParameterControl.Freshvalues();
            ClsParameterControl.FreshGlobalValues();

            // File imports are enabled only when the software database is not used, and each
            // sub-item copies the parent's state.
            tsmiImportFile.Enabled = !DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB;
            tsmiImportFileBills.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileVendor.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileCustomer.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileStorage.Enabled = tsmiImportFile.Enabled;
            tsmiImportFileUsers.Enabled = tsmiImportFile.Enabled;



            // Local downloads follow the same rule as file imports.
            tsmiDownloadLocal.Enabled = !DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadLocalBill.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalVendor.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalCustomer.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalStorage.Enabled = tsmiDownloadLocal.Enabled;
            tsmiDownloadLocalUsers.Enabled = tsmiDownloadLocal.Enabled;


            // The database-download items take the opposite state, so exactly one of the two sets
            // is enabled.
            tsmiDownloadDB.Enabled = DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadDBBill.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBCustomer.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBVendor.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBStorage.Enabled = tsmiDownloadDB.Enabled;
            tsmiDownloadDBUsers.Enabled = tsmiDownloadDB.Enabled;
            // Disabled items are hidden rather than greyed, so the drop-down shows only one set.
            // For example, with isInsertSoftwareDB true every import and local-download item is
            // hidden and the database items show. Program download, file format, goods query and
            // diff query keep their default enabled state and stay visible until some are hidden
            // below.
            foreach (ToolStripItem item in tsbtnDownload.DropDownItems)
            {
                item.Visible = item.Enabled;
            }

            // Hidden after the loop, so it stays hidden whatever its Enabled state is.
            tsmiUpdateLIB.Visible = false;


            // The delivery customer hides the bill, vendor and customer items, the language menu
            // and the setup button, and relabels the storage items and list columns. The storage
            // and user items keep the state set above.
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

                // With the language menu hidden, ApplyResource, which would restore the resource
                // texts, cannot be run later to undo the relabelling below.
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;

                // Replaces the word for warehouse with the word for courier company in the texts
                // of the three storage items.
                this.tsmiImportFileStorage.Text = this.tsmiImportFileStorage.Text.Replace("仓库", "快递公司");
                this.tsmiDownloadLocalStorage.Text = this.tsmiDownloadLocalStorage.Text.Replace("仓库", "快递公司");
                this.tsmiDownloadDBStorage.Text = this.tsmiDownloadDBStorage.Text.Replace("仓库", "快递公司");

                // Columns 2, 3 and 4 become operator, courier company and courier bill number.
                // Column 6 (price) is collapsed to width 0 and column 9 (bill) is widened to 90.
                // The indexes follow the column order set in InitializeComponent, so reordering
                // the columns there moves these changes to other columns.
                this.listView2.Columns[2].Text = "操作员";
                this.listView2.Columns[3].Text = "快递公司";
                this.listView2.Columns[4].Text = "快递单号";
                this.listView2.Columns[6].Width = 0;
                this.listView2.Columns[9].Width = 90;
            }

            this.tsmiDiffQuery.Visible = false;
        }

        /// <summary>
        /// Sets up globals, skin, per-channel state and language, then the menus and the stopped
        /// state, and finally adjusts the export file formats for the delivery and default
        /// customers. setShowMenu runs after the language is applied, so its relabelling is not
        /// overwritten by ApplyResource.
        /// </summary>
        private void frm787Main_Load(object sender, EventArgs e)
        {

            // System number and customer come from embedded resources. Many branches here and in
            // receivedata and insertdata compare defaultCustomer against the customer constants.
            DBAccess.BRATANIA.ClsGlobal.defaultSystemNo = BRATENO.Properties.ImgResources.rsSystemNo;
            DBAccess.BRATANIA.ClsGlobal.defaultCustomer = BRATENO.Properties.ImgResources.rsSystemCustomer;

            DBAccess.BRATANIA.ClsGlobal.appicon = BRATENO.Properties.ImgResources.form_Icon;
            this.notifyIcon1.Icon = DBAccess.BRATANIA.ClsGlobal.appicon;

            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            // Skin file name comes from the global settings; tsbtnSystemSetup_Click reloads it
            // when the parameters change it.
            this.skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;

            // Every channel 0 to 99 starts with no scan or query seen (both serials -1), no reply
            // or result length, package type 0xff and record number -1.
            for (int nI = 0; nI < 100; nI++)
            {
                psLastSerial[nI].cPosID = (byte)nI;
                psLastSerial[nI].nLastSerial = -1;
                psLastSerial[nI].nLastQuerySerial = -1;
                psLastSerial[nI].returnlen = 0;
                psLastSerial[nI].querylen = 0;
                psLastSerial[nI].packageType = 0xff;
                psLastSerial[nI].recordcount = 0;
                psLastSerial[nI].recordno = -1;
            }
            this.listView2.Items.Clear();

            // A current culture whose name contains zh-cn selects Chinese, and the invariant
            // culture makes resource lookups use the neutral resources. Any other culture selects
            // English and hides the help menu.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("zh-cn") >= 0)
            {
                this.languagetype = 0;
                this.helpToolStripMenuItem.Visible = true;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("");
                DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new CultureInfo("");
            }
            else
            {
                this.languagetype = 1;
                this.helpToolStripMenuItem.Visible = false;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new CultureInfo("en");
            }

            // Resources.Culture takes the same CultureInfo, so strings read in code follow the
            // form's language.
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;

            if (this.languagetype == 0)
            {
                this.Text = this.AssemblyTitle;
            }
            else
            {
                // English goes through tsmiEnglish_Click, which reapplies every control's
                // resources and sets the trademark as title; Chinese only sets the title.
                this.tsmiEnglish_Click(null, null);
            }

            // The hourly resend timer stays off until a serial link opens.
            this.timerReset.Enabled = false;
            setShowMenu();
            setStateMode(false);

            DBAccess.BRATANIA.ClsGlobal.objTempDataConnect = new DBAccess.BRATANIA.ClsOleDataHepler();

 


            // For the delivery customer, both export formats get courier-related titles: Batch
            // becomes courier bill number, Stock courier company, Operator packer, Optime packing
            // time, Comrade shipper, ProductDate shipping time and Amount weight. Barcode and the
            // other goods fields get display flag N.
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
            {

                ClsFileFormatControl pfileformate = new ClsFileFormatControl();
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT,"Batch", "快递单号");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "Stock", "快递公司");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "Operator", "打包员");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "Optime", "打包时间");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "Comrade", "发货员");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "ProductDate", "发货时间");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "Amount", "重量");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "Barcode", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "SelfID", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "Qbarcode", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "goodsname", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "spec", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "units", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "Price", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT, "ExpireDate", "N");


                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Batch", "快递单号");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Stock", "快递公司");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Operator", "打包员");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Optime", "打包时间");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Comrade", "发货员");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "ProductDate", "发货时间");
                pfileformate.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Amount", "重量");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "Barcode", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "SelfID", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "Qbarcode", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "goodsname", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "spec", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "units", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "Price", "N");
                pfileformate.updateFileFormatdisplayFlag(ClsFileFormatControl.FILEEXPORT_2, "ExpireDate", "N");
            }
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDefault))
            {
                //cProductDate -> 产地
                ClsFileFormatControl pfileformate = new ClsFileFormatControl();
                // The goods file's cProductDate title is changed in both the Chinese and the
                // English format name tables.
                pfileformate.updateFileFormatNameTitle(ClsFileFormatControl.FILEFORMATNAME, ClsFileFormatControl.FILEGOODS, "cProductDate", "产地");
                pfileformate.updateFileFormatNameTitle(ClsFileFormatControl.FILEFORMATNAME_EN, ClsFileFormatControl.FILEGOODS, "cProductDate", "Area");
            }
        }

        /// <summary>
        /// Hides the form and leaves only the tray icon, which restores it through
        /// notifyIcon1_DoubleClick or the tray menu's show item.
        /// </summary>
        private void MinimizeForm()
        {
            this.Hide();
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.ShowBalloonTip(30);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through tsbtnExit_Click, so the close confirmation in frm787Main_FormClosing
            // applies.
            tsbtnExit_Click(sender, e);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // An About form that is still open is closed before a new modal one is shown.
            if (pAboutWMS != null && !pAboutWMS.IsDisposed)
            {
                pAboutWMS.Close();

                pAboutWMS = null;
            }

            pAboutWMS = new AboutUS();
            pAboutWMS.ShowDialog();
        }

        #region realtadd

        /// <summary>
        /// Connects to the software database when isInsertSoftwareDB is set. For software whose
        /// name does not start with WEB, the shared ClsGlobal.objDataConnect is created once and
        /// opened on every call. In both cases a new save interface is put into iSaveDB. When the
        /// software database is not used, nothing happens.
        /// </summary>
        private void openconnect()
        {
            if (DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB)
            {
                if (!DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
                {
                    if (DBAccess.BRATANIA.ClsGlobal.objDataConnect == null)
                    {
                        this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDB;
                        DBAccess.BRATANIA.ClsGlobal.objDataConnect = new DBAccess.BRATANIA.ClsDataConnect();

                        if (DBAccess.BRATANIA.ClsGlobal.objDataConnect == null)
                        {
                            this.toolStripStatusLabel3.Text = "";
                            this.ShowInfo(BRATENO.Properties.Resources.rsConnectDBFail);
                            return;
                        }
                        else
                        {
                            this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBSuccess;
                        }

                    }

                    // Opened on every call, also when the connection object already existed from
                    // an earlier call.
                    DBAccess.BRATANIA.ClsGlobal.objDataConnect.OpenConnection();
                }

                this.iSaveDB = DBAccess.BRATANIA.DataAccess.CreateSTKSaveDBInterface();
            }


        }

        #endregion

        /// <summary>
        /// Opens the serial real-time link. It configures and opens the port, sends the open code
        /// three times and checks that the terminal answered. On success the buttons switch to the
        /// receiving state and the hourly resend timer starts; with no answer the link is closed
        /// again.
        /// </summary>
        private void tsbtnOpen_Click(object sender, EventArgs e)
        {

            #region realta
            // The database connection is opened before the port, so it is ready when insertdata
            // saves the first frame.
            openconnect();
            receivetype = 1;
            #endregion


            try
            {
                InitializeSerialPort();
                this.serialPort1.RtsEnable = false;

                if (!this.serialPort1.IsOpen)
                {
                    this.serialPort1.Open();
                }
                // Removing the handler before adding it keeps exactly one subscription, even
                // though InitializeComponent already attached it and an earlier open may have
                // attached it too.
                this.serialPort1.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);
                this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);

                // Cleared before sending so only answers to this open are counted; receivedata
                // raises it on the port's event thread.
                m_nStartFlag = 0;
                this.serialPort1.RtsEnable = false; //针对787，设置成false

                byte[] openBuffer = new byte[5];
                // Only the first 3 bytes of the code are written. Each send is followed by 300 ms
                // of sleep and DoEvents, so about 0.9 s pass before the count is checked.
                Cls787RealTimeControl.GetOpenCode(openBuffer);
                for (int i = 0; i < 3; i++)
                {
                    this.serialPort1.Write(openBuffer, 0, 3);
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(openBuffer, 3));
                    }
                    System.Threading.Thread.Sleep(300);
                    Application.DoEvents();
                }


                // Zero answers after three sends means no terminal responded. tsbtnClose_Click
                // then closes the port and resets the buttons.
                if (m_nStartFlag == 0)
                {
                    this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortNoRespond;
                    Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.Resources.rsRespond);
                    this.tsbtnClose_Click(null, null);
                    return;
                }

                this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortSuccess;
                setStateMode(true);

                // 60 * 60 * 1000 = 3600000 ms, so timerReset_Tick resends the open code once an
                // hour while the link is open.
                this.timerReset.Interval = 60 * 60 * 1000;
                this.timerReset.Enabled = true;
            }
            catch (System.Exception ex)
            {
                // Any failure while opening or writing resets the buttons to the stopped state and
                // reports the error.
                setStateMode(false);
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.Resources.rsOpenComError, ex);
            }

            // Reached after success or an exception, but not after the no-response return. It
            // resets the failed-save count for the new session.
            errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
        }

        /// <summary>
        /// Switches the toolbar and tray items between the receiving state (isOn true) and the
        /// stopped state. While receiving, the open, download, parameter, query, export, exit and
        /// USB receive buttons are disabled and the stop button is enabled. The tray menu then
        /// offers show and pause but not run, accept or exit.
        /// </summary>
        private void setStateMode(bool isOn)
        {
            this.tsbtnOpen.Enabled = !isOn;
            this.tsbtnDownload.Enabled = !isOn;
            this.tsbtnOpen.Enabled = !isOn;
            this.tsbtnClose.Enabled = isOn;

            this.tsbtnSystemSetup.Enabled = !isOn;
            this.tsBtnQuery.Enabled = !isOn;

            this.tsbtnExport.Enabled = !isOn;
            this.tsbtnExit.Enabled = !isOn;
            this.tsbtnReceiveUSB.Enabled = !isOn;

            this.tsmiShow.Visible = true;
            // The tray items copy the button states, so they must be set after the buttons above.
            this.tsmiRun.Visible = (this.tsbtnOpen.Enabled & this.tsbtnOpen.Visible);
            this.tsmiPause.Visible = (this.tsbtnClose.Enabled & this.tsbtnClose.Visible);
            this.tsmiAccept.Visible = (this.tsbtnReceiveUSB.Enabled);
            this.tsmiExit.Visible = !isOn;

            this.toolStripProgressBar1.Visible = false;
            // The panel holding ckbIsNotQuery is hidden in both states, so the user cannot change
            // that box here; receivedata still reads its Checked value.
            this.splitContainer2.Visible = false;


            if (!isOn)
            {
                this.toolStripStatusLabel3.Text = "ready";


            }
            else
            {
                this.toolStripStatusLabel3.Text = "start...";

            }
        }

        /// <summary>
        /// Stops the real-time link. It sends the close code up to three times, stopping once
        /// receivedata has counted a close answer, then detaches the data handler and closes the
        /// port. It also ends a running USB upload loop, calls DeleteFlaseData and resets the
        /// buttons. Errors are logged rather than shown, so the state reset is always reached.
        /// </summary>
        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.serialPort1 != null && this.serialPort1.IsOpen)
                {
                    byte[] closeBuffer = new byte[7];
                    Cls787RealTimeControl.GetCloseCode(closeBuffer);
                    m_nEndFlag = 0;
                    // Each try writes the first 3 bytes, waits 100 ms and pumps messages. An
                    // answer on the event thread raises m_nEndFlag and ends the loop early.
                    for (int i = 0; i < 3; i++)
                    {
                        this.serialPort1.Write(closeBuffer, 0, 3);
                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            this.ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(closeBuffer, 3));
                        }

                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        if (m_nEndFlag > 0)
                        {
                            break;
                        }
                    }

                    // Detached before Close so no more frames reach receivedata during shutdown.
                    this.serialPort1.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);

                    if (m_nEndFlag == 0)
                    {
                        this.toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortNoRespond;
                    }

                    this.timerReset.Enabled = false;
                    this.serialPort1.Close();

                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
            }

            // Clearing the flag makes the loop in tsbtnReceiveUSB_Click break at its next check.
            if (this.threadrunflag)
            {
                this.threadrunflag = false;
                System.Threading.Thread.Sleep(300);
            }

            try
            {
                // Runs after every stop, also when the port was not open.
                objControl.DeleteFlaseData();
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
            }

            // Marks that nothing is being received and restores the stopped buttons. The status
            // label shows the failed-save count of the session just ended.
            receivetype = 0;
            setStateMode(false);
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();
        }

        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks for confirmation and stops a link that is still
            // open.
            Close();
        }

        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            // Only the list is cleared; saved records are untouched.
            this.listView2.Items.Clear();
        }


        #region USB数据获取


        /// <summary>
        /// Replacing the port object does not carry the event subscription over. tsbtnOpen_Click
        /// re-attaches serialPort_DataReceived to whatever object the field holds when it opens.
        /// </summary>
        public System.IO.Ports.SerialPort SerialPort
        {
            set
            {
                this.serialPort1 = value;
            }
            get
            {
                return this.serialPort1;
            }
        }

        /// <summary>
        /// Sets 8 data bits, no parity, one stop bit, no handshake, and DTR and RTS off, then takes
        /// the port name and baud rate from the global settings. ParityReplace 63 is the ASCII code
        /// of '?'.
        /// </summary>
        private void InitializeSerialPort()
        {
            this.serialPort1.DataBits = 8;
            this.serialPort1.DiscardNull = false;
            this.serialPort1.DtrEnable = false;
            this.serialPort1.Handshake = System.IO.Ports.Handshake.None;
            this.serialPort1.Parity = System.IO.Ports.Parity.None;
            this.serialPort1.ParityReplace = System.Convert.ToByte("63");
            this.serialPort1.RtsEnable = false;
            this.serialPort1.StopBits = System.IO.Ports.StopBits.One;

            // PortName is assigned only when it differs, since SerialPort rejects setting the name
            // while the port is open, and tsbtnOpen_Click calls this before checking IsOpen.
            if (this.serialPort1.PortName != DBAccess.BRATANIA.ClsGlobal.defaultComPort)
            {
                this.serialPort1.PortName = DBAccess.BRATANIA.ClsGlobal.defaultComPort;
            }
            this.serialPort1.BaudRate = DBAccess.BRATANIA.ClsGlobal.defaultBaudRate;

        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.listView2.Items.Clear();
        }

        /// <summary>
        /// Same as the toolbar clear button.
        /// </summary>
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }

        private void clearAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }

        private void clearAllToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }

        /// <summary>
        /// Reads what the serial port has buffered and hands one chunk to receivedata. SerialPort
        /// raises this event on a worker thread, so the list helpers reached from here go through
        /// Invoke. It waits until BytesToRead stops changing over a 10 ms pause, so a frame split
        /// across several events is normally read in one piece.
        /// </summary>
        public void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // A port that closed between the event and this handler ends it quietly. If
                // checking the port throws, CloseonError sets the flags and reading still goes on.
                if (!serialPort1.IsOpen)
                {
                    return;
                }
            }
            catch (System.Exception ex)
            {
                this.CloseonError(ex);
            }

            int nBytesCount = 0;
            byte[] buffer = new byte[ReadLength];

            nBytesCount = ReadLength;

            try
            {
                // Example: 20 bytes are buffered, 10 ms later 36, and after another 10 ms still
                // 36. The loop stops at 36, and all 36 bytes are read in one call.
                while (true)
                {
                    nBytesCount = this.serialPort1.BytesToRead;
                    System.Threading.Thread.Sleep(10);

                    if (nBytesCount == this.serialPort1.BytesToRead)
                    {
                        break;
                    }

                    continue;
                }
            }
            catch (System.Exception ex)
            {
                this.CloseonError(ex);
                return;
            }

            try
            {
                //for protect memory
                if (nBytesCount >= ReadLength)
                {
                    // A burst of ReadLength (1024) bytes or more would not fit the buffer. The
                    // first 1024 bytes go into buffer and the rest are drained in 1024-byte chunks
                    // into tmpData, and the whole burst is dropped without decoding. Example: 2500
                    // bytes are read as 1024, 1024 and 452.
                    int nLeftLength = nBytesCount;
                    nBytesCount = this.serialPort1.Read(buffer, 0, ReadLength);
                    nLeftLength -= nBytesCount;
                    byte[] tmpData = new byte[ReadLength];
                    while (nLeftLength > 0)
                    {
                        if (nLeftLength > ReadLength)
                        {
                            this.serialPort1.Read(tmpData, 0, ReadLength);
                            nLeftLength -= ReadLength;
                        }
                        else
                        {
                            this.serialPort1.Read(tmpData, 0, nLeftLength);
                            nLeftLength = 0;
                        }
                    }

                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo("丢弃:" + nBytesCount.ToString() + ";" + ClsBitDataControl.GetAsciiString(buffer, nBytesCount));
                    }

                    return;
                }

                // Fewer than 1024 bytes are read in one call. Read may return fewer bytes than
                // asked, so nBytesCount takes the count actually read.
                nBytesCount = this.serialPort1.Read(buffer, 0, nBytesCount);
            }
            catch (System.Exception ex)
            {
                this.CloseonError(ex);
                return;
            }

            // 开始接收数据
            this.receivedata(buffer, nBytesCount);

        }


        /// <summary>
        /// Decodes one received chunk, from the serial event or the USB loop, in three stages.
        /// First, handshake codes from CheckData are matched: 0xff open, 0x00 close, 0xfe check
        /// failed, and 0x01, 0x03 and 0x04 ignored. Then the code XOR 0x40 selects a serial scan
        /// (0x01) or a query (0x02). Last, the code XOR 0x80 selects a USB scan (0x03). A stage
        /// that matches returns, so later stages see only unmatched codes.
        /// </summary>
        private void receivedata(byte[] data, int nBytesCount)
        {

            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
            {
                this.ShowTestInfo("收到数据:" + nBytesCount.ToString() + ";" + ClsBitDataControl.GetAsciiString(data, nBytesCount));
            }


            // The switches below use only the low byte of this result, through the byte casts.
            int nMsgIndex = Cls787RealTimeControl.CheckData(data, nBytesCount);

            bool bFlag = true;
            switch ((byte)nMsgIndex)
            {
                case 0xff:
                    // Read by tsbtnOpen_Click after its three sends.
                    m_nStartFlag += 1;
                    break;
                case 0x00:
                    m_nEndFlag += 1;
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo("SHTP_CLOSE:" + m_nEndFlag.ToString());
                    }
                    break;
                case 0xfe:
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo("验证失败");
                    }
                    break;
                case 0x01:
                case 0x03:
                case 0x04:
                    break;
                default:
                    bFlag = false;
                    break;
            }
            if (bFlag)
            {
                return;
            }


            int nChannelOffset = 0;
            int nindex = 0;
            int nType = 0;
            uint nSerial = 0;
            int compare = 0;

            byte chFlag = (byte)nMsgIndex;
            // XOR with 0x40 maps code 0x41 to 0x01 (scan) and 0x42 to 0x02 (query). Codes 0x43,
            // 0x44 and 0x51 to 0x54 map to values that are ignored below.
            chFlag ^= 0x40;
            //接收数据
            bFlag = true;
            string sBarcode = string.Empty;
            string sBatch = string.Empty;
            string sSelfNo = string.Empty;
            string sGoodsName = string.Empty;
            string sSpec = string.Empty;
            string sUnits = string.Empty;
            byte packagetype = 0;
            int querylen = 0;

            switch (chFlag)
            {
                case 0x01:
                    {
                        // Four-byte acknowledgement that AnalyseData2 fills in and that is written
                        // back to the terminal.
                        byte[] sendbyte = new byte[4];

                        Entity.STK.ClsScanInfo pNewScaninfo = new Entity.STK.ClsScanInfo();

              
                        // Serial scans record the configured COM port name as their port; USB
                        // scans record the text USB.
                        pNewScaninfo.nPort = DBAccess.BRATANIA.ClsGlobal.defaultComPort;

                        bool isresult = false;
                        // The delivery parser fills the courier fields. cBatch is then copied into
                        // cSelfID and cBarcode, so those fields hold the same value as the batch.
                        if(DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                        {
                            isresult = ClsDeliveryRealTimeControl.AnalyseData2(data, nBytesCount, false, sendbyte,
                                ref pNewScaninfo.cStock,ref pNewScaninfo.cBatch,
                            ref pNewScaninfo.cOperator,ref pNewScaninfo.cComrade,ref pNewScaninfo.cBill,
                                                            ref pNewScaninfo.nAmount,
                                                            ref pNewScaninfo.nOrginType, ref pNewScaninfo.nChannel,
                                                            ref pNewScaninfo.nSerial, ref pNewScaninfo.cOPTime,
                                                            ref pNewScaninfo.cMachineNo);
                            pNewScaninfo.cSelfID = pNewScaninfo.cBatch;
                            pNewScaninfo.cBarcode = pNewScaninfo.cBatch;
                        }
                        else
                        {
                            isresult = Cls787RealTimeControl.AnalyseData2(data, nBytesCount, false, sendbyte, ref pNewScaninfo.cBarcode,
                                                           ref pNewScaninfo.cBatch,
                        ref pNewScaninfo.cProductDate, ref pNewScaninfo.cExpireDate,
                                                           ref pNewScaninfo.cSelfID,
                                                           ref pNewScaninfo.cBill, ref pNewScaninfo.cStock,
                                                           ref pNewScaninfo.cComrade,
                                                           ref pNewScaninfo.nAmount, ref pNewScaninfo.nPrice,
                                                           ref pNewScaninfo.nOrginType, ref pNewScaninfo.nChannel,
                                                           ref pNewScaninfo.nSerial, ref pNewScaninfo.cOPTime,
                                                           ref pNewScaninfo.cMachineNo, ref pNewScaninfo.cOperator,
                                                           ref pNewScaninfo.nStartFlag, ref pNewScaninfo.nEndFlag, ref pNewScaninfo.cRemark3);
                        }

                        // The acknowledgement goes out before the repeat and parse checks, so it
                        // is sent for repeated and badly parsed frames too. A write failure only
                        // sets the flags through CloseonError.
                        try
                        {
                            // 需发送应答信号
                            this.serialPort1.Write(sendbyte, 0, 4);
                        }
                        catch (System.Exception ex)
                        {
                            this.CloseonError(ex);
                        }

                        pNewScaninfo.dtReceive = System.DateTime.Now;

                        // Channel numbers above 99 are folded into channel 1, so a larger channel
                        // never indexes past the 100 entries of psLastSerial.
                        if (pNewScaninfo.nChannel > 99)
                        {
                            pNewScaninfo.nChannel = 1;
                        }


                        // A frame is a repeat when both its serial and its operation time match
                        // the last scan on that channel. In normal mode a repeat is dropped; in
                        // develop mode it is only reported and then processed again like a new
                        // frame. Example: serial 7 arriving twice with the same cOPTime on channel
                        // 3 is saved once.
                        if (this.psLastSerial[pNewScaninfo.nChannel].nLastSerial == (int)pNewScaninfo.nSerial && this.psLastSerial[pNewScaninfo.nChannel].sOPTime == pNewScaninfo.cOPTime)
                        {
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                this.ShowRepeatInfo((int)pNewScaninfo.nSerial);
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Stored before the parse result is checked, so a frame that failed to
                        // parse is remembered too, and an identical resend of it is dropped as a
                        // repeat.
                        this.psLastSerial[pNewScaninfo.nChannel].nLastSerial = (int)pNewScaninfo.nSerial;

                        this.psLastSerial[pNewScaninfo.nChannel].sOPTime = pNewScaninfo.cOPTime;


                        // A failed parse stops here; develop mode also shows it.
                        if (!isresult)
                        {
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                this.ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                            }
                            break;
                        }


                        //显示数据
                        this.insertdata(pNewScaninfo);

                        break;
                    }


                // 查询数据
                case 0x02:
                    {

                        // For queries, the reply is built in the channel's SendData and kept
                        // there, so a resend with the same serial can be answered without looking
                        // anything up again.
                        nindex = 0;
                        nChannelOffset = 0;
                        nSerial = 0;
                        byte[] sendbuffer = new byte[4];
                        compare = 0;

                        // AnalyseQueryData3 fills sendbuffer with the reply header and returns how
                        // many of its bytes to copy. It also reports the query index, package
                        // type, channel, serial, codes, and the compare flag.
                        querylen = ClsRealTimeControl.AnalyseQueryData3(data, nBytesCount, sendbuffer, ref sBarcode,
                                                                   ref sBatch,
                                                                   ref sSelfNo, ref nindex,
                                                                   ref nType, ref nChannelOffset,
                                                                   ref nSerial,
                                                                   ref sGoodsName, ref sSpec, ref sUnits, ref compare);

                

                        if (nChannelOffset > 99)
                        {
                            nChannelOffset = 1;
                        }
                        packagetype = (byte)nType;
                        // A repeated serial is answered by writing the stored reply again. The
                        // paging indexes 17 to 20, 24 and 41 are the exception: they reuse one
                        // serial to ask for the next package.
                        if (this.psLastSerial[nChannelOffset].nLastQuerySerial == (int)nSerial && nindex != 17 && nindex != 18 && nindex != 19 && nindex != 20 && nindex != 24 && nindex != 41)
                        {
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                this.ShowRepeatInfo((int)nSerial);
                                this.ShowTestInfo("发送保留数据:" + this.psLastSerial[nChannelOffset].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(this.psLastSerial[nChannelOffset].SendData, this.psLastSerial[nChannelOffset].returnlen));
                            }
                            try
                            {
                                this.serialPort1.Write(this.psLastSerial[nChannelOffset].SendData, 0, this.psLastSerial[nChannelOffset].returnlen);
                            }
                            catch (System.Exception ex)
                            {
                                this.CloseonError(ex);
                            }
                            break;
                        }

                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            this.ShowTestInfo("包标识:" + packagetype.ToString());
                            this.ShowTestInfo("序列号:" + nSerial.ToString());
                        }


                        // Allocated once per channel at 128 bytes. The header from sendbuffer is
                        // copied to its start, and returnlen marks how many bytes are valid.
                        if (this.psLastSerial[nChannelOffset].SendData == null)
                        {
                            this.psLastSerial[nChannelOffset].SendData = new byte[128];
                        }

                        for (int i = 0; i < querylen; i++)
                        {
                            this.psLastSerial[nChannelOffset].SendData[i] = sendbuffer[i];
                        }
                        this.psLastSerial[nChannelOffset].returnlen = querylen;


                        // nindex chooses the query. 16 looks up goods data, the paging indexes
                        // send one package of the stored result, and 1 to 4 send the header alone.
                        // Any other index returns without a reply.
                        switch (nindex)
                        {
                            // 查询商品资料
                            case 16:
                                string goodsname = string.Empty;
                                string spec = string.Empty;
                                string units = string.Empty;
                                double cost = 0;
                                double untaxcost = 0;
                                double taxrate = 0;
                                // With ckbIsNotQuery checked, no lookup is made and the reply
                                // carries only the empty-goods text. Otherwise the lookup is local
                                // when isLocalQuery is set or when the software database is not in
                                // use.
                                if (ckbIsNotQuery.Checked)
                                {
                                    goodsname = BRATENO.Properties.Resources.rsQueryEmptyGoodName;
                                }
                                else
                                {
                                    objDataQueryControl.getGoodsInfo((DBAccess.BRATANIA.ClsGlobal.isLocalQuery || !DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB), sBarcode, sSelfNo,
                                    sBatch, ref goodsname, ref spec, ref units, ref cost, ref untaxcost, ref taxrate);
                                }


                                // ReturnGoodsInfo appends the goods fields after the querylen
                                // header bytes and returns the new reply length.
                                this.psLastSerial[nChannelOffset].returnlen = Cls787RealTimeControl.ReturnGoodsInfo(this.psLastSerial[nChannelOffset].SendData, querylen, goodsname, spec, units, cost, untaxcost, taxrate);

                                break;

                            // 分包返回查询结果
                            case 17:
                            case 18:
                            case 19:
                            case 20:
                            case 24:
                            case 41:
                                // A new serial starts a query: the result buffer is allocated on
                                // first use and the package count is worked out from the stored
                                // querylen. Index 24 returns here with no reply and no serial
                                // stored. Only index 41 refills the result, from sUnits; the other
                                // indexes page whatever QueryDatas and querylen already hold for
                                // that channel.
                                if (this.psLastSerial[nChannelOffset].nLastQuerySerial != (int)nSerial)
                                {
                                    if (this.psLastSerial[nChannelOffset].QueryDatas == null)
                                    {
                                        this.psLastSerial[nChannelOffset].QueryDatas = new byte[ReadLength];
                                    }

                                    if (nindex == 24)
                                    {
                                        return;
                                    }

                                    if (nindex == 41)
                                    {
                                        this.psLastSerial[nChannelOffset].querylen = ClsDeliveryRealTimeControl.getScanInfoChar(this.psLastSerial[nChannelOffset].QueryDatas, 0, sUnits);
                                    }

                                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                                    {
                                        this.ShowTestInfo("查询数据长度:" + this.psLastSerial[nChannelOffset].querylen.ToString());
                                        this.ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(this.psLastSerial[nChannelOffset].QueryDatas, this.psLastSerial[nChannelOffset].querylen));
                                    }

                                    // Packages needed is querylen / 52 rounded up, and the first
                                    // reply carries package 1. Example: querylen 120 gives 2
                                    // remainder 16, so 3 packages and packagetype 3 * 16 + 1 =
                                    // 0x31. A querylen of 0 gives packagetype 0 and a reply with
                                    // no data.
                                    int npackagecount = this.psLastSerial[nChannelOffset].querylen / USBDATALength;
                                    if (this.psLastSerial[nChannelOffset].querylen % USBDATALength > 0)
                                    {
                                        npackagecount++;
                                    }
                                    if (npackagecount == 0)
                                    {
                                        packagetype = 0;
                                    }
                                    else
                                    {
                                        packagetype = (byte)(npackagecount * 16 + 1);
                                    }
                                }
                                else if (packagetype == 0)
                                {
                                    // Same serial, but the terminal sent package type 0, so the
                                    // count is worked out again and package 1 is sent again.
                                    int npackagecount = this.psLastSerial[nChannelOffset].querylen / USBDATALength;
                                    if (this.psLastSerial[nChannelOffset].querylen % USBDATALength > 0)
                                    {
                                        npackagecount++;
                                    }
                                    if (npackagecount == 0)
                                    {
                                        packagetype = 0;
                                    }
                                    else
                                    {
                                        packagetype = (byte)(npackagecount * 16 + 1);
                                    }
                                }
                                else
                                {
                                    // Otherwise the terminal's package type names the last package
                                    // it received: the low nibble is the number and the high
                                    // nibble the count. The next package is sent; once the number
                                    // reaches the count, the query is finished and nothing is
                                    // sent. Example: 0x31 means number 1 of 3, so 0x32 is sent;
                                    // 0x33 returns without a reply.
                                    int npackageno = packagetype & 0x0F;
                                    int npackagecount = packagetype >> 4;
                                    if (npackagecount <= npackageno)
                                    {
                                        return;
                                    }
                                    npackageno++;
                                    packagetype = (byte)(npackagecount * 16 + npackageno);
                                }

                                if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                                {
                                    this.ShowTestInfo("处理后包标识:" + packagetype.ToString());
                                }

                                // Three bytes follow the reply header: the index (with bit 0x80
                                // set when compare is 1), the low byte of the serial, and the
                                // package type.
                                querylen = this.psLastSerial[nChannelOffset].returnlen;
                                if (compare == 1)
                                {
                                    this.psLastSerial[nChannelOffset].SendData[querylen] = (byte)nindex;
                                    this.psLastSerial[nChannelOffset].SendData[querylen] ^= 0x80;
                                }
                                else
                                {
                                    this.psLastSerial[nChannelOffset].SendData[querylen] = (byte)nindex;
                                }
                                querylen++;
                                this.psLastSerial[nChannelOffset].SendData[querylen] = (byte)nSerial;
                                querylen++;
                                this.psLastSerial[nChannelOffset].SendData[querylen] = packagetype;
                                querylen++;
                                this.psLastSerial[nChannelOffset].returnlen = querylen;
                                this.psLastSerial[nChannelOffset].packageType = packagetype;

                                // The data for package n starts at (n - 1) * 52. It is 52 bytes
                                // long unless it is the last package, which carries the remainder.
                                // Example: with querylen 120 and package 3, 120 is not above 156,
                                // so 120 - 104 = 16 bytes from offset 104 are appended.
                                int ncurrentpackage = packagetype & 0x0F;
                                if (ncurrentpackage > 0)
                                {
                                    int ndatalength = 0;
                                    if (this.psLastSerial[nChannelOffset].querylen > ncurrentpackage * USBDATALength)
                                    {
                                        ndatalength = USBDATALength;
                                    }
                                    else
                                    {
                                        ndatalength = this.psLastSerial[nChannelOffset].querylen - (ncurrentpackage - 1) * USBDATALength;
                                    }

                                    for (int i = 0; i < ndatalength; i++)
                                    {
                                        this.psLastSerial[nChannelOffset].SendData[querylen + i] = this.psLastSerial[nChannelOffset].QueryDatas[(ncurrentpackage - 1) * USBDATALength + i];
                                        this.psLastSerial[nChannelOffset].returnlen = querylen + ndatalength;
                                    }
                                }
                                break;

                            case 1:
                            case 2:
                            case 3:
                            case 4:
                                break;
                            default:
                                return;
                        }

                        try
                        {
                            // One write per query; returnlen covers the header, the three paging
                            // bytes and any data.
                            this.serialPort1.Write(this.psLastSerial[nChannelOffset].SendData, 0, this.psLastSerial[nChannelOffset].returnlen);
                        }
                        catch (System.Exception ex)
                        {
                            this.CloseonError(ex);
                        }

                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            this.ShowTestInfo("发送数据:" + this.psLastSerial[nChannelOffset].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(this.psLastSerial[nChannelOffset].SendData, this.psLastSerial[nChannelOffset].returnlen));
                        }

                        // Stored only after a reply has been built, so the repeat check above
                        // always compares against the last answered query.
                        this.psLastSerial[nChannelOffset].nLastQuerySerial = (int)nSerial;
                        break;
                    }
                case 0x03:
                case 0x04:
                case 0x11:
                case 0x12:
                case 0x13:
                case 0x14:
                    break;
                default:
                    {
                        bFlag = false;
                        break;
                    }
            }

            if (bFlag)
            {
                return;
            }

            // Codes that neither switch above matched are tried as USB frames. XOR with 0x80 maps
            // 0x83 to 0x03, and every other code is ignored.
            chFlag = (byte)nMsgIndex;
            chFlag ^= 0x80;
            switch (chFlag)
            {

                case 0x03:
                    {
                        byte[] sendbyte = new byte[4];
                        Entity.STK.ClsScanInfo pyzpnewscaninfo = new Entity.STK.ClsScanInfo();
                        // Handled like a serial scan, except that the parsers are told the frame
                        // came over USB and the port is recorded as USB. Nothing is written back
                        // to the serial port on this path.
                        pyzpnewscaninfo.nPort = "USB";

                        bool isresult = false;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                        {
                            isresult = ClsDeliveryRealTimeControl.AnalyseData2(data, nBytesCount, true, sendbyte,
                                ref pyzpnewscaninfo.cStock, ref pyzpnewscaninfo.cBatch,
                            ref pyzpnewscaninfo.cOperator, ref pyzpnewscaninfo.cComrade, ref pyzpnewscaninfo.cBill,
                                                            ref pyzpnewscaninfo.nAmount,
                                                            ref pyzpnewscaninfo.nOrginType, ref pyzpnewscaninfo.nChannel,
                                                            ref pyzpnewscaninfo.nSerial, ref pyzpnewscaninfo.cOPTime,
                                                            ref pyzpnewscaninfo.cMachineNo);

                            pyzpnewscaninfo.cSelfID = pyzpnewscaninfo.cBatch;
                            pyzpnewscaninfo.cBarcode = pyzpnewscaninfo.cBatch;
                        }
                        else
                        {
                            isresult = Cls787RealTimeControl.AnalyseData2(data, nBytesCount, true, sendbyte, ref pyzpnewscaninfo.cBarcode,
                                                           ref pyzpnewscaninfo.cBatch,
                        ref pyzpnewscaninfo.cProductDate, ref pyzpnewscaninfo.cExpireDate,
                                                           ref pyzpnewscaninfo.cSelfID,
                                                           ref pyzpnewscaninfo.cBill, ref pyzpnewscaninfo.cStock,
                                                           ref pyzpnewscaninfo.cComrade,
                                                           ref pyzpnewscaninfo.nAmount, ref pyzpnewscaninfo.nPrice,
                                                           ref pyzpnewscaninfo.nOrginType, ref pyzpnewscaninfo.nChannel,
                                                           ref pyzpnewscaninfo.nSerial, ref pyzpnewscaninfo.cOPTime,
                                                           ref pyzpnewscaninfo.cMachineNo, ref pyzpnewscaninfo.cOperator,
                                                           ref pyzpnewscaninfo.nStartFlag, ref pyzpnewscaninfo.nEndFlag, ref pyzpnewscaninfo.cRemark3);
                        }

                        pyzpnewscaninfo.dtReceive = System.DateTime.Now;
                        if (pyzpnewscaninfo.nChannel > 99)
                        {
                            pyzpnewscaninfo.nChannel = 1;
                        }





                        // Repeat and parse handling matches the serial scan above and uses the
                        // same per-channel entries.
                        if (this.psLastSerial[pyzpnewscaninfo.nChannel].nLastSerial == (int)pyzpnewscaninfo.nSerial && this.psLastSerial[pyzpnewscaninfo.nChannel].sOPTime == pyzpnewscaninfo.cOPTime)
                        {
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                this.ShowRepeatInfo((int)pyzpnewscaninfo.nSerial);
                            }
                            else
                            {
                                break;
                            }
                        }

                        this.psLastSerial[pyzpnewscaninfo.nChannel].nLastSerial = (int)pyzpnewscaninfo.nSerial;

                        this.psLastSerial[pyzpnewscaninfo.nChannel].sOPTime = pyzpnewscaninfo.cOPTime;


                        if (!isresult)
                        {
                            if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                            {
                                this.ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                            }
                            break;
                        }
                        this.insertdata(pyzpnewscaninfo);

                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }


        /// <summary>
        /// Called when a port operation fails in the receive path. Clearing m_nStartFlag makes an
        /// open in progress see no answer, and setting m_nEndFlag to 1 lets tsbtnClose_Click stop
        /// resending the close code at once. The exception itself is not recorded.
        /// </summary>
        private bool CloseonError(System.Exception ex)
        {
            m_nStartFlag = 0;
            m_nEndFlag = 1;

            return true;
        }

        private delegate bool CloseonErrorCallback(System.Exception ex);

        private delegate bool ShowSubmitInfoCallback(string type, string barcode, double qty, double price, int nChannel, string billno);

        /// <summary>
        /// Adds an order-receipt row with the barcode, quantity, price, channel, time and bill
        /// number. Called off the UI thread, it calls itself again through Invoke, which waits
        /// until the row is added.
        /// </summary>
        private bool ShowSubmitInfo(string type, string barcode, double qty, double price, int nChannel, string billno)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowSubmitInfoCallback pfunc = new ShowSubmitInfoCallback(ShowSubmitInfo);
                    this.Invoke(pfunc, new object[] { type, barcode, qty, price, nChannel, billno });
                }
                else
                {
                    int ncount = this.listView2.Items.Count;
                    System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem(new string[] 
                            {    
                                 ncount.ToString(), 
                                "订单收货",
                                "" ,
                                 barcode,
                                 "",
                                 qty.ToString(),
                                 price.ToString(),
                                 nChannel.ToString(),
                                 DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff"),
                                 billno
                             });

                    this.listView2.Items.Add(listItem);
                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }

            return true;
        }

        private delegate bool ShowInfoCallback(string msg);

        /// <summary>
        /// Adds a message row with the text in the barcode column and the time in column 8. It can
        /// be called from the serial thread because it re-enters itself through Invoke.
        /// </summary>
        private bool ShowInfo(string msg)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowInfoCallback pfunc = new ShowInfoCallback(ShowInfo);
                    this.Invoke(pfunc, new object[] { msg });
                }
                else
                {
                    int ncount = this.listView2.Items.Count;
                    System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem(new string[] 
                            {    
                                 ncount.ToString(), 
                                string.Empty,
                                string.Empty ,
                                 msg,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff")
                                
                             });

                    this.listView2.Items.Add(listItem);
                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }

            return true;
        }

        private delegate bool ShowTestInfoCallback(string msg);

        /// <summary>
        /// Develop-mode trace row: a fixed text meaning received information goes in column 3, and
        /// the message joined with the time goes in column 8. Invoke blocks the calling thread
        /// until the row is added.
        /// </summary>
        private bool ShowTestInfo(string msg)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowTestInfoCallback pfunc = new ShowTestInfoCallback(ShowTestInfo);
                    this.Invoke(pfunc, new object[] { msg });
                }
                else
                {
                    int ncount = this.listView2.Items.Count;
                    System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem(new string[] 
                            {    
                                 ncount.ToString(), 
                                string.Empty,
                                string.Empty ,
                                "收到信息",
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 msg+","+DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff")
                             });

                    this.listView2.Items.Add(listItem);
                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }

            return true;
        }

        private delegate bool ShowRepeatInfoCallback(int serial);
        /// <summary>
        /// Marks a repeated frame: the repeat text goes in column 3, and the serial and time go in
        /// column 8.
        /// </summary>
        private bool ShowRepeatInfo(int serial)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowRepeatInfoCallback pfunc = new ShowRepeatInfoCallback(ShowRepeatInfo);
                    this.Invoke(pfunc, new object[] { serial });
                }
                else
                {
                    int ncount = this.listView2.Items.Count;
                    System.Windows.Forms.ListViewItem listItem = new System.Windows.Forms.ListViewItem(new string[] 
                            {    
                                 ncount.ToString(), 
                                string.Empty,
                                string.Empty ,
                                BRATENO.Properties.Resources.rsTransRepeat,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 string.Empty,
                                 serial.ToString()+","+DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff")
                             });

                    this.listView2.Items.Add(listItem);
                }
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }

            return true;
        }

        private delegate bool ShowCallback(Entity.STK.ClsScanInfo Aobj);

        /// <summary>
        /// Turns one parsed scan into stored data and a list row on the UI thread. In order it
        /// checks the origin type, splits a quantity suffix off the barcode, lets update787 adjust
        /// the record, strips NUL characters, cleans the machine number, saves to the database and
        /// the local backup, optionally types the barcode as keystrokes, and appends a row. Any
        /// exception shows a save failure and stops the link.
        /// </summary>
        private bool insertdata(Entity.STK.ClsScanInfo Aobj)
        {

            try
            {
                // Called from the serial event thread, this re-enters through Invoke and waits.
                // The result of the invoked call is discarded, and true is returned.
                if (this.listView2.InvokeRequired)
                {
                    ShowCallback framedata = new ShowCallback(insertdata);
                    this.Invoke(framedata, new object[] { Aobj });
                }
                else
                {

               
    
                    // Origin types outside 0 to 10 are rejected in normal mode; develop mode only
                    // reports them and carries on.
                    if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                    {
                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            this.ShowTestInfo(BRATENO.Properties.Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else
                        {
                            return false;
                        }
                    }


                    // When defaultNumber is above 0, a scan with quantity 1 may carry its quantity
                    // in the last defaultNumber characters of the barcode. Example: defaultNumber
                    // 3 and barcode 6901234567890005 give quantity 5 and barcode 6901234567890. If
                    // the suffix does not parse as Int16, the quantity stays 1 and the barcode is
                    // left as it was.
                    if (Aobj.nAmount == 1 && DBAccess.BRATANIA.ClsGlobal.defaultNumber > 0)
                    {
                        if (Aobj.cBarcode.Length > DBAccess.BRATANIA.ClsGlobal.defaultNumber)
                        {
                            string barcode = Aobj.cBarcode.Replace("\r", "");
                            string barcode2 = barcode.Substring(0, barcode.Length - DBAccess.BRATANIA.ClsGlobal.defaultNumber);
                            string data = barcode.Substring(barcode.Length - DBAccess.BRATANIA.ClsGlobal.defaultNumber, DBAccess.BRATANIA.ClsGlobal.defaultNumber);
                            try
                            {
                                Aobj.nAmount = Int16.Parse(data);

                                Aobj.cBarcode = barcode2;

                            }
                            catch
                            {
                                Aobj.nAmount = 1;
                            }
                        }


                    }


                    // The remark is taken before update787 so develop mode can show its value on
                    // arrival.
                    string beforeremakr = Aobj.cRemark1;
                    objControl.update787(Aobj);

                    // Embedded NUL characters are removed from these text fields, each one only
                    // when it is not null.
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


                    // A machine number is kept, cut to at most 40 bytes in the default encoding,
                    // only when its first byte is a printable ASCII code from 32 to 127; otherwise
                    // it is cleared. It must not be null here, as Length is read directly.
                    if (Aobj.cMachineNo.Length > 0)
                    {
                        Byte[] tsbyte = Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (tsbyte[0] >= 32 && tsbyte[0] <= 127)
                        {
                            Aobj.cMachineNo = Encoding.Default.GetString(tsbyte, 0, Math.Min(40, tsbyte.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }

                    // Delivery records also go through ClsDeliveryRealTimeControl.update before
                    // saving.
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                    {
                        ClsDeliveryRealTimeControl.update(Aobj);
                    }


                    string sSaveMsg = string.Empty;
                    bool isSaveDB = false;
                    // An insertDB result of 0 means saved and 2 means failed, and each adds its
                    // text to the message. Any other value adds no text and counts as not saved.
                    if (DBAccess.BRATANIA.ClsGlobal.isInsertDB)
                    {
                        int savecode = -1;
                        savecode = objControl.insertDB(Aobj);
                        switch (savecode)
                        {
                            case 0:
                                sSaveMsg += BRATENO.Properties.CommResource.rsSaveDBSuccess;
                                isSaveDB = true;
                                break;
                            case 2:
                                sSaveMsg += BRATENO.Properties.CommResource.rsSaveDBFail;
                                isSaveDB = false;
                                break;
                            default:
                                break;
                        }
                    }
                    // bUseFlag reflects only the database step, since it is set before the local
                    // backup runs. The failed-save count rises for every record not saved to the
                    // database, which is every record when isInsertDB is off.
                    if (isSaveDB)
                    {
                        Aobj.bUseFlag = "Y";
                    }
                    else
                    {
                        Aobj.bUseFlag = "N";
                        this.errorinsertcount++;
                    }



                    // Local backup result 0 means saved, 1 means already present and 2 means
                    // failed. The message collects both steps, for example the database success
                    // text followed by the local save text.
                    if (DBAccess.BRATANIA.ClsGlobal.isLocalBackup)
                    {
                        int savecode = 0;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                        {
                             savecode = ClsDeliveryRealTimeControl.insertScanInfo(Aobj);
                        }
                        else
                        {
                             savecode = objControl.insertScanInfo(Aobj);
                        }
                       
                        switch (savecode)
                        {
                            case 0:

                                sSaveMsg += BRATENO.Properties.Resources.rsSaveLocal;
                                isSaveDB = true;
                                break;
                            case 1:

                                sSaveMsg += BRATENO.Properties.Resources.rsSaveRepeat;
                                isSaveDB = false;
                                break;
                            case 2:

                                sSaveMsg += BRATENO.Properties.Resources.rsSaveLocalFail;
                                isSaveDB = false;
                                break;
                            default:
                                break;
                        }
                    }



                    // Keystroke output. Each of the two separators is chosen from the settings as
                    // carriage return, comma, semicolon or tab, and an unrecognised setting gives
                    // an empty separator.
                    if (DBAccess.BRATANIA.ClsGlobal.isOutputCursorKey)
                    {
                        string sFormatData = string.Empty;
                        int nFormatCount = 1;

                        string sFormatData_Encode = string.Empty;
                        string sFormatData_Encode2 = string.Empty;

                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");
                        sFormatData_Encode2 = string.Empty;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERRETURN))
                        {
                            sFormatData_Encode2 = "\r";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            sFormatData_Encode2 = ",";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            sFormatData_Encode2 = ";";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERTAB))
                        {
                            sFormatData_Encode2 = '\t'.ToString();
                        }
                        sFormatData_Encode = string.Empty;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERRETURN))
                        {
                            sFormatData_Encode = "\r";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            sFormatData_Encode = ",";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            sFormatData_Encode = ";";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERTAB))
                        {
                            sFormatData_Encode = '\t'.ToString();
                        }

                        // Type 0 types the barcode, then the between-separator
                        // defaultBarcodeBetweenSeparateNum times, then the quantity, then the
                        // separator defaultBarcodeSeparateNum times. Example with tab once and
                        // return once: 6901234567890, tab, 5, return.
                        if (DBAccess.BRATANIA.ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            sFormatData = Aobj.cBarcode;

                            clsKeyBoard.SetCharTokeyboard(sFormatData);

                            for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparateNum; i++)
                            {
                                clsKeyBoard.SetCharTokeyboard(sFormatData_Encode2);
                            }
                            clsKeyBoard.SetCharTokeyboard(Aobj.nAmount.ToString());

                            for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                clsKeyBoard.SetCharTokeyboard(sFormatData_Encode);
                            }
                        }
                        else
                        {

                            sFormatData = Aobj.cBarcode;

                            // Any other type repeats the barcode once per unit, with the quantity
                            // rounded up, each copy followed by the separators. Example: quantity
                            // 2.5 types the barcode 3 times.
                            nFormatCount = (int)(Math.Ceiling(Aobj.nAmount));
                            for (int n = 0; n < nFormatCount; n++)
                            {
                                clsKeyBoard.SetCharTokeyboard(sFormatData);

                                for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparateNum; i++)
                                {
                                    clsKeyBoard.SetCharTokeyboard(sFormatData_Encode);
                                }
                            }


                        }
                    }

                    // A record that went to neither store shows the no-process text. The receive
                    // time is appended in both modes.
                    if (sSaveMsg.Length == 0)
                        sSaveMsg = BRATENO.Properties.Resources.rsNoProcess;


                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        sSaveMsg += beforeremakr + "," + Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat+".ffff");
                    }
                    else
                    {
                        sSaveMsg += Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff");
                    }

                    int ncount = this.listView2.Items.Count;
                    System.Windows.Forms.ListViewItem listItem = null;
                    // Delivery rows show the operator, or cComrade when the origin type is above
                    // 0, in the renamed columns, with courier company and bill number. Other rows
                    // show self ID, barcode and batch. Both layouts have ten cells in column
                    // order.
                    if(DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
                    {
                        string tsOPerator = Aobj.cOperator;
                        if (Aobj.nOrginType > 0)
                        {
                            tsOPerator = Aobj.cComrade;
                        }
                        listItem = new System.Windows.Forms.ListViewItem(new string[] 
                        {    
                            ncount.ToString(), 
                            Aobj.nType,
                            tsOPerator ,
                             Aobj.cStock,
                             Aobj.cBatch,
                             Aobj.nAmount.ToString(),
                             Aobj.nPrice.ToString(),
                             Aobj.nChannel.ToString(),
                             sSaveMsg,
                             Aobj.cBill
                         });
                    }
                    else
                    {
                        listItem = new System.Windows.Forms.ListViewItem(new string[] 
                        {    
                            ncount.ToString(), 
                            Aobj.nType,
                            Aobj.cSelfID ,
                             Aobj.cBarcode,
                             Aobj.cBatch,
                             Aobj.nAmount.ToString(),
                             Aobj.nPrice.ToString(),
                             Aobj.nChannel.ToString(),
                             sSaveMsg,
                             Aobj.cBill
                         });
                    }
                   

                    this.listView2.Items.Add(listItem);
                    // The new row is scrolled into view and selected, so the latest scan stays
                    // visible.
                    this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible();
                    this.listView2.Items[this.listView2.Items.Count - 1].Selected = true;
                }
            }
            catch (System.Exception ex)
            {
                // A failure while saving or showing stops the link through tsbtnClose_Click, so no
                // more frames are processed until the link is opened again.
                Boundary.EAI.ClsFormInfo.ShowSaveFail(this, ex);
                this.tsbtnClose_Click(null, null);
                return false;
            }

            return true;
        }

        #endregion

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Writes the local time into toolStripStatusLabel1, the same label that shows the
            // failed-save count.
            this.toolStripStatusLabel1.Text = DateTime.Now.ToLocalTime().ToString();
        }

        /// <summary>
        /// Shows the parameters dialog with a Frm433Setup form embedded. On OK, the skin is
        /// reloaded if its name changed, the menus are refreshed from the new settings, and the
        /// send directory is created if it is missing. Directory errors are shown in the list and
        /// logged, but the new settings still apply.
        /// </summary>
        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {

            bool isSetup = false;
            if (pFrmParameter != null && !pFrmParameter.IsDisposed)
            {
                pFrmParameter.Close();

                pFrmParameter = null;
            }

            pFrmParameter = new FrmParameter();
            Frm433Setup pfrmsetup = new Frm433Setup();
            pFrmParameter.set433SetupForm(pfrmsetup);
            pFrmParameter.ShowDialog();

            if (pFrmParameter.DialogResult == DialogResult.OK)
            {

                if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != pFrmParameter.OldSkinName)
                {
                    this.skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }

            }

            isSetup = pFrmParameter.DialogResult == DialogResult.OK;
            if (isSetup)
            {
                setShowMenu();

                try
                {

                    if (!Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
                    {
                        try
                        {
                            Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);

                        }
                        catch (System.Exception ex)
                        {
                            ShowInfo("创建目录失败");
                            Boundary.EAI.ClsFormInfo.LogError(ex);
                            Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ShowInfo("判断目录失败");
                    ShowInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);

                    Boundary.EAI.ClsFormInfo.LogError(ex);
                    Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
            }
        }

        private void tsBtnQuery_Click(object sender, EventArgs e)
        {

            // The delivery customer gets its own query form; all other customers use frmQuery.
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDELIVERY))
            {

                Boundary.EAI.frmDeliveryQuery pfrmDeliveryQuery = new Boundary.EAI.frmDeliveryQuery();
                pfrmDeliveryQuery.ShowDialog();
            }

            else
            {
                pfrmQuery = new Boundary.EAI.frmQuery();
                pfrmQuery.ShowDialog();
            }
        }

        private void frm787Main_SizeChanged(object sender, EventArgs e)
        {

            // Minimising sends the window to the tray only when isAutoRunOnStart is set; otherwise
            // the window minimises normally.
            if (this.WindowState == FormWindowState.Minimized)
            {
                if (DBAccess.BRATANIA.ClsGlobal.isAutoRunOnStart)
                {
                    this.MinimizeForm();
                }
            }
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Restores the window from the tray; this is also the handler of the tray menu's show
            // item.
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            notifyIcon1.Visible = false;
        }

        private void frm787Main_Shown(object sender, EventArgs e)
        {

            // With isAutoRunOnStart, the link is opened and the window goes to the tray when the
            // form is first shown.
            if (DBAccess.BRATANIA.ClsGlobal.isAutoRunOnStart)
            {
                tsbtnOpen_Click(sender, e);
                this.MinimizeForm();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void tsBtnSetup_Click(object sender, EventArgs e)
        {


            // For any software other than default, the database is connected first; then the
            // parameter form from DataAccess is shown modally.
            if (DBAccess.BRATANIA.ClsGlobal.defaultUsedSoftware != "default")
            {
                this.openconnect();
                Form pfrm = DBAccess.BRATANIA.DataAccess.CreateParameterDB();
                pfrm.ShowDialog();
            }
            else
            {
                Form pfrm = DBAccess.BRATANIA.DataAccess.CreateParameterDB();
                pfrm.ShowDialog();
            }
        }

        private void frm787Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing asks for confirmation. After OK, a link that is still open (stop button
            // enabled) is stopped first, so the close code is sent and the port closed.
            DialogResult dialogResult = ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsCloseSystem);
            e.Cancel = !(dialogResult == DialogResult.OK);

            if (e.Cancel)
            {
                return;
            }

            if (this.tsbtnClose.Enabled)
            {
                this.tsbtnClose_Click(sender, e);
            }

        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // Writes the list to a text file named yyyyMMddHHmmss followed by listview.txt, in the
            // save directory or, when that is blank, in the configuration path. The first line
            // holds the column titles and each row follows, with all fields joined by semicolons.
            string ssfilepath = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir;
            if (ssfilepath.Trim().Length == 0)
            {
                ssfilepath = DBAccess.BRATANIA.ClsGlobal.xmlConfigPath;
            }

            string sFileName = ssfilepath + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "listview.txt";
            StreamWriter pStreamWriter = new StreamWriter(sFileName, false);
            try
            {
                string ssLine = string.Empty;
                string ssString = string.Empty;



                #region 表头

                for (int i = 0; i < this.listView2.Columns.Count; i++)
                {
                    ssLine = this.listView2.Columns[i].Text;

                    if (ssString.Length == 0)
                    {
                        ssString = ssLine;
                    }
                    else
                    {
                        ssString = ssString + ";" + ssLine;
                    }
                }

                pStreamWriter.WriteLine(ssString);

                #endregion

                #region 内容
                foreach (ListViewItem pListViewItem in this.listView2.Items)
                {
                    ssString = string.Empty;

                    for (int j = 0; j < pListViewItem.SubItems.Count; j++)
                    {

                        ssLine = pListViewItem.SubItems[j].Text;
                        if (ssString.Length == 0)
                        {
                            ssString = ssLine;
                        }
                        else
                        {
                            ssString = ssString + ";" + ssLine;
                        }
                    }

                    pStreamWriter.WriteLine(ssString);
                }

                #endregion
            }
            catch (System.Exception ex)
            {
                Boundary.EAI.ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail, ex);
            }
            finally
            {
                // The writer is flushed and closed in every case, also after a write error.
                pStreamWriter.Flush();
                pStreamWriter.Close();
            }
        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the USB download interface unless hasConnected is set; 0 from clsDownLoadIntf
        /// means success. Both outcomes add a message row.
        /// </summary>
        private bool AttemptConnection()
        {
            if (!hasConnected)
            {
                if (clsDownLoadIntf.AttemptConnection() != 0)
                {
                    this.ShowInfo(BRATENO.Properties.Resources.rsOpenUSBFail);
                    return false;
                }
                else
                {
                    this.ShowInfo(BRATENO.Properties.Resources.rsOpenUSBSuccess);
                }
            }
            return true;

        }

        private void downloadfile(string filename)
        {
            // Sends one file through the download interface after its command has been accepted; 0
            // means success.
            int returnvalue = clsDownLoadIntf.Transferfile(filename);
            if (returnvalue == 0)
            {
                this.ShowInfo(BRATENO.Properties.Resources.rsDownloadSuccess);
            }
            else
            {
                this.ShowInfo(BRATENO.Properties.Resources.rsDownloadFail);
            }

        }

        /// <summary>
        /// Builds GOODS.DLF and GOODS.IDX in the send directory and sends them. The item command
        /// and file go first; then, when isIndex is set, the index command and file follow after a
        /// wait based on the index size. Any command answer other than 0 or -2 stops with an error
        /// message.
        /// </summary>
        private void DownloadGoods(bool isLocal, bool isIndex, bool isLot)
        {
            string filename = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string filename2 = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.IDX";

            // A send directory that cannot be created ends the download here.
            if (!Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);

                }
                catch (System.Exception ex)
                {
                    ShowInfo("创建目录失败");
                    Boundary.EAI.ClsFormInfo.LogError(ex);
                    Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                    return;
                }
            }


            int nfilerecord = 0;

 

            // 选择下载按条件
            if (DBAccess.BRATANIA.ClsGlobal.defaultSelectDataSetting)
            {
                // The condition dialog is shown when defaultSelectDataSetting is set. Its result
                // is not checked, so the files are built after it closes in every case.
                Boundary.EAI.FrmConSelect pgoodsselect = new Boundary.EAI.FrmConSelect();
                pgoodsselect.ShowDialog();
            }

            // A result above 0 is the record count, 0 means no data, and below 0 means the files
            // could not be built. Only a positive count goes on to the transfer.
            nfilerecord = objDataQueryControl.getGoodsFileIndex4(isLocal, filename, filename2);

            if (nfilerecord > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (nfilerecord == 0)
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

            // Sizes are read before the transfer. Only the index size is used, to pick the wait
            // before the index command. No lot file is built here, so its size is not read.
            FileInfo pfileinfo = new FileInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo pfileinfo2 = new FileInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            long lendownload1 = pfileinfo.Length;
            long lendownload2 = pfileinfo2.Length;

            if (!AttemptConnection())
                return;
            //下载商品信息 
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStartItem);

            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            this.Cursor = Cursors.WaitCursor;

            // 0 means the terminal accepted the command and the file is sent. -2 means no data,
            // and the download still goes on to the index step.
            int receiveflag = clsDownLoadIntf.ItemDownloadCMD(filename);
            switch (receiveflag)
            {
                case 0:
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(filename);
                    break;
                case -2:
                    ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                    break;
                default:
                    ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
            }

            // MIRAVIO customers wait 2 s more before the index step.
            if (isIndex && DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerMIRAVIO))
            {
                System.Threading.Thread.Sleep(2000);
            }

            //下载商品索引
            if (isIndex)
            {
                // The wait before the index command grows with the size of GOODS.IDX: over 3 MiB
                // (3145728 bytes) 60 s, over 2 MiB 40 s, over 1 MiB 30 s, over 512 KiB 20 s, other
                // non-empty files 5 s, and an empty file 2 s. Example: a 1572864-byte index waits
                // 30000 ms.
                int ntimewait;
                if (lendownload2 > 3145728)
                {
                    ntimewait = 60000;
                }
                else if (lendownload2 > 2097152 && lendownload2 < 3145728)
                {
                    ntimewait = 40000;
                }
                else if (lendownload2 > 1048576 && lendownload2 < 2097152)
                {
                    ntimewait = 30000;
                }
                else if (lendownload2 > 524288 && lendownload2 < 1048576)
                {
                    ntimewait = 20000;
                }
                else if (lendownload2 > 0)
                {
                    ntimewait = 5000;
                }
                else
                {
                    ntimewait = 2000;
                }

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartIndex);
                Application.DoEvents();
                System.Threading.Thread.Sleep(ntimewait);
                receiveflag = clsDownLoadIntf.IndexDownloadCMD(filename2);
                switch (receiveflag)
                {
                    case 0:
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(500);
                        downloadfile(filename2);
                        break;
                    case -2:
                        ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                        break;
                    default:
                        ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                }
            }

            // Reached after both steps or after a -2 answer. Once the wait cursor is set, every
            // exit resets it; the earlier returns happen before it is set.
            ShowInfo(BRATENO.Properties.Resources.rsDownloadGoddsFinished);
            this.Cursor = Cursors.Default;
        }


        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Local goods download, including the index.
            this.DownloadGoods(true, true, true);

        }

        /// <summary>
        /// Sends a program or library file chosen by the user; the program item passes type 0 and
        /// the library item passes 1. On the 9800 system only a nonzero type sends command 146;
        /// with type 0 no command is sent, checkreceive stays -1, and the error text is shown.
        /// Other systems use FIREDownloadCMD for either type.
        /// </summary>
        private void downloadprogramandlib(int type)
        {
            string sfilename = string.Empty;


            if (System.Windows.Forms.DialogResult.OK != this.ofdProgram.ShowDialog())
            {
                return;
            }

            sfilename = this.ofdProgram.FileName;

            if (!AttemptConnection())
                return;
            //下载程序
            Application.DoEvents();
            // A 3 s pause follows the connection, and another follows the accepted command before
            // the file is sent.
            System.Threading.Thread.Sleep(3000);

            int checkreceive = -1;
            if (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9800))
            {
                if (type != 0)
                {
                    checkreceive = clsDownLoadIntf.DownloadCMD(sfilename, (byte)146);
                }
            }
            else
            {
                checkreceive = Control.STK.clsDownLoadIntf.FIREDownloadCMD(sfilename);
            }

            if (checkreceive != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }

            Application.DoEvents();
            System.Threading.Thread.Sleep(3000);
            downloadfile(sfilename);
        }

        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {

            string sfilename=string.Empty;


            if (System.Windows.Forms.DialogResult.OK != this.ofdCommodity.ShowDialog())
            {
                return;
            }

            sfilename = this.ofdCommodity.FileName;

            // The busy cursor covers the delete, the import and the optional goods ID update.
            this.Cursor = Cursors.WaitCursor;


            // The existing goods are deleted before the import. RENSATIXC customers also get goods
            // IDs updated afterwards.
            Control.STK.ClsDataControl pcontrol = new ClsDataControl();
            //delete data
            pcontrol.DeleteData(ClsFileFormatControl.FILEGOODS);
            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
 
            string smsg;
            smsg= pcontrol.importdata(ClsFileFormatControl.FILEGOODS, sfilename);
            if(DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerRENSATIXC))
            {
                ClsCYTATROScanDataControl.updategoodsID();
            }
            ShowInfo(smsg);

            this.Cursor = Cursors.Default;

        }

        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // Opens the file format settings in mode 0.
            Boundary.EAI.FrmParameterFile2 pfrmFile = new Boundary.EAI.FrmParameterFile2();
            pfrmFile.setType(0);
            pfrmFile.ShowDialog();
        }

        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            // Database goods download: it connects first, then builds the files from the database
            // (isLocal false).
            this.openconnect();
            this.DownloadGoods(false, true, true);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Reloads the localized texts for the current UI culture. The first loop covers only
        /// top-level controls, so the check box inside a split container panel is handled on its
        /// own. Menus are covered one drop-down level deep, toolbar buttons and the split button's
        /// items by name, and column headers by their Tag.
        /// </summary>
        private void ApplyResource()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frm787Main));
            //先设置窗体资源
            foreach (System.Windows.Forms.Control control in this.Controls)
                resources.ApplyResources(control, control.Name);

            resources.ApplyResources((object)this.ckbIsNotQuery, this.ckbIsNotQuery.Name);


            //设置Menu资源
            for (int i = 0, l = this.menuStrip1.Items.Count; i < l; i++)
            {
                object item = this.menuStrip1.Items[i];
                // The exact type checks skip separators and other item kinds.
                if (item.GetType() == typeof(ToolStripMenuItem))
                {
                    resources.ApplyResources(item, ((ToolStripMenuItem)item).Name);
                    for (int j = 0, m = ((ToolStripMenuItem)item).DropDownItems.Count; j < m; j++)
                    {
                        object subitem = ((ToolStripMenuItem)item).DropDownItems[j];
                        if (subitem.GetType() == typeof(ToolStripMenuItem))
                            resources.ApplyResources(subitem, ((ToolStripMenuItem)subitem).Name);
                    }
                }
            }


            //设置toolbar按钮资源
            for (int i = 0, l = this.tsDownload.Items.Count; i < l; i++)
            {
                object item = this.tsDownload.Items[i];
                if (item.GetType() == typeof(ToolStripButton))
                    resources.ApplyResources(item, ((ToolStripButton)item).Name);

                if (item.GetType() == typeof(ToolStripSplitButton))
                {
                    resources.ApplyResources(item, ((ToolStripSplitButton)item).Name);
                    for (int j = 0; j < ((ToolStripSplitButton)item).DropDownItems.Count; j++)
                    {
                        System.Windows.Forms.ToolStripItem subitem = ((ToolStripSplitButton)item).DropDownItems[j];
                        resources.ApplyResources(subitem, subitem.Name);
                    }
                }
            }


            //设置列表标题资源
            for (int i = 0; i < this.listView2.Columns.Count; i++)
            {
                System.Windows.Forms.ColumnHeader colHead = this.listView2.Columns[i];
                // Column headers are given no Name, and InitializeComponent sets each Tag to the
                // resource key. A column added without a Tag would throw here.
                resources.ApplyResources(colHead, colHead.Tag.ToString());
            }


            //设置窗体标题
            if (this.languagetype == 0)
            {
                this.Text = this.AssemblyTitle;
            }
            else
            {
                this.Text = this.AssemblyTrademark;
            }
        }

        private void tsmiZHS_Click(object sender, EventArgs e)
        {
            // Switches to Chinese. The invariant UI culture must be set before ApplyResource,
            // which reads it, and Resources.Culture is set afterwards for strings read in code.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("");

            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new CultureInfo("");

            this.helpToolStripMenuItem.Visible = true;
            this.languagetype = 0;
            this.ApplyResource();

            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
        }

        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            // Switches to English in the same order and hides the help menu.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");

            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new CultureInfo("en");

            this.helpToolStripMenuItem.Visible = false;
            this.languagetype = 1;
            this.ApplyResource();

            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
        }

        private void tsmiGoodsQuery_Click(object sender, EventArgs e)
        {

            // Connects to the software database only when goods lookups go there, then shows a new
            // goods query form.
            if (DBAccess.BRATANIA.ClsGlobal.isInsertSoftwareDB && !DBAccess.BRATANIA.ClsGlobal.isLocalQuery)
            {
                this.openconnect();
            }
            if (pfrmGoodsQuery2 != null && !pfrmGoodsQuery2.IsDisposed)
            {
                pfrmGoodsQuery2.Close();

                pfrmGoodsQuery2 = null;
            }

            pfrmGoodsQuery2 = new Boundary.EAI.frmGoodsQuery2();
            pfrmGoodsQuery2.ShowDialog();
        }

        /// <summary>
        /// Receives stored records over USB. After connecting and sending the upload command, it
        /// polls the download interface on the UI thread and passes each chunk to receivedata. The
        /// loop ends when the stop button clears threadrunflag, when a read throws, or after 5 s
        /// with no data. The buttons stay in the receiving state meanwhile.
        /// </summary>
        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            this.openconnect();
            errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();

            receivetype = 2;
            if (!AttemptConnection())
                return;

            Application.DoEvents();
            System.Threading.Thread.Sleep(500);


            int checkreceive = -1;
            // 9800 and 9900 systems use upload command 147; other systems use ItemUploadCMD. Any
            // answer other than 0 ends here with an error message.
            if (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9800) || DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9900))
            {
                checkreceive = clsDownLoadIntf.UploadCMD((byte)147);
            }
            else
            {
                checkreceive = clsDownLoadIntf.ItemUploadCMD();
            }

            if (checkreceive != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }

            threadrunflag = true;
            setStateMode(true);

            int looptime = 0;
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
            int length = 0;
            byte[] buffctrl = new byte[ReadLength];

            DateTime lastreceivetime = DateTime.Now;
            while (true)
            {

                // Messages are pumped once every 200 passes so the stop button and the list can
                // respond. receivedata runs on this thread, so the list helpers add rows directly,
                // without Invoke.
                if (looptime > 200)
                {
                    looptime = 0;
                    Application.DoEvents();
                }
                if (!threadrunflag)
                {
                    //退出循环 
                    break;
                }
                DateTime datetimenow = DateTime.Now;
                // Example: with the last data at time t and a check at t + 5.1 s, now minus 5 s is
                // later than t, so the loop ends.
                if (datetimenow.AddSeconds(-5).CompareTo(lastreceivetime) > 0)
                {
                    //5秒钟还没有收到数据，退出

                    break;
                }

                try
                {
                    // isOldver picks which listener function reads from the terminal. A return
                    // above 0 is the number of bytes placed in buffctrl.
                    if (DBAccess.BRATANIA.ClsGlobal.isOldver)
                    {
                        length = clsDownLoadIntf.listener(buffctrl);
                    }
                    else
                    {
                        length = clsDownLoadIntf.listener2(buffctrl);
                    }


                }
                catch (System.Exception ex)
                {
                    Boundary.EAI.ClsFormInfo.LogError(ex);
                    break;
                }

                if (length > 0)
                {
                    lastreceivetime = DateTime.Now;
                    this.receivedata(buffctrl, length);
                }

                looptime++;
            }

            // Returns to the stopped state and shows the failed-save count, whichever way the loop
            // ended.
            setStateMode(false);
            this.toolStripStatusLabel1.Text = this.errorinsertcount.ToString();

        }

        private void tsbtnDownload_ButtonClick(object sender, EventArgs e)
        {
            // Clicking the button part opens the same drop-down as the arrow.
            this.tsbtnDownload.ShowDropDown();
        }

        private void tsmiImportFileBills_Click(object sender, EventArgs e)
        {
            importFile(ClsFileFormatControl.FILEBILLS);
        }

        /// <summary>
        /// Builds a bill data file through datacontrol and sends it with BillDataDownloadCMD. A
        /// positive record count goes on, 0 means no data, and a negative count means a build
        /// error. A command answer of 0 sends the file and -2 means no data. A failed directory
        /// creation is only reported, and the build is still tried.
        /// </summary>
        private void DownloadBillData(string filename, string info, int type, Control.STK.ClsHXDataControl datacontrol)
        {
            if (!Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);

                }
                catch (System.Exception ex)
                {
                    ShowInfo("创建目录失败");
                    Boundary.EAI.ClsFormInfo.LogError(ex);
                    Boundary.EAI.ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
            }


            int nrecord = 0;

            nrecord = datacontrol.getBillDataFile(true, type, filename);

            if (nrecord > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (nrecord == 0)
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
                return;

            ShowInfo(info);
            Application.DoEvents();
            System.Threading.Thread.Sleep(2000);


            int checkreceive = -1;

         
            checkreceive = clsDownLoadIntf.BillDataDownloadCMD(filename);

            if (checkreceive == 0)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                downloadfile(filename);
                return;

            }
            else if (checkreceive == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;

 
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;

            }
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {

        }

        private void tsmiDiffQuery_Click(object sender, EventArgs e)
        {
            // An open diff query form is closed before a new modal one is shown.
            if (this.pfrmDiffQuery != null && !this.pfrmDiffQuery.IsDisposed)
            {
                this.pfrmDiffQuery.Close();

                this.pfrmDiffQuery = null;
            }

            this.pfrmDiffQuery = new Boundary.EAI.frmDiffQuery();
            this.pfrmDiffQuery.ShowDialog();
        }

        /// <summary>
        /// While the link is open (stop button enabled), it resends the first 3 bytes of the open
        /// code three times, 300 ms apart, and adds a resend row. That row is added even outside
        /// develop mode.
        /// </summary>
        private void timerReset_Tick(object sender, EventArgs e)
        {

            //60分钟发出一次命令

            if (this.tsbtnClose.Enabled)
            {
                byte[] openBuffer = new byte[5];
                Cls787RealTimeControl.GetOpenCode(openBuffer);
                for (int i = 0; i < 3; i++)
                {
                    this.serialPort1.Write(openBuffer, 0, 3);
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        this.ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(openBuffer, 3));
                    }
                    System.Threading.Thread.Sleep(300);
                    Application.DoEvents();
                }

                this.ShowTestInfo("重发命令");
            }

        }

        private void tsmiUpdateLIB_Click(object sender, EventArgs e)
        {
            // Library update: passes a nonzero type, which on the 9800 system selects command 146.
            downloadprogramandlib(1);
        }

        private void tsmiDownloadProgram_Click(object sender, EventArgs e)
        {
            downloadprogramandlib(0);
        }

        private void tsmiDownloadLocalBill_Click(object sender, EventArgs e)
        {
            // Local bill download. 158 is passed as both command and data type, and
            // DownloadBaseData sends that data type to get_BillFile.
            DownloadBaseData(158, Control.STK.ClsFileFormatControl.FILEBILLS, true,
                158, Control.STK.ClsFileFormatControl.FILEBILLS + ".DLF");
        }

        private void tsmiImportFileVendor_Click(object sender, EventArgs e)
        {
            importFile(ClsFileFormatControl.FILEVENDOR);
        }

        private void tsmiImportFileUsers_Click(object sender, EventArgs e)
        {
            importFile(ClsFileFormatControl.FILEUSERS);
        }

        private void tsmiDownloadLocalVendor_Click(object sender, EventArgs e)
        {

            this.DownloadBaseData(157, ClsFileFormatControl.FILEVENDOR, true, 157, ClsFileFormatControl.FILEVENDOR + ".DLF");
        }

        private void tsmiDownloadLocalUsers_Click(object sender, EventArgs e)
        {
            this.DownloadBaseData(154, ClsFileFormatControl.FILEUSERS, true, 154, ClsFileFormatControl.FILEUSERS+ ".DLF");
        }

        private void tsmiDownloadDBVendor_Click(object sender, EventArgs e)
        {
            this.DownloadBaseData(157, ClsFileFormatControl.FILEVENDOR, false, 157, ClsFileFormatControl.FILEVENDOR + ".DLF");
        }

        private void tsmiDownloadDBUsers_Click(object sender, EventArgs e)
        {
            this.DownloadBaseData(154, ClsFileFormatControl.FILEUSERS, false, 154, ClsFileFormatControl.FILEUSERS + ".DLF");
        }

        /// <summary>
        /// Builds one base-data file, named after the file type, in the send directory and sends it
        /// with command CMD_TYPE. All callers pass the same byte for CMD_TYPE and DATA_TYPE. The
        /// database items open the software database first; bills (158) are built by get_BillFile.
        /// </summary>
        private void DownloadBaseData(byte CMD_TYPE, string filetype, bool isLocal, byte DATA_TYPE, string sfilename)
        {
            // Only database downloads connect first; local downloads build from local data.
            if (!isLocal)
            {
                this.openconnect();
            }

            // filename holds the send directory and pathinfo the full file path; the file builders
            // receive both.
            string filename = DBAccess.BRATANIA.ClsGlobal.ssFileSendDir;

            string pathinfo = filename + "\\" + sfilename;

            int nfilerecord = 0;
            if (DATA_TYPE == 158)
            {
                nfilerecord = objDataQueryControl.get_BillFile(DATA_TYPE, filetype, isLocal, filename, pathinfo);
            }
            else
            {
                nfilerecord = objDataQueryControl.get_BaseFile(DATA_TYPE, filetype, isLocal, filename, pathinfo);
            }

            // A positive record count goes on, 0 means no data, and a negative count means the
            // file could not be built.
            if (nfilerecord > 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (nfilerecord == 0)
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
                return;


            Application.DoEvents();
            System.Threading.Thread.Sleep(2000);


            int checkreceive = -1;
            // 0 sends the file after a 500 ms pause, -2 means the terminal reports no data, and
            // anything else is an error answer.
            checkreceive = clsDownLoadIntf.DownloadCMD(pathinfo, CMD_TYPE);

            if (checkreceive == 0)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                downloadfile(pathinfo);
                return;

            }
            else if (checkreceive == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
                return;

            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;

            }

        }


        

        private void tsmiDownloadLocalStorage_Click(object sender, EventArgs e)
        {
            DownloadBaseData(155, ClsFileFormatControl.FILESTOCK, true, 155, ClsFileFormatControl.FILESTOCK + ".DLF");
        }

        private void tsmiDownloadDBStorage_Click(object sender, EventArgs e)
        {

            DownloadBaseData(155, ClsFileFormatControl.FILESTOCK, false, 155, ClsFileFormatControl.FILESTOCK + ".DLF");
        }

        private void tsmiImportFileStorage_Click(object sender, EventArgs e)
        {
            importFile(ClsFileFormatControl.FILESTOCK);
        }

        private void tsmiImportFileCustomer_Click(object sender, EventArgs e)
        {
            importFile(ClsFileFormatControl.FILECUSTOMER);
        }

        /// <summary>
        /// Shared import for bills, vendors, users, storage and customers. Once a file is chosen,
        /// the existing data of that type is deleted, the file is imported, and the returned
        /// message is shown. Cancelling the dialog leaves the data untouched.
        /// </summary>
        private void importFile(string filetype)
        {
            string sfilename = string.Empty;

            if (System.Windows.Forms.DialogResult.OK != this.ofdCommodity.ShowDialog())
            {
                return;
            }

            sfilename = this.ofdCommodity.FileName;

            Control.STK.ClsDataControl pcontrol = new ClsDataControl();
            //delete data
            pcontrol.DeleteData(filetype);
            ShowInfo(BRATENO.Properties.Resources.rsImportStart);

            string smsg;
            smsg = pcontrol.importdata(filetype, sfilename);
            ShowInfo(smsg);
        }

        private void tsmiDownloadLocalCustomer_Click(object sender, EventArgs e)
        {
            DownloadBaseData(156, ClsFileFormatControl.FILECUSTOMER, true, 156, ClsFileFormatControl.FILECUSTOMER + ".DLF");
        }

        private void tsmiDownloadDBCustomer_Click(object sender, EventArgs e)
        {
            DownloadBaseData(156, ClsFileFormatControl.FILECUSTOMER, false, 156, ClsFileFormatControl.FILECUSTOMER + ".DLF");
        }

        private void tsmiDownloadDBBill_Click(object sender, EventArgs e)
        {
            DownloadBaseData(158, Control.STK.ClsFileFormatControl.FILEBILLS, false,
                158, Control.STK.ClsFileFormatControl.FILEBILLS + ".DLF");
        }
    }
}
