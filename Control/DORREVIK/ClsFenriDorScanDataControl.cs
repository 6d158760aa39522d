/*
 * Builds a check-digit-prefixed machine number from a scan record's barcode and machine number,
 * and stores a hash of the same two fields in the record's third remark. Both static methods read
 * only the fields of the passed ClsScanInfo and share no state.
 */
using Entity.STK;
using DBAccess.BRATANIA;
using System.Windows.Forms;
namespace Control.DORREVIK
{
    public class ClsFenriDorScanDataControl
    {

        public static string getMachinNo(Entity.STK.ClsScanInfo Aobj)
        {
            int x = 0;
            int y = 0;
            x = 0;
            string strInput = Aobj.cBarcode;
            y = strInput.Length;

            if (y >= 2)
            {
                char B = (char)strInput[y - 2];

                if (B >= '0' && B <= '9')
                {
                    // Adds the character code, not the digit value, so '1' adds 49.
                    x += B;
                }

                B = (char)strInput[y - 1];

                if (B >= '0' && B <= '9')
                {
                    x += B;
                }
            }
            else if (1 == y)
            {
                char B = (char)strInput[y - 1];

                if (B >= '0' && B <= '9')
                {
                    x += B;
                }
            }

            // The total carries over, so the machine number's digits add to the barcode's.
            strInput = Aobj.cMachineNo;
            y = strInput.Length;

            if (y >= 2)
            {
                char B = (char)strInput[y - 2];

                if (B >= '0' && B <= '9')
                {
                    x += B;
                }

                B = (char)strInput[y - 1];

                if (B >= '0' && B <= '9')
                {
                    x += B;
                }
            }
            else if (1 == y)
            {
                char B = (char)strInput[y - 1];

                if (B >= '0' && B <= '9')
                {
                    x += B;
                }
            }

            // Example: barcode "A12" gives 49+50, machine "M7" gives 55; 154 % 10 = 4, so the
            // result is "4M7". Empty strings add nothing.
            x = x % 10;

            return x.ToString() + Aobj.cMachineNo;
        }


        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
           // Machine number comes before barcode in the hashed text, so swapping them changes the
           // stored value.
           Aobj.cRemark3 = DBAccess.BRATANIA.ClsCommon .EncryptMD5Hash16(Aobj.cMachineNo + Aobj.cBarcode);
        }

    }
}
