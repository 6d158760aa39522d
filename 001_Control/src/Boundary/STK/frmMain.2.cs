/*
 * Appends log and scan rows to listView2 and processes each received scan record before it is
 * listed. Each display method checks InvokeRequired and, when called off the UI thread, calls
 * itself again through the form's Invoke with the same arguments, so rows are only added on the
 * form's thread. insertdata takes a ClsScanInfo through these steps in order: it splits a quantity
 * out of the barcode, cleans the string fields, runs the client- and system-specific update
 * controls, saves to the database and the local backup, optionally types the data as keystrokes,
 * and then adds a result row. The client-specific branches depend on ClsGlobal settings such as
 * defaultCustomer, defaultSystemNo, isInsertDB and isLocalBackup. If any step throws, a
 * save-failure message is shown and the form's close handler runs.
 */
using Boundary.EAI;
using DBAccess.BRATANIA;
using Entity.STK;
using Microsoft.Win32;
using System;
using System.Data;
using System.IO.Ports;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using BRATENO.Properties;

namespace Boundary.STK
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Ignores the exception and only sets the start flag to 0 and the end flag to 1. It always
        /// returns true.
        /// </summary>
        private bool CloseonError(Exception ex)
        {
            // Leaving the start state and marking the end state go together here; both flags are
            // set on every call.
            this.m_nStartFlag = 0;
            this.m_nEndFlag = 1;
            return true;
        }

        #region 发送信息
        /// <summary>
        /// Adds a row with the fixed label "订单收货" in the second column. The remaining columns hold
        /// the barcode, quantity, price, channel, a timestamp with four fractional-second digits,
        /// and the bill number.
        /// </summary>
        private bool ShowSubmitInfo(string type, string barcode, double qty, double price, int nChannel, string billno)
        {
            try
            {
                // From a worker thread the call is marshalled to the UI thread and this method
                // runs again there. The outer call then returns true whatever the inner call
                // returned.
                if (listView2.InvokeRequired)
                {
                    ShowSubmitInfoCallback d = new ShowSubmitInfoCallback(this.ShowSubmitInfo);
                    this.Invoke(d, new object[] { type, barcode, qty, price, nChannel, billno });
                }
                else
                {
                    // The row number is the count before the add, so the first row is numbered 0.
                    int i = listView2.Items.Count;
                    ListViewItem lsvitem = new ListViewItem(new string[] { i.ToString(), "订单收货", "", barcode, "", qty.ToString(), price.ToString(), nChannel.ToString(), System.DateTime.Now.ToString(ClsGlobal.dtFormat + ".ffff"), billno });
                    this.listView2.Items.Add(lsvitem);
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failure is reported in a dialog and returns false. It is not logged as a row.
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
        }
        #endregion

        #region 显示信息
        /// <summary>
        /// Logs a free-text message in the fourth column with the current timestamp in the ninth.
        /// The other columns are left empty.
        /// </summary>
        private bool ShowInfo(string msg)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowInfoCallback d = new ShowInfoCallback(this.ShowInfo);
                    this.Invoke(d, new object[] { msg });
                }
                else
                {
                    int i = listView2.Items.Count;
                    // This row has nine cells and no tenth (bill) cell, unlike the scan rows.
                    ListViewItem lsvitem = new ListViewItem(new string[] { i.ToString(), string.Empty, string.Empty, msg, string.Empty, string.Empty, string.Empty, string.Empty, System.DateTime.Now.ToString(ClsGlobal.dtFormat + ".ffff") });
                    this.listView2.Items.Add(lsvitem);
                }
                return true;
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
        }
        #endregion

        #region 显示信息
        /// <summary>
        /// Puts the fixed text "收到信息" in the fourth column and the message joined to the timestamp
        /// by a comma in the ninth.
        /// </summary>
        private bool ShowTestInfo(string msg)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowTestInfoCallback d = new ShowTestInfoCallback(this.ShowTestInfo);
                    this.Invoke(d, new object[] { msg });
                }
                else
                {
                    int i = listView2.Items.Count;
                    ListViewItem lsvitem = new ListViewItem(new string[] { i.ToString(), string.Empty, string.Empty,
                        "收到信息", string.Empty, string.Empty, string.Empty, string.Empty,
                        msg + "," + System.DateTime.Now.ToString(ClsGlobal.dtFormat + ".ffff") });
                    this.listView2.Items.Add(lsvitem);
                }
                return true;
            }
            catch (Exception ex)
            {
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
        }
        #endregion

        #region 显示重复信息
        /// <summary>
        /// Logs a repeated transmission. The repeat text goes in the fourth column, and the serial
        /// and timestamp go in the ninth, separated by a comma.
        /// </summary>
        private bool ShowRepeatInfo(int serial)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    ShowRepeatInfoCallback d = new ShowRepeatInfoCallback(this.ShowRepeatInfo);
                    this.Invoke(d, new object[] { serial });
                }
                else
                {
                    int i = listView2.Items.Count;
                    ListViewItem lsvitem = new ListViewItem(new string[] { i.ToString(), string.Empty, string.Empty, 
                        BRATENO.Properties.Resources.rsTransRepeat, string.Empty, string.Empty, string.Empty, string.Empty, 
                        serial.ToString() + "," + System.DateTime.Now.ToString(ClsGlobal.dtFormat + ".ffff") });
                    this.listView2.Items.Add(lsvitem);
                }
                return true;
            }
            catch (Exception ex)
            {                
                ClsFormInfo.ShowError(this, CommResource.rsOPFail, ex);
                return false;
            }
        }
        #endregion
        #region 插入数据
        /// <summary>
        /// Runs one scan through the whole path: normalize, client updates, saves, optional
        /// keystrokes, and the display row. It mutates Aobj in place, so the caller's object
        /// carries the changed barcode, amount and flags afterwards.
        /// </summary>
        private bool insertdata(ClsScanInfo Aobj)
        {
            try
            {
                if (listView2.InvokeRequired)
                {
                    // The same object reference is passed to the UI-thread call, so changes made
                    // there are visible to the caller.
                    ClsScanInfo aobj;
                    aobj = Aobj;
                    ShowCallback d = new ShowCallback(this.insertdata);
                    this.Invoke(d, new object[] { aobj });
                }
                else
                {
                    // Origin types outside 0 to 10 are rejected. In develop mode a test row is
                    // logged and processing continues. Otherwise the method returns false with no
                    // row and no save.
                    if (Aobj.nOrginType < 0 || Aobj.nOrginType > 10)
                    {
                        if (ClsGlobal.isDevelop)
                        {
                            ShowTestInfo(Resources.rsIncompleteInfo + Aobj.cBarcode);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Splits a fixed-width quantity off the end of a single-amount barcode. For
                    // example, with defaultNumber 3, "ABC123005" becomes barcode "ABC123" and
                    // amount 5. A zero or negative defaultNumber disables the split.
                    if (Aobj.nAmount == 1 && ClsGlobal.defaultNumber > 0 && Aobj.cBarcode.Length > ClsGlobal.defaultNumber)
                    {
                             // Carriage returns are removed before cutting, so a trailing "\r" is
                             // not counted as a quantity digit.
                             string strsvalue = Aobj.cBarcode.Replace("\r", "");
                             string strbarcode = strsvalue.Substring(0, strsvalue.Length - ClsGlobal.defaultNumber);
                             string strqty = strsvalue.Substring(strsvalue.Length - ClsGlobal.defaultNumber, ClsGlobal.defaultNumber);
                             try
                             {
                                 // Int16.Parse throws on non-digits or values above 32767. In that
                                 // case the amount stays 1 and the barcode is left as received,
                                 // carriage return included.
                                 Aobj.nAmount = Int16.Parse(strqty);
                                 Aobj.cBarcode = strbarcode;
                             }
                             catch
                             {
                                 Aobj.nAmount = 1;
                             }
                    }

                    // For the FENTEZA client a barcode like "CODE$12.5" keeps the full raw text as
                    // the batch, uses "CODE" as the barcode and sets the amount to 12.5. Text
                    // after a second "$" is ignored.
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerFENTEZA))
                    {
                        string strCode = Aobj.cBarcode;
                        string stattern = "$";
                        if (strCode.IndexOf(stattern) > -1)
                        {
                            Aobj.cBatch = Aobj.cBarcode;
                            String[] strs = strCode.Split('$');
                            strCode = strs[0];
                            String strQty = strs[1];
                            Aobj.cBarcode = strCode;
                            double dQty;
                            // If the part after "$" is empty or not a number, the amount keeps its
                            // earlier value, while the barcode and batch are still split.
                            if (double.TryParse(strQty, out dQty))
                            {
                                Aobj.nAmount = dQty;
                            }
                        }
                    }
                    // The remark is read before objControl.update runs. The later develop-mode
                    // text shows this value.
                    string strRemark = Aobj.cRemark1;
                    this.objControl.update(Aobj);
                    if (Aobj.cBarcode != null)
                    {
                        // NUL characters are stripped from each string field after the general
                        // update and before any client control or save sees them. Null fields are
                        // skipped.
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
                    // A null cMachineNo is left as it is, like the fields above.
                    if (Aobj.cMachineNo != null && Aobj.cMachineNo.Length > 0)
                    {
                        // The first byte decides whether the machine number is kept. A printable
                        // ASCII byte (32 to 127) keeps at most the first 40 bytes, so a
                        // 50-character ASCII value keeps 40 characters. Any other first byte
                        // clears the field.
                        byte[] bytMachineNo = System.Text.Encoding.Default.GetBytes(Aobj.cMachineNo);
                        if (bytMachineNo[0] >= 32 && bytMachineNo[0] <= 127)
                        {
                            Aobj.cMachineNo = System.Text.Encoding.Default.GetString(bytMachineNo, 0,
                                Math.Min(40, bytMachineNo.Length));
                        }
                        else
                        {
                            Aobj.cMachineNo = string.Empty;
                        }
                    }
                    // 管理系统 --跟随扫描控制
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR))
                    {
                        // The client checks below are separate ifs, not an else chain. Each runs
                        // when its constant matches defaultCustomer, in addition to the general
                        // update above.
                        Control.STK.ClsEVMETORScanDataControl.update(Aobj);
                    }

                    // 临时开账软件2018
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerGARVOVIO))
                    {
                        Control.STK.ClsKMScanDataControl.update(Aobj);
                    }
                    // 临时开账软件2018
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO))
                    {
                        Control.STK.ClsHXDataControl.update(Aobj);
                    }
                    // 临时开账软件2（扇形）2019
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO2))
                    {
                        Control.STK.ClsHXDataControl2.update(Aobj);
                    }
                    // 临时开账软件3（条码编辑）2019
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerCALLATO3))
                    {
                        Control.STK.ClsHXDataControl3.update(Aobj);
                    }
                    // 临时开账软件2018
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerLANDANIX))
                    {
                        Control.STK.ClsLANDANIXDataControl.update(Aobj);
                    }
                    // 分批次开单 2019
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerFENRIDOR2))
                    {
                        Control.STK.ClsFenriDorScanDataControl.update(Aobj);
                    }
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVLETIA))
                    {
                        Control.STK.ClsEVLETIADataControl.update(Aobj);
                    }
                    // 淘宝直播软件2020
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerHYSOFTDB))
                    {
                        Control.STK.ClsHYDBScanDataControl.update(Aobj);
                    }
                    // 9800条码检测
                    if (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9800) || ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo9900))
                    {
                        if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerRENSATIXC))
                        {
                            Control.STK.ClsCYTATROScanDataControl.update(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerSELTEREN) || ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerGZABFZ) || ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerGZABYY))
                        {
                            Control.STK.ClsABScanDataControl.update(Aobj);
                        } else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerS7433TOOL))
                        {
                            Control.STK.ClsS7433ToolScanDataControl.update(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerPELVEVEL))
                        {
                            Control.STK.ClsPELVEVELScanDataControl.update(Aobj);
                        }
                        else
                        {
                            // AK9800 runs the general 9800 update first and then its own update.
                            Control.STK.Cls9800ScanDataControl.update(Aobj);
                            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerAK9800))
                            {
                                Control.STK.ClsAK9800ScanDataControl.update(Aobj);
                            }
                        }
                    }
                    string strProc = string.Empty;
                    bool bIsOK = false;
                    if (ClsGlobal.isInsertDB)
                    {
                        // The database save picks the insert for the client. The result codes
                        // handled are 0 (saved) and 2 (failed). Any other code adds no text and
                        // leaves bIsOK false.
                        int nRet = -1;

                        if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerHYSOFTDB))
                        {
                            if (Aobj.nOrginType == 4)
                            {
                                nRet = Control.STK.ClsHYDBScanDataControl.insertDB(Aobj);
                            }
                            else
                            {
                                // For HYSOFTDB only origin type 4 is inserted. Other types get
                                // code 3, which the switch does not handle, so the scan counts as
                                // not saved.
                                nRet = 3;
                            }
                        }
                        else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerRENSATIXC))
                        {
                            nRet = Control.STK.ClsCYTATROScanDataControl.insertDB(Aobj);
                        }
                        else if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerAK9800))
                        {
                            nRet = Control.STK.ClsAK9800ScanDataControl.insertDB(Aobj);
                        }
                        else
                        {
                            nRet = this.objControl.insertDB(Aobj);
                        }
                        switch (nRet)
                        {
                            case 0:
                                strProc = strProc + CommResource.rsSaveDBSuccess;
                                bIsOK = true;
                                break;
                            case 2:
                                strProc = strProc + CommResource.rsSaveDBFail;
                                bIsOK = false;
                                break;
                        }
                    }
                    // For every client but EVMETOR, a scan that was not confirmed saved is
                    // flagged "N" and counted in errorinsertcount. This happens before the local
                    // backup runs, so a later local save does not reset the flag.
                    if (!ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR))
                    {
                        if (bIsOK)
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
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerPELVEVEL))
                    {
                        // PELVEVEL uses its own insert, which appends its result to strProc by
                        // reference. The local backup is not used for this client.
                        Control.STK.ClsPELVEVELScanDataControl.insertDB(Aobj, ref strProc);
                    }
                    else if (ClsGlobal.isLocalBackup)
                    {
                        // For EVMETOR, a scan with an empty barcode, empty self ID and zero
                        // amount is not written to the local backup. A null self ID counts as
                        // empty.
                        if (!ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR)
                            || (Aobj.cBarcode.Length != 0 || (Aobj.cSelfID != null && Aobj.cSelfID.Length != 0) || Aobj.nAmount != 0))
                        {
                            // Local backup codes: 0 saved, 1 duplicate, 2 failed. Each appends its
                            // resource text to the processing message.
                            int nRet = this.objControl.insertScanInfo(Aobj);
                            switch (nRet)
                            {
                                case 0:
                                    strProc = strProc + BRATENO.Properties.Resources.rsSaveLocal;
                                    bIsOK = true;
                                    break;
                                case 1:
                                    strProc = strProc + BRATENO.Properties.Resources.rsSaveRepeat;
                                    bIsOK = false;
                                    break;
                                case 2:
                                    strProc = strProc + BRATENO.Properties.Resources.rsSaveLocalFail;
                                    bIsOK = false;
                                    break;
                            }
                        }
                    }
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerEVMETOR)
                        && (Aobj.nEndFlag == 0))
                    {
                        // For EVMETOR an nEndFlag of 0 marks the end of the bill.
                        Control.STK.ClsEVMETORScanDataControl.updateScanInfoEnd(Aobj);
                        // The literal end-of-bill text ends with a space so that later text stays
                        // separated.
                        strProc += "单据结束 ";
                    }

                    // Sends the scan to the focused window as simulated keystrokes when cursor-key
                    // output is on. The separator settings map to carriage return, comma,
                    // semicolon or tab. An unmatched setting gives an empty separator.
                    if (ClsGlobal.isOutputCursorKey)
                    {
                        string strKey = string.Empty;
                        int nLoopNum = 1;
                        string strSerarateL = string.Empty;
                        string strSerarateB = string.Empty;
                        // Carriage returns are removed from the stored barcode here, so the row
                        // below shows it without them, and no extra Enter is typed.
                        Aobj.cBarcode = Aobj.cBarcode.Replace("\r", "");
                        strSerarateB = string.Empty;
                        if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERRETURN))
                        {
                            strSerarateB = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            strSerarateB = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            strSerarateB = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeBetweenSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERTAB))
                        {
                            strSerarateB = '\t'.ToString();
                        }
                        strSerarateL = string.Empty;
                        if (ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERRETURN))
                        {
                            strSerarateL = "\r";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERCOMMA))
                        {
                            strSerarateL = ",";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERAffiliate))
                        {
                            strSerarateL = ";";
                        }
                        else if (ClsGlobal.defaultBarcodeSeparate.Equals(Control.STK.ClsFileFormatControl.SEPARATERTAB))
                        {
                            strSerarateL = '\t'.ToString();
                        }
                        // 复杂- 个数
                        // 简单- 行数
                        if (ClsGlobal.defaultOutputCursorKeyType == 0)
                        {
                            // Type 0 types one record: barcode, the between-separator repeated
                            // defaultBarcodeBetweenSeparateNum times, the amount, then the line
                            // separator repeated defaultBarcodeSeparateNum times.
                            strKey = Aobj.cBarcode;                            
                            Control.STK.clsKeyBoard.SetCharTokeyboard(strKey);
                            for (int i = 0; i < ClsGlobal.defaultBarcodeBetweenSeparateNum; i++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(strSerarateB);
                            }
                            Control.STK.clsKeyBoard.SetCharTokeyboard(Aobj.nAmount.ToString());
                            for (int i = 0; i < ClsGlobal.defaultBarcodeSeparateNum; i++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(strSerarateL);
                            }
                        }
                        else
                        {
                            strKey = Aobj.cBarcode;
                            // The other type types the barcode once per unit, rounding up. An
                            // amount of 2.3 gives 3 barcodes, each followed by the line
                            // separators. Zero or a negative amount types nothing.
                            nLoopNum = (int)Math.Ceiling(Aobj.nAmount);
                            for (int j = 0; j < nLoopNum; j++)
                            {
                                Control.STK.clsKeyBoard.SetCharTokeyboard(strKey);
                                for (int i = 0; i < ClsGlobal.defaultBarcodeSeparateNum; i++)
                                {
                                    Control.STK.clsKeyBoard.SetCharTokeyboard(strSerarateL);
                                }
                            }
                        }
                    }
                    // When no save branch produced any text, a "no process" message is shown
                    // instead.
                    if (strProc.Length == 0)
                    {
                        strProc = BRATENO.Properties.Resources.rsNoProcess;
                    }
                    if (ClsGlobal.isDevelop)
                    {
                        // Develop mode inserts the remark captured before the update and a comma
                        // before the receive time.
                        strProc = strProc + strRemark + "," +
                            Aobj.dtReceive.ToString(ClsGlobal.dtFormat + ".ffff");
                    }
                    else
                    {
                        strProc = strProc +
                            Aobj.dtReceive.ToString(ClsGlobal.dtFormat + ".ffff");
                    }
                    
                    // The row number is the row count before this row is added.
                    int i1 = this.listView2.Items.Count;
                    ListViewItem lsvitem = null;
                    // For NORBETOR the row shows the receive time instead of the processing
                    // result, and origin types 0 and 1 always show amount 1. This row amount is
                    // set after the save, so it does not change what was stored.
                    if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerNORBETOR))
                    {
                        if (Aobj.nOrginType == 0 || Aobj.nOrginType == 1)
                        {
                            Aobj.nAmount = 1;
                        }
                        // The NORBETOR row leaves the price and bill columns empty.
                        lsvitem = new ListViewItem(new string[] { i1.ToString(), 
                        Aobj.nType, 
                        Aobj.cSelfID,
                        Aobj.cBarcode,  
                        Aobj.cBatch, 
                        Aobj.nAmount.ToString(), 
                        string.Empty,
                        Aobj.nChannel.ToString(),
                        Aobj.dtReceive.ToString(ClsGlobal.dtFormat + ".ffff"), 
                        string.Empty
                    });
                    }
                    else
                    {
                        // The default row puts the processing result and receive time in the ninth
                        // column and the bill in the tenth.
                        lsvitem = new ListViewItem(new string[] { i1.ToString(), 
                            Aobj.nType, 
                            Aobj.cSelfID,
                            Aobj.cBarcode,  
                            Aobj.cBatch, 
                            Aobj.nAmount.ToString(), 
                            Aobj.nPrice.ToString(),
                            Aobj.nChannel.ToString(),
                            strProc, 
                            Aobj.cBill 
                        });
                    }
                    this.listView2.Items.Add(lsvitem);
                    // The new row is scrolled into view and selected so that the latest scan stays
                    // visible.
                    this.listView2.Items[this.listView2.Items.Count - 1].EnsureVisible(); // 滚动到视图中
                    this.listView2.Items[this.listView2.Items.Count - 1].Selected = true; // 设置行选中

                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the update, save or keystroke steps shows a save-failure
                // message. It then runs the close button handler with null arguments and returns
                // false.
                ClsFormInfo.ShowSaveFail(this, ex);

                this.tsbtnClose_Click(null, null);
                return false;
            }
        }
        #endregion

        #region 显示系统时间

        /// <summary>
        /// On each tick the status label shows the current local date and time in the default
        /// format.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = System.DateTime.Now.ToLocalTime().ToString();
        }

        #endregion
    }
}
