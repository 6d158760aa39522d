using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DBAccess.BRATANIA;
using Xunit;

// The program keeps its settings in static fields (ClsGlobal): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRATENO.Tests
{
    /// <summary>
    /// A fresh program folder for a test: settings, local database and files go there, as they go
    /// beside the program when it runs.
    /// </summary>
    internal static class TestEnv
    {
        public static string NewProgramFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "brateno-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            ClsGlobal.xmlConfigPath = dir;
            ClsGlobal.ssFileSaveDir = dir;
            ClsGlobal.ssFileSendDir = dir;
            ClsGlobal.objTempDataConnect = new ClsOleDataHepler();
            return dir;
        }

        // Accepts the next dialog the handler opens, as the user would: FrmShowSelect with its
        // first row, the form's file dialog (field name given) with the file typed in.
        public static void AcceptDialog(Form form = null, string dialog = null, string file = null)
        {
            if (dialog != null)
            {
                ((FileDialog)form.GetType().GetField(dialog, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).FileName = file;
            }
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    timer.Stop();
                    ((IButtonControl)f.Controls.Find("btnOK", true).FirstOrDefault() ?? f.AcceptButton).PerformClick();
                }
            };
            timer.Start();
        }
    }
}
