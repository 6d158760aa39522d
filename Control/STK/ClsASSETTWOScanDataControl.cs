/*
 * Declares an empty subclass that adds nothing to ClsASSETScanDataControl and inherits all its
 * behaviour.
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

    public class ClsASSETTWOScanDataControl : ClsASSETScanDataControl
    {
    }
}
