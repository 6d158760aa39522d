/*
 * Builds goods, index, lot and bill files and sends them through the shared clsDownLoadIntf
 * object, alongside the main form's toolbar, tray and closing handlers. Each download method
 * follows the same sequence: make sure ssFileSendDir exists, build the file with a data-control
 * class chosen by ClsGlobal settings, stop on a zero or negative record count, connect through
 * AttemptConnection, then issue a command and transfer the file with downloadfile. Waits between
 * steps are plain Thread.Sleep calls, with Application.DoEvents before them so status text is
 * drawn. DownloadHYGoods first asks the other end for a barcode list and builds its file from the
 * reply, holding threadrunflag and setStateMode for the whole exchange.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using BRATENO.Properties;
using DBAccess.BRATANIA;
using Boundary.EAI;
using Control.STK;
using Control.DORREVIK;


namespace Boundary.STK
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Opens the query dialog for the configured customer. Five customers have their own query
        /// form, shown modally, and the handler returns straight away. Every other customer gets a
        /// fresh frmQuery stored in pfrmQuery, so at most one generic query form exists at a time.
        /// </summary>
        private void tsBtnQuery_Click(object sender, EventArgs e)
        {
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerFENRIDOR))
            {
                frmXLQuery frm = new frmXLQuery();
                frm.ShowDialog();
                return;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerZALTARIA))
            {
                frmHYQuery frm = new frmHYQuery();
                frm.ShowDialog();
                return;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORVIZO))
            {
                frmNORVIZOQuery frm = new frmNORVIZOQuery();
                frm.ShowDialog();
                return;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORBETOR))
            {
                frmZMQuery frm = new frmZMQuery();
                frm.ShowDialog();
                return;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerVALRANIA))
            {
                frmCYTATROQuery frm = new frmCYTATROQuery();
                frm.ShowDialog();
                return;
            }
            // Closes a previous generic query form that is still alive before the field is
            // overwritten. The IsDisposed check avoids calling Close on a form that is already
            // gone.
            if (pfrmQuery != null && !pfrmQuery.IsDisposed)
            {
                pfrmQuery.Close();
                pfrmQuery = null;
            }
            pfrmQuery = new frmQuery();
            // The TELLANIA customer gets a ClsHDFileOPControl injected before the dialog opens;
            // all other customers use whatever frmQuery has by default.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerTELLANIA))
            {
                ClsHDFileOPControl tmpOpControl = new ClsHDFileOPControl();
                this.pfrmQuery.setFileOPControl(tmpOpControl);
            }
            pfrmQuery.ShowDialog();
        }

        /// <summary>
        /// Minimizing goes to MinimizeForm only in auto-run mode. In normal use the form minimizes
        /// to the taskbar as usual.
        /// </summary>
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                if (ClsGlobal.isAutoRunOnStart)
                {
                    MinimizeForm();
                }
            }
        }

        /// <summary>
        /// 电厂用的双击打开
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Undoes the minimize-to-tray state: shows and restores the form and hides the tray
            // icon, so only one of the two is visible at a time.
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            notifyIcon1.Visible = false;
        }

        private void frmMain_Shown(object sender, EventArgs e)
        {
            // The menu is set up before the auto-run steps, so the toolbar state is in place when
            // the open handler runs.
            setShowMenu();
            if (ClsGlobal.isAutoRunOnStart)
            {
                // In auto-run mode the form runs the open button's handler itself and then hides,
                // so the program can start working with no user action.
                tsbtnOpen_Click(sender, e);
                MinimizeForm();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Shows the parameter database dialog. Unless the software setting is the literal
        /// "default", openconnect runs first. The dialog result has no effect, because both
        /// outcomes end the method.
        /// </summary>
        private void tsBtnSetup_Click(object sender, EventArgs e)
        {
            if (ClsGlobal.defaultUsedSoftware != "default")
            {
                openconnect();
                Form frm = DataAccess.CreateParameterDB();
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    return;
                }
            }
            else
            {
                Form frm = DataAccess.CreateParameterDB();
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    return;
                }
            }

        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks the user to confirm closing. Any answer other than OK cancels the close and
            // leaves the form open.
            DialogResult dr = ClsFormInfo.ShowConfirm(this, CommResource.rsCloseSystem);
            e.Cancel = (dr != DialogResult.OK);
            if (e.Cancel)
            {
                return;
            }
            // If the close button is still enabled, its handler runs before the form goes away, so
            // its shutdown work is not skipped.
            if (this.tsbtnClose.Enabled)
            {
                tsbtnClose_Click(sender,e);
            }
        }

        /// <summary>
        /// Exports listView2 as semicolon-separated text: one header line of column captions, then
        /// one line per item made from its subitems in order.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            string path = ClsGlobal.ssFileSaveDir;
            // Falls back to the config path when no save directory is set or it is only
            // whitespace.
            if (path.Trim().Length == 0)
            {
                path = ClsGlobal.xmlConfigPath;
            }
            // The name is a 14-digit local timestamp followed by "listview.txt", so each export
            // gets a new file and an export in the same second overwrites the last. false means an
            // existing file is replaced, not appended to.
            string fileName = path + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + "listview.txt";
            StreamWriter sw = new StreamWriter(fileName, false);
            try
            {
                string str;
                string strData = string.Empty;
                // Joins the captions without a leading separator. For example, columns "A", "B",
                // "C" give the line "A;B;C".
                for (int i = 0; i < this.listView2.Columns.Count; i++)
                {
                    str = this.listView2.Columns[i].Text;
        
                    if (strData.Length==0)
                    {
                        strData = str;
                    }
                    else
                    {
                        strData = strData+";"+ str;
                    }
                }
                sw.WriteLine(strData);
                // An item with fewer subitems than there are columns writes a shorter line, with
                // no padding.
                foreach (ListViewItem lvItem in this.listView2.Items)
                {
                    strData = string.Empty;
                    for (int j = 0; j < lvItem.SubItems.Count; j++)
                    {
                        str = lvItem.SubItems[j].Text;
                        if (strData.Length == 0)
                        {
                            strData = str;
                        }
                        else
                        {
                            strData = strData + ";" + str;
                        }
                    }
                    sw.WriteLine(strData);
                }
            }
            catch (Exception ex)
            {
                // Write errors are shown to the user. Opening the writer happens before the try,
                // so a failure there is not caught here.
                ClsFormInfo.ShowError(this, CommResource.rsExportFail, ex);
            }
            finally
            {
                // Flushes and closes the file even after a write error, so the lines written
                // before the failure stay in it.
                sw.Flush();
                sw.Close();
            }
        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        
        /// <summary>
        /// Returns true without touching the connection when hasConnected is already set. Otherwise
        /// it asks clsDownLoadIntf to connect, treats any nonzero result as failure, and reports
        /// the outcome in the status area. Every download method stops when this returns false.
        /// </summary>
        private bool AttemptConnection()
        {
            if (!hasConnected)
            {
                if (clsDownLoadIntf.AttemptConnection() != 0)
                {
                    ShowInfo(Resources.rsOpenUSBFail);
                    return false;
                }
                ShowInfo(Resources.rsOpenUSBSuccess);
            }
            return true;
        }

        private void downloadfile(string filename)
        {
            // Sends the file named by the caller. 0 is success, and any other value only shows the
            // failure message. Callers carry on with their next step either way, because nothing
            // is returned.
            int ret= clsDownLoadIntf.Transferfile(filename);
            if (ret == 0)
                ShowInfo(Resources.rsDownloadSuccess);
            else
                ShowInfo(Resources.rsDownloadFail);
        }
        
        /// <summary>
        /// Sends goods data, plus the index and lot files when isIndex and isLot ask for them. The
        /// command calls and the index wait depend on the system number: 9800 and 9900 use
        /// DownloadCMD with a mode byte and shorter waits, while other systems use separate Item,
        /// Index and Lot commands with longer waits.
        /// </summary>
        private void DownloadGoods(bool isLocal, bool isIndex, bool isLot)
        {
            string fileName = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string IndexFileName = ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
            string LotFileName = ClsGlobal.ssFileSendDir + "\\GOODS.LOT";
            // Creates the send directory if needed. If that fails, the error and path are logged
            // and nothing is built or sent.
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
                    return;
                }
            }
            int ret = 0;
            // The old version writes only goods and index files. The three CALLATO customers each
            // use their own HX data control, and everyone else uses getGoodsFileIndex3. The path
            // is chosen in this order, so isOldver wins over the customer setting.
            if (ClsGlobal.isOldver)
            {
                ret = objDataQueryControl.getGoodsFile(isLocal, fileName, IndexFileName); 
            }
            else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO))
            {
                ClsHXDataControl objHXDataControl = new ClsHXDataControl();
                ret = objHXDataControl.getGoodsFileIndexHX(isLocal, fileName, IndexFileName,LotFileName);
            }
            else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO2))
            {
                ClsHXDataControl2 objHXDataControl = new ClsHXDataControl2();
                ret = objHXDataControl.getGoodsFileIndexHX(isLocal, fileName, IndexFileName, LotFileName);
            }
            else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO3))
            {
                ClsHXDataControl3 objHXDataControl = new ClsHXDataControl3();
                ret = objHXDataControl.getGoodsFileIndexHX(isLocal, fileName, IndexFileName, LotFileName);
            }
            else
            {
                // When data-source selection is turned on, the connection dialog is shown modally
                // before the default builder runs.
                if (ClsGlobal.defaultSelectDataSetting)
                {
                    FrmConSelect frmCon = new FrmConSelect();
                    frmCon.ShowDialog();
                }
                ret = objDataQueryControl.getGoodsFileIndex3(isLocal, fileName, IndexFileName, LotFileName); 
            }
            
            // The builder returns a record count. A positive count goes on to the download, 0
            // reports no data, and a negative value reports a build error. Both of the last two
            // end the method before any connection is tried.
            if (ret > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else if (ret==0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsCreateFileError);
                return;
            }
            // Give the freshly written goods and index files a moment before their sizes are read
            // below. FileInfo.Length throws FileNotFoundException if a file is absent, so both are
            // expected to exist (the lot file is not: the CALLATO builders write none).
            Thread.Sleep(1000);
            ShowInfo(Resources.rsDownloadStart);
            FileInfo fileItem = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo fileIndex = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            long fileItemLen = fileItem.Length;
            long fileIndexLen = fileIndex.Length;

            // Only systems 9800 and 9900 take this block, and it always returns at its end, so the
            // code after it runs for every other system number.
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800)
                || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900))
            {
                if (!AttemptConnection())
                {
                    return;
                }

                ShowInfo(Resources.rsDownloadStartItem);
                Application.DoEvents();
                Thread.Sleep(500);
                // The wait cursor is set only after connecting, so each return below that comes
                // after this point resets it to Default.
                Cursor = Cursors.WaitCursor;
                // Command results: 0 means the other end accepted, so the file is transferred
                // after a short pause. -2 reports no data, but the method goes on to the index and
                // lot steps. Any other value shows an error response and stops the whole sequence.
                int retcmditem = clsDownLoadIntf.DownloadCMD(fileName, (byte)enum_BackGround.COMMUNICATIONMODE_GOODSINFO);
                switch (retcmditem)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(fileName);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                }
                // With MIRAVIO and an index requested, there is an extra 2 s pause on top of the
                // size-based wait below.
                if (isIndex && ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerMIRAVIO))
                {
                    Thread.Sleep(2000);
                }
                // The index is sent only when requested and not in the old version. Before the
                // index command the code waits longer for larger index files, using the length
                // read earlier.
                if (isIndex && !ClsGlobal.isOldver)
                {
                    int sTime = 5;
                    int nFlag;
                    // Index length is sorted into bands: more than 3 MiB waits 50 s, 2 to 3 MiB
                    // waits 30 s, 1 to 2 MiB waits 25 s, 512 KiB to 1 MiB waits 15 s, any other
                    // positive length waits 5 s, and an empty file waits 2 s. For example, a
                    // 1,572,864-byte index is in band 3 and waits 25 000 ms.
                    if (fileIndexLen > (3 * 1024 * 1024))
                    {
                        nFlag = 1;
                    }
                    else if (fileIndexLen > (2 * 1024 * 1024) && fileIndexLen < (3 * 1024 * 1024))
                    {
                        nFlag = 2;
                    }
                    else if (fileIndexLen > (1 * 1024 * 1024) && fileIndexLen < (2 * 1024 * 1024))
                    {
                        nFlag = 3;
                    }
                    else if (fileIndexLen > (512 * 1024) && fileIndexLen < (1024 * 1024))
                    {
                        nFlag = 4;
                    }
                    else if (fileIndexLen > 0)
                    {
                        nFlag = 5;
                    }
                    else
                    {
                        nFlag = 6;
                    }
                    switch (nFlag)
                    {
                        case 1:
                            sTime = 50000;
                            break;
                        case 2:
                            sTime = 30000;
                            break;
                        case 3:
                            sTime = 25000;
                            break;
                        case 4:
                            sTime = 15000;
                            break;
                        case 5:
                            sTime = 5000;
                            break;
                        case 6:
                            sTime = 2000;
                            break;
                    }
                    ShowInfo(Resources.rsDownloadStartIndex);
                    Application.DoEvents();
                    Thread.Sleep(sTime);

                    // The index uses the same result handling as the goods file: -2 is reported
                    // and skipped, and any unknown result ends the method with the cursor reset.
                    int retcmdindex = clsDownLoadIntf.DownloadCMD(IndexFileName, (byte)enum_BackGround.COMMUNICATIONMODE_GOODSINDEXINFO);
                    switch (retcmdindex)
                    {
                        case 0:
                            Application.DoEvents();
                            Thread.Sleep(500);
                            downloadfile(IndexFileName);
                            break;
                        case -2:
                            ShowInfo(CommResource.rsNoData);
                            break;
                        default:
                            ShowInfo(Resources.rsErrorRespond);
                            this.Cursor = Cursors.Default;
                            return;
                    }
                }
                // The lot file is never sent for the NORBETOR customer or the old version.
                if (isLot && !ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORBETOR) && !ClsGlobal.isOldver)
                {
                    ShowInfo(Resources.rsDownloadStartLot);
                    Application.DoEvents();
                    Thread.Sleep(2000);

                    // The lot file goes out with a literal mode value, not an enum member, after a
                    // fixed 2 s pause.
                    int retcmdindex = clsDownLoadIntf.DownloadCMD(LotFileName, 0x95);
                    switch (retcmdindex)
                    {
                        case 0:
                            Application.DoEvents();
                            Thread.Sleep(500);
                            downloadfile(LotFileName);
                            break;
                        case -2:
                            ShowInfo(CommResource.rsNoData);
                            break;
                        default:
                            ShowInfo(Resources.rsErrorRespond);
                            this.Cursor = Cursors.Default;
                            return;
                    }
                }
                // The finished message appears after any mix of successful transfers and skipped
                // -2 results. A transfer failure in downloadfile does not prevent it.
                ShowInfo(Resources.rsDownloadGoddsFinished);
                this.Cursor = Cursors.Default;
                return;
            }
            // Systems other than 9800 and 9900 connect here. They use the dedicated command
            // methods, which take no mode byte.
            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo(Resources.rsDownloadStartItem);
            Application.DoEvents();
            Thread.Sleep(500);
            Cursor = Cursors.WaitCursor;
            int retitem = clsDownLoadIntf.ItemDownloadCMD(fileName);
            switch (retitem)
            {
                case 0:
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(fileName);
                    break;
                case -2:
                    ShowInfo(CommResource.rsNoData);
                    break;
                default:
                    ShowInfo(Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
            }
            if (isIndex && ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerMIRAVIO))
            {
                Thread.Sleep(2000);
            }
            // Same banding as the 9800/9900 path but with longer waits: 60, 40, 30 and 20 s for
            // the four size bands, then 5 s and 2 s. A 1,572,864-byte index waits 30 000 ms here.
            if (isIndex && !ClsGlobal.isOldver)
            {
                int sTime = 5;
                int nFlag;
                if (fileIndexLen > (3 * 1024 * 1024))
                {
                    nFlag = 1;
                }
                else if (fileIndexLen > (2 * 1024 * 1024) && fileIndexLen < (3 * 1024 * 1024))
                {
                    nFlag = 2;
                }
                else if (fileIndexLen > (1 * 1024 * 1024) && fileIndexLen < (2 * 1024 * 1024))
                {
                    nFlag = 3;
                }
                else if (fileIndexLen > (512*1024) && fileIndexLen < (1024 * 1024))
                {
                    nFlag = 4;
                }
                else if (fileIndexLen > 0)
                {
                    nFlag = 5;
                }
                else
                {
                    nFlag = 6;
                }
                switch (nFlag)
                {
                    case 1:
                        sTime = 60000;
                        break;
                    case 2:
                        sTime = 40000;
                        break;
                    case 3:
                        sTime = 30000;
                        break;
                    case 4:
                        sTime = 20000;
                        break;
                    case 5:
                        sTime = 5000;
                        break;
                    case 6:
                        sTime = 2000;
                        break;
                }
                ShowInfo(Resources.rsDownloadStartIndex);
                Application.DoEvents();
                Thread.Sleep(sTime);

                // IndexDownloadCMD results are handled the same way: 0 transfers, -2 is skipped,
                // and anything else stops with the cursor reset.
                int retindex = clsDownLoadIntf.IndexDownloadCMD(IndexFileName);
                switch (retindex)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(IndexFileName);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                }
            }
            if (isLot && !ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORBETOR) && !ClsGlobal.isOldver)
            {
                ShowInfo(Resources.rsDownloadStartLot);
                Application.DoEvents();
                Thread.Sleep(2000);

                // Lot sending uses LotDownloadCMD here, and the same NORBETOR and old-version
                // exclusions apply.
                int retcmdindex = clsDownLoadIntf.LotDownloadCMD(LotFileName);
                switch (retcmdindex)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(LotFileName);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                }
            }
            // Reached only when no command returned an unknown result, since each of those paths
            // returns early.
            ShowInfo(Resources.rsDownloadGoddsFinished);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// 获取商品下传。
        /// </summary>
        /// <param name="isLocal"></param>
        /// <param name="isIndex"></param>
        private void Download9800FZGoods(bool isLocal, bool isIndex)
        {
            // Goods and index download for ClsFZFileOPControl data. It follows the 9800/9900
            // command path of DownloadGoods, with the same wait bands, but has no lot file, no
            // old-version check and no MIRAVIO pause, and it connects without checking the system
            // number.
            string fileName = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
            string IndexFileName = ClsGlobal.ssFileSendDir + "\\GOODS.IDX";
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
                    return;
                }
            }
            int ret = 0;
            ClsFZFileOPControl fzCon = new ClsFZFileOPControl();
            // A positive count continues, 0 reports no data, and a negative value reports a build
            // error, before any connection is made.
            ret = fzCon.getGoodsFileIndex(isLocal, fileName, IndexFileName);
            if (ret > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else if (ret == 0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsCreateFileError);
                return;
            }
            Thread.Sleep(1000);
            ShowInfo(Resources.rsDownloadStart);
            FileInfo fileItem = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.DLF");
            FileInfo fileIndex = new FileInfo(ClsGlobal.ssFileSendDir + "\\GOODS.IDX");
            long fileItemLen = fileItem.Length;
            long fileIndexLen = fileIndex.Length;

            // The file is built before connecting, so a failed connection leaves GOODS.DLF and
            // GOODS.IDX on disk unsent.
            if (!AttemptConnection())
            {
                return;
            }
            ShowInfo(Resources.rsDownloadStartItem);
            Application.DoEvents();
            Thread.Sleep(500);
            Cursor = Cursors.WaitCursor;
            int retcmditem = clsDownLoadIntf.DownloadCMD(fileName, (byte)enum_BackGround.COMMUNICATIONMODE_GOODSINFO);
            switch (retcmditem)
            {
                case 0:
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(fileName);
                    break;
                case -2:
                    ShowInfo(CommResource.rsNoData);
                    break;
                default:
                    ShowInfo(Resources.rsErrorRespond);
                    this.Cursor = Cursors.Default;
                    return;
            }
            // The index is sent whenever it is requested, with waits of 50, 30, 25, 15, 5 and 2 s
            // chosen by the index length bands above.
            if (isIndex)
            {
                int sTime = 5;
                int nFlag;
                if (fileIndexLen > (3 * 1024 * 1024))
                {
                    nFlag = 1;
                }
                else if (fileIndexLen > (2 * 1024 * 1024) && fileIndexLen < (3 * 1024 * 1024))
                {
                    nFlag = 2;
                }
                else if (fileIndexLen > (1 * 1024 * 1024) && fileIndexLen < (2 * 1024 * 1024))
                {
                    nFlag = 3;
                }
                else if (fileIndexLen > (512 * 1024) && fileIndexLen < (1024 * 1024))
                {
                    nFlag = 4;
                }
                else if (fileIndexLen > 0)
                {
                    nFlag = 5;
                }
                else
                {
                    nFlag = 6;
                }
                switch (nFlag)
                {
                    case 1:
                        sTime = 50000;
                        break;
                    case 2:
                        sTime = 30000;
                        break;
                    case 3:
                        sTime = 25000;
                        break;
                    case 4:
                        sTime = 15000;
                        break;
                    case 5:
                        sTime = 5000;
                        break;
                    case 6:
                        sTime = 2000;
                        break;
                }
                ShowInfo(Resources.rsDownloadStartIndex);
                Application.DoEvents();
                Thread.Sleep(sTime);

                // Uses the goods-index mode byte. A -2 result is reported, and any unknown result
                // ends the method with the cursor reset.
                int retcmdindex = clsDownLoadIntf.DownloadCMD(IndexFileName, (byte)enum_BackGround.COMMUNICATIONMODE_GOODSINDEXINFO);
                switch (retcmdindex)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(IndexFileName);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);
                        this.Cursor = Cursors.Default;
                        return;
                }
            }
            ShowInfo(Resources.rsDownloadGoddsFinished);
            this.Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// 商品下传
        /// </summary>
        /// <param name="isLocal"></param>
        private void DownloadHYGoods(bool isLocal)
        {
            // Sends a goods file built from barcodes that the other end returns. It sends a
            // request byte, polls for one reply frame, builds GOODS.DLF from the barcodes in it,
            // and sends the file with its own command byte. receivetype is set before connecting,
            // so it keeps the value 2 even if the connection fails.
            byte CMD_GOODSTEST = 0x10;
            receivetype = 2;
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(50);

            // threadrunflag and the state mode stay on for the whole exchange. Every exit after
            // this point that the code shows clears both, so the run flag is not left raised.
            threadrunflag = true;

            setStateMode(true);//设置为盘点模式,1-收到货盘点模式
            //读取状态
            int respondTime = 0;
            Application.DoEvents();
            Thread.Sleep(10);

            int readLen = 0;
            byte[] saBuffer = new byte[ReadLength];
            DateTime dtBegin = System.DateTime.Now;
            bool getReceiveParametersFlag = false;
            string customerbarcodes = string.Empty;

            // The request is the single CMD_GOODSTEST byte. The short sleep gives the reply time
            // to start before polling.
            clsDownLoadIntf.DownloadDATA(-1, CMD_GOODSTEST);
            Thread.Sleep(20);
            while (true)
            {
                // The loop polls about every 20 ms and pumps the message queue once every 101
                // empty polls, which keeps the form drawing while it waits.
                if (respondTime > 100)
                {
                    respondTime = 0;

                    Application.DoEvents();
                }
                // The loop also stops when threadrunflag has become false.
                if (!threadrunflag)
                    break;
                DateTime dttemp = System.DateTime.Now;
                // Gives up once 5 s have passed since dtBegin with no frame longer than 4 bytes,
                // leaving getReceiveParametersFlag false.
                if (dttemp.AddSeconds(-5).CompareTo(dtBegin) > 0)
                    break;
                try
                {
                    // A read exception is logged and ends polling, with the same effect as a
                    // timeout.
                    readLen = clsDownLoadIntf.ListenerUSBCMD(saBuffer);
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    break;
                }
                if (ClsGlobal.isDevelop)
                    ShowTestInfo("收到数据:" + readLen.ToString() + ";"+Control.STK.ClsBitDataControl.GetAsciiString(saBuffer,readLen));
                // Frames of 4 bytes or fewer are ignored, and polling continues. Any longer frame
                // ends the loop, whether or not it is valid.
                if (readLen > 4)
                {
                    dtBegin = System.DateTime.Now;
                    // Byte 2 must echo the request byte. Otherwise polling stops with no barcodes.
                    if (saBuffer[2] != CMD_GOODSTEST)
                    {
                        break;
                    }
                    // Byte 4 holds the barcode text length and the text starts at byte 5, so the
                    // frame must be at least 5 + length bytes. For example, readLen 12 with length
                    // 6 passes (11 ≤ 12), while length 8 needs 13 and is rejected.
                    int barcodelen = saBuffer[4];
                    if (barcodelen + 5 > readLen)
                    {
                        break;
                    }
                    // The bytes are decoded as UTF-8. NUL padding is removed and the text is
                    // trimmed before it is passed to the file builder.
                    customerbarcodes = Encoding.UTF8.GetString(saBuffer, 5, barcodelen);
                    customerbarcodes = customerbarcodes.Replace("\0","").Trim();
                    getReceiveParametersFlag = true;
                    break;
                }
                respondTime++;
                Thread.Sleep(20);
            }
            // Without a valid reply nothing is built or sent, and only the message about the
            // missing command is shown.
            if (getReceiveParametersFlag)
            {
                string fileName = ClsGlobal.ssFileSendDir + "\\GOODS.DLF";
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
                        setStateMode(false);
                        threadrunflag = false;
                        return;
                    }
                }
                int ret = 0;

                // Builds the goods file for the received barcodes and shows the record count
                // before acting on it. Zero or a negative count ends the method with the mode and
                // flag cleared.
                ret = ClsHYDBRealTimeControl.get_chkgoodsFile(isLocal, fileName, customerbarcodes);
                ShowInfo("文件产生完成,总记录数" + ret.ToString());
                if (ret > 0)
                {
                    ShowInfo(Resources.rsCreateFileSuccess);
                }
                else if (ret == 0)
                {
                    ShowInfo(CommResource.rsNoData);
                    setStateMode(false);
                    threadrunflag = false;
                    return;
                }
                else
                {
                    ShowInfo(Resources.rsCreateFileError);
                    setStateMode(false);
                    threadrunflag = false;
                    return;
                }
                Thread.Sleep(500);
                ShowInfo(Resources.rsDownloadStart);
                Application.DoEvents();
                Thread.Sleep(50);
                Cursor = Cursors.WaitCursor;
                // Sends with its own literal command byte. -2 is reported and the finished message
                // still follows. Any other non-zero result clears the mode, flag and cursor and
                // returns.
                int retcmditem = clsDownLoadIntf.DownloadCMD(fileName, 0x11);
                switch (retcmditem)
                {
                    case 0:
                        Application.DoEvents();
                        Thread.Sleep(500);
                        downloadfile(fileName);
                        break;
                    case -2:
                        ShowInfo(CommResource.rsNoData);
                        break;
                    default:
                        ShowInfo(Resources.rsErrorRespond);
                        setStateMode(false);
                        threadrunflag = false;
                        this.Cursor = Cursors.Default;
                        return;
                }
                ShowInfo(Resources.rsDownloadGoddsFinished);
            }
            else
            {
                ShowInfo("没有收到正确的命令");
            }
            // Leaves receive mode and clears the run flag; the early returns above do the same.
            setStateMode(false);
            threadrunflag = false;
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// 收货单下传
        /// </summary>
        /// <param name="isLocal"></param>
        private void Download9800Bills(bool isLocal)
        {
            // Builds Bill.DLF with ClsFZFileOPControl and sends it. The same literal value goes to
            // both the file builder and the download command. Unlike the goods methods, this one
            // changes neither the cursor nor the run flag and shows no finished message.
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
            string fileName = ClsGlobal.ssFileSendDir + "\\Bill.DLF";
            ClsFZFileOPControl fzCon = new ClsFZFileOPControl();
            int ret = 0;
            // Builds the file with a literal true, not isLocal. A positive count continues, while
            // 0 or a negative count reports and returns before connecting.
            ret = fzCon.get_BillFile(0x2A, true, fileName);
            if (ret > 0)
            {
                ShowInfo(Resources.rsCreateFileSuccess);
            }
            else if (ret == 0)
            {
                ShowInfo(CommResource.rsNoData);
                return;
            }
            else
            {
                ShowInfo(Resources.rsCreateFileError);
                return;
            }
            Thread.Sleep(1000);
            ShowInfo(Resources.rsDownloadStart);
            // Connects only after the file exists, then pauses 2 s before the command.
            if (!AttemptConnection())
            {
                return;
            }
            Application.DoEvents();
            Thread.Sleep(2000);
            int retcmditem = clsDownLoadIntf.DownloadCMD(fileName, 0x2A);
            // An unknown result shows the error response and falls through to the end. Because
            // nothing else follows, that ends the method just as the other cases do.
            switch (retcmditem)
            {
                case 0:
                    Application.DoEvents();
                    Thread.Sleep(500);
                    downloadfile(fileName);
                    break;
                case -2:
                    ShowInfo(CommResource.rsNoData);
                    break;
                default:
                    ShowInfo(Resources.rsErrorRespond);
                    break;
            }
        }
    }
}
