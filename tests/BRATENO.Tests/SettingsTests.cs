/*
 * These xUnit tests drive frmMain's settings handlers through reflection: Call runs a private
 * handler, Field reads a private control, and Answer fills in the modal window that the handler
 * opens. Answer must be armed before the matching Call, because Call blocks inside ShowDialog
 * until that window closes. Each test first calls TestEnv.NewProgramFolder, and the files it
 * checks (Parameter.ini, Log.txt) are looked for in the folder that call returns. ClsGlobal is
 * static and is shared by every test, so any value a test sets stays in place for the tests after
 * it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Boundary.EAI;
using Boundary.STK;
using Control.STK;
using DBAccess.BRATANIA;
using Entity.STK;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// Settings jobs of frmMain: system setup, the ERP connection and its plug-in, language,
    /// About, tray and exit.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Looks up a non-public instance method on the target's runtime type and invokes it. An
        /// unknown name makes GetMethod return null, so the Invoke call throws. With the arguments
        /// (null, EventArgs.Empty), the params array gives the handler a null sender.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Controls built by the designer are private fields, so they are read this way. GetField
        /// on the runtime type does not find private fields that a base class declares.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Answers the next modal window of type T from a timer (as a user would), so the handler
        /// under test runs through its ShowDialog; the window is closed if the answer fails.
        /// </summary>
        private static void Answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread. The modal loop inside ShowDialog keeps
            // pumping messages, so the tick still fires while the handler under test is blocked.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // T = Form matches any visible modal window. When none is open yet, the tick
                // returns and polls again 100 ms later.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (form == null) return;
                // The timer is disposed before the answer runs, so each Answer call handles
                // exactly one window.
                timer.Dispose();
                // If the answer fails, for example on an assert, the window is closed so that
                // ShowDialog returns instead of hanging; the exception is not rethrown.
                try { answer(form); }
                catch (Exception) { form.Close(); }
            };
            timer.Start();
        }

        [Fact]
        public void SystemSetupSavesTheDialogAndTheMainWindowAppliesIt()
        {
            // The customer and system number are set before the window is built. Under these
            // values the dialog is expected to show btn433Setup.
            string dir = TestEnv.NewProgramFolder();
            ClsGlobal.defaultCustomer = ClsGlobal.defaultCustomerDefault;
            ClsGlobal.defaultSystemNo = ClsGlobal.defaultSystemNo737;
            string sendDir = Path.Combine(dir, "send");
            frmMain main = new frmMain();
            Answer<FrmParameter>(dlg =>
            {
                Assert.True(Field<Button>(dlg, "btn433Setup").Visible);
                Field<ComboBox>(dlg, "cmbdefaultBaudRate").SelectedItem = "19200";
                Field<CheckBox>(dlg, "ckbisDevelop").Checked = true;
                Field<TextBox>(dlg, "txtFileSendDir").Text = sendDir;
                Field<Button>(dlg, "btnOK").PerformClick();
            });
            Call(main, "tsbtnSystemSetup_Click", null, EventArgs.Empty);

            Assert.True(Directory.Exists(sendDir));
            Assert.Equal(19200, ClsGlobal.defaultBaudRate);
            // a restart reads the file back
            ClsGlobal.defaultBaudRate = 9600;
            ClsGlobal.isDevelop = false;
            ClsGlobal.ssFileSendDir = dir;
            // The globals were overwritten with other values, so reloading them proves that the
            // dialog's values were written to the file and not only kept in memory.
            ClsParameterControl.FreshGlobalValues();
            Assert.Equal(19200, ClsGlobal.defaultBaudRate);
            Assert.True(ClsGlobal.isDevelop);
            Assert.Equal(sendDir, ClsGlobal.ssFileSendDir);
            main.Dispose();
        }

        [Fact]
        public void SettingsFileIsCreatedWithDefaultsAndKeepsOtherKeys()
        {
            string dir = TestEnv.NewProgramFolder();
            ClsGlobal.defaultBaudRate = 9600;
            // The baud rate is set to 9600 first, so the new file must contain that value as
            // defaultBaudRate=9600.
            ClsParameterControl.Freshvalues();
            string file = Path.Combine(dir, "Parameter.ini");
            Assert.Contains("defaultBaudRate=" + ClsGlobal.defaultBaudRate, File.ReadAllLines(file));

            // Saving a key that does not exist yet adds it to the same Parameter.ini.
            ClsParameterControl.savevalue(ClsFileFormatControl.TABLENAME, "PDAphpdb");
            Assert.Contains("TABLENAME=PDAphpdb", File.ReadAllLines(file));
        }

        [Fact]
        public void ErpInsertBuildsItsSqlFromTheDbMappingAndEndsInTheErrorPath()
        {
            string dir = TestEnv.NewProgramFolder();
            // Data Source names port 1 on the local machine, in SQL Server's "host,port" form.
            ClsDataConnect.SaveConnection("Provider=SQLOLEDB;Data Source=127.0.0.1,1;Initial Catalog=erp;User ID=sa;Password=x");
            Assert.Equal("Provider=SQLOLEDB;Data Source=127.0.0.1,1;Initial Catalog=erp;User ID=sa;Password=x", ClsDataConnect.getConnectionstring());

            ClsFileFormatControl format = new ClsFileFormatControl();
            // The table name is stored under the export format's "DB" entry.
            format.updateFileFormatValue(ClsFileFormatControl.FILEEXPORT + "DB", ClsFileFormatControl.TABLENAME, "tblScan");
            foreach (System.Data.DataRow row in format.getFileFormat(ClsFileFormatControl.FILEEXPORT).Rows)
            {
                string field = row["cfieldName"].ToString();
                if (field == "Barcode" || field == "Bill")
                {
                    // Only Barcode and Bill get a customer column, so only these two appear in the
                    // INSERT.
                    row["cCustField"] = "c" + field;
                    format.updateFileFormat(row);
                }
            }
            ClsScanInfo scan = new ClsScanInfo { cBarcode = "6901234567892", cBill = "B'1" };
            // Worked example: cBill = "B'1" is written as 'B''1', with the quote doubled; the
            // columns come out as cBill, then cBarcode.
            Assert.Equal("insert into tblScan( cBill,cBarcode) values ( 'B''1','6901234567892')", format.getINSERTSQLCommand(scan));
            // the ERP goods query with the barcode alone mapped
            foreach (System.Data.DataRow row in format.getFileFormat(ClsFileFormatControl.FILEGOODS).Select("cfieldName='cbarcode'"))
            {
                // Only cbarcode is mapped, so the WHERE clause gets just the barcode condition.
                row["cCustField"] = "barcode";
                format.updateFileFormat(row);
            }
            format.updateFileFormatValue(ClsFileFormatControl.FILEGOODS + "DB", ClsFileFormatControl.TABLENAME, "tblGoods");
            // Only the end of the query is fixed here. With the other two arguments empty, it
            // filters on barcode alone and orders by length, then by value.
            Assert.EndsWith(" from tblGoods where 1=1 and (barcode='6901234567892')  order by    len(barcode),barcode", format.getGOODSSQLCommand("6901234567892", "", ""));

            ClsGlobal.objDataConnect = new ClsDataConnect();
            ClsGlobal.objDataConnect.OpenConnection();
            // The global connection is opened before the insert. The test expects the result 2,
            // and the SQL that was tried must appear in the folder's Log.txt.
            Assert.Equal(2, new ClsScanDataControl().insertDB(scan));
            Assert.Contains("insert into tblScan", File.ReadAllText(Path.Combine(dir, "Log.txt")));
        }

        [Fact]
        public void ErpSetupShowsThePluginFormThatSavesTheConnection()
        {
            TestEnv.NewProgramFolder();
            // "default" selects the plug-in whose form type is junctiondefault.FrmParameterDB.
            // That form is matched as a plain Form and checked by its type name string.
            ClsGlobal.defaultUsedSoftware = "default";
            ClsDataConnect.SaveConnection("Provider=SQLOLEDB;Data Source=db1;Initial Catalog=erp;User ID=sa;Password=x");
            frmMain main = new frmMain();
            Answer<Form>(dlg =>
            {
                Assert.Equal("junctiondefault.FrmParameterDB", dlg.GetType().FullName);
                // The dialog fills txtbServer from the Data Source part of the saved connection
                // string.
                Assert.Equal("db1", Field<TextBox>(dlg, "txtbServer").Text);
                Field<TextBox>(dlg, "txtbServer").Text = "db2";
                Field<Button>(dlg, "btnOK").PerformClick();
            });
            Call(main, "tsBtnSetup_Click", null, EventArgs.Empty);

            // Only the server changed; the provider, catalog, user and password are kept.
            Assert.Equal("Provider=SQLOLEDB;Data Source=db2;Initial Catalog=erp;User ID=sa;Password=x", ClsDataConnect.getConnectionstring());
            main.Dispose();
        }

        [Fact]
        public void LanguageSwitchesTheWindowToEnglishAndBack()
        {
            TestEnv.NewProgramFolder();
            frmMain main = new frmMain();
            ToolStripButton setup = Field<ToolStripButton>(main, "tsbtnSystemSetup");
            // Both the toolbar text and the column headers follow the language; column 3 is the
            // barcode column.
            Call(main, "tsmiEnglish_Click", null, EventArgs.Empty);
            Assert.Equal("Settings", setup.Text);
            Assert.Equal("Barcode", Field<ListView>(main, "listView2").Columns[3].Text);
            Call(main, "tsmiZHS_Click", null, EventArgs.Empty);
            Assert.Equal("系统设置", setup.Text);
            Assert.Equal("条码", Field<ListView>(main, "listView2").Columns[3].Text);
            main.Dispose();
        }

        [Fact]
        public void AboutShowsTheAssemblysTitleVersionAndCompany()
        {
            TestEnv.NewProgramFolder();
            frmMain main = new frmMain();
            Assembly exe = typeof(frmMain).Assembly;
            string version = null, company = null, title = null;
            Answer<Form>(about =>
            {
                // The window's type name and caption are combined into one string, so one assert
                // checks both.
                title = about.GetType().Name + " " + about.Text;
                version = Field<Label>(about, "labelVersion").Text;
                company = Field<Label>(about, "labelCompanyName").Text;
                about.Close();
            });
            Call(main, "aboutToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("AboutUS 关于 " + exe.GetCustomAttribute<AssemblyTitleAttribute>().Title, title);
            // Contains is used because the label carries more text than the version number alone.
            Assert.Contains(exe.GetName().Version.ToString(), version);
            Assert.Equal(exe.GetCustomAttribute<AssemblyCompanyAttribute>().Company, company);
            main.Dispose();
        }

        [Fact]
        public void AutoRunHidesToTheTrayAndTheTrayMenuRestores()
        {
            // Minimising needs a window manager; the start with auto-run takes the same way
            // into the tray (frmMain_Shown: open the port, then MinimizeForm).
            string dir = TestEnv.NewProgramFolder();
            // The COM port is a path that does not exist, so opening the port at start fails and
            // shows a message box. Answer records that box's caption and closes it.
            ClsParameterControl.savevalue(nameof(ClsGlobal.isAutoRunOnStart), "True");
            ClsParameterControl.savevalue(nameof(ClsGlobal.defaultComPort), Path.Combine(dir, "noport"));
            frmMain main = new frmMain();
            string error = null;
            Answer<Form>(box => { error = box.Text; box.DialogResult = DialogResult.OK; });
            main.Show();
            // Messages are pumped for at most 50 × 50 ms, about 2.5 s, until the box has appeared.
            for (int i = 0; i < 50 && error == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            // One more pass runs the messages still pending after the box closes, including the
            // hide into the tray.
            Application.DoEvents();
            Assert.NotNull(error);
            Assert.False(main.Visible);
            Assert.True(Field<NotifyIcon>(main, "notifyIcon1").Visible);

            // Show in the tray menu brings the window back and hides the tray icon again.
            Field<ToolStripMenuItem>(main, "tsmiShow").PerformClick();
            Assert.True(main.Visible);
            Assert.False(Field<NotifyIcon>(main, "notifyIcon1").Visible);
            // Auto-run is reset so that later tests' windows do not start it.
            ClsGlobal.isAutoRunOnStart = false;
            main.Dispose();
        }

        [Fact]
        public void ExitAsksAndClosesOnlyOnOk()
        {
            TestEnv.NewProgramFolder();
            frmMain main = new frmMain();
            main.Show();
            Application.DoEvents();
            // Cancel leaves the window open. After OK, the shown window closes, and closing a
            // modeless form disposes it, so no Dispose call follows.
            Answer<Form>(box => box.DialogResult = DialogResult.Cancel);
            Call(main, "tsbtnExit_Click", null, EventArgs.Empty);
            Assert.False(main.IsDisposed);

            Answer<Form>(box => box.DialogResult = DialogResult.OK);
            Call(main, "tsbtnExit_Click", null, EventArgs.Empty);
            Assert.True(main.IsDisposed);
        }
    }
}
