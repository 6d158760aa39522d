/*
 * Menu and toolbar handlers on the main form that move data between local tables, import files and
 * a connected device. Most download handlers follow one sequence: build or import data, write a
 * .DLF file under ClsGlobal.ssFileSendDir, call AttemptConnection, send a command through
 * clsDownLoadIntf, then pass the file to downloadfile once the command returns 0. Upload handlers
 * send an upload command and then poll the listener, feeding each chunk to receivedata until the
 * device goes quiet. Short Thread.Sleep pauses paired with Application.DoEvents separate the steps
 * while the window keeps processing messages. Other handlers switch the UI language, pick the
 * table view and open query dialogs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using System.Globalization;
using System.Threading;

using System.IO;

using BRATENO.Properties;

using DBAccess.BRATANIA;
using Entity.EAI;
using Boundary.EAI;

using Control.STK;
using Control.DORREVIK;
using Entity.STK;

namespace Boundary.STK
{
    public partial class frmMain : Form
    {
        private delegate bool CloseonErrorCallback(Exception ex);
        private delegate bool ShowCallback(ClsScanInfo Aobj);
        private delegate bool ShowInfoCallback(string msg);
        private delegate bool ShowRepeatInfoCallback(int serial);
        private delegate bool ShowSubmitInfoCallback(string type, string barcode, double qty, double price, int nChannel, string billno);
        private delegate bool ShowTestInfoCallback(string msg);

        /// <summary>
        /// A value type, so a copy taken from a collection or passed by value is independent, and
        /// changes must be stored back to take effect.
        /// </summary>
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
            public DataTable dtData;      //查询出来的资料
            public int recordcount;       //下载资料笔数
            public int recordno;          //返回时返回的最后笔记录数
        }

        /// <summary>
        /// Handler for goods import and download. The customer setting decides both the importer
        /// and whether the shared DownloadGoods call at the end runs.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Each customer setting selects its own import path. EVDELIN and HYSOFTDB return after
            // their own download. JALRIMEX, EVLETIA and DRARATEC first reload the goods table from
            // goods.txt and then fall through to the shared DownloadGoods at the end.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVDELIN))
            {
                Download9800FZGoods(true,true);
                return;
            }

            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerHYSOFTDB))
            {
                DownloadHYGoods(true);
                return;
            }

            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerJALRIMEX))
            {
                // This importer and the two below first empty the goods table, so the device
                // receives only rows read from the new goods.txt and not old rows mixed with new
                // ones.
                ClsCYDataControl cydatacontrol = new ClsCYDataControl();
                ClsDataControl dc = new ClsDataControl();
                dc.DeleteData(ClsFileFormatControl.FILEGOODS);
                bool isok = cydatacontrol.ImportText();
                // On a failed import the handler returns before DownloadGoods, so the device is
                // not sent a goods table that is empty or only partly filled.
                if (!isok)
                {
                    ShowInfo("读取goods.txt失败!");
                    return;
                }
            }

            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVLETIA))
            {
                ClsEVLETIADataControl xsjdatacontrol = new ClsEVLETIADataControl();
                ClsDataControl dc = new ClsDataControl();
                dc.DeleteData(ClsFileFormatControl.FILEGOODS);
                bool isok = xsjdatacontrol.ImportText();
                if (!isok)
                {
                    ShowInfo("读取goods.txt失败!");
                    return;
                }
            }

            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerDRARATEC))
            {
                ClsDRARATECDataControl csscdatacontrol = new ClsDRARATECDataControl();
                ClsDataControl dc = new ClsDataControl();
                dc.DeleteData(ClsFileFormatControl.FILEGOODS);
                bool isok = csscdatacontrol.ImportText();
                if (!isok)
                {
                    ShowInfo("读取goods.txt失败!");
                    return;
                }

            }
            DownloadGoods(true,true,true);
        }

        /// <summary>
        /// Sends a program (type 0) or library (type 1) file chosen by the user to the device. The
        /// command depends on the system number. For example, with the 9800 system and type 0, no
        /// command is sent, nret stays -1, and the error message appears before any transfer.
        /// </summary>
        private void downloadprogramandlib(int type)
        {
            
            string downfile = string.Empty;
            // The file is chosen before the connection is attempted, so cancelling the dialog
            // leaves the port untouched.
            if (DialogResult.OK != ofdProgram.ShowDialog())
            {
                return;
            }
            downfile = ofdProgram.FileName;
            if (!AttemptConnection())
            {
                return;
            }

            // Waits three seconds while messages are still processed, both before the command and
            // again before the file transfer.
            Application.DoEvents();
            Thread.Sleep(3000);
            int nret = -1;

            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800))
            {
                if (type != 0)
                {
                    nret = clsDownLoadIntf.DownloadCMD(downfile, (byte)enum_BackGround.COMMUNICATIONMODE_UPDATE);
                }
            }
            else
            {
                nret = clsDownLoadIntf.FIREDownloadCMD(downfile);
            }

            // The file itself is transferred only after the command returns 0.
            if (nret != 0)
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
                return;
            }

            Application.DoEvents();
            Thread.Sleep(3000);
            downloadfile(downfile);
        }

        /// <summary>
        /// Imports a goods file chosen by the user, or for one customer setting a file at a fixed
        /// path, into the emptied goods table. The message returned by importdata is shown.
        /// </summary>
        private void ToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            string impfilename = string.Empty;

            //该客户从固定目录取spzd.txt
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerVALRELIA))
            {
                impfilename = @"c:\phh\spzd.txt";
                // For the fixed path there is no dialog, so a missing file is reported and the
                // import stops before any table is cleared.
                if (!File.Exists(impfilename))
                {
                    ShowInfo("文件不存在!" + impfilename);
                    return;
                }
            }
            else
            {
                if (DialogResult.OK != ofdCommodity.ShowDialog())
                {
                    return;
                }
                impfilename = ofdCommodity.FileName;
            }
            this.Cursor = Cursors.WaitCursor;

            ClsDataControl dc = new ClsDataControl();
            // The goods table is emptied before importdata runs, so the table ends up holding only
            // the rows from this file.
            dc.DeleteData(ClsFileFormatControl.FILEGOODS);

            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string msg = dc.importdata(ClsFileFormatControl.FILEGOODS, impfilename);

            //是否要修改goosid
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerRENSATIXC))
            {
                ClsCYTATROScanDataControl.updategoodsID();
            }

            ShowInfo(msg);
            this.Cursor = Cursors.Default;
        }

        private void ToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            FrmParameterFile2 frm = new FrmParameterFile2();
            frm.setType(0);
            frm.ShowDialog();
        }

        /// <summary>
        /// Opens the connection and downloads goods without the import step that the first goods
        /// menu item performs. The first flag passed to DownloadGoods is false here and true in the
        /// other callers.
        /// </summary>
        private void ToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            this.openconnect();
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerHYSOFTDB))
            {
                DownloadHYGoods(false);
            }
            else
            {
                DownloadGoods(false,true,true);
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Reapplies localized resources after a culture change. It covers the top-level controls,
        /// the checkbox, menu items two levels deep, toolbar buttons, split-button drop-down items
        /// and the list view columns.
        /// </summary>
        private void ApplyResource()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            // Only direct children of the form are visited here. Nested controls are handled only
            // where they are listed explicitly below.
            foreach (System.Windows.Forms.Control ctl in this.Controls)
            {
                resources.ApplyResources(ctl, ctl.Name);
            }
            resources.ApplyResources(ckbIsNotQuery, ckbIsNotQuery.Name);
            for (int i = 0; i < menuStrip1.Items.Count; i++)
            {
                object obj = menuStrip1.Items[i];
                // Exact type checks are used, so separators and other item types are skipped, and
                // so are subclasses of the menu item type.
                if (obj.GetType() == typeof(ToolStripMenuItem))
                {
                    resources.ApplyResources(obj, ((ToolStripMenuItem)obj).Name);
                    for (int j = 0; j < ((ToolStripMenuItem)obj).DropDownItems.Count; j++)
                    {
                        object obj1 = ((ToolStripMenuItem)obj).DropDownItems[j];
                        if (obj1.GetType() == typeof(ToolStripMenuItem))
                        {
                            resources.ApplyResources(obj1, ((ToolStripMenuItem)obj1).Name);
                        }
                    }
                }
            }

            for (int i = 0; i < tsDownload.Items.Count; i++)
            {
                object obj = tsDownload.Items[i];
                if (obj.GetType() == typeof(ToolStripButton))
                {
                    resources.ApplyResources(obj, ((ToolStripButton)obj).Name);
                }

                if (obj.GetType() == typeof(ToolStripSplitButton))
                {
                    resources.ApplyResources(obj, ((ToolStripSplitButton)obj).Name);
                    for (int j = 0; j < ((ToolStripSplitButton)obj).DropDownItems.Count; j++)
                    {
                        ToolStripItem titem = ((ToolStripSplitButton)obj).DropDownItems[j];
                        resources.ApplyResources(titem, titem.Name);
                    }
                }
            }

            for (int i = 0; i < listView2.Columns.Count; i++)
            {
                ColumnHeader columnHeader = listView2.Columns[i];
                // Column headers are looked up by their Tag rather than their Name, so every
                // column in listView2 needs a non-null Tag or ToString throws.
                resources.ApplyResources(columnHeader, columnHeader.Tag.ToString());
            }

            // languagetype 0 uses the assembly title as the window caption, and any other value
            // uses the trademark attribute.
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
        /// Switches the UI to the default resources. The thread UI culture is set before
        /// ApplyResource because ApplyResources reads CurrentUICulture. Resources.Culture is set
        /// afterwards, so later messages use the same culture.
        /// </summary>
        private void tsmiZHS_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("");
            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new CultureInfo("");
            helpToolStripMenuItem.Visible = true;
            languagetype = 0;
            ApplyResource();
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
        }

        /// <summary>
        /// Same sequence for English. It also hides the help menu, and languagetype 1 makes the
        /// caption come from the trademark attribute.
        /// </summary>
        private void tsmiEnglish_Click(object sender, EventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = new CultureInfo("en");
            helpToolStripMenuItem.Visible = false;
            languagetype = 1;
            ApplyResource();
            DBAccess.BRATANIA.ClsGlobal.AppCultureInfo = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
            BRATENO.Properties.Resources.Culture = DBAccess.BRATANIA.ClsGlobal.AppCultureInfo;
        }
        
        /// <summary>
        /// The database connection is opened first only when data is written to the software
        /// database and queries are not local.
        /// </summary>
        private void tsmiGoodsQuery_Click(object sender, EventArgs e)
        {
            if (ClsGlobal.isInsertSoftwareDB&&!ClsGlobal.isLocalQuery)
            {
                openconnect();
            }
            // Closes any open query form still alive before creating a new modal one, so only one
            // instance exists at a time.
            if (pfrmGoodsQuery2 != null && !pfrmGoodsQuery2.IsDisposed)
            {
                pfrmGoodsQuery2.Close();
                pfrmGoodsQuery2 = null;
            }

            pfrmGoodsQuery2 = new frmGoodsQuery2();
            pfrmGoodsQuery2.ShowDialog();
        }

        /// <summary>
        /// Imports a goods text file with the format's HASTITLE setting, then downloads the goods.
        /// </summary>
        private void tsmiDownFile_Click(object sender, EventArgs e)
        {
            string impfilename = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            impfilename = ofdCommodity.FileName;

            ClsDataControl dc = new ClsDataControl();
            dc.DeleteData(ClsFileFormatControl.FILEGOODS);

            ClsFileFormatControl fmt = new ClsFileFormatControl();
            // Only an exact "Y" counts as having a header row. Any other value, including
            // lower-case "y", means the first line is read as data.
            bool hasttile = fmt.getFileFormatValue("GOODSIN", "HASTITLE").Equals("Y");

            ClsZMFileOPControl ctr = new ClsZMFileOPControl();

            bool isok = ctr.ImportText(impfilename, hasttile);
            if (!isok)
            {
                ShowInfo("文件格式不符,请检查!");
                ShowInfo(BRATENO.Properties.CommResource.rsImportFail);
                return;
            }
            else
            {
                ShowInfo(BRATENO.Properties.CommResource.rsImportSuccess);
            }
            // The goods are downloaded only after a successful import, so the device gets what
            // the table now holds.
            DownloadGoods(true,true,false);
        }

        /// <summary>
        /// Receives scan data from the device. It resets the error counter, sends the upload
        /// command for the current system, then polls the listener until no data has arrived for
        /// five seconds, threadrunflag is false, or the read throws.
        /// </summary>
        private void tsmiUpUSBData_Click(object sender, EventArgs e)
        {

            this.openconnect();

            errorinsertcount = 0;
            toolStripStatusLabel1.Text = errorinsertcount.ToString();
            // Sets receivetype to 2 before any data arrives, so receivedata sees the mode of this
            // upload.
            receivetype = 2;

            if (!AttemptConnection())
            {
                return;
            }

            Application.DoEvents();
            Thread.Sleep(500);
            int nret = -1;
            // Systems 9800 and 9900 use the generic upload command with code 0x93, and all others
            // use the item upload command.
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800)
                || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900))
            {
                 nret = clsDownLoadIntf.UploadCMD(0x93);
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

            // The flag is raised and the UI switched to transfer state only after the device
            // accepts the command. After the loop, setStateMode(false) restores the UI.
            threadrunflag = true;
            setStateMode(true);

            int i = 0;
            Application.DoEvents();
            Thread.Sleep(10);
            int readcount = 0;
            byte[] readBuffer = new byte[ReadLength];
            DateTime startdate = DateTime.Now;
            while (true)
            {

                // Messages are pumped about every 200 polls, so the window stays responsive and
                // the loop can see threadrunflag change without yielding on every read.
                if (i > 200)
                {
                    i = 0;
                    Application.DoEvents();
                }

                if (!threadrunflag)
                {
                    break;
                }

                DateTime nowdate = DateTime.Now;
                // True once more than five seconds have passed since startdate. For example, if
                // the last data arrived at t = 3 s, the loop ends on the first poll after t = 8 s.
                if (nowdate.AddSeconds(-5).CompareTo(startdate) > 0)
                {
                    break;
                }

                try
                {
                    // ClsGlobal.isOldver selects which listener method reads into the shared
                    // buffer.
                    if (ClsGlobal.isOldver)
                    {
                        readcount = clsDownLoadIntf.listener(readBuffer);
                    }
                    else
                    {
                        readcount = clsDownLoadIntf.listener2(readBuffer);
                    }
                }catch(Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    break;
                }

                if (readcount > 0)
                {
                    // Each chunk of data restarts the five-second window, so long transfers are
                    // not cut off while data keeps coming.
                    startdate = DateTime.Now;
                    receivedata(readBuffer, readcount);
                }
                i++;
            }
            setStateMode(false);
            toolStripStatusLabel1.Text = errorinsertcount.ToString();
        }

        /// <summary>
        /// Runs the upload and then the export for the configured customer. The export runs after
        /// the upload returns even if the connection or command failed, because the upload reports
        /// failure only through messages.
        /// </summary>
        private void tsbtnReceiveUSB_Click(object sender, EventArgs e)
        {
            tsmiUpUSBData_Click(null, null);
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO))
            {
                ClsHXFileOPControl ctr = new ClsHXFileOPControl();
                ctr.ExpoftBBF();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO2))
            {
                ClsHXFileOPControl2 ctr = new ClsHXFileOPControl2();
                ctr.ExpoftTXT();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO3))
            {
                ClsHXFileOPControl3 ctr = new ClsHXFileOPControl3();
                ctr.ExpoftTXT();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerJALRIMEX))
            {
                ClsCYFileOPControl ctr = new ClsCYFileOPControl();
                ctr.ExportFile();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerTELNERIX))
            {

                ClsTELNERIXFileOPControl ctr = new ClsTELNERIXFileOPControl();
                ctr.ExportFile();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVLETIA))
            {

                ClsEVLETIAFileOPControl ctr = new ClsEVLETIAFileOPControl();
                ctr.ExportFile();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDRARATEC))
            {

                ClsDRARATECFileOPControl ctr = new ClsDRARATECFileOPControl();
                ctr.ExportFile();
            }
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerLANDANIX))
            {
                ClsLANDANIXFileOPControl ctr = new ClsLANDANIXFileOPControl();
                ctr.ExportFile();
            }
        }

        /// <summary>
        /// A click on the main part of the split button only opens its drop-down. The actual
        /// actions are the menu items inside it.
        /// </summary>
        private void tsbtnDownload_ButtonClick(object sender, EventArgs e)
        {
            tsbtnDownload.ShowDropDown();
        }

        /// <summary>
        /// Sends the bill numbers to the device. getBillNosChar fills the buffer and returns the
        /// byte count, DownloadDATABILL announces that count, and TransmitToDevice sends exactly
        /// that many bytes.
        /// </summary>
        private void tsmiDownloadBill_Click(object sender, EventArgs e)
        {
            if (!AttemptConnection())
            {
                return;
            }

            Application.DoEvents();
            Thread.Sleep(500);
            byte[] datenobuffer = new byte[ReadLength];
            int datenolen = objDataQueryControl.getBillNosChar(datenobuffer, 0);
            clsDownLoadIntf.DownloadDATABILL(datenolen);

            Application.DoEvents();
            Thread.Sleep(500);
            clsDownLoadIntf.TransmitToDevice(datenobuffer, datenolen);
        }

        /// <summary>
        /// Imports a fixed comma-separated file through ImportText2 with 0 as the second argument
        /// and shows the returned number.
        /// </summary>
        private void tsmitestDownload_Click(object sender, EventArgs e)
        {
            int i = clsRealTimeIntf.ImportText2("D:\\Users\\testuser\\Desktop\\ysct.txt", 0, ",");
            ShowInfo(i.ToString());
        }

        /// <summary>
        /// Empties the bills table and imports a file chosen by the user into it, then shows the
        /// message returned by importdata.
        /// </summary>
        private void tsmiImportFileBills_Click(object sender, EventArgs e)
        {
            string impfilename = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            impfilename = ofdCommodity.FileName;

            ClsDataControl dc = new ClsDataControl();
            dc.DeleteData(ClsFileFormatControl.FILEBILLS);

            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string msg = dc.importdata(ClsFileFormatControl.FILEBILLS, impfilename);
            ShowInfo(msg);
        }

        /// <summary>
        /// Loads goods from goods.DBF, a path resolved against the current working directory, and
        /// then downloads goods without asking for a file.
        /// </summary>
        private void tsmiDownloadGoods_Click(object sender, EventArgs e)
        {
            ClsHXDataControl hxdc = new ClsHXDataControl();
            hxdc.ImportDBFGOODS(ClsFileFormatControl.FILEGOODS, "goods.DBF");

            DownloadGoods(true,true,false);

        }

        /// <summary>
        /// Builds a combined vendor, customer and organization file, COLL.DLF, from three DBF
        /// tables and sends it with the batch download command.
        /// </summary>
        private void tsmiDownloadCollaborator_Click(object sender, EventArgs e)
        {

            //导入客户资料表 
            ClsHXDataControl hxdc = new ClsHXDataControl();
            hxdc.ImportDBFVender(ClsFileFormatControl.FILEVENDOR, "Vendor.dbf");
            hxdc.ImportDBFCustomer(ClsFileFormatControl.FILECUSTOMER, "PfCustom.dbf");
            hxdc.ImportDBFOrg(ClsFileFormatControl.FILESTOCK, "SubShop.DBF");

            //读取文件
            string filename = ClsGlobal.ssFileSendDir + "\\COLL.DLF";
            // A failure to create the directory is logged and shown but does not stop the handler.
            // getCollaboratorFile is still called with the path.
            if (!Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (Exception ex)
                {
                    ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
            int nret = 0;
            // A positive result means the file was written, 0 means there were no rows, and a
            // negative value means writing failed. Only the positive case continues to the device.
            nret = hxdc.getCollaboratorFile(true, filename);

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

            Thread.Sleep(1000);
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);

            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo("开始下载客户与供应商资料!");

            Application.DoEvents();
            Thread.Sleep(2000);
            // Command results: 0 means the file is then transferred, -2 is reported as no data,
            // and any other value as an error response from the device.
            nret = clsDownLoadIntf.LotDownloadCMD(filename);
            if (nret == 0)
            {
                Application.DoEvents();
                Thread.Sleep(500);
                downloadfile(filename);
            }else if (nret == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
            }

        }

        /// <summary>
        /// Imports stock-count bills from pddata.dbf and sends them as bill type 2 through the
        /// shared bill download.
        /// </summary>
        private void tsmiDownloadPDS_Click(object sender, EventArgs e)
        {
            ClsHXDataControl hxdc = new ClsHXDataControl();
            hxdc.ImportDBFCount(ClsFileFormatControl.FILEBILLS, "pddata.dbf");
            //读取文件
            string filename = ClsGlobal.ssFileSendDir + "\\pddata.DLF";
            DownloadBillData(filename, "开始下载盘点单资料!", 2, hxdc);
        }

        /// <summary>
        /// Imports purchase orders from orderf.DBF and sends them as bill type 6.
        /// </summary>
        private void tsmiDownloadOrders_Click(object sender, EventArgs e)
        {
            ClsHXDataControl hxdc = new ClsHXDataControl();
            hxdc.ImportDBFOrder(ClsFileFormatControl.FILEBILLS, "orderf.DBF");
            //读取文件
            string filename = ClsGlobal.ssFileSendDir + "\\Orderf.DLF";
            DownloadBillData(filename, "开始下载采购单资料!", 6, hxdc);
        }

        /// <summary>
        /// Imports wholesale prices from PfCuInfo.dbf and sends them as bill type 3.
        /// </summary>
        private void tsmiDownloadPrices_Click(object sender, EventArgs e)
        {
            ClsHXDataControl hxdc = new ClsHXDataControl();
            hxdc.ImportPFPrices(ClsFileFormatControl.FILEBILLS, "PfCuInfo.dbf");
            //读取文件
            string filename = ClsGlobal.ssFileSendDir + "\\PfCuInfo.DLF";
            DownloadBillData(filename, "开始下载批发价格表资料!", 3, hxdc);
        }

        /// <summary>
        /// Shared flow for the three bill handlers above. The caller has already filled the bills
        /// table, type selects what getBillDataFile writes into filename, and info is shown once
        /// the connection is made.
        /// </summary>
        private void DownloadBillData(string filename, string info, int type, ClsHXDataControl datacontrol)
        {

            if (!Directory.Exists(ClsGlobal.ssFileSendDir))
            {
                try
                {
                    Directory.CreateDirectory(ClsGlobal.ssFileSendDir);
                }
                catch (Exception ex)
                {
                    ShowInfo("创建目录失败");
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(ClsGlobal.ssFileSendDir);
                }
            }
            int nret = 0;
            // Return codes follow the same rule as the collaborator file. Positive continues, 0
            // means no data, and negative means the file could not be created.
            nret = datacontrol.getBillDataFile(true, type, filename);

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

            Thread.Sleep(1000);
            ShowInfo(BRATENO.Properties.Resources.rsDownloadStart);

            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo(info);

            Application.DoEvents();
            Thread.Sleep(2000);
            // BillDataDownloadCMD uses the same codes: 0 transfers the file, -2 means no data, and
            // anything else is an error response.
            nret = clsDownLoadIntf.BillDataDownloadCMD(filename);
            if (nret == 0)
            {
                Application.DoEvents();
                Thread.Sleep(500);
                downloadfile(filename);
            }else if (nret == -2)
            {
                ShowInfo(BRATENO.Properties.CommResource.rsNoData);
            }
            else
            {
                ShowInfo(BRATENO.Properties.Resources.rsErrorRespond);
            }
        }

        /// <summary>
        /// Lets the user pick an organization from SubShop.DBF and sends it to the device.
        /// totalorgno starts at 1 and is overwritten by SelectOrg through ref.
        /// </summary>
        private void tsmiDownloadOrg_Click(object sender, EventArgs e)
        {
            ClsHXDataControl hxdc = new ClsHXDataControl();
            int totalorgno = 1;
            string org = hxdc.SelectOrg("SubShop.DBF", ref totalorgno);
            // An empty string means no organization was chosen, and the handler stops before
            // connecting.
            if (org.Length < 1)
            {
                ShowInfo("选择组织号有误!");
                return;
            }

            if (!AttemptConnection())
            {
                return;
            }

            Application.DoEvents();
            Thread.Sleep(500);

            // The payload is the count followed by the organization text, encoded with the system
            // default code page. For example, totalorgno 3 and org "A01" give "3A01", which is 4
            // bytes, and DownloadDATAMACHINE announces length 4 before the bytes are transmitted.
            byte[] ydthisloctbuffer = Encoding.Default.GetBytes(totalorgno.ToString()+org);
            clsDownLoadIntf.DownloadDATAMACHINE(ydthisloctbuffer.Length);

            Application.DoEvents();
            Thread.Sleep(500);

            clsDownLoadIntf.TransmitToDevice(ydthisloctbuffer, ydthisloctbuffer.Length);
            ShowInfo("设置组织成功!");
            //保存当前
            hxdc.setOrg(org);
        }

        private void tsbtnExport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Empties the size table and imports a file chosen by the user into it.
        /// </summary>
        private void tsmiImportFileSize_Click(object sender, EventArgs e)
        {
            string impfilename = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            impfilename = ofdCommodity.FileName;

            ClsDataControl dc = new ClsDataControl();
            dc.DeleteData(ClsFileFormatControl.FILESIZE);

            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string msg = dc.importdata(ClsFileFormatControl.FILESIZE, impfilename);
            ShowInfo(msg);
        }

        /// <summary>
        /// Empties the color table and imports a file chosen by the user into it.
        /// </summary>
        private void tsmiImportFileColor_Click(object sender, EventArgs e)
        {
            string impfilename = string.Empty;
            if (DialogResult.OK != ofdCommodity.ShowDialog())
            {
                return;
            }
            impfilename = ofdCommodity.FileName;

            ClsDataControl dc = new ClsDataControl();
            dc.DeleteData(ClsFileFormatControl.FILECOLOR);

            ShowInfo(BRATENO.Properties.Resources.rsImportStart);
            string msg = dc.importdata(ClsFileFormatControl.FILECOLOR, impfilename);
            ShowInfo(msg);
        }

        /// <summary>
        /// This item and tsmicheck act as a pair of exclusive options. Each checks itself, unchecks
        /// the other, copies its text to the parent menu and saves the matching table name as the
        /// TABLENAME parameter.
        /// </summary>
        private void tsmigoods_Click(object sender, EventArgs e)
        {
            tsmichooseview.Text = tsmigoods.Text;
            tsmigoods.Checked = true;
            tsmicheck.Checked = false;
            ClsParameterControl.savevalue(ClsFileFormatControl.TABLENAME, "PDAphpdb");
        }

        private void tsmicheck_Click(object sender, EventArgs e)
        {
            tsmichooseview.Text = tsmicheck.Text;
            tsmigoods.Checked = false;
            tsmicheck.Checked = true;
            ClsParameterControl.savevalue(ClsFileFormatControl.TABLENAME, "PDAphpdb2");
        }

        /// <summary>
        /// Closes any existing difference-query form that is still alive before showing a new modal
        /// one.
        /// </summary>
        private void tsmiDiffQuery_Click(object sender, EventArgs e)
        {
            if (pfrmDiffQuery != null && !pfrmDiffQuery.IsDisposed)
            {
                pfrmDiffQuery.Close();
                pfrmDiffQuery = null;
            }

            pfrmDiffQuery = new frmDiffQuery();
            pfrmDiffQuery.ShowDialog();
        }

        /// <summary>
        /// While the close button is enabled, writes the first three bytes of the open code to the
        /// serial port three times, 300 ms apart. When isDevelop is set, each write is also shown
        /// as ASCII.
        /// </summary>
        private void timerReset_Tick(object sender, EventArgs e)
        {
            if (tsbtnClose.Enabled)
            {
                byte[] OpenBuffer = new byte[5];
                ClsRealTimeControl.GetOpenCode(OpenBuffer);
                // Only 3 of the 5 buffer bytes are written each time. The buffer size leaves room
                // that GetOpenCode may fill.
                for (int i = 0; i < 3; i++)
                {
                    serialPort1.Write(OpenBuffer, 0, 3);
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(OpenBuffer, 3));
                    }
                    Thread.Sleep(300);
                    Application.DoEvents();
                }
                ShowTestInfo("重发命令");

            }
        }

        /// <summary>
        /// Downloads local bills through the 9800 bill path with its flag set to true.
        /// </summary>
        private void tsmiDownloadLocalBill_Click(object sender, EventArgs e)
        {
            Download9800Bills(true);
        }

        /// <summary>
        /// Type 1 selects the library update in downloadprogramandlib.
        /// </summary>
        private void tsmiUpdateLIB_Click(object sender, EventArgs e)
        {
            downloadprogramandlib(1);
        }

        /// <summary>
        /// Type 0 selects the program download. On the 9800 system this type sends no command and
        /// ends with the error message.
        /// </summary>
        private void tsmiDownloadProgram_Click(object sender, EventArgs e)
        {
            downloadprogramandlib(0);
        }

        /// <summary>
        /// 下载本地用户资料
        /// </summary>
        private void tsmiDownloadLocalUsers_Click(object sender, EventArgs e)
        {
            string pathinfo = ClsGlobal.ssFileSendDir + "\\" + ClsFileFormatControl.FILEUSERS + ".DLF";
            // Writes the users table to FILEUSERS.DLF under the send directory with record type
            // 154. The return value is a record count: 0 means nothing to send and negative means
            // the file failed.
            int nfilerecord = new Cls787DataQueryControl().get_BaseFile(154, ClsFileFormatControl.FILEUSERS, true, ClsGlobal.ssFileSendDir, pathinfo);
            if (nfilerecord == 0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            if (nfilerecord < 0)
            {
                ShowInfo(Resources.rsCreateFileError);
                return;
            }
            ShowInfo(Resources.rsCreateFileSuccess);
            if (!AttemptConnection())
                return;
            // The download command uses the same type code 154 as the file. The file is
            // transferred only when the command returns 0.
            if (clsDownLoadIntf.DownloadCMD(pathinfo, 154) == 0)
                downloadfile(pathinfo);
            else
                ShowInfo(Resources.rsErrorRespond);
        }

        /// <summary>
        /// 借出未归还差异查询，导出Excel
        /// </summary>
        private void tsmiSToolDiffQuery_Click(object sender, EventArgs e)
        {
            // Fetches the not-yet-returned differences with wildcard filters, so no field narrows
            // the result. A null table and an empty table are both reported as no data before any
            // save dialog opens.
            DataTable dtData = ClsS7433ToolScanDataControl.GetDiffQueryData("*", "*", string.Empty, string.Empty, string.Empty, string.Empty, "*", false);
            if (dtData == null || dtData.Rows.Count == 0)
            {
                ClsFormInfo.ShowInformation(this, CommResource.rsNoData);
                return;
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel (*.xls)|*.xls";
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            // ExportExcel returns false on failure, which shows a warning. Success gives no
            // message.
            if (!new ClsS7433ToolFileOPControl().ExportExcel(sfd.FileName, true, dtData, true))
                ClsFormInfo.ShowWarning(this, CommResource.rsExportFail);
        }

  
    }
}
