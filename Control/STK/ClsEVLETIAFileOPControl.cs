/*
 * Exports unflagged rows of the ScanInfo table to text files and then flags them as done.
 * ExportFile first deletes rows already flagged 'Y'. Then, for each origin type 0 to 4, it reads
 * the 'N' rows grouped by bill, type and barcode, writes them with ExportTextEX as one file per
 * bill, and sets the exported rows to 'Y' through UpdateExportedData. A row flagged in one export
 * run is therefore deleted at the start of the next run.
 */
using Boundary.EAI;
using DBAccess.BRATANIA;
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Control.STK
{
    public class ClsEVLETIAFileOPControl : ClsFileOPControl
    {
        /// <summary>
        /// Returns false when any type that had rows failed to export. The other types still run,
        /// and a failed type keeps its rows at 'N' for the next call.
        /// </summary>
        public bool ExportFile()
        {
            this.deleteQueryData();
            bool result = true;
            for (int i = 0; i <= 4; i++)
            {
                string filename = string.Empty;
                // Any statisticType other than 1 selects the grouped query, whose FID is the
                // largest ID in each group; Max(FID) below reads that value.
                DataTable gTable = this.GetQueryData(2, i, "N", filename);
                if ((gTable != null) && (gTable.Rows.Count != 0))
                {
                    bool exported = false;
                    switch (i)
                    {
                        case 0:
                            exported = this.ExportTextEX(i, gTable);
                            break;

                        case 1:
                            exported = this.ExportTextEX(i, gTable);
                            break;

                        case 2:
                            exported = this.ExportTextEX(i, gTable);
                            break;

                        case 3:
                            exported = this.ExportTextEX(i, gTable);
                            break;

                        case 4:
                            exported = this.ExportTextEX(i, gTable);
                            break;
                    }
                    // Only the 'N' rows of the type up to the highest exported ID are flagged,
                    // and only when the export succeeded.
                    if (exported)
                    {
                        long maxId = Convert.ToInt64(gTable.Compute("Max(FID)", string.Empty));
                        this.UpdateExportedData(i, maxId);
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        private void UpdateExportedData(int orginType, long maxId)
        {
            string cmdText = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' and ID <= " + maxId.ToString()
                + " and nOrginType = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(orginType);
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
        }

        /// <summary>
        /// Flags every 'N' row, or only the rows of one origin type when orginType is 0 or more; a
        /// negative value means all types.
        /// </summary>
        public bool UpdateQueryData(int orginType)
        {
            string cmdText = "update  ScanInfo set bUseFlag='Y'  where bUseFlag='N' ";
            if (orginType >= 0)
            {
                cmdText = cmdText + " and nOrginType = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(orginType);
            }
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        public bool deleteQueryData()
        {
            string cmdText = "delete from  ScanInfo where bUseFlag='Y' ";
            ClsGlobal.objTempDataConnect.DataExecute(cmdText);
            return true;
        }

        /// <summary>
        /// Builds the filter first and wraps it as a subquery; an orginType below 0 or a struseflag
        /// of "*" drops that condition. statisticType 1 returns every matching row with aliased
        /// column names, ordered by ID. Any other value groups by type, origin type, barcode and
        /// bill, sums nAmount, and orders by bill first, which ExportTextEX needs to keep each bill
        /// in one run.
        /// </summary>
        public DataTable GetQueryData(int statisticType, int orginType, string struseflag, string filename)
        {
            string cmdText = "select * from ScanInfo  where 1=1 ";
            if (orginType >= 0)
            {
                cmdText = cmdText + " and nOrginType = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(orginType);
            }
            if (!struseflag.Equals("*"))
            {
                cmdText = cmdText + " and bUseFlag = " + DBAccess.BRATANIA.ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (statisticType == 1)
            {
                object obj2 = "";
                obj2 = obj2 + " select ID as  FID,nOrginType as OrginType,nType as Type,nSubType as  SubType,cSelfID as SelfID,cBarcode as Barcode,cbatch as batch,cScanner as Scanner,nAmount as Amount,nPrice as Price,dtReceive as Receive,cOPTime as OPTime,nChannel as Channel,nPort as Port, cBill as  Bill,cProductDate as ProductDate,cExpireDate as ExpireDate,cMachineNo as MachineNo,cComrade as Comrade,cOperator as Operator,cStock as Stock,cRemark1 as Remark1,cRemark2 as Remark2,cRemark3 as Remark3,cQbarcode as Qbarcode,cgoodsname as goodsname,cspec as spec ,cunits as units,nSumAmount as SumAmount  from ( ";
                string obj3 = "";
                obj3 = obj3 + cmdText + ") a  ";
                obj2 = obj2 + obj3;
                cmdText = obj2 + "  order by ID ";
            }
            else
            {
                object obj4 = "";
                obj4 = obj4 + " select cBill as  Bill,max(ID) as  FID,nOrginType as OrginType, nType as Type,max(nSubType) as  SubType,cBarcode as Barcode,sum(nAmount) as Amount   from ( ";
                string obj5 = "";
                obj5 = obj5 + cmdText + ") a group by nType,nOrginType,cBarcode,cBill ";
                obj4 = obj4 + obj5;
                cmdText = obj4 + "  order by cBill,nType,nOrginType,cBarcode ";
            }
            return ClsGlobal.objTempDataConnect.DataQuery(cmdText);
        }

        /// <summary>
        /// Writes one file per bill, named ssFileSaveDir + '\' + type prefix + bill + ".txt", so
        /// type 1 with bill "B7" gives "THB7.txt"; an i outside 0 to 4 leaves the prefix empty.
        /// Rows must be sorted by Bill, because a bill that comes back after another bill reopens
        /// its file and overwrites it.
        /// </summary>
        public bool ExportTextEX(int i, DataTable dtData)
        {
            string str = string.Empty;
            int num = i;
            switch (num)
            {
                case 0:
                    str = "SH";
                    break;

                case 1:
                    str = "TH";
                    break;

                case 2:
                    str = "PS";
                    break;

                case 3:
                    str = "PD";
                    break;

                case 4:
                    str = "PF";
                    break;
            }
            // The first row's Bill opens the first file. With an empty table the file name is the
            // prefix alone, such as "SH.txt", and the file stays empty.
            string str2 = string.Empty;
            foreach (DataRow row in dtData.Rows)
            {
                str2 = row["Bill"].ToString();
                break;
            }
            string str3 = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir + @"\" + str + str2 + ".txt";
            // This writer is opened outside the try, so a failure here reaches the caller as an
            // exception instead of a false result.
            StreamWriter writer = new StreamWriter(str3, false);
            try
            {
                string str4;
                int num2;
                string str5 = string.Empty;
                string str6 = string.Empty;
                num2 = 0;
                foreach (DataRow row2 in dtData.Rows)
                {
                    str4 = string.Empty;
                    num2 = 0;
                    if (str2 != row2["Bill"].ToString())
                    {
                        writer.Flush();
                        writer.Close();
                        str2 = row2["Bill"].ToString();
                        str3 = DBAccess.BRATANIA.ClsGlobal.ssFileSaveDir + @"\" + str + str2 + ".txt";
                        writer = new StreamWriter(str3, false);
                    }
                    str5 = row2["Bill"].ToString();
                    num2++;
                    str5 = row2["Barcode"].ToString();
                    str4 = str4 + str5 + ",";
                    num2++;
                    // Each line is "Barcode,Amount", with Amount written as its stored text; the
                    // parse neither changes the value nor stops the row.
                    str5 = row2["Amount"].ToString();
                    try
                    {
                        double.Parse(str5);
                    }
                    catch
                    {
                    }
                    str4 = str4 + str5;
                    num2++;
                    writer.WriteLine(str4);
                }
            }
            catch (Exception exception)
            {
                ClsFormInfo.LogError(exception);
                return false;
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
            return true;
        }
    }
}
