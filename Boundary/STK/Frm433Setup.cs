/*
 * Drives a device over a serial port. The user picks a port and enters a channel number or a
 * system number, and the form sends short command frames and shows the device's replies. Each send
 * button reopens the chosen port and writes a five-byte frame: FD FC, a function byte, then a
 * 16-bit value. It sends the frame up to three times while the UI keeps pumping messages. Replies
 * arrive on the port's own thread in serialPort1_DataReceived, which classifies them with
 * ClsRealTimeControl.CheckData and marshals updates to the system-number box or the channel list
 * back to the UI thread. The two sides meet through m_nStartFlag: the send loop resets it and
 * stops retrying once the receive handler has raised it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DBAccess.BRATANIA;
using Control.STK;
using Control.DORREVIK;
using System.Resources;
using System.IO.Ports;
using Boundary.EAI;

namespace Boundary.STK
{
    public partial class Frm433Setup : Form
    {
        /// <summary>
        /// Cleared to zero whenever a command is sent or a reply has been applied to the controls.
        /// </summary>
        private int m_nIdle;
        /// <summary>
        /// Records which command was last sent: 1 register, 2 cancel, 3 system-number change.
        /// </summary>
        private int m_nFlag;
        /// <summary>
        /// Count of recognised replies since the last send. The serial receive thread writes it and
        /// the UI thread's retry loop polls it, so any value above zero ends the retries and counts
        /// as success.
        /// </summary>
        private int m_nStartFlag;
        private byte[] pszSerial = new byte[100];

        ClsCOMMonitorControl objControl = new ClsCOMMonitorControl();
        private bool isLoad;
        private ClsFormProcess2 pClsFormProcess;

        /// <summary>
        /// 定义默认构造函数
        /// </summary>
        public Frm433Setup()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the combo box this fills.
            InitializeCbo();
            if (pClsFormProcess == null)
            {
                pClsFormProcess = new ClsFormProcess2(this, true);
            }
            
        }
        /// <summary>
        /// 根据端口号生成串口连接
        /// </summary>
        private void InitializeCbo()
        { 
            // Cleared first so that repeated fills don't append the same port names again.
            cmbdefaultComPort.Items.Clear();
            // If no ports exist the combo stays empty, and Frm433Setup_Load then selects nothing.
            string[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
                 cmbdefaultComPort.Items.Add(ports[i]);

        }
        /// <summary>
        /// Applies 8 data bits, no parity, one stop bit, no handshaking and the global baud rate to
        /// the port named in the combo box. Callers close the port first, because an open
        /// SerialPort does not allow PortName to be changed.
        /// </summary>
        private void InitializeSerialPort()
        {
            //数据位
            serialPort1.DataBits = 8;
            //置当结束字符丢弃时是否发生正常完成的 I/O 操作
            serialPort1.DiscardNull = false;
            serialPort1.DtrEnable = false;
            serialPort1.Handshake = Handshake.None;
            serialPort1.Parity = Parity.None;
            serialPort1.ParityReplace = Convert.ToByte("63");
            serialPort1.RtsEnable = false;
            serialPort1.StopBits = StopBits.One;
            serialPort1.PortName = cmbdefaultComPort.Text;

            //表示SerialPort对象组件基本的波特率
            serialPort1.BaudRate = ClsGlobal.defaultBaudRate;
        }

        /// <summary>
        /// Checks the channel on focus loss. Text that doesn't parse as an Int32 or lies outside
        /// 0–99 gives a warning, is cleared and takes focus back; "120", for example, parses but
        /// fails the range check. An empty box is accepted so the user can leave it.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            if (textBox1.Text.Length > 0)
            {
                int iTemp;

                // Parsing can still fail despite the digit filter, for example on a value too long
                // for Int32, so this path also warns and clears.
                try
                {
                    iTemp = Convert.ToInt32(textBox1.Text);
                }
                catch
                {
                    ClsFormInfo.ShowWarning(this,BRATENO.Properties.Resources.rsErrorChannel);
                    textBox1.Text = "";
                    textBox1.Focus();
                    // Returning here is required, since iTemp has no value when parsing failed.
                    return;
                }

                if (iTemp < 0 || iTemp > 99)
                {
                    ClsFormInfo.ShowWarning(this,BRATENO.Properties.Resources.rsErrorChannel);
                    textBox1.Text = "";
                    textBox1.Focus();
                }
            }
        }

        /// <summary>
        /// Same check for the system number, with range 0–65535: exactly what fits in the two bytes
        /// button2_Click sends, 255*256+255.
        /// </summary>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            if (textBox2.Text.Length > 0)
            {
                int iTemp;

                try
                {
                    iTemp = Convert.ToInt32(textBox2.Text);
                }
                catch
                {
                    ClsFormInfo.ShowWarning(this,BRATENO.Properties.Resources.rsErrorSystemNo);
                    textBox2.Text = "";
                    textBox2.Focus();
                    return;
                }

                if (iTemp < 0 || iTemp > 65535)
                {
                    ClsFormInfo.ShowWarning(this,BRATENO.Properties.Resources.rsErrorSystemNo);
                    textBox2.Text = "";
                    textBox2.Focus();
                }
            }
        }

        /// <summary>
        /// Lets through only the digits and Backspace (character code 8). Every other typed
        /// character is swallowed by marking the event handled.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;   //把不合法的键盘输入过滤掉 
                }
            }
        }

        /// <summary>
        /// Same digit-and-Backspace filter, for the system number box.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar < '0' || e.KeyChar > '9')
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Releases the COM port when the form closes; a port left open here would make a later
        /// Open of the same name fail.
        /// </summary>
        private void frm433Setup_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
            }
        }

        /// <summary>
        /// Registers the channel in textBox1 (radioButton1, or any null sender) or cancels it
        /// (radioButton2). It then waits up to three 300 ms rounds for a reply. A null sender marks
        /// an automatic call from port selection or from this method's own fallback. It forces the
        /// register code and suppresses the failure message, but not the empty-box warning.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this,BRATENO.Properties.Resources.rsInputChannel);
                return;
            }

            // Closed before reconfiguring because InitializeSerialPort sets PortName.
            if (serialPort1 != null && serialPort1.IsOpen)
            {
                serialPort1.Close();
            }

            serialPort1.RtsEnable = false;

            InitializeSerialPort();

            try
            {
                // An open failure, such as a busy or vanished port, shows an error and aborts
                // before anything is sent.
                serialPort1.Open();
            }
            catch
            {
                ClsFormInfo.ShowError(this,BRATENO.Properties.Resources.rsOpenComError2);
                return;
            }

            m_nIdle = 0;

            byte[] pszHei = new byte[5];
            pszHei[0] = 0xfd;
            pszHei[1] = 0xfc;
            // Function byte: 0x03 asks to register, 0x04 to cancel.
            if (radioButton1.Checked || sender == null)
            {
                pszHei[2] = 0x03;
            }
            else
            {
                pszHei[2] = 0x04;
            }
            int channal = Convert.ToInt32(textBox1.Text);
            // The value is sent high byte first: channel 35 gives 0x00 0x23, and 300 would give
            // 0x01 0x2C.
            pszHei[3] = (byte)(channal / 256);
            pszHei[4] = (byte)(channal % 256);

            if (radioButton1.Checked || sender == null)
            {
                toolStripStatusLabel1.Text = BRATENO.Properties.Resources.rsRegistering;
                m_nFlag = 1;
            }
            else
            {
                toolStripStatusLabel1.Text = BRATENO.Properties.Resources.rsCanceling;
                m_nFlag = 2;
            }

            // Reset before sending so only replies to this command end the loop.
            m_nStartFlag = 0;
            // Each round waits 300 ms and then runs DoEvents. This matters because the receive
            // handler applies replies through Invoke, which waits for the UI thread. Only after
            // that Invoke returns does the handler raise m_nStartFlag, so without DoEvents the
            // flag could not rise during this loop.
            for (int iTemp = 0; iTemp < 3; iTemp++)
            {
                if (m_nStartFlag > 0)
                {
                    break;
                }

                serialPort1.Write(pszHei, 0, 5);

                System.Threading.Thread.Sleep(300);

                System.Windows.Forms.Application.DoEvents();
            }
            // No reply after three sends. A failed cancel of channel 0 is retried as a register
            // after 200 ms; otherwise the status returns to Ready.
            if (m_nStartFlag == 0)
            {
                if (radioButton2.Checked && channal == 0)
                {
                    System.Threading.Thread.Sleep(200);

                    radioButton1.Checked = true;
                    // Checking radioButton1 unchecks radioButton2 in the same group box. The
                    // recursive call therefore takes the register branch and recurses no further.
                    button1_Click(null, null);
                }
                else
                {
                    toolStripStatusLabel1.Text = "Ready";
                    if (sender != null)
                    {
                        ClsFormInfo.ShowInformation(this,BRATENO.Properties.Resources.rsSetupFail);
                    }
                }

            }
            else
            {
                toolStripStatusLabel1.Text = "OK";
            }
        }

        /// <summary>
        /// Sends function 0x01 with the system number from textBox2, using the same reopen,
        /// send-three-times and wait pattern as button1_Click.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (textBox2.Text.Length == 0)
            {
                ClsFormInfo.ShowWarning(this,BRATENO.Properties.Resources.rsInputSystemNo);
                return;
            }

            if (serialPort1 != null && serialPort1.IsOpen)
            {
                serialPort1.Close();
            }

            serialPort1.RtsEnable = false;

            InitializeSerialPort();

            try
            {
                serialPort1.Open();
            }
            catch
            {
                ClsFormInfo.ShowError(this,BRATENO.Properties.Resources.rsOpenComError2);
                return;
            }

            m_nIdle = 0;

            // Enabled for the duration of the command; the receive handler disables it once any
            // reply has been read.
            timer1.Enabled = true;

            byte[] pszHei = new byte[5];
            pszHei[0] = 0xfd;
            pszHei[1] = 0xfc;
            pszHei[2] = 0x01;
            int channal = Convert.ToInt32(textBox2.Text);
            // Same high-byte-first split: system number 1000 gives 0x03 0xE8.
            pszHei[3] = (byte)(channal / 256);
            pszHei[4] = (byte)(channal % 256);

            toolStripStatusLabel1.Text = BRATENO.Properties.Resources.rsChangeSystemNo;
            m_nFlag = 3;

            m_nStartFlag = 0;
            for (int iTemp = 0; iTemp < 3; iTemp++)
            {
                if (m_nStartFlag > 0)
                {
                    break;
                }

                serialPort1.Write(pszHei, 0, 5);
                System.Threading.Thread.Sleep(300);

                System.Windows.Forms.Application.DoEvents();
            }

            if (m_nStartFlag == 0)
            {
                toolStripStatusLabel1.Text = "Ready";
                if (sender != null)
                {
                    ClsFormInfo.ShowInformation(this,BRATENO.Properties.Resources.rsSetupFail);
                }
            }
            else
            {
                toolStripStatusLabel1.Text = "OK";
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        delegate void textBoxCallback(byte[] data);
        delegate void listViewCallback(byte[] data);

        /// <summary>
        /// Runs on a SerialPort worker thread, not the UI thread. It reads one settled burst of
        /// bytes, lets CheckData pick a function code and dispatches it, then queues a success
        /// status on the UI thread.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            
           
            try
            {
                // The zero-filled tail matters: AlterlistView stops at the first zero byte, so the
                // unused part of the buffer ends a channel list.
                byte[] xx = new byte[1024];
                Array.Clear(xx, 0, xx.Length);
                int temp;
                // Polls BytesToRead every 2 ms until two readings match, so a reply still arriving
                // in pieces is read in one go; readings 3, 5, 5 stop the loop at 5.
                do
                {
                    temp = serialPort1.BytesToRead;
                    System.Threading.Thread.Sleep(2);
                } while (serialPort1.BytesToRead != temp);

                // A burst of 1024 bytes or more is drained 1024 bytes at a time and otherwise
                // ignored.
                if (temp >= 1024)
                {
                    serialPort1.Read(xx, 0, 1024);
                    return;
                }
                // 如果读到的数据个数和需要读到的数据个数不相等，则读取失败
                if (temp != serialPort1.Read(xx, 0, temp))
                {
                    return;
                }
                // 根据返回数据确定所做动作处理
                byte nFuncFlg = (byte)ClsRealTimeControl.CheckData(xx, temp);

                // 0x01 carries a system number for textBox2; 0x03 and 0x04 are register and cancel
                // replies for the list. Any other code leaves m_nStartFlag unchanged, so the
                // sender keeps retrying.
                switch (nFuncFlg)
                {

                    // 获取系统号数据
                    case 0x01:

                        SetTextBox(xx);

                        // Raised only after SetTextBox returns, that is, after the UI thread has
                        // applied the value.
                        m_nStartFlag += 1;

                        break;


                  
                    // 用户注册、注销事件
                    case 0x03:

                        AlterlistView(xx);

                        m_nStartFlag += 1;

                        break;



                    case 0x04:

                        AlterlistView(xx);

                        m_nStartFlag += 1;

                        break;


                    default:
                        break;
                }


                // BeginInvoke queues the status change without blocking this thread. It follows
                // every read that passed the length checks, whatever code CheckData returned.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    timer1.Enabled = false;
                    toolStripStatusLabel1.Text = BRATENO.Properties.Resources.rsSetupSucess;
                });
            }
            catch (Exception ex)
            {

                ClsFormInfo.ShowError(this, "serialPort1_DataReceivedErr!" + "\n" + ex.Message); 
            }
            
        }


        /// <summary>
        /// Shows the 16-bit value in bytes 3 (high) and 4 (low) in textBox2; bytes 0x03 0xE8
        /// display 1000. From another thread it re-enters itself through Invoke, which blocks the
        /// caller until the UI thread has run it.
        /// </summary>
        public void SetTextBox(byte[] data)
        {
            try
            {
                if (textBox2.InvokeRequired)
                {
                    textBoxCallback d = new textBoxCallback(SetTextBox);
                    textBox2.Invoke(d, new object[] { data });
                }
                else
                {
                    textBox2.Text = Convert.ToString(data[3] * 256 + data[4]);
                }
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.ShowError(this,ex.Message);
            }
            m_nIdle = 0;
        }

        /// <summary>
        /// Updates the list from a register or cancel reply, using the current textBox1 and radio
        /// buttons rather than the reply to decide what changed. When the channel text is "0", the
        /// reply is read as a full list. In register mode the typed channel is added if absent;
        /// otherwise its row is removed.
        /// </summary>
        public void AlterlistView(byte[] data)
        {
            try
            {
                if (listView1.InvokeRequired)
                {
                    listViewCallback d = new listViewCallback(AlterlistView);
                    this.Invoke(d, new object[] { data });
                }
                else
                {
                    // 获取所有频段
                    if ("0" == textBox1.Text)
                    {
                        listView1.Items.Clear();

                        // Each byte from index 3 up to the first zero becomes one row numbered
                        // from 1: bytes 5, 12, 0 give rows (1, 5) and (2, 12).
                        for (int iTemp = 3; iTemp < data.Length; iTemp++)
                        {
                            if (data[iTemp] == 0)
                            {
                                break;
                            }

                            ListViewItem itemCurr = new ListViewItem();

                            itemCurr.SubItems[0].Text = Convert.ToString(listView1.Items.Count + 1);
                            itemCurr.SubItems.Add(Convert.ToString(data[iTemp]));

                            listView1.Items.Add(itemCurr);
                        }
                    }
                    else if (radioButton1.Checked)
                    {
                        bool bNew = true;
                        // An existing row is found by comparing the typed text with the second
                        // column's text.
                        for (int iTemp = 0; iTemp < listView1.Items.Count; iTemp++)
                        {
                            if (textBox1.Text == listView1.Items[iTemp].SubItems[1].Text)
                            {
                                bNew = false;
                                break;
                            }
                        }

                        if (bNew)
                        {
                            ListViewItem itemCurr = new ListViewItem();

                            itemCurr.SubItems[0].Text = Convert.ToString(listView1.Items.Count + 1);
                            itemCurr.SubItems.Add(textBox1.Text);

                            listView1.Items.Add(itemCurr);
                        }
                    }

                        // 取消注册
                    else
                    {
                        for (int iTemp = 0; iTemp < listView1.Items.Count; iTemp++)
                        {
                            if (textBox1.Text == listView1.Items[iTemp].SubItems[1].Text)
                            {
                                ListViewItem itemCurr = new ListViewItem();
                                itemCurr = listView1.Items[iTemp];

                                listView1.Items.Remove(itemCurr);

                                // Renumbers the rows after the removed one: removing row 2 of 4
                                // turns the old rows 3 and 4 into 2 and 3.
                                for (int iTemp1 = iTemp; iTemp1 < listView1.Items.Count; iTemp1++)
                                {
                                    listView1.Items[iTemp1].SubItems[0].Text = Convert.ToString(iTemp1 + 1);
                                }

                                break;
                            }
                        }
                    }
                }

                m_nIdle = 0;
            }
            catch (System.Exception ex)
            {
                ClsFormInfo.ShowError(this,ex.Message);
            }
        }

        /// <summary>
        ///  关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Preselects ClsGlobal.defaultComPort, and IndexOf gives -1 when that port isn't listed. A
        /// real selection raises cboCom_SelectedIndexChanged, which sends both commands straight
        /// away.
        /// </summary>
        private void Frm433Setup_Load(object sender, EventArgs e)
        {
            //设置Combox默认选项，与实际相关
            cmbdefaultComPort.SelectedIndex = cmbdefaultComPort.Items.IndexOf(ClsGlobal.defaultComPort);
        }

        /// <summary>
        /// Ignores the -1 index of an empty selection. For a real port it sends a register and then
        /// a system-number command; each shows its input warning and sends nothing if its text box
        /// is empty.
        /// </summary>
        private void cboCom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbdefaultComPort.SelectedIndex < 0)
            {
                return;
            }

            button1_Click(null, null);
            button2_Click(null, null);
        }
        /// <summary>
        /// Refills the port list like InitializeCbo. When exactly one port exists it also selects
        /// that port, which triggers the send sequence through cboCom_SelectedIndexChanged.
        /// </summary>
        private void FillComPort()
        {
            cmbdefaultComPort.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
                cmbdefaultComPort.Items.Add(ports[i]);
            if (cmbdefaultComPort.Items.Count == 1)
                cmbdefaultComPort.SelectedIndex = 0;
        }

        private void cboCom_Enter(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        ///  当前窗体载入后事件
        /// </summary>
        /// <param name="sender">调用指令部件</param>
        /// <param name="e">事件参数</param>
        void Frm433Setup_Shown(object sender, EventArgs e)
        {
        }
    }
}
