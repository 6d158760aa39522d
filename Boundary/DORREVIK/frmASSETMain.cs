/*
 * Main window that takes scan and query packets from a device and answers them. Packets arrive
 * either from the serial port, where serialPort_DataReceived reads one stable burst on a
 * background thread, or from the USB link, which tsmiUpUSBData_Click polls on the UI thread; both
 * paths feed receivedata. receivedata classifies each packet and either builds a reply from the
 * per-channel state in psLastSerial or turns the packet into a ClsScanInfo for insertdata.
 * insertdata cleans the record, saves it to the database and/or a local backup as ClsGlobal flags
 * say, can type it out as keystrokes, and adds a row to listView2. The remaining handlers build
 * and send goods, index and program files to the device, switch the UI language, and open the
 * setup, query and about dialogs. frmMain_Load must fill psLastSerial before any packet is
 * handled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using System.Globalization;
using System.Resources;
using DBAccess;
using DBAccess.BRATANIA;
using Control.DORREVIK;
using Boundary.EAI;
using Entity.STK;
using Control.STK;
using Boundary.STK;

namespace Boundary.DORREVIK
{
    public partial class frmASSETMain : Form
    {
        #region 声明变量
        //程序级常数
        private const int ReadLength = 1024;    //调用API的读数据缓存大小
        /// <summary>
        /// Size of one chunk of query result data per reply packet. The number of packets is
        /// querylen divided by this, rounded up: for example, querylen 120 gives 3 packets of 52,
        /// 52 and 16 bytes.
        /// </summary>
        private const int USBDATALength = 52;
        //程序级变量
        private sLastSerial[] psLastSerial = new sLastSerial[100];
        /// <summary>
        /// Parses scan data packets in receivedata and builds the goods data and index files in
        /// DownloadGoods.
        /// </summary>
        private ClsASSETRealTimeControl objRealTimeControl = new ClsASSETRealTimeControl();
        private AboutUS pAboutWMS;
        private FrmParameterCYTATRO pFrmParameter;
        private frmASSETQuery pfrmQuery;
        private frmGoodsQuery2 pfrmGoodsQuery2;
        /// <summary>
        /// Recreated by each openconnect call that runs with isInsertSoftwareDB set.
        /// </summary>
        private ISTKSaveDBInterface iSaveDB;
        /// <summary>
        /// Counts start packets. CloseonError resets it to 0 and m_nEndFlag to 1.
        /// </summary>
        private int m_nStartFlag;
        private int m_nEndFlag;
        /// <summary>
        /// Set to true just before the USB listen loop in tsmiUpUSBData_Click. The loop ends once
        /// this is false or after 5 seconds without data.
        /// </summary>
        private bool threadrunflag = false;
        private ClsFormProcess2 pClsFormProcess;
        /// <summary>
        /// Holds 0 when the thread culture is zh-CN, or after a switch to Chinese, and 1 for
        /// English. ApplyResource uses it to pick the window title source.
        /// </summary>
        private int languagetype = 0;
        private int receivetype = 0;
        /// <summary>
        /// Counts records marked bUseFlag "N" in insertdata. tsmiUpUSBData_Click resets it at the
        /// start of an upload and shows it in toolStripStatusLabel1 at the end.
        /// </summary>
        private int errorinsertcount = 0;
        /// <summary>
        /// While this is false, AttemptConnection asks clsDownLoadIntf to open the USB link on
        /// every call.
        /// </summary>
        private bool hasConnected;

        /// <summary>
        /// Per-channel state used to spot repeated packets and to resend or continue query replies.
        /// Because this is a struct held in an array, code must change fields through
        /// psLastSerial[i].field; a copy taken into a local variable would change only the copy.
        /// </summary>
        struct sLastSerial
        {
            public byte cPosID;
            /// <summary>
            /// Serial number of the last data packet on this channel. Together with sOPTime it
            /// decides whether a packet is a repeat. It starts at -1.
            /// </summary>
            public int nLastSerial;
            public string sOPTime;

            /// <summary>
            /// Sequence number of the last query answered. A query with the same sequence is either
            /// a retransmit, which gets SendData resent, or the next packet request for a paged
            /// result.
            /// </summary>
            public int nLastQuerySerial;
            /// <summary>
            /// Reply buffer of 128 bytes, created the first time a query is handled. Only the first
            /// returnlen bytes are valid and sent.
            /// </summary>
            public byte[] SendData;
            /// <summary>
            /// Query result bytes, allocated with ReadLength bytes the first time they are needed.
            /// The first querylen bytes are sent in chunks of USBDATALength.
            /// </summary>
            public byte[] QueryDatas;
            /// <summary>
            /// Last packet byte sent: the high nibble holds the total packet count and the low
            /// nibble the packet index. frmMain_Load sets it to 0xff.
            /// </summary>
            public byte packageType;
            public int returnlen;
            public int querylen;
            public DataTable dtData;
            public int recordcount;
            public int recordno;  
        }
        #endregion

        #region 版权信息
        /// <summary>
        /// Returns the Trademark of the first AssemblyTrademarkAttribute, or an empty string if
        /// there is none. ApplyResource uses it as the window title in English mode.
        /// </summary>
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

        /// <summary>
        /// Uses the first AssemblyTitleAttribute when its text is not empty. Otherwise it falls
        /// back to the assembly file name without extension, taken from CodeBase.
        /// </summary>
        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
                // If there is at least one Title attribute
                if (attributes.Length > 0)
                {
                    // Select the first one
                    System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                    // If it is not an empty string, return it
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }
        #endregion

        public frmASSETMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets which toolbar and menu items are visible, reloads parameters, and sets
        /// ClsGlobal.isInsertDB to false on every call. After load, shown or a confirmed setup,
        /// insertdata therefore skips its database save unless other code sets the flag again, and
        /// for most customers records are then marked "N".
        /// </summary>
        private void setShowMenu()
        {            
            tsmiLanguage.Visible = false;
            tsbtnDownload.Visible = true;
            tsBtnQuery.Visible = true;
            tsbtnReceiveUSB.Visible = true;            
            tsmiGoodsQuery.Visible = false;
            tsmiUpUSBData.Visible = false;
            tsmiDownloadBill.Visible = false;
            tsmiDownloadPDS.Visible = false; 

            // The refresh has to run before isInsertSoftwareDB is read below, so the menu follows
            // the newly loaded settings.
            ClsParameterControl.Freshvalues();
            ClsParameterControl.FreshGlobalValues();
            ClsGlobal.isInsertDB = false;

            // Exactly one of the two goods-download entries is shown: the database one when
            // isInsertSoftwareDB is set, the local one when it is not.
            tsmiDownloadDB.Visible = ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadLocal.Visible = !ClsGlobal.isInsertSoftwareDB;          
        }

        /// <summary>
        /// Startup handler. It copies defaults from the image resources into ClsGlobal, sets the
        /// tray icon and skin, resets every channel slot, picks the language from the thread
        /// culture, and then sets menus and toolbar state.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {

            ClsGlobal.defaultSystemNo = BRATENO.Properties.ImgResources.rsSystemNo;
            ClsGlobal.defaultCustomer = BRATENO.Properties.ImgResources.rsSystemCustomer;
            ClsGlobal.appicon = BRATENO.Properties.ImgResources.form_Icon;
            notifyIcon1.Icon = ClsGlobal.appicon;
            // The form-process helper is created only once, even if Load runs again.
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            skinEngine1.SkinFile = ClsGlobal.defaultSkinName;

            //界面变量
            #region 变量
            for (int i = 0; i < 100; i++)
            {
                psLastSerial[i].cPosID = (byte)i;
                psLastSerial[i].nLastSerial = -1;

                psLastSerial[i].nLastQuerySerial = -1;
                psLastSerial[i].returnlen = 0;
                psLastSerial[i].querylen=0;
                psLastSerial[i].packageType = 0xff;
                psLastSerial[i].recordcount = 0;
                psLastSerial[i].recordno = -1;              
            }
            #endregion
            listView2.Items.Clear();

            // A zh-CN culture uses the invariant UI culture, which loads the neutral Chinese
            // resources. Every other culture switches to "en" and hides the Help menu.
            if (Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("zh-cn")>=0){
                languagetype = 0;
                helpToolStripMenuItem.Visible = true;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("");
                ClsGlobal.AppCultureInfo = new CultureInfo("");
            }else{
                languagetype = 1;
                helpToolStripMenuItem.Visible = false;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                ClsGlobal.AppCultureInfo = new CultureInfo("en");                
            }
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;

            // Chinese keeps the assembly title. English runs the full language switch, which
            // reapplies resources and uses the trademark as the title.
            if (languagetype ==0)
            {               
                this.Text = AssemblyTitle;
            } else {
                tsmiEnglish_Click(null,null);
            }

            // setShowMenu runs after the language switch, so the visibility it sets is applied
            // last. setStateMode(false) then enables the toolbar and shows "ready".
            setShowMenu();

            setStateMode(false);

            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();

        }

        /// <summary>
        /// Hides the window and shows the tray icon with a balloon tip. The tip's argument is a
        /// timeout in milliseconds.
        /// </summary>
        private void MinimizeForm(){          
            this.Hide();
            notifyIcon1.Visible = true;
            notifyIcon1.ShowBalloonTip(30); 
        }

        /// <summary>
        /// Goes through tsbtnExit_Click, so the same close confirmation in frmMain_FormClosing
        /// applies.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsbtnExit_Click(sender, e);
        }

        /// <summary>
        /// Closes any About window still open, then shows a new one modally.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pAboutWMS != null)
            {
                if (!pAboutWMS.IsDisposed)
                {
                    pAboutWMS.Close();
                    pAboutWMS = null;
                }
            }
            pAboutWMS = new AboutUS();
            pAboutWMS.ShowDialog();
        }

        /// <summary>
        /// Does nothing unless isInsertSoftwareDB is set. For software names that do not start with
        /// "WEB" it creates ClsGlobal.objDataConnect once, reuses it on later calls, and opens the
        /// connection on each call. defaultUsedSoftware must be at least three characters long,
        /// because Substring(0, 3) throws otherwise.
        /// </summary>
        private void openconnect()
        {
            if (ClsGlobal.isInsertSoftwareDB)
            {
                if (!ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
                {
                    if (ClsGlobal.objDataConnect == null)
                    {
                        toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDB;

                        ClsGlobal.objDataConnect = new ClsDataConnect();
                        if (ClsGlobal.objDataConnect == null)
                        {
                            toolStripStatusLabel3.Text = "";
                            ShowInfo(BRATENO.Properties.Resources.rsConnectDBFail);
                            return;
                        }
                        toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsConnectDBSuccess;
                    }
                    ClsGlobal.objDataConnect.OpenConnection();
                }
                iSaveDB = DataAccess.CreateDORREVIKSaveDBInterface();
            }
        }

        /// <summary>
        /// isOn is true only during a USB upload. It disables every toolbar action and the tray
        /// Exit entry, so no second transfer can start and the window cannot be closed while the
        /// polling loop runs. The tray Accept entry follows the receive button's enabled state.
        /// </summary>
        private void setStateMode(bool isOn)
        {
            tsbtnDownload.Enabled = !isOn;
            tsbtnSystemSetup.Enabled = !isOn;
            tsBtnQuery.Enabled = !isOn;
            tsbtnExit.Enabled = !isOn;
            tsbtnReceiveUSB.Enabled = !isOn;

            tsmiShow.Visible = true;
            tsmiAccept.Visible = tsbtnReceiveUSB.Enabled;
            tsmiExit.Visible = !isOn;

            this.toolStripProgressBar1.Visible = false;
            if (!isOn)
            {
                this.toolStripStatusLabel3.Text = "ready";
            }
            else
            {
                this.toolStripStatusLabel3.Text = "start...";
            }
        }

        #region 系统菜单操作

        /// <summary>
        /// 退出程序
        /// </summary>
        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which asks for confirmation. If the user confirms,
            // FormClosed ends the process.
            this.Close();
        }
        //清除数据
        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            listView2.Items.Clear();
        }


        /// <summary>
        /// Exposes the serial component. A port assigned through the setter gets no DataReceived
        /// handler from this class; only the designer wires one to the original port.
        /// </summary>
        public SerialPort SerialPort
        {
            get { return serialPort1; }
            set { serialPort1 = value; }
        }

        /// <summary>
        /// Sets 8 data bits, no parity, one stop bit and no handshake, then applies the configured
        /// port and baud rate. ParityReplace is the byte 63, the '?' character. The port name is
        /// assigned only when it differs, because setting PortName on an open port throws.
        /// </summary>
        private void InitializeSerialPort()
        {

            serialPort1.DataBits = 8;
            serialPort1.DiscardNull = false;
            serialPort1.DtrEnable = false;
            serialPort1.Handshake = Handshake.None;
            serialPort1.Parity = Parity.None;
            serialPort1.ParityReplace = Convert.ToByte("63");
            serialPort1.RtsEnable = false;
            serialPort1.StopBits = StopBits.One;

            if (!serialPort1.PortName.Equals(ClsGlobal.defaultComPort))
            {
                serialPort1.PortName = ClsGlobal.defaultComPort;
            }
            serialPort1.BaudRate = ClsGlobal.defaultBaudRate;

        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView2.Items.Clear();
    
        }

        /// <summary>
        /// The context menu's Clear All uses the same list clear as the toolbar button.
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

        #endregion



        #region 串口处理
        /// <summary>
        /// SerialPort raises this event on a worker thread, so every UI update further down goes
        /// through Invoke. It waits until the byte count stops growing, then reads the whole burst.
        /// A burst shorter than ReadLength goes to receivedata; a larger one is drained and
        /// dropped.
        /// </summary>
        public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // If IsOpen throws, the exception goes to CloseonError and the method still goes on to
            // read.
            try
            {
                if (serialPort1.IsOpen==false)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                CloseonError(ex);
            }

            byte[] bytValue = new byte[ReadLength];//读到数据缓存空间
            int nBytesCount2 = ReadLength;//读到数据长度

            try
            {
                // Polls BytesToRead every 10 ms until two readings agree. For example, 30 bytes
                // followed by 52 bytes 10 ms later needs one more 10 ms wait before 52 is taken as
                // complete.
                while (true)
                {
                    nBytesCount2 = serialPort1.BytesToRead;
                    System.Threading.Thread.Sleep(10);
                    if (nBytesCount2 == serialPort1.BytesToRead) { break; }
                }
            }
            catch (Exception ex)
            {
                CloseonError(ex);
                return;
            }

            try
            {
                // An oversized burst is read and discarded. For 2500 bytes: the first 1024 go into
                // bytValue, and the remaining 1476 are read as 1024 and 452 into bytRet and thrown
                // away. Only develop mode shows the first 1024.
                if (nBytesCount2 >= ReadLength)
                {
                    int nLeftData = nBytesCount2;

                    nBytesCount2 = serialPort1.Read(bytValue, 0, ReadLength);

                    nLeftData = nLeftData - nBytesCount2;

                    byte[] bytRet = new byte[ReadLength];

                    while (nLeftData > 0)
                    {
                        if (nLeftData > ReadLength)
                        {
                            serialPort1.Read(bytRet, 0, ReadLength);
                            nLeftData = nLeftData - ReadLength;
                        }
                        else
                        {
                            serialPort1.Read(bytRet, 0, nLeftData);
                            nLeftData = 0;
                        }
                    }
                    if (ClsGlobal.isDevelop)
                    {

                        ShowTestInfo("丢弃:" + nBytesCount2.ToString() + ";" + ClsBitDataControl.GetAsciiString(bytValue, nBytesCount2));
                    }
                    return;
                }
                else
                {
                    // Reads exactly the stable count into bytValue. This is below ReadLength, so
                    // it fits.
                    nBytesCount2 = serialPort1.Read(bytValue, 0, nBytesCount2);
                }
            }
            catch (Exception ex)
            {
                CloseonError(ex);
                return;
            }

            receivedata(bytValue, nBytesCount2);
        }
        #endregion
        /// <summary>
        /// Called from the serial worker thread and from the USB loop on the UI thread. It works in
        /// two stages. First CheckData sorts out control packets, which return early. Then the
        /// flag, XORed with COMMUNICATIONMODE_UP, selects a serial data packet or a query; if
        /// nothing matches, the flag XORed with COMMUNICATIONMODE_DOWN selects a USB data packet.
        /// </summary>
        private void receivedata(byte[] data, int nBytesCount)
        {
            //显示收到的信息;
            if (ClsGlobal.isDevelop)
            {
                ShowTestInfo("收到数据:" + nBytesCount.ToString() + ";"+ClsBitDataControl.GetAsciiString(data,nBytesCount));
            }

            int nFlag=0;

            nFlag = ClsRealTimeControl.CheckData(data,nBytesCount);
            bool bExit = true;
            // Start, close, error, scan, goods-query and next-query flags all end processing here.
            // QUERY_FLAG and any unlisted flag continue to the mode switches.
            switch (nFlag)
            {
                case (int)enum_AnalyseDataResult_Flag.SEND_START_FLAG:
                    m_nStartFlag++;
                    break;
                case (int)enum_AnalyseDataResult_Flag.SEND_CLOSE_FLAG:
                    m_nEndFlag++;

                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("SHTP_CLOSE:" + m_nEndFlag.ToString());
                    }
                    break;
               case (int)enum_AnalyseDataResult_Flag.SEND_ERROR_FLAG:
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo("验证失败");
                        }
                        break;
                    }
               case (int)enum_AnalyseDataResult_Flag.SCAN_DATA_FLAG: break;
               case (int)enum_AnalyseDataResult_Flag.QUERY_FLAG: bExit = false; break;
               case (int)enum_AnalyseDataResult_Flag.QUERYGOOD_FLAG: break;
               case (int)enum_AnalyseDataResult_Flag.QUERYNEXT_FLAG: break;
               default: bExit = false; break;            
            }

            if (bExit) return;

            int nType=0;
            int nRetType = 0;
            // Keeps only the low byte of the CheckData result for the mode comparisons.
            byte nscancode = (byte)nFlag;
            byte btemp;
            nscancode ^= (byte)enum_BackGround.COMMUNICATIONMODE_UP;
            {
                bExit = true;
                string sbarcode=string.Empty;
                string sSelfID=string.Empty;
                string sBill=string.Empty;
                string sbatch=string.Empty;
                string smachine=string.Empty;
                string sexpire=string.Empty;
                int nposid = 0;
                uint nseq = 0;
                int nInputType = 0;

                switch (nscancode)
                {
                    // Serial data packet. AnalyseData fills a 4-byte acknowledgement, which is
                    // written back before the repeat check. The device is therefore acknowledged
                    // even for a repeat or for a packet that fails the check.
                    case (byte)enum_BackGround.COMMUNICATIONMODE_DATA:
                        {
                            byte[] returndata = new byte[4];
                            ClsScanInfo Aobj = new ClsScanInfo();
                            Aobj.nPort = ClsGlobal.defaultComPort;
                            bool bCheck = false;
                            bCheck=objRealTimeControl.AnalyseData(data, nBytesCount, false, returndata, ref Aobj.cBarcode, ref Aobj.cSelfID, ref Aobj.cBill, ref Aobj.nAmount, ref Aobj.nOrginType, ref Aobj.nChannel, ref Aobj.nSerial, ref Aobj.cOPTime);
                           
                            
                            try
                            {
                                serialPort1.Write(returndata, 0, 4);                            
                            }
                            catch (Exception ex)
                            {
                                CloseonError(ex);
                            }
                            // Folds out-of-range channels into slot 1. For example, channel 150
                            // shares slot 1 with channel 1.
                            if (Aobj.nChannel > 99)
                            {
                                Aobj.nChannel=1;
                            }
                            Aobj.dtReceive = System.DateTime.Now;
                            // A packet with the same serial and the same operation time as the
                            // last one on its channel is a repeat. Outside develop mode it is
                            // dropped; in develop mode it is shown and then processed as usual.
                            if ((psLastSerial[Aobj.nChannel].nLastSerial == (int)Aobj.nSerial) && (psLastSerial[Aobj.nChannel].sOPTime == Aobj.cOPTime))
                            {
                                if (!ClsGlobal.isDevelop)
                                {
                                    break;
                                }
                                this.ShowRepeatInfo((int)Aobj.nSerial);
                            }
                            // The slot is updated before the validity check, so a packet that
                            // fails the check still becomes the last key seen for its channel.
                            psLastSerial[Aobj.nChannel].nLastSerial =(int)Aobj.nSerial;
                            psLastSerial[Aobj.nChannel].sOPTime = Aobj.cOPTime;
                            // A failed check stops processing; develop mode also shows it.
                            if (!bCheck)
                            {
                                if (ClsGlobal.isDevelop) this.ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                                break;
                            }

                            // insertdata moves itself onto the UI thread when needed.
                            insertdata(Aobj);        
                        } break;
                    #region 客户端上行数据的查询
                    // Query from the device. AnalyseQueryData3 writes the reply header into
                    // returndata and returns its length, which must be at most 4, the size of that
                    // buffer, because the header is copied from it below.
                    case (int)enum_BackGround.COMMUNICATIONMODE_QUERYID:
                        {                           
                            byte[] returndata = new byte[4];
                            nType = 0;
                            nseq = 0;
                            nposid = 0;
                            nInputType = 0;
                            int nret = 0;

                            int sendData = ClsRealTimeControl.AnalyseQueryData3(data,nBytesCount,returndata,ref sbarcode,ref sSelfID,ref sbatch,ref nType,ref nRetType,ref nposid,ref nseq,ref sexpire,ref smachine,ref sBill,ref nInputType);

                            if (nposid > 99)
                            {
                                nposid = 1;
                            }
                            // From here on, nscancode holds the packet byte sent by the device:
                            // the high nibble is the total packet count and the low nibble the
                            // packet index.
                            nscancode = (byte)nRetType;
                            //界面数据变化  下发的数据需要作相应的变化;
                            if ((psLastSerial[nposid].nLastQuerySerial == (int)nseq) &&
                                 (nType != (int)enum_BackGround.PACKAGETYPE_ERROR) &&
                                 (nType != (int)enum_BackGround.PACKAGETYPE_NOEXISTDATA) &&
                                 (nType != (int)enum_BackGround.PACKAGETYPE_EXISTDATA) &&
                                 (nType != (int)enum_BackGround.PACKAGETYPE_QUERYINFOEND) &&
                                 (nType != (int)enum_BackGround.PACKAGETYPE_TIMEUP)
                                 )
                            {
                                if (ClsGlobal.isDevelop)
                                {
                                    this.ShowRepeatInfo((int)nseq);
                                    ShowTestInfo("发送保留数据:" + psLastSerial[nposid].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nposid].SendData, psLastSerial[nposid].returnlen));
                                }
                                try
                                {
                                    serialPort1.Write(psLastSerial[nposid].SendData, 0, psLastSerial[nposid].returnlen);
                                }
                                catch (Exception ex)
                                {
                                    CloseonError(ex);
                                }
                                break;
                            }
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("包标识:" + nscancode.ToString());
                                ShowTestInfo("序列号:" + nseq.ToString());
                            }
                            // Keeps the new header at the start of the channel's reply buffer.
                            // returnlen marks where the type, sequence and packet bytes will be
                            // appended.
                            if (psLastSerial[nposid].SendData == null)
                            {
                                psLastSerial[nposid].SendData = new byte[128];
                            }
                            for (nret = 0; nret < sendData; nret++)
                            {
                                psLastSerial[nposid].SendData[nret] = returndata[nret];
                            }
                            psLastSerial[nposid].returnlen = sendData;


                            #region 读
                            switch (nType)
                            {
                                #region 商品信息
                                // Builds the goods reply from empty strings and zero prices.
                                // ReturnGoodsInfo sets the reply length, then control goes to the
                                // send case.
                                case (int)enum_BackGround.PACKAGETYPE_GOODSINFO:
                                    {                                       
                                        string strDescription = string.Empty;
                                        string strStandard = string.Empty;
                                        string strCateName = string.Empty;
                                        double dcPrice = 0;
                                        double dcgPrice = 0;
                                        double dcifPrice = 0;

                                        psLastSerial[nposid].returnlen = Control.DORREVIK.ClsRealTimeControl.ReturnGoodsInfo(psLastSerial[nposid].SendData, sendData,strDescription,strStandard,strCateName,dcPrice,dcgPrice,dcifPrice);
                                       
                                    }  

                                    goto case (int)enum_BackGround.SEND_QUERYDATA_FLAG;   
                                #endregion//商品信息
                                #region 查询数据
                                // Result-bearing reply types. These compute the packet byte,
                                // append three bytes to the header, and then add one chunk of
                                // QueryDatas if the packet index is not zero.
                                case (int)enum_BackGround.PACKAGETYPE_ERROR:
                                case (int)enum_BackGround.PACKAGETYPE_NOEXISTDATA:
                                case (int)enum_BackGround.PACKAGETYPE_EXISTDATA:
                                case (int)enum_BackGround.PACKAGETYPE_QUERYINFOEND:
                                case (int)enum_BackGround.PACKAGETYPE_TIMEUP:
                                    {                                        
                                        // A new sequence starts at packet 1 of the total. For
                                        // example, querylen 120 gives 3 packets, so the byte is
                                        // 3*16+1 = 49 (0x31); no data gives 0. The cast keeps 8
                                        // bits, so 16 or more packets (querylen over 780) do not
                                        // fit: 16 packets gives 257, stored as 1.
                                        if (psLastSerial[nposid].nLastQuerySerial != (int)nseq)
                                        {
                                            if (psLastSerial[nposid].QueryDatas == null)
                                            {
                                                psLastSerial[nposid].QueryDatas = new byte[ReadLength];
                                            }

                                            if (ClsGlobal.isDevelop)
                                            {
                                                ShowTestInfo("查询数据长度:" + psLastSerial[nposid].querylen.ToString());
                                                ShowTestInfo("查询数据:" + ClsBitDataControl.GetAsciiString(psLastSerial[nposid].QueryDatas, psLastSerial[nposid].querylen));
                                            }

                                            int nlength = psLastSerial[nposid].querylen / USBDATALength;
                                            if (psLastSerial[nposid].querylen % USBDATALength > 0)
                                            {
                                                nlength++;
                                            }
                                            if (nlength == 0)
                                            {
                                                nscancode = 0;
                                            }
                                            else
                                            {
                                                nscancode = (byte)((nlength * 16) + 1);
                                            }

                                        }
                                        else
                                        {
                                            // The same sequence with packet byte 0 restarts at
                                            // packet 1. Any other byte moves to the next index.
                                            if (nscancode == 0)
                                            {
                                                int nlength = psLastSerial[nposid].querylen / USBDATALength;
                                                if (psLastSerial[nposid].querylen % USBDATALength  > 0)
                                                {
                                                    nlength++;
                                                }
                                                if (nlength == 0)
                                                {
                                                    nscancode = 0;
                                                }
                                                else
                                                {
                                                    nscancode = (byte)((nlength * 16) + 1);
                                                }
                                            }
                                            else
                                            {
                                                // Compound shifts on a byte cast back to byte, so
                                                // <<=4 then >>=4 leaves the low nibble. For 0x31,
                                                // the position is 1 and the package count is 3.
                                                btemp = nscancode;
                                                btemp <<=4;
                                                btemp >>=4;
                                                int nposition=btemp;;
                                                btemp = nscancode;
                                                btemp >>=4;
                                                int npackage = btemp;
                                                // Once the last packet has already been requested
                                                // (index equals total), the method returns without
                                                // sending a reply.
                                                if (npackage <= nposition)
                                                {
                                                    return;
                                                }
                                                nposition++;
                                                // Moves to the next packet. For example, 0x31
                                                // becomes 0x32.
                                                nscancode = (byte)( npackage * 16 + nposition );
                                            }
                                        }

                                        if (ClsGlobal.isDevelop)
                                        {
                                            ShowTestInfo("处理后包标识:" + nscancode.ToString());
                                        }

                                        // Appends the type byte, the low byte of the sequence and
                                        // the packet byte after the header. With a 4-byte header,
                                        // returnlen becomes 7. The type byte gets its top bit
                                        // flipped when nInputType is 1.
                                        nret = psLastSerial[nposid].returnlen;
                                        if (nInputType == 1)
                                        {
                                            psLastSerial[nposid].SendData[nret] = (byte)nType;
                                            psLastSerial[nposid].SendData[nret] ^= (byte)0x80;
                                        }else
                                        {
                                            psLastSerial[nposid].SendData[nret] = (byte)nType;
                                        }
                                        
                                        nret++;
                                        psLastSerial[nposid].SendData[nret] = (byte)nseq;
                                        nret++;
                                        psLastSerial[nposid].SendData[nret] = nscancode;
                                        nret++;

                                       psLastSerial[nposid].returnlen = nret;

                                       psLastSerial[nposid].packageType = nscancode;

                                       // nType is reused here to mean the packet index and
                                       // nRetType the packet total. Index 0 means there is no
                                       // data, so only the header is sent.
                                       btemp = nscancode;
                                       btemp <<= 4;
                                       btemp >>= 4;
                                       nType = btemp;
                                       btemp = nscancode;
                                       btemp >>= 4;
                                       nRetType = btemp;
                                       if (nType == 0)
                                       {
                                           goto case (int)enum_BackGround.SEND_QUERYDATA_FLAG;
                                       }
                                       int nLeftDataCount = 0;

                                       // Every packet but the last carries a full 52 bytes, and
                                       // the last carries the rest. For querylen 120, index 1
                                       // copies 52 bytes from offset 0, and index 3 copies 120 -
                                       // 104 = 16 bytes from offset 104. With a 7-byte prefix this
                                       // stays within the 128-byte buffer.
                                       if (psLastSerial[nposid].querylen > nType * USBDATALength)
                                       {
                                           nLeftDataCount = USBDATALength;
                                       }
                                       else
                                       {
                                           nLeftDataCount = psLastSerial[nposid].querylen - (nType - 1) * USBDATALength;
                                       }

                                       for (int y = 0; y < nLeftDataCount; y++)
                                       {
                                           psLastSerial[nposid].SendData[nret + y] = psLastSerial[nposid].QueryDatas[(nType - 1) * USBDATALength + y];
                                           // Sets the same total on each pass. When the chunk
                                           // count is 0 or less, the loop does not run and
                                           // returnlen keeps the header length.
                                           psLastSerial[nposid].returnlen = nret + nLeftDataCount;
                                       }
                                   
                                       goto case (int)enum_BackGround.SEND_QUERYDATA_FLAG;                                       
                                    }//查询数据
                                #endregion
                                #region 翻页
                                // Paging requests get no reply and do not change nLastQuerySerial.
                                case (int)enum_BackGround.PACKAGETYPE_FORWARD: return;
                                case (int)enum_BackGround.PACKAGETYPE_BACK: return;
                                case (int)enum_BackGround.PACKAGETYPE_FIRST: return;
                                    #endregion
                                #region 发送
                                // Sends the built reply and records the sequence. The next query
                                // with this sequence is then treated as a retransmit or as a
                                // request for the next chunk.
                                case (int)enum_BackGround.SEND_QUERYDATA_FLAG:
                                case (int)enum_BackGround.SEND_AUTO_QUERYDATA_FLAG:
                                case (int)enum_BackGround.SEND_DATA_FLAG:
                                case (int)enum_BackGround.ERROR_FLAG:
                                    try
                                    {
                                        serialPort1.Write(psLastSerial[nposid].SendData, 0, psLastSerial[nposid].returnlen);
                                    }
                                    catch (Exception ex)
                                    {
                                        CloseonError(ex);
                                    }                            
                                    if (ClsGlobal.isDevelop)
                                    {
                                        ShowTestInfo("发送数据:" + psLastSerial[nposid].returnlen.ToString() + ";" + ClsBitDataControl.GetAsciiString(psLastSerial[nposid].SendData, psLastSerial[nposid].returnlen));
                                    }
                                    psLastSerial[nposid].nLastQuerySerial = (int)nseq;
                                    #endregion
                                    break;
                                // Unknown query types get no reply and do not update
                                // nLastQuerySerial.
                                default: return;

                            }
                            #endregion;

                        } break;
                    #endregion
                    #region 客户端上行数据的结束

                    // These mode codes are accepted and ignored. bExit stays true, so the method
                    // returns before the USB stage.
                    case (int)enum_BackGround.SEND_DATA_FLAG:
                    case (int)enum_BackGround.ERROR_FLAG:
                    case (int)enum_BackGround.PACKAGETYPE_ERROR:
                    case (int)enum_BackGround.PACKAGETYPE_NOEXISTDATA:
                    case (int)enum_BackGround.PACKAGETYPE_EXISTDATA:
                    case (int)enum_BackGround.PACKAGETYPE_QUERYINFOEND:
                        break;
                    #endregion
                        
                    // No serial mode matched, so the flag is tried again as a USB code below.
                    default: bExit = false; break;
                }

            }

            if (bExit) return;

            nscancode = (byte)nFlag;
            nscancode ^= (byte)enum_BackGround.COMMUNICATIONMODE_DOWN;

            {
                bExit = true;
                switch (nscancode)
                {
                    // USB data packet. It is handled like the serial data case, but with no
                    // acknowledgement written, nPort set to "USB", and a return on a failed check.
                    case (byte)enum_BackGround.SEND_DATA_FLAG:
                    case (byte)enum_BackGround.COMMUNICATIONMODE_USBDATA:
                        {
                            byte[] returndata = new byte[4];
                            ClsScanInfo Aobj = new ClsScanInfo();
                            Aobj.nPort = "USB";

                            bool bCheck =false;
                            bCheck = objRealTimeControl.AnalyseData(data, nBytesCount, true, returndata, ref Aobj.cBarcode, ref Aobj.cSelfID, ref Aobj.cBill, ref Aobj.nAmount, ref Aobj.nOrginType, ref Aobj.nChannel, ref Aobj.nSerial, ref Aobj.cOPTime);
                          
                            Aobj.dtReceive = System.DateTime.Now;
                            if (Aobj.nChannel > 99)
                            {
                                Aobj.nChannel = 1;
                            }
                            // Same repeat rule as the serial path, sharing the same channel slots.
                            // A serial packet and a USB packet with the same key count as repeats
                            // of each other.
                            if ((psLastSerial[Aobj.nChannel].nLastSerial == (int)Aobj.nSerial) && (psLastSerial[Aobj.nChannel].sOPTime == Aobj.cOPTime))
                            {
                                if (!ClsGlobal.isDevelop)
                                {
                                    break;
                                }
                                this.ShowRepeatInfo((int)Aobj.nSerial);
                            }
                            psLastSerial[Aobj.nChannel].nLastSerial = (int)Aobj.nSerial;
                            psLastSerial[Aobj.nChannel].sOPTime = Aobj.cOPTime;
                            if (!bCheck)
                            {
                                if (ClsGlobal.isDevelop) this.ShowTestInfo(BRATENO.Properties.Resources.rsErrorLength);
                                return;
                            }

                            insertdata(Aobj);
                            
                        } break;
                    default: break;
                }
            }
        }


        #region 信息显示
        private delegate bool CloseonErrorCallback(Exception ex);
        /// <summary>
        /// Resets m_nStartFlag to 0 and m_nEndFlag to 1 and always returns true. The port is left
        /// as it is, and each caller then goes on or returns by itself.
        /// </summary>
        private bool CloseonError(Exception ex)
        {
            m_nStartFlag = 0;
            m_nEndFlag = 1;

            return true;
        }
        /// <summary>
        /// 在消息窗口创建消息项
        /// </summary>
        /// <param name="msg">消息内容</param>
        private delegate bool ShowInfoCallback(string msg);
        /// <summary>
        /// Invoke is synchronous, so a calling worker thread waits until the row is added. The row
        /// fills 9 of the 10 columns: the row index, the message in the barcode column and a
        /// timestamp in the Flag column. Any error shows a dialog and returns false.
        /// </summary>
        private bool ShowInfo(string msg)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowInfoCallback d = new ShowInfoCallback(ShowInfo);
                    this.Invoke(d, new object[] { msg });
                }
                else
                {
                    int nrow = this.listView2.Items.Count;

                    ListViewItem item = new ListViewItem(new string[] {
                        nrow.ToString(),string.Empty,
                        string.Empty,
                        msg,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        DateTime.Now.ToString(ClsGlobal.dtFormat+".ffff")});
                    this.listView2.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }
            return true;
        }

        private delegate bool ShowTestInfoCallback(string msg);
        /// <summary>
        /// Develop-mode log row. It has a fixed label in the barcode column, and the message plus a
        /// timestamp in the Flag column.
        /// </summary>
        private bool ShowTestInfo(string msg)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowTestInfoCallback d = new ShowTestInfoCallback(ShowTestInfo);
                    this.Invoke(d, new object[] { msg });
                }
                else
                {
                    int nrow = this.listView2.Items.Count;

                    ListViewItem item = new ListViewItem(new string[] {
                        nrow.ToString(),
                        string.Empty,
                        string.Empty,
                        "收到信息",
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        msg+","+DateTime.Now.ToString(ClsGlobal.dtFormat+".ffff")});
                    this.listView2.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }
            return true;
        }

        private delegate bool ShowRepeatInfoCallback(int serial);
        /// <summary>
        /// Adds a row marking a repeated packet, with its serial and a timestamp in the Flag
        /// column.
        /// </summary>
        private bool ShowRepeatInfo(int serial)
        {
            try
            {
                if (this.listView2.InvokeRequired)
                {
                    ShowRepeatInfoCallback d = new ShowRepeatInfoCallback(ShowRepeatInfo);
                    this.Invoke(d, new object[] { serial });
                }
                else
                {
                    int nrow = this.listView2.Items.Count;

                    ListViewItem item = new ListViewItem(new string[] {
                        nrow.ToString(),
                        string.Empty,
                        string.Empty,
                        BRATENO.Properties.Resources.rsTransRepeat,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        serial.ToString()+","+DateTime.Now.ToString(ClsGlobal.dtFormat+".ffff")});
                    this.listView2.Items.Add(item);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, ex);
                return false;
            }
            return true;
        }
        #endregion

        #region 数据对象扫描权限时
        private delegate bool ShowCallback(ClsScanInfo Aobj);
        /// <summary>
        /// Runs on the UI thread, calling itself through Invoke when needed. It checks the origin
        /// type, may split a quantity off the barcode, cleans the fields, saves to the database
        /// and/or the local backup, may type the record as keystrokes, and adds the result row. Any
        /// exception shows a save-failure dialog and returns false.
        /// </summary>
        private bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                #region 委托执行
                if (this.listView2.InvokeRequired)
                {
                    object e = (object)Aobj;
                    ShowCallback d = new ShowCallback(insertdata);
                    this.Invoke(d, new object[] { e });
                #endregion
                }
                else
                {
                   
                    // An origin type outside INPUT_NONE to INPUT_FACTORY ends processing outside
                    // develop mode, with no row added. In develop mode the record is logged and
                    // still processed.
                    if (Aobj.nOrginType < (int)enum_DataType.INPUT_NONE || Aobj.nOrginType > (int)enum_DataType.INPUT_FACTORY)
                    {
                         
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo(BRATENO.Properties.Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else
                        {
                            return false; ;
                        }
                    }
                    // With a quantity of 1, the last defaultNumber characters of the barcode can
                    // be a quantity. For example, with defaultNumber 3, "6901234567890012" becomes
                    // barcode "6901234567890" and amount 12. If parsing fails, the barcode is left
                    // unchanged and the amount stays 1.
                    if (Aobj.nAmount == 1)
                    {
                        if ((ClsGlobal.defaultNumber > 0) && (Aobj.cBarcode.Length > ClsGlobal.defaultNumber))
                        {
                            string sbarcode=Aobj.cBarcode.Replace("\r", "");              
                            string sbarcode1 = sbarcode.Substring(0, sbarcode.Length - ClsGlobal.defaultNumber);
                            string sbarcode2 = sbarcode.Substring(sbarcode.Length-ClsGlobal.defaultNumber , ClsGlobal.defaultNumber);
                            try
                            {
                                Aobj.nAmount = short.Parse(sbarcode2);
                                Aobj.cBarcode = sbarcode1;
                            }catch
                            {
                                Aobj.nAmount = 1;
                            }
                        }
                    }
                    

                    // Kept before update and cleanup so that develop mode can show the raw value
                    // in the message.
                    string sOldMachine = Aobj.cRemark1;
                    // update runs here on the raw record and again below, after the fields have
                    // been cleaned.
                    ClsASSETScanDataControl.update(Aobj);

                    // Removes embedded NUL characters from each text field that is not null.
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
                    // cMachineNo must not be null here, because Length is read without a check. If
                    // its first byte in the default encoding is printable ASCII (32 to 127), it is
                    // kept, cut to at most 40 bytes; otherwise it is cleared.
                    if (Aobj.cMachineNo.Length > 0)
                    {
                        byte[] bytValue = System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (bytValue[0] >= 32 && bytValue[0] <= 127)
                        {
                            Aobj.cMachineNo = System.Text.Encoding.Default.GetString(bytValue, 0,
                           Math.Min(40, bytValue.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }


                    ClsASSETScanDataControl.update(Aobj);
                    string msg=string.Empty;
                    bool bRet = false;
                    {
                        // Only codes 0 (saved) and 2 (failed) add text. Any other code leaves bRet
                        // false.
                        if (ClsGlobal.isInsertDB)
                        {
                            int nret = -1;

                            nret = ClsASSETScanDataControl.insertDB(Aobj);

                            switch (nret)
                            {
                                case 0: msg +=BRATENO.Properties.CommResource.rsSaveDBSuccess;  bRet = true; break;
                                case 2: msg +=BRATENO.Properties.CommResource.rsSaveDBFail; bRet = false; break;
                                default: break;
                            }
                        }
                    }

                    // For every customer except defaultCustomerEVMETOR, bUseFlag is "Y" only
                    // after a successful DB save. Any other outcome gives "N" and counts toward
                    // errorinsertcount, including when DB saving is switched off. The status bar
                    // shows errorinsertcount after a USB upload.
                    if (!ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR))
                    {
                        if (bRet)
                        {
                            Aobj.bUseFlag = "Y";
                        }
                        else
                        {
                            Aobj.bUseFlag = "N";
                            errorinsertcount++;
                        }
                    }


                    // Runs after bUseFlag has been decided, so the backup result changes only the
                    // message text and not the use flag.
                    if (ClsGlobal.isLocalBackup)
                    {
                        // For defaultCustomerEVMETOR, a record with empty barcode, empty self id
                        // and zero amount is not backed up. For other customers every record is
                        // backed up. Result codes: 0 saved, 1 already present, 2 failed; other
                        // codes add nothing.
                        if (!ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR) || Aobj.cBarcode.Length != 0 || Aobj.cSelfID.Length != 0 || (Aobj.nAmount != 0))
                        {
                            int nret1 = ClsASSETScanDataControl.insertScanInfo(Aobj);
                            switch (nret1)
                            {
                                case 0: msg +=BRATENO.Properties.Resources.rsSaveLocal;  bRet = true; break;
                                case 1: msg +=BRATENO.Properties.Resources.rsSaveRepeat ;  bRet = false; break;
                                case 2: msg +=BRATENO.Properties.Resources.rsSaveLocalFail;  bRet = false; break;
                                default: break;
                            }
                        }
                    }

                    // For this customer, a record with nEndFlag 0 also marks its bill as finished.
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR))
                    {
                        if (Aobj.nEndFlag == 0)
                        {
                            ClsEVMETORScanDataControl.updateScanInfoEnd(Aobj);
                            msg += "单据结束 ";
                        }

                    }

                    // Sends the record as keystrokes. The separator settings map to carriage
                    // return, comma, semicolon or tab; any other setting gives an empty string.
                    if (ClsGlobal.isOutputCursorKey)
                    {
                        string senddata = string.Empty;
                        int times = 1;
                        string perInterval = string.Empty;
                        string AfterInterval = string.Empty;

                        // cBarcode must not be null here, because Replace is called without a
                        // check.
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");                           

                        AfterInterval = string.Empty;

                        if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERRETURN))
                        {
                            AfterInterval = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            AfterInterval = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            AfterInterval = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERTAB))
                        {
                            char t = (char)9;
                            AfterInterval = t.ToString();
                        }

                        perInterval = string.Empty;
                        if (ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERRETURN))
                        {
                            perInterval = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            perInterval = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            perInterval = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERTAB))
                        {
                            char t = (char)9;
                            perInterval = t.ToString();
                        }

                        // Type 0 sends the barcode, the between-separators, the amount and then
                        // the trailing separators. Any other type repeats barcode plus separators
                        // once per unit, rounding up: an amount of 2.5 sends it 3 times.
                        if (ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            senddata = Aobj.cBarcode;
                            clsKeyBoard.SetCharTokeyboard(senddata);

                            for (int i = 0; i < ClsGlobal.defaultBarcodeBetweenSeparateNum; i++)
                            {
                                clsKeyBoard.SetCharTokeyboard(AfterInterval);
                            }

                            clsKeyBoard.SetCharTokeyboard(Aobj.nAmount.ToString());


                            for (int i = 0; i < ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                clsKeyBoard.SetCharTokeyboard(perInterval);
                            }
                        }
                        else
                        {
                            senddata = Aobj.cBarcode;
                            times = (int)Math.Ceiling(Aobj.nAmount);
                            for (int i = 0; i < times; i++)
                            {
                                clsKeyBoard.SetCharTokeyboard(senddata);
                                for (int j = 0; j < ClsGlobal.defaultBarcodeSeparateNum; j++)
                                {
                                    clsKeyBoard.SetCharTokeyboard(perInterval);
                                }
                            }                        
                        }
                    }

                    // If no save step added text, the message says that nothing was processed.
                    // Develop mode adds the raw machine number before the timestamp.
                    if (msg.Length == 0)
                    {
                        msg = BRATENO.Properties.Resources.rsNoProcess;                        
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        msg =msg +sOldMachine+","+Aobj.dtReceive.ToString(ClsGlobal.dtFormat + ".ffff");
                    }
                    else
                    {
                        msg += Aobj.dtReceive.ToString(ClsGlobal.dtFormat + ".ffff");
                    }
                        // Column order matches the headers: row index, type, self id, barcode,
                        // batch, amount, price, channel, message in the Flag column, and bill.
                        int nrow = this.listView2.Items.Count;

                        ListViewItem item = null;
                        item = new ListViewItem(new string[] {
                        nrow.ToString(),
                        Aobj.nType,
                        Aobj.cSelfID,
                        Aobj.cBarcode,
                        Aobj.cBatch,
                        Aobj.nAmount.ToString(),
                        Aobj.nPrice.ToString(),                       
                        Aobj.nChannel.ToString(),
                        msg,                        
                        Aobj.cBill});

                       this.listView2.Items.Add(item);
                        // Scrolls to the newest row and selects it. MultiSelect is off, so this
                        // replaces any earlier selection.
                        this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible();
                        this.listView2.Items[this.listView2.Items.Count - 1].Selected = true;

                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.ShowSaveFail(this, ex);
                return false;
            }
            return true;
        }
        #endregion;
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.toolStripStatusLabel1.Text = DateTime.Now.ToLocalTime().ToString();
        }

        /// <summary>
        /// Shows the parameter dialog together with its 433 setup form, closing any earlier
        /// instance first. The skin is reloaded only on OK with a changed skin name. On OK, menus
        /// and parameters are refreshed and the send directory is created if missing. Directory
        /// errors are shown and logged, not thrown.
        /// </summary>
        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {
            bool bRet = false;
            if (pFrmParameter != null)
            {
                if (!pFrmParameter.IsDisposed)
                {
                    pFrmParameter.Close();
                    pFrmParameter = null;
                }
            }
            pFrmParameter = new FrmParameterCYTATRO();
            Frm433Setup my433Setup = new Frm433Setup();
            pFrmParameter.set433SetupForm(my433Setup);
            pFrmParameter.ShowDialog();
            if ((pFrmParameter.DialogResult == DialogResult.OK) && (ClsGlobal.defaultSkinName != pFrmParameter.OldSkinName))
            {
                skinEngine1.SkinFile = ClsGlobal.defaultSkinName; 
            }
            bRet = pFrmParameter.DialogResult == DialogResult.OK;
            if (bRet)
            {
                setShowMenu();

                try
                {
                    if (!System.IO.Directory.Exists(ClsGlobal.ssFileSendDir))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                        }
                        catch (System.Exception ex)
                        {
                            ShowInfo("创建目录失败");
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ShowInfo("判断目录失败");
                    ShowInfo(ClsGlobal.ssFileSendDir);
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
        }
        
        /// <summary>
        /// The ASSETTWO and ASSET3 customers get a fresh two-style query dialog each time. Other
        /// customers reuse the pfrmQuery field, which is closed and recreated first.
        /// </summary>
        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSETTWO) || ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSET3))
            {
                frmASSETTWOQuery frmASSETTWQuery1 = null;
                frmASSETTWQuery1 = new frmASSETTWOQuery();
                frmASSETTWQuery1.ShowDialog();
            }
            else 
            {
                if (pfrmQuery != null)
                {
                    if (!pfrmQuery.IsDisposed)
                    {
                        pfrmQuery.Close();
                        pfrmQuery = null;
                    }
                }
                pfrmQuery = new frmASSETQuery();
                pfrmQuery.ShowDialog();
            }
        }

        /// <summary>
        /// Minimizing sends the window to the tray only when auto-run on start is configured.
        /// </summary>
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized && ClsGlobal.isAutoRunOnStart)
            {
                MinimizeForm();
            }   
        }

        /// <summary>
        /// Also used by the tray menu's Show entry. It restores the window and hides the tray icon.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.Visible = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            notifyIcon1.Visible = false;
        }

        /// <summary>
        /// Runs setShowMenu a second time, after load. With auto-run set, the window goes straight
        /// to the tray.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            setShowMenu();

            if (ClsGlobal.isAutoRunOnStart)
            {
                MinimizeForm();
            }
        }

        /// <summary>
        /// Any answer other than OK cancels the close, so FormClosed and the process exit happen
        /// only after confirmation.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = ClsFormInfo.ShowConfirm(this, BRATENO.Properties.CommResource.rsCloseSystem);
            e.Cancel = result != DialogResult.OK;
        }


        #region  导出功能
        /// <summary>
        /// 把ListView中的内容以分号分隔，导出并进行保存成txt文档
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // Writes the list as semicolon-separated text: a header of column texts, then one line
            // per row. Rows created by ShowInfo have 9 cells and give a shorter line. An empty
            // save directory falls back to xmlConfigPath.
            string savePath = ClsGlobal.ssFileSaveDir;
            if (savePath.Trim().Length == 0)
            {
                savePath = ClsGlobal.xmlConfigPath;
            }
                // The file name is the current time as yyyyMMddHHmmss followed by listview.txt, so
                // each export goes to a new file.
                string fileLoc = savePath +"\\"+DateTime.Now.ToString("yyyyMMddHHmmss")+ "listview.txt";
                // The writer is created before the try, so a path that cannot be opened throws out
                // of this handler instead of reaching the export-fail message.
                StreamWriter sw = new StreamWriter(fileLoc, false);
                try
                {
                    string strAttribute;
                    string strValue;
                    strAttribute = string.Empty;
                    strValue = string.Empty;
                    for (int i = 0; i < this.listView2.Columns.Count; i++)
                    {
                        strAttribute = this.listView2.Columns[i].Text;
                        if (strValue.Length == 0)
                        {
                            strValue = strAttribute;
                        }
                        else
                        {
                            strValue = strValue + ";" + strAttribute;
                        }
                    }
                    sw.WriteLine(strValue);

                    foreach (ListViewItem objItem in listView2.Items)
                    {
                        strValue = string.Empty;
                        for (int i = 0; i < objItem.SubItems.Count; i++)
                        {
                            strAttribute = objItem.SubItems[i].Text;
                            if (strValue.Length == 0)
                            {
                                strValue = strAttribute;
                            }
                            else
                            {
                                strValue = strValue + ";" + strAttribute;
                            }
                        }
                        sw.WriteLine(strValue);

                    }

                }
                catch (System.Exception ex)
                {
                    ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsExportFail, ex);
                }
                finally
                {
                    sw.Flush();
                    sw.Close();
                }
        }
        #endregion

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Returns true when the link is considered open. With hasConnected false, it calls
        /// clsDownLoadIntf.AttemptConnection each time: 0 shows success and any other value shows
        /// failure and returns false.
        /// </summary>
        private bool AttemptConnection()
        {
            if (!hasConnected)
            {
                int nret=clsDownLoadIntf.AttemptConnection();
                if (nret != 0)
                {
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBFail);
                    return false;
                }
                else
                    ShowInfo(BRATENO.Properties.Resources.rsOpenUSBSuccess);
            }
            return true;
        }



        /// <summary>
        /// Sends the file through clsDownLoadIntf; a result of 0 means success.
        /// </summary>
        private void downloadfile(String filename)
        {
            int nret= clsDownLoadIntf.Transferfile(filename);
            if (nret == 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadSuccess);
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsDownloadFail);
            }
        }

        /// <summary>
        /// Builds GOODS.DLF and GOODS.IDX in the send directory, then sends each to the device:
        /// first a command naming the file, then the transfer. The 9800 system number uses the
        /// generic DownloadCMD with a mode byte, and other systems use dedicated commands. Only
        /// isIndex changes the flow.
        /// </summary>
        private void DownloadGoods(bool isLocal,bool isIndex,bool isLot)
        {
            string datafilename = ClsGlobal.ssFileSendDir + @"\GOODS.DLF";
            string indexfilename = ClsGlobal.ssFileSendDir + @"\GOODS.IDX";
            if (!System.IO.Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (System.Exception ex)
                {
                    ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                    return;
                }
            }
            int nret = 0;						     
            // A positive result means files were written. 0 means there is no data and negative
            // means an error; both stop before anything is sent.
            nret = objRealTimeControl.getGoodsFileIndex(ClsGlobal.ssFileSendDir, datafilename, indexfilename);
			if (nret > 0)
            {
				ShowInfo(BRATENO.Properties.Resources.rsCreateFileSuccess);
            }
            else if (nret == 0)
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

            FileInfo fi_data = new FileInfo(ClsGlobal.ssFileSendDir + @"\GOODS.DLF");
            FileInfo fi_index = new FileInfo(indexfilename);
            // Both files must exist here, because FileInfo.Length throws FileNotFoundException
            // otherwise. The index size sets the wait before the index command.
            long dataFileSize = fi_data.Length;
            long indexFileSize = fi_index.Length;           
            if (!AttemptConnection()) return;
            ShowInfo("开始下载信息表");

            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            this.Cursor = Cursors.WaitCursor;

            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800))
            {
                nret = clsDownLoadIntf.DownloadCMD(datafilename, (byte)enum_BackGround.COMMUNICATIONMODE_GOODSINFO);
            }
            else
            {
                nret = clsDownLoadIntf.ItemDownloadCMD(datafilename);
            }
            // A -2 result only reports no data and still goes on to the index step. Any other
            // non-zero result restores the cursor and stops.
            switch (nret)
            {
                case 0:
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(500);
                    downloadfile(datafilename);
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

            //处理索引文件
            if (isIndex)
            {
                int timeSleepInterval = 5;
                int fileSize=0;

                // Maps the index size to a wait: over 3 MiB 60 s, 2 to 3 MiB 40 s, 1 to 2 MiB 30
                // s, 512 KiB to 1 MiB 20 s, other non-empty files 5 s, empty files 2 s. The upper
                // bounds are strict, so a file of exactly 2 MiB or 3 MiB falls through to 5 s.
                if (indexFileSize > (1024 * 1024 * 3)) fileSize = 1;
                else if (indexFileSize > (1024 * 1024 * 2) && indexFileSize < (1024 * 1024 * 3)) fileSize = 2;
                else if (indexFileSize > (1024 * 1024 ) && indexFileSize < (1024 * 1024 *2)) fileSize = 3;
                else if (indexFileSize > (1024 * 512) && indexFileSize < (1024 * 1024)) fileSize = 4;
                else if (indexFileSize > 0) fileSize = 5;
                else fileSize = 6;

                switch (fileSize)
                {
                    case 1: timeSleepInterval = 60000; break;
                    case 2: timeSleepInterval = 40000; break;
                    case 3: timeSleepInterval = 30000; break;
                    case 4: timeSleepInterval = 20000; break;
                    case 5: timeSleepInterval = 5000; break;
                    case 6: timeSleepInterval = 2000; break;
                    default: break;
                }

                ShowInfo(BRATENO.Properties.Resources.rsDownloadStartIndex);

                Application.DoEvents();
                // Sleeps on the UI thread, so the window stops responding for the whole wait.
                System.Threading.Thread.Sleep(timeSleepInterval);

                if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800))
                {
                    nret = clsDownLoadIntf.DownloadCMD(indexfilename, (byte)enum_BackGround.COMMUNICATIONMODE_GOODSINDEXINFO);
                }
                else
                {
                    nret = clsDownLoadIntf.IndexDownloadCMD(indexfilename);
                }
                switch (nret)
                {
                    case 0:
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(500);
                        downloadfile(indexfilename);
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

            ShowInfo("下载资产设备信息表操作完成");
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sends a program file to the device, with update.bin as the default name in the dialog.
        /// It connects, waits 3 s, sends the command for the system type, waits 3 s more, then
        /// transfers the file. A non-zero command result stops before the transfer.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            string filename = string.Empty;
            if (DialogResult.OK != ofdProgram.ShowDialog()) return;
            filename = ofdProgram.FileName;//得到程序名
            if (!AttemptConnection()) return;
            Application.DoEvents();
            System.Threading.Thread.Sleep(3000);
            int nRet = -1;

            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800))
            {
                nRet = clsDownLoadIntf.DownloadCMD(filename, (byte)enum_BackGround.COMMUNICATIONMODE_UPDATE);
            }
            else
            {
                nRet = clsDownLoadIntf.FIREDownloadCMD(filename);
            }

            if (nRet != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }
            Application.DoEvents();
            System.Threading.Thread.Sleep(3000);
            downloadfile(filename);
        }

        private void ToolStripMenuItem3_Click(object sender, EventArgs e)//导入商品信息
        {
            string filename = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog()) return;
            filename = ofdCommodity.FileName;//得到文件名

            this.Cursor = Cursors.WaitCursor;


            ClsDataControl clsdata = new ClsDataControl();

            clsdata.DeleteData(ClsFileFormatControl.FILEGOODS);
                    
            
            this.ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string sRet = clsdata.importdata(ClsFileFormatControl.FILEGOODS,filename);
            
            this.ShowInfo(sRet);
            this.Cursor = Cursors.Default;
        }

        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            FrmParameterFile2 frmfile = new FrmParameterFile2();
            frmfile.setType(0);
            frmfile.ShowDialog();
        }
        /// <summary>
        /// Handler of the database goods-download entry. It opens the configured database and then
        /// builds and sends the goods and index files.
        /// </summary>
        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {            
            openconnect();
            DownloadGoods(false,true,true);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Reapplies localized resources for the current UI culture: top-level controls by name,
        /// and menu items two levels deep. Only items whose exact type is ToolStripMenuItem,
        /// ToolStripButton or ToolStripSplitButton are handled, so separators and labels are
        /// skipped. Column headers use their Tag as the resource key, so each header needs a
        /// non-null Tag.
        /// </summary>
        private void ApplyResource()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmASSETMain));

            foreach (System.Windows.Forms.Control c in this.Controls)
            {
                resources.ApplyResources(c, c.Name);
            }

            for (int i = 0, n = this.menuStrip1.Items.Count; i < n; i++)
            {
                object child1 = this.menuStrip1.Items[i];
                if (child1.GetType() == typeof(ToolStripMenuItem))
                {
                    resources.ApplyResources(child1, ((ToolStripMenuItem)child1).Name);

                    for (int k=0,m = ((ToolStripMenuItem)child1).DropDownItems.Count; k < m; k++)
                    {
                        object child2 = ((ToolStripMenuItem)child1).DropDownItems[k];

                        if (child2.GetType() == typeof(ToolStripMenuItem))
                        {
                            resources.ApplyResources(child2, ((ToolStripMenuItem)child2).Name);
                        }
                    }
                }
            }

            for (int i = 0, n = this.tsDownload.Items.Count; i < n; i++)
            {
                object child1 = this.tsDownload.Items[i];
                if (child1.GetType() == typeof(ToolStripButton))
                {
                    resources.ApplyResources(child1, ((ToolStripButton)child1).Name);
                }
                if (child1.GetType() == typeof(ToolStripSplitButton))
                {
                    resources.ApplyResources(child1, ((ToolStripSplitButton)child1).Name);
                    for (int k = 0; k < ((ToolStripSplitButton)child1).DropDownItems.Count; k++)
                    {
                        ToolStripItem child2 = ((ToolStripSplitButton)child1).DropDownItems[k];
                        resources.ApplyResources(child2, child2.Name);
                    }
                }
            }

            for (int i = 0; i < this.listView2.Columns.Count; i++)
            {
                ColumnHeader child1 = this.listView2.Columns[i];
                resources.ApplyResources(child1, child1.Tag.ToString());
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

        /// <summary>
        /// The culture must be set before ApplyResource, because ApplyResources reads the current
        /// UI culture. The string resources follow afterwards through Resources.Culture.
        /// </summary>
        private void tsmiZHS_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("");
            ClsGlobal.AppCultureInfo = new CultureInfo("");

            helpToolStripMenuItem.Visible = true;
            languagetype = 0;
            ApplyResource();

            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;

        }

        /// <summary>
        /// Same order as the Chinese switch. The title comes from AssemblyTrademark because
        /// languagetype is set to 1 before ApplyResource.
        /// </summary>
        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            ClsGlobal.AppCultureInfo = new CultureInfo("en");

            helpToolStripMenuItem.Visible = false;
            languagetype = 1;

            ApplyResource();

            ClsGlobal.AppCultureInfo = ClsGlobal.AppCultureInfo;
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;
        }

        /// <summary>
        /// Opens the database first only when software DB saving is on and local query is off. Then
        /// it shows a new goods query dialog, closing any earlier one.
        /// </summary>
        private void tsmiGoodsQuery_Click(object sender, EventArgs e)
        {
            if (ClsGlobal.isInsertSoftwareDB && !ClsGlobal.isLocalQuery)
            {
                openconnect();
            }
            if (pfrmGoodsQuery2 != null)
            {
                if (!pfrmGoodsQuery2.IsDisposed)
                {
                    pfrmGoodsQuery2.Close();
                    pfrmGoodsQuery2 = null;
                }
            }
            
            pfrmGoodsQuery2 = new frmGoodsQuery2();
            pfrmGoodsQuery2.ShowDialog();    
            
        }

        /// <summary>
        /// Uploads stored records over USB. It opens the database, resets the error count, connects
        /// and sends the upload command for the system type. It then polls ListenerPOS on the UI
        /// thread and passes each received block to receivedata, which calls insertdata directly
        /// because no Invoke is needed.
        /// </summary>
        private void tsmiUpUSBData_Click(object sender, EventArgs e)
        {
            openconnect();
            errorinsertcount = 0;
            this.toolStripStatusLabel1.Text = errorinsertcount.ToString();
            receivetype = 2;
          
            if (!AttemptConnection()) return;
            
            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            int nret = -1;
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800))
            {
                nret=clsDownLoadIntf.UploadCMD((byte)enum_BackGround.COMMUNICATIONMODE_USBDATA);
            }
            else
            {
                nret = clsDownLoadIntf.ItemUploadCMD();
            }

            if (nret != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }

            threadrunflag = true;
            this.setStateMode(true);
            int timeset=0;
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
            int nrecv=0;
            byte[] bytRet = new byte[ReadLength];//读到数据缓存空间
            DateTime start = System.DateTime.Now;            
            while (true)
            {
                // Lets the UI process messages after about every 200 polls, so the window repaints
                // during the loop.
                if (timeset > 200)
                {
                    timeset = 0;
                    Application.DoEvents();
                }
                if (!threadrunflag) break;
                DateTime current = System.DateTime.Now;
                // Stops once 5 seconds pass with no data. Each received block resets start, so a
                // steady stream keeps the loop running.
                if (current.AddSeconds(-5).CompareTo(start)>0)
                {
                    break;
                }
                // A listener exception is logged and ends the loop. The state reset and count
                // display below still run.
                try
                {
                    nrecv = clsDownLoadIntf.ListenerPOS( bytRet, 8);
                }catch(Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    break;
                }

                if (nrecv > 0)
                {
                    start = System.DateTime.Now;
                    receivedata(bytRet, nrecv);
                }
                timeset++;
            }

            this.setStateMode(false);
            this.toolStripStatusLabel1.Text = errorinsertcount.ToString();
        }

        /// <summary>
        /// Also handles the tray Accept entry. Both start the same USB upload.
        /// </summary>
        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            tsmiUpUSBData_Click(null, null);
        }

        /// <summary>
        /// Clicking the main part of the split button opens its drop-down, just as the arrow does.
        /// </summary>
        private void tsbtnDownload_ButtonClick(object sender, EventArgs e)
        {
            tsbtnDownload.ShowDropDown();
        }

        private void tsmiDownloadBill_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Environment.Exit ends the whole process, including any serial worker thread still
        /// running.
        /// </summary>
        private void frmASSETMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Environment.Exit(0);
            Process.GetCurrentProcess().Kill();
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// For the ASSETTWO and ASSET3 customers an Excel file first replaces the goods table;
        /// cancelling the file dialog or a failed import skips the download too. Other customers
        /// go straight to the download.
        /// </summary>
        private void tsmiDownloadLocal_Click(object sender, EventArgs e)//导入商品信息
        {

            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSETTWO))
            {
                string filename = string.Empty;
                if (DialogResult.OK != ofdCommodity.ShowDialog()) return;
                filename = ofdCommodity.FileName;//得到文件名

                this.Cursor = Cursors.WaitCursor;


                ClsASSETFileOPControl clsdata = new ClsASSETFileOPControl();

                // The goods table is cleared before the import, so a failed import leaves it as
                // DeleteData left it, and the download is skipped.
                clsdata.DeleteData(ClsFileFormatControl.FILEGOODS);


                this.ShowInfo(BRATENO.Properties.Resources.rsImportStart);
                bool bret = clsdata.ImportExcel(ClsFileFormatControl.FILEGOODS, filename, true);

                string sRet = string.Empty;
                if (bret)
                {
                    sRet = BRATENO.Properties.CommResource.rsImportSuccess;
                }
                else
                {
                    sRet = BRATENO.Properties.CommResource.rsImportFail;
                }
                this.ShowInfo(sRet);
                this.Cursor = Cursors.Default;
                if (!bret) return;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSET3))
            {                
                string filename = string.Empty;
                if (DialogResult.OK != ofdCommodity.ShowDialog()) return;
                filename = ofdCommodity.FileName;//得到文件名

                this.Cursor = Cursors.WaitCursor;


                ClsASSET3FileOPControl clsdata = new ClsASSET3FileOPControl();

                clsdata.DeleteData(ClsFileFormatControl.FILEGOODS);


                this.ShowInfo(BRATENO.Properties.Resources.rsImportStart);
                bool bret = clsdata.ImportExcel(ClsFileFormatControl.FILEGOODS, filename, true);

                string sRet = string.Empty;
                if (bret)
                {
                    sRet = BRATENO.Properties.CommResource.rsImportSuccess;
                }
                else
                {
                    sRet = BRATENO.Properties.CommResource.rsImportFail;
                }
                this.ShowInfo(sRet);
                this.Cursor = Cursors.Default;
                if (!bret) return;
            }
            // Reached only when the customer-specific import succeeded, or was not needed for this
            // customer.
            DownloadGoods(true, true, true);
        }       
    }
}
