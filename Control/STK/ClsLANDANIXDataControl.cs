/*
 * Gives wireless scan records a display label and a subtype taken from their nOrginType code. The
 * label is in English when the culture name contains "en" and in Chinese otherwise; codes other
 * than 0, 1 and 2 give the empty string.
 */
using System;
using System.Windows.Forms;
using DBAccess.BRATANIA;

namespace Control.STK
{
    public class ClsLANDANIXDataControl:ClsDataOPControl
    {
        //无线
        public static string getLANDANIXTypeName(int nOrginType)
        {
            string strResult = string.Empty;
            // Any culture name containing "en", such as "en-US", selects the English labels.
            if (ClsGlobal.AppCultureInfo.Name.ToLower().IndexOf("en") < 0)
            {
                switch (nOrginType)
                {
                    case 0:
                        strResult = "无线枪";
                        break;
                     case 1:
                        strResult = "收货";
                        break;
                    case 2:
                        strResult = "发货";
                        break;
                }
            }
            else
            {
                switch (nOrginType)
                {
                    case 0:
                        strResult = "wireless scanner";
                        break;
                   case 1:
                        strResult = "Receiving";
                        break;
                    case 2:
                        strResult = "Shipping";
                        break;
                }
            }
            return strResult;
        }
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            Aobj.nType = getLANDANIXTypeName(Aobj.nOrginType);
            // The subtype is just the code as decimal text, e.g. 2 becomes "2".
            Aobj.nSubType = Aobj.nOrginType.ToString();
        }
    }
}
