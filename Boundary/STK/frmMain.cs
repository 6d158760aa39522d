/*
 * Runs the main window of a stock-count data collector that receives data from handheld units over
 * a serial port. On load it reads the system number and customer from resources, picks the UI
 * culture, sets which menus are visible for that customer and system, and for one customer renames
 * goods fields in four file formats. Opening the port connects the database when configured, sends
 * an open code three times, and switches the toolbar to running mode only if m_nStartFlag has
 * become nonzero meanwhile. Closing sends a close code, detaches the receive handler, calls
 * DeleteFlaseData and, for some customers, exports a file. Incoming bytes are passed to
 * receivedata only when fewer than ReadLength bytes are waiting; larger backlogs are dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using Control.STK;
using Control.DORREVIK;
using DBAccess.BRATANIA;
using Boundary.EAI;

namespace Boundary.STK
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// 盘点信息采集控制
        /// </summary>
        private ClsScanDataControl objControl = new ClsScanDataControl();
        /// <summary>
        /// 最后的序列号
        /// </summary>
        private sLastSerial[] psLastSerial = new sLastSerial[100];
        /// <summary>
        /// 查询控制
        /// </summary>
        private ClsDataQueryControl objDataQueryControl = new ClsDataQueryControl();

        /// <summary>
        /// 初始化窗口
        /// </summary>
        public frmMain()
        {
            // Builds the designer controls only. The system number and customer are assigned in
            // frmMain_Load, so the menu and culture setup that depend on them happen there rather
            // than here.
            InitializeComponent();
        }

        #region AssemblyTitle

        /// <summary>
        /// 版权
        /// </summary>
        public string AssemblyTrademark
        {
            get
            {
                // Reads the trademark attribute of the running assembly. The false argument means
                // inherited attributes are not searched, and only the first match is used.
                object[] customAttributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTrademarkAttribute), false);
                if (customAttributes.Length == 0)
                {
                    // An assembly without the attribute yields an empty string rather than null,
                    // so callers can concatenate the result directly.
                    return "";
                }
                return ((System.Reflection.AssemblyTrademarkAttribute)customAttributes[0]).Trademark;
            }
        }


        /// <summary>
        /// 程序集标题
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
                        return titleAttribute.Title;
                }
                // If there was no Title attribute, or if the Title attribute was the empty string, return the .exe name
                return System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        #endregion
        /// <summary>
        /// 设置显示菜单
        /// </summary>
        private void setShowMenu()
        {
            // Shows the common toolbar items and hides the special entries first. Every later
            // block overrides these per customer or per system number, so block order decides the
            // final state and later blocks win.
            tsBtnSetup.Visible = true;//专用设定
            tsmiFileFormat.Visible = true;//文件解析格式设定
            tsmiLanguage.Visible = true;//语言
            tsbtnDownload.Visible = true;//下载按钮
            tsBtnSetup.Visible = true;//手持设定
            tsBtnQuery.Visible = true;//查询统计
            tsbtnReceiveUSB.Visible = true;//上U盘数据
            tsmiGoodsQuery.Visible = true;//某件商品数据
            tsmiDownFile.Visible = false;//下载盘点软件文件
            tsmiUpUSBData.Visible = false;//上传U盘数据
            tsmiDownloadBill.Visible = false;//下载单据
            tsmitestDownload.Visible = false;//测试下载

            // Global parameters are reloaded before any ClsGlobal flag below is read, so the menu
            // reflects the currently stored settings.
            ClsParameterControl.Freshvalues();//刷新全局参数
            ClsParameterControl.FreshGlobalValues();

            //是否写直接数据库
            tsmiDownloadDB.Visible = ClsGlobal.isInsertSoftwareDB;
            // File import and the local software library download are offered exactly when direct
            // database writing is off, as the alternative path.
            tsmiImportFile.Visible = !ClsGlobal.isInsertSoftwareDB;
            tsmiDownloadLocal.Visible = !ClsGlobal.isInsertSoftwareDB;
            // This value is always overwritten to false further down, and only the EVDELIN branch
            // turns it back on.
            tsmiImportFileBills.Visible = !ClsGlobal.isInsertSoftwareDB && ClsGlobal.isAccordingtoBills && ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo767);
            //SAAS新增下载各种信息 默认的
            tsmiDownloadGoods.Visible = false;
            // The download-by-type entries and the bill entries start hidden here and are switched
            // on only by the customer branches that follow.
            tsmiDownloadPrices.Visible = false;
            tsmiDownloadCollaborator.Visible = false;
            tsmiDownloadPDS.Visible = false;
            tsmiDownloadOrders.Visible = false;
            tsmiDownloadOrg.Visible = false;
            tsmiUpdateLIB.Visible = false;
            tsmiDownloadLocalBill.Visible = false;
            tsmiImportFileBills.Visible = false;

            // The three customer values in this group share one layout. All six download-by-type
            // entries are shown, the local file, database and setup menus are hidden, and the
            // fifth list column is retitled.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO))
            {
                tsmiDownloadGoods.Visible = true;
                tsmiDownloadPrices.Visible = true;
                tsmiDownloadCollaborator.Visible = true;
                tsmiDownloadPDS.Visible = true;
                tsmiDownloadOrders.Visible = true;
                tsmiDownloadOrg.Visible = true;

                tsmiDownloadLocal.Visible = false;//取消写软件库
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
                tsmiImportFile.Visible = false;
                tsBtnSetup.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiGoodsQuery.Visible = false;
                (listView2.Columns[4] as ColumnHeader).Text = "往来单位";
            }
            // Same layout as the block above, for the second customer value of the group.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO2))
            {
                tsmiDownloadGoods.Visible = true;
                tsmiDownloadPrices.Visible = true;
                tsmiDownloadCollaborator.Visible = true;
                tsmiDownloadPDS.Visible = true;
                tsmiDownloadOrders.Visible = true;
                tsmiDownloadOrg.Visible = true;

                tsmiDownloadLocal.Visible = false;//取消写软件库
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
                tsmiImportFile.Visible = false;
                tsBtnSetup.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiGoodsQuery.Visible = false;
                (listView2.Columns[4] as ColumnHeader).Text = "往来单位";
            }
            // Same layout again, for the third customer value of the group.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO3))
            {
                tsmiDownloadGoods.Visible = true;
                tsmiDownloadPrices.Visible = true;
                tsmiDownloadCollaborator.Visible = true;
                tsmiDownloadPDS.Visible = true;
                tsmiDownloadOrders.Visible = true;
                tsmiDownloadOrg.Visible = true;

                tsmiDownloadLocal.Visible = false;//取消写软件库
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
                tsmiImportFile.Visible = false;
                tsBtnSetup.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiGoodsQuery.Visible = false;
                (listView2.Columns[4] as ColumnHeader).Text = "往来单位";
            }

            // From here on, most branches only hide items for one customer. Because they all run
            // in sequence, a customer value matching several branches would receive every one of
            // them.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerTORRINIX))
            {
                tsBtnSetup.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
            }
            // Hides the same five items as the next branch, including the file format and import
            // entries.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerFENRIDOR))
            {
                tsBtnSetup.Visible = false;
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerZALTARIA))
            {
                tsBtnSetup.Visible = false;
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
            }
            // Keeps file format and database download available and hides only setup, import and
            // language.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORVIZO))
            {
                tsBtnSetup.Visible = false;

                tsmiImportFile.Visible = false;
                tsmiLanguage.Visible = false;
            }
            // The only branch that shows the counting-software file download, which starts hidden.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORBETOR))
            {
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;
                tsmiDownFile.Visible = true;//下载盘点软件文件
                tsmiImportFile.Visible = false;
                tsmiDownloadLocal.Visible = false;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR))
            {
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsmiDownloadDB.Visible = false;
                tsmiLanguage.Visible = false;
                tsmiImportFile.Visible = false;
                tsBtnSetup.Visible = false;
                // Bill download is shown only for this customer; it starts hidden.
                tsmiDownloadBill.Visible = true;
                tsBtnQuery.Visible = false;
                tsmiGoodsQuery.Visible = false;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerGARVOVIO))
            {
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerMIRAVIO))
            {
                tsmiLanguage.Visible = false;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerJALRIMEX))
            {
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;
                // Removing and re-adding the program download item moves it to the end of the
                // dropdown, because Add appends.
                tsbtnDownload.DropDownItems.Remove(tsmiDownloadProgram);
                tsbtnDownload.DropDownItems.Add(tsmiDownloadProgram);
            }
            // Two customer values share this branch, which matches the single-customer branch
            // above item for item.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVLETIA) || ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerDRARATEC))
            {
                tsmiFileFormat.Visible = false;
                tsmiImportFile.Visible = false;
                tsBtnQuery.Visible = false;
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;
                tsbtnDownload.DropDownItems.Remove(tsmiDownloadProgram);
                tsbtnDownload.DropDownItems.Add(tsmiDownloadProgram);
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerLANDANIX))
            {
                tsbtnSystemSetup.Visible = false;
                tsBtnSetup.Visible = false;//盘点设定
            }
            // This customer reuses list columns for department data. It ends with file import and
            // local download shown and database download hidden, whatever isInsertSoftwareDB says.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerHYSOFTDB))
            {
                tsmiImportFile.Visible = false;
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = false;//盘点设定

                listView2.Columns[2].Text = "(部门)编码";
                listView2.Columns[4].Text = "配送金额/部门";
                listView2.Columns[4].Width = 100;

                tsmiDownloadDB.Visible = false;
                tsmiImportFile.Visible = true;
                tsmiDownloadLocal.Visible = true;
            }

            //如果是中英文系统的话，只需要显示中英文菜单
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900))
            {
                // For the two bilingual system numbers the language menu is forced visible, and
                // languagetype is set from the thread culture: 0 when the name contains zh-cn (for
                // example zh-CN), otherwise 1.
                tsmiLanguage.Visible = true;
                tsBtnSetup.Visible = false;//专用设定
                tsbtnSystemSetup.Visible = false;
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("zh-cn") >= 0)
                {
                    languagetype = 0;
                }
                else
                {
                    languagetype = 1;
                }
                tsmiUpdateLIB.Visible = true;
                // Program download is visible only for the 9900 system number; 9800 hides it.
                if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900))
                {
                    tsmiDownloadProgram.Visible = true;
                }
                else
                {
                    tsmiDownloadProgram.Visible = false;
                }
            }
            //同时有普通和商品对应关系手持
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerRAIN))
            {
                tsmichooseview.Visible = true;
                // Selects the goods view on startup by invoking its click handler with a null
                // sender and null arguments.
                tsmigoods_Click(null, null);
            }
            else
            {
                tsmichooseview.Visible = false;
            }

            // Runs after the bilingual block. It can therefore re-show system setup, import and
            // local download, and hide language and database download.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerVALRANIA))
            {
                tsBtnSetup.Visible = false;//专用设定
                tsbtnSystemSetup.Visible = true;
                tsmiDownloadDB.Visible = false;
                tsmiImportFile.Visible = true;
                tsmiDownloadLocal.Visible = true;
                tsmiLanguage.Visible = false;
            }
            //这些系统不需要开始和停止按钮
            if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo757) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900))
            {
                // Open and Close are hidden for these systems. setStateMode still toggles their
                // Enabled state, but tsmiRun and tsmiPause also require Visible, so the tray run
                // and pause items stay hidden too.
                tsbtnOpen.Visible = false;
                tsbtnClose.Visible = false;
            }

            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVDELIN))
            {
                tsbtnOpen.Visible = false;
                tsbtnClose.Visible = false;

                // This branch runs after the earlier reset to false, so it is where the bill
                // import and local bill download items are finally shown.
                tsmiDownloadLocalBill.Visible = true;
                tsmiImportFileBills.Visible = true;

                tsmiLanguage.Visible = false;
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerAK9800))
            {
                // Runs last, so it overrides any earlier branch that hid system setup or the setup
                // button.
                tsbtnSystemSetup.Visible = true;
                tsmiLanguage.Visible = false;
                tsBtnSetup.Visible = true;
            }

        }
        /// <summary>
        /// 主窗口加载事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            #region 初始化

            //读取系统编号和客户
            ClsGlobal.defaultSystemNo = BRATENO.Properties.ImgResources.rsSystemNo;
            // System number and customer must be set before setShowMenu runs, because every branch
            // there compares against them.
            ClsGlobal.defaultCustomer = BRATENO.Properties.ImgResources.rsSystemCustomer;
            ClsGlobal.appicon = BRATENO.Properties.ImgResources.form_Icon;
            notifyIcon1.Icon = ClsGlobal.appicon;
            if (pClsFormProcess == null)
            {
                // The form helper is created only if none exists yet, so running this handler
                // again keeps the existing instance.
                pClsFormProcess = new ClsFormProcess2(this, true);                    //常规窗体处理
            }
            skinEngine1.SkinFile = ClsGlobal.defaultSkinName;                                //皮肤文件
            //初始化
            for (int i = 0; i < 100; i++)
            {
                // Each of the 100 slots gets its own index as cPosID, for example slot 7 gets 7,
                // and Convert.ToByte fits because i stays below 100. Serial numbers and recordno
                // start at -1, and lengths and counts start at 0.
                psLastSerial[i].cPosID = Convert.ToByte(i);
                psLastSerial[i].nLastSerial = -1;
                psLastSerial[i].nLastQuerySerial = -1;
                psLastSerial[i].returnlen = 0;
                psLastSerial[i].querylen = 0;
                psLastSerial[i].packageType = 255;
                psLastSerial[i].recordcount = 0;
                psLastSerial[i].recordno = -1;
            }
            listView2.Items.Clear();

            #endregion

            #region 主窗口标题

            // The UI culture becomes the invariant culture for Chinese systems and en otherwise.
            // The help menu is shown only in the Chinese case.
            if (System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToLower().IndexOf("zh-cn") >= 0)
            {
                languagetype = 0;
                helpToolStripMenuItem.Visible = true;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("");
                ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("");
            }
            else
            {
                languagetype = 1;
                helpToolStripMenuItem.Visible = false;
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
            }
            // Setting Resources.Culture makes every later resource string lookup use this culture
            // instead of the thread UI culture at lookup time.
            BRATENO.Properties.Resources.Culture = ClsGlobal.AppCultureInfo;
            if (languagetype == 0)
            {
                this.Text = AssemblyTitle;
            }
            else
            {
                //系统语言不能用循环切换语言，用1次中英文切换显示，否则会多次记录数据库
                tsmiEnglish_Click(null, null);
            }

            #endregion
            // The hourly reset timer stays off until a port is opened successfully.
            timerReset.Enabled = false;
            // Menus are set before setStateMode because setStateMode derives the tray run and
            // pause items from the toolbar buttons' Visible values.
            setShowMenu();
            setStateMode(false);
            //默认的临时连接
            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();

            #region 默认的一些文件格式

            // The EVDELIN client relabels five goods fields across the goods, bills and both
            // export formats. The same fields must be renamed in all four formats so that they
            // match.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVDELIN))
            {
                ClsFileFormatControl objFileControl = new ClsFileFormatControl();
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEGOODS, "cspec", "款号");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEGOODS, "cBatch", "颜色");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEGOODS, "cunits", "尺码");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEGOODS, "cProductDate", "系列");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEGOODS, "cExpireDate", "成分");

                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEBILLS, "cspec", "款号");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEBILLS, "cBatch", "颜色");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEBILLS, "cunits", "尺码");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEBILLS, "cProductDate", "系列");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEBILLS, "cExpireDate", "成分");

                // Export formats name the same fields without the leading c, for example cspec
                // becomes spec, so each rename is written in both spellings.
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "spec", "款号");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "Batch", "颜色");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "units", "尺码");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "ProductDate", "系列");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT, "ExpireDate", "成分");

                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "spec", "款号");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "Batch", "颜色");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "units", "尺码");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "ProductDate", "系列");
                objFileControl.updateFileFormatTitle(ClsFileFormatControl.FILEEXPORT_2, "ExpireDate", "成分");
            }
            #endregion
        }

        /// <summary>
        /// 最小化窗体
        /// </summary>
        private void MinimizeForm()
        {
            // 隐藏窗体
            this.Hide();

            // 显示托盘图标
            notifyIcon1.Visible = true;

            // 显示托盘气泡提示
            notifyIcon1.ShowBalloonTip(30);
        }
        /// <summary>
        /// 任务栏退出
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tray exit reuses the toolbar exit, so both close the form the same way.
            tsbtnExit_Click(sender, e);
        }
        /// <summary>
        /// 任务栏相关版本
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An earlier about window that is still alive is closed before a new one is made; a
            // disposed one is simply replaced.
            if (pAboutWMS != null)
                if (!pAboutWMS.IsDisposed)
                {
                    pAboutWMS.Close();
                    pAboutWMS = null;
                }

            // ShowDialog blocks until the dialog closes, so only one about window can be open from
            // here at a time.
            pAboutWMS = new AboutUS();
            pAboutWMS.ShowDialog();

        }
        
        /// <summary>
        /// 打开连接
        /// </summary>
        private void openconnect()
        {
            // Does nothing unless direct database writing is on. defaultUsedSoftware needs at
            // least three characters, or Substring throws; values starting with WEB skip the local
            // connection.
            if (ClsGlobal.isInsertSoftwareDB)
            {
                if (!ClsGlobal.defaultUsedSoftware.Substring(0, 3).Equals("WEB"))
                {
                    // The connection object is created once and reused, while OpenConnection is
                    // called on every open.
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
                // The save interface is recreated on each call, for both local and WEB software.
                iSaveDB = DataAccess.CreateSTKSaveDBInterface();
            }
        }
        /// <summary>
        /// 打开端口事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void tsbtnOpen_Click(object sender, EventArgs e)
        {
            // receivetype 1 marks that real-time reception is running; closing sets it back to 0.
            openconnect();
            receivetype = 1;
            try
            {
                InitializeSerialPort();

                serialPort1.RtsEnable = false;
                if (!serialPort1.IsOpen)//如果端口没有打开
                {
                    // Open is skipped when the port is already open, so a repeated click does not
                    // throw for that reason.
                    serialPort1.Open();
                }
                // Detaching before attaching keeps exactly one handler subscribed, even after
                // repeated opens. Removing a handler that is not attached does nothing.
                serialPort1.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);//打开端口后触发响应的事件
                // The flag is cleared just before the open code goes out, so only activity during
                // this attempt can make it nonzero.
                m_nStartFlag = 0;
                serialPort1.RtsEnable = false;
                byte[] command = new byte[5];
                ClsRealTimeControl.GetOpenCode(command);//获取打开代码到指定数组
                // Only the first three bytes of the five-byte buffer are sent, three times and 300
                // ms apart, about 0.9 s in total. DoEvents lets queued UI messages run between
                // sends.
                for (int i = 0; i < 3; i++)
                {
                    serialPort1.Write(command, 0, 3);  //发送数据
                    if (ClsGlobal.isDevelop)
                    {
                        ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(command, 3));
                    }
                    System.Threading.Thread.Sleep(300);
                    Application.DoEvents();
                }
                // If there is still no reply after all three tries, the error is shown and the
                // close handler runs to send the close code and reset the menus.
                if (m_nStartFlag == 0)
                {
                    toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortNoRespond;
                    ClsFormInfo.ShowError(this, BRATENO.Properties.Resources.rsRespond);
                    tsbtnClose_Click(null, null);
                    return;
                }

                toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortSuccess;
                setStateMode(true);
                //一个小时的定时器
                timerReset.Interval = 3600000;
                // The interval of 3600000 ms is one hour. The timer runs only while the port is
                // open and is disabled again on close.
                timerReset.Enabled = true;
            }
            catch (Exception exp)
            {
                // Any exception, such as a missing or busy port, leaves the menus in the stopped
                // state.
                setStateMode(false);
                ClsFormInfo.ShowError(this, BRATENO.Properties.Resources.rsOpenComError, exp);
            }
            // The error counter restarts at 0 after every open attempt, whether or not it
            // succeeded.
            errorinsertcount = 0;
            toolStripStatusLabel1.Text = errorinsertcount.ToString();
        }
        /// <summary>
        /// 设置菜单状态
        /// </summary>
        /// <param name="isOn">是否需要打开状态而不是关闭</param>
        private void setStateMode(bool isOn)
        {
            // isOn true means receiving. Only Close stays enabled, and download, query, export,
            // USB receive and exit are all disabled.
            tsbtnOpen.Enabled = !isOn;
            tsbtnDownload.Enabled = !isOn;
            tsbtnOpen.Enabled = !isOn;
            tsbtnClose.Enabled = isOn;
            tsbtnSystemSetup.Enabled = !isOn;
            tsBtnQuery.Enabled = !isOn;
            tsbtnExport.Enabled = !isOn;
            tsbtnExit.Enabled = !isOn;
            tsbtnReceiveUSB.Enabled = !isOn;
            tsmichooseview.Enabled = !isOn;
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerRAIN))
            {
                tsmichooseview.Enabled = !isOn;
            }


            tsmiShow.Visible = true;
            // Tray items follow the toolbar: Run appears only when Open is both enabled and
            // visible, and Pause only when Close is.
            tsmiRun.Visible = (tsbtnOpen.Enabled && tsbtnOpen.Visible);
            tsmiPause.Visible = (tsbtnClose.Enabled && tsbtnClose.Visible);
            tsmiAccept.Visible = tsbtnReceiveUSB.Enabled;
            // Exit is hidden from the tray while receiving, matching the disabled toolbar exit.
            tsmiExit.Visible = !isOn;
            toolStripProgressBar1.Visible = false;
            // The progress bar and split container are hidden in both states.
            splitContainer2.Visible = false;
            if (!isOn)
            {
                // The status text is the only visible cue of the state, besides the buttons.
                toolStripStatusLabel3.Text = "ready";
            }
            else
            {
                toolStripStatusLabel3.Text = "start...";
            }
        }
        /// <summary>
        /// 关闭端口事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void tsbtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (serialPort1 != null)
                {
                    if (serialPort1.IsOpen)
                    {
                        //关闭
                        byte[] command = new byte[7];
                        // The close code buffer holds seven bytes, but only the first three are
                        // written below.
                        ClsRealTimeControl.GetCloseCode(command);

                        // Cleared before sending so the loop can stop as soon as the flag turns
                        // nonzero. There are up to three sends, 100 ms apart.
                        m_nEndFlag = 0;
                        for (int i = 0; i < 3; i++)
                        {
                            serialPort1.Write(command, 0, 3);  //发送数据
                            if (ClsGlobal.isDevelop)
                            {
                                ShowTestInfo("发送数据:" + ClsBitDataControl.GetAsciiString(command, 3));
                            }
                            System.Threading.Thread.Sleep(100);
                            Application.DoEvents();
                            if (m_nEndFlag > 0)
                            {
                                break;
                            }
                        }
                        // The handler is detached before Close, so no further data is parsed once
                        // the port shuts.
                        serialPort1.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                        if (m_nEndFlag == 0)
                        {
                            // A missing reply is only reported in the status bar; the port is
                            // closed anyway.
                            toolStripStatusLabel3.Text = BRATENO.Properties.Resources.rsOpenPortNoRespond;
                        }
                        timerReset.Enabled = false;
                        serialPort1.Close();
                    }
                }
            }

            catch (Exception exp)
            {
                // Errors while closing are only logged, so the cleanup below still runs.
                ClsFormInfo.LogError(exp);
            }
            // A 300 ms pause follows clearing threadrunflag, before DeleteFlaseData runs.
            if (threadrunflag)
            {
                threadrunflag = false;
                System.Threading.Thread.Sleep(300);
            }
            try
            {
                // Failures here are logged so that the state reset below still happens.
                objControl.DeleteFlaseData();
            }
            catch (Exception exp)
            {
                ClsFormInfo.LogError(exp);
            }
            // receivetype goes back to 0 and the menus return to the stopped state.
            receivetype = 0;
            setStateMode(false);

            toolStripStatusLabel1.Text = errorinsertcount.ToString();
            // These customers export a file on every close, even when the port was never open,
            // because this part runs outside the IsOpen check. The same applies when a failed open
            // calls this handler.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerJALRIMEX))
            {
                ClsCYFileOPControl objFileControl = new ClsCYFileOPControl();
                objFileControl.ExportFile();
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVLETIA))
            {
                ClsEVLETIAFileOPControl objFileControl = new ClsEVLETIAFileOPControl();
                objFileControl.ExportFile();
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerDRARATEC))
            {
                ClsDRARATECFileOPControl objFileControl = new ClsDRARATECFileOPControl();
                objFileControl.ExportFile();
            }
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerTELNERIX))
            {
                ClsTELNERIXFileOPControl objFileControl = new ClsTELNERIXFileOPControl();
                objFileControl.ExportFile();
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void tsbtnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 清除列表数据
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void tsbtnClear_Click(object sender, EventArgs e)
        {
            // Only the on-screen list is cleared here.
            listView2.Items.Clear();
        }
        /// <summary>
        /// 端口
        /// </summary>
        public SerialPort SerialPort
        {
            get
            {
                return serialPort1;
            }
            set
            {
                // Open, close and the data handler all use serialPort1, so a port set here is the
                // one they use next.
                serialPort1 = value;
            }
        }

        /// <summary>
        /// 初始化端口
        /// </summary>
        private void InitializeSerialPort()
        {
            // Uses fixed 8N1 framing with no handshake; only the port name and baud rate come from
            // settings.
            serialPort1.DataBits = 8;  //数据位8
            serialPort1.DiscardNull = false;
            serialPort1.DtrEnable = false;
            serialPort1.Handshake = System.IO.Ports.Handshake.None;
            serialPort1.Parity = System.IO.Ports.Parity.None;
            serialPort1.ParityReplace = System.Convert.ToByte("63");
            serialPort1.RtsEnable = false;
            serialPort1.StopBits = System.IO.Ports.StopBits.One; //停止位为1
            // Assigning PortName while the port is open throws, so an unchanged name is left
            // alone.
            if (serialPort1.PortName != ClsGlobal.defaultComPort)
            {
                serialPort1.PortName = ClsGlobal.defaultComPort;
            }
            serialPort1.BaudRate = ClsGlobal.defaultBaudRate; //波特率
        }

        /// <summary>
        /// 清除列表数据
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            listView2.Items.Clear();
        }
        /// <summary>
        /// 清除全部数据1
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // All three clear-all items route to the toolbar clear, so clearing behaviour changes
            // only in tsbtnClear_Click.
            tsbtnClear_Click(sender, e);
        }
        /// <summary>
        /// 清除全部数据2
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void clearAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }
        /// <summary>
        /// 清除全部数据3
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param>
        private void clearAllToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            tsbtnClear_Click(sender, e);
        }

        /// <summary>
        /// 串口端口收到数据 
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">参数</param> 
        public void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            try
            {
                // This handler runs on a SerialPort thread rather than the UI thread. Events that
                // arrive after closing find the port closed and return.
                if (!serialPort1.IsOpen)
                {
                    return;
                }
            }
            catch (Exception ee)
            {
                CloseonError(ee);
            }
            // A buffer of ReadLength bytes bounds one accepted chunk of input.
            byte[] bbuffer = new byte[ReadLength];//读取的数组长度
            int nLen = ReadLength;
            try
            {
                // Waits until the byte count stays the same over a 10 ms sleep, so a packet still
                // arriving is read whole. For example, counts of 5, 12 and 12 stop at 12.
                while (true)
                {
                    nLen = serialPort1.BytesToRead;
                    System.Threading.Thread.Sleep(10);
                    if (nLen == serialPort1.BytesToRead) break;
                }
                //先读取串口中的字节数，如果数量不小于读取长度，
                //就把缓冲中的数据全部读出丢弃；否则全部读取并解析。
                if (nLen >= ReadLength)
                {
                    // With ReadLength bytes or more waiting, the input is dropped. One chunk goes
                    // into bbuffer for the log, and the rest is drained in chunks: with a
                    // ReadLength of 64 and 150 waiting, reads are 64, 64 and 22.
                    int nLeft = nLen;
                    nLen = serialPort1.Read(bbuffer, 0, ReadLength);
                    nLeft -= nLen;
                    byte[] bbuffer_weishi = new byte[ReadLength];
                    //将剩余部分全部从串口缓冲中拔掉 
                    while (nLeft > 0)
                    {
                        if (nLeft > ReadLength)
                        {
                            serialPort1.Read(bbuffer_weishi, 0, ReadLength);
                            nLeft -= ReadLength;
                        }
                        else
                        {
                            serialPort1.Read(bbuffer_weishi, 0, nLeft);
                            nLeft = 0;
                        }
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        // In development mode the dropped bytes are logged before returning.
                        ShowTestInfo("丢弃:" + nLen.ToString() + ";" + ClsBitDataControl.GetAsciiString(bbuffer, nLen));
                    }
                    return;
                }
                else
                {
                    // With fewer than ReadLength bytes waiting, all are read. nLen then holds the
                    // count Read actually returned, which can be smaller than requested.
                    nLen = serialPort1.Read(bbuffer, 0, nLen);
                }
            }
            catch (Exception exp)
            {
                // After a read error, CloseonError handles it and this event ends without parsing.
                CloseonError(exp);
                return;
            }
            // Only the first nLen bytes of bbuffer are valid, so that length is passed along with
            // the buffer.
            receivedata(bbuffer, nLen);//解析数据
        }
    }
}
