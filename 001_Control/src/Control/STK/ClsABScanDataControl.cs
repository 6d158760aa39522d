/*
 * Turns a scan record's numeric origin code into a fixed label and stores it in that record's type
 * field.
 */
namespace Control.STK
{
    using FileFormat;
    using FileFormat.STK.Excel;
    using FileFormat.STK.Batch;
    using Control.STK;
    using Entity.STK;
    using System.Data.Common;
    using System.Windows.Forms;

    public class ClsABScanDataControl
    {
        public static string getJBLLTypeName(int nOrginType)
        {
            string str = string.Empty;
            int num = nOrginType;
            switch (num)
            {
                case 0:
                    {
                        return "无线枪";
                    }
                case 1:
                    {
                        return "入库";
                    }
                case 2:
                    {
                        return "盘点";
                    }
                case 3:
                    {
                        return "出库";
                    }
            }
            // Any code outside 0 to 3, negatives included, falls through and yields an empty
            // string.
            return str;
        }

        public static void update(ClsScanInfo Aobj)
        {
            // Must run after nOrginType is set, since it reads that field and overwrites nType in
            // place.
            Aobj.nType = getJBLLTypeName(Aobj.nOrginType);
        }
    }
}
