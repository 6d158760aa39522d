/*
 * Receives scanned records as ClsScanInfo objects and cleans them up. It passes them to customer-
 * and system-specific handlers, saves them to the database and a local backup as configured, and
 * logs each outcome as a row in listView2. Every display method, insertdata included, first checks
 * listView2.InvokeRequired and, when needed, calls itself again through this.Invoke, so the list
 * is changed only on the thread that owns it. Behaviour is chosen at run time from the
 * DBAccess.BRATANIA.ClsGlobal settings, mainly defaultCustomer and defaultSystemNo, and insertdata
 * also increments the form-level errorinsertcount. The setup button shows a parameter dialog
 * chosen from the same settings. On OK it refreshes the menu and creates the file send directory
 * if it is missing.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Data.OleDb;

using Entity.STK;
using Entity.EAI;
using Control.STK;
using Control.DORREVIK;
using Control.EAI;
using Boundary.EAI;
using Entity;
using Boundary.STK.Properties;
namespace Boundary.STK
{
    /// <summary>
    /// 功能：
    /// 1. 通过无线网络实现料号和数量的操作
    /// 2. 存储
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Resets m_nStartFlag to 0 and m_nEndFlag to 1 and returns true for any exception passed
        /// in.
        /// </summary>
        private bool CloseonError(Exception ex)
        {
            m_nStartFlag = 0;
            m_nEndFlag = 1;
            return true;
        }
        #region showinfo
        /// <summary>
        /// 显示数据操作 如 种类 ，条码
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="barcode">条码</param>
        /// <param name="qty">数量</param>
        /// <param name="price">价格</param>
        /// <param name="nChannel">通道</param>
        /// <param name="billno">单据号</param>
        private bool ShowSubmitInfo(string type,string barcode,double qty,double price,int nChannel,string billno)
        {

            try
            {
                // When called from a thread other than the one that owns listView2, the method
                // calls itself again through this.Invoke, which waits until that thread has added
                // the row. The nested call's bool result is dropped, so this path still returns
                // true.
                if (this.listView2.InvokeRequired)
                {
                    // 执行线程安全级调用.
                    ShowSubmitInfoCallback d = new ShowSubmitInfoCallback(ShowSubmitInfo);
                    this.Invoke(d, new object[] { type, barcode, qty, price, nChannel, billno});
                }
                else
                {
                    // Column 0 holds the row count before the add, so the first row is numbered 0.
                    // The ten cells follow the layout insertdata uses: index, type, self ID,
                    // barcode, batch, amount, price, channel, time or message, bill. Here the type
                    // is the fixed text 订单收货, self ID and batch are empty, and column 8 is the
                    // current time formatted with dtFormat plus ten-thousandths of a second.
                    int nLVCount = listView2.Items.Count;
                    ListViewItem LVItem = new ListViewItem(new string[] {
                                    nLVCount.ToString(),
                                    "订单收货",
                                    "",
                                    barcode,
                                    "",
                                    qty.ToString(),
                                    price.ToString(),
                                    nChannel.ToString(),
                                    DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff"),billno});

                    this.listView2.Items.Add(LVItem);
                }
                return true;
            }
            catch (Exception err)
            {
                // Any failure while building or adding the row shows an error dialog with the
                // rsOPFail text and returns false to the caller.
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, err);
                return false;
            }
        }
        /// <summary>
        /// 显示接收到的信息
        /// </summary>
        /// <param name="msg">需要显示的信息</param>
        private bool ShowInfo( string msg)
        {

            try
            {
                // Uses the same thread check as ShowSubmitInfo: off the owning thread it calls
                // itself again through Invoke and returns true whatever the nested call returns.
                if (this.listView2.InvokeRequired)
                {
                    // 执行线程安全级调用.
                    ShowInfoCallback d = new ShowInfoCallback(ShowInfo);
                    this.Invoke(d, new object[] { msg });
                }
                else
                {

                    // Builds a nine-cell row with msg in the barcode column (index 3) and the
                    // current time in column 8. The row has one cell fewer than insertdata rows,
                    // so the bill column stays blank.
                    int nLVCount = listView2.Items.Count;
                    ListViewItem LVItem = new ListViewItem(new string[] {
                                            nLVCount.ToString(),
                                            string.Empty,
                                            string.Empty,
                                            msg,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff"),
                                            
                    });

                    // Unlike insertdata, these message rows are neither scrolled into view nor
                    // selected after being added.
                    this.listView2.Items.Add(LVItem);
                }
                return true;
            }
            catch (Exception err)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, err);
                return false;
            }
        }
        /// <summary>
        /// 显示测试信息
        /// </summary>
        /// <param name="msg">信息</param>
        private bool ShowTestInfo(string msg)
        {

            try
            {
                if (this.listView2.InvokeRequired)
                {
                    // 执行线程安全级调用.
                    ShowTestInfoCallback d = new ShowTestInfoCallback(ShowTestInfo);
                    this.Invoke(d, new object[] { msg });
                }
                else
                {

                    // Puts the fixed text 收到信息 in the barcode column and joins msg and the current
                    // time with a comma in column 8, so msg "abc" shows as "abc," followed by the
                    // time.
                    int nLVCount = listView2.Items.Count;
                    ListViewItem LVItem = new ListViewItem(new string[] {
                                            nLVCount.ToString(),
                                            string.Empty,
                                            string.Empty,
                                             "收到信息",
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            msg+","+ DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff")
                    });

                    this.listView2.Items.Add(LVItem);
                }
                return true;
            }
            catch (Exception err)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, err);
                return false;
            }
        }
        /// <summary>
        ///  显示重复检料信息
        /// </summary>
        /// <param name="serial">重复检料次数</param>
        private bool ShowRepeatInfo(int serial)
        {

            try
            {
                // Invoke passes serial boxed in an object array, so ShowRepeatInfoCallback must
                // take a single int for this call to bind at run time.
                if (this.listView2.InvokeRequired)
                {
                    // 执行线程安全级调用.
                    ShowRepeatInfoCallback d = new ShowRepeatInfoCallback(ShowRepeatInfo);
                    this.Invoke(d, new object[] { serial });
                }
                else
                {

                    // The repeat count is put in front of the time in column 8, so serial 3 shows
                    // as "3," followed by the time. The barcode column holds the rsTransRepeat
                    // resource text.
                    int nLVCount = listView2.Items.Count;
                    ListViewItem LVItem = new ListViewItem(new string[] {
                                            nLVCount.ToString(),
                                            string.Empty,
                                            string.Empty,
                                             BRATENO.Properties.Resources.rsTransRepeat,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            serial+","+ DateTime.Now.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff")
                    });

                    this.listView2.Items.Add(LVItem);
                }
                return true;
            }
            catch (Exception err)
            {
                ClsFormInfo.ShowError(this, BRATENO.Properties.CommResource.rsOPFail, err);
                return false;
            }
        }
        /// <summary>
        /// 处理并保存扫描数据
        /// </summary>
        /// <param name="Aobj">条码内容</param>
        private bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                // Off the owning thread, the same ClsScanInfo is handed to a nested call through
                // Invoke, and that nested call does all the processing below. The outer call then
                // returns true even if the nested one returned false.
                if (this.listView2.InvokeRequired)
                {
                    // 执行线程安全级调用.
                    ClsScanInfo tmpobj = Aobj;
                    ShowCallback d = new ShowCallback(insertdata);
                    this.Invoke(d, new object[] { tmpobj});
                }
                else
                {
                    // In normal mode, an origin type outside 0 to 10 ends processing with false:
                    // nothing is saved and no row is added. In development mode, a test row with
                    // rsIncompleteInfo and the barcode is shown and the scan is still processed.
                    if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                    {
                        if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                        {
                            ShowTestInfo(BRATENO.Properties.Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else return false;
                    }
                    //add at 20130508 默认一个件且设置了后几位控制个数需后几位获得个数设置1
                    if (Aobj.nAmount == 1 && DBAccess.BRATANIA.ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Length > DBAccess.BRATANIA.ClsGlobal.defaultNumber)
                    {
                        // Runs only when the received amount is 1, defaultNumber is above 0 and
                        // the barcode is longer than defaultNumber. The last defaultNumber
                        // characters, taken after carriage returns are removed, are read as the
                        // amount. With defaultNumber 3, "ABC012" gives barcode "ABC" and amount
                        // 12.
                        string str_tmp = Aobj.cBarcode.Replace("\r", "");
                        string str_val = str_tmp.Substring(0, str_tmp.Length - DBAccess.BRATANIA.ClsGlobal.defaultNumber);
                        string b = str_tmp.Substring(str_tmp.Length - DBAccess.BRATANIA.ClsGlobal.defaultNumber, DBAccess.BRATANIA.ClsGlobal.defaultNumber);
                        try
                        {
                            // The barcode is shortened only after the parse succeeds. A tail that
                            // is not a number, or falls outside the short range, keeps the full
                            // barcode and sets the amount back to 1.
                            Aobj.nAmount = short.Parse(b);
                            Aobj.cBarcode = str_val;
                        }
                        catch
                        {
                            Aobj.nAmount = 1;
                        }
                    }
                    // For this customer the barcode has the form "code$qty". "P100$12" gives
                    // barcode "P100", amount 12 and batch "P100$12". Text after a second '$' is
                    // ignored. A qty that is empty or not numeric leaves the received amount.
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerFENTEZA))
                    {
                        string strSource, pattern;
                        // The trailing-digit rule above runs first. With defaultNumber 2 and
                        // "P100$12" it already gives amount 12 and barcode "P100$". This block
                        // then sets cBatch to "P100$" and the barcode to "P100"; the empty qty
                        // fails to parse, so the amount stays 12.
                        strSource = Aobj.cBarcode;
                        pattern = "$";

                        // Because the text contains '$', Split returns at least two parts, so
                        // arr[1] always exists in this branch.
                        if (strSource.IndexOf(pattern) > -1)
                        {
                            Aobj.cBatch = Aobj.cBarcode;
                            string[] arr = strSource.Split(new char[] { '$' });
                            strSource = arr[0];
                            string qstr = arr[1];

                            Aobj.cBarcode = strSource;
                            double dQty;
                            if (double.TryParse(qstr, out dQty))
                            {
                                Aobj.nAmount = dQty;
                            }

                        }
                    }

                    // cRemark1 is captured before objControl.update runs, so the development-mode
                    // message at the end shows the value as it arrived.
                    string old_date = Aobj.cRemark1;
                    // The general update runs before the NUL characters are stripped below. Only
                    // the customer and system handlers that follow receive the stripped fields.
                    objControl.update(Aobj);
                    // Each string field is checked for null before NUL characters are removed from
                    // it, so a missing field stays null instead of causing an exception.
                    if (Aobj.cBarcode != null)
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\0", "");
                    if (Aobj.cBatch != null)
                        Aobj.cBatch = Aobj.cBatch.Replace("\0", "");
                    if (Aobj.cSelfID != null)
                        Aobj.cSelfID = Aobj.cSelfID.Replace("\0", "");
                    if (Aobj.cProductDate != null)
                        Aobj.cProductDate = Aobj.cProductDate.Replace("\0", "");
                    if (Aobj.cExpireDate != null)
                        Aobj.cExpireDate = Aobj.cExpireDate.Replace("\0", "");
                    if (Aobj.cMachineNo != null)
                        Aobj.cMachineNo = Aobj.cMachineNo.Replace("\0", "");
                    if (Aobj.cBill != null)
                        Aobj.cBill = Aobj.cBill.Replace("\0", "");

                    //清空乱码
                    if (Aobj.cMachineNo != null && Aobj.cMachineNo.Length > 0)
                    {
                        // A machine number whose first byte under Encoding.Default lies between 32
                        // and 127 is kept, cut to at most 40 bytes; any other first byte clears
                        // the field. A 50-character ASCII machine number therefore becomes its
                        // first 40 characters.
                        byte[] btyteMachineNo = Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (btyteMachineNo[0] >= 32 && btyteMachineNo[0] <= 127)
                        {
                            Aobj.cMachineNo = Encoding.Default.GetString(btyteMachineNo, 0, Math.Min(40, btyteMachineNo.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }


                    // These customer checks are separate if statements, not an else chain. The
                    // hook whose customer constant matches defaultCustomer runs, and a customer
                    // with no entry gets no extra update here.
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVMETOR))
                    {
                        ClsEVMETORScanDataControl.update(Aobj);

                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGARVOVIO))
                    {
                        ClsKMScanDataControl.update(Aobj);
                    }

                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO))
                    {
                        ClsHXDataControl.update(Aobj);
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO2))
                    {
                        ClsHXDataControl2.update(Aobj);
                    } if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO3))
                    {
                        ClsHXDataControl3.update(Aobj);
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerLANDANIX))
                    {
                        ClsLANDANIXDataControl.update(Aobj);
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerFENRIDOR2))
                    {
                        ClsFenriDorScanDataControl.update(Aobj);
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVLETIA))
                    {
                        ClsEVLETIADataControl.update(Aobj);
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerHYSOFTDB))
                    {
                        Control.STK.ClsHYDBScanDataControl.update(Aobj);
                    }


                    // Systems 9800 and 9900 get one further update on top of any customer hook
                    // above: VALRANIA and RENSATIXC, SELTEREN, GZABFZ and GZABYY, S7433TOOL and
                    // PELVEVEL have their own handlers, and every other customer uses the generic
                    // 9800 handler (AK9800 its own as well).
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9800) || DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9900))
                    {
                        if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerVALRANIA) || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerRENSATIXC))
                        {
                            Control.STK.ClsCYTATROScanDataControl.update(Aobj);
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerSELTEREN) || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABFZ) || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGZABYY))
                        {
                            Control.STK.ClsABScanDataControl.update(Aobj);
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerS7433TOOL))
                        {
                            Control.STK.ClsS7433ToolScanDataControl.update(Aobj);
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerPELVEVEL))
                        {
                            Control.STK.ClsPELVEVELScanDataControl.update(Aobj);
                        }
                        else
                        {
                            // Customers on 9800 or 9900 without a dedicated handler get the
                            // generic one. For AK9800 the generic handler runs first and its own
                            // handler second, both on the same object.
                            Control.STK.Cls9800ScanDataControl.update(Aobj);
                            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerAK9800))
                            {
                                Control.STK.ClsAK9800ScanDataControl.update(Aobj);
                            }
                        }
                    }

                    string strMsg = string.Empty;
                    bool blnFlag = false;
                    // Saving to the database is optional. HYSOFTDB inserts only scans with origin
                    // type 4. VALRANIA and RENSATIXC share one insert method, GALMERIA and AK9800
                    // share another, and every other customer uses objControl.insertDB. These
                    // checks ignore the system number.
                    if (DBAccess.BRATANIA.ClsGlobal.isInsertDB)
                    {
                        int intResult = -1;
                        if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerHYSOFTDB))
                        {
                            if (Aobj.nOrginType == 4)
                            {
                                intResult = Control.STK.ClsHYDBScanDataControl.insertDB(Aobj);
                            }
                            else
                            {
                                intResult = 3;//非订单收货
                            }
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerVALRANIA) || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerRENSATIXC))
                        {
                            intResult = Control.STK.ClsCYTATROScanDataControl.insertDB(Aobj);
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGALMERIA) || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerAK9800))
                        {
                            intResult = Control.STK.ClsAK9800ScanDataControl.insertDB(Aobj);
                        }
                        else
                        {
                            intResult = objControl.insertDB(Aobj);
                        }
                       
                        // Only codes 0 and 2 are mapped: 0 adds the success text and sets blnFlag,
                        // 2 adds the failure text. Any other code, such as the 3 for HYSOFTDB
                        // scans that are not order receipts or the starting -1, adds no text and
                        // leaves blnFlag false, so the scan is flagged "N" unless the customer is
                        // EVMETOR.
                        switch (intResult)
                        {
                            case 0:
                                strMsg += BRATENO.Properties.CommResource.rsSaveDBSuccess;
                                blnFlag = true;
                                break;
                            case 2:
                                strMsg += BRATENO.Properties.CommResource.rsSaveDBFail;
                                blnFlag = false;
                                break;
                        }

                    }

                    // bUseFlag records the database outcome and is set before the local backup, so
                    // the backup row carries it. Because blnFlag starts false, every scan is
                    // flagged "N" and adds to errorinsertcount whenever isInsertDB is off.
                    // EVMETOR is left out of this step.
                    if (!DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVMETOR))
                    {
                        if (blnFlag)
                        {
                            Aobj.bUseFlag = "Y";
                        }
                        else
                        {
                            Aobj.bUseFlag = "N";
                            errorinsertcount++;
                        }
                    }
                    // CRM
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerPELVEVEL))
                    {
                        // PELVEVEL writes through its own insertDB, which appends its text to
                        // strMsg by reference. Because of the else, PELVEVEL scans skip the local
                        // backup even when isLocalBackup is on.
                        Control.STK.ClsPELVEVELScanDataControl.insertDB(Aobj, ref strMsg);
                    }
                    else if (DBAccess.BRATANIA.ClsGlobal.isLocalBackup)
                    {
                        // For EVMETOR the backup is skipped only for an empty record: no barcode,
                        // no self ID and amount 0. All other customers always back up.
                        if (!DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVMETOR) || Aobj.cBarcode.Length != 0 || (Aobj.cSelfID != null && Aobj.cSelfID.Length != 0) || Aobj.nAmount != 0)
                        {

                            // Codes 0, 1 and 2 each append their own resource text (saved,
                            // duplicate, failed); any other code appends nothing.
                            int intResult = objControl.insertScanInfo(Aobj);
                            switch (intResult)
                            {
                                case 0:
                                    strMsg += BRATENO.Properties.Resources.rsSaveLocal;
                                    blnFlag = true;
                                    break;
                                case 1:
                                    strMsg += BRATENO.Properties.Resources.rsSaveRepeat;
                                    blnFlag = false;
                                    break;
                                case 2:
                                    strMsg += BRATENO.Properties.Resources.rsSaveLocalFail;
                                    blnFlag = false;
                                    break;
                            }
                        }
                    }
                     
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVMETOR))
                    {
                        // For EVMETOR an nEndFlag of 0 closes the bill, which runs after the scan
                        // itself has been saved.
                        if (Aobj.nEndFlag == 0)
                        {
                            ClsEVMETORScanDataControl.updateScanInfoEnd(Aobj);
                            // The bill-end text is added to the status message shown in the row,
                            // after the update that closes the bill.
                            strMsg += "单据结束 ";
                        }
                    }
                    #region add at 20130910光标键输出
                    // When cursor-key output is on, the scan is also passed as text to
                    // clsKeyBoard.SetCharTokeyboard. This happens after the save steps and before
                    // the row is added.
                    if (DBAccess.BRATANIA.ClsGlobal.isOutputCursorKey)
                    {
                        string output = string.Empty;
                        int intamount = 1;

                        string defaultBarcodeBetweenSeparate = string.Empty, defaultBarcodeSeparate = string.Empty;
                        // Carriage returns are removed from the object's barcode itself, so the
                        // list row shows the cleaned value as well. Separators are then sent only
                        // as configured below.
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");

                        defaultBarcodeBetweenSeparate = string.Empty;
                        // Maps the setting for the separator between fields to a character:
                        // return, comma, semicolon for SEPARATERAffiliate, or tab. Any other
                        // setting leaves it empty, so the repeat loops below send empty strings.
                        if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERRETURN))
                        {
                            defaultBarcodeBetweenSeparate = "\r";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            defaultBarcodeBetweenSeparate = ",";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            defaultBarcodeBetweenSeparate = ";";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparate.Equals(ClsFileFormatControl.SEPARATERTAB))
                        {
                            defaultBarcodeBetweenSeparate = "\t";
                        }
                        defaultBarcodeSeparate = string.Empty;
                         // Applies the same mapping to the separator sent after each record.
                         if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERRETURN))
                        {
                            defaultBarcodeSeparate = "\r";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            defaultBarcodeSeparate = ",";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            defaultBarcodeSeparate = ";";
                        }
                        else if (DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparate.Equals(ClsFileFormatControl.SEPARATERTAB))
                        {
                            defaultBarcodeSeparate = "\t";
                            
                        }
                        // Type 0 sends one record: the barcode, the field separator
                        // defaultBarcodeBetweenSeparateNum times, the amount, then the record
                        // separator defaultBarcodeSeparateNum times. Barcode "A1", amount 3, one
                        // comma and one return send "A1", ",", "3" and a carriage return.
                        if (DBAccess.BRATANIA.ClsGlobal.defaultOutputCursorKeyType == 0)//let barcode and amount is One
                        {
                            output = Aobj.cBarcode;
                            Control.STK.clsKeyBoard.SetCharTokeyboard(output);
                            for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeBetweenSeparateNum; i++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(defaultBarcodeBetweenSeparate);
                            }
                            Control.STK.clsKeyBoard.SetCharTokeyboard(Aobj.nAmount.ToString());
                            for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(defaultBarcodeSeparate);
                            }
                        }
                        else
                        {

                            output = Aobj.cBarcode;
                            // Other types send the barcode once per unit instead of sending the
                            // amount, and they do not use the field separator. The amount is
                            // rounded up, so 2.5 sends the barcode three times, while 0 or a
                            // negative amount sends nothing.
                            intamount = (int)Math.Ceiling(Aobj.nAmount);
                            for (int j = 0; j < intamount; j++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(output);
                                for (int i = 0; i < DBAccess.BRATANIA.ClsGlobal.defaultBarcodeSeparateNum; i++)
                                {
                                    Control.STK.clsKeyBoard.SetCharTokeyboard(defaultBarcodeSeparate);
                                }
                            }
                        }
                    }
                    #endregion
                    // If no earlier step added text, for example with database saving and local
                    // backup both off, the message becomes rsNoProcess before the receive time is
                    // appended.
                    if (strMsg.Length == 0)
                    {
                        strMsg = BRATENO.Properties.Resources.rsNoProcess;
                    }
                    if (DBAccess.BRATANIA.ClsGlobal.isDevelop)
                    {
                        // Development mode puts the cRemark1 value captured before the update,
                        // then a comma, between the message and the receive time.
                        strMsg = strMsg + old_date + "," + Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff");
                    }
                    else
                    {
                        strMsg +=  Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff");
                    }
                     
                    int nLVCount = listView2.Items.Count;
                    
                    ListViewItem LVItem=null;
                    // NORBETOR rows show the receive time instead of the message and leave price
                    // and bill empty. For origin types 0 and 1 the amount is forced to 1; this
                    // happens after saving, so it changes only the row and the object from here
                    // on.
                    if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerNORBETOR))
                    {
                        if (Aobj.nOrginType == 0 || Aobj.nOrginType == 1)
                        {
                            Aobj.nAmount = 1;
                        }
                        LVItem = new ListViewItem(new string[] {
                                        nLVCount.ToString(),
                                        Aobj.nType,
                                        Aobj.cSelfID,
                                        Aobj.cBarcode,
                                        Aobj.cBatch,
                                        Aobj.nAmount.ToString(),
                                         string.Empty,
                                        Aobj.nChannel.ToString(),
                                        Aobj.dtReceive.ToString(DBAccess.BRATANIA.ClsGlobal.dtFormat + ".ffff"),
                                        string.Empty
                        });
                    }
                    else
                    {
                        // Other customers' rows show the price, the combined status message in
                        // column 8 and the bill number in the last column.
                        LVItem = new ListViewItem(new string[] {
                                        nLVCount.ToString(),
                                        Aobj.nType,
                                        Aobj.cSelfID,
                                        Aobj.cBarcode,
                                        Aobj.cBatch,
                                        Aobj.nAmount.ToString(),
                                         Aobj.nPrice.ToString(),                                  
                                        Aobj.nChannel.ToString(),
                                        strMsg,
                                        Aobj.cBill
                        });
                    }

                    this.listView2.Items.Add(LVItem);
                    // Scrolls to the new row and selects it, so the latest scan stays in view as
                    // rows accumulate.
                    this.listView2.Items[listView2.Items.Count - 1].EnsureVisible();
                    this.listView2.Items[listView2.Items.Count - 1].Selected = true;
                }
                return true;
            }
            catch (Exception err)
            {
                // Any exception during processing or saving shows a save-failure dialog, runs the
                // close toolbar handler with null sender and arguments, and returns false.
                ClsFormInfo.ShowSaveFail(this, err);
                this.tsbtnClose_Click(null, null);

                return false;
            }
        }
        #endregion
        /// <summary>
        /// 显示当前时间
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Writes the current local date and time, in the default string format, to the status
            // bar on each timer tick.
            toolStripStatusLabel1.Text = System.DateTime.Now.ToLocalTime().ToString();
        }

        /// <summary>
        /// 设置系统参数
        /// </summary>
        private void tsbtnSystemSetup_Click(object sender, EventArgs e)
        {
            // Each branch below sets this from its dialog's result. When it stays false, the menu
            // refresh and directory check at the end are skipped.
            bool blnResult = false;

            // The order of these branches matters. VALRANIA and GALMERIA are checked first. Any
            // 9800 or 9900 system then takes the sample dialog, so the NORBETOR, JALRIMEX and
            // GARVOVIO branches are reached only on other system numbers.
            if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerVALRANIA)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGALMERIA))
            {
                // On OK, the skin file is reloaded only when the global skin name differs from the
                // OldSkinName the dialog holds. Every dialog below is followed by the same check.
                FrmParameterCYTATRO FP = new FrmParameterCYTATRO();
                FP.ShowDialog();
                if (FP.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != FP.OldSkinName) skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }
                // DialogResult keeps its value after ShowDialog returns, so it still shows how the
                // user closed the dialog.
                blnResult = FP.DialogResult == DialogResult.OK;
            }
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerZALTARIA)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerFENRIDOR)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO2)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerCALLATO3)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVLETIA)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerDRARATEC)
                  || DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9800)
                  || DBAccess.BRATANIA.ClsGlobal.defaultSystemNo.Equals(DBAccess.BRATANIA.ClsGlobal.defaultSystemNo9900)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerLANDANIX)
                  || DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerEVMETOR))
            {

                // pFrmParameterS is a form field. An instance still open from an earlier call is
                // closed and released before a new sample dialog, with a fresh Frm433Setup
                // attached, is created and kept in the field.
                if (pFrmParameterS != null && !pFrmParameterS.IsDisposed)
                {
                    pFrmParameterS.Close();
                    pFrmParameterS = null;
                }
                Frm433Setup FP3 = new Frm433Setup();
                pFrmParameterS = new FrmParameterSample();
                pFrmParameterS.set433SetupForm(FP3);
                pFrmParameterS.ShowDialog();
                if (pFrmParameterS.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != pFrmParameterS.OldSkinName) skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }
                blnResult = pFrmParameterS.DialogResult == DialogResult.OK;

            }
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerNORBETOR))
            {
                FrmParameterSampleZM FP4 = new FrmParameterSampleZM();
                FP4.ShowDialog();
                if (FP4.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != FP4.OldSkinName) skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }
                blnResult = FP4.DialogResult == DialogResult.OK;
            }
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerJALRIMEX))
            {

                // This branch also closes any open pFrmParameterS, but the FZ dialog it shows is
                // held only in the local pFrmParameterFZS and is not stored in a field.
                if (pFrmParameterS != null && !pFrmParameterS.IsDisposed)
                {
                    pFrmParameterS.Close();
                    pFrmParameterS = null;
                }
                Frm433Setup FP3 = new Frm433Setup();
                FrmFZParameterSample pFrmParameterFZS = new FrmFZParameterSample();
                pFrmParameterFZS.set433SetupForm(FP3);
                pFrmParameterFZS.ShowDialog();
                if (pFrmParameterFZS.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != pFrmParameterFZS.OldSkinName) skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }
                blnResult = pFrmParameterFZS.DialogResult == DialogResult.OK;

            }
            
            else if (DBAccess.BRATANIA.ClsGlobal.defaultCustomer.Equals(DBAccess.BRATANIA.ClsGlobal.defaultCustomerGARVOVIO))
            {

                Frm433Setup FP3 = new Frm433Setup();
                // This local pFrmParameterS hides the field of the same name inside the block, so
                // for GARVOVIO the field is neither closed nor replaced.
                FrmParameterVer pFrmParameterS = new FrmParameterVer();
                pFrmParameterS.set433SetupForm(FP3);
                pFrmParameterS.ShowDialog();
                if (pFrmParameterS.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != pFrmParameterS.OldSkinName) skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }
                blnResult = pFrmParameterS.DialogResult == DialogResult.OK;

            }
            else
            {
                #region 其他
                // Every remaining customer uses the pFrmParameter field, with the same
                // close-then-replace handling as the sample dialog.
                if (pFrmParameter != null && !pFrmParameter.IsDisposed)
                {
                    pFrmParameter.Close();
                    pFrmParameter = null;
                }
                pFrmParameter = new FrmParameter();
                Frm433Setup FP3 = new Frm433Setup();
                pFrmParameter.set433SetupForm(FP3);
                pFrmParameter.ShowDialog();
                if (pFrmParameter.DialogResult == DialogResult.OK)
                {
                    if (DBAccess.BRATANIA.ClsGlobal.defaultSkinName != pFrmParameter.OldSkinName) skinEngine1.SkinFile = DBAccess.BRATANIA.ClsGlobal.defaultSkinName;
                }
                blnResult = pFrmParameter.DialogResult == DialogResult.OK;
                #endregion
            }           
            // Runs only after OK: setShowMenu is called, then the directory named by ssFileSendDir
            // is created if it does not exist yet.
            if (blnResult)
            {
                setShowMenu();
                try
                {
                    if (!Directory.Exists(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir))
                    {
                        try
                        {
                            // A failed create is not rethrown. A list row reports it and both the
                            // error and the path are logged, so the setup still counts as done.
                            Directory.CreateDirectory(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                        }
                        catch (Exception ex)
                        {
                            ShowInfo("创建目录失败");
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the existence check land here. They are reported as two list
                    // rows, the message and the path, and logged with the path.
                    ShowInfo("判断目录失败");
                    ShowInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(DBAccess.BRATANIA.ClsGlobal.ssFileSendDir);
                }
            }
             
        }
    }
}
