/*
 * Builds a machine number with a leading check digit and copies the bill number into cRemark3 for
 * a scan record. update calls getMachinNo and replaces cMachineNo with the result, so calling
 * update twice on the same object adds a second digit.
 */
using Entity.STK;

namespace Control.STK
{
    public class ClsKMScanDataControl
    {       
        /// <summary>
        /// Returns the type number as text, so 4 gives "4".
        /// </summary>
        public static string getEvmetorBillName(int nOrginType)
        {
            string typeName = nOrginType.ToString();

            return typeName;
        }

        public static string getMachinNo(ClsScanInfo Aobj)
        {
            int i = 0;
            int iSum = 0, abit;

            iSum = 0;

            string pbg;
            pbg = Aobj.cBarcode;
            // An empty string skips both branches and adds nothing, while a null cBarcode or
            // cMachineNo throws.
            i = pbg.Length;
            if (i >= 2)
            {
                //倒数第二的数字
                abit = pbg[i - 2];
                // Character codes, not digit values, are added. '0' to '9' are 48 to 57, and any
                // other character adds nothing. For a barcode ending in "12" and machine number
                // "07", the sum is 49 + 50 + 48 + 55 = 202, so the digit is 2 and the result is
                // "207".
                if (abit >= 48 && abit <= 57)
                {
                    iSum += abit;
                }
                //最后一个数字
                abit = pbg[i - 1];
                if (abit >= 48 && abit <= 57)
                {
                    iSum += abit;
                }
            }
            else if (1 == i)
            {
                //最后一个数字
                abit = pbg[i - 1];
                if (abit >= 48 && abit <= 57)
                {
                    iSum += abit;
                }
            }

            string sMno;
            sMno = Aobj.cMachineNo;
            i = sMno.Length;
            if (i >= 2)
            {
                //倒数第二的数字
                abit = sMno[i - 2];
                if (abit >= 48 && abit <= 57)
                {
                    iSum += abit;
                }
                //最后一个数字
                abit = sMno[i - 1];
                if (abit >= 48 && abit <= 57)
                {
                    iSum += abit;
                }
            }
            else if (1 == i)
            {
                //最后一个数字
                abit = sMno[i - 1];
                if (abit >= 48 && abit <= 57)
                {
                    iSum += abit;
                }
            }

            iSum = iSum % 10;
            return iSum.ToString() + Aobj.cMachineNo;
        }
        public static void update(ClsScanInfo Aobj)
        {
            Aobj.cRemark3 = Aobj.cBill;
            Aobj.cMachineNo = getMachinNo(Aobj);
        }

    }
}
