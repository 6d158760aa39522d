/*
 * Deletes and queries inventory data by building SQL text from a base clause plus optional
 * filters. Local work goes through ClsGlobal.objTempDataConnect, and remote reads go through
 * ClsGlobal.objDataConnect with SQL supplied by ClsFileFormatControl. Each filter is added as "and
 * ..." after "where 1=1", so any mix of them can be left out. Goods results from the local store
 * are re-sorted in memory by getOrderGoods, using helper columns that the goods SELECT adds. The
 * getDatas and getGoodsData entry points pick the local or remote path from the isLocal flag.
 */
using System;

using DBAccess.BRATANIA;

using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;

namespace Control.STK
{
    /// <summary>数据操作控制类，主要实现数据的查询与删除</summary>
    public class ClsDataOPControl
    {

        #region 数据列表配置控制

        #region 数据删除

        public bool DeleteData(string filetype)
        {
            // Without a where clause this removes every row of the table named by filetype.
            string strCommand = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(strCommand);
            // Returns true whatever DataExecute reports.
            return true;
        }


        public bool DeleteData(int datatype, string filetype)
        {
            // Only rows whose DataType equals the given number, passed through
            // ClsCommon.GetSqlString as text, are removed.
            string strCommand = "delete from  " + filetype + " where DataType=" + ClsCommon.GetSqlString(datatype.ToString());
            ClsGlobal.objTempDataConnect.DataExecute(strCommand);
            return true;
        }

        /// <summary>
        /// 删除物品资料
        /// </summary>
        public int DeleteGoodsinfoData(string barcode, string selfID, string lotNo)
        {
            // Because the clause starts with "where 1=1", each optional filter below can begin
            // with "and". If every argument is empty, the whole Goods table is deleted.
            string strCommand = "delete from Goods where 1=1 ";
            // An empty string skips the filter. A null argument throws NullReferenceException at
            // Length.
            if (barcode.Length > 0)
            {
                // A barcode argument matches either the barcode column or the goods ID column, so
                // one scanned code can find an item by either.
                strCommand = strCommand + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                strCommand = strCommand + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                strCommand = strCommand + "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            // Returns whatever count DataExecute reports.
            return ClsGlobal.objTempDataConnect.DataExecute(strCommand);
        }
        /// <summary>
        /// 删除数据资料
        /// </summary>
        public int DeleteDatasinfoData(string filetype, string selectfield, string selectvalue)
        {
            // Passing string.Empty for barcode, ID, lot and bill turns those filters off, leaving
            // only the field/value pair.
            return DeleteDatasinfoData(filetype, string.Empty, string.Empty, string.Empty, string.Empty, selectfield, selectvalue);
        }
        public int DeleteDatasinfoData(string filetype, string barcode, string selfID, string lotNo, string bill, string selectfield, string selectvalue)
        {
            string strCommand = "delete from " + filetype + " where 1=1 ";
            if (barcode.Length > 0)
            {
                strCommand = strCommand + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                strCommand = strCommand + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                strCommand = strCommand + "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            if (bill.Length > 0)
            {
                strCommand = strCommand + "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }
            // The field name goes into the SQL as written, and only the value goes through
            // GetSqlString. The condition is added only when both are non-empty.
            if (selectfield.Length > 0 && selectvalue.Length > 0)
            {
                strCommand = strCommand + "and " + selectfield + "=" + ClsCommon.GetSqlString(selectvalue);
            }

            return ClsGlobal.objTempDataConnect.DataExecute(strCommand);
        }

        #endregion
        #region 取得本地资料
        public DataTable getGoodsinfoData(string barcode, string selfID, string lotNo)
        {
            // The extra columns give getOrderGoods its sort keys. barcodeflag and IDFlag start as
            // copies of cbarcode and cgoodsID, and barcodelen and IDlen hold their lengths.
            string strCommand = "select a.*,len(cbarcode) as barcodelen,cbarcode as barcodeflag,len(cgoodsID) as IDlen,cgoodsID as IDFlag from Goods a where 1=1 ";
            if (barcode.Length > 0)
            {
                strCommand = strCommand + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                strCommand = strCommand + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                strCommand = strCommand + "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            // 取得选择配置项
            if (ClsGlobal.defaultSelectDataSetting) //是否用默认设定
            {
                ClsFileFormatControl objfile = new ClsFileFormatControl();
                DataTable tb = objfile.getFileFormat(ClsFileFormatControl.FILEGOODS);
                strCommand += objfile.getSelectCon(ClsFileFormatControl.FILEGOODS, tb, true);
            }

            // Sorting by length first puts shorter codes ahead. For example, "9", "10" and "100"
            // come out in that order instead of "10", "100", "9".
            strCommand += " order by len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";
            DataTable dtbl = ClsGlobal.objTempDataConnect.DataQuery(strCommand);
            // The query result passes through getOrderGoods, so callers may receive a new table
            // rather than the one queried.
            return getOrderGoods(dtbl);
        }
        /// <summary>
        /// 对物品进行排序，存在多条码的物品重新进行排序
        /// </summary>
        private DataTable getOrderGoods(DataTable dt)
        {
            // If no row has a '-' in its barcode key, the table keeps the database order and is
            // returned unchanged.
            DataRow[] dr = dt.Select("barcodeflag like '%-%' ");
            if (dr.Length == 0) return dt;

            //将-替换为, 
            foreach (DataRow r in dt.Rows)
            {
                // Only the sort key barcodeflag changes, so cbarcode keeps its '-'. The swap keeps
                // the same length, so barcodelen still matches.
                if (r["barcodeflag"].ToString().IndexOf("-") >= 0)
                    r["barcodeflag"] = r["barcodeflag"].ToString().Replace("-", ",");
            }
            // An empty filter selects every row, sorted in memory by the four helper columns. This
            // follows the SQL order pattern but uses the edited keys.
            dr = dt.Select("", "barcodelen,barcodeflag,IDlen,IDFlag ");
            DataTable dtp = new DataTable();
            DataColumn dc = null;
            // Only name, type and caption are copied for each column. Constraints, keys and
            // expressions are not carried into the new table.
            foreach (DataColumn d in dt.Columns)
            {
                dc = new DataColumn();
                dc.ColumnName = d.ColumnName;
                dc.DataType = d.DataType;
                dc.Caption = d.Caption;
                dtp.Columns.Add(dc);
            }
            DataRow drp = null;
            foreach (DataRow r in dr)
            {
                drp = dtp.NewRow();
                // Values are copied by position, which relies on dtp having the same column order
                // as dt.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    drp[i] = r[i];
                }
                dtp.Rows.Add(drp);
            }

            return dtp;
        }
        /// <summary>
        /// 返回数据SQL语句
        /// </summary>
        public string getDatasinfoSQL(string filetype, string barcode, string selfID, string lotNo, string bill, string selectfield, string selectvalue)
        {
            string strCommand = string.Empty;
            // Only the Goods table gets the alias and helper columns that getOrderGoods needs.
            // Other tables use a plain select *.
            if (filetype.Equals(ClsFileFormatControl.FILEGOODS))
            {
                strCommand = "select a.*,len(cbarcode) as barcodelen,cbarcode as barcodeflag,len(cgoodsID) as IDlen,cgoodsID as IDFlag from " + filetype + " a where 1=1 ";
            }
            else
            {
                strCommand = "select * from " + filetype + " where 1=1 ";
            }

            if (barcode.Length > 0)
            {
                strCommand = strCommand + "and (cbarcode=" + ClsCommon.GetSqlString(barcode) + " or cgoodsID=" + ClsCommon.GetSqlString(barcode) + ") ";
            }
            if (selfID.Length > 0)
            {
                strCommand = strCommand + "and cgoodsID=" + ClsCommon.GetSqlString(selfID);
            }
            if (lotNo.Length > 0)
            {
                strCommand = strCommand + "and cBatch=" + ClsCommon.GetSqlString(lotNo);
            }
            if (bill.Length > 0)
            {
                strCommand = strCommand + "and cBillNo=" + ClsCommon.GetSqlString(bill);
            }
            if (selectfield.Length > 0 && selectvalue.Length > 0)
            {
                strCommand = strCommand + "and " + selectfield + "=" + ClsCommon.GetSqlString(selectvalue);
            }

            // 取得选择配置项
            if (ClsGlobal.defaultSelectDataSetting) //是否用默认设定
            {
                ClsFileFormatControl objfile = new ClsFileFormatControl();
                DataTable tb = objfile.getFileFormat(filetype);
                strCommand += objfile.getSelectCon(filetype, tb, true);
            }

            // The order by is picked by comparing filetype with each constant. A table matching
            // none of them gets no order by. Bills sort by bill number first, then by code as
            // goods do.
            if (filetype.Equals(ClsFileFormatControl.FILEGOODS))
            {
                strCommand += " order by len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";
            }
            if (filetype.Equals(ClsFileFormatControl.FILEBILLS))
            {
                strCommand += " order by cBillNo,len(cbarcode),cbarcode,len(cgoodsID),cgoodsID ";
            }
            if (filetype.Equals(ClsFileFormatControl.FILEUSERS))
            {
                strCommand += " order by cuserID ";
            }
            if (filetype.Equals(ClsFileFormatControl.FILEVENDOR))
            {
                strCommand += " order by cvendorID ";
            }
            if (filetype.Equals(ClsFileFormatControl.FILECUSTOMER))
            {
                strCommand += " order by ccustomerID ";
            }
            if (filetype.Equals(ClsFileFormatControl.FILESTOCK))
            {
                strCommand += " order by cstorageID ";
            }

            // The string is never empty here.
            return strCommand;
        }

        /// <summary>
        /// 盘点差异查询
        /// </summary>
        public string getDatasinfoSQL(string filetype)
        {
            string strCommand = string.Empty;
            // This is an Access-style query: IIf and one-argument isnull replace missing values
            // with 0. The filetype argument is not used. Difference is book stock minus counted
            // amount. For example, famount 10 and Amount 7 give 3, and a goods row with no scan
            // match gives 10.
            strCommand = "SELECT "
+"g.cgoodsID AS 物品编码, "
+"g.cbarcode AS 物品条码, "
+"g.cgoodsname AS 物品名称, "
+"g.cspec AS 规格, "
+"g.cunits AS 单位, "
+"g.foutprice_1 AS 售价, "
+"g.famount AS 原有库存, "
+"IIf(isnull(s.Amount),0,s.Amount) AS 盘点数量, "
+"(IIf(isnull(g.famount),0,g.famount)-IIf(isnull(s.Amount),0,s.Amount)) AS 差异 "
+"FROM Goods g "

//物品的规范是：当条码和ID都存在时，分别做每个再求共，当只有条码时，只有条码那行有信息，当只有id时，只有id那行有信息。
+" LEFT JOIN qryScanInfoSum2 s ON (g.cgoodsID=s.selfid And g.cbarcode=s.barcode) "
 + " or (g.cgoodsID=s.selfid And (g.cbarcode is null  and s.barcode='')) or (g.cbarcode=s.barcode And (g.cgoodsID is null and s.selfid =''))";
            return strCommand;
        }
        public DataTable getDatasinfoData(string filetype, string barcode, string selfID, string lotNo, string bill, string selectfield, string selectvalue)
        {
            string strCommand = getDatasinfoSQL(filetype, barcode, selfID, lotNo, bill, selectfield, selectvalue);
            if (strCommand.Length == 0) return null;
            DataTable dtbl = ClsGlobal.objTempDataConnect.DataQuery(strCommand);
            // Only goods results are re-sorted, since only their SELECT has the helper columns.
            if (filetype.Equals(ClsFileFormatControl.FILEGOODS)) return getOrderGoods(dtbl);
            return dtbl;
        }

        /// <summary>
        /// 盘点差异
        /// </summary>
        public DataTable getDatasinfoData(string filetype)
        {
            string strCommand = getDatasinfoSQL(filetype);
            if (strCommand.Length == 0) return null;
            DataTable dtbl = ClsGlobal.objTempDataConnect.DataQuery(strCommand);
            // The difference query has no barcodeflag column, so getOrderGoods is skipped for its
            // result.
            if (filetype.Equals(ClsFileFormatControl.FILEGOODS) && dtbl.Columns.Contains("barcodeflag")) return getOrderGoods(dtbl);
            return dtbl;
        }
        #endregion
        #region 取得数据库资料
        public DataTable getDBGoodsinfoData(string barcode, string selfID, string lotNo)
        {
            ClsFileFormatControl objFile = new ClsFileFormatControl();
            string strCommand = objFile.getGOODSSQLCommand(barcode, selfID, lotNo);
            if (strCommand.Length == 0) return null;
            // The remote connection returns a DataSet. A null result or one with no tables becomes
            // null, otherwise the first table is returned.
            DataSet objData = ClsGlobal.objDataConnect.DataQuery(strCommand);
            if (objData == null || objData.Tables.Count == 0) return null;
            return objData.Tables[0];
        }

        public DataTable getDBconLots(string barcode, string selfID)
        {
            ClsFileFormatControl objFile = new ClsFileFormatControl();
            string strCommand = objFile.getconLOTSSQLCommand(barcode, selfID);
            if (strCommand.Length == 0) return null;
            DataSet objData = ClsGlobal.objDataConnect.DataQuery(strCommand);
            if (objData == null || objData.Tables.Count == 0) return null;
            return objData.Tables[0];
        }

        public DataTable getDBDatasinfoData(string filetype, string barcode, string selfID, string lotNo, string bill, string selectfield, string selectvalue)
        {
            ClsFileFormatControl objFile = new ClsFileFormatControl();
            // The last argument to getDATASSQLCommand is passed as 0 on this path.
            string strCommand = objFile.getDATASSQLCommand(filetype, barcode, selfID, lotNo, bill, selectfield, selectvalue, 0);
            if (strCommand.Length == 0) return null;
            DataSet objData = ClsGlobal.objDataConnect.DataQuery(strCommand);
            if (objData == null || objData.Tables.Count == 0) return null;
            return objData.Tables[0];
        }

        public DataTable getDBconGoods(string barcode, string selfID)
        {
            ClsFileFormatControl objFile = new ClsFileFormatControl();
            string strCommand = objFile.getconGOODSSQLCommand(barcode, selfID);
            if (strCommand.Length == 0) return null;
            // This method and getDBconBills return null when no remote connection exists. The
            // other remote readers call DataQuery on it directly.
            if (ClsGlobal.objDataConnect == null) return null;
            DataSet objData = ClsGlobal.objDataConnect.DataQuery(strCommand);
            if (objData == null || objData.Tables.Count == 0) return null;
            return objData.Tables[0];
        }
        public DataTable getDBconBills(string bill, string barcode, string selfID)
        {
            ClsFileFormatControl objFile = new ClsFileFormatControl();
            string strCommand = objFile.getconBILLSSQLCommand(bill, barcode, selfID);
            if (strCommand.Length == 0) return null;
            if (ClsGlobal.objDataConnect == null) return null;
            DataSet objData = ClsGlobal.objDataConnect.DataQuery(strCommand);
            if (objData == null || objData.Tables.Count == 0) return null;
            return objData.Tables[0];
        }
        #endregion
        #region 取得资料
        public DataTable getGoodsData(bool isLocal, string barcode, string selfID, string lotNo)
        {
            DataTable dtb = null;
            // isLocal chooses the local store, with its in-memory sorting, or the remote database
            // through ClsFileFormatControl's SQL.
            if (isLocal)
                dtb = this.getGoodsinfoData(barcode, selfID, lotNo);
            else
                dtb = this.getDBGoodsinfoData(barcode, selfID, lotNo);
            return dtb;
        }

        /// <summary>
        /// 取得数据
        /// </summary>
        /// <param name="filetype">文件类型</param>
        /// <param name="isLocal">是否本机数据</param>
        /// <param name="selectfield">查询栏位</param>
        /// <param name="selectvalue">查询值</param>
        public DataTable getDatas(string filetype, bool isLocal, string selectfield, string selectvalue)
        {
            // Empty strings turn off the barcode, ID, lot and bill filters, so only the
            // field/value pair can filter.
            return this.getDatas(filetype, isLocal, string.Empty, string.Empty, string.Empty, string.Empty, selectfield, selectvalue);
        }
        /// <summary>
        /// 取得数据
        /// </summary>
        public DataTable getDatas(string filetype, bool isLocal)
        {
            // isLocal is ignored: this always runs the local stock-count difference query.
            return this.getDatas(filetype);
        }
        public DataTable getDatas(string filetype, bool isLocal, string barcode, string selfID, string lotNo, string bill, string selectfield, string selectvalue)
        {
            DataTable dtb = null;
            if (isLocal)
                dtb = this.getDatasinfoData(filetype, barcode, selfID, lotNo, bill, selectfield, selectvalue);
            else
                dtb = this.getDBDatasinfoData(filetype, barcode, selfID, lotNo, bill, selectfield, selectvalue);
            return dtb;
        }

        /// <summary>
        /// 盘点差异
        /// </summary>
        public DataTable getDatas(string filetype)
        {
            DataTable dtb = null;
            // Always reads from the local store through the difference query, whatever filetype
            // names.
            dtb = this.getDatasinfoData(filetype);

            return dtb;
        }
        #endregion
        #endregion
    }
}
