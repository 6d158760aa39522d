/*
 * Turns a scan record's numeric origin type into two display strings: a type label whose language
 * follows the application culture, and a bill-type name. The bill-type name is fixed for type 0
 * and read from application settings for types 1 to 3. update copies both onto a scan info object.
 */
using System;
using System.Resources;
using System.Data.SqlClient;
using DBAccess.BRATANIA;
using Boundary.EAI;
namespace Control.STK
{
    public class ClsABScanDataControl
    {
        public static string getJBLLTypeName(int nOrginType)
        {
            // Values outside 0 to 3 match no case, so the label stays empty.
            string strType = string.Empty;
            // The culture test is a substring match on the lowercased culture name. Any name
            // containing "en" picks the English labels, and every other culture gets the Chinese
            // ones.
            if (ClsGlobal.AppCultureInfo.Name.ToLower().IndexOf("en") < 0)
            {
                switch (nOrginType)
                {
                    case 0:
                        strType = "无线枪";
                        break;
                    case 1:
                        strType = "入库";
                        break;
                    case 2:
                        strType = "盘点";
                        break;
                    case 3:
                        strType = "出库";
                        break;


                }
            }
            else
            {
                switch (nOrginType)
                {
                    case 0:
                        strType = "wireless scanner";
                        break;
                    case 1:
                        strType = "Receiving";
                        break;
                    case 2:
                        strType = "cycle count";
                        break;
                    case 3:
                        strType = "Shipping";
                        break;


                }
            }
            return strType;
        }

        public static string getBillName(int nOrginType)
        {
            // As with the label, an unknown type returns an empty string instead of failing.
            string strType = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    strType = "SCAN";
                    break;
                case 1:
                    strType = BRATENO.Properties.Settings.Default.ssINBillType;
                    break;
                case 2:
                    strType = BRATENO.Properties.Settings.Default.ssTSBillType;
                    break;
                case 3:
                    strType = BRATENO.Properties.Settings.Default.ssOUTBillType;
                    break;


            }
            return strType;
        }

        //update scaninfo data shows
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            // Both fields are derived only from nOrginType, so it must be set before this call;
            // calling update again after changing it refreshes both.
            Aobj.nType = ClsABScanDataControl.getJBLLTypeName(Aobj.nOrginType);
               Aobj.nSubType = ClsABScanDataControl.getBillName(Aobj.nOrginType);
 
        }
    }
}
