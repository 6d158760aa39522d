/*
 * Downloads goods data to a device reached through clsDownLoadIntf and receives scan records back
 * from it, storing them through ClsScanDataControl. Startup and the settings dialog load global
 * parameters and report in toolStripStatusLabel3 whether a connection string exists. The download
 * button first opens a global OleDb connection through openconnect; DownloadGoods then builds
 * GOODS.DLF, GOODS.IDX and GOODS.LOT and sends each to the device after a pause. The upload button
 * runs a polling loop on the UI thread that passes each packet to receivedata, which classifies
 * it, drops repeats per channel through psLastSerial and hands parsed records to insertdata; once
 * the loop ends, the data is exported to a file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reflection;

using Entity.STK;
using DBAccess.BRATANIA;
using Control.STK;
using Control.DORREVIK;
using Boundary.EAI;
using BRATENO.Properties;
using System.Data;
using System.Data.OleDb;


namespace Boundary.STK
{
    public partial class FrmCYMain : Form
    {
        /// <summary>
        /// Size of the single buffer handed to listener or listener2 on each poll; the count they
        /// return says how many of its bytes are valid.
        /// </summary>
        private const int ReadLength = 1024;
        private const int USBDATALength = 52;

        private ISTKSaveDBInterface iSaveDB;
        /// <summary>
        /// Incremented for each packet that CheckData reports as Success; CloseonError resets it to
        /// 0 and sets m_nEndFlag to 1.
        /// </summary>
        private int m_nStartFlag;
        private int m_nEndFlag;
        /// <summary>
        /// Controls the upload loop: it is set true before polling starts, and the loop stops at
        /// the first check that finds it false.
        /// </summary>
        private bool threadrunflag;
        /// <summary>
        /// Shared helper created lazily: getFormProcess, the load handler and the settings handler
        /// each create it only while it is still null, so they all use one instance.
        /// </summary>
        private ClsFormProcess2 pClsFormProcess;
        private int languagetype;
        private int receivetype;
        /// <summary>
        /// Counts records that insertdata marks with bUseFlag "N"; it is reset at the start of each
        /// upload and shown in toolStripStatusLabel1 before and after the loop.
        /// </summary>
        private int errorinsertcount;
        /// <summary>
        /// While false, AttemptConnection asks the device interface to connect before each download
        /// or upload; while true, that step is skipped.
        /// </summary>
        private bool hasConnected;

        /// <summary>
        /// objControl updates received records and stores them when local backup is on;
        /// objDataQueryControl below builds the goods files for download.
        /// </summary>
        private ClsScanDataControl objControl = new ClsScanDataControl();
        private ClsDataQueryControl objDataQueryControl = new ClsDataQueryControl();

        //解析数据平台最后序列号
        private struct sLastSerial
        {
            /// <summary>
            /// Of these fields, receivedata reads and writes only nLastSerial and sOPTime: the last
            /// serial number and operation time seen on a channel, used to spot resent records.
            /// </summary>
            public byte cPosID;
            public int nLastSerial;
            public string sOPTime;
            public int nLastQuerySerial;
            public byte[] SendData;
            public byte[] QueryDatas;
            public byte packageType;
            public int returnlen;
            public int querylen;
            public DataTable dtData;
            public int recordcount;
            public int recordno; // 0 -查询中  1 - 查询完毕
        };

        /// <summary>
        /// One slot for each channel from 0 to 99, indexed by the record's nChannel; receivedata
        /// maps any channel above 99 to slot 1 so the index stays inside the array.
        /// </summary>
        sLastSerial[] psLastSerial = new sLastSerial[100];

        public FrmCYMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the shared helper, creating it bound to this form on first use.
        /// </summary>
        public ClsFormProcess2 getFormProcess()
        {
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            return pClsFormProcess;
        }

        public string AssemblyTitle
        {
            get
            {
                // Get all Title attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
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
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        //系统设置
        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {            
            // On OK the connection string is read again and the status bar is updated; any other
            // result leaves everything as it was.
            FrmCYParameter frmDialog = new FrmCYParameter();            
            if (frmDialog.ShowDialog() == DialogResult.OK)
            {
                string strConn = string.Empty;
                strConn = ClsDataConnect.getConnectionstring();
                if (pClsFormProcess == null)
                {
                    pClsFormProcess = new ClsFormProcess2(this, true);
                }

                toolStripStatusLabel3.Text = Resources.rsConnectDB;
                // Only checks that a non-blank connection string exists; nothing is opened here,
                // so the success message means only that a string is set.
                if (strConn != null && strConn.Trim().Length > 0)
                {
                    toolStripStatusLabel3.Text = Resources.rsConnectDBSuccess;//数据库连接成功
                }
                else
                {               
                    toolStripStatusLabel3.Text = "";
                    toolStripStatusLabel3.Text = Resources.rsConnectDBFail;//数据库连接失败
                }

            }
        }

        private void FrmCYMain_Load(object sender, EventArgs e)
        {

            // Globals are set and parameters refreshed first because the steps below read
            // ClsGlobal values, such as defaultSkinName.
            ClsGlobal.defaultSystemNo = ImgResources.rsSystemNo;
            ClsGlobal.defaultCustomer = ImgResources.rsSystemCustomer;
            ClsGlobal.appicon = ImgResources.form_Icon;
            ClsParameterControl.Freshvalues();
            ClsParameterControl.FreshGlobalValues();

            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            // Assigned after FreshGlobalValues so the skin name loaded by that refresh is the one
            // applied.
            skinEngine1.SkinFile = ClsGlobal.defaultSkinName;

            string strConn = string.Empty;
            strConn = ClsDataConnect.getConnectionstring();
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }

            toolStripStatusLabel3.Text = Resources.rsConnectDB;
            if (strConn != null && strConn.Trim().Length > 0)
            {
                toolStripStatusLabel3.Text = Resources.rsConnectDBSuccess;//数据库连接成功
            }
            else
            {
                toolStripStatusLabel3.Text = "";
                toolStripStatusLabel3.Text = Resources.rsConnectDBFail;//数据库连接失败
                // Returning here leaves ClsGlobal.objTempDataConnect unassigned when no connection
                // string exists.
                return;
            }

            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();


        }

        private void FrmCYMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form closes only when the user confirms with OK; any other answer sets Cancel
            // and keeps it open.
            DialogResult result = ClsFormInfo.ShowConfirm(this, CommResource.rsCloseSystem);
            e.Cancel = !(result == DialogResult.OK);
            if (e.Cancel == true)
            {
            }
        }

        //数据库连接
        private bool openconnect()
        {
            // An existing global connection is reused, so the dialog and Open run only until the
            // first call succeeds.
            if (ClsGlobal.objDataConnect != null)
            {
                return true;
            }
            string strConn = ClsDataConnect.GetConnection();

            try
            {
                // With no stored connection string the user is asked for one; cancelling that
                // dialog returns false and leaves no connection behind.
                if (strConn == null || strConn.Trim().Length == 0)
                {
                    FrmCYDBConnect frmDBConnectDialog = new FrmCYDBConnect();
                    DialogResult dr = frmDBConnectDialog.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        // The string is read again because the dialog is expected to have stored a
                        // new one.
                        strConn = ClsDataConnect.GetConnection();
                        OleDbConnection conn = new OleDbConnection(strConn);
                        conn.ConnectionString = strConn;
                        label1.Text = strConn;
                        conn.Open();
                        ClsGlobal.objDataConnect = new ClsDataConnect(conn);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    OleDbConnection conn = new OleDbConnection(strConn);
                    conn.ConnectionString = strConn;
                    conn.Open();
                    ClsGlobal.objDataConnect = new ClsDataConnect(conn);
                }
                return true;

            }
            catch (Exception err)
            {
                // A failure in either branch is logged under code EU0001001 and the method returns
                // false; ClsGlobal.objDataConnect is then still null, so the next call tries
                // again.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001001", "数据库连接出错！", err.Message, "");
            }
            return false;

        }

        //下载商品
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            // The download is abandoned when no database connection could be opened.
            if (!openconnect())
            {
                return;
            }

            // Builds the files from the database (isLocal false) and requests both the index and
            // the lot steps.
            DownloadGoods(false, true, true);
        }

        //下载商品库
        private void DownloadGoods(bool isLocal, bool isIndex, bool isLot)
        {
            // All three files live in ClsGlobal.ssFileSendDir; the item file is always sent, while
            // the index and lot files depend on the flags, the version mode and the customer.
            string filenamepath = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string idxfilenamepath = ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            string lotfilenamepath = ClsGlobal.ssFileSendDir + "\\GOODS.LOT";

            // The folder is created first so the file builders can write into it; a failure is
            // shown, logged together with the folder path, and stops the download.
            if (!Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (Exception err)
                {
                    ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(err);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                    return;
                }
            }

            int runres = 0;
            // Old-version mode builds only the item and index files; otherwise FrmConSelect may be
            // shown first when defaultSelectDataSetting is on, and the builder also writes the lot
            // file.
            if (ClsGlobal.isOldver)
            {
                runres = objDataQueryControl.getGoodsFile(isLocal, filenamepath, idxfilenamepath);
            }
            else
            {
                if (ClsGlobal.defaultSelectDataSetting)
                {
                    FrmConSelect frmconsel = new FrmConSelect();
                    frmconsel.ShowDialog();
                }
                runres = objDataQueryControl.getGoodsFileIndex3(isLocal, filenamepath, idxfilenamepath, lotfilenamepath);
            }            
            // runres above 0 means the files were built; 0 means there were no goods and ends with
            // a no-data message; a negative value is a build error and also ends the download.
            if (runres > 0)
            {               
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else if (runres == 0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsCreateFileError);//创建文件出错
                return;
            }
            Thread.Sleep(1000);
            ShowInfo(Resources.rsDownloadStart);
            toolStripStatusLabel3.Text = Resources.rsDownloadStart;

            // FileInfo.Length throws if the file does not exist, so each of these paths must exist
            // before the device is contacted; old-version mode builds no lot file, so its length is
            // not read.
            FileInfo fileinfo = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo fileinfoindex = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            FileInfo fileinfolot = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.LOT");
            long itemfilelen = fileinfo.Length;
            long indexfilelen = fileinfoindex.Length;
            long Lotfilelen = ClsGlobal.isOldver ? 0 : fileinfolot.Length;

            // The device is contacted only after the files exist; if it cannot be opened, the USB
            // error is shown and nothing is sent.
            if (!AttemptConnection())
            {
                return;
            }

            ShowInfo(Resources.rsDownloadStartItem);
            Application.DoEvents();
            Thread.Sleep(500);
            this.Cursor = Cursors.WaitCursor;
            // Answer codes: 0 means the device accepted the command, so the file is transferred;
            // -2 shows no data but still goes on to the index step; any other value ends the
            // download and restores the cursor.
            int runflag = clsDownLoadIntf.ItemDownloadCMD(filenamepath);
            switch (runflag)
            {
                case 0:
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(filenamepath);
                    break;
                case -2:
                    ShowInfo(CommResource.rsNoData);//没有数据
                    break;
                default:
                    ShowInfo(Resources.rsErrorRespond);//干信息错误
                    this.Cursor = Cursors.Default;
                    return;
            }
            //取索引库
            if (isIndex && ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerMIRAVIO))
            {
                Thread.Sleep(2000);
            }
            if (isIndex && !ClsGlobal.isOldver)
            {
                int idelen, iwaitms = 5;
                // The pause before the index command grows with the index file size: above 3 MB
                // 60000 ms, 2 to 3 MB 40000, 1 to 2 MB 30000, 512 KB to 1 MB 20000, other
                // non-empty files 5000, empty 2000. For example, 2621440 bytes fails the first
                // test and passes the second, giving idelen 2 and a 40000 ms sleep. The middle
                // tests use strict bounds, so exactly 1048576 bytes gives idelen 5 and 5000 ms.
                if (indexfilelen > 1024 * 1024 * 3)
                {
                    idelen = 1;
                }
                else if (indexfilelen > 1024 * 1024 * 2 && indexfilelen < 1024 * 1024 * 3)
                {
                    idelen = 2;
                }
                else if (indexfilelen > 1024 * 1024 && indexfilelen < 1024 * 1024 * 2)
                {
                    idelen = 3;
                }
                else if (indexfilelen > 512 * 1024 && indexfilelen < 1024 * 1024)
                {
                    idelen = 4;
                }
                else if (indexfilelen > 0)
                {
                    idelen = 5;
                }
                else
                {
                    idelen = 6;
                }
                switch (idelen)
                {
                    case 1:
                        iwaitms = 60000;
                        break;
                    case 2:
                        iwaitms = 40000;
                        break;
                    case 3:
                        iwaitms = 30000;
                        break;
                    case 4:
                        iwaitms = 20000;
                        break;
                    case 5:
                        iwaitms = 5000;
                        break;
                    case 6:
                        iwaitms = 2000;
                        break;
                }
                ShowInfo(Resources.rsDownloadStartIndex);
                Application.DoEvents();
                // Thread.Sleep blocks the UI thread for the whole pause; the DoEvents call just
                // before it lets the new status text paint first.
                Thread.Sleep(iwaitms);
                // Answers are handled as in the item step: 0 transfers the file, -2 reports no
                // data and moves on, and anything else stops with the cursor restored.
                int runflag2 = clsDownLoadIntf.IndexDownloadCMD(idxfilenamepath);
                switch (runflag2)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(idxfilenamepath);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);//没有数据
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);//干信息错误
                        this.Cursor = Cursors.Default;
                        return;
                }

            }
            //批次
            if (isLot && !ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORBETOR) && !ClsGlobal.isOldver)
            {
                int idelen, iwaitms;
                if (Lotfilelen > 1024 * 1024 * 3)
                {
                    idelen = 1;
                }
                else if (Lotfilelen > 1024 * 1024 * 2 && indexfilelen < 1024 * 1024 * 3)
                {
                    idelen = 2;
                }
                else if (Lotfilelen > 1024 * 1024 && indexfilelen < 1024 * 1024 * 2)
                {
                    idelen = 3;
                }
                else if (Lotfilelen > 512 * 1024 && indexfilelen < 1024 * 1024)
                {
                    idelen = 4;
                }
                else if (Lotfilelen > 0)
                {
                    idelen = 5;
                }
                else
                {
                    idelen = 6;
                }
                switch (idelen)
                {
                    case 1:
                        iwaitms = 2000;
                        break;
                    case 2:
                        iwaitms = 2000;
                        break;
                    case 3:
                        iwaitms = 2000;
                        break;
                    case 4:
                        iwaitms = 2000;
                        break;
                    case 5:
                        iwaitms = 2000;
                        break;
                    case 6:
                        iwaitms = 2000;
                        break;
                }
                ShowInfo(Resources.rsDownloadStartLot);
                Application.DoEvents();
                // The pause before the lot command is a fixed 2000 ms, whatever size class was
                // computed above.
                Thread.Sleep(2000);
                int runflag2 = clsDownLoadIntf.LotDownloadCMD(lotfilenamepath);
                switch (runflag2)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(lotfilenamepath);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);//没有数据
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);//干信息错误
                        this.Cursor = Cursors.Default;
                        return;
                }

            }

            // Reached only when no step received an error answer; the cursor is restored and a
            // message box reports completion.
            ShowInfo(Resources.rsDownloadGoddsFinished);
            this.Cursor = Cursors.Default;
            toolStripStatusLabel3.Text = Resources.rsDownloadGoddsFinished;
            MessageBox.Show(Resources.rsDownloadGoddsFinished);

        }

        /// <summary>
        /// Sends one prepared file to the device; Transferfile returning 0 counts as success and
        /// any other value as failure, shown only in the status bar, so the caller carries on
        /// either way.
        /// </summary>
        private void downloadfile(string filename)
        {
            int iret = clsDownLoadIntf.Transferfile(filename);
            if (iret == 0)
            {
                ShowInfo(Resources.rsDownloadSuccess);//下载成功
                return;
            }
            ShowInfo(Resources.rsDownloadFail);//下载失败
        }

        private bool AttemptConnection()
        {
            if (!hasConnected)
            {
                // A non-zero result means the device could not be opened.
                int nRet = clsDownLoadIntf.AttemptConnection();

                if (nRet != 0)
                {
                    ShowInfo(Resources.rsOpenUSBFail);
                    return false;
                }
                ShowInfo(Resources.rsOpenUSBSuccess);
            }
            return true;
        }

        /// <summary>
        /// Writes only to the status bar and always returns true.
        /// </summary>
        private bool ShowInfo(string msg)
        {
            toolStripStatusLabel3.Text = msg;
            return true;
        }

        /// <summary>
        /// With isOn true the upload button is disabled and "start..." is shown; with false it is
        /// enabled again and "ready" is shown; the progress bar is hidden in both cases.
        /// </summary>
        private void setStateMode(bool isOn)
        {
            tsbtnReceiveUSB.Enabled = !isOn;
            toolStripProgressBar1.Visible = false;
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
        /// Resets the start and end flags without inspecting the exception, and always returns
        /// true.
        /// </summary>
        private bool CloseonError(System.Exception ex)
        {
            m_nStartFlag = 0;
            m_nEndFlag = 1;
            return true;
        }

        //上传数据
        private void tsmiUpUSBData_Click(object sender, EventArgs e)
        {

            // The counter is reset and shown before each run, so the display covers only this
            // upload.
            errorinsertcount = 0;
            toolStripStatusLabel1.Text = errorinsertcount.ToString();
            receivetype = 2;


            if (!AttemptConnection())
            {
                return;
            }

            Application.DoEvents();
            Thread.Sleep(500);

            // The device must answer 0 to the upload command before polling starts; otherwise an
            // error is shown and nothing is received.
            if (clsDownLoadIntf.ItemUploadCMD() != 0)
            {
                ShowInfo(Resources.rsErrorRespond);//干信息错误
                return;
            }

            threadrunflag = true;
            setStateMode(true);
            int tmp = 0;

            Application.DoEvents();
            Thread.Sleep(10);
            int iloop = 0;

            // The same buffer is reused on every read, so receivedata must finish with its bytes
            // before the next listener call overwrites them.
            byte[] data = new byte[ReadLength];

            // Holds the time data last arrived; starting it here gives the device 5 seconds to
            // send its first packet.
            DateTime dtlast = DateTime.Now;
            while (true)
            {
                // DoEvents runs about once every 200 polls, which keeps the window responsive
                // without pumping messages on every read.
                if (iloop > 200)
                {
                    iloop = 0;
                    Application.DoEvents();
                }

                if (!threadrunflag)
                {
                    break;
                }

                DateTime dtcurrent = DateTime.Now;
                // Stops after 5 seconds without data: if data last arrived at t=12.0 s, a check at
                // t=17.1 s gives 12.1 s, which is later than 12.0 s, so the loop breaks.
                if (dtcurrent.AddSeconds(-5.0).CompareTo(dtlast) > 0)
                {
                    break;
                }

                try
                {
                    // Old-version mode reads with listener and other modes with listener2; a throw
                    // is logged and ends the loop the same way a timeout does.
                    if (ClsGlobal.isOldver)
                    {
                        tmp = clsDownLoadIntf.listener(data);
                    }
                    else
                    {
                        tmp = clsDownLoadIntf.listener2(data);
                    }

                }
                catch (Exception err)
                {
                    ClsFormInfo.LogError(err);
                    break;
                }

                // Only a positive count resets the idle timer and is parsed; 0 or less means
                // nothing arrived on this poll.
                if (tmp > 0)
                {
                    dtlast = System.DateTime.Now;
                    receivedata(data, tmp);
                }

                iloop++;
            }


            // Runs however the loop ended: timeout, read error or the flag being cleared.
            setStateMode(false);
            toolStripStatusLabel1.Text = errorinsertcount.ToString();

        }

        /// <summary>
        /// The upload loop runs synchronously, so the export and the completion message come only
        /// after it ends, including when it ended on an error or a timeout.
        /// </summary>
        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            tsmiUpUSBData_Click(null, null);
            ClsCYFileOPControl frm = new ClsCYFileOPControl();
            frm.ExportFile(false);
            MessageBox.Show("上传完成！");

        }

        private void receivedata(byte[] data, int nBytesCount)
        {
            // CheckData classifies the raw bytes, and the code is then matched three ways: as
            // returned, XORed with P232_NO, and XORed with USB_NO.
            int nPackageType = ClsRealTimeControl.CheckData(data, nBytesCount);

            bool flag = true;

            // First pass: Success increments m_nStartFlag, the other listed types are recognised
            // and ignored, and only an unmatched code goes on to the next pass.
            switch ((byte)nPackageType)
            {
                case (int)TsdkDLL.PACKAGE_RESULT.Success:
                    m_nStartFlag++;
                    break;
                case (int)TsdkDLL.PACKAGE_TYPE.query: //赋值指令
                case (int)TsdkDLL.PACKAGE_TYPE.makesure://刷数据自动完成（新增）
                case (int)TsdkDLL.PACKAGE_TYPE.collect: //收货采集
                case (int)TsdkDLL.PACKAGE_TYPE.returnflag: //收到附送指令
                    break;
                default:
                    flag = false;
                    break;
            }

            if (flag)
            {
                return;
            }

            byte packageType = (byte)nPackageType;
            // Second pass: removing the RS-232 port bit and then finding query means a data record
            // arrived over the serial port.
            packageType = (byte)(packageType ^ (byte)TsdkDLL.PORT.P232_NO);

            flag = true;

            switch (packageType)
            {
                case (int)TsdkDLL.PACKAGE_TYPE.query:
                    byte[] str_ack = new byte[4];
                    ClsScanInfo Aobj = new ClsScanInfo();
                    Aobj.nPort = ClsGlobal.defaultComPort;
                    bool bRet = false;
                    // Passing false selects the serial-port form of the parse, which fills the
                    // record fields and the 4-byte acknowledgement.
                    bRet = ClsRealTimeControl.AnalyseData2(data, nBytesCount, false,
                 str_ack, ref Aobj.cBarcode, ref Aobj.cBatch, ref Aobj.cProductDate,
                  ref Aobj.cExpireDate, ref Aobj.cSelfID, ref Aobj.cBill, ref Aobj.nAmount,
                 ref Aobj.nPrice, ref Aobj.nOrginType, ref Aobj.nChannel, ref Aobj.nSerial,
                ref Aobj.cOPTime, ref Aobj.cMachineNo, ref Aobj.nStartFlag, ref Aobj.nEndFlag);
                    try
                    {
                        // The acknowledgement is written whether or not parsing succeeded; a write
                        // error only resets the flags through CloseonError, and processing of the
                        // record continues.
                        serialPort1.Write(str_ack, 0, 4);
                    }
                    catch (System.Exception err)
                    {
                        CloseonError(err);
                    }
                    if (Aobj.nChannel > 99)
                    { Aobj.nChannel = 1; }
                    Aobj.dtReceive = System.DateTime.Now;

                    // A record with the same serial number and operation time as the last one on
                    // its channel is treated as a resend and dropped, except in develop mode,
                    // where it is stored again.
                    if (psLastSerial[Aobj.nChannel].nLastSerial == (int)Aobj.nSerial && psLastSerial[Aobj.nChannel].sOPTime == Aobj.cOPTime)
                    {
                        if (!ClsGlobal.isDevelop)
                        {
                            break;
                        }
                    }
                    // The markers are updated before the parse check, so a record that failed to
                    // parse still becomes the reference for spotting duplicates.
                    psLastSerial[Aobj.nChannel].nLastSerial = (int)Aobj.nSerial;
                    psLastSerial[Aobj.nChannel].sOPTime = Aobj.cOPTime;
                    // Records that failed to parse are not stored.
                    if (!bRet)
                    {
                        break;
                    }

                    insertdata(Aobj);
                    break;

                case (int)TsdkDLL.PACKAGE_TYPE.makesure:
                    break;
                case (int)TsdkDLL.PACKAGE_TYPE.collect:
                    break;

                // Comparison packets are recognised here and then ignored.
                case (int)TsdkDLL.PACKAGE_TYPE.digbarcode: //对比条码
                case (int)TsdkDLL.PACKAGE_TYPE.digbatch: //对比批次
                case (int)TsdkDLL.PACKAGE_TYPE.digproductdate: //对比生产日期
                case (int)TsdkDLL.PACKAGE_TYPE.digexpiredate: //对比失效日期
                    break;
                default:
                    flag = false;
                    break;
            }

            if (flag)
            {
                return;
            }

            packageType = (byte)nPackageType;
            // Third pass, for USB: only returnflag is handled, and any other code is dropped
            // without a message.
            packageType = (byte)(packageType ^ (byte)TsdkDLL.PORT.USB_NO);

            switch (packageType)
            {
                case (int)TsdkDLL.PACKAGE_TYPE.returnflag:
                    //附送指令
                    byte[] str_ack3 = new byte[4];
                    ClsScanInfo Aobj3 = new ClsScanInfo();
                    Aobj3.nPort = "USB";
                    // Passing true selects the USB form of the parse; the acknowledgement it fills
                    // is not sent anywhere on this path.
                    bool bRet3 = ClsRealTimeControl.AnalyseData2(data, nBytesCount, true,
                 str_ack3, ref Aobj3.cBarcode, ref Aobj3.cBatch, ref Aobj3.cProductDate,
                  ref Aobj3.cExpireDate, ref Aobj3.cSelfID, ref Aobj3.cBill, ref Aobj3.nAmount,
                 ref Aobj3.nPrice, ref Aobj3.nOrginType, ref Aobj3.nChannel, ref Aobj3.nSerial,
                ref Aobj3.cOPTime, ref Aobj3.cMachineNo, ref Aobj3.nStartFlag, ref Aobj3.nEndFlag);
                    Aobj3.dtReceive = System.DateTime.Now;
                    if (Aobj3.nChannel > 99)
                    { Aobj3.nChannel = 1; }
                    // Same duplicate rule as the serial-port path, written as a positive test:
                    // insert when the serial or the time differs, or always in develop mode, and
                    // only a record that parsed.
                    if (psLastSerial[Aobj3.nChannel].nLastSerial != (int)Aobj3.nSerial || psLastSerial[Aobj3.nChannel].sOPTime != Aobj3.cOPTime || ClsGlobal.isDevelop)
                    {
                        psLastSerial[Aobj3.nChannel].nLastSerial = (int)Aobj3.nSerial;
                        psLastSerial[Aobj3.nChannel].sOPTime = Aobj3.cOPTime;

                        if (bRet3)
                        {
                            insertdata(Aobj3);
                        }
                    }
                    break;
            }
        }
        private delegate bool ShowCallback(ClsScanInfo Aobj);
        /// <summary>
        /// Cleans one received record and stores it; it returns false when the origin type is out
        /// of range or when any step throws, in which case ShowSaveFail reports the error.
        /// </summary>
        private bool insertdata(ClsScanInfo Aobj)
        {

            try
            {
                // Origin types outside 0 to 10 are rejected before any field is changed.
                if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                {
                    return false;
                }

                // When a quantity suffix is configured, it is split off the barcode: with
                // defaultNumber 3, "6901234567890005" becomes barcode "6901234567890" and amount
                // 5. If the suffix does not parse as a number, the amount stays 1 and the barcode
                // is kept whole.
                if (Aobj.nAmount == 1 && ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Length > ClsGlobal.defaultNumber)
                {
                    string ss = Aobj.cBarcode.Replace("\r", "");
                    string ss1 = ss.Substring(0, ss.Length - ClsGlobal.defaultNumber);
                    string ss2 = ss.Substring(ss.Length - ClsGlobal.defaultNumber, ClsGlobal.defaultNumber);
                    try
                    {
                        Aobj.nAmount = Int16.Parse(ss2);
                        Aobj.cBarcode = ss1;
                    }
                    catch
                    {
                        Aobj.nAmount = 1;
                    }
                }

                // Called after the barcode and amount split but before the NUL characters are
                // stripped below.
                objControl.update(Aobj);

                // Device strings can carry NUL padding, so NUL characters are removed from each
                // field that is not null.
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
                // A machine number whose first byte lies outside 32 to 127 is cleared; otherwise
                // it is cut to at most its first 40 bytes in the default encoding.
                if (Aobj.cMachineNo.Length > 0)
                {

                    Byte[] bcl = System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                    if (bcl[0] < 32 || bcl[0] > 127)
                    {
                        Aobj.cMachineNo = string.Empty;
                    }
                    else
                    {
                        Aobj.cMachineNo = System.Text.Encoding.Default.GetString(bcl, 0, System.Math.Min(40, bcl.Length));
                    }
                }

                string a = "";
                bool isRight = false;

                // As written, isRight stays false, so each record reaching this point gets
                // bUseFlag "N" and increments errorinsertcount.
                if (isRight == true)
                {
                    Aobj.bUseFlag = "Y";

                }
                else
                {
                    Aobj.bUseFlag = "N";
                    errorinsertcount++;
                }

                // The record is inserted locally only when isLocalBackup is on; otherwise update
                // above is its only store.
                if (ClsGlobal.isLocalBackup)
                {
                    objControl.insertScanInfo(Aobj);
                }

                if (a.Length == 0)
                {
                    a = Resources.rsNoProcess;
                }
                else
                {
                    // 处理时间
                    a += Aobj.dtReceive.ToString(ClsGlobal.dtFormat + ".ffff");
                }

            }
            catch (Exception err)
            {
                ClsFormInfo.ShowSaveFail(this, err);
                return false;
            }
            return true;
        }

        private void toolStrip4_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
    }
}
