/*
 * Moves data between dBase tables in the folder ClsGlobal.ssFileSendDir, the database behind
 * ClsGlobal.objTempDataConnect, and packed binary files. The ImportDBF* methods and ImportPFPrices
 * each empty one target table, then read a DBF table row by row and insert one row per record.
 * They return false on any exception or on any insert that affects no rows. getOrg and setOrg keep
 * one chosen organisation code in the bill table, and geBillDatainfoData uses it to filter bill
 * rows. The get*File methods query that database and write records byte by byte into 4096-byte
 * pages, so no record crosses a page boundary.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Data.OleDb;



using System.Text;
using System.IO;
using System.Collections.Generic;
using DBAccess.BRATANIA;


namespace Control.STK
{
   /// <summary>
   /// Extends ClsDataOPControl, and getGoodsFileIndexHX takes its goods rows from it through
   /// base.getGoodsinfoData. The class has no fields of its own, so each method works only through
   /// its arguments and ClsGlobal state.
   /// </summary>
   public class ClsHXDataControl : ClsDataOPControl
   {
      /// <summary>
      /// Copies goods rows from the dBase table named by filename into the table named by filetype,
      /// and both names go into the SQL text as given. Source columns map in order to the 13 target
      /// columns, so JPrice lands in cvender, Price in corigin and ItemCnt in cremark.
      /// getGoodsFileIndexHX later parses those three as numbers. Returns true only when the loop
      /// finishes without an exception and every insert reported at least one affected row.
      /// </summary>
      public bool ImportDBFGOODS(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         double dtemp;
         // nError counts inserts for which DataExecute returned zero or less. The loop keeps going
         // after such a row, so later rows are still inserted, but any nonzero count makes the
         // method return false at the end.
         int nError = 0;
         int nRow = 0;
         // Starts at 1 and rises once per row, so the modulo test in the loop fires on rows 100,
         // 200 and so on.
         int nCommitCount = 1;
         try
         {
            // Data Source is a directory. With the dBase 5.0 extended property, the Jet provider
            // treats each DBF file in it as a table, which is why filename is used as a table name
            // in the SELECT.
            PubConnect.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir
              + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            // The square brackets quote the table name, so a file name containing a dot can stand
            // as one identifier.
            cmd.CommandText = "SELECT * FROM [" + filename + "]";
            OleDbDataReader objReader = cmd.ExecuteReader();
            // The target table is emptied before any source row is read, and the result of this
            // delete is not checked. If the loop fails partway, the table holds only the rows
            // inserted so far.
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // The column list is shared by every insert; each row supplies only the values part,
            // built up in sqlI in the same order as these columns.
            sqlV = "Insert into " + filetype + " (cstock,cgoodsID, cbarcode, cgoodsname, cspec, cunits, finprice, foutprice_1, foutprice_2,cvender,corigin, famount, cremark) ";
           

            while (objReader.Read())
            {
               // Application.DoEvents lets the Windows Forms message loop run once every 100 rows,
               // so the window keeps responding during a long import. It also means other UI event
               // handlers can run in the middle of this loop.
               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();


               // Each field is read by column name, turned to text with ToString, quoted through
               // ClsCommon.GetSqlString and appended after a comma. A column name absent from the
               // DBF makes the indexer throw, and the whole import returns false.
               ltemp = objReader["OrgCode"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["PluCode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["BarCode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["PluName"].ToString();
               // Only name and spec are trimmed. Code, barcode and unit keep whatever surrounding
               // spaces ToString returns.
               ltemp = ltemp.Trim();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["Spec"].ToString();
               ltemp = ltemp.Trim();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["Unit"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               // A price that does not parse falls back to 0 instead of failing the row. This
               // includes an empty field or a DBNull, whose ToString gives an empty string.
               // double.Parse follows the current culture, so "12.5" reads as 12.5 only where the
               // dot is the decimal separator.
               ltemp = objReader["OJPrice"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               // This call passes the double itself. JPrice, Price and ItemCnt below are first
               // turned back into strings with dtemp.ToString, so those three go through the
               // string overload of GetSqlString.
               sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

               ltemp = objReader["PsPrice"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

               ltemp = objReader["PfPrice"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

               ltemp = objReader["JPrice"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               // JPrice is normalised through double before it is stored in cvender. With a
               // dot-decimal culture, "012.50" becomes "12.5", and text that does not parse
               // becomes "0".
               ltemp = dtemp.ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["Price"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               // Price takes the same round trip through double and ends up as text in corigin.
               ltemp = dtemp.ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["Counts"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               // Counts is stored in famount, the amount that getGoodsFileIndexHX later multiplies
               // by 100.
               sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

               ltemp = objReader["ItemCnt"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  // ItemCnt falls back to 1, not 0, when it does not parse. This matches the
                  // default of 1 that getGoodsFileIndexHX uses when cremark is empty.
                  dtemp = 1;
               }
               ltemp = dtemp.ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               // Each row becomes its own INSERT and runs at once. No transaction is opened here
               // around the inserts.
               sqlInsert = sqlV + "values ( " + sqlI + ")";

               if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                  nError++;
               else
                  nRow++;

               nCommitCount++;

            }
         }
         catch (Exception ex)
         {
            // Any exception is logged and turns into false: opening the source, a missing column
            // or an SQL failure. The finally block still closes the source connection.
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            // The connection is closed only when open, which covers the case where Open itself
            // threw.
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }


      /// <summary>
      /// Same flow as ImportDBFGOODS but through the Visual FoxPro OLE DB provider, which takes
      /// only the directory as Data Source. Each source row gives one vendor ID and its trimmed
      /// name.
      /// </summary>
      public bool ImportDBFVender(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         int nError = 0;
         int nRow = 0;
         int nCommitCount = 1;
         try
         {
            // The provider is chosen per table. The vendor, customer and count imports use this
            // one; goods, organisation, order and price imports use the Jet dBase connection.
            PubConnect.ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            cmd.CommandText = "SELECT * FROM [" + filename + "]";
            OleDbDataReader objReader = cmd.ExecuteReader();
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // Two target columns; VCode is kept exactly as read, while VName is trimmed.
            sqlV = "Insert into " + filetype + " (cvendorID,cvendorname) ";
            

            while (objReader.Read())
            {
               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();

               ltemp = objReader["VCode"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["VName"].ToString();
               ltemp = ltemp.Trim();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               sqlInsert = sqlV + "values ( " + sqlI + ")";

               if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                  nError++;
               else
                  nRow++;

               // The counter only paces the DoEvents call above; it has no effect on the inserts
               // themselves.
               nCommitCount++;

            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }
	   
      /// <summary>
      /// Mirrors ImportDBFVender for customers. CCode and the trimmed CName fill ccustomerID and
      /// ccustomername, with the same delete, per-row insert and error counting.
      /// </summary>
      public bool ImportDBFCustomer(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         int nError = 0;
         int nRow = 0;
         int nCommitCount = 1;
         try
         {
            PubConnect.ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            cmd.CommandText = "SELECT * FROM [" + filename + "]";
            OleDbDataReader objReader = cmd.ExecuteReader();
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // getCollaboratorinfoData later reads these two columns back from a table named
            // CUSTOMER as ID and Name.
            sqlV = "Insert into " + filetype + " (ccustomerID,ccustomername) ";
            

            while (objReader.Read())
            {
               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();

               ltemp = objReader["CCode"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["CName"].ToString();
               ltemp = ltemp.Trim();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               sqlInsert = sqlV + "values ( " + sqlI + ")";

               if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                  nError++;
               else
                  nRow++;

               nCommitCount++;

            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }

      /// <summary>
      /// Loads organisation rows through the Jet dBase connection. ORGCODE goes to cstorageID, the
      /// trimmed ORGNAME to cstoragename and the trimmed ORGTYPE to cremark. SelectOrg reads the
      /// same OrgType column straight from the DBF to decide the orgtype it hands back.
      /// </summary>
      public bool ImportDBFOrg(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         int nError = 0;
         int nRow = 0;
         int nCommitCount = 1;
         try
         {
            PubConnect.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir
              + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            cmd.CommandText = "SELECT * FROM [" + filename + "]";
            OleDbDataReader objReader = cmd.ExecuteReader();
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // getCollaboratorinfoData reads cstorageID and cstoragename from a table named Stock
            // as ID and Name with Flag 2.
            sqlV = "Insert into " + filetype + " (cstorageID,cstoragename,cremark) ";
            

            while (objReader.Read())
            {
               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();

               ltemp = objReader["ORGCODE"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["ORGNAME"].ToString();
               ltemp = ltemp.Trim();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["ORGTYPE"].ToString();
               ltemp = ltemp.Trim();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               sqlInsert = sqlV + "values ( " + sqlI + ")";

               if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                  nError++;
               else
                  nRow++;

               nCommitCount++;

            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }


      /// <summary>
      /// Loads count lines. pdno goes to cBillNo, orgcode to cstock, plucode and barcode to the
      /// goods columns, and counts to famount. counts is parsed as a double and becomes 0 when it
      /// does not parse.
      /// </summary>
      public bool ImportDBFCount(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         double dtemp;
         int nError = 0;
         int nRow = 0;
         int nCommitCount = 1;
         try
         {
            PubConnect.ConnectionString = "Provider=VFPOLEDB.1;Data Source=" + ClsGlobal.ssFileSendDir;
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            cmd.CommandText = "SELECT * FROM [" + filename + "]";
            OleDbDataReader objReader = cmd.ExecuteReader();
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // Five values per row, in this column order; the count line has no price column.
            sqlV = "Insert into " + filetype + " (cBillNo,cstock,cgoodsID,cbarcode,famount) ";
            

            while (objReader.Read())
            {

               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();

               ltemp = objReader["pdno"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["orgcode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["plucode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["barcode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["counts"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

               sqlInsert = sqlV + "values ( " + sqlI + ")";

               if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                  nError++;
               else
                  nRow++;

               nCommitCount++;

            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }

      /// <summary>
      /// Same shape as ImportDBFCount with VCODE added as cvender. ORDERNO becomes cBillNo and
      /// counts becomes famount, with 0 when it does not parse.
      /// </summary>
      public bool ImportDBFOrder(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         double dtemp;
         int nError = 0;
         int nRow = 0;
         int nCommitCount = 1;
         try
         {
            PubConnect.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir
              + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            cmd.CommandText = "SELECT * FROM [" + filename + "]";
            OleDbDataReader objReader = cmd.ExecuteReader();
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // For bill type 6, getBillDataFile writes cvender as the vendor string; this import
            // fills it from VCODE.
            sqlV = "Insert into " + filetype + " (cBillNo,cvender,cstock,cgoodsID,cbarcode,famount) ";
            

            while (objReader.Read())
            {
               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();

               ltemp = objReader["ORDERNO"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["VCODE"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["orgcode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["plucode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["barcode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["counts"].ToString();
               try
               {
                  dtemp = double.Parse(ltemp);
               }
               catch
               {
                  dtemp = 0;
               }
               sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

               sqlInsert = sqlV + "values ( " + sqlI + ")";

               if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                  nError++;
               else
                  nRow++;

               nCommitCount++;

            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }


      /// <summary>
      /// Keeps one price per pair of CCode and PluCode. The query sorts by CCode, PluCode and then
      /// RzDate descending, and a row is inserted only when its pair differs from the last inserted
      /// pair. Each pair therefore gets the price from its highest RzDate. Example: rows (C1, P1,
      /// RzDate 20, 5.0), (C1, P1, RzDate 10, 4.0) and (C1, P2, RzDate 10, 3.0) insert 5.0 for P1
      /// and 3.0 for P2.
      /// </summary>
      public bool ImportPFPrices(string filetype, string filename)
      {
         OleDbConnection PubConnect = new OleDbConnection();
         string ltemp;
         double dtemp;
         int nError = 0;
         int nRow = 0;
         int nCommitCount = 1;
         try
         {
            PubConnect.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir
              + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
            PubConnect.Open();

            OleDbCommand cmd = PubConnect.CreateCommand();
            // The ORDER BY drives the de-duplication below. Each row is compared only with the one
            // before it, so without the sort a pair would be inserted again each time it
            // reappeared.
            cmd.CommandText = "SELECT * FROM [" + filename + "] order by CCode,PluCode,RzDate desc";
            OleDbDataReader objReader = cmd.ExecuteReader();
            string cmdI = "delete from " + filetype;
            ClsGlobal.objTempDataConnect.DataExecute(cmdI);
            string sqlInsert = string.Empty;

            string sqlI = string.Empty;
            string sqlV = string.Empty;

            // Six columns: PfSaleNo goes to cBillNo, CCode to cvender, an empty string to cstock,
            // plucode to cgoodsID, an empty string to cbarcode, and PfPrice to foutprice_1.
            sqlV = "Insert into " + filetype + " (cBillNo,cvender,cstock,cgoodsID,cbarcode,foutprice_1) ";
            
            // strstock and strvender hold the current row's CCode and plucode; the Temp pair holds
            // the last inserted pair. strvender holds plucode despite its name.
            string strstock = string.Empty;
            string strvender = string.Empty;
            string strTempstock = string.Empty;
            string strTempvender = string.Empty;

            while (objReader.Read())
            {
               if ((nCommitCount) % 100 == 0)
                  Application.DoEvents();

               ltemp = objReader["PfSaleNo"].ToString();
               sqlI = ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["CCode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);
               strstock = ltemp;

               ltemp = string.Empty;
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

               ltemp = objReader["plucode"].ToString();
               sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);
               strvender = ltemp;
               // The Temp strings start empty, so the first row is inserted unless both its CCode
               // and its plucode are empty as well.
               if (!strstock.Equals(strTempstock) || !strvender.Equals(strTempvender))
               {
                  strTempvender = strvender;
                  strTempstock = strstock;

                  ltemp = string.Empty;
                  sqlI = sqlI + "," + ClsCommon.GetSqlString(ltemp);

                  // PfPrice is read only for inserted rows; the prices of the skipped older rows
                  // are never parsed.
                  ltemp = objReader["PfPrice"].ToString();
                  try
                  {
                     dtemp = double.Parse(ltemp);
                  }
                  catch
                  {
                     dtemp = 0;
                  }
                  sqlI = sqlI + "," + ClsCommon.GetSqlString(dtemp);

                  sqlInsert = sqlV + "values ( " + sqlI + ")";

                  if (ClsGlobal.objTempDataConnect.DataExecute(sqlInsert) <= 0)
                     nError++;
                  else
                     nRow++;

                  // nCommitCount advances only on inserted rows, so DoEvents runs once per 100
                  // inserts, not per 100 rows read. While the count sits at a multiple of 100,
                  // every skipped row calls DoEvents again.
                  nCommitCount++;
               }
            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return false;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }

         if (nError > 0)
            return false;

         return true;
      }

      /// <summary>
      /// Returns vendors, customers and stock locations as one table with columns Flag, ID and
      /// Name. Flag is 0, 1 or 2 for the three sources. UNION drops rows identical in all three
      /// columns, which can only happen within one source because Flag differs between them.
      /// </summary>
      public DataTable getCollaboratorinfoData()
      {
         string StrSql;
         StrSql = "select 0 as Flag,cvendorID as ID,cvendorname as Name from VENDOR "
                 + " union select 1 as Flag,ccustomerID as ID,ccustomername as Name from CUSTOMER"
                 + " union select 2 as Flag,cstorageID as ID,cstoragename as Name from Stock "
                 ;
         // The outer select lets ORDER BY apply to the combined result: all vendors first, then
         // customers, then stocks, each sorted by ID. getCollaboratorFile writes the records in
         // this order.
         StrSql = " select * from (" + StrSql + ") aa " + " order by Flag,ID";

         return ClsGlobal.objTempDataConnect.DataQuery(StrSql);
      }


      /// <summary>
      /// Returns every Bills row with the given type prepended as Flag. For any type except 3, only
      /// rows whose cstock equals the code saved by setOrg are kept; type 3 takes rows from every
      /// stock. When nothing has been saved, getOrg gives an empty string and the filter compares
      /// cstock with that.
      /// </summary>
      public DataTable geBillDatainfoData(int type)
      {
         string StrSql;
         // The "where 1=1" lets the optional cstock condition be appended with a plain "and".
         StrSql = "select " + type.ToString() + " as Flag, a.* from Bills a where 1=1 ";
         if (type != 3)
         {
            string strOrg = getOrg();
            StrSql = StrSql + " and cstock=" + ClsCommon.GetSqlString(strOrg);
         }
         // getBillDataFile writes the records in this order: goods ID, then barcode, then vendor.
         StrSql += "  order by cgoodsID,cbarcode,cvender";

         return ClsGlobal.objTempDataConnect.DataQuery(StrSql);
      }

      /// <summary>
      /// Reads the organisation code saved by setOrg from the BillNo column of the first bill row.
      /// Returns an empty string when the table is empty or the query returns null. The query sets
      /// no row order, which matters only if the table holds more than the single row setOrg
      /// leaves.
      /// </summary>
      public string getOrg()
      {
         string StrSql;
         StrSql = "select  * from Bill  ";

         DataTable dt = ClsGlobal.objTempDataConnect.DataQuery(StrSql);
         if (dt != null && dt.Rows.Count > 0)
         {
            return dt.Rows[0]["BillNo"].ToString();
         }
         return string.Empty;
      }

      /// <summary>
      /// Replaces the whole bill table with one row holding strorg, so getOrg returns it
      /// afterwards. Neither statement's result is checked, so unless DataExecute throws, this
      /// returns true. If the delete succeeds and the insert affects nothing, the table is left
      /// empty.
      /// </summary>
      public bool setOrg(string strorg)
      {
         string StrSql;
         StrSql = "delete from  bill ";
         ClsGlobal.objTempDataConnect.DataExecute(StrSql);

         // GetSqlString quotes the code; the value goes into the BillNo column that getOrg reads.
         StrSql = string.Format("insert into bill(BillNo) values ({0})", ClsCommon.GetSqlString(strorg));
         ClsGlobal.objTempDataConnect.DataExecute(StrSql);

         return true;
      }


      /// <summary>
      /// Shows the rows of a dBase table in a FrmShowSelect dialog and returns the value the user
      /// picks. Cancelling returns an empty string, and any exception is logged and also gives an
      /// empty string. orgtype is set to 1 before anything else, so every path leaves it set. It
      /// becomes 0 only when the chosen OrgCode's row has an OrgType of exactly "2".
      /// </summary>
      public string SelectOrg(string filename, ref int orgtype)
      {
         string lstrResult = string.Empty;
         OleDbConnection PubConnect = new OleDbConnection();
         orgtype = 1;

         try
         {
            PubConnect.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ClsGlobal.ssFileSendDir
              + ";Extended Properties=dBase 5.0;Persist Security Info=False;";
            PubConnect.Open();

            string StrSql = "SELECT * FROM [" + filename + "]";

            // The adapter loads the whole table into memory, so the dialog and the later Select
            // work on the same DataTable.
            DataTable dt = new DataTable();
            OleDbDataAdapter Aodata = new OleDbDataAdapter(StrSql, PubConnect);
            Aodata.Fill(dt);
            Boundary.EAI.FrmShowSelect frm = new Boundary.EAI.FrmShowSelect();
            frm.setData(dt, 0);
            // ShowDialog blocks until the user closes the form, and the source connection stays
            // open the whole time.
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
               // If selectvalue is null, that null is what the method returns.
               lstrResult = frm.selectvalue;
               // Single quotes are doubled so that a code such as O'1 still forms a valid filter
               // expression, and a null selection is matched as an empty string. Only the first
               // matching row's OrgType is checked.
               DataRow[] drs = dt.Select(string.Format("OrgCode='{0}'", (lstrResult ?? string.Empty).Replace("'", "''")));
               if (drs.Length > 0)
               {
                  string type = drs[0]["OrgType"].ToString();
                  // The comparison is exact text, so " 2" or "2.0" leave orgtype at 1.
                  if (type.Equals("2"))
                  {
                     orgtype = 0;
                  }
               }
            }
         }
         catch (Exception ex)
         {
            Boundary.EAI.ClsFormInfo.LogError(ex);
            return string.Empty;
         }
         finally
         {
            if (PubConnect.State == ConnectionState.Open)
               PubConnect.Close();
         }
         return lstrResult;
      }

      /// <summary>
      /// Writes the vendor, customer and stock list from getCollaboratorinfoData to filepathname as
      /// variable-length records packed into 4096-byte pages. Returns -1 when isLocal is false or
      /// the query gives null, and -2 when writing throws. Otherwise it returns the number of rows,
      /// one record per row.
      /// </summary>
      public int getCollaboratorFile(bool isLocal, string filepathname)
      {
         DataTable dt = null;
         if (isLocal)
         {
            dt = getCollaboratorinfoData();
         }
         if (dt == null)
            return -1;

         // Encoding.Default makes the text bytes depend on the platform's default encoding. For
         // non-ASCII text, byte counts can differ from character counts, and the slots below hold
         // byte counts.
         Encoding Encopagecode = Encoding.Default;


         // An existing file is deleted first and any error is ignored. FileMode.Create below would
         // also truncate a file that is still there.
         try
         {
            if (File.Exists(filepathname))
            {
               File.Delete(filepathname);
            }
         }
         catch { }
         // The FileStream is created outside the try blocks, so a failure to create the file
         // reaches the caller as an exception rather than -2.
         FileStream fs = new FileStream(filepathname, FileMode.Create);
         int ix = 0;
         int ny;
         int n2;
         int n1;
         byte[] bytes;
         // Each record is built here in turn and cleared before use. The ID and name must fit in
         // 128 bytes together with the three leading bytes and two terminators. A longer record
         // throws inside the loop and ends in -2, with the records already written kept in the
         // file.
         byte[] putbuf = new byte[128];
         string strData = string.Empty;
         string strData1 = string.Empty;
         int nflag;
         int count = 0;
         // nPostion is the byte offset inside the current 4096-byte page, totalindex is the
         // absolute offset just past the last record, and nPage counts the pages already started
         // after the first.
         int nPostion = 0;
         int nPage = 0;
         int totalindex = 0;
         byte btTemp;
         try
         {
            foreach (DataRow dr in dt.Rows)
            {
               ix = 0;

               strData = string.Empty; strData1 = string.Empty;
               System.Array.Clear(putbuf, 0, putbuf.Length);


               if (dr["ID"] != null)
               {
                  strData = dr["ID"].ToString();
                  if (!isLocal)
                  {
                     strData = strData.Trim();
                  }
               }

               if (dr["Name"] != null)
               {
                  strData1 = dr["Name"].ToString();
                  if (!isLocal)
                  {
                     strData1 = strData1.Trim();
                  }
               }
               // The flag column lookup finds the Flag column because DataRow name lookup falls
               // back to a case-insensitive match. int.Parse throws for a non-integer value, which
               // ends the write with -2.
               nflag = int.Parse(dr["flag"].ToString());

               // Byte 0 is the flag XORed with 160, so flags 0, 1 and 2 become 160, 161 and 162.
               btTemp = (byte)nflag;
               putbuf[ix] = btTemp;
               putbuf[ix] ^= 160;
               ix++;

               // Bytes 1 and 2 first receive the character counts of ID and name. Below, they are
               // overwritten with the encoded byte count plus one for the zero terminator when the
               // text is non-empty. Empty text keeps 0 and writes no bytes.
               putbuf[ix] = (byte)strData.Length;
               ny = ix;
               ix++;
               putbuf[ix] = (byte)strData1.Length;
               n1 = ix;
               ix++;
               if (strData.Length > 0)
               {
                  // Example: flag 0, ID "V01" and name "AB" give A0 04 03, then 'V' '0' '1' 00 'A'
                  // 'B' 00, ten bytes in all.
                  bytes = Encopagecode.GetBytes(strData);
                  putbuf[ny] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[ix + n2] = bytes[n2];
                  }
                  ix = ix + bytes.Length;
                  putbuf[ix] = 0;
                  ix++;
               }
               if (strData1.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strData1);
                  putbuf[n1] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[ix + n2] = bytes[n2];
                  }
                  ix = ix + bytes.Length;
                  putbuf[ix] = 0;
                  ix++;
               }
               count++;
               // Records never span a page. If this one would pass offset 4096 of the current
               // page, the rest of the page is zero-filled and the record starts the next page.
               // Example: nPostion 4090 and a 10-byte record write six zeros, then the record at
               // the page start, leaving nPostion at 10.
               if (nPostion + ix > 4096)
               {
                  for (int i = 0; i < 4096 - nPostion; i++)
                  {
                     fs.WriteByte(0);
                  }
                  fs.Write(putbuf, 0, ix);
                  nPostion = ix;

                  nPage++;
                  // totalindex becomes the start of the new page plus this record's length.
                  totalindex = nPage * 4096;
                  totalindex += ix;
               }
               else
               {
                  fs.Write(putbuf, 0, ix);
                  nPostion = nPostion + ix;
                  totalindex += ix;
               }
            }
         }
         catch (Exception er)
         {
            // Any failure in the loop is logged with the error code and message and reported as
            // -2; the finally block still flushes and closes the file.
            ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", er.Message, ClsGlobal.ConfigTypeName);
            return -2;
         }
         finally
         {
            fs.Flush();
            fs.Close();
         }

         // Reaching this line means every row was written, so the row count equals the record
         // count.
         return dt.Rows.Count;

      }


      /// <summary>
      /// Writes goods records from base.getGoodsinfoData into filepathname in 4096-byte pages.
      /// Afterwards it writes an index file listing, per goods ID, the offsets of its goods
      /// records, and, when bLotFile is true, a lot file grouped by item and batch. Consecutive
      /// rows with the same barcode and goods ID give one goods record. Returns -1 with no local
      /// data, -2 when any pass throws, and otherwise the source row count.
      /// </summary>
      public int getGoodsFileIndexHX(bool isLocal, string filepathname, string filePathNameIndex, string filepathnameLot)
      {
         DataTable dtSource = null;
         if (isLocal)
         {
            dtSource = base.getGoodsinfoData(string.Empty, string.Empty, string.Empty);
         }
         if (dtSource == null)
            return -1;

         Encoding Encopagecode = Encoding.Default;
         try
         {
            if (File.Exists(filepathname))
            {
               File.Delete(filepathname);
            }
         }
         catch
         { }
         FileStream fs = new FileStream(filepathname, FileMode.Create);

         // These two flags decide which extra files are built. The list for an extra file is
         // created only when its flag is true, and each later pass checks the same flag before
         // touching its list.
         bool bIndexFile = true;
         bool bLotFile = false;
         FileStream fsIndex = null;
         FileStream fsLot = null;

         List<GoodsIndex> lstnIndex = null;
         GoodsIndex grindex;

         List<GoodsLot> lstLots = null;
         if (bIndexFile)
         {
            try
            {
               if (File.Exists(filePathNameIndex))
               {
                  File.Delete(filePathNameIndex);
               }
            }
            catch { }
            // Index entries are gathered here during the goods pass and sorted and written only
            // after the goods file is closed.
            lstnIndex = new List<GoodsIndex>();
         }

         if (bLotFile)
         {

            try
            {
               if (File.Exists(filepathnameLot))
               {
                  File.Delete(filepathnameLot);
               }
            }
            catch { }
            lstLots = new List<GoodsLot>();

         }
         GoodsLot lotItem;

         int colcount = 0;
         int n2;
         int n1;
         double dtemp = 0;
         double dmaleprice = 0;
         double doutprice = 0;

         double doutprice2 = 0;
         double dReqProtect = 0;
         double Vendeprice = 0;
         byte[] bytes;
         // A 1024-byte buffer is reused for every goods, lot and index record and cleared before
         // each one is built.
         byte[] putbuf = new byte[1024];
         string strbm = string.Empty;
         string strgoodsid = string.Empty;
         string strname = string.Empty;
         string strspec = string.Empty;
         string strprice = string.Empty;
         string strlotno = string.Empty;

         string strProductDate = string.Empty;
         string strExpireDate = string.Empty;
         int niRemark;
         int count = 0;
         int nPostion = 0;
         int nPage = 0;
         int totalindex = 0;
         // Barcode and goods ID of the last written goods record; a row that repeats both is not
         // written again.
         string strempbm = string.Empty;
         string strtempgoodsid = string.Empty;
         // nIndex is the absolute file offset of the first goods record with the current barcode,
         // and it is stored in every record carrying that barcode.
         int nIndex = 0;
         int nbmlen = 0;
         // nLotindex is the byte length of the current goods ID, or 0 when the ID is empty; an
         // index entry is added only when it is positive.
         int nLotindex = 0;
         Int64 nTemp = 0;
         // nitemindex counts distinct consecutive pairs of barcode and goods ID, starting at 1 for
         // the first row, and ties each lot to its goods record.
         int nitemindex = 0;
         // butbmp is the maximum number of name bytes kept in a goods record; longer names are cut
         // to this many bytes.
         int butbmp = 36;

         try
         {
            foreach (DataRow dr in dtSource.Rows)
            {
               colcount = 0;

               strbm = string.Empty;
               strgoodsid = string.Empty;
               strname = string.Empty;
               strspec = string.Empty;
               strprice = string.Empty;
               strlotno = string.Empty;
               strProductDate = string.Empty;
               strExpireDate = string.Empty;

               System.Array.Clear(putbuf, 0, putbuf.Length);

               dtemp = 0;
               dmaleprice = 0;
               doutprice = 0;
               doutprice2 = 0;
               dReqProtect = 0;
               Vendeprice = 0;
               // Every column named in this block must exist in the source table, or the DataRow
               // indexer throws and the method returns -2.
               if (dr["cbarcode"] != null)
               {
                  strbm = dr["cbarcode"].ToString();
                  if (!isLocal)
                  {
                     strbm = strbm.Trim();
                  }
               }

               if (dr["cgoodsID"] != null)
               {
                  strgoodsid = dr["cgoodsID"].ToString();
                  if (!isLocal)
                  {
                     strgoodsid = strgoodsid.Trim();
                  }
               }

               if (dr["cbatch"] != null)
               {
                  strlotno = dr["cbatch"].ToString();
                  if (!isLocal)
                  {
                     strlotno = strlotno.Trim();
                  }
               }
               if (dr["cgoodsname"] != null)
               {
                  strname = dr["cgoodsname"].ToString();
                  if (!isLocal)
                  {
                     strname = strname.Trim();
                  }
               }
               if (dr["cspec"] != null)
               {
                  strspec = dr["cspec"].ToString();
                  if (!isLocal)
                  {
                     strspec = strspec.Trim();
                  }
               }

               // cunits is read into strprice and written after the spec and a tab as the unit
               // text.
               if (dr["cunits"] != null)
               {
                  strprice = dr["cunits"].ToString();
                  if (!isLocal)
                  {
                     strprice = strprice.Trim();
                  }
               }

               if (dr["cProductDate"] != null)
               {
                  strProductDate = dr["cProductDate"].ToString();
                  if (!isLocal)
                  {
                     strProductDate = strProductDate.Trim();
                  }
               }
               if (dr["cExpireDate"] != null)
               {
                  strExpireDate = dr["cExpireDate"].ToString();
                  if (!isLocal)
                  {
                     strExpireDate = strExpireDate.Trim();
                  }
               }


               // Amounts and prices are multiplied by 100 and later rounded to 32-bit integers, so
               // 12.34 becomes 1234. An empty value stays 0, but non-numeric text makes
               // double.Parse throw and ends the whole write with -2.
               if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
               {
                  dtemp = double.Parse(dr["famount"].ToString());
                  dtemp = dtemp * 100;
               }
               if (dr["finprice"] != null && dr["finprice"].ToString().Length > 0)
               {
                  dmaleprice = double.Parse(dr["finprice"].ToString());
                  dmaleprice = dmaleprice * 100;
               }
               if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
               {
                  doutprice = double.Parse(dr["foutprice_1"].ToString());
                  doutprice = doutprice * 100;
               }
               if (dr["foutprice_2"] != null && dr["foutprice_2"].ToString().Length > 0)
               {
                  doutprice2 = double.Parse(dr["foutprice_2"].ToString());
                  doutprice2 = doutprice2 * 100;
               }
               // cvender and corigin are parsed as numbers too; ImportDBFGOODS fills them with the
               // JPrice and Price values.
               if (dr["cvender"] != null && dr["cvender"].ToString().Length > 0)
               {
                  Vendeprice = double.Parse(dr["cvender"].ToString());
                  Vendeprice = Vendeprice * 100;
               }
               if (dr["corigin"] != null && dr["corigin"].ToString().Length > 0)
               {
                  dReqProtect = double.Parse(dr["corigin"].ToString());
                  dReqProtect = dReqProtect * 100;
               }

               // niRemark defaults to 1 when cremark is empty. Any other value must parse as an
               // int, or the write ends with -2.
               niRemark = 1;
               if (dr["cremark"] != null && dr["cremark"].ToString().Length > 0)
               {
                  niRemark = int.Parse(dr["cremark"].ToString());
               }

               // The | operator evaluates both sides, but the result is the same as a plain "or":
               // a new pair when either the barcode or the goods ID changed since the last written
               // record. Only neighbouring rows are compared, so the source order decides what
               // counts as a repeat.
               if (!strbm.Equals(strempbm) | !strgoodsid.Equals(strtempgoodsid))
               {
                  nitemindex++;
               }
               // Lots are collected for every row that has a batch, including rows whose goods
               // record is skipped as a repeat. Each lot is tagged with the current nitemindex and
               // the amount times 100.
               if (bLotFile && strlotno.Length > 0)
               {
                  lotItem = new GoodsLot(strgoodsid, strlotno, dtemp, nitemindex, strProductDate, strExpireDate);
                  lstLots.Add(lotItem);
               }

               if (!strbm.Equals(strempbm) | !strgoodsid.Equals(strtempgoodsid))
               {
                  #region  搜索包关键字段改造

                  // Header layout: byte 0 is 128 XOR the goods ID length, and bytes 1 to 3 are the
                  // length slots for barcode, name, and spec plus unit. Then come eight big-endian
                  // 32-bit integers: remark, barcode offset, finprice, foutprice_1, foutprice_2,
                  // cvender, corigin and famount. That makes 36 bytes before the strings begin.
                  putbuf[colcount] = 128;
                  int nIdPos = colcount;
                  putbuf[colcount] ^= (byte)(strgoodsid.Length);
                  colcount++;
                  putbuf[colcount] = (byte)(strbm.Length);
                  n1 = colcount;
                  colcount++;
                  putbuf[colcount] = (byte)(strname.Length);
                  int n3 = colcount;
                  colcount++;
                  putbuf[colcount] = (byte)(strprice.Length + strspec.Length);//将规格合并到商品单位中；
                  int n4 = colcount;
                  colcount++;

                  nTemp = niRemark;

                  // On a little-endian machine BitConverter gives the low byte first, so taking
                  // bytes 3, 2, 1 and 0 stores the low 32 bits with the most significant byte
                  // first. Example: niRemark 1 gives 00 00 00 01, and 300 gives 00 00 01 2C.
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  // Only a barcode change moves nIndex to this record's start. A new goods ID
                  // under the same barcode keeps pointing at the first record with that barcode.
                  if (!strbm.Equals(strempbm))
                  {
                     strempbm = strbm;
                     nIndex = totalindex;
                  }

                  nTemp = Convert.ToInt32(nIndex);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  // Convert.ToInt32 rounds each scaled value to the nearest integer. It throws
                  // OverflowException outside the int range, which also ends the write with -2.
                  nTemp = Convert.ToInt32(dmaleprice);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  nTemp = Convert.ToInt32(doutprice);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  nTemp = Convert.ToInt32(doutprice2);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  nTemp = Convert.ToInt32(Vendeprice);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  nTemp = Convert.ToInt32(dReqProtect);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  nTemp = Convert.ToInt32(dtemp);
                  bytes = BitConverter.GetBytes(nTemp);
                  putbuf[colcount] = bytes[3];
                  putbuf[colcount + 1] = bytes[2];
                  putbuf[colcount + 2] = bytes[1];
                  putbuf[colcount + 3] = bytes[0];
                  colcount += 4;

                  // For the barcode, unlike the other strings, the slot value and the copy length
                  // come from its character count plus one. For barcodes of plain digits, that
                  // equals the encoded byte count plus one.
                  if (strbm.Length > 0)
                  {
                     bytes = Encopagecode.GetBytes(strbm);
                     putbuf[n1] = (byte)(strbm.Length + 1);
                     for (n2 = 0; n2 < strbm.Length; n2++)
                     {
                        putbuf[colcount + n2] = bytes[n2];
                     }
                     colcount += strbm.Length;
                     putbuf[colcount] = 0;
                     colcount++;
                  }

                  // The goods ID slot is rebuilt as 128 XOR (encoded length plus one), replacing
                  // the character-count value set above. Example: the ID "A100" gives 128 XOR 5,
                  // which is 133.
                  if (strgoodsid.Length > 0)
                  {
                     bytes = Encopagecode.GetBytes(strgoodsid);
                     putbuf[nIdPos] = (byte)128;
                     putbuf[nIdPos] ^= (byte)(bytes.Length + 1);
                     for (n2 = 0; n2 < bytes.Length; n2++)
                     {
                        putbuf[colcount + n2] = bytes[n2];
                     }
                     colcount += bytes.Length;
                     putbuf[colcount] = 0;
                     colcount++;

                     nLotindex = bytes.Length;
                  }
                  else
                  {
                     nLotindex = 0;
                  }

                  // An empty name leaves its slot at 0 and writes no bytes, not even a terminator.
                  if (strname.Length > 0)
                  {
                     bytes = Encopagecode.GetBytes(strname);
                     // When the encoded name is longer than 36 bytes, exactly 36 bytes are copied
                     // and the slot holds 37.
                     if (bytes.Length > butbmp)
                     {
                        putbuf[n3] = (byte)(butbmp + 1);
                        for (n2 = 0; n2 < butbmp; n2++)
                        {
                           putbuf[colcount + n2] = bytes[n2];
                        }

                        colcount += butbmp;
                     }
                     else
                     {
                        putbuf[n3] = (byte)(bytes.Length + 1);
                        for (n2 = 0; n2 < bytes.Length; n2++)
                        {
                           putbuf[colcount + n2] = bytes[n2];
                        }

                        colcount += bytes.Length;
                     }
                     putbuf[colcount] = 0;
                     colcount++;

                  }

                  // Spec and unit share one field: spec bytes, a tab byte, unit bytes and a
                  // terminator, and slot n4 holds their byte total. Example: spec "500g" and unit
                  // "box" give nbmlen 4 + 1 + 3 = 8, so the slot is 9 and the field takes nine
                  // bytes. The tab is written even when both are empty, so the slot is always at
                  // least 2.
                  bytes = Encopagecode.GetBytes(strspec);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  nbmlen = bytes.Length;
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0x09;

                  colcount += 1;
                  nbmlen += 1;

                  bytes = Encopagecode.GetBytes(strprice);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  nbmlen += bytes.Length;

                  putbuf[n4] = (byte)(nbmlen + 1);
                  putbuf[colcount] = 0;
                  colcount++;

                  count++;
                  // Remembering this pair makes the next row with the same barcode and goods ID
                  // skip the whole block.
                  strempbm = strbm;
                  strtempgoodsid = strgoodsid;
                  // Same page rule as the other files: a record that would cross the 4096-byte
                  // boundary moves to the start of the next page. Anything that recorded its start
                  // must follow it.
                  if (nPostion + colcount > 4096)
                  {
                     for (int i = 0; i < 4096 - nPostion; i++)
                     {
                        fs.WriteByte(0);
                     }
                     // A barcode offset taken from this record's old start moves with it to the
                     // next page start. It sits after the four length bytes and the remark count.
                     if (nIndex == totalindex)
                     {
                        nIndex = (nPage + 1) * 4096;
                        nTemp = nIndex;
                        bytes = BitConverter.GetBytes(nTemp);
                        putbuf[8] = bytes[3];
                        putbuf[9] = bytes[2];
                        putbuf[10] = bytes[1];
                        putbuf[11] = bytes[0];
                     }
                     fs.Write(putbuf, 0, colcount);
                     nPostion = colcount;

                     nPage++;
                     totalindex = nPage * 4096;

                     // In this branch totalindex is set to the new page start before the index
                     // entry is made, so the entry points at where the record actually lands.
                     if (bIndexFile && nLotindex > 0)
                     {
                        grindex = new GoodsIndex(strgoodsid, nLotindex, totalindex);
                        lstnIndex.Add(grindex);
                     }
                     totalindex += colcount;
                  }
                  else
                  {
                     // Here the entry is taken before totalindex advances, so it holds this
                     // record's start offset.
                     if (bIndexFile && nLotindex > 0)
                     {
                        grindex = new GoodsIndex(strgoodsid, nLotindex, totalindex);
                        lstnIndex.Add(grindex);
                     }
                     fs.Write(putbuf, 0, colcount);
                     nPostion = nPostion + colcount;
                     totalindex += colcount;
                  }
                  #endregion
               }
            }
         }
         catch (Exception er)
         {
            ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", er.Message, ClsGlobal.ConfigTypeName);
            return -2;
         }
         finally
         {
            fs.Flush();
            fs.Close();
         }
         // Lot pass: lots are sorted by item index, batch length and batch text, then merged so
         // that each pair of item and batch gives one record. That record's quantity is the sum of
         // its rows' scaled amounts.
         if (bLotFile)
         {
            fsLot = new FileStream(filepathnameLot, FileMode.Create, FileAccess.ReadWrite);
            lstLots.Sort(0, lstLots.Count, new LotComparer());
            string strLotTemp = string.Empty;
            nPage = 0;
            nPostion = 0;
            colcount = 0;
            count = 0;
            n1 = 1;
            int citem = 0;
            nitemindex = 0;
            int nCurInex = 0;
            totalindex = 0;
            nIndex = 0;
            try
            {

               // The loop runs one step past the last lot without loading one. That extra step
               // only flushes the record still pending in putbuf, then breaks.
               for (int i = 0; i <= lstLots.Count; i++)
               {
                  if (i < lstLots.Count)
                  {
                     strgoodsid = lstLots[i].strbm;
                     strlotno = lstLots[i].strlotno;
                     nitemindex = lstLots[i].nitemindex;
                     strProductDate = lstLots[i].strProductDate;
                     strExpireDate = lstLots[i].strExpireDate;
                  }
                  // A built record is written once the next lot belongs to another item or another
                  // batch, or the input ends. colcount 0 means nothing is pending yet, as on the
                  // first step.
                  if (i == lstLots.Count || nitemindex != nCurInex || (!strlotno.Equals(strLotTemp) && strLotTemp.Length > 0))
                  {
                     if (colcount > 0)
                     {
                        if (nPostion + colcount > 4096)
                        {
                           for (int j = 0; j < 4096 - nPostion; j++)
                           {
                              fsLot.WriteByte(0);
                           }
                           fsLot.Write(putbuf, 0, colcount);
                           nPostion = colcount;

                           nPage++;
                           totalindex = nPage * 4096;
                           totalindex += colcount;
                        }
                        else
                        {
                           fsLot.Write(putbuf, 0, colcount);
                           nPostion += colcount;
                           totalindex += colcount;
                        }
                     }
                     if (i == lstLots.Count) break;
                  }

                  // Same item and batch as the pending record: the quantity is added and the four
                  // quantity bytes at citem are overwritten, with no new record. Example: two rows
                  // of batch B7 with amounts 2 and 3 give 200 and 300, and the stored quantity
                  // becomes 500.
                  if (nitemindex == nCurInex && strlotno.Equals(strLotTemp))
                  {
                     dtemp += lstLots[i].nstockqty;
                     nTemp = Convert.ToInt32(dtemp);
                     bytes = BitConverter.GetBytes(nTemp);
                     putbuf[citem] = bytes[3];
                     putbuf[citem + 1] = bytes[2];
                     putbuf[citem + 2] = bytes[1];
                     putbuf[citem + 3] = bytes[0];
                     count++;
                  }
                  else
                  {
                     colcount = 0;
                     count = 0;
                     dtemp = 0;
                     System.Array.Clear(putbuf, 0, putbuf.Length);

                     // Lot record layout: byte 0 is 0xd0 and byte 1 is the length of the text
                     // part. Then come three big-endian integers: the item index, the offset of
                     // the item's first lot record, and the quantity, 14 bytes in all. The text
                     // follows: batch, tab, product date, tab, expiry date and a terminator.
                     putbuf[colcount] = 0xd0;
                     int n0 = colcount;
                     colcount++;
                     putbuf[colcount] = (byte)(strlotno.Length);
                     n1 = colcount;
                     colcount++;
                     // nIndex moves only when the item changes, so every batch of one item points
                     // at the offset of that item's first lot record.
                     if (nitemindex != nCurInex)
                     {
                        nIndex = totalindex;
                     }
                     nTemp = Convert.ToInt32(nitemindex);
                     bytes = BitConverter.GetBytes(nTemp);
                     putbuf[colcount] = bytes[3];
                     putbuf[colcount + 1] = bytes[2];
                     putbuf[colcount + 2] = bytes[1];
                     putbuf[colcount + 3] = bytes[0];
                     colcount += 4;

                     nTemp = Convert.ToInt32(nIndex);
                     bytes = BitConverter.GetBytes(nTemp);
                     putbuf[colcount] = bytes[3];
                     putbuf[colcount + 1] = bytes[2];
                     putbuf[colcount + 2] = bytes[1];
                     putbuf[colcount + 3] = bytes[0];
                     colcount += 4;

                     // citem marks where the quantity sits, so later rows of the same batch can
                     // overwrite it in place.
                     citem = colcount;
                     dtemp = lstLots[i].nstockqty;
                     nTemp = Convert.ToInt32(dtemp);
                     bytes = BitConverter.GetBytes(nTemp);
                     putbuf[colcount] = bytes[3];
                     putbuf[colcount + 1] = bytes[2];
                     putbuf[colcount + 2] = bytes[1];
                     putbuf[colcount + 3] = bytes[0];
                     colcount += 4;

                     bytes = Encopagecode.GetBytes(strlotno);
                     for (n2 = 0; n2 < bytes.Length; n2++)
                     {
                        putbuf[colcount + n2] = bytes[n2];
                     }
                     nbmlen = bytes.Length;
                     colcount = colcount + bytes.Length;
                     putbuf[colcount] = 0x09;
                     colcount += 1;
                     nbmlen += 1;


                     // Empty dates add no bytes, but both tabs are still written. Example: batch
                     // "B7" with no dates gives 2 + 1 + 0 + 1 + 0 + 1 = 5 in byte 1, so the record
                     // is 19 bytes.
                     bytes = Encopagecode.GetBytes(strProductDate);
                     if (bytes.Length > 0)
                     {
                        for (n2 = 0; n2 < bytes.Length; n2++)
                        {
                           putbuf[colcount + n2] = bytes[n2];
                        }
                        nbmlen += bytes.Length;
                        colcount += bytes.Length;
                     }

                     putbuf[colcount] = 0x09;
                     colcount += 1;
                     nbmlen += 1;

                     bytes = Encopagecode.GetBytes(strExpireDate);
                     if (bytes.Length > 0)
                     {
                        for (n2 = 0; n2 < bytes.Length; n2++)
                        {
                           putbuf[colcount + n2] = bytes[n2];
                        }
                        nbmlen += bytes.Length;
                        colcount += bytes.Length;
                     }

                     putbuf[colcount] = 0;
                     nbmlen++;
                     colcount++;

                     // Unlike the goods slots, nbmlen already counts the terminator here, so no
                     // extra one is added.
                     putbuf[n1] = (byte)(nbmlen);
                     count++;
                     strLotTemp = strlotno;
                     nCurInex = nitemindex;
                  }
               }
            }
            catch (Exception er)
            {
               ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", er.Message, ClsGlobal.ConfigTypeName);
               return -2;
            }
            finally
            {

               fsLot.Flush();
               fsLot.Close();
            }
         }

         // Index pass: entries are sorted by goods ID length and then text, and grouped per goods
         // ID into one record that lists every goods-record offset for that ID.
         if (bIndexFile)
         {
            fsIndex = new FileStream(filePathNameIndex, FileMode.Create, FileAccess.ReadWrite);
            lstnIndex.Sort(0, lstnIndex.Count, new InexComparer());
            string strindexTemp = string.Empty;
            nPage = 0;
            nPostion = 0;
            colcount = 0;
            count = 0;
            n1 = 1;
            try
            {
               // As in the lot pass, the extra step at i equal to the count only flushes the last
               // pending record.
               for (int i = 0; i <= lstnIndex.Count; i++)
               {
                  if (i < lstnIndex.Count)
                  {
                     strgoodsid = lstnIndex[i].strGoodsNum;
                  }
                  // Entries always carry a non-empty goods ID, so the first entry starts a record
                  // and never triggers a flush.
                  if (i == lstnIndex.Count || (!strgoodsid.Equals(strindexTemp) && strindexTemp.Length > 0))
                  {
                     if (colcount > 0)
                     {
                        if (nPostion + colcount > 4096)
                        {
                           for (int j = 0; j < 4096 - nPostion; j++)
                           {
                              fsIndex.WriteByte(0);
                           }
                           fsIndex.Write(putbuf, 0, colcount);
                           nPostion = colcount;

                           nPage++;
                        }
                        else
                        {
                           fsIndex.Write(putbuf, 0, colcount);
                           nPostion += colcount;
                        }
                     }
                     if (i == lstnIndex.Count) break;
                  }
                  // Another offset for the same ID: byte 1 is raised to the new count and four
                  // bytes are appended. Example: ID "A1" at offsets 0 and 120 gives C3 02 'A' '1'
                  // 00, then 00 00 00 00 and 00 00 00 78.
                  if (strgoodsid.Equals(strindexTemp))
                  {
                     putbuf[n1] = (byte)(count + 1);
                     nTemp = Convert.ToInt32(lstnIndex[i].nIndex);
                     bytes = BitConverter.GetBytes(nTemp);
                     putbuf[colcount] = bytes[3];
                     putbuf[colcount + 1] = bytes[2];
                     putbuf[colcount + 2] = bytes[1];
                     putbuf[colcount + 3] = bytes[0];
                     colcount += 4;
                     count++;
                  }
                  else
                  {
                     colcount = 0;
                     count = 0;
                     System.Array.Clear(putbuf, 0, putbuf.Length);

                     putbuf[colcount] = 0xc0;
                     n2 = colcount;
                     // This XOR with the character count is replaced a few lines below by 192 XOR
                     // (encoded length plus one).
                     putbuf[colcount] ^= (byte)(strgoodsid.Length);
                     colcount++;

                     // Byte 1 holds the number of offsets that follow and starts at 1 for the
                     // first entry.
                     putbuf[colcount] = 0x01;
                     n1 = colcount;
                     colcount++;

                     bytes = Encopagecode.GetBytes(strgoodsid);
                     putbuf[n2] = 192;
                     putbuf[n2] ^= (byte)(bytes.Length + 1);
                     for (n2 = 0; n2 < bytes.Length; n2++)
                     {
                        putbuf[colcount + n2] = bytes[n2];
                     }
                     colcount = colcount + bytes.Length;
                     putbuf[colcount] = 0;
                     colcount++;

                     nLotindex = bytes.Length;
                     nTemp = Convert.ToInt32(lstnIndex[i].nIndex);
                     bytes = BitConverter.GetBytes(nTemp);
                     putbuf[colcount] = bytes[3];
                     putbuf[colcount + 1] = bytes[2];
                     putbuf[colcount + 2] = bytes[1];
                     putbuf[colcount + 3] = bytes[0];
                     colcount += 4;
                     count++;

                     strindexTemp = strgoodsid;
                  }
               }
            }
            catch (Exception er)
            {
               ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", er.Message, ClsGlobal.ConfigTypeName);
               return -2;
            }
            finally
            {

               fsIndex.Flush();
               fsIndex.Close();
            }
         }


         // Like the other writers, this returns the number of source rows, not the number of goods
         // records, which is smaller when rows repeat.
         return dtSource.Rows.Count;

      }
      /// <summary>
      /// One index entry: a goods ID, its encoded byte length and the absolute offset of a goods
      /// record carrying it. The constructor takes the length before the offset.
      /// </summary>
      private class GoodsIndex
      {
         public string strGoodsNum;
         public int nIndex;
         public int nLen;
         public GoodsIndex(string bm, int len, int index)
         {
            strGoodsNum = bm;
            nLen = len;
            nIndex = index;
         }
      }

      private class InexComparer : IComparer<GoodsIndex>
      {
         /// <summary>
         /// Shorter goods IDs sort first, and IDs of equal length are ordered by String.CompareTo,
         /// so "9" comes before "10". All entries of one ID become adjacent, which the index pass
         /// needs to group them.
         /// </summary>
         public int Compare(GoodsIndex x, GoodsIndex y)
         {
            if (x.nLen == y.nLen)
               return x.strGoodsNum.CompareTo(y.strGoodsNum);
            return x.nLen - y.nLen;
         }
      }

      /// <summary>
      /// One batch row gathered in the goods pass: goods ID, batch, scaled quantity, the item index
      /// of its goods record, and the two date strings. The constructor also stores the lengths of
      /// the ID and the batch.
      /// </summary>
      private class GoodsLot
      {
         public string strbm;
         public int nbmlen;
         public string strlotno;
         public int nlotlen;
         public double nstockqty;
         public int nitemindex;

         public string strProductDate;
         public string strExpireDate;

         public GoodsLot(string bm, string lotno, double stockqty, int itemindex,string productDate,string ExpireDate)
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

      private class LotComparer : IComparer<GoodsLot>
      {
         /// <summary>
         /// Orders by item index, then batch length, then batch text. This keeps each item's
         /// batches together and puts repeats of one batch side by side, so the lot pass can sum
         /// them.
         /// </summary>
         public int Compare(GoodsLot x, GoodsLot y)
         {
            if (x.nitemindex == y.nitemindex)
            {
               if (x.nlotlen == y.nlotlen)
                  return x.strlotno.CompareTo(y.strlotno);
               return x.nlotlen - y.nlotlen;
            }
            return x.nitemindex - y.nitemindex;
         }
      }


      /// <summary>
      /// Writes bill lines from geBillDatainfoData(type) as variable-length records in 4096-byte
      /// pages. Returns -1 when isLocal is false or the query gives null, -2 on a write error, and
      /// otherwise the row count.
      /// </summary>
      public int getBillDataFile(bool isLocal, int type, string filepathname)
      {
         DataTable dtSource = null;
         if (isLocal)
         {
            dtSource = geBillDatainfoData(type);
         }
         if (dtSource == null)
            return -1;

         Encoding Encopagecode = Encoding.Default;
         try
         {
            if (File.Exists(filepathname))
            {
               File.Delete(filepathname);
            }
         }
         catch { }
         FileStream fs = new FileStream(filepathname, FileMode.Create);

         int colcount = 0;
         int n2, N3, n1, n0, n6;
         double ltemp;
         double dmaleprice = 0;
         double dtemp;
         byte[] bytes;
         byte[] putbuf = new byte[128];
         string strgoodsid = string.Empty;
         string strbm = string.Empty;
         string strOrg = string.Empty;
         string strvender = string.Empty;
         string strcustomer = string.Empty;
         string strorderno = string.Empty;

         string strprice = string.Empty;
         int nflag;
         int count = 0;
         int nPostion = 0;
         int nPage = 0;
         int totalindex = 0;
         try
         {
            foreach (DataRow dr in dtSource.Rows)
            {
               colcount = 0;

               strgoodsid = string.Empty;
               strbm = string.Empty;
               strOrg = string.Empty;
               strvender = string.Empty;
               strcustomer = string.Empty;
               strorderno = string.Empty;

               strprice = string.Empty;
               dmaleprice = 0;
               dtemp = 0;

               System.Array.Clear(putbuf, 0, putbuf.Length);


               if (dr["cgoodsID"] != null)
               {
                  strgoodsid = dr["cgoodsID"].ToString();
                  if (!isLocal)
                  {
                     strgoodsid = strgoodsid.Trim();
                  }
               }
               if (dr["cbarcode"] != null)
               {
                  strbm = dr["cbarcode"].ToString();
                  if (!isLocal)
                  {
                     strbm = strbm.Trim();
                  }
               }

               // cstock and cBillNo are always trimmed, unlike goods ID and barcode, which are
               // trimmed only when isLocal is false.
               if (dr["cstock"] != null)
               {
                  strOrg = dr["cstock"].ToString();
                  strOrg = strOrg.Trim();
               }

               // cvender is routed by type: for 3 it becomes the customer string, for 6 the vendor
               // string, and for other types neither is filled. Both slots are still written and
               // hold 0 when empty.
               if (type == 3)
               {
                  strcustomer = dr["cvender"].ToString();
               }
               else if (type == 6)
               {
                  strvender = dr["cvender"].ToString();
               }
               if (dr["cBillNo"] != null)
               {
                  strorderno = dr["cBillNo"].ToString();
                  strorderno = strorderno.Trim();
               }

               // flag is the Flag column, which geBillDatainfoData fills with type, so it holds
               // the same value for every row.
               nflag = int.Parse(dr["flag"].ToString());
               if (dr["famount"] != null && dr["famount"].ToString().Length > 0)
               {
                  dtemp = double.Parse(dr["famount"].ToString());
                  dtemp = dtemp * 100;
               }

               if (dr["foutprice_1"] != null && dr["foutprice_1"].ToString().Length > 0)
               {
                  dmaleprice = double.Parse(dr["foutprice_1"].ToString());
                  dmaleprice = dmaleprice * 100;
               }

               // Byte 0 is 0xb0 XOR the flag. Example: type 6 gives 0xb6.
               byte btTemp = (byte)(0xb0);

               btTemp ^= (byte)nflag;

               putbuf[colcount] = btTemp;
               colcount++;

               // Slot order is order number, organisation, a byte that is always 0, vendor,
               // customer, goods ID and barcode. Slots start as character counts and become
               // encoded length plus one for non-empty strings.
               putbuf[colcount] = (byte)(strorderno.Length);
               n1 = colcount;
               colcount++;
               putbuf[colcount] = (byte)(strOrg.Length);
               n6 = colcount;
               colcount++;
               putbuf[colcount] = (byte)0;
               colcount++;
               putbuf[colcount] = (byte)(strvender.Length);
               n0 = colcount;
               colcount++;
               putbuf[colcount] = (byte)(strcustomer.Length);
               N3 = colcount;
               colcount++;

               putbuf[colcount] = (byte)(strgoodsid.Length);
               int n4 = colcount;
               colcount++;

               putbuf[colcount] = (byte)(strbm.Length);
               int n5 = colcount;
               colcount++;

               // foutprice_1 and famount are multiplied by 100, rounded by Convert.ToInt32 and
               // stored big-endian after the eight leading bytes, so the strings begin at byte 16.
               // Example: price 3.5 and amount 2 give 00 00 01 5E and 00 00 00 C8.
               ltemp = Convert.ToInt32(dmaleprice);
               bytes = BitConverter.GetBytes((int)ltemp);
               putbuf[colcount] = bytes[3];
               putbuf[colcount + 1] = bytes[2];
               putbuf[colcount + 2] = bytes[1];
               putbuf[colcount + 3] = bytes[0];
               colcount += 4;

               ltemp = Convert.ToInt32(dtemp);
               bytes = BitConverter.GetBytes((int)ltemp);
               putbuf[colcount] = bytes[3];
               putbuf[colcount + 1] = bytes[2];
               putbuf[colcount + 2] = bytes[1];
               putbuf[colcount + 3] = bytes[0];
               colcount += 4;

               // Strings follow in slot order, each as its bytes and a zero. The whole record must
               // fit in the 128-byte buffer, or the write ends with -2.
               if (strorderno.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strorderno);
                  putbuf[n1] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0;
                  colcount++;
               }
               if (strOrg.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strOrg);
                  putbuf[n6] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0;
                  colcount++;
               }
               if (strvender.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strvender);
                  putbuf[n0] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0;
                  colcount++;

               }

               if (strcustomer.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strcustomer);
                  putbuf[N3] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0;
                  colcount++;
               }

               if (strgoodsid.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strgoodsid);
                  putbuf[n4] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0;
                  colcount++;
               }

               if (strbm.Length > 0)
               {
                  bytes = Encopagecode.GetBytes(strbm);
                  putbuf[n5] = (byte)(bytes.Length + 1);
                  for (n2 = 0; n2 < bytes.Length; n2++)
                  {
                     putbuf[colcount + n2] = bytes[n2];
                  }
                  colcount = colcount + bytes.Length;
                  putbuf[colcount] = 0;
                  colcount++;
               }


               count++;
               // Same page rule as the other writers: a record that would cross offset 4096 starts
               // a fresh, zero-padded page.
               if (nPostion + colcount > 4096)
               {
                  for (int i = 0; i < 4096 - nPostion; i++)
                  {
                     fs.WriteByte(0);
                  }
                  fs.Write(putbuf, 0, colcount);
                  nPostion = colcount;

                  nPage++;
                  totalindex = nPage * 4096;
                  totalindex += colcount;
               }
               else
               {
                  fs.Write(putbuf, 0, colcount);
                  nPostion = nPostion + colcount;
                  totalindex += colcount;
               }
            }
         }
         catch (Exception er)
         {
            ClsGlobal.objErrorControl.WriteErrorLog("EU0001071", "写文件出错！", er.Message, ClsGlobal.ConfigTypeName);
            return -2;
         }
         finally
         {
            fs.Flush();
            fs.Close();
         }

         return dtSource.Rows.Count;
      }

      /// <summary>
      /// Maps bill type codes 0 to 7 to fixed Chinese labels; any other code gives an empty string.
      /// </summary>
      public static string getHXTypeName(int nOrginType)
      {
         string Result = string.Empty;
         int nIdTemp = nOrginType;
         switch (nIdTemp)
         {
            case 0:
               // The labels, in code order, are goods purchase, goods distribution, stocktake,
               // wholesale sale, wholesale return, requisition, acceptance and return.
               Result = "商品采购";
               break;
            case 1:
               Result = "商品配送";
               break;
            case 2:
               Result = "商品盘点";
               break;
            case 3:
               Result = "批发销售";
               break;
            case 4:
               Result = "批发退货";
               break;
            case 5:
               Result = "要货";
               break;
            case 6:
               Result = "验收";
               break;
            case 7:
               Result = "退货";
               break;
            default:
               break;
         }
         return Result;
      }


      /// <summary>
      /// 根据原始类型，更改数据
      /// </summary>
      /// <param name="Aobj"></param>
      public static void update(Entity.STK.ClsScanInfo Aobj)
      {
         // nType receives the label text from getHXTypeName, and nSubType receives the raw code as
         // a string. Example: code 6 sets the acceptance label and "6". A code outside 0 to 7
         // gives an empty label but still sets nSubType.
         Aobj.nType = ClsHXDataControl.getHXTypeName(Aobj.nOrginType);
         Aobj.nSubType = Aobj.nOrginType.ToString();
      }
   }
}
