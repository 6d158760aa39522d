/*
 * Turns a scan record's numeric origin type into a text label and stores it on the record: update
 * passes nOrginType to getJBLLTypeName and writes the result into nType.
 */
namespace Control.STK
{
    public class ClsABScanDataControl
    {
        public static string getJBLLTypeName(int nOrginType) {
            // Any value not matching one of the four enum cases leaves this empty string as the
            // result.
            string strResult = string.Empty;
            switch (nOrginType) {
                case (int)EnumManager.WirelessgunReceiveScanObject.Barcode:
                    strResult = "无线枪";
                    break;
                case (int)EnumManager.WirelessgunReceiveScanObject.Stockin:
                    strResult = "入库";
                    break;
                case (int)EnumManager.WirelessgunReceiveScanObject.Stockcount:
                    strResult = "盘点";
                    break;
                case (int)EnumManager.WirelessgunReceiveScanObject.Stockout:
                    strResult = "出库";
                    break;
            }
            return strResult;
        }

        public static void update(Entity.STK.ClsScanInfo Aobj) {
            // Overwrites nType on every call; a null Aobj throws NullReferenceException.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
        }
    }
}
