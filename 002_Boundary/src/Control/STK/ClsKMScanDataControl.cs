/*
 * Static helpers that reshape one ClsScanInfo record. update copies the bill into cRemark3 and
 * replaces cMachineNo with a one-digit prefix followed by the old machine number. The prefix is
 * derived from the character codes of the last two digits of the barcode and the machine number.
 */
using Entity.STK;

namespace Control.STK
{
    public class ClsKMScanDataControl
    {
        /// <summary>
        /// 系统单号的前缀
        /// </summary>
        /// <param name="nOrginType"></param>
        public static string getEvmetorBillName(int nOrginType)
        {
            // The prefix is just the origin type's decimal text, such as 2 becoming "2".
            return nOrginType.ToString();
        }

        public static string getMachinNo(Entity.STK.ClsScanInfo Aobj)
        {
            int retun = 0;

            //条码尾数
            retun = 0;
            string temp = Aobj.cBarcode;
            int length = 0;
            length = temp.Length;
            // Only the last two characters count, and each counts only when it is '0' to '9'
            // (codes 48 to 57). The code is added, not the digit value. A string of length 1 adds
            // at most its single character, and an empty string adds nothing.
            if (length >= 2)
            {
                int aa;
                aa = (int)temp[length - 2];
                if (aa >= 48 && aa <= 57)
                {
                    retun += (int)aa;
                }

                aa = (int)temp[length - 1];
                if (aa >= 48 && aa <= 57)
                {
                    retun += (int)aa;
                }
            }
            else if(1 == length)
            {
                int aa;
                aa = (int)temp[length - 1];
                if (aa >= 48 && aa <= 57)
                {
                    retun += (int)aa;
                }
            }

            //机器号尾数
            temp = Aobj.cMachineNo;
            length = temp.Length;
            if (length >= 2)
            {
                int aa;
                aa = (int)temp[length - 2];
                if (aa >= 48 && aa <= 57)
                {
                    retun += (int)aa;
                }

                aa = (int)temp[length - 1];
                if (aa >= 48 && aa <= 57)
                {
                    retun += (int)aa;
                }
            }
            else if (1 == length)
            {
                int aa;
                aa = (int)temp[length - 1];
                if (aa >= 48 && aa <= 57)
                {
                    retun += (int)aa;
                }
            }

            // Example: barcode ending "36" adds 51 + 54 = 105, and machine "M01" adds 48 + 49 =
            // 97. The total 202 mod 10 gives 2, so the result is "2M01".
            retun = retun % 10;
            return retun.ToString() + Aobj.cMachineNo;
        }

        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
            Aobj.cRemark3 = Aobj.cBill;
            // Each call prepends another digit to cMachineNo, because the new value is built from
            // the current one.
            Aobj.cMachineNo = getMachinNo(Aobj);
        }
    }
}
