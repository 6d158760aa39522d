/*
 * Starts the Windows Forms application. It turns on visual styles and sends unhandled UI-thread
 * exceptions to an error-log handler. It then copies the system number and customer code from
 * resources into ClsGlobal and runs exactly one main form chosen from those two values.
 */
using System;

using System.Windows.Forms;


using DBAccess.BRATANIA;
using Boundary.EAI;
using Entity.EAI;

using Control.EAI;
using Control.STK;
using Boundary.DORREVIK;

using BRATENO;
using BRATENO.Properties;

namespace Boundary.STK
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CustomExceptionHandler eh = new CustomExceptionHandler();
            // Only exceptions raised on the UI thread reach this handler. It logs the message and
            // returns, so the message loop keeps running.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(eh.OnThreadException);

            ClsGlobal.defaultSystemNo = ImgResources.rsSystemNo;

            ClsGlobal.defaultCustomer = ImgResources.rsSystemCustomer;
            // Customer checks come before the system-number check, so a matching customer wins
            // even when the system number would select frm787Main. Anything unmatched falls
            // through to frmMain.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerZALBEVIO))
            {
                Application.Run(new FrmCYMain());

            }
            else if ((ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSET)) || ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSETTWO) || ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerASSET3))
            {
                Application.Run(new frmASSETMain());

            }
            else if ((ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNoX7)) || (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNoX6)) || (ClsGlobal.defaultSystemNo.Equals(ClsGlobal.defaultSystemNo787)))
            {
                Application.Run(new frm787Main());
            }
            else
            {
                Application.Run(new frmMain());
            }


        }
        internal class CustomExceptionHandler
        {
            public void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs t)
            {
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001000", "error log", t.Exception.Message, ClsGlobal.ConfigTypeName);
            }
        }

    }
}
