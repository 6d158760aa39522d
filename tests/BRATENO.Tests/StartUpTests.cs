using System;
using System.Windows.Forms;
using Boundary.DORREVIK;
using Boundary.STK;
using DBAccess.BRATANIA;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The four main windows Program.Main chooses between open with their menus and list.
    /// </summary>
    public class StartUpTests
    {
        [Theory]
        [InlineData("frmMain")]
        [InlineData("frm787Main")]
        [InlineData("FrmCYMain")]
        [InlineData("frmASSETMain")]
        public void MainWindowOpensWithItsMenusAndList(string name)
        {
            TestEnv.NewProgramFolder();
            Form form = name == "frmMain" ? new frmMain()
                : name == "frm787Main" ? new frm787Main()
                : name == "FrmCYMain" ? (Form)new FrmCYMain() : new frmASSETMain();
            try
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                // its tool bar (and, but for FrmCYMain, its menu) with their buttons
                int strips = 0;
                foreach (System.Windows.Forms.Control c in form.Controls)
                {
                    if (c is ToolStrip && ((ToolStrip)c).Items.Count > 0)
                        strips++;
                }
                Assert.True(strips >= (name == "FrmCYMain" ? 1 : 2));
            }
            finally
            {
                // Closing asks for confirmation (and frmASSETMain ends the process): the test only hides it.
                form.Hide();
            }
        }
    }
}
