/*
 * Drives three main windows and one connection dialog through their private handlers and controls,
 * reached by reflection without showing the forms. Results are checked in the temporary database,
 * the saved connection string, Error.log or control texts. Each test starts from a fresh program
 * folder from TestEnv.NewProgramFolder. Process-wide state the tests change, namely the cached
 * ImgResources manager and the thread cultures, is replaced inside try blocks and put back in
 * finally, so later tests see the original values.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Boundary.DORREVIK;
using Boundary.STK;
using Control.STK;
using DBAccess.BRATANIA;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The four main windows Program chooses from, and the jobs of frm787Main, FrmCYMain and
    /// frmASSETMain that no serial, handheld, settings or query test covers.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Only private instance members are matched, because the handlers and controls these tests
        /// reach are non-public members of the forms.
        /// </summary>
        private const BindingFlags Member = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Call(object form, string name, params object[] args)
        {
            // GetMethod returns null for an unknown name, so a misspelt handler fails with
            // NullReferenceException; an exception thrown inside the handler arrives wrapped in
            // TargetInvocationException.
            return form.GetType().GetMethod(name, Member).Invoke(form, args);
        }

        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Member).GetValue(form);
        }

        private static string Res(string name)
        {
            // The generated Resources class is internal, so it is looked up by name in the
            // program's assembly and its static property read through reflection.
            Type resources = typeof(frm787Main).Assembly.GetType("BRATENO.Properties.Resources");
            return (string)resources.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// ImgResources.resx's start-up values with another customer, as a rebuilt program would
        /// carry them.
        /// </summary>
        private class StartValues : ResourceManager
        {
            private readonly string customer;

            /// <summary>
            /// The base name and assembly are the ones ImgResources itself reads, so every string
            /// other than the customer comes out unchanged.
            /// </summary>
            public StartValues(string customer) : base("BRATENO.Properties.ImgResources", typeof(frm787Main).Assembly)
            {
                this.customer = customer;
            }

            /// <summary>
            /// Only rsSystemCustomer is answered with the given customer; every other name is
            /// looked up in the real resources.
            /// </summary>
            public override string GetString(string name, CultureInfo culture)
            {
                return name == "rsSystemCustomer" ? customer : base.GetString(name, culture);
            }
        }

        [Fact]
        public void Window787RenamesExportTitlesOnLoadForDeliveryAndDefault()
        {
            TestEnv.NewProgramFolder();
            // resourceMan is the static field in which the generated ImgResources class caches its
            // ResourceManager; setting it routes the program's next resource reads through
            // StartValues.
            FieldInfo startValues = typeof(frm787Main).Assembly.GetType("BRATENO.Properties.ImgResources")
                .GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The titles expected below are the Chinese ones, so Load runs under zh-CN.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                startValues.SetValue(null, new StartValues(ClsGlobal.defaultCustomerDELIVERY));
                using (frm787Main form = new frm787Main())
                {
                    // Load is invoked directly with a null sender instead of showing the form, and
                    // the using block disposes the form right after.
                    Call(form, "frm787Main_Load", null, EventArgs.Empty);
                }
                DataTable export = ClsGlobal.objTempDataConnect.DataQuery(
                    "select ctype, ctitle, bdisplayFlag from FileFormat where ctype like 'EXPORT%' and cfieldName in ('Batch','Barcode') order by ctype, cfieldName");
                // Rows are ordered by ctype, then field name, and Barcode sorts before Batch ('r'
                // before 't'). Both export layouts therefore read Barcode titled 条码 and hidden
                // (N), then Batch titled 快递单号 and shown (Y).
                Assert.Equal("EXPORT|条码|N EXPORT|快递单号|Y EXPORT_2|条码|N EXPORT_2|快递单号|Y",
                    string.Join(" ", Array.ConvertAll(export.Select(), r => string.Join("|", r.ItemArray))));

                // The second Load runs against the same database without a new folder, so its
                // changes land on top of the first Load's.
                startValues.SetValue(null, new StartValues(ClsGlobal.defaultCustomerDefault));
                using (frm787Main form = new frm787Main())
                {
                    Call(form, "frm787Main_Load", null, EventArgs.Empty);
                }
                // The default customer's Load is expected to retitle cProductDate in both the
                // Chinese table FileFormat and the English table FileFormat_en.
                Assert.Equal("产地", ClsGlobal.objTempDataConnect.DataQuery(
                    "select ctitle from FileFormat where ctype='GOODS' and cfieldName='cProductDate'").Rows[0][0]);
                Assert.Equal("Area", ClsGlobal.objTempDataConnect.DataQuery(
                    "select cdisplayName from FileFormat_en where ctype='GOODS' and cfieldName='cProductDate'").Rows[0][0]);
            }
            finally
            {
                // Null makes the generated class create a fresh ResourceManager on next use, so
                // later tests read the real customer again.
                startValues.SetValue(null, null);
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Window787ImportReplacesTheStoredMasterData()
        {
            string dir = TestEnv.NewProgramFolder();
            string file = Path.Combine(dir, "vendor.csv");
            // The first import stores V1; the file is then rewritten with V2 and V3. Only V2 and
            // V3 may remain afterwards, so the window's import has to replace the stored rows, not
            // add to them.
            File.WriteAllText(file, "ID,Name,Zjf\nV1,Vendor One,VO\n");
            new ClsDataControl().importdata(ClsFileFormatControl.FILEVENDOR, file);
            File.WriteAllText(file, "ID,Name,Zjf\nV2,Vendor Two,VT\nV3,Vendor Three,VH\n");

            using (frm787Main form = new frm787Main())
            {
                TestEnv.AcceptDialog(form, "ofdCommodity", file);
                Call(form, "tsmiImportFileVendor_Click", null, EventArgs.Empty);
            }

            DataTable vendors = ClsGlobal.objTempDataConnect.DataQuery("select * from Vendor order by 1");
            // Sorted by the first column; V1 from the earlier import is expected to be gone.
            Assert.Equal("V2|Vendor Two|VT V3|Vendor Three|VH",
                string.Join(" ", Array.ConvertAll(vendors.Select(), r => string.Join("|", r.ItemArray))));
        }

        [Fact]
        public void CYWindowLoadSaysWhetherAConnectionStringIsStored()
        {
            TestEnv.NewProgramFolder();
            using (FrmCYMain form = new FrmCYMain())
            {
                Call(form, "FrmCYMain_Load", null, EventArgs.Empty);
                // A fresh folder has no saved connection string. The expected text is read through
                // Res, so the comparison matches whatever language the resources hold.
                Assert.Equal(Res("rsConnectDBFail"), Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text);

                // No server answers at this address; Load is expected to report success merely
                // because a string is now saved.
                ClsDataConnect.SaveConnection("Provider=SQLOLEDB.1;User ID=sa;Initial Catalog=zqdata_1;Data Source=127.0.0.1");
                Call(form, "FrmCYMain_Load", null, EventArgs.Empty);
                Assert.Equal(Res("rsConnectDBSuccess"), Field<ToolStripStatusLabel>(form, "toolStripStatusLabel3").Text);
            }
        }

        [Fact]
        public void CYConnectDialogKeepsItsListWhenTheServerFailsAndSavesTheChosenAccountSet()
        {
            string dir = TestEnv.NewProgramFolder();
            using (FrmCYDBConnect form = new FrmCYDBConnect())
            {
                // nothing answers there: the account sets cannot be listed
                Field<TextBox>(form, "txtbServer").Text = "127.0.0.1,1;Connect Timeout=1";
                // Port 1 on loopback with a 1 s timeout makes the listing fail quickly. The
                // failure is expected in Error.log with code EU0001001, while the combo box keeps
                // a single item.
                Call(form, "cmbAccount_DropDown", null, EventArgs.Empty);
                Assert.Contains("EU0001001", File.ReadAllText(Path.Combine(dir, "Error.log")));
                ComboBox accounts = Field<ComboBox>(form, "cmbAccount");
                Assert.Equal(1, accounts.Items.Count);

                // a row of sys_zt as the listing adds it: number, name
                accounts.SelectedIndex = accounts.Items.Add("3,Main store");
                // The chosen item "3,Main store" is expected to become Initial Catalog=zqdata_3.
                // The server text, including its timeout option, becomes the Data Source, as the
                // check on GetConnection shows.
                Call(form, "button1_Click", null, EventArgs.Empty);
                Assert.EndsWith("User ID=sa;Initial Catalog=zqdata_3;Data Source=127.0.0.1,1;Connect Timeout=1",
                    ClsDataConnect.GetConnection());
            }
        }

        [Fact]
        public void AssetWindowSwitchesLanguageWithItsOwnTexts()
        {
            TestEnv.NewProgramFolder();
            // The language handlers are expected to change the thread's UI culture, so the old one
            // is saved here and restored in finally.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (frmASSETMain form = new frmASSETMain())
                {
                    // The item is fetched once and checked after each switch, so the texts must be
                    // changed on the existing menu items, not on rebuilt ones.
                    ToolStripItem download = Field<ToolStripItem>(form, "tsmiDownloadLocal");
                    Call(form, "tsmiEnglish_Click", null, EventArgs.Empty);
                    Assert.Equal("Download asset list", download.Text);
                    Assert.Equal("Settings", Field<ToolStripItem>(form, "tsbtnSystemSetup").Text);

                    Call(form, "tsmiZHS_Click", null, EventArgs.Empty);
                    Assert.Equal("下载资产设备信息表", download.Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
