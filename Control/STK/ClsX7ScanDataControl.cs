/*
 * Turns a scan record's origin code (0 input, 1 output, 2 stock take, 3 other) into a
 * resource-based type name, and fills a scan record's type, sub type and remarks for that code.
 * Both methods are static and share no state.
 */
namespace Control.STK
{
    public class ClsX7ScanDataControl
    {
        /// <summary>
        /// Codes outside 0 to 3 match no case, so the method returns string.Empty.
        /// </summary>
        public static string getTypeName(int nOrginType)
        {
            string result = string.Empty;
            switch (nOrginType)
            {
                case 0:
                    result = BRATENO.Properties.CommResource.rsInputName;
                    break;
                case 1:
                    result = BRATENO.Properties.CommResource.rsOutputName;
                    break;
                case 2:
                    result = BRATENO.Properties.CommResource.rsTakeStockName;
                    break;
                case 3:
                    result = BRATENO.Properties.CommResource.rsOtherName;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Overwrites nType, nSubType, cRemark1 and cRemark2 in place on the passed object, chosen
        /// by its nOrginType. An unmatched code leaves all four fields as they were.
        /// </summary>
        public static void updateX7(Entity.STK.ClsScanInfo Aobj)
        {

            switch (Aobj.nOrginType)
            {
                case 0:
                    // nType gets the same name getTypeName returns for this code, so both switches
                    // must be edited together to stay consistent.
                    Aobj.nType = BRATENO.Properties.CommResource.rsInputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssINBillType;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssINRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssINRemark2;
                    break;
                case 1:
                    Aobj.nType = BRATENO.Properties.CommResource.rsOutputName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssOUTBillType;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssOUTRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssOUTRemark2;
                    break;
                case 2:
                    Aobj.nType = BRATENO.Properties.CommResource.rsTakeStockName;
                    Aobj.nSubType = BRATENO.Properties.Settings.Default.ssTSBillType;
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssTSRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssTSRemark2;
                    break;
                case 3:
                    Aobj.nType = BRATENO.Properties.CommResource.rsOtherName;
                    // Unlike the other cases, the sub type here is a fixed literal rather than a
                    // setting, and the remarks come from the BAD settings.
                    Aobj.nSubType = "OT";
                    Aobj.cRemark1 = BRATENO.Properties.Settings.Default.ssBADRemark1;
                    Aobj.cRemark2 = BRATENO.Properties.Settings.Default.ssBADRemark2;
                    break;
            }
        }

    }
}
