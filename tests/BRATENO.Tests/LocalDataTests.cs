/*
 * Checks the local database layer and the forms built on it without showing them. Private handlers
 * and fields are reached through Call and Field, and dialogs the handlers open are answered from
 * Application.Idle by Answering. NewFolder gives each test a fresh program folder and resets the
 * ClsGlobal settings the checks depend on, so it is called first. Scans are stored through
 * ClsScanDataControl as the receive handlers do. Results are read back with SQL over the same
 * local connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Boundary.DORREVIK;
using Boundary.EAI;
using Boundary.STK;
using Control.STK;
using DBAccess.BRATANIA;
using Entity.STK;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The local database and the jobs that rest on it: scans kept and listed, queried and exported,
    /// master files imported, file formats and download conditions set up.
    /// </summary>
    public class LocalDataTests
    {
        /// <summary>
        /// Covers private and public instance members, so handlers and fields are found whatever
        /// their access.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Picks the first method whose name and parameter count match, so overloads are told apart
        /// only by count. If none matches, First throws InvalidOperationException. The arguments'
        /// runtime types must fit the chosen parameters.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(ANY).First(m => m.Name == method && m.GetParameters().Length == args.Length)
                .Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // A base class's private fields are not returned by GetField on a derived type, so
            // each type up the chain is asked only for what it declares itself.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, ANY | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            // Reached once object has been searched without a match.
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Runs act, answering each modal dialog it opens (message box or picker) with answer;
        /// returns the dialogs' captions.
        /// </summary>
        private static string Answering(Action act, Action<Form> answer)
        {
            List<string> captions = new List<string>();
            // Application.Idle fires whenever the message queue empties, including inside the
            // modal loop a dialog runs. The handler therefore sees the dialog while act is still
            // blocked in it.
            EventHandler idle = delegate
            {
                // Only the first modal form is handled per idle pass, so a second dialog is
                // answered on a later pass.
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (modal != null)
                {
                    captions.Add(modal.Text);
                    // answer must close the dialog, usually by setting DialogResult. Otherwise the
                    // next idle pass finds it again and adds its caption once more.
                    answer(modal);
                }
            };
            Application.Idle += idle;
            try
            {
                act();
            }
            finally
            {
                // Unhooked in finally, so the handler never outlives act, even when act throws.
                Application.Idle -= idle;
            }
            // Captions in the order the dialogs appeared, joined with |, or an empty string if
            // none opened.
            return string.Join("|", captions);
        }

        private static string Res(string name)
        {
            // CommResource is not public in the program's assembly, so the type is found by name
            // and its static property is read for the message text.
            Type type = typeof(ClsDataControl).Assembly.GetType("BRATENO.Properties.CommResource");
            return (string)type.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        private static DataTable Query(string sql)
        {
            return ClsGlobal.objTempDataConnect.DataQuery(sql);
        }

        /// <summary>
        /// First column of the first row, as text. An empty result throws here, and so does a
        /// failed query, for which DataQuery gives null.
        /// </summary>
        private static string Value(string sql)
        {
            return Query(sql).Rows[0][0].ToString();
        }

        /// <summary>
        /// Called first by every test: it makes a new program folder with its local database, then
        /// resets the statics that tests change.
        /// </summary>
        private static string NewFolder()
        {
            string dir = TestEnv.NewProgramFolder();
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerDefault;
            ClsGlobal.defaultSystemNo = ClsGlobal.defaultSystemNo9800;
            // zh-CN is set because the captions and column headers asserted below are the Chinese
            // ones.
            ClsGlobal.AppCultureInfo = new System.Globalization.CultureInfo("zh-CN");
            ClsGlobal.isBarcodeRepeat = true;
            // Saved download conditions are ignored until a test turns this setting on.
            ClsGlobal.defaultSelectDataSetting = false;
            return dir;
        }

        /// <summary>
        /// Stores scans as the receive handlers do (ClsScanDataControl.insertScanInfo).
        /// </summary>
        private static void AddScans(params object[] barcodeAmount)
        {
            // barcodeAmount alternates barcode and amount. Amounts must be boxed doubles such as
            // 2.0, because unboxing a boxed int as double throws.
            for (int i = 0; i < barcodeAmount.Length; i += 2)
            {
                ClsScanInfo scan = new ClsScanInfo();
                scan.cBarcode = (string)barcodeAmount[i];
                // G plus the barcode's last three digits: 6901234567892 gives G892, which the
                // query tests look for.
                scan.cSelfID = "G" + scan.cBarcode.Substring(scan.cBarcode.Length - 3);
                scan.nAmount = (double)barcodeAmount[i + 1];
                scan.nOrginType = 2;
                scan.nChannel = 1;
                scan.cBatch = "B1";
                scan.cOPTime = "2024-05-17 09:30:00";
                // insertScanInfo returns 0 on success; any other result fails the test at once.
                Assert.Equal(0, new ClsScanDataControl().insertScanInfo(scan));
            }
        }

        [Fact]
        public void ClearEmptiesTheListAndKeepsTheStoredScans()
        {
            NewFolder();
            using (frmMain frm = new frmMain())
            {
                ClsScanInfo scan = new ClsScanInfo();
                scan.cBarcode = "6901234567892";
                Call(frm, "insertdata", scan);
                // Clear empties only the list; the scan added by insertdata stays in ScanInfo.
                Call(frm, "clearAllToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(Field<ListView>(frm, "listView2").Items);
                Assert.Equal("1", Value("select count(*) from ScanInfo"));
            }
        }

        [Fact]
        public void ListIsSavedToATextFile()
        {
            string dir = NewFolder();
            using (frmMain frm = new frmMain())
            {
                ClsScanInfo scan = new ClsScanInfo();
                scan.cBarcode = "6901234567892";
                Call(frm, "insertdata", scan);
                Call(frm, "tsmiSave_Click", null, EventArgs.Empty);
                // The saved file's name ends in listview.txt; Single fails if there is none or
                // more than one.
                string[] lines = File.ReadAllLines(Directory.GetFiles(dir, "*listview.txt").Single());
                // One header line plus one line per list row, with fields split by semicolons and
                // the barcode in field 3.
                Assert.Equal(2, lines.Length);
                Assert.Equal("6901234567892", lines[1].Split(';')[3]);
            }
        }

        [Fact]
        public void QueryListsSumsAndExportsTextExcelAndDbf()
        {
            string dir = NewFolder();
            // 2 + 3.5 of one barcode and 1 of another, 6.5 in all.
            AddScans("6901234567892", 2.0, "6901234567892", 3.5, "6907777777777", 1.0);
            using (frmQuery frm = new frmQuery())
            {
                // Runs before doQuery, as the form's load would.
                Call(frm, "loadConditions");
                Call(frm, "doQuery");
                Assert.Equal(3, Field<DataTable>(frm, "dtData").Rows.Count);
                Assert.Contains("6.5", Field<Label>(frm, "lblStatus").Text);

                Field<TextBox>(frm, "txtBarcode").Text = "6901234567892";
                // Statistic index 2 groups by barcode, so the two scans of 6901234567892 add up to
                // 5.5 in one row.
                Field<ComboBox>(frm, "cmbStatistic").SelectedIndex = 2;
                Call(frm, "doQuery");
                DataTable dt = Field<DataTable>(frm, "dtData");
                Assert.Equal("5.5", dt.Rows.Cast<DataRow>().Single()["Amount"].ToString());

                ClsFileFormatControl format = new ClsFileFormatControl();
                // The EXPORTOUT file type decides which writer exportFile uses; it returns true
                // when the file is written.
                format.updateFileFormatValue("EXPORTOUT", ClsFileFormatControl.FILETYPE, ClsFileFormatControl.FILETYPETXT);
                Assert.True((bool)Call(frm, "exportFile", Path.Combine(dir, "out.txt"), dt));
                Assert.Contains("6901234567892", File.ReadAllText(Path.Combine(dir, "out.txt")));

                format.updateFileFormatValue("EXPORTOUT", ClsFileFormatControl.FILETYPE, ClsFileFormatControl.FILETYPEEXCEL);
                Assert.True((bool)Call(frm, "exportFile", Path.Combine(dir, "out.xls"), dt));
                Assert.True(new FileInfo(Path.Combine(dir, "out.xls")).Length > 0);

                format.updateFileFormatValue("EXPORTOUT", ClsFileFormatControl.FILETYPE, ClsFileFormatControl.FILETYPEDBF);
                Assert.True((bool)Call(frm, "exportFile", Path.Combine(dir, "out.dbf"), dt));
                clsDBFParser dbf = new clsDBFParser();
                dbf.opendbf(Path.Combine(dir, "out.dbf"));
                // One record, because the exported table holds only the grouped row.
                Assert.Equal(1, dbf.dbstr.reCord);
                dbf.close();

                // more than 4096 characters on the clipboard: every row is kept
                AddScans(Enumerable.Range(100, 150).SelectMany(i => new object[] { "6900000000" + i, 1.0 }).ToArray());
                // 150 more scans, 6900000000100 to 6900000000249, are in the table now. With the
                // filter cleared all 153 are listed, which is far over 4096 characters.
                Field<TextBox>(frm, "txtBarcode").Text = "";
                Call(frm, "doQuery");
                format.updateFileFormatValue("EXPORTOUT", ClsFileFormatControl.FILETYPE, ClsFileFormatControl.FILETYPECLIPBOARD);
                // The clipboard export opens a dialog, answered with OK.
                Answering(() => Call(frm, "ExportData", Field<DataTable>(frm, "dtData")), f => f.DialogResult = DialogResult.OK);
                Assert.Contains("6900000000100", Clipboard.GetText());
                Assert.Contains("6900000000249", Clipboard.GetText());
            }
        }

        [Fact]
        public void GoodsQueryFindsTheRecordByBarcodeOrCode()
        {
            NewFolder();
            ClsGlobal.objTempDataConnect.DataExecute("insert into Goods (cgoodsID,cbarcode,cgoodsname,famount) values ('G001','6901234567892','Tea',12)");
            using (frmGoodsQuery2 frm = new frmGoodsQuery2())
            {
                // The same box takes a goods code as well as a barcode.
                Field<TextBox>(frm, "txtBarcode").Text = "G001";
                Call(frm, "doQuery");
                Assert.Equal("Tea", Field<DataTable>(frm, "dtData").Rows.Cast<DataRow>().Single()["cgoodsname"]);

                Field<TextBox>(frm, "txtBarcode").Text = "";
                // With the box empty, doQuery warns instead of querying.
                Assert.Equal("警告", Answering(() => Call(frm, "doQuery"), f => f.DialogResult = DialogResult.OK));
            }
        }

        [Fact]
        public void DiffQueryShowsStockMinusCountedAndExports()
        {
            string dir = NewFolder();
            // Stock is 10 for G892 and 4 for G555.
            ClsGlobal.objTempDataConnect.DataExecute("insert into Goods (cgoodsID,cbarcode,cgoodsname,famount) values ('G892','6901234567892','Tea',10)");
            ClsGlobal.objTempDataConnect.DataExecute("insert into Goods (cgoodsID,cbarcode,cgoodsname,famount) values ('G555','6905555555555','Rice',4)");
            // G892 is counted twice: 2 + 5 = 7.
            AddScans("6901234567892", 2.0, "6901234567892", 5.0);
            using (frmDiffQuery frm = new frmDiffQuery())
            {
                Call(frm, "doQuery");
                DataTable dt = Field<DataTable>(frm, "dtData");
                // The difference is stock minus counted: 10 − 7 = 3 for G892 and 4 − 0 = 4 for
                // G555, which is listed even though it has no scans.
                Assert.Equal(new[] { "G892:7:3", "G555:0:4" },
                    dt.Rows.Cast<DataRow>().Select(r => r["物品编码"] + ":" + r["盘点数量"] + ":" + r["差异"]));
                Assert.True((bool)Call(frm, "exportFile", Path.Combine(dir, "diff.xls"), dt));
            }
        }

        [Theory]
        [InlineData(typeof(frmXLQuery))]
        [InlineData(typeof(frmHYQuery))]
        [InlineData(typeof(frmNORVIZOQuery))]
        [InlineData(typeof(frmZMQuery))]
        [InlineData(typeof(frmCYTATROQuery))]
        [InlineData(typeof(frmASSETQuery))]
        [InlineData(typeof(frmASSETTWOQuery))]
        public void CustomerQueryShowsAndExportsThroughItsControlClass(Type formType)
        {
            string dir = NewFolder();
            // One scan, so each form's query gives exactly one row.
            AddScans("6901234567892", 2.0);
            using (Form frm = (Form)Activator.CreateInstance(formType))
            {
                Call(frm, "loadConditions");
                Call(frm, "doQuery");
                DataTable dt = Field<DataTable>(frm, "dtData");
                Assert.Single(dt.Rows);
                Directory.CreateDirectory(Path.Combine(dir, "out"));
                Assert.True((bool)Call(frm, "exportFile", Path.Combine(dir, "out", "data.txt"), dt));
                // Whatever name exportFile gives the file, it is the only one in the fresh folder.
                string file = Directory.GetFiles(Path.Combine(dir, "out")).Single();
                // For the asset forms only the file's size is checked.
                if (!formType.Name.StartsWith("frmASSET"))
                {
                    // Matches takes a regular expression, so either G892 or the barcode satisfies
                    // it.
                    Assert.Matches("G892|6901234567892", File.ReadAllText(file));
                }
                Assert.True(new FileInfo(file).Length > 0);
            }
        }

        [Fact]
        public void DeliveryQueryListsTheBillsScans()
        {
            NewFolder();
            ClsScanInfo scan = new ClsScanInfo();
            scan.cBarcode = "SF1234";
            scan.cBatch = "SF1234";
            // Stored through the delivery control class, with the bill number carried in cBatch.
            ClsDeliveryRealTimeControl.insertScanInfo(scan);
            using (frmDeliveryQuery frm = new frmDeliveryQuery())
            {
                // The bill number in cBatch is what doQuery filters on here.
                Field<TextBox>(frm, "txtBillNo").Text = "SF1234";
                Call(frm, "doQuery");
                Assert.Single(Field<DataTable>(frm, "dtData").Rows);
            }
        }

        [Fact]
        public void MasterFilesAreImportedFromTextExcelAndDbf()
        {
            string dir = NewFolder();
            ClsDataControl dc = new ClsDataControl();
            ClsFileFormatControl format = new ClsFileFormatControl();

            string goods = Path.Combine(dir, "goods.csv");
            // A header line, then one line per goods row in the order code, barcode, name.
            File.WriteAllText(goods, "编码,条码,名称\nG001,6901234567892,Tea\nG002,6902222222222,Rice\n");
            // importdata returns the resource message for success or failure, so it is compared
            // with CommResource's strings.
            Assert.Equal(Res("rsImportSuccess"), dc.importdata(ClsFileFormatControl.FILEGOODS, goods));
            Assert.Equal("G001:6901234567892:Tea|G002:6902222222222:Rice",
                string.Join("|", Query("select cgoodsID||':'||cbarcode||':'||cgoodsname from Goods order by cgoodsID").Rows.Cast<DataRow>().Select(r => r[0])));
            // a blank line in the middle does not end the import
            File.WriteAllText(goods, "编码,条码,名称\nG003,6903333333333,Salt\n\nG004,6904444444444,Milk\n");
            // The second import keeps G001 and G002 and adds G003 and G004.
            Assert.Equal(Res("rsImportSuccess"), dc.importdata(ClsFileFormatControl.FILEGOODS, goods));
            Assert.Equal("G001|G002|G003|G004", string.Join("|", Query("select cgoodsID from Goods order by cgoodsID").Rows.Cast<DataRow>().Select(r => r[0])));

            // two worksheets: FrmShowSelect asks which one
            string colors = Path.Combine(dir, "colors.xls");
            // The workbook has two sheets, so the import asks which one to use, and the callback
            // below picks Colors.
            NPOI.HSSF.UserModel.HSSFWorkbook book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            book.CreateSheet("Notes").CreateRow(0).CreateCell(0).SetCellValue("x");
            NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("Colors");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("ID");
            sheet.CreateRow(1).CreateCell(0).SetCellValue("C01");
            sheet.GetRow(1).CreateCell(1).SetCellValue("Red");
            using (FileStream stream = File.Create(colors))
            {
                book.Write(stream);
            }
            // The color import is switched to Excel before importing the workbook.
            format.updateFileFormatValue("ColorIN", ClsFileFormatControl.FILETYPE, ClsFileFormatControl.FILETYPEEXCEL);
            string msg = null;
            Answering(() => msg = dc.importdata(ClsFileFormatControl.FILECOLOR, colors), f =>
            {
                DataGridView grid = Field<DataGridView>(f, "dgvData");
                // The picker lists sheets by name with a trailing $, so Colors appears as Colors$.
                grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "Colors$").Cells[0];
                Call(f, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Equal(Res("rsImportSuccess"), msg);
            Assert.Equal("C01:Red", Value("select ccolorID||':'||ccolorname from Color"));

            string sizes = Path.Combine(dir, "sizes.dbf");
            clsDBFParser dbf = new clsDBFParser();
            dbf.dbf[0] = new clsDBFParser.dbfField { name = "ID", type = (byte)'C', width = 10 };
            dbf.dbf[1] = new clsDBFParser.dbfField { name = "NAME", type = (byte)'C', width = 20 };
            dbf.creatdbf(sizes, 2, ref dbf.dbf);
            dbf.opendbf(sizes);
            dbf.dbf[0].value = "S01";
            dbf.dbf[1].value = "XL";
            dbf.add_record();
            dbf.close();
            format.updateFileFormatValue("CizeIN", ClsFileFormatControl.FILETYPE, ClsFileFormatControl.FILETYPEDBF);
            Assert.Equal(Res("rsImportSuccess"), dc.importdata(ClsFileFormatControl.FILESIZE, sizes));
            Assert.Equal("S01:XL", Value("select csizeID||':'||csizename from Cize"));

            // A file that does not exist gives rsImportFail rather than an exception.
            Assert.Equal(Res("rsImportFail"), dc.importdata(ClsFileFormatControl.FILEBILLS, Path.Combine(dir, "missing.csv")));
        }

        [Fact]
        public void FileFormatSetupSavesFormatsDefaultMappingAndFolders()
        {
            string dir = NewFolder();
            using (FrmParameterFile2 frm = new FrmParameterFile2())
            {
                Call(frm, "FrmParameterFile_Load", null, EventArgs.Empty);
                // The load handler is run by hand, and setType(0) selects the set of formats whose
                // GOODS rows are checked below.
                frm.setType(0);
                TabControl tabs = Field<TabControl>(frm, "tabControl1");
                // On tabPage4, button4_Click saves the import format; further down, on tabPage3,
                // the same button saves the folders.
                tabs.SelectedTab = Field<TabPage>(frm, "tabPage4");
                Field<ComboBox>(frm, "cmbFileTypeFrom").Text = ClsFileFormatControl.FILETYPETXT;
                Field<CheckBox>(frm, "ckbhasTitleFrom").Checked = false;
                // An import index of 9 for the name column must reach both FileFormat and
                // FileFormat_en when saved.
                Field<DataTable>(frm, "dtData").Select("cfieldName='cgoodsname'")[0]["nimportIndex"] = 9;
                Assert.Equal("提示", Answering(() => Call(frm, "button4_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.OK));
                // Ordered by nseqno, FILETYPE comes before HASTITLE: TXT, then N for the unchecked
                // title box.
                Assert.Equal("TXT|N", Value("select group_concat(cdisplayName,'|') from FileFormat where ctype='GOODSIN' and cfieldName in ('FILETYPE','HASTITLE') order by nseqno"));
                Assert.Equal("9|9", Value("select group_concat(nimportIndex,'|') from (select nimportIndex from FileFormat where ctype='GOODS' and cfieldName='cgoodsname' union all select nimportIndex from FileFormat_en where ctype='GOODS' and cfieldName='cgoodsname')"));

                // btnEgSet fills a sample mapping, giving each field its own name as custom field
                // and Goods as table.
                Answering(() => Call(frm, "btnEgSet_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                Assert.Equal("cbarcode", Value("select cCustField from FileFormat where ctype='GOODS' and cfieldName='cbarcode'"));
                Assert.Equal("Goods", Field<TextBox>(frm, "txtbTABLENAME").Text);
                // btnClearSet blanks the custom fields in both tables, as well as the GOODSDB
                // table name and condition.
                Answering(() => Call(frm, "btnClearSet_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                Assert.Equal("0", Value("select count(*) from (select cCustField from FileFormat where ctype='GOODS' union all select cCustField from FileFormat_en where ctype='GOODS' "
                    + "union all select cdisplayName from FileFormat_en where ctype='GOODSDB' and cfieldName in ('TABLENAME','CONDITION')) where cCustField<>''"));
                Assert.Equal("", Field<TextBox>(frm, "txtbTABLENAME").Text);

                tabs.SelectedTab = Field<TabPage>(frm, "tabPage3");
                Field<TextBox>(frm, "txtFileSaveDir").Text = Path.Combine(dir, "save");
                Answering(() => Call(frm, "button4_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
                // Saving the folder sets the static and writes it to Parameter.ini.
                Assert.Equal(Path.Combine(dir, "save"), ClsGlobal.ssFileSaveDir);
                Assert.Contains("ssFileSaveDir=" + Path.Combine(dir, "save"), File.ReadAllText(Path.Combine(dir, "Parameter.ini")));
            }
        }

        [Fact]
        public void ConditionsSetInConSelectLimitTheGoodsDownload()
        {
            string dir = NewFolder();
            // Saved conditions only limit downloads while this setting is on.
            ClsGlobal.defaultSelectDataSetting = true;
            ClsGlobal.objTempDataConnect.DataExecute("insert into Goods (cgoodsID,cbarcode,cgoodsname) values ('G001','6901234567892','Tea')");
            ClsGlobal.objTempDataConnect.DataExecute("insert into Goods (cgoodsID,cbarcode,cgoodsname) values ('G002','6902222222222','Rice')");
            string goods = Path.Combine(dir, "GOODS.DLF");
            using (FrmConSelect frm = new FrmConSelect())
            {
                Call(frm, "FrmConSelect_Load", null, EventArgs.Empty);
                DataRow row = Field<DataTable>(frm, "dtData").Select("cfieldName='cgoodsID'")[0];
                // The condition cgoodsID = G002 is saved by btnOK_Click.
                row["cOperator"] = "=";
                row["cReducedValue"] = "G002";
                Call(frm, "btnOK_Click", null, EventArgs.Empty);
            }
            // getGoodsFileIndex3 returns the number of goods written: 1 under the condition.
            Assert.Equal(1, new ClsDataQueryControl().getGoodsFileIndex3(true, goods, Path.Combine(dir, "GOODS.IDX"), Path.Combine(dir, "GOODS.LOT")));
            Assert.Contains("6902222222222", File.ReadAllText(goods));

            new ClsFileFormatControl().clearFileFormatSelect(ClsFileFormatControl.FILEGOODS);
            // With the conditions cleared, both goods are written again.
            Assert.Equal(2, new ClsDataQueryControl().getGoodsFileIndex3(true, goods, Path.Combine(dir, "GOODS.IDX"), Path.Combine(dir, "GOODS.LOT")));
        }

        [Fact]
        public void JetSqlOfTheCodeRunsOnTheLocalDatabase()
        {
            NewFolder();
            AddScans("6901234567892", 1.5, "6901234567892", 2.0);
            ClsOleDataHepler db = ClsGlobal.objTempDataConnect;
            // The SQL is in Jet syntax (iif, isnull, and 0and with no space before and) and still
            // runs on the local database. There are no type-0 scans, so count and sum are 0 and 0.
            Assert.Equal("0|0", string.Join("|", db.DataQuery("select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where nOrginType=0and 1=1").Rows[0].ItemArray));
            Assert.Equal("2|3.5", string.Join("|", db.DataQuery("select count(*) as qty,iif(isnull(sum(nAmount)),0,sum(nAmount)) as Amount from ScanInfo where nOrginType=2and 1=1").Rows[0].ItemArray));
            // the count query takes an end time alone, and a start time alone
            Assert.Equal("0", new ClsDataQueryControl().getconBarcordCount(2, "", "", "2024-05-17 09:00:00", "", "").Rows[0][0].ToString());
            // Both scans are at 09:30. An end time of 09:00 on its own leaves none, and a start
            // time of 09:00 on its own keeps both.
            Assert.Equal("2", new ClsDataQueryControl().getconBarcordCount(2, "", "2024-05-17 09:00:00", "", "", "").Rows[0][0].ToString());
            // mid('901234',2,4) takes 4 characters from position 2, giving 0123. len of the
            // 13-digit barcode is 13. The quoted text 'isnull(x) 1and' comes back unchanged.
            Assert.Equal("0123|13|ABC|isnull(x) 1and", string.Join("|", db.DataQuery("select mid('901234',2,4), len(cBarcode), ucase('abc'), 'isnull(x) 1and' from ScanInfo where ID=1").Rows[0].ItemArray));
            // DataExecute returns the number of rows changed: both scans match, and no row matches
            // 'none'.
            Assert.Equal(2, db.DataExecute("update ScanInfo set cRemark1='x' where cBarcode='6901234567892'"));
            Assert.Equal(0, db.DataExecute("update ScanInfo set cRemark1='x' where cBarcode='none'"));
        }

        [Fact]
        public void FailingStatementsGiveNullOrMinusOneAndAreLogged()
        {
            string dir = NewFolder();
            // A failed query gives null, and a failed statement or procedure gives -1. The
            // failures are written to Log.txt in the program folder.
            Assert.Null(ClsGlobal.objTempDataConnect.DataQuery("select nothing from NoTable"));
            Assert.Equal(-1, ClsGlobal.objTempDataConnect.DataExecute("update NoTable set a=1"));
            Assert.Equal(-1, ClsGlobal.objTempDataConnect.ExecuteSP("useOBM_NOTYPE"));
            Assert.Contains("NoTable", File.ReadAllText(Path.Combine(dir, "Log.txt")));
        }

        [Fact]
        public void DatabaseIsCreatedFromTheScriptOnceAndKeptAfterwards()
        {
            string dir = NewFolder();
            // The database file exists and the format table is filled, with GOODSIN defaulting to
            // CSV.
            Assert.True(File.Exists(Path.Combine(dir, "LocalDB.db")));
            Assert.Equal("CSV", new ClsFileFormatControl().getFileFormatValue("GOODSIN", ClsFileFormatControl.FILETYPE));
            AddScans("6901234567892", 1.0);
            // A new connection on the same folder still sees the stored scan, so the existing
            // database is opened rather than recreated.
            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();
            Assert.Equal("1", Value("select count(*) from ScanInfo"));
        }
    }
}
