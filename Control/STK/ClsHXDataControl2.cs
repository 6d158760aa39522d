/*
 * Moves data between dBase or FoxPro DBF files and a local database, and packs that local data
 * into binary files made of 4096-byte blocks. The ImportDBF* methods and ImportPFPrices read one
 * DBF table from the folder ClsGlobal.ssFileSendDir over OLE DB, empty a local table, and insert
 * one row per source record through ClsGlobal.objTempDataConnect. They return false after any
 * failed insert or exception. The get*File methods query that local data and write records that
 * are length-prefixed, zero-terminated and carry 4-byte integers. getGoodsFileIndexHX also gathers
 * record offsets into GoodsIndex entries and writes a sorted lookup file from them, while getOrg
 * and setOrg keep the one organisation code that geBillDatainfoData filters on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using DBAccess.BRATANIA;
using Boundary.EAI;

namespace Control.STK
{
    /// <summary>
    /// Declares no instance fields of its own. Every method works through
    /// ClsGlobal.objTempDataConnect, ClsGlobal.ssFileSendDir and the ClsGlobal error loggers, so
    /// their results depend on those being set before any call.
    /// </summary>
    public class ClsHXDataControl2:ClsDataOPControl
    {
        // 商品
        public bool ImportDBFGOODS(String filetype,String filename) 
        {
            // Imports the goods DBF named by filename into the local table named by filetype,
            // mapping thirteen source fields to thirteen columns in a fixed order. It returns true
            // only when no exception occurred and every insert reported an affected row. A failed
            // insert does not stop the loop, so the table can end up partly filled while the
            // method still returns false.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            double dValue;
            int ncount = 0;
            int nErrorcount = 0;
            // nRow starts at 1 and grows once per source record, so the DoEvents call below fires
            // on the 100th, 200th and every later hundredth record.
            int nRow = 1;
            try
            {
                //采用Jet OLE DB连接字符串 
                conn.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +ClsGlobal.ssFileSendDir+
                ";Extended Properties=dBase 5.0;Persist Security Info=False;"; 
                //创建数据库连接
                conn.Open();
                // The Jet dBase provider treats the folder given as Data Source as the database
                // and each DBF file in it as a table, so filename must name a file inside
                // ClsGlobal.ssFileSendDir.
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "]";                 
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 

                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                // This runs only after the DBF has been opened and queried, so a missing or
                // unreadable source throws before this point and the existing rows of filetype
                // survive. Once it has run, the old rows are gone even if every later insert
                // fails.
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                // The column list is reused for every record and only the values part in sgroup
                // changes. The values must therefore be appended in exactly this column order.
                sValues = "Insert into "+filetype+" (cstock,cgoodsID, cbarcode, cgoodsname, cspec, cunits, finprice, foutprice_1, foutprice_2,cvender,corigin, famount, cremark) ";

                while (dr.Read())
                {
                    // Pumps the Windows message queue of the calling thread every 100 records, so
                    // a form driving the import keeps repainting and responding during long files.
                    if (nRow % 100 == 0)
                    { 
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // sgroup is restarted with the first value of each record, so nothing from the
                    // previous record carries over. Each later field is appended with a leading
                    // comma before its GetSqlString result.
                    sValue = dr["OrgCode"].ToString();//组织机构
                    sgroup = ClsCommon.GetSqlString(sValue);
                    sValue = dr["PluCode"].ToString();//商品编码
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["BarCode"].ToString();//条码
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["PluName"].ToString();  //商品名称
                    // Only the name and the specification are trimmed. The organisation code,
                    // goods code, barcode and unit are passed on exactly as the reader returns
                    // them.
                    sValue = sValue.Trim();
                    sgroup = sgroup + "," +ClsCommon.GetSqlString(sValue);
                    sValue = dr["Spec"].ToString();         //规格
                    sValue = sValue.Trim();
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["Unit"].ToString();     //单位
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["OJPrice"].ToString();      //进货价
                    // Any text that double.Parse rejects, an empty field included, becomes 0, so
                    // one bad price does not abort the record. Example: "12.50" becomes 12.5 and
                    // "" becomes 0.
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    // The first three prices are passed to GetSqlString as doubles, whereas the
                    // JPrice, Price and ItemCnt values below are first turned back into strings
                    // with dValue.ToString().
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(dValue);
                    sValue = dr["PsPrice"].ToString();      //销售价
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(dValue);
                    sValue = dr["PfPrice"].ToString();      //优惠价
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(dValue);
                    // JPrice is stored in the cvender column as the text of its parsed number.
                    // getGoodsFileIndexHX later parses cvender back as a double and scales it by
                    // 100 into its fifth price integer.
                    sValue = dr["JPrice"].ToString();    //供应商
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sValue = dValue.ToString();
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    // Price goes into corigin in the same way, and getGoodsFileIndexHX reads
                    // corigin back as a number scaled by 100.
                    sValue = dr["Price"].ToString();        //产地
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sValue = dValue.ToString();
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    // Counts fills famount, which becomes the last of the scaled integers in the
                    // exported goods record and the stock figure of lot entries.
                    sValue = dr["Counts"].ToString();       //定量包装
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(dValue);
                    // ItemCnt fills cremark and, unlike the other numeric fields, falls back to 1
                    // on bad input. This matches the default of 1 that getGoodsFileIndexHX uses
                    // for an empty cremark. That method reads cremark with int.Parse, so only
                    // whole numbers get through there.
                    sValue = dr["ItemCnt"].ToString();       //备注
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 1;
                    }
                    sValue = dValue.ToString();
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);



                    // The statement is rebuilt for each record from the fixed column list plus
                    // this record's values.
                    sInsert = sValues + "values ( "+ sgroup + ")";
                    // DataExecute's result is treated as an affected-row count: zero or less marks
                    // the record as failed, and the loop goes on with the next record.
                    if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                    {
                        nErrorcount++;
                    }
                    else
                    {
                        ncount++;
                    }
                    nRow++;
                }
            }
            catch (Exception e)
            {
                // Any exception ends the import with false after logging: opening the DBF, naming
                // a field the file lacks, or an insert throwing. Rows already inserted stay in the
                // table.
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    // The connection is closed only when it reached the Open state, so a failure
                    // inside conn.Open() arrives here with nothing to close.
                    conn.Close();
                }
            }



            // nErrorcount is raised only by inserts that reported no affected rows, so a single
            // failed insert turns the whole result to false.
            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }
        // 供应商
        public bool ImportDBFVender(String filetype, String filename)
        {
            // Imports vendors by reading VCode and VName through the Visual FoxPro OLE DB provider
            // instead of the Jet dBase provider, and writes them into cvendorID and cvendorname.
            // The delete-before-insert order, failure counting and return value work as in
            // ImportDBFGOODS. getCollaboratorinfoData reads these two columns from a table named
            // VENDOR, so they reach the collaborator file with flag 0 only when filetype is that
            // table.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            int ncount = 0;
            int nErrorcount = 0;
            int nRow = 1;
            try
            {
                conn.ConnectionString =
                "Provider=VFPOLEDB.1;Data Source="+ClsGlobal.ssFileSendDir;

                //创建数据库连接
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "]";     
                
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 
                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                sValues = "Insert into " + filetype + " (cvendorID,cvendorname) ";

                while (dr.Read())
                {
                    if (nRow % 100 == 0)
                    {
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // Only the name is trimmed; the vendor code is inserted as read.
                    sValue = dr["VCode"].ToString();//供应商编码
                    sgroup = ClsCommon.GetSqlString(sValue);
                    sValue = dr["VName"].ToString();//供应商名称
                    sValue = sValue.Trim();
                    sgroup = sgroup+ ","+ClsCommon.GetSqlString(sValue);

                    sInsert = sValues + "values ( " + sgroup + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                    {
                        nErrorcount++;
                    }
                    else
                    {
                        ncount++;
                    }
                    nRow++;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }



            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }
        // 批发客户
        public bool ImportDBFCustomer(String filetype, String filename)
        {
            // Imports wholesale customers: CCode and CName go into ccustomerID and ccustomername
            // through the Visual FoxPro provider. getCollaboratorinfoData reads these columns from
            // a table named CUSTOMER, where they get flag 1.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            int ncount = 0;
            int nErrorcount = 0;
            int nRow = 1;
            try
            {
                conn.ConnectionString =
                "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;

                //创建数据库连接
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "]";
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 

                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                sValues = "Insert into " + filetype + " (ccustomerID,ccustomername) ";

                while (dr.Read())
                {
                    if (nRow % 100 == 0)
                    {
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // The customer code keeps any padding the reader returns, while the name is
                    // trimmed. The same code later appears as the customer field of exported
                    // bills.
                    sValue = dr["CCode"].ToString();//客户编码
                    sgroup = ClsCommon.GetSqlString(sValue);
                    sValue = dr["CName"].ToString();//客户名称
                    sValue = sValue.Trim();
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);

                    sInsert = sValues + "values ( " + sgroup + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                    {
                        nErrorcount++;
                    }
                    else
                    {
                        ncount++;
                    }
                    nRow++;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }



            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }
        /// 导入组织机构
        public bool ImportDBFOrg(String filetype, String filename)
        {
            // Imports organisations through the Jet dBase provider: ORGCODE, ORGNAME and ORGTYPE
            // go into cstorageID, cstoragename and cremark. getCollaboratorinfoData reads
            // cstorageID and cstoragename from a table named Stock and tags them with flag 2.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            int ncount = 0;
            int nErrorcount = 0;
            int nRow = 1;
            try
            {
                //采用Jet OLE DB连接字符串 
                conn.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir +
                ";Extended Properties=dBase 5.0;Persist Security Info=False;"; 
                //创建数据库连接
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "]";                 
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 
                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                sValues = "Insert into " + filetype + " (cstorageID,cstoragename,cremark) ";

                while (dr.Read())
                {
                    if (nRow % 100 == 0)
                    { 
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    sValue = dr["ORGCODE"].ToString();          //组织机构
                    sgroup = ClsCommon.GetSqlString(sValue);
                    sValue = dr["ORGNAME"].ToString();          //组织机构
                    sValue = sValue.Trim();
                    sgroup = sgroup + "," + 
                        ClsCommon.GetSqlString(sValue);
                    // ORGTYPE is trimmed before it is stored. SelectOrg reads an OrgType column
                    // straight from a DBF and compares its text with "2".
                    sValue = dr["ORGTYPE"].ToString();
                    sValue = sValue.Trim();
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(sValue);

                    sInsert = sValues + "values ( " + sgroup + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                    {
                        nErrorcount++;
                    }
                    else
                    {
                        ncount++;
                    }
                    nRow++;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }



            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }

        //盘点物资
        public bool ImportDBFCount(String filetype, String filename)
        {
            // Imports stock-count lines through the Visual FoxPro provider: pdno, orgcode,
            // plucode, barcode and counts go into cBillNo, cstock, cgoodsID, cbarcode and famount.
            // None of the text fields is trimmed here, but getBillDataFile trims cBillNo and
            // cstock when it exports them.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            double dValue;
            int ncount = 0;
            int nErrorcount = 0;
            int nRow = 1;
            try
            {
                conn.ConnectionString =
                "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;

                //创建数据库连接
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "]";                 
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 

                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                sValues = "Insert into "+filetype+" (cBillNo,cstock,cgoodsID,cbarcode,famount) ";

                while (dr.Read())
                {
                    if (nRow % 100 == 0)
                    { 
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    sValue = dr["pdno"].ToString();//单号
                    sgroup = ClsCommon.GetSqlString(sValue);
                    sValue = dr["orgcode"].ToString();//组织机构
                    sgroup = sgroup+ ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["plucode"].ToString();//商品编码
                    sgroup = sgroup + ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["barcode"].ToString();//条码
                    sgroup = sgroup+ ","+ClsCommon.GetSqlString(sValue);
                    sValue = dr["counts"].ToString();  //数量
                    try
                    {
                        // A count that cannot be parsed is stored as 0. getBillDataFile later
                        // writes famount multiplied by 100, so a count of 3 is exported as 300.
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sgroup = sgroup +"," +ClsCommon.GetSqlString(dValue);


                    sInsert = sValues + "values ( "+ sgroup + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                    {
                        nErrorcount++;
                    }
                    else
                    {
                        ncount++;
                    }
                    nRow++;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }



            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }
        //订货物资
        public bool ImportDBFOrder(String filetype, String filename)
        {
            // Imports order lines through the Jet dBase provider: ORDERNO, VCODE, orgcode,
            // plucode, barcode and counts go into cBillNo, cvender, cstock, cgoodsID, cbarcode and
            // famount, with the quantity parsed as in ImportDBFCount.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            double dValue;
            int ncount = 0;
            int nErrorcount = 0;
            int nRow = 1;
            try
            {
                //采用Jet OLE DB连接字符串 
                conn.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir +
                ";Extended Properties=dBase 5.0;Persist Security Info=False;"; 
                //创建数据库连接
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "]";                
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 

                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                sValues = "Insert into " + filetype + " (cBillNo,cvender,cstock,cgoodsID,cbarcode,famount) ";

                while (dr.Read())
                {
                    if (nRow % 100 == 0)
                    { 
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    sValue = dr["ORDERNO"].ToString();//单号
                    sgroup = ClsCommon.GetSqlString(sValue);
                    // VCODE lands in cvender, which getBillDataFile places in the vendor slot only
                    // for type 6 and in the customer slot for type 3.
                    sValue = dr["VCODE"].ToString();//供应商
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["orgcode"].ToString();//组织机构
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["plucode"].ToString();//商品编码
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["barcode"].ToString();//条码
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["counts"].ToString();  //数量
                    try
                    {
                        dValue = double.Parse(sValue);
                    }
                    catch
                    {
                        dValue = 0;
                    }
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(dValue);


                    sInsert = sValues + "values ( " + sgroup + ")";
                    if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                    {
                        nErrorcount++;
                    }
                    else
                    {
                        ncount++;
                    }
                    nRow++;
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }



            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }

        //物资批发价格
        public bool ImportPFPrices(String filetype, String filename)
        {
            // Imports wholesale prices and keeps only the newest price for each customer and goods
            // pair. It relies on the sort order of the query below rather than on any check of the
            // dates inside the loop.
            OleDbConnection conn = new OleDbConnection();

            string sValue;
            double dValue;
            int ncount = 0;
            int nErrorcount = 0;
            int nRow = 1;
            try
            {
                //采用Jet OLE DB连接字符串 
                conn.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir +
                ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                //创建数据库连接
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                //从DBF读取数据的查询语句
                cmd.CommandText = "SELECT * FROM [" + filename + "] order by CCode,PluCode,RzDate desc";
                // Sorting by CCode, then PluCode, then RzDate descending puts the newest row of
                // each customer and goods pair first. The loop keeps only that first row of each
                // pair.
                OleDbDataReader dr = cmd.ExecuteReader();

                //从DBF数据库到SQL数据中时，要根据两种数据库的结构写出sql语句 
                //如下拼出insert语句 

                //先删除原表中所有的数据
                string sSql = "delete from " + filetype;
                ClsGlobal.objTempDataConnect.DataExecute(sSql);

                string sInsert = string.Empty;
                string sValues = string.Empty;
                string sgroup = string.Empty;
                // PfSaleNo goes to cBillNo, the customer code CCode to cvender, an empty string to
                // cstock, plucode to cgoodsID, an empty barcode to cbarcode, and PfPrice to
                // foutprice_1.
                sValues = "Insert into " + filetype + " (cBillNo,cvender,cstock,cgoodsID,cbarcode,foutprice_1) ";

                // 从小到大排序，可以保证只采集到有效的记录
                string ssCCode= string.Empty;
                // ssCCodeTemp and ssGoodsIDTemp hold the pair of the last inserted row. Both start
                // empty, so the first record is always inserted unless its customer code and goods
                // code are both empty.
                string ssCCodeTemp = string.Empty;
                string ssGoodsID= string.Empty;
                string ssGoodsIDTemp = string.Empty;
                while (dr.Read())
                {
                    if (nRow % 100 == 0)
                    {
                        //定时刷新操作界面
                        System.Windows.Forms.Application.DoEvents();
                    }

                    sValue = dr["PfSaleNo"].ToString();//单号
                    sgroup = ClsCommon.GetSqlString(sValue);
                    sValue = dr["CCode"].ToString();//客户编码
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    ssCCode = sValue;
                    // cstock gets an empty value for every price row, and the barcode below is
                    // empty as well.
                    sValue=string.Empty;
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    sValue = dr["plucode"].ToString();//商品编码
                    sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                    ssGoodsID = sValue;
                    // 只采用最近的价格
                    if ((!ssCCode.Equals(ssCCodeTemp))||(!ssGoodsID.Equals(ssGoodsIDTemp)))
                    {
                        // Only the first row of each customer and goods run is inserted. Later
                        // rows of the same pair have older RzDate values; their first fields were
                        // already appended to sgroup, but sgroup is simply restarted on the next
                        // record. Example: rows C1/P1 newest, C1/P1 older and C1/P2 give two
                        // inserts, the newest C1/P1 and the C1/P2.
                        ssGoodsIDTemp = ssGoodsID;
                        ssCCodeTemp = ssCCode;
                        sValue=string.Empty;
                        sgroup = sgroup + "," + ClsCommon.GetSqlString(sValue);
                        sValue = dr["PfPrice"].ToString();
                        try
                        {
                            dValue = double.Parse(sValue);
                        }
                        catch
                        {
                            dValue = 0;
                        }
                        sgroup = sgroup + "," + ClsCommon.GetSqlString(dValue);


                        sInsert = sValues + "values ( " + sgroup + ")";
                        if (ClsGlobal.objTempDataConnect.DataExecute(sInsert) <= 0)
                        {
                            nErrorcount++;
                        }
                        else
                        {
                            ncount++;
                        }
                        // nRow advances only for inserted rows here, so the DoEvents pause follows
                        // the number of price rows inserted, not the number of records read.
                        nRow++;
                    }
                }
            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return false;
            }
            finally
            {
                //关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }



            if (nErrorcount > 0)
            {
                return false;
            }
            return true;
        }

        #region 数据文件

        /// <summary>
        /// 获取要导出的客户/供应商/仓库的信息
        /// </summary>
        public System.Data.DataTable getCollaboratorinfoData() 
        {
            // UNION merges the three sources and drops rows that are identical in all three
            // columns. The Flag literal keeps equal IDs from different tables apart: 0 for VENDOR,
            // 1 for CUSTOMER and 2 for Stock.
            string sSql = "select 0 as Flag,cvendorID as ID,cvendorname as Name from VENDOR "+
                " union select 1 as Flag,ccustomerID as ID,ccustomername as Name from CUSTOMER"+
                " union select 2 as Flag,cstorageID as ID,cstoragename as Name from Stock ";
            // Wrapping the UNION in the derived table aa lets one ORDER BY sort the combined
            // result by Flag and then ID, which is the order getCollaboratorFile writes records
            // in.
            sSql = " select * from ("+sSql+") aa  order by Flag,ID";
            return ClsGlobal.objTempDataConnect.DataQuery(sSql);
        }
        /// <summary>
        /// 获取要导出的单据的信息
        /// </summary>
        /// <param name="type">0:采购/1:配送/2:盘点/3:批发销售/4:批发退货</param>
        public System.Data.DataTable geBillDatainfoData(int type)
        {
            // Every Bills row is selected with the requested type repeated in the Flag column,
            // which getBillDataFile XORs into the first byte of each record. The "where 1=1" lets
            // the optional cstock condition be added with a plain " and".
            string sSql = "select "+type.ToString()+" as Flag, a.* from Bills a where 1=1 ";

            if (type != 3)
            {
                // Type 3 exports rows regardless of cstock. Every other type keeps only rows whose
                // cstock equals the organisation stored by setOrg, and when none is stored getOrg
                // returns an empty string that is used as the filter value.
                string org = getOrg();
                sSql = sSql + " and cstock=" + ClsCommon.GetSqlString(org);
            }

            // Sorting by goods ID, barcode and vender fixes the order in which getBillDataFile
            // writes the records.
            sSql += "  order by cgoodsID,cbarcode,cvender";

            return ClsGlobal.objTempDataConnect.DataQuery(sSql);
        }
        /// <summary>
        /// 获取本地的组织机构
        /// </summary>
        public string getOrg()
        {
            // Reads the organisation from the BillNo column of the first row of the bill table, a
            // table that setOrg keeps at one row. When the table is empty or the query returns
            // null, the result is an empty string.
            string sSql = "select  * from Bill  ";
            System.Data.DataTable ssq=ClsGlobal.objTempDataConnect.DataQuery(sSql);

            if (ssq != null && ssq.Rows.Count > 0)
            {
                return ssq.Rows[0]["BillNo"].ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// 修改组织机构
        /// </summary>
        public bool setOrg(string strorg)
        {
            // Replaces the stored organisation. The delete clears any earlier row so that getOrg,
            // which reads only the first row, sees the new value. The method returns true whatever
            // either DataExecute call reports.
            string sSql = "delete from  bill ";
            ClsGlobal.objTempDataConnect.DataExecute(sSql);

            sSql = "insert into bill(BillNo) values (" + ClsCommon.GetSqlString(strorg) + ")";
            ClsGlobal.objTempDataConnect.DataExecute(sSql);
            return true;
        }
        /// <summary>
        /// 从导入文件获取组织机构
        /// </summary>
        /// <param name="filename">组织机构的文件名</param>
        /// <param name="orgtype">0:总部1：门店</param>
        public string SelectOrg(string filename,ref int orgtype)
        {
            // Lets the user pick an organisation from the DBF named filename and returns its code,
            // or an empty string when the dialog is cancelled or an exception occurs. orgtype is
            // set to 1 before anything else, so it stays 1 on cancel, on failure, or when the
            // chosen row's OrgType is not "2"; it becomes 0 only when that text is exactly "2".
            string org = string.Empty;
            OleDbConnection conn = new OleDbConnection();
            orgtype = 1;
            try
            {
                /// 采用Jet OLE DB连接字符串 
                conn.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir +
                ";Extended Properties=dBase 5.0;Persist Security Info=False;";
                //创建数据库连接
                conn.Open();
                //从DBF读取数据的查询语句
                string sSql = "SELECT * FROM [" + filename + "]";

                System.Data.DataTable dstable=new DataTable();
                OleDbDataAdapter adt = new OleDbDataAdapter(sSql, conn);
                // Fill loads the whole table into dstable. Both the selection form and the Select
                // filter below work on this in-memory copy, and the connection is closed in
                // finally.
                adt.Fill(dstable);



                Boundary.EAI.FrmShowSelect frm = new Boundary.EAI.FrmShowSelect();
                frm.setData(dstable, 0);
                // ShowDialog blocks until the user closes the form, and selectvalue is read only
                // when the form ended with OK.
                frm.ShowDialog();
                if (frm.DialogResult == DialogResult.OK)
                {
                    org = frm.selectvalue;
                    // The filter finds rows whose OrgCode equals the chosen code, and only the
                    // first match decides orgtype. Example: a chosen code whose OrgType is "2"
                    // sets orgtype to 0, while any other value leaves it at 1.
                    DataRow[] drs = dstable.Select("OrgCode='"+org+"'");
                    if (drs.Length > 0)
                    {
                        string sss = drs[0]["OrgType"].ToString();
                        if (sss.Equals("2"))
                        {
                            orgtype = 0;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                ClsFormInfo.LogError(e);
                return string.Empty;
            }
            finally
            {
                /// 关闭连接 
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }
            return org;
        }
        /// <summary>
        /// 生成客户/供应商/仓库文件/
        /// </summary>
        /// <param name="isLocal">是不是从本地采集数据</param>
        /// <param name="filepathname">要生成文件的名称</param>
        public int getCollaboratorFile(bool isLocal, String filepathname)
        {
            // Writes the vendor, customer and Stock rows from getCollaboratorinfoData to
            // filepathname as packed binary records and returns the number of rows written. It
            // returns -1 when isLocal is false, because then no query runs and dsBill stays null,
            // or when the query returned null. It returns -2 after logging an error raised while
            // building or writing records.
            System.Data.DataTable dsBill = null;
            if (isLocal)
            {
                dsBill = getCollaboratorinfoData();
            }
            if (dsBill == null)
            {
                return -1;
            }

               // Encoding.Default is the system ANSI code page, so the bytes written for IDs and
               // names depend on the machine's regional settings. Under a double-byte code page a
               // Chinese character takes two bytes.
               Encoding TMPencoding = Encoding.Default;
            try
            {
                // Deleting first and swallowing any error leaves a file that cannot be removed to
                // the FileMode.Create open below, which overwrites an existing file or throws.
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch { }
            // The stream is opened outside the try blocks, so an error while creating the file
            // propagates to the caller instead of turning into -2.
            FileStream sw = new FileStream(filepathname, System.IO.FileMode.Create);

            int itemIndex = 0; // 结构体的指针
            int nLoc1;
            int nLoc2;

            byte[] bb;
            // Each record is built in this 128-byte buffer, which is cleared for every row so a
            // shorter record never carries bytes left over from a longer one. The three header
            // bytes, the ID and name bytes and their two terminating zeros must all fit in 128.
            byte[] bbindex = new byte[128];

            string strID = string.Empty;
            string strName = string.Empty;
            int nFlag;

            // nlen is the number of bytes used in the current 4096-byte block, and ntotalLen is
            // the absolute file position just after the last record written.
            int ntotalLen = 0;
            int nlen = 0; 
            int nBlockIndex = 0;
            int nIndex = 0;

            try
            {
                foreach (System.Data.DataRow dr in dsBill.Rows)
                {
                    //初始化各个数组
                    itemIndex = 0;
                    strID = string.Empty;
                    strName = string.Empty;
                    System.Array.Clear(bbindex, 0, bbindex.Length);

                    //组装数据
                    if (dr["ID"] != null)
                    {
                        strID = dr["ID"].ToString();
                        if (!isLocal)
                        {
                            strID = strID.Trim();
                        }
                    }
                    if (dr["Name"] != null)
                    {
                        strName = dr["Name"].ToString();
                        if (!isLocal)
                        {
                            strName = strName.Trim();
                        }
                    }
                    // Flag comes from the union query (0, 1 or 2) and is stored XORed with 0xA0,
                    // so a customer row with flag 1 starts with the byte 0xA1.
                    nFlag = int.Parse(dr["flag"].ToString());
                    byte b = (byte)nFlag;
                    bbindex[itemIndex] = b;
                    bbindex[itemIndex] ^= 0xA0;
                    itemIndex++;

                    // The two length bytes are first filled with character counts and their
                    // positions are kept in nLoc1 and nLoc2. When the text is not empty they are
                    // overwritten with the encoded byte length plus one for the terminating zero.
                    // An empty field keeps 0 and writes no bytes.
                    bbindex[itemIndex] = (byte)(strID.Length);
                    nLoc1 = itemIndex;
                    itemIndex++;

                    bbindex[itemIndex] = (byte)(strName.Length);
                    nLoc2 = itemIndex;
                    itemIndex++;


                    if (strID.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strID);
                        // Example: flag 1, ID "C01" and name "AB" under an ASCII-compatible code
                        // page give A1 04 03 'C' '0' '1' 00 'A' 'B' 00, ten bytes in all.
                        bbindex[nLoc1] = (byte)(bb.Length + 1);
                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }

                    if (strName.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strName);
                        bbindex[nLoc2] = (byte)(bb.Length + 1);

                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }

                    // 正式写文件
                    nBlockIndex++;

                    // A record never straddles a 4096-byte boundary. If it does not fit in what is
                    // left of the block, the rest of the block is filled with zeros and the record
                    // starts the next block. Example: with nlen 4090 and a 10-byte record, 6 zero
                    // bytes are written, then the record, and nlen becomes 10.
                    if (nlen + itemIndex > 4096)
                    {
                        for (int i = 0; i < 4096 - nlen; i++)
                        {
                            sw.WriteByte(0);
                        }
                        sw.Write(bbindex, 0, itemIndex);
                        nlen = itemIndex;
                        nIndex++;

                        // ntotalLen becomes the start of the new block plus this record, which is
                        // the absolute position just after it.
                        ntotalLen = nIndex * 4096;
                        ntotalLen += itemIndex;

                    }
                    else
                    {
                        sw.Write(bbindex, 0, itemIndex);
                        nlen += itemIndex;
                        ntotalLen += itemIndex;
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception while building or writing records, int.Parse on the flag included,
                // is logged with the code shown and turns into -2. The finally block still flushes
                // and closes the partly written file.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", e.Message, ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }

            // On success the count equals the number of query rows, and each of them produced
            // exactly one record.
            return dsBill.Rows.Count;
        }



        /// <summary>
        /// 生成文件
        /// </summary>
        /// <param name="isLocal">是不是从本地采集数据</param>
        /// <param name="filepathname">要生成文件的名称</param>
        public int getGoodsFileIndexHX(bool isLocal, String filepathname,String filePathNameIndex,String filepathnameLot)
        {
                // Writes the goods file (filepathname) and the goods index file
                // (filePathNameIndex) from getGoodsinfoData; the lot file (filepathnameLot) is
                // written only when bcreateLot is set. The goods pass must come first, because it
                // produces the offsets and record numbers the other two passes write out. Returns
                // the number of goods rows read, -1 when isLocal is false or the query returned
                // null, and -2 after logging an error in any pass.
                System.Data.DataTable dsBill = null;
                if (isLocal)
                {
                    dsBill = getGoodsinfoData(string.Empty,string.Empty,string.Empty);
                }
                if (dsBill == null)
                {
                    return -1;
                }

                Encoding TMPencoding=Encoding.Default;
                try
                {
                    if (File.Exists(filepathname))
                    {
                        File.Delete(filepathname);
                    }
                }
                catch { }
                FileStream sw = new FileStream(filepathname, System.IO.FileMode.Create);

                // 是否生成索引文件
                bool bcreateIndex = true;
                System.IO.FileStream swLot = null; 
                // bcreateIndex and bcreateLot switch the two extra outputs on or off. With
                // bcreateLot false, ltLot stays null and filepathnameLot is neither deleted nor
                // written.
                bool bcreateLot = false;
                System.Collections.Generic.List<GoodsIndex> ltIndex = null;
                GoodsIndex aa;

                    System.Collections.Generic.List<GoodsLot> ltLot = null;
                if (bcreateIndex)
                {
                    try
                    {
                        if (File.Exists(filePathNameIndex))
                        {
                            File.Delete(filePathNameIndex);
                        }
                    }
                    catch { }
                    // ltIndex collects one GoodsIndex for each goods record that has a non-empty
                    // goods ID. Each entry holds the ID, its encoded byte length and the record's
                    // absolute offset in the goods file.
                    ltIndex = new System.Collections.Generic.List<GoodsIndex>();
                }
                if (bcreateLot)
                {
                    try
                    {
                        if (File.Exists(filepathnameLot))
                        {
                            File.Delete(filepathnameLot);
                        }
                    }
                    catch { }
                    ltLot = new System.Collections.Generic.List<GoodsLot>();
                }
                GoodsLot ss;
                int itemIndex = 0; // 结构体的指针
                int nLen;
                int nLenBM;
                int nLenName;
                int nLenSpec;
                int nLenUnits;
                int nLenPrice;
                int nLenIndexPrice;
                int nLenBatch;
                
                double dPrice = 0;
                double dOPrice = 0;
                double dPfPrice = 0;
                double dIndexPrice = 0;
                double dvenderPrice = 0;
                double dorginPrice = 0;
                double dValue;

                byte[] bb;
                // The goods record is built in this 1024-byte buffer: 4 header bytes, eight 4-byte
                // integers, then the barcode, ID, name (cut to 36 bytes) and spec-and-unit texts,
                // each followed by a zero byte. The lot and index passes later reuse the same
                // buffer.
                byte[] bbindex = new byte[1024];

                string strBM = string.Empty;
                string strID = string.Empty;
                string strName = string.Empty;
                string strSpec = string.Empty;
                string strUnits = string.Empty;
                string strBatch = string.Empty;
                string scProductDate = string.Empty;
                string scExpireDate = string.Empty;
                int nVal;
                int nLenID = 0;
                // nLenTotal is the absolute offset where the next goods record will start,
                // nLenTemp the number of bytes used in the current 4096-byte block, and nIndexPos
                // the number of the current block.
                int nLenTotal=0;
                int nLenTemp=0;
                int nBlockIndex = 0;
                int nLenLot = 0;
                int nIndex = 0;
                int nIndexPos = 0;
                int nLocIndex = 0;
                // sIndexNO and sLotNO hold the barcode and goods ID of the last record written,
                // and nIndex is the offset of the first record in the current run of equal
                // barcodes. nIndexLot counts the records written, starting from 1.
                string sIndexNO = string.Empty;
                int nIndexLot = 0;
                string sLotNO = string.Empty;

                try
                {
                    foreach (System.Data.DataRow dr in dsBill.Rows)// 商品条码文件
                    {
                        //初始化各个数组

                        itemIndex = 0;
                        strBM = string.Empty;
                        strID = string.Empty;
                        strName = string.Empty;
                        strSpec = string.Empty;
                        strUnits = string.Empty;
                        strBatch = string.Empty;
                        scProductDate = string.Empty;
                        scExpireDate = string.Empty;
                        System.Array.Clear(bbindex, 0, bbindex.Length);

                        dPrice = 0;
                        dOPrice = 0;
                        dPfPrice = 0;
                        dIndexPrice = 0;
                        dvenderPrice = 0;
                        dorginPrice = 0;

                        //组装数据
                        if (dr["cbarcode"] != null)
                        {
                            strBM = dr["cbarcode"].ToString();
                            if (!isLocal)
                            {
                                strBM = strBM.Trim();
                            }
                        }
                        if (dr["cgoodsID"] != null)
                        {
                            strID = dr["cgoodsID"].ToString();
                            if (!isLocal)
                            {
                                strID = strID.Trim();
                            }
                        }
                        if (dr["cbatch"] != null)
                        {
                            strBatch = dr["cbatch"].ToString();
                            if (!isLocal)
                            {
                                strBatch = strBatch.Trim();
                            }
                        }
                        if (dr["cgoodsname"] != null)
                        {
                            strName = dr["cgoodsname"].ToString();
                            if (!isLocal)
                            {
                                strName = strName.Trim();
                            }
                        }
                        if (dr["cspec"] != null)
                        {
                            strSpec = dr["cspec"].ToString();
                            if (!isLocal)
                            {
                                strSpec = strSpec.Trim();
                            }
                        }
                        if (dr["cunits"] != null)
                        {
                            strUnits = dr["cunits"].ToString();
                            if (!isLocal)
                            {
                                strUnits = strUnits.Trim();
                            }
                        }
                        if (dr["cProductDate"] != null)
                        {
                            scProductDate = dr["cProductDate"].ToString();
                            if (!isLocal)
                            {
                                scProductDate = scProductDate.Trim();
                            }
                        }
                        if (dr["cExpireDate"] != null)
                        {
                            scExpireDate = dr["cExpireDate"].ToString();
                            if (!isLocal)
                            {
                                scExpireDate = scExpireDate.Trim();
                            }
                        }
                        if (dr["famount"] != null)
                        {
                            if (dr["famount"].ToString().Length > 0)
                            {
                                // Quantities and prices are multiplied by 100 here and rounded to
                                // an int by Convert.ToInt32 later, so two decimal places survive.
                                // Example: 12.34 gives 1234 and 2.5 gives 250. An empty field
                                // leaves the value at 0, while non-numeric text makes double.Parse
                                // throw and the export return -2.
                                dValue = double.Parse(dr["famount"].ToString());
                                dValue = dValue * 100;
                                dIndexPrice = dValue;
                            }
                        }
                        if (dr["finprice"] != null)
                        {
                            if (dr["finprice"].ToString().Length > 0)
                            {
                                dValue = double.Parse(dr["finprice"].ToString());
                                dValue = dValue * 100;
                                dPrice = dValue;
                            }
                        }
                        if (dr["foutprice_1"] != null)
                        {
                            if (dr["foutprice_1"].ToString().Length > 0)
                            {
                                dValue = double.Parse(dr["foutprice_1"].ToString());
                                dValue = dValue * 100;
                                dOPrice = dValue;
                            }
                        }
                        if (dr["foutprice_2"] != null)
                        {
                            if (dr["foutprice_2"].ToString().Length > 0)
                            {
                                dValue = double.Parse(dr["foutprice_2"].ToString());
                                dValue = dValue * 100;
                                dPfPrice = dValue;
                            }
                        }
                        if (dr["cvender"] != null)
                        {
                            if (dr["cvender"].ToString().Length > 0)
                            {
                                // cvender and corigin are parsed as numbers because ImportDBFGOODS
                                // fills them from the numeric DBF fields JPrice and Price.
                                dValue = double.Parse(dr["cvender"].ToString());
                                dValue = dValue * 100;
                                dvenderPrice = dValue;
                            }
                        }
                        if (dr["corigin"] != null)
                        {
                            if (dr["corigin"].ToString().Length > 0)
                            {
                                dValue = double.Parse(dr["corigin"].ToString());
                                dValue = dValue * 100;
                                dorginPrice = dValue;
                            }
                        }
                        // nVal defaults to 1 when cremark is empty and becomes the first 4-byte
                        // integer of the record. Because int.Parse accepts only whole numbers, a
                        // cremark such as "2.5" raises an exception.
                        nVal = 1;
                        if (dr["cremark"] != null)
                        {
                            if (dr["cremark"].ToString().Length > 0)
                            {
                                nVal = int.Parse(dr["cremark"].ToString());
                            }
                        }



                        // 条码批次对应表
                        if ((!strBM.Equals(sIndexNO)) || (!strID.Equals(sLotNO)))
                        {
                            nIndexLot++;
                        }
                        // With bcreateLot set, every row that has a batch becomes a GoodsLot
                        // carrying the goods ID, the batch, the scaled famount as stock and the
                        // number of the goods record it belongs to. This includes rows whose own
                        // goods record was skipped as a repeat.
                        if (bcreateLot && strBatch.Length > 0)
                        {
                            // 同一个商品，多个批次，为单个商品的指针，和单个商品的库存量，可以用来查找单个商品的库存量
                            ss = new GoodsLot(strID, strBatch, dIndexPrice, nIndexLot, scProductDate, scExpireDate);
                            ltLot.Add(ss);
                        }


                        // 同一条码，多个商品，以第一次生成的索引为准
                        if ((!strBM.Equals(sIndexNO)) || (!strID.Equals(sLotNO)))
                        {
                            // The first byte starts as 0x80 XORed with the goods ID's character
                            // count, and its position is kept in nLenIndexPrice. The ID block
                            // below replaces it with 0x80 XOR (encoded byte length + 1). Example:
                            // ID "1001" gives 0x80 ^ 5 = 0x85.
                            bbindex[itemIndex] = 0x80;

                            nLenIndexPrice = itemIndex;
                            bbindex[itemIndex] ^= (byte)strID.Length;
                            itemIndex++;



                            // The next three bytes hold the barcode, name and combined
                            // spec-and-unit lengths. Their positions are kept in nLenBM, nLenName
                            // and nLenUnits so the final values can be filled in once the texts
                            // are encoded.
                            bbindex[itemIndex] = (byte)(strBM.Length);
                            nLenBM = itemIndex;
                            itemIndex++;
                            bbindex[itemIndex] = (byte)(strName.Length);
                            nLenName = itemIndex;
                            itemIndex++;
                            bbindex[itemIndex] = (byte)(strUnits.Length + strSpec.Length);
                            nLenUnits = itemIndex;
                            itemIndex++;


                            // 增加识别ID
                            bb = System.BitConverter.GetBytes(nVal);
                            // Each integer is written from BitConverter's bytes in reverse order,
                            // which on a little-endian machine puts the most significant byte
                            // first. Example: 1 becomes 00 00 00 01.
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            // 同一个条码有多个编码
                            if (!strBM.Equals(sIndexNO))
                            {
                                // A new barcode starts a new run, and this record's own offset
                                // becomes the run pointer, while records that share the previous
                                // barcode keep pointing to the first record of their run. Example:
                                // rows B1/G1, B1/G2 and B2/G3 written at offsets 0, 60 and 120
                                // carry the pointers 0, 0 and 120.
                                sIndexNO = strBM;
                                nIndex = nLenTotal;
                            }
                            // nLocIndex remembers where the run pointer sits, so it can be patched
                            // if the record is moved to the next block.
                            nLocIndex = itemIndex;
                            nVal = System.Convert.ToInt32(nIndex);
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            // The six values that follow are finprice, foutprice_1, foutprice_2,
                            // cvender, corigin and famount, each already multiplied by 100, always
                            // in this order.
                            nVal = System.Convert.ToInt32(dPrice);
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            nVal = System.Convert.ToInt32(dOPrice);
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            nVal = System.Convert.ToInt32(dPfPrice);
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            nVal = System.Convert.ToInt32(dvenderPrice);
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            nVal = System.Convert.ToInt32(dorginPrice);
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;

                            nVal = System.Convert.ToInt32(dIndexPrice);// 索引库存
                            bb = System.BitConverter.GetBytes(nVal);
                            bbindex[itemIndex] = bb[3];
                            bbindex[itemIndex + 1] = bb[2];
                            bbindex[itemIndex + 2] = bb[1];
                            bbindex[itemIndex + 3] = bb[0];
                            itemIndex += 4;


                            // 条码数组
                            if (strBM.Length > 0)
                            {
                                bb = TMPencoding.GetBytes(strBM);
                                // The barcode length byte is the character count plus one, and
                                // that many encoded bytes are copied. For single-byte characters
                                // such as digits, this equals the encoded length.
                                bbindex[nLenBM] = (byte)(strBM.Length + 1);
                                for (int i = 0; i < strBM.Length; i++)
                                {
                                    bbindex[itemIndex + i] = bb[i];

                                }
                                itemIndex += strBM.Length;
                                bbindex[itemIndex] = 0;
                                itemIndex++;

                            }

                            // ID数组
                            if (strID.Length > 0)
                            {
                                bb = TMPencoding.GetBytes(strID);

                                // The first byte is rebuilt from 0x80 so the earlier XOR with the
                                // character count does not mix with the byte length. nLenID keeps
                                // the encoded length for the index entry, and an empty ID sets it
                                // to 0, which keeps the record out of the index.
                                bbindex[nLenIndexPrice] = 0x80;
                                bbindex[nLenIndexPrice] ^= (byte)(bb.Length + 1);

                                for (int i = 0; i < bb.Length; i++)
                                {
                                    bbindex[itemIndex + i] = bb[i];

                                }
                                itemIndex += bb.Length;
                                bbindex[itemIndex] = 0;
                                itemIndex++;
                                nLenID = bb.Length;
                            }
                            else
                            {
                                nLenID = 0;
                            }

                            // 商品名称
                            if (strName.Length > 0)
                            {
                                bb = TMPencoding.GetBytes(strName);
                                // A name longer than 36 encoded bytes is cut to its first 36
                                // bytes, so the length byte is at most 37. Example: a 40-byte name
                                // writes 36 bytes and a zero, with length byte 37.
                                if (bb.Length > 36)
                                {
                                    bbindex[nLenName] = (byte)(36 + 1);

                                    for (int i = 0; i < 36; i++)
                                    {
                                        bbindex[itemIndex + i] = bb[i];

                                    }
                                    itemIndex += 36;
                                }
                                else
                                {
                                    bbindex[nLenName] = (byte)(bb.Length + 1);

                                    for (int i = 0; i < bb.Length; i++)
                                    {
                                        bbindex[itemIndex + i] = bb[i];

                                    }
                                    itemIndex += bb.Length;
                                }
                                bbindex[itemIndex] = 0;
                                itemIndex++;
                            }

                            // 规格型号
                            bb = TMPencoding.GetBytes(strSpec);
                            for (int i = 0; i < bb.Length; i++)
                            {
                                bbindex[itemIndex + i] = bb[i];
                            }
                            nLenSpec = bb.Length;
                            itemIndex += bb.Length;

                            // 分隔符
                            bbindex[itemIndex] = 0x09;
                            itemIndex++;
                            nLenSpec++;



                            // 计量单位
                            bb = TMPencoding.GetBytes(strUnits);
                            for (int i = 0; i < bb.Length; i++)
                            {
                                bbindex[itemIndex + i] = bb[i];
                            }
                            itemIndex += bb.Length;

                            nLenSpec += bb.Length;
                            bbindex[nLenUnits] = (byte)(nLenSpec + 1);
                            bbindex[itemIndex] = 0;
                            itemIndex++;

                            nBlockIndex++;

                            // 记录最近的一次条码
                            sLotNO = strID;
                            sIndexNO = strBM;

                            // Records are packed as in getCollaboratorFile: a record that would
                            // cross the 4096-byte boundary is moved to the start of the next block
                            // after zero padding.
                            if (nLenTemp + itemIndex > 4096)
                            {
                                // A barcode run starting with this record begins after the padding.
                                if (nIndex == nLenTotal)
                                {
                                    // The pointer is patched only when this record began its
                                    // barcode run, that is when nIndex still equals its planned
                                    // offset; it then becomes the start of the next block.
                                    // Example: in block 0 with nLenTemp 4080 and a 50-byte record,
                                    // 16 zero bytes are written and the pointer becomes 4096.
                                    nIndex = (nIndexPos + 1) * 4096;
                                    bb = System.BitConverter.GetBytes(nIndex);
                                    bbindex[nLocIndex] = bb[3];
                                    bbindex[nLocIndex + 1] = bb[2];
                                    bbindex[nLocIndex + 2] = bb[1];
                                    bbindex[nLocIndex + 3] = bb[0];
                                }
                                for (int i = 0; i < 4096 - nLenTemp; i++)
                                {
                                    sw.WriteByte(0);
                                }
                                sw.Write(bbindex, 0, itemIndex);
                                nLenTemp = itemIndex;
                                nIndexPos++;
                                // After the move, nLenTotal is first set to the start of the
                                // block, so the index entry records where the record really
                                // begins, and is then advanced past the record.
                                nLenTotal = nIndexPos * 4096;
                                // 构建索引文件,把所有的商品条码/长度/绝对长度放到一个文件中

                                if (bcreateIndex&&nLenID>0)
                                {
                                    aa = new GoodsIndex(strID, nLenID, nLenTotal);
                                    ltIndex.Add(aa);
                                }
                                nLenTotal += itemIndex;
                                
                            }
                            else
                            {
                                // When the record stays in the current block, the index entry
                                // records nLenTotal before it is advanced, which is the record's
                                // start offset.
                                if (bcreateIndex&&nLenID>0)
                                {
                                    aa = new GoodsIndex(strID, nLenID, nLenTotal);
                                    ltIndex.Add(aa);
                                }
                                sw.Write(bbindex, 0, itemIndex);
                                nLenTemp += itemIndex;
                                nLenTotal += itemIndex;
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // Parse failures of prices or cremark end up here as well as I/O errors. The
                    // method returns -2 before the lot and index files are produced, and an index
                    // file deleted earlier is not recreated.
                    ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", e.Message, ClsGlobal.ConfigTypeName);
                    return -2;
                }
                finally
                {
                    sw.Flush();
                    sw.Close();
                }

                //生成批次文件 
                if (bcreateLot)
                {
                    // With bcreateLot set, the lot file groups GoodsLot entries by goods record
                    // and batch. LotComparer puts the entries of one goods record together and
                    // sorts their batches by length and then text, so equal batches become
                    // neighbours that can be merged.
                    swLot = new System.IO.FileStream(filepathnameLot, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                    ltLot.Sort(0, ltLot.Count, new LotComparer());
                    String scBmSave = string.Empty;


                    nBlockIndex = 0;
                    nLenLot = 0;
                    itemIndex = 0;
                    int nIndexlot = 0;
                    nLenPrice = 0;
                    int nitemcnt = 0;
                    int nitemcntsave = 0;
                    int nLenLotTemp;
                    int nLenLotTemp2;
                    nLenLotTemp = 0;
                    nLenLotTemp2 = 0;
                    try
                    {


                        // 从小到大开始按批次写
                        for (int i = 0; i <= ltLot.Count; i++)
                        {
                            // The loop runs one step past the end. At i equal to Count nothing is
                            // read, and the record still in the buffer is written before the
                            // break.
                            if (i < ltLot.Count)
                            {
                                strBM = ltLot[i].strbm;
                                strBatch = ltLot[i].strlotno;
                                nitemcnt = ltLot[i].nitemindex;
                                scProductDate = ltLot[i].strProductDate;
                                scExpireDate = ltLot[i].strExpireDate;

                            }
                            // A new lot record begins when the goods record number or the batch
                            // changes, and the record being built is written first. On the first
                            // entry nitemcntsave is 0 while record numbers start at 1, so the test
                            // is true, but itemIndex is still 0 and nothing is written.
                            if (i == ltLot.Count || (nitemcnt != nitemcntsave) || ((!strBatch.Equals(scBmSave) && scBmSave.Length > 0)))// 需要新增包
                            {
                                if (itemIndex > 0)// 入库
                                {
                                    if (nLenLotTemp + itemIndex > 4096)
                                    {
                                        for (int j = 0; j < 4096 - nLenLotTemp; j++)
                                        {
                                            swLot.WriteByte(0);
                                        }
                                        swLot.Write(bbindex, 0, itemIndex);
                                        nLenLotTemp = itemIndex;
                                        nLenLot++;
                                        nLenLotTemp2 = nLenLot * 4096;
                                        nLenLotTemp2 += itemIndex;
                                    }
                                    else
                                    {
                                        swLot.Write(bbindex, 0, itemIndex);
                                        nLenLotTemp += itemIndex;
                                        nLenLotTemp2 += itemIndex;
                                    }
                                }

                                if (i == ltLot.Count)
                                {
                                    break;
                                }
                            }
                            if (nitemcnt == nitemcntsave && strBatch.Equals(scBmSave))
                            {
                                // Entries with the same goods record and batch add their stock to
                                // dPrice, and the 4-byte stock field at nLenPrice is rewritten
                                // with the running total. Example: two entries of 200 and 300
                                // after scaling leave 500.
                                dPrice += ltLot[i].nstockqty;// 汇总相同批次的库存量

                                nVal = System.Convert.ToInt32(dPrice);
                                bb = System.BitConverter.GetBytes(nVal);
                                bbindex[nLenPrice] = bb[3];
                                bbindex[nLenPrice + 1] = bb[2];
                                bbindex[nLenPrice + 2] = bb[1];
                                bbindex[nLenPrice + 3] = bb[0];
                                nBlockIndex++;
                            }
                            else
                            {
                                itemIndex = 0;
                                nBlockIndex = 0;
                                dPrice = 0;
                                System.Array.Clear(bbindex, 0, bbindex.Length);

                                // A lot record holds 0xD0, a length byte, the goods record number,
                                // the offset of the first lot record of that goods record and the
                                // stock total. These are followed by the batch, the production
                                // date and the expiry date, separated by tabs and closed by a
                                // zero.
                                bbindex[itemIndex] = 0xD0;
                                nLenIndexPrice = itemIndex;
                                itemIndex++;


                                bbindex[itemIndex] = (byte)(strBatch.Length);
                                nLen = itemIndex;
                                itemIndex++;
                                if (nitemcnt != nitemcntsave)
                                {
                                    // nLenLotTemp2 is the end of the lot data written so far. It
                                    // is taken only when the goods record changes, so all batches
                                    // of one goods record carry the same starting offset.
                                    nIndexlot = nLenLotTemp2;
                                }
                                // 增加商品在索引里的位置
                                nVal = System.Convert.ToInt32(nitemcnt);
                                bb = System.BitConverter.GetBytes(nVal);
                                bbindex[itemIndex] = bb[3];
                                bbindex[itemIndex + 1] = bb[2];
                                bbindex[itemIndex + 2] = bb[1];
                                bbindex[itemIndex + 3] = bb[0];
                                itemIndex += 4;

                                nVal = System.Convert.ToInt32(nIndexlot);
                                bb = System.BitConverter.GetBytes(nVal);
                                bbindex[itemIndex] = bb[3];
                                bbindex[itemIndex + 1] = bb[2];
                                bbindex[itemIndex + 2] = bb[1];
                                bbindex[itemIndex + 3] = bb[0];
                                itemIndex += 4;

                                //增加库存量
                                nLenPrice = itemIndex;
                                dPrice = ltLot[i].nstockqty;
                                nVal = System.Convert.ToInt32(dPrice);
                                bb = System.BitConverter.GetBytes(nVal);
                                bbindex[itemIndex] = bb[3];
                                bbindex[itemIndex + 1] = bb[2];
                                bbindex[itemIndex + 2] = bb[1];
                                bbindex[itemIndex + 3] = bb[0];
                                itemIndex += 4;

                                bb = TMPencoding.GetBytes(strBatch);
                                for (int j = 0; j < bb.Length; j++)
                                {
                                    bbindex[itemIndex + j] = bb[j];
                                }
                                nLenIndexPrice = bb.Length;
                                itemIndex += bb.Length;

                                bbindex[itemIndex] = 9;
                                itemIndex++;
                                nLenIndexPrice++;

                                bb = TMPencoding.GetBytes(scProductDate);
                                if (bb.Length > 0)
                                {
                                    for (int j = 0; j < bb.Length; j++)
                                    {
                                        bbindex[itemIndex + j] = bb[j];
                                    }
                                    nLenIndexPrice += bb.Length;
                                    itemIndex += bb.Length;
                                }
                                bbindex[itemIndex] = 9;
                                itemIndex++;
                                nLenIndexPrice++;


                                bb = TMPencoding.GetBytes(scExpireDate);
                                if (bb.Length > 0)
                                {
                                    for (int j = 0; j < bb.Length; j++)
                                    {
                                        bbindex[itemIndex + j] = bb[j];
                                    }
                                    nLenIndexPrice += bb.Length;
                                    itemIndex += bb.Length;
                                }
                                bbindex[itemIndex] = 0;
                                itemIndex++;
                                nLenIndexPrice++;




                                // The length byte counts the text bytes plus the two tabs and the
                                // closing zero. Example: batch "A1" with both dates empty gives 2
                                // + 3 = 5.
                                bbindex[nLen] = (byte)(nLenIndexPrice);
                                nBlockIndex++;

                                scBmSave = strBatch;// 保存上一个序列号
                                nitemcntsave = nitemcnt;
                            }


                        }
                    }
                    catch (Exception e)
                    {
                        // A failure while writing the lot file returns -2 before the index file is
                        // produced.
                        ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", e.Message, ClsGlobal.ConfigTypeName);
                        return -2;
                    }
                    finally
                    {
                        swLot.Flush();
                        swLot.Close();
                    }
                }

                // 生成索引文件  
                if (bcreateIndex)
                {
                    // The index file is built from ltIndex sorted by InexComparer, so shorter
                    // goods IDs come first and equal IDs become neighbours. Each run of equal IDs
                    // is written as one record listing the offsets of all goods records with that
                    // ID.
                    sw = new System.IO.FileStream(filePathNameIndex, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                    ltIndex.Sort(0, ltIndex.Count, new InexComparer());
                    String scBm = string.Empty;

                    nBlockIndex = 0;
                    nLenTemp = 0;
                    itemIndex = 0;
                    int nIndexCnt = 0;
                    // nIndexPos is reused here as the position of the count byte inside the index
                    // record being built.
                    nIndexPos = 1;

                    try
                    {
                        // 从小到大开始按批次写
                        for (int i = 0; i <= ltIndex.Count; i++)
                        {
                            if (i < ltIndex.Count)
                            {
                                strBM = ltIndex[i].strGoodsNum;
                            }
                            // The current index record is written when the ID changes or the list
                            // ends. The scBm length check skips the first entry, when no record
                            // exists yet.
                            if (i == ltIndex.Count || ((!strBM.Equals(scBm)) && scBm.Length > 0))// 需要新增包
                            {
                                if (itemIndex > 0)// 入库
                                {
                                    if (nLenTemp + itemIndex > 4096)
                                    {
                                        for (int j = 0; j < 4096 - nLenTemp; j++)
                                        {
                                            sw.WriteByte(0);
                                        }
                                        sw.Write(bbindex, 0, itemIndex);
                                        nLenTemp = itemIndex;
                                        nBlockIndex++;
                                    }
                                    else
                                    {
                                        sw.Write(bbindex, 0, itemIndex);
                                        nLenTemp += itemIndex;
                                    }
                                }

                                if (i == ltIndex.Count)
                                {
                                    break;
                                }
                            }

                            if (strBM.Equals(scBm))
                            {
                                // Another goods record with the same ID raises the count byte and
                                // appends its 4-byte offset. Example: an ID found at offsets 0 and
                                // 4096 yields count 2 followed by 00 00 00 00 and 00 00 10 00.
                                bbindex[nIndexPos] = (byte)(nIndexCnt + 1);
                                nVal = System.Convert.ToInt32(ltIndex[i].nIndex);
                                bb = System.BitConverter.GetBytes(nVal);
                                bbindex[itemIndex] = bb[3];
                                bbindex[itemIndex + 1] = bb[2];
                                bbindex[itemIndex + 2] = bb[1];
                                bbindex[itemIndex + 3] = bb[0];
                                itemIndex += 4;


                                nIndexCnt++;
                            }
                            else
                            {
                                itemIndex = 0;
                                nIndexCnt = 0;
                                System.Array.Clear(bbindex, 0, bbindex.Length);

                                // A new index record starts with 0xC0 XORed with the ID byte
                                // length plus one, then a count byte of 1, the ID bytes, a zero
                                // and the first offset. Example: ID "1001" gives C5 01 '1' '0' '0'
                                // '1' 00 followed by four offset bytes.
                                bbindex[itemIndex] = 0xC0;
                                nLenBatch = itemIndex;
                                bbindex[itemIndex] ^= (byte)strBM.Length;
                                itemIndex++;

                                bbindex[itemIndex] = 1;
                                nIndexPos = itemIndex;
                                itemIndex++;

                                bb = TMPencoding.GetBytes(strBM);
                                bbindex[nLenBatch] = 0xC0;
                                bbindex[nLenBatch] ^= (byte)(bb.Length + 1);
                                for (int j = 0; j < bb.Length; j++)
                                {
                                    bbindex[itemIndex + j] = bb[j];
                                }
                                itemIndex += bb.Length;
                                bbindex[itemIndex] = 0;
                                itemIndex++;
                                nLenID = bb.Length;



                                nVal = System.Convert.ToInt32(ltIndex[i].nIndex);
                                bb = System.BitConverter.GetBytes(nVal);
                                bbindex[itemIndex] = bb[3];
                                bbindex[itemIndex + 1] = bb[2];
                                bbindex[itemIndex + 2] = bb[1];
                                bbindex[itemIndex + 3] = bb[0];
                                itemIndex += 4;

                                nIndexCnt++;

                                scBm = strBM;
                            }


                        }

                    }
                    catch (Exception e)
                    {
                        ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", e.Message, ClsGlobal.ConfigTypeName);
                        return -2;
                    }
                    finally
                    {
                        sw.Flush();
                        sw.Close();
                    }
                }

                // Returns the number of goods rows read, which counts rows skipped as neighbouring
                // repeats, not the number of records written.
                return dsBill.Rows.Count;
            }
        /// <summary>
        /// 生成单据文件/
        /// </summary>
        /// <param name="isLocal">是不是从本地采集数据</param>
        /// <param name="type">0:采购/1:配送/2:盘点/3:批发销售/4:批发退货</param>
        /// <param name="filepathname">要生成文件的名称</param>
        public int getBillDataFile(bool isLocal,int type, String filepathname)
        {
            // Exports the Bills rows of one type to filepathname as packed records, using the same
            // zero-padded 4096-byte blocks as the other files. Returns the row count, -1 when
            // isLocal is false or no table came back, and -2 after logging an error.
            System.Data.DataTable dsBill = null;
            if (isLocal)
            {
                dsBill = geBillDatainfoData(type);
            }
            if (dsBill == null)
            {
                return -1;
            }


            Encoding TMPencoding = Encoding.Default;
            try
            {
                if (File.Exists(filepathname))
                {
                    File.Delete(filepathname);
                }
            }
            catch { }
            FileStream sw = new FileStream(filepathname, System.IO.FileMode.Create);


            int itemIndex = 0; // 结构体的指针
            int nLenVender;
            int nLenCust,nLenGood, nLenCode;
            int nLoc;
            int nLoc1;
            int nLoc2;



            byte[] bb;
            // The record is built in this 128-byte buffer: 8 header bytes, two 4-byte integers,
            // then up to six zero-terminated texts, all of which must fit.
            byte[] bbindex = new byte[128];

            string strbillno = string.Empty;
            string strOrg = string.Empty;
            string strCust = string.Empty;
            string strVendor = string.Empty;
            string strGoods = string.Empty;
            string strCode = string.Empty;
            int nMistake;
            double dInPrice = 0;
            double dWPrice = 0;

            double dValue;

            int ntotalLen = 0;
            int nlen = 0; 
            int nBlockIndex = 0;
            int nIndex = 0;
            byte bTmp;
            try
            {
                foreach (System.Data.DataRow dr in dsBill.Rows)
                {
                    //初始化各个数组
                    itemIndex = 0;
                    strbillno = string.Empty;
                    strOrg = string.Empty;
                    strVendor = string.Empty;
                    strCust = string.Empty;
                    strGoods = string.Empty;
                    strCode = string.Empty;

                    System.Array.Clear(bbindex, 0, bbindex.Length);

                    dInPrice = 0;
                    dWPrice = 0;

                    //组装数据
                    if (dr["cgoodsID"] != null)
                    {
                        strGoods = dr["cgoodsID"].ToString();
                        if (!isLocal)
                        {
                            strGoods = strGoods.Trim();
                        }
                    }
                    if (dr["cbarcode"] != null)
                    {
                        strCode = dr["cbarcode"].ToString();
                        if (!isLocal)
                        {
                            strCode = strCode.Trim();
                        }
                    }
                    
                    // The organisation code and the bill number are always trimmed, whatever
                    // isLocal says, while the goods ID and the barcode are trimmed only when
                    // isLocal is false.
                    if (dr["cstock"] != null)
                    {
                        strOrg = dr["cstock"].ToString();
                        strOrg = strOrg.Trim();
                    }

                    // cvender fills a different slot depending on type: type 3 puts it in the
                    // customer field, type 6 in the vendor field, and any other type leaves both
                    // empty, so their length bytes stay 0.
                    if (type == 3)
                    {
                        strCust = dr["cvender"].ToString();

                    }
                    else if (type == 6)
                    {
                        strVendor = dr["cvender"].ToString();

                    }

                    if (dr["cBillNo"] != null)
                    {
                        strbillno = dr["cBillNo"].ToString();
                        strbillno = strbillno.Trim();
                    }
                    // Flag is the type repeated by geBillDatainfoData, so nMistake equals type.
                    nMistake = int.Parse(dr["flag"].ToString());
                   

                    if (dr["famount"] != null)
                    {
                        if (dr["famount"].ToString().Length > 0)
                        {
                            // famount and foutprice_1 are scaled by 100 and rounded by
                            // Convert.ToInt32 below, with foutprice_1 written first and famount
                            // second. Example: famount 3 gives 300, written as 00 01 2C.
                            dValue = double.Parse(dr["famount"].ToString());
                            dValue = dValue * 100;
                            dWPrice = dValue;
                        }
                    }
                    if (dr["foutprice_1"] != null)
                    {
                        if (dr["foutprice_1"].ToString().Length > 0)
                        {
                            dValue = double.Parse(dr["foutprice_1"].ToString());
                            dValue = dValue * 100;
                            dInPrice = dValue;
                        }
                    }
                   
                    // 记录序号
                    bTmp = 0xB0;
                    // The first byte is 0xB0 XORed with the type, so type 2 gives 0xB2.
                    bTmp ^= (byte)nMistake;
                    bbindex[itemIndex] = bTmp;
                    itemIndex++;
                    bbindex[itemIndex] = (byte)(strbillno.Length);
                    nLoc1 = itemIndex;
                    itemIndex++;
                    bbindex[itemIndex] = (byte)(strOrg.Length);
                    nLoc2 = itemIndex;
                    itemIndex++;
                    // The fourth header byte is always 0 and has no text behind it.
                    bbindex[itemIndex] = 0;
                    itemIndex++;

                    bbindex[itemIndex] = (byte)(strVendor.Length);
                    nLenVender = itemIndex;
                    itemIndex++;

                    bbindex[itemIndex] = (byte)(strCust.Length);
                    nLenCust = itemIndex;
                    itemIndex++;
                    bbindex[itemIndex] = (byte)(strGoods.Length);
                    nLenGood = itemIndex;
                    itemIndex++;
                    bbindex[itemIndex] = (byte)(strCode.Length);
                    nLenCode = itemIndex;
                    itemIndex++;

                    nLoc = System.Convert.ToInt32(dInPrice);
                    bb = System.BitConverter.GetBytes(nLoc);
                    bbindex[itemIndex] = bb[3];
                    bbindex[itemIndex + 1] = bb[2];
                    bbindex[itemIndex + 2] = bb[1];
                    bbindex[itemIndex + 3] = bb[0];
                    itemIndex += 4;



                    nLoc = System.Convert.ToInt32(dWPrice);
                    bb = System.BitConverter.GetBytes(nLoc);
                    bbindex[itemIndex] = bb[3];
                    bbindex[itemIndex + 1] = bb[2];
                    bbindex[itemIndex + 2] = bb[1];
                    bbindex[itemIndex + 3] = bb[0];
                    itemIndex += 4;

                    //写数据
                    if (strbillno.Length > 0)
                    {
                        // Each text that is present overwrites its length byte with its encoded
                        // length plus one and is followed by a zero. The order is bill number,
                        // organisation, vendor, customer, goods ID and barcode. Example: bill "P1"
                        // gives length byte 3 and the bytes 'P' '1' 00.
                        bb = TMPencoding.GetBytes(strbillno);
                        bbindex[nLoc1] = (byte)(bb.Length + 1);
                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }
                    if (strOrg.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strOrg);
                        bbindex[nLoc2] = (byte)(bb.Length + 1);
                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }
                    if (strVendor.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strVendor);
                        bbindex[nLenVender] = (byte)(bb.Length + 1);
                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;
                    }
                    if (strCust.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strCust);
                        bbindex[nLenCust] = (byte)(bb.Length + 1);
                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }
                    if (strGoods.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strGoods);
                        bbindex[nLenGood] = (byte)(bb.Length + 1);
                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }
                    if (strCode.Length > 0)
                    {
                        bb = TMPencoding.GetBytes(strCode);
                        bbindex[nLenCode] = (byte)(bb.Length + 1);

                        for (int i = 0; i < bb.Length; i++)
                        {
                            bbindex[itemIndex + i] = bb[i];

                        }
                        itemIndex += bb.Length;
                        bbindex[itemIndex] = 0;
                        itemIndex++;

                    }
                    nBlockIndex++;
                    // 写文件
                    if (nlen + itemIndex > 4096)
                    {
                        // Same block rule: 4096 - nlen zero bytes move a record that does not fit
                        // to the start of the next block.
                        for (int i = 0; i < 4096 - nlen; i++)
                        {
                            sw.WriteByte(0);
                        }
                        sw.Write(bbindex, 0, itemIndex);
                        nlen = itemIndex;
                        nIndex++;

                        ntotalLen = nIndex * 4096;

                        ntotalLen += itemIndex;

                    }
                    else
                    {
                        sw.Write(bbindex, 0, itemIndex);
                        nlen += itemIndex;
                        ntotalLen += itemIndex;
                    }
                }

            }
            catch (Exception e)
            {
                // Parse errors on the flag or the amounts, as well as I/O errors, are logged and
                // return -2, and the partial file is still flushed and closed in finally.
                ClsGlobal.objErrorControl.WriteErrorLog("EU0001071","写文件出错！",e.Message,ClsGlobal.ConfigTypeName);
                return -2;
            }
            finally
            {
                sw.Flush();
                sw.Close();
            }

            return dsBill.Rows.Count;
        }

        /// <summary>
        /// Maps the type codes 0 to 7 to their display names, and any other value, negative ones
        /// included, to an empty string. Codes 0 to 4 and 6 are the type values getBillDataFile and
        /// geBillDatainfoData act on.
        /// </summary>
        public static String getHXTypeName(int nOrginType)
        {
            String strTypeName=string.Empty;
            switch (nOrginType)
            {
                case 0:
                    strTypeName="商品采购";
                    break;
                case 1:
                    strTypeName = "商品配送";
                    break;
                case 2:
                    strTypeName = "商品盘点";
                    break;
                case 3:
                    strTypeName = "批发销售";
                    break;
                case 4:
                    strTypeName = "批发退货";
                    break;
                case 5:
                    strTypeName = "要货";
                    break;
                case 6:
                    strTypeName = "验收";
                    break;
                case 7:
                    strTypeName = "退货";
                    break;
                default:
                    break;
            
            }
            return strTypeName;
        }

        /// <summary>
        /// Sets Aobj.nType to the display name for Aobj.nOrginType and nSubType to that code as
        /// text, so an unknown code leaves nType empty. Example: nOrginType 3 gives nSubType "3"
        /// and nType the name from case 3.
        /// </summary>
        public static void update(Entity.STK.ClsScanInfo Aobj)
        {
                Aobj.nType=getHXTypeName(Aobj.nOrginType);
                Aobj.nSubType=Aobj.nOrginType.ToString();
        }
        #endregion

        /// <summary>
        /// Holds one index entry per goods record: the goods ID, its encoded byte length and the
        /// record's absolute offset in the goods file. The constructor takes the length before the
        /// offset.
        /// </summary>
        private class GoodsIndex
        {
            public String strGoodsNum;
            public int nIndex;
            public int nLen;
            public GoodsIndex(String bm,int len,int index)
            {
                strGoodsNum = bm;
                nLen=len;
                nIndex=index;

            }
        }
        /// <summary>
        /// Orders entries by ID byte length and then by String.CompareTo, which is
        /// culture-sensitive. Digit-only IDs without leading zeros therefore sort numerically: "99"
        /// comes before "100" because 2 is less than 3.
        /// </summary>
        private class InexComparer : IComparer<GoodsIndex>
        {
            public int Compare(GoodsIndex x, GoodsIndex y)
            {
                if (x.nLen == y.nLen)
                {
                    return x.strGoodsNum.CompareTo(y.strGoodsNum);
                }
                else
                {
                    return (x.nLen - y.nLen);
                }
            }
        }
        /// <summary>
        /// Holds one batch entry for the lot file: strbm receives the goods ID, nstockqty the
        /// scaled famount and nitemindex the 1-based number of the goods record, plus the batch and
        /// both date texts. The two lengths are character counts taken in the constructor.
        /// </summary>
        private class GoodsLot
        {
            public String strbm;
            public int nbmlen ;
            public String strlotno;
            public int nlotlen;
            public double nstockqty;// 单个商品的的库存量
            public int nitemindex;// 商品的index
            public String strProductDate; // 生产日期
            public String strExpireDate; // 过期日期

            public GoodsLot(String bm, String lotno, double stockqty,int itemindex,String productDate,String ExpireDate)
            {
                strbm = bm;
                strlotno = lotno;
                nbmlen = bm.Length;
                nlotlen = strlotno.Length;
                nitemindex = itemindex;
                nstockqty = stockqty;
                strProductDate = productDate;
                strExpireDate = ExpireDate;

            }
        }
        /// <summary>
        /// Sorts by goods record number, then batch length, then batch text. All batches of one
        /// goods record are therefore adjacent, and equal batches sit next to each other so they
        /// can be merged.
        /// </summary>
        private class LotComparer : IComparer<GoodsLot>
        {
            public int Compare(GoodsLot x, GoodsLot y)
            {
                if (x.nitemindex == y.nitemindex)
                {
                    if (x.nlotlen == y.nlotlen)
                    {
                        return x.strlotno.CompareTo(y.strlotno);
                    }
                    else
                    {
                        return (x.nlotlen - y.nlotlen);
                    }
                }
                else
                {
                    return (x.nitemindex - y.nitemindex);
                }
            }
        }
    }
}
