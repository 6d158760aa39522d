/*
 * Moves store data between dBase/FoxPro table files and a local working database, and turns that
 * database into binary record files. The ImportDBF* methods and ImportPFPrices each read one DBF
 * table from ClsGlobal.ssFileSendDir over OLE DB, empty the target table named by filetype, then
 * insert one row per kept source row through ClsGlobal.objTempDataConnect. The get*File methods
 * query that same database through getCollaboratorinfoData, geBillDatainfoData or
 * getGoodsinfoData. They write records packed into 4096-byte blocks, with four-byte numbers high
 * byte first, strings in the system default code page, and prices and quantities scaled by 100.
 * getOrg, setOrg and SelectOrg keep the current store code in the one-row Bill table, and
 * geBillDatainfoData filters bills by that code. getHXTypeName and update turn a numeric bill type
 * into its display name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;

using System.Data;
using System.Data.OleDb;

using DBAccess;
using Boundary;
using Boundary.EAI;
using Entity;
using Entity.STK;
using DBAccess.BRATANIA;

namespace Control.STK {
    /// <summary>
    /// Declares no fields of its own. Every method works through ClsGlobal's connection and
    /// directory settings, so the exports read whatever the imports and setOrg last left in the
    /// working database.
    /// </summary>
    public class ClsHXDataControl3 : ClsDataOPControl {

        /// <summary>
        /// Replaces the contents of table filetype with the rows of DBF table filename, mapping
        /// thirteen source columns onto goods columns. Returns true only when the read completes
        /// and every insert reports at least one affected row. An empty source file leaves the
        /// table empty and still returns true.
        /// </summary>
        public bool ImportDBFGOODS(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            double value;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            // i starts at 1, so the DoEvents call fires on the 100th, 200th and later rows.
            int i = 1;
            try {
                // Jet's dBase driver treats the folder in Data Source as the database, so filename
                // names a table file inside ClsGlobal.ssFileSendDir.
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                     + ClsGlobal.ssFileSendDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                // Open failures, such as a missing folder, are caught below and return false
                // before anything is deleted.
                conn.Open();
                OleDbCommand oleDbCommand = conn.CreateCommand();
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                // The target table is cleared only after the source opens and the query runs, so
                // an unreadable file leaves the old rows in place. A failure later in the loop
                // leaves only the rows inserted so far.
                String sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                // The column order here must match the value order built below: OrgCode, PluCode,
                // BarCode, PluName, Spec, Unit, OJPrice, PsPrice, PfPrice, JPrice, Price, Counts,
                // ItemCnt. cvender and corigin receive the JPrice and Price numbers as text, which
                // getGoodsFileIndexHX later parses back as numbers.
                sql_head = "Insert into " + filetype + " (cstock,cgoodsID, cbarcode, cgoodsname, cspec, cunits, finprice, foutprice_1, foutprice_2,cvender,corigin, famount, cremark) ";

                // Each row is inserted by its own statement with no transaction, so a failure
                // partway keeps the earlier rows.
                while (reader.Read()) {
                    if (i % 100 == 0) {
                        // Pumping the message queue every 100 rows keeps the form responsive
                        // during a long import, but it also lets other UI events run in the middle
                        // of this loop.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    data = reader["OrgCode"].ToString();
                    // The first value is assigned with = rather than +=, which resets sql_value
                    // for each row.
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["PluCode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["BarCode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["PluName"].ToString();
                    // Only the name and spec are trimmed; the codes and barcode keep any padding
                    // the driver returns.
                    data = data.Trim();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["Spec"].ToString();
                    data = data.Trim();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["Unit"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["OJPrice"].ToString();
                    try {
                        // A field that does not parse becomes 0 instead of aborting the row. An
                        // empty field, or DBNull, whose ToString() is empty, also becomes 0.
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    // This value is passed as a double, unlike JPrice, Price and ItemCnt below,
                    // which are passed as the text from value.ToString().
                    sql_value += "," + ClsCommon.GetSqlString(value);

                    data = reader["PsPrice"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    sql_value += "," + ClsCommon.GetSqlString(value);

                    data = reader["PfPrice"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    sql_value += "," + ClsCommon.GetSqlString(value);

                    data = reader["JPrice"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    // JPrice is normalised through double and back to text. In a culture using a
                    // dot, " 12.50" is stored as "12.5" in cvender.
                    data = value.ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["Price"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    data = value.ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["Counts"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    sql_value += "," + ClsCommon.GetSqlString(value);

                    data = reader["ItemCnt"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        // Unlike the other numeric fields, an unparsable ItemCnt defaults to 1.
                        // getGoodsFileIndexHX likewise treats an empty cremark as 1.
                        value = 1;
                    }
                    data = value.ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    sql = sql_head + "values ( " + sql_value + ")";

                    // The DataExecute result is read as an affected-row count. Zero or less marks
                    // the row as failed, but the loop goes on with the next row.
                    if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                        nfalures++;
                    } else {
                        nsucces++;
                    }
                    i++;
                }
            } catch (Exception ex) {

                // Any exception, including a column name the reader does not have, is logged and
                // reported as false. Rows already inserted stay in the table.
                ClsFormInfo.LogError(ex);
                return false;
            } finally {
                // The state check avoids closing a connection that never opened.
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            // One failed insert makes the whole import report false, even though the other rows
            // remain in the table.
            if (nfalures > 0) return false;
            return true;
        
        }

        /// <summary>
        /// Follows the same clear-then-insert pattern as ImportDBFGOODS, but uses the Visual FoxPro
        /// OLE DB provider. It copies VCode and the trimmed VName into cvendorID and cvendorname.
        /// </summary>
        public bool ImportDBFVender(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            int i = 1;
            try {
                //使用OLEDB的连接字符串连接到dbf文件（即表所在的路径） 
                conn.ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;

                conn.Open();

                OleDbCommand oleDbCommand = conn.CreateCommand();
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                // As in the goods import, the target is emptied only after the source query has
                // opened.
                string sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                sql_head = "Insert into " + filetype + " (cvendorID,cvendorname) ";

                while (reader.Read()) {
                    if (i % 100 == 0) {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    data = reader["VCode"].ToString();
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["VName"].ToString();
                    data = data.Trim();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    sql = sql_head + "values ( " + sql_value + ")";

                    // A statement affecting no rows is counted as a failure and makes the method
                    // return false at the end.
                    if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                        nfalures++;
                    } else {
                        nsucces++;
                    }
                    i++;
                }
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                return false;
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            if (nfalures > 0) return false;
            return true;
        
        }
        /// <summary>
        /// Uses the same pattern with the FoxPro provider. CCode and the trimmed CName go into
        /// ccustomerID and ccustomername, which getCollaboratorinfoData later reads back from
        /// CUSTOMER with Flag 1.
        /// </summary>
        public bool ImportDBFCustomer(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            int i = 1;
            try {
                //使用OLEDB的连接字符串连接到dbf文件（即表所在的路径） 
                conn.ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;

                conn.Open();

                OleDbCommand oleDbCommand = conn.CreateCommand();
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                string sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                sql_head = "Insert into " + filetype + " (ccustomerID,ccustomername) ";

                while (reader.Read()) {
                    if (i % 100 == 0) {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    data = reader["CCode"].ToString();
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["CName"].ToString();
                    data = data.Trim();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    sql = sql_head + "values ( " + sql_value + ")";

                    if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                        nfalures++;
                    } else {
                        nsucces++;
                    }
                    i++;
                }
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                return false;
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            if (nfalures > 0) return false;
            return true;

        }
        /// <summary>
        /// Copies ORGCODE, ORGNAME and ORGTYPE into cstorageID, cstoragename and cremark through
        /// the Jet dBase driver. getCollaboratorinfoData reads the same two ID/name columns from
        /// Stock with Flag 2.
        /// </summary>
        public bool ImportDBFOrg(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            int i = 1;
            try {
                //使用OLEDB的连接字符串连接到dbf文件（即表所在的路径） 
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                     + ClsGlobal.ssFileSendDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                conn.Open();

                OleDbCommand oleDbCommand = conn.CreateCommand();
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                string sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                sql_head = "Insert into " + filetype + " (cstorageID,cstoragename,cremark) ";

                while (reader.Read()) {
                    if (i % 100 == 0) {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    data = reader["ORGCODE"].ToString();
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["ORGNAME"].ToString();
                    data = data.Trim();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    // ORGTYPE is kept as trimmed text in cremark. SelectOrg reads the same field
                    // straight from the DBF to decide orgtype.
                    data = reader["ORGTYPE"].ToString();
                    data = data.Trim();
                    sql_value += "," + ClsCommon.GetSqlString(data);


                    sql = sql_head + "values ( " + sql_value + ")";

                    if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                        nfalures++;
                    } else {
                        nsucces++;
                    }
                    i++;
                }
            } catch (Exception ex) {
                ClsFormInfo.LogError(ex);
                return false;
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            if (nfalures > 0) return false;
            return true;

        }
        /// <summary>
        /// Loads stock-count lines through the FoxPro provider. pdno, orgcode, plucode, barcode and
        /// counts fill cBillNo, cstock, cgoodsID, cbarcode and famount, and an unparsable count is
        /// stored as 0.
        /// </summary>
        public bool ImportDBFCount(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            double value;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            int i = 1;
            try {
                conn.ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;

                conn.Open();
                OleDbCommand oleDbCommand = conn.CreateCommand();
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                String sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                sql_head = "Insert into " + filetype + " (cBillNo,cstock,cgoodsID,cbarcode,famount) ";

                while (reader.Read()) {
                    if (i % 100 == 0) {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    data = reader["pdno"].ToString();
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["orgcode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["plucode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["barcode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["counts"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    sql_value += "," + ClsCommon.GetSqlString(value);

                    sql = sql_head + "values ( " + sql_value + ")";

                    if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                        nfalures++;
                    } else {
                        nsucces++;
                    }
                    i++;
                }

            } catch (Exception ex) {

                ClsFormInfo.LogError(ex);
                return false;
            } finally {

                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            if (nfalures > 0) return false;
            return true;

        }
        /// <summary>
        /// Loads order lines through the Jet dBase driver. Unlike ImportDBFCount, it also keeps
        /// VCODE in cvender, which getBillDataFile writes out in the supplier slot for type 6 and
        /// the wholesale-unit slot for type 3.
        /// </summary>
        public bool ImportDBFOrder(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            double value;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            int i = 1;
            try {
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                     + ClsGlobal.ssFileSendDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                conn.Open();
                OleDbCommand oleDbCommand = conn.CreateCommand();
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                String sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                sql_head = "Insert into " + filetype + " (cBillNo,cvender,cstock,cgoodsID,cbarcode,famount) ";

                while (reader.Read()) {
                    if (i % 100 == 0) {
                        System.Windows.Forms.Application.DoEvents();
                    }


                    data = reader["ORDERNO"].ToString();
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["VCODE"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["orgcode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["plucode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["barcode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["counts"].ToString();
                    try {
                        value = double.Parse(data);
                    } catch {
                        value = 0;
                    }
                    sql_value += "," + ClsCommon.GetSqlString(value);

                    sql = sql_head + "values ( " + sql_value + ")";

                    if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                        nfalures++;
                    } else {
                        nsucces++;
                    }
                    i++;
                }
            } catch (Exception ex) {

                ClsFormInfo.LogError(ex);
                return false;
            } finally {
                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            if (nfalures > 0) return false;
            return true;

        }
        /// <summary>
        /// Keeps one wholesale price per customer and product. The query sorts by CCode, PluCode
        /// and then RzDate descending, so the first row of each customer/product run is the newest,
        /// and the later rows of that run are skipped.
        /// </summary>
        public bool ImportPFPrices(string filetype, string filename) {
            OleDbConnection conn = new OleDbConnection();
            String data;
            double value;
            int nfalures = 0;//失败行计数
            int nsucces = 0;//成功行计数
            int i = 1;
            try {
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                     + ClsGlobal.ssFileSendDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                conn.Open();
                OleDbCommand oleDbCommand = conn.CreateCommand();
                // Example: for rows (C1, P1, older, 4.0) and (C1, P1, newer, 5.0), the sort puts
                // 5.0 first. It is inserted, and the 4.0 row matches lastcus/lastplu and is
                // dropped.
                oleDbCommand.CommandText = "SELECT * FROM [" + filename + "] order by CCode,PluCode,RzDate desc";
                OleDbDataReader reader = oleDbCommand.ExecuteReader();

                String sql_del = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sql_del);

                string sql = string.Empty;
                string sql_head = string.Empty;
                string sql_value = string.Empty;
                // cvender receives the customer code, while cstock and cbarcode are always written
                // as empty strings.
                sql_head = "Insert into " + filetype + " (cBillNo,cvender,cstock,cgoodsID,cbarcode,foutprice_1) ";

                string cuscode = string.Empty;
                string pluno = string.Empty;
                // lastcus and lastplu start empty, so the first row is inserted unless both of its
                // codes are empty too.
                string lastcus = string.Empty;
                string lastplu = string.Empty;
                
               
                while (reader.Read()) {

                    if (i % 100 == 0) {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // sql_value is built for every row, but only rows that start a new
                    // customer/product pair reach the insert. A skipped row's text is discarded by
                    // the next row's first assignment.
                    data = reader["PfSaleNo"].ToString();
                    sql_value = ClsCommon.GetSqlString(data);

                    data = reader["CCode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);
                    cuscode = data;

                    data = "";
                    sql_value += "," + ClsCommon.GetSqlString(data);

                    data = reader["plucode"].ToString();
                    sql_value += "," + ClsCommon.GetSqlString(data);
                    pluno = data;

                    // The comparison uses the raw field text, so codes differing only in padding
                    // count as different pairs.
                    if (!cuscode.Equals(lastcus) || !pluno.Equals(lastplu)) {
                        lastplu = pluno;
                        lastcus = cuscode;

                        data = "";
                        sql_value += "," + ClsCommon.GetSqlString(data);

                        data = reader["PfPrice"].ToString();
                        try {
                            value = double.Parse(data);
                        } catch {
                            value = 0;
                        }
                        sql_value += "," + ClsCommon.GetSqlString(value);

                        sql = sql_head + "values ( " + sql_value + ")";

                        if (ClsGlobal.objTempDataConnect.DataExecute(sql) <= 0) {
                            nfalures++;
                        } else {
                            nsucces++;
                        }
                        // i advances only on inserted rows, so DoEvents runs once per 100 inserts
                        // rather than once per 100 rows read.
                        i++;
                    }
                }

            } catch (Exception ex) {

                ClsFormInfo.LogError(ex);
                return false;
            } finally {

                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            if (nfalures > 0) return false;
            return true;

        }



        /// <summary>
        /// Merges vendors (Flag 0), customers (Flag 1) and stock locations (Flag 2) into one
        /// ID/Name list. UNION also drops rows that are exact duplicates in all three columns.
        /// </summary>
        public DataTable getCollaboratorinfoData() {

            string str = "select 0 as Flag,cvendorID as ID,cvendorname as Name from VENDOR " 
                      + " union select 1 as Flag,ccustomerID as ID,ccustomername as Name from CUSTOMER "
                      + " union select 2 as Flag,cstorageID as ID,cstoragename as Name from Stock ";
            // The union is wrapped in a derived table so that one ORDER BY, Flag then ID, applies
            // to the combined result.
            str = " select * from (" + str + ") aa " + " order by Flag,ID";
            return ClsGlobal.objTempDataConnect.DataQuery(str);
        
        }

        /// <summary>
        /// Returns Bills rows with type added as the Flag column, which getBillDataFile writes into
        /// each record's first byte. For every type except 3, only rows whose cstock equals the
        /// store code from getOrg are kept. When no store is saved, the comparison is against the
        /// empty code getOrg returns.
        /// </summary>
        public DataTable geBillDatainfoData(int type) {

            // "where 1=1" lets the optional store condition be appended with a leading "and" in
            // every case.
            string str = "select " + type.ToString() + " as Flag, a.* from Bills a where 1=1 ";

            if (type != 3) {
                string org = getOrg();

                str = str + " and cstock=" + ClsCommon.GetSqlString(org);
            }

            // Sorting by goods ID, barcode and vendor keeps the lines for the same item next to
            // each other in the output file.
            str = str +  "  order by cgoodsID,cbarcode,cvender";

            return ClsGlobal.objTempDataConnect.DataQuery(str);

        }

        //读取当前门店
        public string getOrg() {

            // Bill acts as a one-row setting table: the first row's BillNo is the current store
            // code. An empty table or a null query result gives an empty string.
            string strsql = "select  * from Bill  ";
            DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(strsql);

            if (dt != null && dt.Rows.Count > 0) {
                return dt.Rows[0]["BillNo"].ToString();
            }

            return "";

        }

        /// <summary>
        /// Replaces whatever rows Bill holds with a single row for strorg, so getOrg returns it
        /// afterwards. Neither statement's result is checked, and the method returns true whenever
        /// it does not throw.
        /// </summary>
        public bool setOrg(string strorg) {
            
            string strsql = "delete from  bill ";
            ClsGlobal.objTempDataConnect.DataExecute(strsql);

            strsql = "insert into bill(BillNo) values (" + ClsCommon.GetSqlString(strorg) + ")";
            ClsGlobal.objTempDataConnect.DataExecute(strsql);

            return true;

        }

        /// <summary>
        /// Shows every row of DBF table filename in a modal FrmShowSelect and returns the picked
        /// value, or an empty string on cancel or error. orgtype is set to 1 on entry and becomes 0
        /// only when the picked OrgCode's row has OrgType "2".
        /// </summary>
        public string SelectOrg(string filename ,ref int orgtype) {

            string org = string.Empty;
            OleDbConnection conn = new OleDbConnection();
            orgtype = 1;
            try {
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                     + ClsGlobal.ssFileSendDir + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                conn.Open();

                String selectsql = "SELECT * FROM [" + filename + "]";

                DataTable dt = new DataTable();
                OleDbDataAdapter da = new OleDbDataAdapter(selectsql, conn);
                // The whole table is loaded into memory because the picker shows it and the
                // OrgType lookup below runs on the same DataTable after the dialog closes.
                da.Fill(dt);
                FrmShowSelect select = new FrmShowSelect();
                select.setData(dt, 0);
                select.ShowDialog();

                if (select.DialogResult == DialogResult.OK) {

                    org = select.selectvalue;

                    // Single quotes are doubled because DataTable.Select parses its argument as a
                    // filter expression, and a null selectvalue is looked up as an empty code.
                    DataRow[] rows = dt.Select("OrgCode='" + (org ?? string.Empty).Replace("'", "''") + "'");
                    if (rows.Length > 0) { 
                        // Only the first matching row decides, and its type text is compared as-is
                        // without trimming.
                        string type = rows[0]["OrgType"].ToString();
                        if (type.Equals("2")) {
                            orgtype = 0;
                        }
                    }
                
                }

            } catch (Exception ex) {

                ClsFormInfo.LogError(ex);
                // orgtype keeps the 1 assigned before the try when an error lands here.
                return "";
            } finally {

                if (conn.State == ConnectionState.Open) {
                    conn.Close();
                }
            }
            return org;
        
        }


        /**
         * <summary>下载协作单位库信息本地数据文件</summary>
         * 
         * <param name="isLocal">是否存储在本地</param>
         * <param name="filepathname">协作单位数据文件名</param>
         */
        public int getCollaboratorFile(bool isLocal,string filepathname) {


            // Writes the merged vendor/customer/stock list as a flat record file. Returns the row
            // count, -1 when isLocal is false or the query gives null, or -2 when writing fails.
            // Each record holds the Flag byte XOR 0xA0, a code length byte, a name length byte,
            // and then the code bytes and name bytes, each followed by a zero byte when present.
            DataTable tbllist = null;
            if (isLocal) tbllist = this.getCollaboratorinfoData();
            else {
                return -1;
            }

            if (tbllist == null) return -1;

            Encoding enc = Encoding.Default;

            /* 20141113 添加防错操作开始 */
            try {
                // A failure to delete is ignored, since FileMode.Create below truncates any file
                // left in place. The FileStream is opened before the try that returns -2, so an
                // error opening it reaches the caller as an exception.
                if (File.Exists(filepathname))  File.Delete(filepathname);
            } catch {

            }
            FileStream destFile = new FileStream(filepathname, FileMode.Create);
            int nDataSize = 0;
            byte[] bytes;
            // One record is built in these 128 bytes. A longer record raises an exception, which
            // is logged and returns -2. The buffer is cleared for each row so unused length bytes
            // read as zero.
            byte[] packs = new byte[128];

            string StrCode, StrName;

            int itemCount=0;

            int nCount = 0;

            int nFullPackOffset = 0;

            try {

                foreach (DataRow dr in tbllist.Rows) {

                    //商品信息
                    nDataSize = 0;
                    StrCode = "";
                    StrName = "";

                    Array.Clear(packs, 0, packs.Length);

                    // A DataRow indexer gives DBNull rather than null for a missing value, and
                    // DBNull.ToString() is empty, so an absent ID yields an empty code.
                    if (dr["ID"] != null) {
                        StrCode = dr["ID"].ToString();
                        //主表
                        if (!isLocal) {
                            StrCode = StrCode.Trim();
                        }

                    }
                    if (dr["Name"] != null) {
                        StrName = dr["Name"].ToString();
                        //主表
                        if (!isLocal) {
                            StrName = StrName.Trim();
                        }
                    }

                    // Flag is 0, 1 or 2 from getCollaboratorinfoData. The lookup "flag" finds the
                    // Flag column because DataTable column lookup falls back to a case-insensitive
                    // match.
                    itemCount = Int32.Parse(dr["flag"].ToString());

                    byte b = (byte)itemCount;
                    //STKPLUNO 会话位
                    packs[nDataSize] = b;
                    // Example: Flag 1 gives 0x01 ^ 0xA0 = 0xA1.
                    packs[nDataSize] ^= 0xA0;
                    nDataSize++;


                    //商品编码的长度
                    packs[nDataSize] = (byte)StrCode.Length;
                    // The character count written here is a placeholder. It is overwritten with
                    // encoded length + 1 when the code is non-empty, and stays 0 for an empty
                    // code.
                    int idCodeLengthPos = nDataSize;
                    nDataSize++;

                    //商品名称长度
                    packs[nDataSize] = (byte)StrName.Length;
                    int idNameLengthPos = nDataSize;
                    nDataSize++;

                    if (StrCode.Length > 0) {
                        bytes = enc.GetBytes(StrCode);
                        // The stored length counts the trailing zero byte. For example, code "V01"
                        // with name "AB" gives A1 04 03 56 30 31 00 41 42 00, ten bytes in all.
                        packs[idCodeLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }

                    if (StrName.Length > 0) {
                        bytes = enc.GetBytes(StrName);
                        packs[idNameLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;
                        packs[nDataSize] = (byte)0;
                        nDataSize++;

                    }

                    nCount++;
                    /* 写入文件 Begin */
                    if (nFullPackOffset + nDataSize > 4096) {
                        // Records never straddle a 4096-byte block: if one would cross the
                        // boundary, the rest of the block is padded with zeros. Example: with 4090
                        // bytes used and a 10-byte record, 6 zero bytes are written, then the
                        // record, and nFullPackOffset becomes 10.
                        for (int i = 0; i < (4096 - nFullPackOffset); i++) {
                            destFile.WriteByte((byte)0);
                        }
                        destFile.Write(packs, 0, nDataSize);
                        nFullPackOffset = nDataSize;

                    } else {

                        destFile.Write(packs, 0, nDataSize);
                        // Otherwise the record follows the previous one directly in the current
                        // block.
                        nFullPackOffset += nDataSize;
                    }

                    /* 写入文件 End */
                }

            } catch (Exception ex) {
                // Any exception in the loop, such as a non-numeric flag or a record larger than
                // packs, is logged through objErrorControl and turns into -2. The file keeps what
                // was written before the failure.
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071",
                                               "写文件出错！",
                                               ex.Message,
                                               DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                return -2;
            } finally {
                // The stream is flushed and closed on success and on failure alike.
                destFile.Flush();
                destFile.Close();
            }

            // The return value counts rows read, which equals the records written when no
            // exception occurs.
            return tbllist.Rows.Count;
        }


        /**
       * <summary>下载商品库信息和索引本地数据文件</summary>
       * 
       * <param name="isLocal">是否存储在本地</param>
       * <param name="filepathname">商品库数据文件名</param>
       * <param name="filePathNameIndex">商品索引文件名</param>
       * <param name="filepathnameLot">商品批次文件名</param>
       */
        public int getGoodsFileIndexHX(bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot) {


            // Builds the goods data file, plus a code index file beside it, from getGoodsinfoData
            // rows. Returns the row count, -1 when isLocal is false or no table comes back, or -2
            // when writing fails. Consecutive rows with the same barcode and goods code produce
            // one record, so the row order of that table decides which rows merge.
            DataTable tbllist = null;
            if (isLocal) tbllist = this.getGoodsinfoData(string.Empty, string.Empty, string.Empty);
            else tbllist = null;

            if (tbllist == null) return -1;

            Encoding enc = Encoding.Default;

            /* 20141113 添加防错操作开始 */
            try {
                if (File.Exists(filepathname))  File.Delete(filepathname);
            } catch {
                
            }
            FileStream destFile = new FileStream(filepathname, FileMode.Create);

            // bCreateIndex and bCreateLot are fixed values here: the index file is produced, and
            // the lot file only when bCreateLot is true.
            bool bCreateIndex = true;
            bool bCreateLot=false;
            FileStream destIndexFile = null;
            FileStream lotFile = null;
            List<GoodsIndex> indexs=null;
            GoodsIndex gindex;


            List<GoodsLot> lots=null;
            GoodsLot glot;

            if (bCreateIndex) {
                try {
                    if (File.Exists(filePathNameIndex)) File.Delete(filePathNameIndex);
                } catch { 
                
                }
                indexs = new List<GoodsIndex>();
            }
            if (bCreateLot) {
                try {
                    if (File.Exists(filepathnameLot)) File.Delete(filepathnameLot);
                } catch {

                }
                lots = new List<GoodsLot>();
            }

            int nCount = 0;
            int nDataSize;
            double flstockqty = 0;
            double flstockresqty;
           
            double flnewprice;
            double flnewoutprice;
            double flnewPOprice;
            double florgpirce;
            int nRemarkValue;


            byte[] bytes;
            // A goods record has 36 fixed bytes plus its strings, and the whole record must fit in
            // these 1024 bytes. The fixed part is four header bytes and eight four-byte numbers.
            byte[] packs = new byte[1024];
            string StrBarcode = string.Empty, StrCode = string.Empty, StrName = string.Empty, StrSpec = string.Empty, StrUnit = string.Empty, Strlotno = string.Empty, strProductDate = string.Empty, strExpireDate = string.Empty;

            int rowsize = 0;

            // Holds the encoded length of the current goods code, which becomes the index entry's
            // length key. It is 0 when there is no code.
            int nCurItemLength = 0;
            // Bytes used so far in the current 4096-byte block of the data file.
            int nFullPackOffset = 0;
            // The absolute file position at which the next record will start.
            int nCurOffset = 0;
            // The number of 4096-byte blocks already closed by padding.
            int nPackCount = 0;

            int nLenPos;
            int nLenPosBarcode;
            int nLenPosName;
            int nLenPosOper;
            // Remembers where the offset field sits in packs, so it can be patched after the
            // record moves to a new block.
            int nLenPosOffset = 0;

            // Barcode and code of the last written record; a row equal on both is not written
            // again.
            string StrLastBarcode = string.Empty;
            string StrLastCode = string.Empty;

            // Counts the distinct barcode/code pairs seen, giving each goods record a 1-based
            // number that lot entries refer to.
            int nItemIndex = 0;

            // Names longer than 36 encoded bytes are cut to 36 bytes.
            int nNameLimit = 36;

            // nOffset is the file position of the first record written for the current barcode.
            int nOffset = 0, nLen;


            try {

                foreach (DataRow dr in tbllist.Rows) {

                    //商品信息
                    nDataSize = 0;
                    StrBarcode = "";
                    StrCode = "";
                    StrName = "";
                    StrSpec = "";
                    StrUnit = "";
                    Strlotno = "";
                    strProductDate = "";
                    strExpireDate = "";
                    Array.Clear(packs, 0, packs.Length);

                    flstockqty = 0;
                    flstockresqty = 0;

                    flnewprice = 0;
                    flnewoutprice = 0;
                    flnewPOprice = 0;
                    florgpirce = 0;

                    //主表
                    if (dr["cbarcode"] != null) {
                        StrBarcode = dr["cbarcode"].ToString();
                        //主表
                        if (!isLocal) {
                            StrBarcode = StrBarcode.Trim();
                        }
                    }
                    if (dr["cgoodsID"] != null) {
                        StrCode = dr["cgoodsID"].ToString();
                        //主表
                        if (!isLocal) {
                            StrCode = StrCode.Trim();
                        }

                    }

                    if (dr["cbatch"] != null) {
                        Strlotno = dr["cbatch"].ToString();
                        //主表
                        if (!isLocal) {
                            Strlotno = Strlotno.Trim();
                        }

                    }


                    if (dr["cgoodsname"] != null) {
                        StrName = dr["cgoodsname"].ToString();
                        //主表
                        if (!isLocal) {
                            StrName = StrName.Trim();
                        }
                    }
                    if (dr["cspec"] != null) {
                        StrSpec = dr["cspec"].ToString();
                        //主表
                        if (!isLocal) {
                            StrSpec = StrSpec.Trim();
                        }
                    }
                    if (dr["cunits"] != null) {
                        StrUnit = dr["cunits"].ToString();
                        //主表
                        if (!isLocal) {
                            StrUnit = StrUnit.Trim();
                        }
                    }

                    if (dr["cProductDate"] != null) {
                        strProductDate = dr["cProductDate"].ToString();
                        //主表
                        if (!isLocal) {
                            strProductDate = strProductDate.Trim();
                        }
                    }

                    if (dr["cExpireDate"] != null) {
                        strExpireDate = dr["cExpireDate"].ToString();
                        //主表
                        if (!isLocal) {
                            strExpireDate = strExpireDate.Trim();
                        }
                    }


                    // Quantities and prices become integer hundredths: famount 2.5 gives 250, and
                    // finprice 12.35 gives 1235 once Convert.ToInt32 rounds. An empty field leaves
                    // 0, but non-numeric text throws and ends the export with -2.
                    if (dr["famount"] != null && dr["famount"].ToString().Length>0) {
                        flstockqty = Double.Parse(dr["famount"].ToString());
                        flstockqty = flstockqty * 100;
                    } 

                    if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0) {
                        flnewprice = Double.Parse(dr["finprice"].ToString());
                        flnewprice = flnewprice * 100;
                    }

                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0) {
                        flnewoutprice = Double.Parse(dr["foutprice_1"].ToString());
                        flnewoutprice = flnewoutprice * 100;

                    }

                    if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0) {
                        flnewPOprice = Double.Parse(dr["foutprice_2"].ToString());
                        flnewPOprice = flnewPOprice * 100;
                    }

                    // cvender and corigin hold the JPrice and Price values stored as text by
                    // ImportDBFGOODS, so they are parsed as numbers like the real price columns.
                    if (dr["cvender"] != null && dr["cvender"].ToString().Length > 0) {
                        florgpirce = Double.Parse(dr["cvender"].ToString());
                        florgpirce = florgpirce * 100;
                    }

                    if (dr["corigin"] != null && dr["corigin"].ToString().Length > 0) {
                        flstockresqty = Double.Parse(dr["corigin"].ToString());
                        flstockresqty = flstockresqty * 100;
                    }

                    // cremark defaults to 1 when empty; a value that is not an integer throws.
                    nRemarkValue = 1;
                    if (dr["cremark"] != null && dr["cremark"].ToString().Length > 0) {
                        nRemarkValue = Int32.Parse(dr["cremark"].ToString());
                    }


                    /* 条码索引 Begin */
                    if (bCreateIndex) {
                        // nItemIndex rises once per new barcode/code pair, in step with the
                        // records written below, so the first goods record is number 1.
                        if (!StrBarcode.Equals(StrLastBarcode) || !StrCode.Equals(StrLastCode)) {
                            nItemIndex++;
                        }
                    }
                    /* 条码索引 End */


                    /* 条码库存批次 Begin */
                    if (bCreateLot) {
                        // Every row with a lot number adds a lot entry, including rows merged into
                        // an existing goods record, so several entries can share one item index.
                        if (Strlotno.Length > 0) {

                            glot = new GoodsLot(StrCode,Strlotno,flstockqty,nItemIndex,strProductDate,strExpireDate);
                            lots.Add(glot);
                        }
                    }
                    /* 条码库存批次 End */

                    if ((!StrBarcode.Equals(StrLastBarcode) || !StrCode.Equals(StrLastCode))) {
                        /* 写入数据 Begin */

                        //STKPLUNO 会话位和排序位
                        packs[nDataSize] = 0x80;
                        nLenPos = nDataSize;
                        // The first byte holds 0x80 XOR a length. It is rewritten below with the
                        // encoded code length + 1 when the code is non-empty, so code "1001" gives
                        // 0x80 ^ 5 = 0x85.
                        packs[nDataSize] ^= (byte)StrCode.Length;
                        nDataSize++;



                        //商品条码的长度
                        packs[nDataSize] = (byte)StrBarcode.Length;
                        nLenPosBarcode = nDataSize;
                        nDataSize++;

                        //商品名称长度
                        packs[nDataSize] = (byte)StrName.Length;
                        nLenPosName = nDataSize;
                        nDataSize++;

                        //商品规格长度 和单位长度

                        packs[nDataSize] = (byte)(StrUnit.Length + StrSpec.Length);
                        // This placeholder is replaced by the real count of spec, tab, unit and
                        // terminator bytes once those strings are written.
                        nLenPosOper = nDataSize;
                        nDataSize++;

                        //备注
                        nLen = nRemarkValue;
                        // Four-byte numbers are written by reversing BitConverter's output, which
                        // gives high byte first on a little-endian machine. For example, 1235
                        // (0x000004D3) becomes 00 00 04 D3.
                        bytes = System.BitConverter.GetBytes(nLen);
                        //反序取数
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        //条码所在的文件偏移
                        if (!StrBarcode.Equals(StrLastBarcode)) {
                            // A new barcode makes the offset field point at this record's own
                            // position. A record that only changes the code keeps pointing at the
                            // first record of its barcode. Example: barcode B at 0 with 50 bytes,
                            // then B with another code, gives the second record offset field 0
                            // while it sits at 50.
                            StrLastBarcode = StrBarcode;
                            nOffset = nCurOffset;

                        }

                        nLenPosOffset = nDataSize;
                        nLen = nOffset;
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        // Convert.ToInt32 rounds to the nearest integer and throws
                        // OverflowException outside the Int32 range, which ends the export with
                        // -2.
                        nLen = System.Convert.ToInt32(flnewprice);
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        nLen = System.Convert.ToInt32(flnewoutprice);
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        nLen = System.Convert.ToInt32(flnewPOprice);
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        nLen = System.Convert.ToInt32(florgpirce);
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        nLen = System.Convert.ToInt32(flstockresqty);
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        //库存数
                        nLen = System.Convert.ToInt32(flstockqty);
                        bytes = System.BitConverter.GetBytes(nLen);
                        packs[nDataSize] = bytes[3];
                        packs[nDataSize + 1] = bytes[2];
                        packs[nDataSize + 2] = bytes[1];
                        packs[nDataSize + 3] = bytes[0];
                        nDataSize += 4;

                        // The strings follow the numbers in the order barcode, code, name, then
                        // spec and unit. The barcode, code and name are each left out entirely
                        // when empty, so their length bytes stay 0.
                        if (StrBarcode.Length > 0) {
                            bytes = enc.GetBytes(StrBarcode);
                            packs[nLenPosBarcode] = (byte)(StrBarcode.Length + 1);
                            for (int i = 0; i < StrBarcode.Length; i++) {
                                packs[nDataSize + i] = bytes[i];
                            }
                            nDataSize += StrBarcode.Length;

                            packs[nDataSize] = (byte)0;
                            nDataSize++;
                        }

                        if (StrCode.Length > 0) {
                            bytes = enc.GetBytes(StrCode);
                            packs[nLenPos] = 0x80;
                            packs[nLenPos] ^= (byte)(bytes.Length + 1);
                            for (int i = 0; i < bytes.Length; i++) {
                                packs[nDataSize + i] = bytes[i];
                            }
                            // nCurItemLength holds the code's encoded length for the index entry.
                            // An empty code gives 0, and then no index entry is made.
                            nCurItemLength = bytes.Length;
                            nDataSize += bytes.Length;

                            packs[nDataSize] = (byte)0;
                            nDataSize++;
                        } else {
                            nCurItemLength = 0;
                        }

                        if (StrName.Length > 0) {
                            bytes = enc.GetBytes(StrName);
                            // Example: a name encoding to 40 bytes keeps its first 36 bytes and
                            // gets length byte 37.
                            if (bytes.Length > nNameLimit) {
                                //最后一位系统自定义表示未空的unicode h0000
                                packs[nLenPosName] = (byte)(nNameLimit + 1);
                                for (int i = 0; i < nNameLimit; i++) {
                                    packs[nDataSize + i] = bytes[i];
                                }
                                nDataSize += nNameLimit;
                            } else {
                                //最后一位系统自定义表示未空的unicode h0000
                                packs[nLenPosName] = (byte)(bytes.Length + 1);
                                for (int i = 0; i < bytes.Length; i++) {
                                    packs[nDataSize + i] = bytes[i];
                                }
                                nDataSize += bytes.Length;
                            }
                            packs[nDataSize] = (byte)0;
                            nDataSize++;
                        }
                
                        // Spec and unit are always written, even when empty, as spec bytes, a tab
                        // (0x09), unit bytes and a zero byte. Spec "500g" with unit "box" gives
                        // rowsize 4 + 1 + 3 = 8 and length byte 9.
                        bytes = enc.GetBytes(StrSpec);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        rowsize = bytes.Length;
                        nDataSize += bytes.Length;
                        packs[nDataSize] = (byte)0x09;
                        nDataSize++;
                        rowsize++;

                        bytes = enc.GetBytes(StrUnit);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;
                        rowsize += bytes.Length;
                
                        packs[nLenPosOper] = (byte)(rowsize + 1);

                        packs[nDataSize] = 0;
                        nDataSize++;
                        nCount++;

                        // Remembering both values makes the next row with the same barcode and
                        // code skip this whole block.
                        StrLastCode = StrCode;
                        StrLastBarcode = StrBarcode;

                        /* 写入文件 Begin */
                        if (nFullPackOffset + nDataSize > 4096) {
                            // This is the same block rule as the other files, but here the
                            // record's offset field and index entry must point at its new position
                            // at the start of the next block.
                            for (int i = 0; i < (4096 - nFullPackOffset); i++) {
                                destFile.WriteByte((byte)0);
                            }
                            // nOffset equals nCurOffset when this record set it above, that is,
                            // when it is the first record of its barcode. Its offset field is then
                            // patched to the next block's start. Example: with nPackCount 0 and
                            // 4080 bytes used, a 40-byte record gets 16 zero bytes in front and
                            // offset 4096, and nCurOffset ends at 4136.
                            if (nOffset == nCurOffset) {
                                nOffset = (nPackCount + 1) * 4096;
                                bytes = System.BitConverter.GetBytes(nOffset);
                                packs[nLenPosOffset] = bytes[3];
                                packs[nLenPosOffset + 1] = bytes[2];
                                packs[nLenPosOffset + 2] = bytes[1];
                                packs[nLenPosOffset + 3] = bytes[0];
                            }
                            destFile.Write(packs, 0, nDataSize);
                            nFullPackOffset = nDataSize;
                            nPackCount++;
                            nCurOffset = nPackCount * 4096;

                            /* 写入索引 Begin */
                            if (bCreateIndex && nCurItemLength > 0) {
                                // The index entry takes the block-start position, since the record
                                // was moved there.
                                gindex = new GoodsIndex(StrCode, nCurItemLength, nCurOffset);
                                indexs.Add(gindex);
                            }
                            /* 写入索引 End */
                            nCurOffset += nDataSize;

                        } else {

                            /* 写入索引 Begin */
                            if (bCreateIndex && nCurItemLength > 0) {
                                // Here the entry is added before the write, while nCurOffset still
                                // equals this record's start.
                                gindex = new GoodsIndex(StrCode, nCurItemLength, nCurOffset);
                                indexs.Add(gindex);
                            }
                            /* 写入索引 End */

                            destFile.Write(packs, 0, nDataSize);
                            nFullPackOffset += nDataSize;
                            nCurOffset += nDataSize;
                        }

                        /* 写入文件 End */
                    }

                }

                // When bCreateLot is set, lot entries are sorted by item index, then lot length,
                // then lot text. Runs with the same item index and lot number are merged into one
                // record whose stock is the sum of the run.
                if (bCreateLot) {

                    lotFile = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);

                    lots.Sort(0, lots.Count, new LotComparer());
                    string strPrelotno = string.Empty;
                    nFullPackOffset = 0;
                    nPackCount = 0;
                    nDataSize = 0;

                    int recCount = 0;
                    int nLenPosLot;
                    int nLenPosStockqty = 0;
                    int nItemOffset = 0;
                    nItemIndex = 0;
                    nOffset = 0;
                    nCurOffset = 0;


                    // The loop runs one step past the end (i == lots.Count) only to flush the last
                    // pending record.
                    for (int i = 0; i <= lots.Count; i++) {

                        if (i < lots.Count) { 
                            
                            StrCode = lots[i].strbm;
                            Strlotno = lots[i].strlotno;

                            nItemIndex = lots[i].nitemindex;
                            strProductDate =lots[i].strProductDate;
                            strExpireDate =lots[i].strExpireDate;

                        }
                        
                        // A pending record is written when the item index changes, the lot number
                        // changes, or the list ends. At this point nOffset holds the previous item
                        // index, not a file position.
                        if (i == lots.Count || (nItemIndex != nOffset) || ((!Strlotno.Equals(strPrelotno)) && strPrelotno.Length > 0)) {
                            /* 写入数据 Begin */
                            if (nDataSize > 0) {
                                // Lot records follow the same 4096-byte block rule, and nCurOffset
                                // ends up just past the record written.
                                if (nFullPackOffset + nDataSize > 4096) {
                                    for (int x = 0; x < (4096 - nFullPackOffset); x++) {
                                        lotFile.WriteByte((byte)0);
                                    }
                                    lotFile.Write(packs, 0, nDataSize);
                                    nFullPackOffset = nDataSize;
                                    nPackCount++;
                                    nCurOffset = nPackCount * 4096;
                                    nCurOffset += nDataSize;

                                } else {

                                    lotFile.Write(packs, 0, nDataSize);
                                    nFullPackOffset += nDataSize;
                                    nCurOffset += nDataSize;
                                }
                            }
                            if (i == lots.Count) break;
                        }

                        // With the same item and lot as the pending record, this entry's stock is
                        // added and the stock field is patched in place. Scaled quantities 300 and
                        // 200 for one lot leave 500 in the record.
                        if ((nItemIndex == nOffset) && Strlotno.Equals(strPrelotno)) {
                                                 
                            flstockqty += lots[i].nstockqty;
                            nLen = System.Convert.ToInt32(flstockqty);
                            bytes = System.BitConverter.GetBytes(nLen);
                            packs[nLenPosStockqty] = bytes[3];
                            packs[nLenPosStockqty + 1] = bytes[2];
                            packs[nLenPosStockqty + 2] = bytes[1];
                            packs[nLenPosStockqty + 3] = bytes[0];
                            recCount++;

                        } else {

                            // Starting a new lot record resets packs, the merge counter and the
                            // running stock before the header is built.
                            nDataSize = 0;
                            recCount = 0;
                            flstockqty = 0;
                            Array.Clear(packs, 0, packs.Length);

                            // The lot record layout is 0xD0, a length byte, then item index, item
                            // offset and stock as four bytes each. These are followed by the lot
                            // number, a tab, the production date, a tab, the expiry date and a
                            // zero byte.
                            packs[nDataSize] = (byte)0xd0;
                            nLenPos = nDataSize;
                            nDataSize++;

                            //批次的长度
                            packs[nDataSize] = (byte)Strlotno.Length;
                            nLenPosLot = nDataSize;
                            nDataSize++;

                            // nItemOffset is the lot-file position of the first record for this
                            // item index, and later lots of the same item reuse it.
                            if (nItemIndex != nOffset) {
                                nItemOffset = nCurOffset;
                            }

                            //商品序号
                            nLen =nItemIndex;
                            bytes = System.BitConverter.GetBytes(nLen);
                            //反序取数
                            packs[nDataSize] = bytes[3];
                            packs[nDataSize + 1] = bytes[2];
                            packs[nDataSize + 2] = bytes[1];
                            packs[nDataSize + 3] = bytes[0];
                            nDataSize += 4;

                            nLen = nItemOffset;
                            
                            bytes = System.BitConverter.GetBytes(nLen);
                            packs[nDataSize] = bytes[3];
                            packs[nDataSize + 1] = bytes[2];
                            packs[nDataSize + 2] = bytes[1];
                            packs[nDataSize + 3] = bytes[0];
                            nDataSize += 4;

                            nLenPosStockqty = nDataSize;

                            //库存数
                            flstockqty = lots[i].nstockqty;
                            nLen = System.Convert.ToInt32(flstockqty);
                            bytes = System.BitConverter.GetBytes(nLen);
                            packs[nDataSize] = bytes[3];
                            packs[nDataSize + 1] = bytes[2];
                            packs[nDataSize + 2] = bytes[1];
                            packs[nDataSize + 3] = bytes[0];
                            nDataSize += 4;


                            // The lot number is written even when empty, and an empty date still
                            // leaves its tab.
                            bytes = enc.GetBytes(Strlotno);
                            for(int j=0;j<bytes.Length; j++) {
                                packs[nDataSize+j]=bytes[j];
                            }
                            nCurItemLength = bytes.Length;
                            nDataSize += bytes.Length;
                            packs[nDataSize] = 0x09;
                            nDataSize++;
                            nCurItemLength++;

                            //生产日期
                            bytes = enc.GetBytes(strProductDate);
                            if (bytes.Length > 0) { 
                                for (int j = 0; j < bytes.Length; j++) {
                                    packs[nDataSize + j] = bytes[j];
                                }
                                nCurItemLength += bytes.Length;
                                nDataSize += bytes.Length;
                            }
                            packs[nDataSize] = 0x09;
                            nDataSize++;
                            nCurItemLength++;

                            //有效期
                            bytes = enc.GetBytes(strExpireDate);
                            if (bytes.Length > 0) {
                                for (int j = 0; j < bytes.Length; j++) {
                                    packs[nDataSize + j] = bytes[j];
                                }
                                nCurItemLength += bytes.Length;
                                nDataSize += bytes.Length;
                            }



                            packs[nDataSize] = 0;
                            nCurItemLength++;
                            nDataSize++;

                            // The length byte covers everything from the lot number through the
                            // final zero. A 2-byte lot with empty dates gives 2 + 1 + 0 + 1 + 0 +
                            // 1 = 5.
                            packs[nLenPosLot] = (byte)(nCurItemLength);

                            recCount++;

                            strPrelotno = Strlotno;
                            nOffset = nItemIndex;
                        }

                    }

                }

                /* 写入文件 End */


                if (bCreateIndex) {
                    // The index file holds one record per goods code, listing the data-file
                    // positions of every record with that code. Entries are sorted first so that
                    // equal codes sit together.
                    destIndexFile = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);

                    indexs.Sort(0,indexs.Count,new InexComparer());

                    string strPreMAterCode = string.Empty;
                    nFullPackOffset = 0;
                    nDataSize = 0;

                    int recCount = 0;
                    // nitemheader is the position of the count byte in the current index record.
                    int nitemheader = 1;
                    for (int i = 0; i <= indexs.Count; i++) {                       

                        if (i < indexs.Count) {
                            StrCode = indexs[i].strGoodsNum;
                        }


                        // Flushes the pending record when the code changes or after the last
                        // entry. The strPreMAterCode.Length > 0 test stops a flush before any
                        // record exists. With no entries, the loop breaks at once and the index
                        // file is left empty.
                        if (i == indexs.Count || (!StrCode.Equals(strPreMAterCode) && strPreMAterCode.Length>0)) {
                            /* 写入数据 Begin */
                            if (nDataSize > 0) {
                                // Index records follow the same 4096-byte block rule as the data
                                // file.
                                if (nFullPackOffset + nDataSize > 4096) {
                                    for (int x = 0; x < (4096 - nFullPackOffset); x++) {
                                        destIndexFile.WriteByte((byte)0);
                                    }
                                    destIndexFile.Write(packs, 0, nDataSize);
                                    nFullPackOffset = nDataSize;

                                } else {

                                    destIndexFile.Write(packs, 0, nDataSize);
                                    nFullPackOffset += nDataSize;
                                }
                            }
                            if (i == indexs.Count) break;

                        }

                        // With the same code as the pending record, another four-byte position is
                        // appended and the count byte is raised.
                        if (StrCode.Equals(strPreMAterCode)) {
                            packs[nitemheader]= (byte)(recCount + 1);
                            nLen = System.Convert.ToInt32(indexs[i].nIndex);
                            bytes = System.BitConverter.GetBytes(nLen);
                            packs[nDataSize] = bytes[3];
                            packs[nDataSize+1] = bytes[2];
                            packs[nDataSize+2] = bytes[1];
                            packs[nDataSize+3] = bytes[0];

                            nDataSize += 4;

                            recCount ++;

                        } else {
                            nDataSize = 0; recCount = 0;
                            Array.Clear(packs, 0, packs.Length);
                            // A new code starts a header of 0xC0 XOR (encoded length + 1), then a
                            // count byte starting at 1, the code bytes, a zero byte and the first
                            // position. Code "A1" at position 0 gives C3 01 41 31 00 00 00 00 00,
                            // and a second entry at 4096 appends 00 00 10 00 and makes the count
                            // 2.
                            packs[nDataSize] = 0xC0;
                            nLenPos = nDataSize;
                            packs[nDataSize] ^= (byte)StrCode.Length;
                            nDataSize++;


                            packs[nDataSize] = (byte)1;
                            nitemheader = nDataSize;
                            nDataSize++;

                            bytes = enc.GetBytes(StrCode);

                            //最后一位系统自定义表示未空的unicode h0000
                            packs[nLenPos] = (byte)(0xC0);
                            packs[nLenPos] ^= (byte)(bytes.Length+1);for (int j = 0; j < bytes.Length; j++) {
                                packs[nDataSize + j] = bytes[j];
                            }
                            nDataSize += bytes.Length;

                            packs[nDataSize] = (byte)0;
                            nDataSize++;
                            nCurItemLength = bytes.Length;

                            nLen = System.Convert.ToInt32(indexs[i].nIndex);
                            bytes = System.BitConverter.GetBytes(nLen);
                            packs[nDataSize] = bytes[3];
                            packs[nDataSize + 1] = bytes[2];
                            packs[nDataSize + 2] = bytes[1];
                            packs[nDataSize + 3] = bytes[0];

                            nDataSize += 4;

                            recCount ++;
                            strPreMAterCode = StrCode;

                        }

                    }
                }
                /* 写入文件 End */

            } catch (Exception ex) {
                // -2 covers any failure after the data file was opened, including parse errors in
                // the goods rows; files already partly written remain on disk.
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071",
                                               "写文件出错！",
                                               ex.Message,
                                               DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                return -2;
            } finally {
                // All streams are flushed and closed whether or not an error occurred; the index
                // and lot streams are closed only if they were opened.
                destFile.Flush();
                destFile.Close();

                if (lotFile != null) {
                    lotFile.Flush();
                    lotFile.Close();

                }

                if (destIndexFile != null) {
                    destIndexFile.Flush();
                    destIndexFile.Close();
                }
            }

            return tbllist.Rows.Count;
        }


        /**
       * <summary>下载订单/单据数据文件</summary>
       * 
       * <param name="isLocal">是否存储在本地</param>
       * <param name="type">单据类型</param>
       * <param name="filepathname">单据数据文件名</param>
       */
        public int getBillDataFile(bool isLocal, int type, string filepathname) {


            // Writes one record per Bills row returned by geBillDatainfoData(type). Returns the
            // row count, -1 when isLocal is false or no table comes back, or -2 when writing
            // fails. Unlike the goods file, rows are never merged.
            DataTable tbllist = null;
            if (isLocal) tbllist = this.geBillDatainfoData(type);
            else tbllist = null;

            if (tbllist == null) return -1;

            

            Encoding enc = Encoding.Default;



            /* 20141113 添加防错操作开始 */
            try {
                if (File.Exists(filepathname))  File.Delete(filepathname);
            } catch {
                
            }
            FileStream destFile = new FileStream(filepathname, FileMode.Create);
            int nDataSize = 0;
            double flkquantity;
            byte[] bytes;
            // Each record takes 16 fixed bytes plus its strings with their zero bytes, and must
            // fit in these 128 bytes.
            byte[] packs = new byte[128];

            string StrBarcode, StrCode, Strsupplier,Strpfcode;

            int nCount = 0;

            int nFullPackOffset = 0;
            double flLastStockqty;
            string strbillno = string.Empty;
            string strstockno = string.Empty;

            try {

                foreach (DataRow dr in tbllist.Rows) {

                    nCount++;
                    //商品信息
                    nDataSize = 0;
                    StrBarcode = "";
                    StrCode = "";
                    strstockno = string.Empty;
                    strbillno = string.Empty;
                    flkquantity = 0;
                    flLastStockqty = 0;
                    Strsupplier = string.Empty;
                    Strpfcode = string.Empty;
                    Array.Clear(packs, 0, packs.Length);


                    //主表
                    if (dr["cgoodsID"] != null) {
                        StrCode = dr["cgoodsID"].ToString();
                        //主表
                        if (!isLocal) {
                            StrCode = StrCode.Trim();
                        }

                    }

                    if (dr["cbarcode"] != null) {
                        StrBarcode = dr["cbarcode"].ToString();
                        //主表
                        if (!isLocal) {
                            StrBarcode = StrBarcode.Trim();
                        }
                    }

                    // The stock code and bill number are always trimmed, whatever isLocal is.
                    if (dr["cstock"] != null) {
                        strstockno = dr["cstock"].ToString();
                        strstockno = strstockno.Trim();
                    }

                    // cvender is routed by type: type 3 puts it in the wholesale-unit slot and
                    // type 6 in the supplier slot. Every other type leaves both slots empty.
                    if (type == 3) {//批发销售
                        Strpfcode = dr["cvender"].ToString();
                    } else if (type == 6) {//日常要货验收
                        Strsupplier = dr["cvender"].ToString();
                    }


                    if (dr["cBillNo"] != null) {
                        strbillno = dr["cBillNo"].ToString();
                        strbillno = strbillno.Trim();

                    }

                    // state is the type value geBillDatainfoData placed in the Flag column, found
                    // through the case-insensitive column lookup.
                    int state = int.Parse(dr["flag"].ToString());

                    // famount and foutprice_1 are scaled to hundredths as in the goods file, and
                    // an empty field stays 0.
                    if (dr["famount"] != null && dr["famount"].ToString().Length > 0) {
                        flkquantity = Double.Parse(dr["famount"].ToString());
                        flkquantity = flkquantity * 100;
                    }

                    if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0) {
                        flLastStockqty = Double.Parse(dr["foutprice_1"].ToString());
                        flLastStockqty = flLastStockqty * 100;
                    }

                    //商品编码的属性 state
                    packs[nDataSize] = (byte)(0xB0 ^ state);
                    // Type 6 gives a first byte of 0xB0 ^ 6 = 0xB6; types 0 to 7 give 0xB0 to
                    // 0xB7.
                    nDataSize++;

                    //单据号的长度
                    packs[nDataSize] = (byte)strbillno.Length;
                    int idBillNoLengthPos = nDataSize;
                  
                    nDataSize++;


                    //仓库的长度
                    packs[nDataSize] = (byte)strstockno.Length;
                    int idStoreNoLengthPos = nDataSize;
                    nDataSize++;

                    //0x0之后单信息

                    packs[nDataSize] = 0;
                    nDataSize++;


                    //供应商的长度
                    packs[nDataSize] = (byte)Strsupplier.Length;
                    int idSupCodeLengthPos = nDataSize;
                    nDataSize++;

                    //批发单位的长度
                    packs[nDataSize] = (byte)Strpfcode.Length;
                    int idPfCodeLengthPos = nDataSize;
                    nDataSize++;


                    //商品编码的长度
                    packs[nDataSize] = (byte)StrCode.Length;
                    int idCodeLengthPos = nDataSize;
                    nDataSize++;

                    //商品条码的长度
                    packs[nDataSize] = (byte)StrBarcode.Length;
                    int idBarcodeLengthPos = nDataSize;
                    nDataSize++;

                    int nLen;
                    // foutprice_1 is written before famount, the reverse of the order they are
                    // read above.
                    nLen = System.Convert.ToInt32(flLastStockqty);
                    bytes = System.BitConverter.GetBytes(nLen);
                    //反序取数
                    packs[nDataSize] = bytes[3];
                    packs[nDataSize + 1] = bytes[2];
                    packs[nDataSize + 2] = bytes[1];
                    packs[nDataSize + 3] = bytes[0];
                    nDataSize += 4;

                    nLen = System.Convert.ToInt32(flkquantity);
                    bytes = System.BitConverter.GetBytes(nLen);
                    packs[nDataSize] = bytes[3];
                    packs[nDataSize + 1] = bytes[2];
                    packs[nDataSize + 2] = bytes[1];
                    packs[nDataSize + 3] = bytes[0];
                    nDataSize += 4;



                    // Strings follow in the order bill number, stock, supplier, wholesale unit,
                    // goods code, barcode. An empty string is omitted and its length byte stays 0;
                    // otherwise the byte holds encoded length + 1.
                    if (strbillno.Length > 0) {
                        bytes = enc.GetBytes(strbillno);
                        packs[idBillNoLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }

                    if (strstockno.Length > 0) {
                        bytes = enc.GetBytes(strstockno);
                        packs[idStoreNoLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }

                    if (Strsupplier.Length > 0) {
                        bytes = enc.GetBytes(Strsupplier);
                        packs[idSupCodeLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }

                    if (Strpfcode.Length > 0) {
                        bytes = enc.GetBytes(Strpfcode);
                        packs[idPfCodeLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }


                    if (StrCode.Length > 0) {
                        bytes = enc.GetBytes(StrCode);
                        packs[idCodeLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }

                    if (StrBarcode.Length > 0) {
                        bytes = enc.GetBytes(StrBarcode);
                        packs[idBarcodeLengthPos] = (byte)(bytes.Length + 1);
                        for (int i = 0; i < bytes.Length; i++) {
                            packs[nDataSize + i] = bytes[i];
                        }
                        nDataSize += bytes.Length;

                        packs[nDataSize] = (byte)0;
                        nDataSize++;
                    }


                    /* 写入文件 Begin */
                    if (nFullPackOffset + nDataSize > 4096) {
                        // The same 4096-byte block padding applies as in the other export files.
                        for (int i = 0; i < (4096 - nFullPackOffset); i++) {
                            destFile.WriteByte((byte)0);
                        }
                        destFile.Write(packs, 0, nDataSize);
                        nFullPackOffset = nDataSize;

                    } else {

                        destFile.Write(packs, 0, nDataSize);
                        nFullPackOffset += nDataSize;
                    }

                    /* 写入文件 End */
                }

            } catch (Exception ex) {
                DBAccess.BRATANIA.ClsGlobal.objErrorControl.WriteErrorLog("EU0001071",
                                               "写文件出错！",
                                               ex.Message,
                                               DBAccess.BRATANIA.ClsGlobal.ConfigTypeName);
                return -2;
            } finally {
                destFile.Flush();
                destFile.Close();
            }

            // The return value counts rows read, which equals records written when no exception
            // occurs.
            return tbllist.Rows.Count;
        }




        /// <summary>
        /// Maps bill type numbers 0 to 7 to their display names; any other value gives an empty
        /// string.
        /// </summary>
        public static string getHXTypeName(int nOrginType) {
            string strtypename = string.Empty;
            switch (nOrginType) {
                case 0:
                    strtypename = "商品采购";
                    break;
                case 1:
                    strtypename = "商品配送";
                    break;
                case 2:
                    strtypename = "商品盘点";
                    break;
                case 3:
                    strtypename = "批发销售";
                    break;
                case 4:
                    strtypename = "批发退货";
                    break;
                case 5:
                    strtypename = "要货";
                    break;
                case 6:
                    strtypename = "验收";
                    break;
                case 7:
                    strtypename = "退货";
                    break;
            }
            return strtypename;
        
        }


        /// <summary>
        /// Fills Aobj's display fields from nOrginType. For example, nOrginType 3 sets nType to
        /// "批发销售" and nSubType to "3".
        /// </summary>
        public static void update(ClsScanInfo Aobj) {

            Aobj.nType = getHXTypeName(Aobj.nOrginType);
            Aobj.nSubType = Aobj.nOrginType.ToString();
           
        
        }

        /// <summary>
        /// One index entry: the goods code, its encoded byte length (nLen) and, as filled in by
        /// getGoodsFileIndexHX, a data-file position of a record with that code (nIndex). The
        /// constructor takes the length before the position.
        /// </summary>
        private class GoodsIndex {
            public string strGoodsNum;
            public int nIndex;
            public int nLen;

            public GoodsIndex(string bm, int len, int index) {
                strGoodsNum = bm;
                nLen = len;
                nIndex = index;
            }
        }

        /// <summary>
        /// Orders entries by code byte length and then by string.CompareTo, so shorter codes come
        /// first and equal codes end up adjacent, which the grouping loop relies on.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex> {
            #region IComparer<GoodsIndex> 成员

            public int Compare(GoodsIndex x, GoodsIndex y) {
                // 数据量大字符串长的在后
                if (x.nLen == y.nLen) {
                    // string.CompareTo uses a culture-sensitive comparison under the current
                    // culture.
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                } else {
                    return x.nLen - y.nLen; 
                }
            }

            #endregion
        }

        /// <summary>
        /// One lot entry holds the goods code, the lot number, the scaled stock quantity, the goods
        /// record number from nItemIndex and the two date strings. nbmlen and nlotlen are character
        /// counts taken at construction.
        /// </summary>
        private class GoodsLot {
            public string strbm;
            public int nbmlen;
            public string strlotno;
            public int nlotlen;
            public double nstockqty;
            public int nitemindex;
            public string strProductDate;
            public string strExpireDate;

            public GoodsLot(string bm, string lotno, double stockqty, int itemindex, string productDate, string ExpireDate) {
                strbm = bm;
                strlotno = lotno;
                nbmlen = bm.Length;
                nlotlen = strlotno.Length;
                nitemindex = itemindex;
                nstockqty=stockqty;

                strProductDate = productDate;
                strExpireDate = ExpireDate;
                
            }
        }

        /// <summary>
        /// Orders lot entries by item index, then lot-number length, then lot text. The merge loop
        /// therefore sees every entry of one goods record together, with equal lot numbers next to
        /// each other.
        /// </summary>
        private class LotComparer : IComparer<GoodsLot> {
            #region IComparer<GoodsLot> 成员

            public int Compare(GoodsLot x, GoodsLot y) {
                // 数据量大字符串长的在后
                if (x.nitemindex == y.nitemindex) { 
                    if (x.nlotlen == y.nlotlen) {
                        return x.strlotno.CompareTo(y.strlotno);
                    } else {
                        return x.nlotlen - y.nlotlen;
                    }
                } else {
                    return x.nitemindex-y.nitemindex;
                }
            }

            #endregion
        }

    }
}
