/*
 * Exercises the handheld transfers by invoking the windows' private click handlers through
 * reflection, then reading back what landed in the handheld folder: HANDHELD.LOG lines, the files
 * sent, and for uploads the ScanInfo rows and export files. Each test instance gets a fresh
 * program folder from TestEnv. The constructor points BRATENO_HANDHELD at a Handheld subfolder of
 * it and resets the ClsGlobal statics that tests change. Uploads are fed by writing UPLOAD.TXT
 * lines built by Record. StopUploadWhenEmpty must be armed before the receive handler is called so
 * that the handler's loop can end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Boundary.DORREVIK;
using Boundary.STK;
using Control.STK;
using DBAccess.BRATANIA;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// Transfers to and from the handheld, run through the main windows' own handlers against the
    /// handheld stand-in (a folder named by BRATENO_HANDHELD, see stubs/DownLoadIntf).
    /// </summary>
    public class HandheldTests : IDisposable
    {
        /// <summary>
        /// A field initializer, so each test instance gets its own program folder; files the
        /// handlers build while no handheld folder exists are read from here.
        /// </summary>
        private readonly string dir = TestEnv.NewProgramFolder();
        private readonly string handheld;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. It recreates
        /// the handheld folder and points the environment variable at it. It also resets the system
        /// number, customer and ERP connection, which are statics that other tests change.
        /// </summary>
        public HandheldTests()
        {
            handheld = Path.Combine(dir, "Handheld");
            Directory.CreateDirectory(handheld);
            Environment.SetEnvironmentVariable("BRATENO_HANDHELD", handheld);
            ClsGlobal.defaultSystemNo = ClsGlobal.defaultSystemNo9800;
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerDefault;
            ClsGlobal.objDataConnect = null;
        }

        /// <summary>
        /// Clears the variable so it does not keep pointing at this test's folder once the test is
        /// over.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("BRATENO_HANDHELD", null);
        }

        /// <summary>
        /// Finds a non-public instance method by its exact name and invokes it. If the name does
        /// not exist, GetMethod returns null and the Invoke call throws a NullReferenceException.
        /// </summary>
        private static object Call(object form, string name, params object[] args)
        {
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// Transfer checks read this log. When nothing reached the handheld the file is absent,
        /// which some tests assert with File.Exists instead.
        /// </summary>
        private string HandheldLog()
        {
            return File.ReadAllText(Path.Combine(handheld, "HANDHELD.LOG"));
        }

        /// <summary>
        /// Runs on the local database connection, where the handlers read goods, users, bills and
        /// vendors.
        /// </summary>
        private static void Sql(string sql)
        {
            ClsGlobal.objTempDataConnect.DataExecute(sql);
        }

        // A record as frmMain's receivedata reads it over USB: channel 1, the given type, barcode,
        // bill, quantity*100 and serial; time 2024-05-17 09:30:00.
        private static string Record(int type, string barcode, string bill, int qty100, int serial)
        {
            // 27 fixed header bytes come first, then the barcode and bill text. The second byte is
            // the whole length, so a 13-digit barcode with an empty bill gives 27 + 13 + 0 = 40.
            // The quantity fills the last two header bytes, high byte first: 200 becomes 00 C8,
            // which the upload reads as 2. Lengths and serial are cast to byte, so values above
            // 255 wrap.
            List<byte> r = new List<byte> { 0x01, (byte)(27 + barcode.Length + bill.Length), 0x03, 0x01, (byte)type, (byte)barcode.Length, 0, 0,
                (byte)bill.Length, 0, 0, 0, (byte)serial, 0x24, 0x05, 0x17, 0x09, 0x30, 0, 0, 0, 0, 0, 0, 0, (byte)(qty100 >> 8), (byte)qty100 };
            r.AddRange(Encoding.ASCII.GetBytes(barcode + bill));
            // BitConverter gives pairs joined by dashes such as 01-28-03. Replacing the dashes
            // yields the space-separated hex pairs that one UPLOAD.TXT line holds.
            return BitConverter.ToString(r.ToArray()).Replace('-', ' ');
        }

        // The upload loop ends 5 s after the last record; here the user's stop (threadrunflag
        // cleared while the loop pumps messages) ends it once the handheld has handed out all.
        private static void StopUploadWhenEmpty(Form form)
        {
            // A WinForms timer ticks on the thread that pumps messages, so it fires only while the
            // receive handler's loop processes messages, checking every 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Reads clsDownLoadIntf's private static records collection; a count of zero means
                // every UPLOAD.TXT line has been handed out.
                if (((System.Collections.ICollection)typeof(clsDownLoadIntf).GetField("records", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count == 0)
                {
                    // Stopping the timer first keeps a late tick from clearing the flag during a
                    // later receive call on the same form, as the old-layout check below makes.
                    timer.Stop();
                    form.GetType().GetField("threadrunflag", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
                }
            };
            timer.Start();
        }

        // A dBase file of character fields, written with the program's own clsDBFParser.
        private void Dbf(string file, string[] names, params string[] row)
        {
            // Every field is a 20-wide character field, so prices and counts are stored as text.
            // The values in row fill the fields in the same order as names, and exactly one record
            // is added.
            clsDBFParser dbf = new clsDBFParser();
            for (int i = 0; i < names.Length; i++)
            {
                dbf.dbf[i] = new clsDBFParser.dbfField { name = names[i], type = (byte)'C', width = 20 };
            }
            // creatdbf writes the header for names.Length fields from dbf.dbf. The file is then
            // opened so that field values can be set and add_record can append the row.
            dbf.creatdbf(Path.Combine(dir, file), names.Length, ref dbf.dbf);
            dbf.opendbf(Path.Combine(dir, file));
            for (int i = 0; i < row.Length; i++) dbf.dbf[i].value = row[i];
            dbf.add_record();
            dbf.close();
        }

        /// <summary>
        /// A goods row with a batch makes the local send write the data, index and lot files,
        /// logged with commands 0x91, 0x94 and 0x95.
        /// </summary>
        [Fact]
        public void SendGoodsFromLocalMenuTransfersGoodsIndexAndLotFiles()
        {
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname,cBatch,foutprice_1,famount) values('G001','6901234567892','Cola','L1',2.5,10)");
            Call(new frmMain(), "toolStripMenuItem1_Click", null, null);

            string log = HandheldLog();
            Assert.Contains("DownloadCMD 0x91 GOODS.DLF", log);
            Assert.Contains("DownloadCMD 0x94 GOODS.IDX", log);
            Assert.Contains("DownloadCMD 0x95 GOODS.LOT", log);
            Assert.Contains("6901234567892", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(handheld, "GOODS.DLF"))));

            // the record that no longer fits page 1 starts page 2, and its barcode pointer says so
            for (int n = 0; n < 100; n++)
                Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname) values('G" + n.ToString("000") + "','690" + n.ToString("0000000000") + "','Cola')");
            // The 100 added rows (G000 to G099, barcodes from 6900000000000) push the goods file
            // past one 4096-byte page.
            Call(new frmMain(), "toolStripMenuItem1_Click", null, null);
            byte[] goods = File.ReadAllBytes(Path.Combine(handheld, "GOODS.DLF"));
            // Reads the big-endian 32-bit value at byte 8 of page 2 (4096 + 8 = 4104) and expects
            // 4096, the offset where page 2 begins.
            Assert.Equal(4096, goods[4104] << 24 | goods[4105] << 16 | goods[4106] << 8 | goods[4107]);
        }

        [Fact]
        public void UsbUploadStoresAndListsTheHandheldsRecords()
        {
            // A type 2 record and a type 0 record, each with a quantity of 200 hundredths, with
            // serials 1 and 2.
            File.WriteAllLines(Path.Combine(handheld, "UPLOAD.TXT"), new[] { Record(2, "6901234567892", "", 200, 1), Record(0, "6901234567908", "", 300, 2) });
            frmMain form = new frmMain();
            StopUploadWhenEmpty(form);
            // The handler runs its receive loop synchronously and returns only after the timer
            // armed above clears threadrunflag.
            Call(form, "tsbtnReceiveUSB_Click", null, null);

            Assert.Contains("UploadCMD 0x93 2 records", HandheldLog());
            // Both records are stored, whatever their type.
            Assert.Equal(2, ClsGlobal.objTempDataConnect.DataQuery("select * from ScanInfo").Rows.Count);
            // listView2 is private, so it is read by reflection; sub-item 3 holds the barcode.
            ListView list = (ListView)form.GetType().GetField("listView2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Contains(list.Items.Cast<ListViewItem>(), item => item.SubItems[3].Text == "6901234567908");

            // set to the old record layout, the record fails its length check: nothing is stored
            bool oldver = ClsGlobal.isOldver;
            ClsGlobal.isOldver = true;
            try
            {
                File.WriteAllLines(Path.Combine(handheld, "UPLOAD.TXT"), new[] { Record(2, "6901234567915", "", 100, 3) });
                StopUploadWhenEmpty(form);
                Call(form, "tsbtnReceiveUSB_Click", null, null);
            }
            finally
            {
                ClsGlobal.isOldver = oldver;
            }
            // Still two rows: the third record was not stored.
            Assert.Equal(2, ClsGlobal.objTempDataConnect.DataQuery("select * from ScanInfo").Rows.Count);
        }

        [Fact]
        public void SendUsersListFromLocalMenu()
        {
            // The insert fills the Users columns by position, so it relies on the table having
            // exactly three columns.
            Sql("insert into Users values('U01','Alice','123')");
            Call(new frmMain(), "tsmiDownloadLocalUsers_Click", null, null);
            Assert.Contains("DownloadCMD 0x9A USERS.DLF", HandheldLog());
            Assert.True(File.Exists(Path.Combine(handheld, "USERS.DLF")));
        }

        [Fact]
        public void SendGoodsFromErpMenuStopsWithoutSqlServer()
        {
            // objDataConnect is null from the constructor, so the ERP send has no SQL Server to
            // read from. Nothing reaches the handheld, and not even the log file is created.
            Call(new frmMain(), "ToolStripMenuItem7_Click", null, null);
            Assert.False(File.Exists(Path.Combine(handheld, "HANDHELD.LOG")));
        }

        [Theory]
        [InlineData("JALRIMEX", "G9,6909999999990,Tea,3.5,12")]
        [InlineData("EVLETIA", "6909999999990       Tea                 box                 1.2      3.5      250g                12       ")]
        [InlineData("DRARATEC", "6909999999990       Tea                 250g                1.2      3.5      box     12       ")]
        public void GoodsTxtCustomersReloadGoodsBeforeSending(string customer, string line)
        {
            // goods.txt in the program folder replaces the local goods before sending. The line
            // layout differs by customer: comma separated for JALRIMEX and fixed-width columns for
            // the other two.
            ClsGlobal.defaultCustomer = customer;
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname) values('OLD','6900000000000','Old')");
            File.WriteAllText(Path.Combine(dir, "goods.txt"), line + "\r\n");
            // With the handheld folder gone, GOODS.DLF is still built in the program folder, which
            // is where the assertions read it.
            Directory.Delete(handheld, true);
            Call(new frmMain(), "toolStripMenuItem1_Click", null, null);
            string goods = Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, "GOODS.DLF")));
            Assert.Contains("6909999999990", goods);
            // The OLD row is missing from the file, so the import replaced the goods rather than
            // adding to them.
            Assert.DoesNotContain("6900000000000", goods);
        }

        [Fact]
        public void HysoftdbSendsGoodsAfterTheHandheldNamesItsShop()
        {
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerHYSOFTDB;
            // Writes the handheld's reply ahead of the send; this customer's send starts by asking
            // the handheld for its shop.
            File.WriteAllText(Path.Combine(handheld, "REPLY10.TXT"), "01 08 10 00 03 53 30 31");
            frmMain form = new frmMain();
            // with no goods the send ends there, and the window leaves receive mode
            Call(form, "toolStripMenuItem1_Click", null, null);
            // An empty goods table ends the send, and the download button is enabled again.
            Assert.True(form.tsbtnDownload.Enabled);
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname,foutprice_1) values('G001','6901234567892','Cola',2.5)");
            // Same form, now with one goods row: the goods file goes out under command 0x11 rather
            // than 0x91.
            Call(form, "toolStripMenuItem1_Click", null, null);
            Assert.Contains("DownloadCMD 0x11 GOODS.DLF", HandheldLog());
        }

        [Fact]
        public void EvdelinSendsGoodsAndReceivingBills()
        {
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerEVDELIN;
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname,foutprice_1) values('G001','6901234567892','Cola',2.5)");
            Sql("insert into Bills(cBillNo,cgoodsID,cbarcode,cgoodsname,famount) values('B001','G001','6901234567892','Cola',5)");
            frmMain form = new frmMain();
            // Goods through ClsFZFileOPControl, built without the handheld attached.
            Directory.Delete(handheld, true);
            Call(form, "toolStripMenuItem1_Click", null, null);
            Assert.Contains("6901234567892", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, "GOODS.DLF"))));
            // The folder is restored before the bill send, so its log line can be checked.
            Directory.CreateDirectory(handheld);
            Call(form, "tsmiDownloadLocalBill_Click", null, null);
            Assert.Contains("DownloadCMD 0x2A Bill.DLF", HandheldLog());
        }

        [Fact]
        public void EvmetorSendsBillNumbers()
        {
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerEVMETOR;
            Sql("insert into Bill values('B001')");
            // A 20-character bill number, two more than the 18 bytes counted for it in the
            // assertion below: 5 + 19 = 24.
            Sql("insert into Bill values('B0123456789012345678')");
            Call(new frmMain(), "tsmiDownloadBill_Click", null, null);
            // a length byte and at most 18 bytes a bill: 1+4 and 1+18
            Assert.Contains("DownloadDATABILL 24", HandheldLog());
            Assert.Contains("TransmitToDevice", HandheldLog());
        }

        [Fact]
        public void CallatoSendsGoodsCollaboratorsBillsAndOrgFromDbfFiles()
        {
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerCALLATO;
            Dbf("goods.DBF", new[] { "OrgCode", "PluCode", "BarCode", "PluName", "Spec", "Unit", "OJPrice", "PsPrice", "PfPrice", "JPrice", "Price", "Counts", "ItemCnt" },
                "01", "P001", "6901234567892", "Cola", "330ml", "can", "1.5", "2.5", "2", "1.5", "2.5", "10", "1");
            Dbf("Vendor.dbf", new[] { "VCode", "VName" }, "V01", "Vendor");
            Dbf("PfCustom.dbf", new[] { "CCode", "CName" }, "C01", "Customer");
            Dbf("SubShop.DBF", new[] { "ORGCODE", "ORGNAME", "ORGTYPE" }, "01", "Shop", "2");
            Dbf("pddata.dbf", new[] { "pdno", "orgcode", "plucode", "barcode", "counts" }, "PD01", "01", "P001", "6901234567892", "3");
            frmMain form = new frmMain();
            // Goods from goods.DBF (no lot file for CALLATO), built without the handheld attached.
            Directory.Delete(handheld, true);
            // The local Goods table is empty here, so the goods in GOODS.DLF can only come from
            // goods.DBF.
            Call(form, "tsmiDownloadGoods_Click", null, null);
            Assert.Contains("6901234567892", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(dir, "GOODS.DLF"))));
            Directory.CreateDirectory(handheld);
            Call(form, "tsmiDownloadCollaborator_Click", null, null);
            TestEnv.AcceptDialog();
            Call(form, "tsmiDownloadOrg_Click", null, null);
            Call(form, "tsmiDownloadPDS_Click", null, null);
            string log = HandheldLog();
            Assert.Contains("LotDownloadCMD COLL.DLF", log);
            Assert.Contains("BillDataDownloadCMD pddata.DLF", log);
            Assert.Contains("TransmitToDevice 30 30 31", log);
        }

        [Fact]
        public void NorbetorImportsAndSendsGoodsWithoutLots()
        {
            // The pd.txt below has a header line and one tab-separated data line of seven fields.
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerNORBETOR;
            File.WriteAllText(Path.Combine(dir, "pd.txt"), "code\tbarcode\tname\r\nG001\t6901234567892\tCola\tcan\t330ml\t1.5\t2.5\r\n");
            frmMain form = new frmMain();
            // Arms ofdCommodity's answer so that the handler's file picker returns pd.txt.
            TestEnv.AcceptDialog(form, "ofdCommodity", Path.Combine(dir, "pd.txt"));
            Call(form, "tsmiDownFile_Click", null, null);
            string log = HandheldLog();
            Assert.Contains("DownloadCMD 0x94 GOODS.IDX", log);
            Assert.DoesNotContain("GOODS.LOT", log);

            // a line without its code fails the import: nothing is sent
            File.Delete(Path.Combine(handheld, "HANDHELD.LOG"));
            File.WriteAllText(Path.Combine(dir, "pd.txt"), "code\tbarcode\tname\r\n\t6909999999990\tTea\r\n");
            TestEnv.AcceptDialog(form, "ofdCommodity", Path.Combine(dir, "pd.txt"));
            Call(form, "tsmiDownFile_Click", null, null);
            // The log was deleted beforehand, so its absence shows that the failed import sent
            // nothing.
            Assert.False(File.Exists(Path.Combine(handheld, "HANDHELD.LOG")));
        }

        [Fact]
        public void DownloadLibraryToHandheld()
        {
            // Any file can be sent as a library. Its name is kept, so the handheld receives
            // update.bin under command 0x92.
            File.WriteAllText(Path.Combine(dir, "update.bin"), "program");
            frmMain form = new frmMain();
            TestEnv.AcceptDialog(form, "ofdProgram", Path.Combine(dir, "update.bin"));
            Call(form, "tsmiUpdateLIB_Click", null, null);
            Assert.Contains("DownloadCMD 0x92 update.bin", HandheldLog());
            Assert.True(File.Exists(Path.Combine(handheld, "update.bin")));
        }

        [Theory]
        [InlineData("CALLATO", 1, "", "zpf.dbf")]
        [InlineData("CALLATO2", 2, "PD01", "pddata.txt")]
        [InlineData("CALLATO3", 6, "", "acceptf.txt")]
        [InlineData("JALRIMEX", 0, "", "in.txt")]
        [InlineData("TELNERIX", 2, "", "data.txt")]
        [InlineData("EVLETIA", 0, "B01", "SHB01.txt")]
        [InlineData("DRARATEC", 1, "B02", "THB02.txt")]
        [InlineData("LANDANIX", 1, "B03", "SHB03.txt")]
        [InlineData("LANDANIX", 1, "B03,B04,B03", "SHB03.txt")]
        public void UsbUploadRunsTheCustomersExport(string customer, int type, string bills, string file)
        {
            // type is the Record type, and bills is a comma list with one record per entry. An
            // empty string splits into one empty bill, so those cases send a single record without
            // a bill number.
            ClsGlobal.defaultCustomer = customer;
            // a record a bill, barcodes 6901234567892, ...893, ...
            string[] bill = bills.Split(',');
            // Record i gets barcode 69012345678 followed by 92+i and serial i+1. For B03,B04,B03
            // that is ...892 under B03, ...893 under B04 and ...894 under B03 again.
            File.WriteAllLines(Path.Combine(handheld, "UPLOAD.TXT"), bill.Select((b, i) => Record(type, "69012345678" + (92 + i), b, 200, i + 1)));
            frmMain form = new frmMain();
            StopUploadWhenEmpty(form);
            Call(form, "tsbtnReceiveUSB_Click", null, null);
            // Only the export file's name is checked; for example, bill B01 under EVLETIA gives
            // SHB01.txt.
            Assert.Contains(file, Directory.GetFiles(dir).Select(Path.GetFileName).ToArray());
            // Only the LANDANIX case with three bills reaches this check.
            if (bill.Length > 1)
            {
                // a bill that comes back later keeps its earlier lines
                Assert.Equal(new[] { "6901234567892", "6901234567894" }, File.ReadAllLines(Path.Combine(dir, file)));
            }
        }

        [Fact]
        public void Frm787SendsGoodsAndBaseData()
        {
            // System 787 uses frm787Main, whose goods send logs ItemDownloadCMD and
            // IndexDownloadCMD instead of DownloadCMD.
            ClsGlobal.defaultSystemNo = "787";
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname,foutprice_1) values('G001','6901234567892','Cola',2.5)");
            Sql("insert into Vendor values('V01','Vendor','')");
            // more vendors than get_BaseFile's first buffers hold (3200)
            Sql("with recursive n(i) as (select 2 union all select i + 1 from n where i < 3300) insert into Vendor select 'V' || i, 'Vendor', '' from n");
            frm787Main form = new frm787Main();
            Call(form, "toolStripMenuItem1_Click", null, null);
            Call(form, "tsmiDownloadLocalVendor_Click", null, null);
            Sql("insert into Bills(cBillNo,cgoodsID,cbarcode,famount) values('B001','G001','6901234567892',2)");
            Call(form, "tsmiDownloadLocalBill_Click", null, null);
            string log = HandheldLog();
            Assert.Contains("ItemDownloadCMD GOODS.DLF", log);
            Assert.Contains("IndexDownloadCMD GOODS.IDX", log);
            Assert.Contains("DownloadCMD 0x9D VENDOR.DLF", log);
            // V3300, the last vendor inserted, is in the file, so vendors past the first buffers
            // were written too.
            Assert.Contains("V3300", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(handheld, "VENDOR.DLF"))));
            Assert.Contains("DownloadCMD 0x9E BILLS.DLF", log);
            // get_BillFile's block: 99 99 99 9E, the bill number in the header, the line's texts in the body.
            string bills = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(handheld, "BILLS.DLF")));
            Assert.StartsWith("\u0099\u0099\u0099\u009E", bills);
            Assert.Contains("B001", bills);
            Assert.Contains("6901234567892G001", bills);
        }

        [Fact]
        public void Frm787UsbUploadStoresTheRecords()
        {
            // In the record below, the second byte 0x2D is the whole length: 32 header bytes plus
            // the 13 barcode bytes.
            ClsGlobal.defaultSystemNo = "787";
            // frm787Main's record: eight text lengths, a spare byte, serial, time, two spare bytes.
            File.WriteAllText(Path.Combine(handheld, "UPLOAD.TXT"), "01 2D 03 01 02 0D 00 00 00 00 00 00 00 00 00 01 24 05 17 09 30 00 00 00 00 00 00 00 00 00 00 C8 "
                + "36 39 30 31 32 33 34 35 36 37 38 39 32");
            frm787Main form = new frm787Main();
            StopUploadWhenEmpty(form);
            Call(form, "tsbtnReceiveUSB_Click", null, null);
            // The single record gives one row, and only its barcode is checked.
            Assert.Equal("6901234567892", ClsGlobal.objTempDataConnect.DataQuery("select cBarcode from ScanInfo").Rows[0][0]);
        }

        [Fact]
        public void AssetTwoImportsExcelAndSendsAssets()
        {
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerASSETTWO;
            NPOI.HSSF.UserModel.HSSFWorkbook book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Sheet1");
            string[][] cells = { new[] { "code", "barcode", "name", "spec", "qty", "stock", "origin", "expire", "product" },
                new[] { "A001", "6901234567892", "Desk", "1m", "1", "S1", "CN", "2030-01-01", "2024-01-01" },
                new[] { "A002", "6901234567908", "Chair", "", "1", "S1", "CN", "2030-01-01", "" } };
            // Row 0 is the header. A row is created the first time the loop reaches it, and every
            // cell, dates included, is written as a string.
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 9; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(cells[r][c]);
            // HSSFWorkbook writes the binary .xls format that the file name announces.
            using (FileStream fs = File.Create(Path.Combine(dir, "assets.xls"))) book.Write(fs);
            frmASSETMain form = new frmASSETMain();
            // Arms the file picker's answer, so the handler imports assets.xls before sending.
            TestEnv.AcceptDialog(form, "ofdCommodity", Path.Combine(dir, "assets.xls"));
            Call(form, "tsmiDownloadLocal_Click", null, null);
            Assert.Contains("DownloadCMD 0x91 GOODS.DLF", HandheldLog());
            Assert.Contains("DownloadCMD 0x94 GOODS.IDX", HandheldLog());
            // a row with an empty date is imported too
            Assert.Equal("A001|A002", string.Join("|", ClsGlobal.objTempDataConnect.DataQuery("select cgoodsID from Goods order by cgoodsID").Select().Select(r => r[0])));
        }

        [Fact]
        public void AssetUsbUploadStoresTheRecords()
        {
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerASSETTWO;
            // frmASSETMain's record: bill, selfID and barcode lengths, serial, time, quantity.
            File.WriteAllText(Path.Combine(handheld, "UPLOAD.TXT"), "01 20 03 01 02 00 00 0D 00 01 24 05 17 09 30 00 00 00 00 C8 36 39 30 31 32 33 34 35 36 37 38 39 32");
            frmASSETMain form = new frmASSETMain();
            StopUploadWhenEmpty(form);
            Call(form, "tsbtnReceiveUSB_Click", null, null);
            // One record gives one ScanInfo row, checked by its barcode.
            Assert.Equal("6901234567892", ClsGlobal.objTempDataConnect.DataQuery("select cBarcode from ScanInfo").Rows[0][0]);
        }

        [Fact]
        public void CyUploadWritesTheExchangeFilesIntoTheSavedFolder()
        {
            // The exchange files go to ssFileSaveDir, stored through savevalue before the form is
            // created.
            string save = Path.Combine(dir, "save");
            Directory.CreateDirectory(save);
            ClsParameterControl.savevalue(nameof(ClsGlobal.ssFileSaveDir), save);
            // With these two flags off and statistical type 0, each exported line comes out as
            // barcode,quantity.
            ClsParameterControl.isBarcodenum = false;
            ClsParameterControl.isSelfIDBarnum = false;
            ClsGlobal.defaultStatisticalType = 0;
            // in, out and stocktake records
            File.WriteAllLines(Path.Combine(handheld, "UPLOAD.TXT"), new[] { Record(0, "6901234567890", "", 200, 1),
                Record(1, "6901234567891", "", 200, 2), Record(2, "6901234567892", "", 200, 3) });
            FrmCYMain form = new FrmCYMain();
            // The load handler is run by hand, since the form is never shown.
            Call(form, "FrmCYMain_Load", null, EventArgs.Empty);
            StopUploadWhenEmpty(form);
            TestEnv.AcceptDialog();
            Call(form, "tsbtnReceiveUSB_Click", null, null);
            // Type 0 goes to in.txt, type 1 to out.txt and type 2 to check.txt; a quantity of 200
            // hundredths is written as 2.
            Assert.Equal(new[] { "6901234567890,2" }, File.ReadAllLines(Path.Combine(save, "in.txt")));
            Assert.Equal(new[] { "6901234567891,2" }, File.ReadAllLines(Path.Combine(save, "out.txt")));
            Assert.Equal(new[] { "6901234567892,2" }, File.ReadAllLines(Path.Combine(save, "check.txt")));
            // Each stored scan is marked Y once it has been written out.
            Assert.Equal("Y|Y|Y", string.Join("|", ClsGlobal.objTempDataConnect.DataQuery("select bUseFlag from ScanInfo").Select().Select(r => r[0])));
        }

        [Fact]
        public void CySendGoodsEndsWithoutTheErpAndSendsFromTheSendFolder()
        {
            // The saved connection names a SQL Server at the local address with a 2-second connect
            // timeout, so the failed connect returns quickly.
            ClsDataConnect.SaveConnection("Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=zqdata_1;User ID=sa;Password=x;Connect Timeout=2");
            FrmCYMain form = new FrmCYMain();
            Call(form, "toolStripSplitButton1_ButtonClick", null, null);
            // The failed connect leaves objDataConnect null, and nothing reaches the handheld.
            Assert.Null(ClsGlobal.objDataConnect);
            Assert.False(File.Exists(Path.Combine(handheld, "HANDHELD.LOG")));

            // the same send from the local goods, with the save and send folders apart
            ClsGlobal.ssFileSendDir = Path.Combine(dir, "send");
            // DownloadGoods is invoked directly on the local goods. The batch on this row leads to
            // the lot file checked below.
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname,cBatch) values('G001','6901234567892','Cola','L1')");
            TestEnv.AcceptDialog();
            Call(form, "DownloadGoods", true, true, true);
            Assert.Contains("LotDownloadCMD GOODS.LOT", HandheldLog());

            // old-version mode builds no lot file and sends the goods; the index runs by ID length,
            // then text, and each entry names the block that holds its goods record, also for the
            // record that starts block 1
            Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname) values('Z1','1','Tea')");
            // Z1 has the shortest ID, so it must head the index, and the 100 further rows make
            // GOODS.DLF longer than one 4096-byte block.
            for (int n = 0; n < 100; n++)
                Sql("insert into Goods(cgoodsID,cbarcode,cgoodsname) values('G" + n.ToString("000") + "','690" + n.ToString("0000000000") + "','Cola')");
            // A separate send folder keeps these files apart from those of the previous send.
            ClsGlobal.ssFileSendDir = Path.Combine(dir, "old");
            bool oldver = ClsGlobal.isOldver;
            ClsGlobal.isOldver = true;
            try
            {
                TestEnv.AcceptDialog();
                Call(form, "DownloadGoods", true, true, true);
            }
            finally
            {
                ClsGlobal.isOldver = oldver;
            }
            Assert.Contains("ItemDownloadCMD GOODS.DLF", HandheldLog());
            byte[] goods = File.ReadAllBytes(Path.Combine(dir, "old", "GOODS.DLF"));
            byte[] index = File.ReadAllBytes(Path.Combine(dir, "old", "GOODS.IDX"));
            Assert.True(goods.Length > 4096);
            // Each index entry is 16 bytes: a 14-byte NUL-padded ID followed by a big-endian
            // 2-byte block number.
            Assert.Equal("Z1", Encoding.ASCII.GetString(index, 0, 14).TrimEnd('\0'));
            for (int e = 0; e < index.Length; e += 16)
            {
                // For example, the bytes 00 01 give block 1, so that entry's ID must appear in
                // goods bytes 4096 to 8191.
                int block = index[e + 14] << 8 | index[e + 15];
                // Math.Min trims the last block, which can be shorter than 4096 bytes.
                Assert.Contains(Encoding.ASCII.GetString(index, e, 14).TrimEnd('\0'), Encoding.ASCII.GetString(goods, block * 4096, Math.Min(4096, goods.Length - block * 4096)));
            }
        }
    }
}
