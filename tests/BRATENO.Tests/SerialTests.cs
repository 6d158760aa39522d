/*
 * Runs the main windows' real-time receive path against basestation.py, a Python script serving
 * the device dir/ttyBS and logging traffic to bs.log. Results are checked in ScanInfo rows, list
 * views, the script's log, typed keyboard output and the 433 setup window. Each test starts with
 * NewProgram; Dispose restores the ClsGlobal fields named in Settings. Every form runs inside
 * FormsThread, so DataReceived arrives on the test thread whenever Pump calls
 * Application.DoEvents. Helper processes are started with Start, which waits for their ready line,
 * and ended with Stop in finally blocks.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Boundary.STK;
using DBAccess.BRATANIA;
using Entity.STK;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// Real-time collection over the serial port against the base-station stand-in
    /// (stubs/BaseStation), the store step's customer variants and the 433 setup window.
    /// </summary>
    public class SerialTests : IDisposable
    {
        /// <summary>
        /// Four levels above the test output folder; Start uses it as the working directory so that
        /// the stubs/... script paths resolve.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>
        /// Settings these tests change; they are put back after each test.
        /// </summary>
        private static readonly string[] Settings = { "defaultSystemNo", "defaultCustomer", "isLocalBackup", "isInsertDB", "isInsertSoftwareDB",
            "isDevelop", "isOldver", "isOutputCursorKey", "defaultOutputCursorKeyType", "defaultBarcodeBetweenSeparate", "defaultBarcodeSeparate",
            "defaultNumber", "defaultComPort", "defaultSocketIP", "defaultSocketPort", "AppCultureInfo" };
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so this initializer captures
        /// the values as they were just before that test, and Dispose writes them back.
        /// </summary>
        private readonly object[] saved = Array.ConvertAll(Settings, name => typeof(ClsGlobal).GetField(name).GetValue(null));

        public void Dispose()
        {
            for (int i = 0; i < Settings.Length; i++)
            {
                // saved is indexed like Settings, so each value goes back to the field it was read
                // from.
                typeof(ClsGlobal).GetField(Settings[i]).SetValue(null, saved[i]);
            }
        }

        [Fact]
        public void OpenAcknowledgesStoresListsRefusesBadSumAndCloses()
        {
            // Five records: two different scans, an exact repeat of the second, one sent with a
            // bad checksum, and a last valid scan with serial 3.
            string dir = NewProgram("767", "Default");
            Process station = Station(dir, "",
                "{\"channel\": 1, \"type\": 2, \"barcode\": \"6901234567892\", \"qty\": 2, \"serial\": 1, \"time\": \"2024-05-17 09:30:00\"}",
                "{\"channel\": 2, \"type\": 0, \"barcode\": \"6901234567908\", \"qty\": 1.5, \"serial\": 1, \"time\": \"2024-05-17 09:31:00\"}",
                "{\"channel\": 2, \"type\": 0, \"barcode\": \"6901234567908\", \"qty\": 1.5, \"serial\": 1, \"time\": \"2024-05-17 09:31:00\"}",
                "{\"channel\": 1, \"type\": 2, \"barcode\": \"6900000000001\", \"qty\": 9, \"serial\": 2, \"bad_sum\": true}",
                "{\"channel\": 1, \"type\": 2, \"barcode\": \"6901234567915\", \"qty\": 1, \"serial\": 3, \"time\": \"2024-05-17 09:32:00\"}");
            // The using order creates FormsThread before the form and disposes it after the form,
            // so the port captures the forms context at Open and the guard timer outlives the
            // window.
            using (new FormsThread())
            using (frmMain form = new frmMain())
            {
                try
                {
                    OpenWithLoad(form, "frmMain_Load", dir);
                    // Four "ack channel" lines are expected for five records, since the bad-sum
                    // record is not acknowledged. Waiting for the serial 3 line as well makes sure
                    // the last record has been through.
                    Assert.True(Pump(() => Count(dir, "ack channel") == 4 && Log(dir).Contains("scan serial 3")));
                    Call(form, "tsbtnClose_Click", null, EventArgs.Empty);
                    Assert.False(form.SerialPort.IsOpen);
                }
                finally
                {
                    Stop(station);
                }
                // Only the log text before the first "no acknowledgement" is searched, so the
                // first unacknowledged record must be the bad-sum one.
                Assert.Contains("(bad sum)", Log(dir).Split(new[] { "no acknowledgement" }, StringSplitOptions.None)[0]);
                Assert.Contains("close reply", Log(dir));
                DataTable rows = ClsGlobal.objTempDataConnect.DataQuery("select cBarcode, nAmount, nChannel, cOPTime from ScanInfo order by ID");
                // Four acknowledged frames give three rows: the repeated record is stored only
                // once, and quantity 1.5 is kept as sent.
                Assert.Equal(new[] { "6901234567892|2|1|2024-05-17 09:30:00", "6901234567908|1.5|2|2024-05-17 09:31:00", "6901234567915|1|1|2024-05-17 09:32:00" },
                    Rows(rows));
                // listView2 is expected to show one line per stored scan.
                Assert.Equal(3, ((ListView)Field(form, "listView2")).Items.Count);
            }
        }

        [Fact]
        public void GoodsQueryFromHandheldIsAnsweredFromLocalGoods()
        {
            string dir = NewProgram("767", "Default");
            // The expected reply's name, spec, unit and prices below come from this Goods row.
            ClsGlobal.objTempDataConnect.DataExecute("insert into Goods(cgoodsID, cbarcode, cgoodsname, cspec, cunits, finprice, foutprice_1, famount) values('G1', '6901234567892', 'Green tea', '500ml', 'bottle', 2.5, 3.8, 120)");
            Process station = Station(dir, "", "{\"query\": \"6901234567892\", \"channel\": 3}");
            using (new FormsThread())
            using (frmMain form = new frmMain())
            {
                try
                {
                    OpenWithLoad(form, "frmMain_Load", dir);
                    // Only the reply's arrival is awaited here; its content is checked in the log
                    // after the script has been stopped.
                    Assert.True(Pump(() => Log(dir).Contains("query reply")));
                    Call(form, "tsbtnClose_Click", null, EventArgs.Empty);
                }
                finally
                {
                    Stop(station);
                }
                Assert.Contains("\"channel\": 3, \"name\": \"Green tea\", \"spec\": \"500ml\", \"unit\": \"bottle\", \"inprice\": 2.5, \"outprice\": 3.8", Log(dir));
            }
        }

        [Fact]
        public void QuantityComesFromBarcodeSuffixOrFromDollarSplit()
        {
            NewProgram("767", "Default");
            using (new FormsThread())
            using (frmMain form = new frmMain())
            {
                // With defaultNumber 3 the last three characters give the quantity when they are
                // digits. ABC12005 becomes ABC12 with 5, while ABC12X05 ends in X05, so it is kept
                // whole with its own amount 1.
                ClsGlobal.defaultNumber = 3;
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "ABC12005", nAmount = 1 });
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "ABC12X05", nAmount = 1 });
                ClsGlobal.defaultNumber = 0;
                // With this customer, $ splits barcode from quantity. P100$12 gives P100 with 12;
                // P100$ has nothing after the $ and keeps the scan's amount 2. Both keep the full
                // scan text in cBatch.
                ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerFENTEZA;
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "P100$12", nAmount = 1 });
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "P100$", nAmount = 2 });
                DataTable rows = ClsGlobal.objTempDataConnect.DataQuery("select cBarcode, nAmount, cBatch from ScanInfo order by ID");
                Assert.Equal(new[] { "ABC12|5|", "ABC12X05|1|", "P100|12|P100$12", "P100|2|P100$" }, Rows(rows));
            }
        }

        [Fact]
        public void CustomerCodeSelectsUpdateClassAndEVMETOREndFlagClosesTheBill()
        {
            NewProgram("9800", "Default");
            ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("en");
            using (new FormsThread())
            using (frmMain form = new frmMain())
            {
                // System 9800 with the default customer, origin type 3 and English culture is
                // expected to store nType Shipping with sub-type 出库.
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "A1", nAmount = 1, nOrginType = 3 });
                ClsGlobal.defaultSystemNo = "767";
                ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerEVMETOR;
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "B1", nAmount = 1, cBill = "PI01", nEndFlag = 1 });
                // While the bill is open, an end flag of 1 is expected to leave the row marked X.
                // The next scan of the same bill turns both rows to N, and column 8 of the third
                // list line shows 单据结束.
                Assert.Equal("X", ClsGlobal.objTempDataConnect.DataQuery("select bUseFlag from ScanInfo where cBarcode='B1'").Rows[0][0]);
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "B2", nAmount = 1, cBill = "PI01", nEndFlag = 0 });
                DataTable rows = ClsGlobal.objTempDataConnect.DataQuery("select cBarcode, nType, nSubType, bUseFlag, cRemark3 from ScanInfo order by ID");
                Assert.Equal(new[] { "A1|Shipping|出库|N|", "B1|采购收货|PI|N|PI01", "B2|采购收货|PI|N|PI01" }, Rows(rows));
                Assert.Contains("单据结束", ((ListView)Field(form, "listView2")).Items[2].SubItems[8].Text);

                // VALRANIA writes only stock-in and pick-out to the ERP: a stocktake scan is kept locally
                ClsGlobal.defaultSystemNo = "9800";
                ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerVALRANIA;
                ClsGlobal.isInsertDB = true;
                // isInsertDB is on but objDataConnect is cleared; a true result and an N flag show
                // that the stocktake scan is handled without an ERP connection.
                ClsGlobal.objDataConnect = null;
                Assert.True((bool)Call(form, "insertdata", new ClsScanInfo { cBarcode = "C1", nAmount = 1, nOrginType = 0 }));
                Assert.Equal("N", ClsGlobal.objTempDataConnect.DataQuery("select bUseFlag from ScanInfo where cBarcode='C1'").Rows[0][0]);
            }
        }

        [Fact]
        public void PELVEVELPostsEachScanToItsServiceInsteadOfLocalBackup()
        {
            string dir = NewProgram("9800", ClsGlobal.defaultCustomerPELVEVEL);
            // Port 0 lets the system pick a free loopback port; the listener is stopped at once so
            // that the receiver script can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            ClsGlobal.defaultSocketIP = "127.0.0.1";
            ClsGlobal.defaultSocketPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // posted.jsonl is the file the test later reads to see the requests the receiver got.
            Process service = Start("stubs/PELVEVELService/receiver.py --port " + ClsGlobal.defaultSocketPort + " --log " + dir + "/posted.jsonl", "receiving on");
            using (new FormsThread())
            using (frmMain form = new frmMain())
            {
                try
                {
                    // The #-separated fields are expected to map to tableNo B001, purchaseNo
                    // PO123, supplierCode SUP1, partNumber PART9, boxNo BOX1 and countInBox 4.
                    // nOrginType 2 becomes tableType 2, and the 10 and 2.5 fields appear in no
                    // checked key.
                    Call(form, "insertdata", new ClsScanInfo { cBarcode = "B001#2024-05-17 09:30#PO123#SUP1#PART9#10#2.5#BOX1#4", nAmount = 1, nOrginType = 2, cOPTime = "2024-05-17 09:30:00" });
                }
                finally
                {
                    Stop(service);
                }
                Assert.Contains("{\"path\": \"/lms-web/third/receivingData\", \"query\": {\"tableNo\": \"B001\", \"deliveryDate\": \"2024-05-17 09:30:00\", \"purchaseNo\": \"PO123\", \"countInBox\": \"4\", \"boxNo\": \"BOX1\", \"acquisitionBy\": \"\", "
                    + "\"acquisitionTime\": \"2024-05-17 09:30:00\", \"partNumber\": \"PART9\", \"tableType\": \"2\", \"supplierCode\": \"SUP1\"", File.ReadAllText(dir + "/posted.jsonl"));
                // The list shows success, and no ScanInfo row is written even though NewProgram
                // turned local backup on.
                Assert.StartsWith("success", ((ListView)Field(form, "listView2")).Items[0].SubItems[8].Text);
                Assert.Equal(0, ClsGlobal.objTempDataConnect.DataQuery("select * from ScanInfo").Rows.Count);

                // with the service down the scan is still handled and the session goes on
                Assert.True((bool)Call(form, "insertdata", new ClsScanInfo { cBarcode = "B002#2024-05-17 09:31#PO123#SUP1#PART9#10#2.5#BOX2#4", nAmount = 1, nOrginType = 2, cOPTime = "2024-05-17 09:31:00" }));
            }
        }

        [Fact]
        public void KeyboardOutputTypesBarcodeAndAmountIntoTheFocusedWindow()
        {
            NewProgram("767", "Default");
            // Type 0 is expected to type barcode, the between-separator, amount and end separator:
            // 6901234567892,2; is 16 characters. Type 1 is expected to give A7;A7; for amount 1.5,
            // 6 more.
            ClsGlobal.isOutputCursorKey = true;
            ClsGlobal.defaultOutputCursorKeyType = 0;
            ClsGlobal.defaultBarcodeBetweenSeparate = ",";
            ClsGlobal.defaultBarcodeSeparate = ";";
            using (new FormsThread())
            using (Form target = new Form())
            using (frmMain form = new frmMain())
            {
                TextBox box = new TextBox { Multiline = true };
                target.Controls.Add(box);
                target.Show();
                box.Focus();
                // Xvfb has no window manager to activate the window; xdotool gives it the focus.
                Process.Start("xdotool", "windowfocus " + target.Handle).WaitForExit();
                // Output goes to the focused window, so the scans start only once the target form
                // is Form.ActiveForm.
                Assert.True(Pump(() => Form.ActiveForm == target));
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "6901234567892", nAmount = 2 });
                ClsGlobal.defaultOutputCursorKeyType = 1;
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "A7", nAmount = 1.5 });
                // Typed keys arrive through the message loop, so pumping continues until the 16 +
                // 6 = 22 characters are there. Pump's result is ignored; the Equal below reports
                // any shortfall.
                Pump(() => box.Text.Length >= 22);
                Assert.Equal("6901234567892,2;A7;A7;", box.Text);
            }
        }

        [Fact]
        public void StopExportsTheCustomersFiles()
        {
            string dir = NewProgram("767", "Default");
            using (new FormsThread())
            using (frmMain form = new frmMain())
            {
                // The two A1 scans at price 1.5 are expected to be summed into one line, A1,5,1.5;
                // B2 has no price and gets 0.
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "A1", nAmount = 2, nPrice = 1.5 });
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "A1", nAmount = 3, nPrice = 1.5 });
                Call(form, "insertdata", new ClsScanInfo { cBarcode = "B2", nAmount = 1 });
                Call(form, "tsbtnClose_Click", null, EventArgs.Empty);
                // With the default customer, stopping writes no export file.
                Assert.False(File.Exists(Path.Combine(dir, "data.txt")));
                ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerTELNERIX;
                Call(form, "tsbtnClose_Click", null, EventArgs.Empty);
                // With the export customer set, the second stop writes the summed lines. The third
                // stop is expected to leave the file empty, so rows exported once are not written
                // again.
                Assert.Equal(new[] { "A1,5,1.5", "B2,1,0" }, File.ReadAllLines(Path.Combine(dir, "data.txt")));
                Call(form, "tsbtnClose_Click", null, EventArgs.Empty);
                Assert.Empty(File.ReadAllLines(Path.Combine(dir, "data.txt")));
            }
        }

        [Fact]
        public void Frm433SetupRegistersAndCancelsChannelsAndSetsSystemNumber()
        {
            string dir = NewProgram("767", "Default");
            // No records: the script only answers the setup window's commands.
            Process station = Station(dir, "");
            // as the README says: the stand-in's port is listed through BRATENO_SERIAL_PORTS
            Environment.SetEnvironmentVariable("BRATENO_SERIAL_PORTS", ClsGlobal.defaultComPort);
            using (new FormsThread())
            using (Frm433Setup form = new Frm433Setup())
            {
                try
                {
                    // Load selects the configured port, which asks for the channels (0) and the
                    // system number (0).
                    form.Show();
                    // Show runs Load, which sends its requests before returning, so they are
                    // already in the log without pumping.
                    Assert.Contains("<- FD FC 01 00 00", Log(dir));
                    TextBox channel = (TextBox)Field(form, "textBox1");
                    TextBox system = (TextBox)Field(form, "textBox2");
                    Button setChannel = (Button)Field(form, "button1");
                    // Channels 5 and 7 are registered first; after radioButton2 is checked,
                    // channel 5 is cancelled, leaving one line with columns 1 and 7.
                    foreach (string ch in new[] { "5", "7" })
                    {
                        channel.Text = ch;
                        Call(form, "button1_Click", setChannel, EventArgs.Empty);
                    }
                    ((RadioButton)Field(form, "radioButton2")).Checked = true;
                    channel.Text = "5";
                    Call(form, "button1_Click", setChannel, EventArgs.Empty);
                    Assert.Equal(new[] { "1 7" }, Items((ListView)Field(form, "listView1")));
                    system.Text = "300";
                    // 300 is accepted, but 0 is refused and the text box goes back to 300. 300 is
                    // 0x012C, the bytes 01 2C in the log check below.
                    Call(form, "button2_Click", Field(form, "button2"), EventArgs.Empty);
                    system.Text = "0";
                    Call(form, "button2_Click", Field(form, "button2"), EventArgs.Empty);
                    Assert.Equal("300", system.Text);
                    ((RadioButton)Field(form, "radioButton1")).Checked = true;
                    // With radioButton1 checked again, channel 0 is expected to change nothing in
                    // the list and leave the status at OK.
                    channel.Text = "0";
                    Call(form, "button1_Click", setChannel, EventArgs.Empty);
                    Assert.Equal(new[] { "1 7" }, Items((ListView)Field(form, "listView1")));
                    Assert.Equal("OK", ((ToolStripStatusLabel)Field(form, "toolStripStatusLabel1")).Text);
                    form.Close();
                }
                finally
                {
                    Stop(station);
                }
                // The cancelled channel 5 appears as the last byte, 05, of the logged command.
                Assert.Contains("<- FD FC 04 00 05", Log(dir));
                Assert.Contains("-> system number 300: FD FC 01 01 2C", Log(dir));
            }
        }

        [Fact]
        public void Frm787MainReceivesItsOwnFrameLayout()
        {
            string dir = NewProgram("787", "Default");
            // --layout 787 makes the script send frames in frm787Main's layout. The second record
            // repeats the first's channel, serial and time with fewer fields, and it is expected
            // to be acknowledged but not stored again.
            Process station = Station(dir, "--layout 787",
                "{\"channel\": 2, \"type\": 2, \"barcode\": \"6901234567892\", \"qty\": 5, \"serial\": 31, \"time\": \"2024-05-19 10:00:00\", \"bill\": \"PD001\", \"stock\": \"WH1\", \"oper\": \"OP7\", \"lot\": \"L01\\t20240101\\t20250101\"}",
                "{\"channel\": 2, \"type\": 2, \"barcode\": \"6901234567892\", \"qty\": 5, \"serial\": 31, \"time\": \"2024-05-19 10:00:00\", \"bill\": \"PD001\"}",
                "{\"channel\": 2, \"type\": 2, \"barcode\": \"6901234567908\", \"qty\": 1, \"serial\": 32, \"time\": \"2024-05-19 10:01:00\"}");
            using (new FormsThread())
            using (frm787Main form = new frm787Main())
            {
                try
                {
                    OpenWithLoad(form, "frm787Main_Load", dir);
                    Assert.True(Pump(() => Count(dir, "ack channel") == 3));
                    Call(form, "tsbtnClose_Click", null, EventArgs.Empty);
                }
                finally
                {
                    Stop(station);
                }
                Assert.Contains("close reply", Log(dir));
                DataTable rows = ClsGlobal.objTempDataConnect.DataQuery("select cBarcode, nAmount, cBatch, cProductDate, cExpireDate, cBill, cStock, cOperator, cOPTime from ScanInfo order by ID");
                // The lot's three tab-separated parts land in cBatch, cProductDate and
                // cExpireDate. The third record carries no bill, stock, operator or lot, so those
                // columns come out empty.
                Assert.Equal(new[] { "6901234567892|5|L01|20240101|20250101|PD001|WH1|OP7|2024-05-19 10:00:00", "6901234567908|1|||||||2024-05-19 10:01:00" }, Rows(rows));
            }
        }

        /// <summary>
        /// A fresh program folder with the settings the receive path reads; the other customer
        /// settings back at their defaults.
        /// </summary>
        private static string NewProgram(string systemNo, string customer)
        {
            string dir = TestEnv.NewProgramFolder();
            ClsGlobal.defaultSystemNo = systemNo;
            ClsGlobal.defaultCustomer = customer;
            // With local backup on and database writes off, scans go only to the temporary
            // database's ScanInfo, which the tests query.
            ClsGlobal.isLocalBackup = true;
            ClsGlobal.isInsertDB = false;
            ClsGlobal.isInsertSoftwareDB = false;
            ClsGlobal.isDevelop = false;
            ClsGlobal.isOldver = false;
            ClsGlobal.isOutputCursorKey = false;
            ClsGlobal.defaultNumber = 0;
            // The device path inside the fresh folder is the same one Station passes to the script
            // with --port, so each test has its own device.
            ClsGlobal.defaultComPort = Path.Combine(dir, "ttyBS");
            return dir;
        }

        /// <summary>
        /// Runs Load as the program does (it reads system and customer from the resources, so the
        /// test's values are put back), then Open.
        /// </summary>
        private static void OpenWithLoad(Form form, string load, string dir)
        {
            string systemNo = ClsGlobal.defaultSystemNo, customer = ClsGlobal.defaultCustomer;
            // Load overwrites defaultSystemNo and defaultCustomer from the resources, so they are
            // saved above and restored before Open.
            Call(form, load, form, EventArgs.Empty);
            ClsGlobal.defaultSystemNo = systemNo;
            ClsGlobal.defaultCustomer = customer;
            Call(form, "tsbtnOpen_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Starts the base-station stand-in on dir/ttyBS with these records (JSON lines).
        /// </summary>
        private static Process Station(string dir, string args, params string[] records)
        {
            // One JSON object per line, replacing any earlier file; with no records the file is
            // empty.
            File.WriteAllLines(Path.Combine(dir, "records.jsonl"), records);
            // The script reads records.jsonl, writes bs.log (read by Log and Count) and provides
            // dir/ttyBS; Start returns once it prints its ready text.
            return Start("stubs/BaseStation/basestation.py --port " + dir + "/ttyBS --log " + dir + "/bs.log --records " + dir + "/records.jsonl " + args, "base station on");
        }

        private static Process Start(string args, string ready)
        {
            ProcessStartInfo info = new ProcessStartInfo("python3", args);
            info.WorkingDirectory = Root;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            Process process = Process.Start(info);
            // Blocks until a stdout line contains the ready text. If the script exits first,
            // ReadLine returns null and Contains throws, failing the test instead of looping
            // forever.
            while (!process.StandardOutput.ReadLine().Contains(ready))
            {
            }
            // The rest of stdout is drained on a background thread so that the script never stalls
            // on a full pipe; IsBackground lets the test host exit without waiting for it.
            new Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            return process;
        }

        /// <summary>
        /// SIGTERM, so the stand-in also stops its socat.
        /// </summary>
        private static void Stop(Process process)
        {
            // The kill command sends SIGTERM, letting the script end its socat; the test then
            // waits at most 3 s for it to exit.
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            process.WaitForExit(3000);
        }

        /// <summary>
        /// Runs the test thread's messages (as the program's message loop does) until done, at
        /// most 10 s.
        /// </summary>
        private static bool Pump(Func<bool> done)
        {
            // DoEvents lets the forms context run queued DataReceived calls on this thread; the 20
            // ms sleep spaces out the checks.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done is evaluated once more after the loop, so a condition that became true during
            // the last pass still counts.
            return done();
        }

        private static string Log(string dir)
        {
            // FileShare.ReadWrite lets the file be opened while the script may still hold bs.log
            // open for writing; the whole log is read on each call.
            using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(dir, "bs.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private static int Count(string dir, string text)
        {
            // n matches split the text into n + 1 parts: "a x b x" split on "x" gives 3 parts, so
            // the count is 2.
            return Log(dir).Split(new[] { text }, StringSplitOptions.None).Length - 1;
        }

        private static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        private static object Field(object form, string name)
        {
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static string[] Rows(DataTable table)
        {
            // Columns are joined by '|', and Convert.ToString turns DBNull into an empty string,
            // so empty fields show as adjacent bars, e.g. 6901234567908|1||.
            return Array.ConvertAll(table.Select(), row => string.Join("|", Array.ConvertAll(row.ItemArray, Convert.ToString)));
        }

        private static string[] Items(ListView list)
        {
            string[] items = new string[list.Items.Count];
            for (int i = 0; i < items.Length; i++)
            {
                // Only the first two columns of each line are used, joined by one space, e.g. "1
                // 7" in the setup test.
                items[i] = list.Items[i].SubItems[0].Text + " " + list.Items[i].SubItems[1].Text;
            }
            return items;
        }

        /// <summary>
        /// Makes the test thread a Windows Forms thread, as the program's main thread is: the
        /// serial port then raises DataReceived on it while it pumps messages. A message box
        /// still open after 15 s is closed, so a failing step fails the test instead of hanging it.
        /// </summary>
        private sealed class FormsThread : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so this captures the context in
            /// place before it is replaced.
            /// </summary>
            private readonly SynchronizationContext old = SynchronizationContext.Current;
            /// <summary>
            /// A Windows Forms timer ticks through this thread's messages, so it fires only while
            /// messages are pumped, for instance inside a modal dialog's own loop.
            /// </summary>
            private readonly System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 15000 };

            public FormsThread()
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                guard.Tick += (s, e) =>
                {
                    // The forms are copied into an ArrayList first, because closing a form removes
                    // it from Application.OpenForms during the loop.
                    foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        // Only modal forms are closed; the form under test and any plain window
                        // such as the keyboard target stay open.
                        if (open.Modal)
                        {
                            open.Close();
                        }
                    }
                };
                guard.Start();
            }

            public void Dispose()
            {
                // The timer is disposed before the old context is restored, so no tick runs after
                // the test.
                guard.Dispose();
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }
    }
}
