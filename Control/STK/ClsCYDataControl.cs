/*
 * Loads a goods list from a comma-separated text file into the Goods table, one line per row, and
 * can fill unfilled ScanInfo rows by barcode. ImportText reads goods.txt from
 * ClsGlobal.ssFileSendDir and passes each split line to insertGoodsInfo. Both the Goods and
 * ScanInfo writes go through ClsGlobal.objTempDataConnect.
 */
using System;
using System.Text;
using DBAccess.BRATANIA;
using System.IO;
using System.Windows.Forms;


namespace Control.STK
{
    public class ClsCYDataControl : ClsScanDataControl
    {
        /// <summary>
        /// The import file name, joined to ClsGlobal.ssFileSendDir with a backslash. It is a public
        /// static field, so any code can change it before ImportText runs.
        /// </summary>
        static public string FILEGODDS = "goods.txt";
        /// <summary>
        /// Fills every ScanInfo row with this barcode that is still flagged 'N', and sets each one
        /// to 'Y'. An existing non-empty cSelfID is kept, and only a null or empty one takes sefid.
        /// </summary>
        public bool UpdateNullScanInfo(string barcode,string sefid,string goodsname,double stockqty)
        {
            string sql;
            sql = " update  ScanInfo set bUpdateFlag='Y', cSelfID = IIf(cSelfID is null or cSelfID=''," + 
                ClsCommon.GetSqlString(sefid) 
                + ",cSelfID) ,cgoodsname=" + ClsCommon.GetSqlString(goodsname)
                + ", nSumAmount=" + ClsCommon.GetSqlString(stockqty)
                + " where cBarcode= " + ClsCommon.GetSqlString(barcode)
                + " and bUpdateFlag='N'";
            ClsGlobal.objTempDataConnect.DataExecute(sql);
            return true;
        }

        /// <summary>
        /// Returns 1 for an empty array, 2 when building or running the insert throws, and 0
        /// otherwise.
        /// </summary>
        public int insertGoodsInfo(string[] values)
        {
            if (values.Length == 0)
            {
                return 1;
            }

            string sql = string.Empty;

            double famount = 0;
            double famount2 = 0;
            int rst = 0;
            try
            {
                try{
                    // Field 4 fills famount and field 3 fills foutprice_1, the reverse of their
                    // column order. A missing or unparsable field, for example in a four-field
                    // line, falls back to 0.
                    famount = double.Parse(values[4]);
                }catch{
                    famount = 0;
                }
                try
                {
                    famount2 = double.Parse(values[3]);
                }
                catch
                {
                    famount2 = 0;
                }
                sql = "Insert into Goods (cgoodsID,cbarcode,cgoodsname,famount,foutprice_1) ";
                // Fields 0 to 2 are read inside the outer try. For example, a line "A,B" gets
                // zeros for both amounts, then values[2] throws, the exception and SQL are logged,
                // and the method returns 2.
                sql = sql + "values ( "
                                + ClsCommon.GetSqlString(values[0]) + ","
                                + ClsCommon.GetSqlString(values[1]) + ","
                                + ClsCommon.GetSqlString(values[2]) + ","
                                + ClsCommon.GetSqlString(famount) + ","
                                + ClsCommon.GetSqlString(famount2 ) + ")"; ;
                ClsGlobal.objTempDataConnect.DataExecute(sql);
            }
            catch (Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                Boundary.EAI.ClsFormInfo.LogInfo(sql);
                rst = 2;
                return rst;
            }
            return 0;
   
        }

        /// <summary>
        /// Returns false if the file cannot be opened, if reading throws, or if any line fails to
        /// insert. Lines inserted before a failure stay in Goods.
        /// </summary>
        public bool ImportText()
        {
            // Encoding.Default is the system's default text encoding, so the file must be saved in
            // that encoding.
            System.Text.Encoding ssunicode = System.Text.Encoding.Default;
            string strFileName = ClsGlobal.ssFileSendDir + "\\" + FILEGODDS;

            StreamReader SR; ;
            try
            {
                SR = new StreamReader(strFileName, ssunicode);
            }
            catch (Exception ex)
            {
                return false;
            }
            string readOneLine = string.Empty;
            int ii;
            string[] valueset = new string[1];
            int amt = 0, amt2 = 0;

            int ncount = 0;
            readOneLine = SR.ReadLine();
            int nNullLineCount = 0;

            try
            {
                while (true)
                {

                    // Pumps the window message queue every 100 processed lines so the form keeps
                    // responding during a long import. Since ncount starts at 0, this also happens
                    // on the first pass.
                    if (ncount % 100 == 0)
                    {
                        Application.DoEvents();
                    }

                    if (readOneLine != null && readOneLine.Length > 0)
                    {
                        nNullLineCount = 0;
                    }
                    else
                    {
                        // ReadLine gives null at end of file and the loop has no other exit, so it
                        // stops after 51 null or empty lines in a row. A run of 51 blank lines in
                        // the middle of the file ends the import early.
                        nNullLineCount++;
                        if (nNullLineCount > 50)
                        {
                            break;
                        }
                        else
                        {
                            readOneLine = SR.ReadLine();
                            continue;
                        }
                    }


                    valueset = readOneLine.Split(',');
                    ii = valueset.Length;
                    // Split always returns at least one element, even for a line with no commas,
                    // so every non-empty line reaches insertGoodsInfo.
                    if (ii > 0)
                    {
                        if (insertGoodsInfo(valueset) > 0)
                        {
                            // amt2 counts lines that failed to insert and amt counts lines that
                            // succeeded. Only amt2 decides the result.
                            amt2++;
                        }
                        else
                        {
                            amt++;
                        }
                    }
                    ncount++;
                    readOneLine = SR.ReadLine();
                }
            }
            catch (Exception ex)
            {
                Boundary.EAI.ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Closes the file however the loop ended, including after a logged exception.
                SR.Close();

            }

            if (amt2 > 0)
            {
                return false;
            }

            return true;
        }

    
    }
}
