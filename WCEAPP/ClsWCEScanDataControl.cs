/*
 * Reads and maintains the ScanInfo table of the temporary connection by building SQL text. Filter
 * arguments use "*" to mean no filter and a negative type to mean all types, and string values are
 * wrapped by ClsCommon.GetSqlString before concatenation. Only insertDB2 writes through
 * objDataConnect instead, with SQL built by ClsFileFormatControl. The refresh methods work on rows
 * whose UpdateFlag is 'N': the two name refreshes leave that flag alone, while updateScanDataInfo
 * sets it to 'Y'. Names must therefore be refreshed before updateScanDataInfo runs, or they skip
 * the rows it has already handled.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBAccess.BRATANIA;
using Boundary.EAI;

namespace WCEAPP
{
    public class ClsWCEScanDataControl
    {
        /// <summary>
        /// Supplies the insert command for insertDB2; updateScanDataComrade creates its own
        /// instance for format lookups.
        /// </summary>
        private Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();

        /// <summary>
        /// Returns 0 on success and 2 when executing the command throws; that error is logged and
        /// not rethrown. Building the command happens outside the try, so an exception there still
        /// reaches the caller.
        /// </summary>
        public int insertDB2(DataRow row)
        {

            string strCmd = objFileFormatControl.getINSERTSQLCommand2(row);
            try
            {
                ClsGlobal.objDataConnect.DataExecute(strCmd);
            }
            catch (Exception  e )
            {
                ClsFormInfo.LogError(e);
                return 2;
            }
            return 0;
        }


        /// <summary>
        /// Each of these getters returns one distinct, sorted ScanInfo column, matching a column
        /// that GetQueryData can filter on by equality.
        /// </summary>
        public DataTable getMachineNo()
        {
            string strCmd = "select distinct MachineNo from ScanInfo order by MachineNo ";
            return ClsGlobal.objTempDataConnect.DataQuery(strCmd);
        
        }


        public DataTable getOperator()
        {
            string strCmd = "select distinct Operator from ScanInfo order by Operator ";
            return ClsGlobal.objTempDataConnect.DataQuery(strCmd);
        }

        public DataTable getComrade()
        {
            string strCmd = "select distinct Comrade from ScanInfo order by Comrade";
            return ClsGlobal.objTempDataConnect.DataQuery(strCmd);
        }

        public DataTable getStock()
        {
            string strCmd = "select distinct Storage from ScanInfo order by Storage";
            return ClsGlobal.objTempDataConnect.DataQuery(strCmd);
        }
        public DataTable getBill()
        {
            string strCmd = "select distinct BillNo from ScanInfo order by BillNo";
            return ClsGlobal.objTempDataConnect.DataQuery(strCmd);
        }

        /// <summary>
        /// Passes "*" for every string filter and statisticType 1, so the result is unsummarised
        /// detail rows limited only by type and subtype, sorted according to ordertype.
        /// </summary>
        public DataTable GetAllData(int orgintype, int orsubtype, int ordertype)
        {
            return GetQueryData("*", "*", "*", "*", "*", 1,"*", "*", "*", orgintype, orsubtype,false, ordertype, "*","*");
        }
        /// <summary>
        /// The WHERE clause is collected first, then wrapped in one of three SELECT shapes chosen
        /// by statisticType. A null string argument throws on its first Equals or Length call.
        /// </summary>
        public DataTable GetQueryData(string strFrom,string strTo, string strBarcode,string strbatch,string strOPer, int statisticType,
            string strBillno, string strColl, string strStock, int originType, int orsubtype, bool isAccurate,int ordertype,string struseflag
            , string strmachineno)
        {
            string strCondition = string.Empty;

            // A negative originType skips the type filter, and an orsubtype of 0 or less skips the
            // subtype filter, so subtype 0 cannot be selected on its own.
            if (originType >= 0)
            {
                strCondition += " and DataType = " + ClsCommon.GetSqlString(originType.ToString());
            }

            if (orsubtype > 0)
            {
                strCondition += " and SubType = " + ClsCommon.GetSqlString(orsubtype.ToString());
            }

            // Barcode, batch and machine number also ignore empty strings, but operator, bill,
            // comrade, stock and use flag skip only "*"; an empty string there filters for an
            // empty value.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                // The exact match compares the trimmed text against either Barcode or PluCode.
                // Otherwise both are substring LIKE matches, so "12" also finds "A123".
                if (isAccurate)
                {
                    strCondition += " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or PluCode=" + ClsCommon.GetSqlString(strBarcode.Trim())+")";
                }
                else
                {
                    strCondition += " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or PluCode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%")+")"; 
                }

            }
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                // Lot numbers always use a substring match, whatever isAccurate says.
                strCondition += " and LotNo like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%"); 
            }

            if (!strOPer.Equals("*"))
            {
                strCondition += " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                strCondition += " and BillNo = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                strCondition += " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                strCondition += " and Storage = " + ClsCommon.GetSqlString(strStock.Trim());
            }
        
            if (!strFrom.Equals("*"))
            {
                // strFrom and strTo are treated as date-only text. A value X becomes the bounds X
                // 00:00:00 and X 23:59:59, so both end days are included in full.
                strCondition += " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strCondition += " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                strCondition += " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (strmachineno.Length > 0 && !strmachineno.Equals("*"))
            {
                strCondition += " and MachineNo = " + ClsCommon.GetSqlString(strmachineno.Trim());
            }

            // Detail rows add the aliases Bill, ProductDate and ExpireDate. ordertype 1 sorts by
            // ID, and any other value sorts by type, code, barcode and lot.
            if (statisticType == 1)
            {

                strCondition = "select a.*, Billno as Bill,ProductDt as ProductDate, "
           + " ExpireDt as ExpireDate  from ScanInfo a   "
           + "   where 1=1 " + strCondition;
                
                if(ordertype==1 )
                    strCondition+="  order by ID ";
                else
                    strCondition+=" ORDER BY DataType, PluCode, Barcode, lotno ";
 
            }
            else if (statisticType == 0)
            {
                // Summary mode: rows are grouped by type, code, barcode, lot, bill, machine, price
                // and name. Amount and sendAmount are summed and rounded to two decimals, and
                // every other column takes its max, so rows that differ only in price or machine
                // stay separate.
                strCondition = "select * from ScanInfo where 1=1 " + strCondition;
                strCondition = " SELECT max(ID) AS FID, DataType,DataTypeName, max(DataFlag) AS DataFlag1, max(SubTypeName) AS SubTypeName1, PluCode, Barcode, lotno, Billno, MachineNo, Price, "
                    + "   round(sum(Amount),2) AS Amount1,max(Receive) AS Receive1, max(OPTime) AS OPTime1, max(ProductDt) AS ProductDate1, max(ExpireDt) AS ExpireDate1, max(Comrade) AS Comrade1, max(Operator) AS Operator1, max(Storage) AS Storage1,  "
                    + "  max(ComradeName) AS ComradeName1, max(OperatorName) AS OperatorName1,max(StorageName) AS StorageName1, max(Remark1) AS Remark11, max(Remark2) AS Remark21, max(Remark3) AS Remark31,"
                    + "max(Remark4) AS Remark41, max(Remark5) AS Remark51, max(Remark6) AS Remark61,"
                    + "max(pluname) AS pluname1, max(spec) AS spec1, max(unit) AS unit1, round(sum(sendAmount),2) AS sendAmount1, max(UseFlag) AS UseFlag1, max(UpdateFlag) AS UpdateFlag1  from ( " + strCondition;
                strCondition += ") a GROUP BY DataType,DataTypeName, PluCode, Barcode, lotno, MachineNo, Price,pluname, Billno ORDER BY DataType,  Barcode, lotno";


                // The outer select renames the aggregates back to the detail column names so
                // callers can treat both shapes alike. FID, the highest ID in a group, becomes ID,
                // so DeleteDatabyID on a summary row removes only that one record. ordertype has
                // no effect here.
                strCondition = " SELECT  FID as ID, DataType, DataTypeName,DataFlag1 as DataFlag, SubTypeName1 as SubTypeName, PluCode, Barcode, lotno, Billno,Billno as Bill, MachineNo, Price,  "
                   + "Amount1 as Amount , Receive1 as Receive, OPTime1 as OPTime, ProductDate1 as ProductDt, " 
                    + "ExpireDate1 as ExpireDt, Comrade1 as Comrade, Operator1 as Operator,Storage1 as Storage,ComradeName1 as ComradeName, OperatorName1 as OperatorName,StorageName1 as StorageName,Remark11 as Remark1, Remark21 as Remark2,Remark31 as Remark3,"
                   + "Remark41 as Remark4, Remark51 as Remark5,Remark61 as Remark6,pluname1 as pluname, spec1 as spec,unit1 as unit,sendAmount1 as sendAmount,UseFlag1 as UseFlag,UpdateFlag1 as UpdateFlag  from (" + strCondition;
                strCondition += ") b ";
 
            }
            else
            {
                // Any other statisticType also merges machines and prices. MachineNo becomes the
                // max, and Price becomes the amount-weighted average; for example, 2 at 10 and 3
                // at 20 give (20+60)/5 = 16.
                strCondition = "select * from ScanInfo where 1=1 " + strCondition;
                strCondition = " SELECT max(ID) AS FID, DataType,DataTypeName, max(DataFlag) AS DataFlag1, max(SubTypeName) AS SubTypeName1, PluCode, Barcode, lotno, Billno, max(MachineNo) as MachineNo1, round(sum(Amount*Price)/sum(Amount),2) AS Price1, "
                    + "   round(sum(Amount),2) AS Amount1,max(Receive) AS Receive1, max(OPTime) AS OPTime1, max(ProductDt) AS ProductDate1, max(ExpireDt) AS ExpireDate1, max(Comrade) AS Comrade1, max(Operator) AS Operator1, max(Storage) AS Storage1,   "
                    + " max(ComradeName) AS ComradeName1, max(OperatorName) AS OperatorName1,max(StorageName) AS StorageName1, max(Remark1) AS Remark11, max(Remark2) AS Remark21, max(Remark3) AS Remark31,"
                    + "max(Remark4) AS Remark41, max(Remark5) AS Remark51, max(Remark6) AS Remark61,max(pluname) AS pluname1, max(spec) AS spec1, max(unit) AS unit1, round(sum(sendAmount),2) AS sendAmount1, max(UseFlag) AS UseFlag1, max(UpdateFlag) AS UpdateFlag1  from ( " + strCondition;
                strCondition += ") a GROUP BY DataType,DataTypeName, PluCode, Barcode, lotno, Billno ORDER BY DataType, PluCode, Barcode, lotno";

                strCondition = " SELECT  FID as ID, DataType, DataTypeName,DataFlag1 as DataFlag, SubTypeName1 as SubTypeName, PluCode, Barcode, lotno, Billno,Billno as Bill,MachineNo1 as MachineNo,Price1 as  Price,  "
                  + "Amount1 as Amount , Receive1 as Receive, OPTime1 as OPTime, ProductDate1 as ProductDt, " 
                    + "ExpireDate1 as ExpireDt, Comrade1 as Comrade, Operator1 as Operator,Storage1 as Storage,ComradeName1 as ComradeName, OperatorName1 as OperatorName,StorageName1 as StorageName,Remark11 as Remark1, Remark21 as Remark2,Remark31 as Remark3,"
                  + "Remark41 as Remark4, Remark51 as Remark5,Remark61 as Remark6,pluname1 as pluname,spec1 as spec,unit1 as unit,sendAmount1 as sendAmount,UseFlag1 as UseFlag,UpdateFlag1 as UpdateFlag  from (" + strCondition;
                strCondition += ") b ";
            }


            return ClsGlobal.objTempDataConnect.DataQuery(strCondition);
        }


        /// <summary>
        /// The condition 1&gt;1 matches no row, so this runs a statement that deletes nothing and
        /// returns true.
        /// </summary>
        public bool DeleteFlaseData()
        {
            string strCondition = "delete from ScanInfo where 1>1 ";
            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }
        public bool DeleteAllData()
        {
            // No WHERE clause: every ScanInfo row is removed.
            string strCondition = "delete from ScanInfo  ";
            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }
        public bool UpdateQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,
            string strBillno, string strColl, string strStock, int originType, bool isAccurate, string struseflag)
        {
            // Marks matching records used by setting UseFlag to 'Y'. Like the query and delete
            // methods, a negative type means all types, but there is no subtype or machine
            // filter.
            string strCondition = "update  ScanInfo set UseFlag='Y'  where 1=1 ";
            if (originType >= 0)
                strCondition += " and DataType = " + ClsCommon.GetSqlString(originType);

            // Barcode, batch, date and flag filters follow the same rules as in GetQueryData.
            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strCondition += " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or PluCode=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strCondition += " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or PluCode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")"; 
                }
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                strCondition += " and LotNo like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");         }

            if (!strOPer.Equals("*"))
            {
                strCondition += " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                strCondition += " and BillNo = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                strCondition += " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                strCondition += " and Storage = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                strCondition += " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strCondition += " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                strCondition += " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            // The result is always true and does not tell how many rows changed.
            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }

        /// <summary>
        /// Applies the same filters as GetQueryData. A call with all "*", a negative type and
        /// subtype 0 therefore deletes the whole table.
        /// </summary>
        public bool DeleteQueryData(string strFrom, string strTo, string strBarcode, string strbatch, string strOPer,
            string strBillno, string strColl, string strStock, int originType, int orsubtype, bool isAccurate, string struseflag
            , string strmachineno)
        {
            string strCondition = "delete from ScanInfo where 1=1 ";
            if (originType >= 0)
                strCondition += " and DataType = " + ClsCommon.GetSqlString(originType.ToString());
            if (orsubtype > 0)
            {
                strCondition += " and SubType =  " + ClsCommon.GetSqlString(orsubtype.ToString());
            }

            if (strBarcode.Length > 0 && !strBarcode.Equals("*"))
            {
                if (isAccurate)
                {
                    strCondition += " and (Barcode = " + ClsCommon.GetSqlString(strBarcode.Trim()) + " or PluCode=" + ClsCommon.GetSqlString(strBarcode.Trim()) + ")";
                }
                else
                {
                    strCondition += " and (Barcode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + " or PluCode like " + ClsCommon.GetSqlString("%" + strBarcode.Trim() + "%") + ")"; 
                }
            }
            if (strbatch.Length > 0 && !strbatch.Equals("*"))
            {
                strCondition += " and LotNo like " + ClsCommon.GetSqlString("%" + strbatch.Trim() + "%");      }

            if (!strOPer.Equals("*"))
            {
                strCondition += " and Operator = " + ClsCommon.GetSqlString(strOPer.Trim());
            }
            if (!strBillno.Equals("*"))
            {
                strCondition += " and BillNo = " + ClsCommon.GetSqlString(strBillno.Trim());
            }
            if (!strColl.Equals("*"))
            {
                strCondition += " and Comrade = " + ClsCommon.GetSqlString(strColl.Trim());
            }
            if (!strStock.Equals("*"))
            {
                strCondition += " and Storage = " + ClsCommon.GetSqlString(strStock.Trim());
            }
            if (!strFrom.Equals("*"))
            {
                strCondition += " and OPtime>=" + ClsCommon.GetSqlString(strFrom + " 00:00:00");
            }
            if (!strTo.Equals("*"))
            {
                strCondition += " and OPtime<=" + ClsCommon.GetSqlString(strTo + " 23:59:59");
            }
            if (!struseflag.Equals("*"))
            {
                strCondition += " and UseFlag = " + ClsCommon.GetSqlString(struseflag.Trim());
            }
            if (strmachineno.Length > 0 && !strmachineno.Equals("*"))
            {
                strCondition += " and MachineNo = " + ClsCommon.GetSqlString(strmachineno.Trim());
            }
            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }

        public bool DeleteDatabyID(string ID)
        {
            long nID;
            // The ID is parsed first: non-numeric text returns false without touching the
            // database, and only the parsed number is put into the SQL. True does not mean a row
            // existed.
            if (!long.TryParse(ID, out nID))
                return false;
            string strCondition = "delete from ScanInfo where ID =" + nID;                  ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }
        public bool UpdateUseFlagbyID(string ID)
        {
             long nID;
             // Same parsing rule as DeleteDatabyID: text that is not a long returns false before
             // any update.
             if (!long.TryParse(ID, out nID))
                 return false;
             string strCondition = "update  ScanInfo set UseFlag='Y'  where ID =" + nID;                   ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }

        public DataTable getqryTakeStock()
        {
            // Returns every qryTakeStock row sorted by origin type, code, barcode and batch.
            string strCmd = "select * from qryTakeStock order by OrginType,SelfID,Barcode,batch ";
            return ClsGlobal.objTempDataConnect.DataQuery(strCmd);
        }

        /// <summary>
        /// 根据数据格式 处理数据到数组中。
        /// </summary>
        /// <param name="fieldlen"></param>
        /// <param name="strData"></param>
        /// <returns></returns>
        public int GetDataFormatDatas(int[] fieldlen, string strData, ref string[] values)
        {
            // For empty data or an empty width list the method returns 0 and values is left as the
            // caller passed it. A null fieldlen throws.
            if (strData == null || strData.Length == 0)
                return 0;
            if (fieldlen.Length == 0)
                return 0;
            // values is always replaced with a new array sized to the width list, so the caller's
            // previous array is discarded.
            values = new string[fieldlen.Length];

            int nCounter = 0;

            int i = 0;
            int j = 0;
            int comma = 0;
            nCounter = 0;
            comma = 0;
            // Fields are cut back to back: each one starts where the previous one ended. For
            // widths {3,5}, it reads offset 0 with length 3 and then offset 3 with length 5. Each
            // piece is trimmed, and the return value is the number of widths.
            for (i = 0; i < fieldlen.Length; i++)
            {
                j = fieldlen[i];

                string data = Control.STK.ClsBitDataControl.getSubString(strData, comma, j);
                data = data.Trim();

                values[nCounter] = data;
                comma += j;
                nCounter++;
            }

            return nCounter;
        }

        public bool DeleteGoods()
        {
            // Empties Goods, the table getGoodsinfoData reads. A later updateScanDataInfo then
            // finds no goods and falls back to barcode defaults.
            string strCondition = "delete from Goods ";
            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }
        /// <summary>
        /// 已经扫描的数据，根据代码刷新为字典表的名称。
        /// </summary>
        /// <param name="tablename">客商表的表名</param>
        /// <param name="codefieldname">代码的字段名</param>
        /// <param name="namefieldname">名称的字段名 </param>
        /// <returns></returns>
        public bool updateScanData(string tablename, string codefieldname, string namefieldname)
        {
            string strCondition;
            DataTable dtb, dtb2;
            string namevalue, codevalue;

            // The table and column names are concatenated without quoting, so they must be valid
            // identifiers. Each distinct code is looked up once, the first matching name is used,
            // and codes with no match keep their current name.
            strCondition = @" select distinct " + codefieldname + "  from ScanInfo where UpdateFlag='N' and " + codefieldname + " is not null ";
            dtb = ClsGlobal.objTempDataConnect.DataQuery(strCondition);
            if (dtb.Rows.Count > 0)
            {
                foreach (DataRow row in dtb.Rows)
                {
                    codevalue = row[codefieldname].ToString();
                    strCondition = " select name  from " + tablename + " where code= " + ClsCommon.GetSqlString(codevalue);

                    dtb2 = ClsGlobal.objTempDataConnect.DataQuery(strCondition);
                    if (dtb2.Rows.Count > 0)
                    {
                        namevalue = dtb2.Rows[0]["name"].ToString();


                        strCondition = " update ScanInfo set " + namefieldname + "=" + ClsCommon.GetSqlString(namevalue)
                             + " where UpdateFlag='N' and " + codefieldname + "= " + ClsCommon.GetSqlString(codevalue);
                        ClsGlobal.objTempDataConnect.DataExecute(strCondition);
                    }

                }

            }

            return true;
        }

        /// <summary>
        /// 已经扫描的数据，根据代码刷新客户供应商的名称，按照数据类型和子类型确定客商表。
        /// </summary>
        /// <param name="codefieldname">代码的字段名</param>
        /// <param name="namefieldname">名称的字段名 </param>
        /// <returns></returns>
        public bool updateScanDataComrade(string codefieldname, string namefieldname)
        {
            string strCondition;
            string tablename = string.Empty;
            string namevalue, codevalue;
            DataTable dtb = null, dtb2, dtb3;
                               int nDataType = -1;
            int nSubType = -1;
            // When defaultCustomer equals defaultCustomerLORDEFEN, every code is looked up in
            // Customer whatever its type or subtype.
            if (ClsGlobal.defaultCustomer.Equals(ClsGlobal.defaultCustomerLORDEFEN))
            {
                strCondition = " select distinct  " + codefieldname + "  from ScanInfo where UpdateFlag='N' and " + codefieldname + " is not null ";
                dtb = ClsGlobal.objTempDataConnect.DataQuery(strCondition);
                if (dtb.Rows.Count > 0)
                {
                    foreach (DataRow row in dtb.Rows)
                    {
                        codevalue = row[codefieldname].ToString();
                        tablename = "Customer";
                        strCondition = " select name  from " + tablename + " where code= " + ClsCommon.GetSqlString(codevalue);

                        // dtb is reused for the lookup result. foreach evaluated dtb.Rows once
                        // before the loop, so iteration still walks the original distinct codes.
                        dtb = ClsGlobal.objTempDataConnect.DataQuery(strCondition);
                        if (dtb.Rows.Count > 0)
                        {
                            namevalue = dtb.Rows[0]["name"].ToString();


                            strCondition = " update ScanInfo set " + namefieldname + "=" + ClsCommon.GetSqlString(namevalue)
                                + " where UpdateFlag='N'   and " + codefieldname + "= " + ClsCommon.GetSqlString(codevalue);
                            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
                        }

                    }

                }
            }
            else
            {
                // Rows are sorted by type and subtype so the table choice can be looked up once
                // per pair and reused for the following rows of that pair.
                strCondition = " select distinct DataType,SubType, " + codefieldname + "  from ScanInfo where UpdateFlag='N' and " + codefieldname + " is not null order by DataType,SubType ";
                dtb3 = ClsGlobal.objTempDataConnect.DataQuery(strCondition);
               
                //通过flag判断单据类型
               
                Control.STK.ClsFileFormatControl objFileFormatControl = new Control.STK.ClsFileFormatControl();
                if (dtb3.Rows.Count > 0)
                {
                    nDataType = -1;
                    nSubType = -1;

                    string eq = string.Empty;
                    foreach (DataRow row in dtb3.Rows)
                    {
                        codevalue = row[codefieldname].ToString();
                        // Parsing throws if DataType or SubType is null or not an integer.
                        int nDatatype = int.Parse(row["DataType"].ToString());
                        int nSubtype = int.Parse(row["SubType"].ToString());
                        // The format lookup runs only when the pair changes; for pairs (1,0),
                        // (1,0), (3,0) it runs twice. dtb3 is overwritten with the format result,
                        // but the loop keeps enumerating the rows it started with.
                        if (!nDatatype.Equals(nDataType) || !nSubtype.Equals(nSubType))
                        {                       
                            //根据类型判断读取什么表
                            dtb3 = objFileFormatControl.getFileFormatShowTitle(Control.STK.ClsFileFormatControl.TYPESHOWTITLE, nDatatype,nSubtype);
                            // With no format row, the row is skipped and the cached pair is not
                            // updated, so the next row of the same pair repeats the lookup.
                            if (dtb3 == null || dtb3.Rows.Count == 0)
                                continue;
                            eq = dtb3.Rows[0]["showcomrade"].ToString();
                            // A showcomrade value of "1" selects Vendor; anything else, including
                            // an empty value, selects Customer.
                            if (eq.Equals("1"))
                            {
                                tablename = "Vendor";
                            }
                            else
                            {
                                tablename = "Customer";
                            }
                            nDataType = nDatatype;
                            nSubType = nSubtype;
                        }

                        strCondition = " select name  from " + tablename + " where code= " + ClsCommon.GetSqlString(codevalue);
                        dtb = ClsGlobal.objTempDataConnect.DataQuery(strCondition);
                        if (dtb.Rows.Count > 0)
                        {
                            namevalue = dtb.Rows[0]["name"].ToString();


                            // The update is restricted to the row's type and subtype, because the
                            // same code may resolve to a vendor for one pair and to a customer for
                            // another.
                            strCondition = " update ScanInfo set " + namefieldname + "=" + ClsCommon.GetSqlString(namevalue)
                                + " where UpdateFlag='N' and DataType=" + ClsCommon.GetSqlString(nDatatype.ToString()) + "and SubType=" + ClsCommon.GetSqlString(nSubtype.ToString())
                                + "  and " + codefieldname + "= " + ClsCommon.GetSqlString(codevalue);
                            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
                        }

                    }

                }

            }
            return true;
        }
        /// <summary>
        /// 已扫描的数据，条码，代码，名称已经有的数据，用字典表的数据等补充这些数据
        /// </summary>
        /// <returns></returns>
        public bool updateScanDataInfo()
        {
            //找出部分为null的维，在回调数据字典维的名称
            DataTable dtb = GetNullScanInfoData();
            // Each distinct pending (PluCode, Barcode) pair gets one Goods lookup and one update.
            // That update fills the name, spec and unit, fills PluCode only where it is empty, and
            // sets UpdateFlag to 'Y'.
            if (dtb.Rows.Count > 0)
            {
                DataTable dtb2;
                string barcode, spec, unit, Qbarcode, selfid, pluname, sefid;
                double stockqty;
                foreach (DataRow row in dtb.Rows)
                {
                    barcode = row["Barcode"].ToString();
                    
                    selfid = row["PluCode"].ToString();
                   
                    // When several goods match, only the first row returned is used.
                    dtb2 = getGoodsinfoData(selfid, barcode);
                    if (dtb2.Rows.Count > 0)
                    {
                        sefid = dtb2.Rows[0]["PluCode"].ToString();
                        pluname = dtb2.Rows[0]["PluName"].ToString();
                        Qbarcode = dtb2.Rows[0]["barcode"].ToString();
                        spec = dtb2.Rows[0]["spec"].ToString();
                        unit = dtb2.Rows[0]["unit"].ToString();
                        string strqty = dtb2.Rows[0]["amount"].ToString();
                        try
                        {
                            stockqty = double.Parse(strqty);
                        }
                        catch
                        {
                            stockqty = 0;
                        }

                        // A goods row with an empty code falls back to the scanned barcode as the
                        // code.
                        if (sefid.Length == 0)
                            sefid = barcode;
                        if (Qbarcode.Length == 0)
                            Qbarcode = barcode;
                    }
                    else
                    {
                        // Without a matching good, the code defaults to the barcode and the
                        // descriptive fields become empty. The rows are still marked 'Y', so they
                        // are not retried later.
                        sefid = barcode;
                        Qbarcode = barcode;
                        pluname = string.Empty;
                        spec = string.Empty;
                        unit = string.Empty;
                        stockqty = 0;
                    }
                    UpdateNullScanInfo(barcode, selfid, Qbarcode,sefid, pluname, spec, unit, stockqty);
                }
            }
            return true;
        }


        private DataTable GetNullScanInfoData()
        {
            // DataRow.ToString turns a database null into an empty string, so null and empty codes
            // or barcodes are handled the same way downstream.
            string strCondition = " select distinct PluCode,Barcode  from ScanInfo where UpdateFlag='N' ";
            return ClsGlobal.objTempDataConnect.DataQuery(strCondition);
        }

        private DataTable getGoodsinfoData(string selfid, string barcode)
        {
            string strWhere = "select  * from Goods where 1=1 ";
            // Both values present means both must match. A code alone matches on PluCode. Every
            // other case matches on Barcode, including the case where both are empty, which
            // searches for an empty barcode.
            if (barcode.Length > 0 && selfid.Length > 0)
            {
                strWhere += "and (Barcode=" + ClsCommon.GetSqlString(barcode) + " and PluCode=" + ClsCommon.GetSqlString(selfid) + ") ";
            }
            else if (selfid.Length > 0 && barcode.Length == 0)
            {
                strWhere += "and PluCode=" + ClsCommon.GetSqlString(selfid);
            }
            else
            {
                strWhere += "and Barcode=" + ClsCommon.GetSqlString(barcode);
            }
            return ClsGlobal.objTempDataConnect.DataQuery(strWhere);
        }
        private bool UpdateNullScanInfo(string querybarcode, string queryselfid, string Qbarcode, string sefid, string pluname, string spec, string unit,double stockqty)
        {
            string strCondition;

            // PluCode is replaced only where it is null or empty, while PluName, spec and unit are
            // always overwritten, even with empty strings.
            strCondition = @" update  ScanInfo set UpdateFlag='Y', PluCode = IIf(PluCode is null or PluCode='',"+ClsCommon.GetSqlString(sefid) + ",PluCode) ,PluName=" + ClsCommon.GetSqlString(pluname)
                + ",spec=" + ClsCommon.GetSqlString(spec) + ",unit=" + ClsCommon.GetSqlString(unit);

            // With a barcode, the update hits pending rows with that barcode whose PluCode is null
            // or equals the queried code. Without one, it hits rows with no barcode. For the pair
            // (code "", barcode "B1"), this covers rows with barcode B1 whose PluCode is null or
            // empty.
            if (querybarcode.Length > 0)
            {
                strCondition += " where UpdateFlag='N' and Barcode= " + ClsCommon.GetSqlString(querybarcode) + "and (PluCode is null or PluCode= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            else
            {
                strCondition += " where UpdateFlag='N' and (Barcode is null or Barcode='') and (PluCode is null or PluCode= " + ClsCommon.GetSqlString(queryselfid) + ") ";
            }
            ClsGlobal.objTempDataConnect.DataExecute(strCondition);
            return true;
        }
    }
}
