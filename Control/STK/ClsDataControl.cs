/*
 * Imports rows from Excel, CSV, text or DBF files into a database table named after the file type,
 * and offers follow-up updates on the imported data. A column-format table from
 * ClsFileFormatControl maps source columns onto target fields. importdata reads the format type,
 * separator and header flag stored under filetype+"IN", dispatches to ImportExcel, ImportText or
 * ImportDBF, and turns the bool result into a resource message. The Excel and text paths split
 * each record into a string array and pass it to insertDataInfo, which builds one INSERT per
 * record, while ImportDBF builds its INSERT inline. Inserts, updates, deletes and table queries
 * all run through ClsGlobal.objTempDataConnect; the worker methods log exceptions through
 * ClsFormInfo and return a failure value instead of throwing.
 */
using System;
using System.Globalization;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Entity.STK;
using DBAccess.BRATANIA;
using Boundary.EAI;
using BRATENO.Properties;
using System.IO;

namespace Control.STK
{
    /// <summary>
    /// 数据操作模块
    /// </summary>
    public class ClsDataControl : ClsDataOPControl
    {
        /// <summary>
        /// Shared format-configuration helper; importdata and all three import paths use it to read
        /// format settings and the per-column definitions.
        /// </summary>
        private ClsFileFormatControl objFileFormatControl = new ClsFileFormatControl();

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="filename"></param>
        public string importdata(string filetype, string filename)
        {
            // Import settings are stored under the file type with "IN" appended, so filetype
            // "Goods" reads its settings from "GoodsIN".
            string rowtype = filetype + "IN";
            //1.获取filetype的filetypevalue
            //2.获取filetype的separater
            //3.判断filetype是excel还是txt,分别进行导入
            //4.按每列数据的意义进行导入
            string filetypevalue = objFileFormatControl.getFileFormatValue(rowtype, ClsFileFormatControl.FILETYPE);

            // The separator is stored as text and converted below; ImportDBF ignores it.
            string strseparater = objFileFormatControl.getFileFormatValue(rowtype, ClsFileFormatControl.SEPARATER);

            // When this char equals ClsFileFormatControl.SEPARATERFASTENChar, GetDataFormatDatas
            // switches from splitting to fixed-width slicing.
            char separater = objFileFormatControl.getSeparator(strseparater);
            //获取是否有标题行
            bool hastitle = objFileFormatControl.getFileFormatValue(rowtype, ClsFileFormatControl.HASTITLE).Equals("Y");
            // Stays false when filetypevalue matches none of the four known formats, so an
            // unrecognised format reports the failure message.
            bool iresult = false;
            //excel导入
            if (filetypevalue.Equals(ClsFileFormatControl.FILETYPEEXCEL))
            {
                // The header flag goes into the OLE DB connection string rather than being handled
                // by skipping rows.
                iresult = this.ImportExcel(filetype, filename, hastitle);
            }
            //csv导入
            if (filetypevalue.Equals(ClsFileFormatControl.FILETYPECSV))
            {
                // CSV and TXT share one reader and differ only in the configured separator.
                iresult = this.ImportText(filetype, filename, hastitle, separater);
            }
            //txt导入
            if (filetypevalue.Equals(ClsFileFormatControl.FILETYPETXT))
            {
                iresult = this.ImportText(filetype, filename, hastitle, separater);
            }
            //dbf导入
            if (filetypevalue.Equals(ClsFileFormatControl.FILETYPEDBF))
            {
                // DBF import takes no header flag or separator; fields are read from each DBF
                // record by position.
                iresult = this.ImportDBF(filetype, filename);
            }
            // The caller only learns success or failure; details of failed rows are in the error
            // log.
            if (iresult)
            {
                return CommResource.rsImportSuccess;
            }
            else
            {
                return CommResource.rsImportFail;
            }
        }

        /// <summary>
        /// 导入excel文件
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool ImportExcel(string filetype, string filename, bool hastitle)
        {
            // Created before the try so the finally block can close it on every exit, including
            // the early returns for a cancelled sheet choice or an empty column mapping.
            OleDbConnection myConn = new OleDbConnection();
            string[] values;
            string strValue;
            // i only throttles Application.DoEvents; with a header it starts at 2, but no row is
            // skipped here because the provider drops the header row itself through HDR.
            int falsenum = 0, truenum = 0, i = 1, j = 0;
            if (hastitle)
            {
                i = 2;
            }
            try
            {
                // The check is case-insensitive and matches ".xlsx" anywhere in the path; such
                // files use the ACE 12.0 provider, and all others use Jet 4.0, which reads only
                // the older .xls format.
                if (filename.ToLower().IndexOf(".xlsx") >= 0)
                {
                    if (hastitle)
                    {
                        // HDR=YES makes the provider treat the first row as column names, and
                        // IMEX=1 makes it return mixed-type columns as text.
                        myConn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1'"; //此连接可以操作.xls与.xlsx文件
                    }
                    else
                    {
                        myConn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + filename + ";Extended Properties='Excel 12.0;HDR=No;IMEX=1'"; //此连接可以操作.xls与.xlsx文件
                    }
                }
                else
                {
                    if (hastitle)
                    {
                        myConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'"; //此连接只能操作Excel2007之前(.xls)文件
                    }
                    else
                    {
                        myConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";Extended Properties='Excel 8.0;HDR=No;IMEX=1'"; //此连接只能操作Excel2007之前(.xls)文件
                    }
                }
                myConn.Open();
                // Column index 2 of the OLE DB Tables schema rowset is TABLE_NAME, which holds
                // each sheet name.
                DataTable tables = myConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                string strsheetName = "";
                // A workbook with one sheet is read directly; with several, the user picks one in
                // a modal FrmShowSelect, and cancelling aborts the import with false.
                if (tables.Rows.Count == 1)
                {
                    strsheetName = tables.Rows[0][2].ToString().Trim();
                }
                else
                {
                    FrmShowSelect frm = new FrmShowSelect();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("工作薄");
                    foreach (DataRow dr in tables.Rows)
                    {
                        DataRow row = dt.NewRow();
                        row[0] = dr[2];
                        dt.Rows.Add(row);
                    }
                    frm.setData(dt, 0);
                    frm.ShowDialog();
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        strsheetName = frm.selectvalue;
                    }
                    else
                    {
                        return false;
                    }
                }
                // Brackets let sheet names that contain spaces or the trailing $ be used in the
                // SELECT.
                strsheetName = '[' + strsheetName + ']';  //工作表名称,以$结尾
                OleDbCommand cmd = myConn.CreateCommand();
                cmd.CommandText = "SELECT * FROM " + strsheetName; //查询EXCEL文件的工作表
                OleDbDataReader sr = cmd.ExecuteReader();
                int filednum = sr.FieldCount;
                // Column definitions for this file type; only those with bimportFlag 'Y' take
                // part, ordered by nimportIndex and then nseqno.
                DataTable objdt = this.objFileFormatControl.getFileFormat(filetype);

                DataRow[] rows = objdt.Select("bimportFlag='Y'", "nimportIndex,nseqno");
                // With no mapped columns there is nothing to insert, so the import fails before
                // any row is read.
                if (rows.Length == 0)
                {
                    return false;
                }
                // The buffer is sized to the larger of the sheet's column count and the mapped
                // column count, so every mapped index has a slot. For example, 5 sheet columns and
                // 7 mapped columns give 7 entries, and the last two are filled with empty strings.
                values = new string[Math.Max(filednum, rows.Length)];
                while (sr.Read())   //读取EXCEL每一行记录
                {
                    // Pumps the Windows message queue every 100 rows so the UI stays responsive
                    // during long imports.
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    j = 0;
                    // j advances with t, so after the loop it equals the buffer length, and that
                    // count is passed to insertDataInfo as valueslen.
                    for (int t = 0; t < Math.Max(filednum, rows.Length); t++)
                    {
                        if (j >= filednum)
                        {
                            strValue = string.Empty;
                        }
                        else
                        {
                            // DBNull cells become empty strings through ToString.
                            strValue = sr[j].ToString();
                        }
                        strValue = strValue.Trim();
                        values[j] = strValue;
                        j++;
                    }
                    if (j > 0)
                    {
                        // insertDataInfo returns 0 when the row was inserted, 1 when no field
                        // applied and 2 on failure. Any nonzero result increments truenum; 0
                        // increments falsenum.
                        if (this.insertDataInfo(filetype, rows, values, j) > 0)
                        {
                            truenum++;
                        }
                        else
                        {
                            falsenum++;
                        }
                    }
                    i++;
                }
                // The reader is closed only on normal completion; the connection is closed in
                // finally.
                sr.Close();
            }
            catch (Exception ex)
            {
                // Rows inserted before the exception are kept; the method just logs and reports
                // false.
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                if (myConn.State == ConnectionState.Open)
                {
                    myConn.Close();
                }
            }
            if (truenum > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 导入txt文件
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool ImportText(string filetype, string filename, bool hastitle, char separator)
        {
            StreamReader objsr = null;
            // Uses the platform default encoding, so text files must be saved in that encoding to
            // be read correctly.
            Encoding encode = Encoding.Default;
            try
            {
                // An unopenable file is logged and rejected before any format lookup.
                objsr = new StreamReader(filename, encode);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            DataTable objdt = this.objFileFormatControl.getFileFormat(filetype);

            DataRow[] rows = objdt.Select("bimportFlag='Y'", "nimportIndex,nseqno");
            if (rows.Length == 0)
            {
                // Closed here because this return comes before the try/finally that normally
                // closes the reader.
                objsr.Close();
                return false;
            }
            //按行读取数据
            string temp = string.Empty;
            int truenum = 0, falsenum = 0, i = 0, datalen = 0;

            // Only a placeholder; GetDataFormatDatas replaces the array through ref for each line.
            string[] values = new string[1];
            temp = objsr.ReadLine();
            try
            {
                while (temp != null)
                {
                    if (i % 100 == 0)
                    {
                        Application.DoEvents();
                    }
                    //如果有标题头则且是第一行跳过
                    if ((!hastitle || i != 0))
                    {
                        // Returns 0 for an empty line, so blank lines are skipped without counting
                        // as success or failure.
                        datalen = this.GetDataFormatDatas(rows, separator, temp, ref values);
                        if (datalen > 0)
                        {
                            // Counted the same way as in ImportExcel: nonzero results from
                            // insertDataInfo go to truenum.
                            if (this.insertDataInfo(filetype, rows, values, datalen) > 0)
                            {
                                truenum++;
                            }
                            else
                            {
                                falsenum++;
                            }
                        }
                    }
                    i++;
                    temp = objsr.ReadLine();
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                // Runs on normal completion and after a logged exception alike.
                objsr.Close();
            }
            if (truenum > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 导入dbf文件
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="filename"></param>
        private bool ImportDBF(string filetype, string filename)
        {
            // Reads the DBF file whose records are copied one at a time into the target table.
            clsDBFParser tempobj = new clsDBFParser();

            DataTable objdt = this.objFileFormatControl.getFileFormat(filetype);

            DataRow[] rows = objdt.Select("bimportFlag='Y'", "nimportIndex,nseqno");
            // Without any bimportFlag 'Y' column there is nothing to map, so this returns before
            // the file is opened.
            if (rows.Length == 0)
            {
                return false;
            }
            //按行读取数据
            string strsql = string.Empty;
            string fieldname;
            string fieldvalue;
            string bisNumber;
            string fieldvalues = string.Empty;
            string fieldnames = string.Empty;
            string fieldtypes = string.Empty;
            double number;

            // i tracks how many fields the current record has added, to decide whether a comma is
            // needed; falsenum counts failed inserts.
            int falsenum = 0, i = 0, filednum = 0;
            // Called before the try, so an exception here leaves this method without running
            // tempobj.close.
            tempobj.opendbf(filename);          //读取导入文件
            try
            {
                // dbstr.reCord is the record count; read_fileds(k) loads record k into the dbf
                // field array read below.
                for (int k = 0; k < tempobj.dbstr.reCord; k++)
                {
                    tempobj.read_fileds(k);
                    i = 0;
                    foreach (DataRow dr in rows)
                    {
                        fieldname = dr["cfieldName"].ToString();
                        // nimportIndex is a 1-based field position, so a value of 3 reads dbf[2].
                        // Unlike insertDataInfo, every bimportFlag row is used here, with no
                        // bDataFlag filter.
                        fieldvalue = tempobj.dbf[int.Parse(dr["nimportIndex"].ToString()) - 1].value;
                        //是否是数字字段如果是数字没有不填
                        bisNumber = dr["bisNumber"].ToString();
                        // A numeric field that is empty becomes 0, one that parses as an
                        // invariant-culture number stays an unquoted literal, and anything else is
                        // quoted. Non-numeric fields are always quoted.
                        if (bisNumber.Equals("Y"))
                        {
                            if (fieldvalue.Length == 0)
                            {
                                fieldvalue = "0";
                            }
                            else if (!double.TryParse(fieldvalue, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            {
                                fieldvalue = ClsCommon.GetSqlString(fieldvalue);
                            }
                        }
                        else
                        {
                            fieldvalue = ClsCommon.GetSqlString(fieldvalue);
                        }
                        // The name and value lists carry over between records, but the first field
                        // of each record (i == 0) overwrites them, so every INSERT starts fresh.
                        if (i > 0)
                        {
                            fieldnames = fieldnames + "," + fieldname;
                            fieldvalues = fieldvalues + "," + fieldvalue;
                        }
                        else
                        {
                            fieldnames = fieldname;
                            fieldvalues = fieldvalue;
                        }
                        i++;
                    }
                    // The target table name is the file type itself.
                    strsql = "Insert into " + filetype + " (" + fieldnames + ") ";
                    strsql = strsql + "values ( " + fieldvalues + ")";
                    // A negative DataExecute result counts as a failed record, and any failed
                    // record makes the whole import return false.
                    if (ClsGlobal.objTempDataConnect.DataExecute(strsql) < 0)
                    {
                        falsenum++;
                    }
                    filednum++;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return false;
            }
            finally
            {
                tempobj.close();
            }
            if (falsenum > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 将一行数据转换为指定格式的值（按分隔符或定长解析）
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="separator"></param>
        /// <param name="strData"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public int GetDataFormatDatas(DataRow[] rows, char separator, string strData, ref string[] values)
        {
            // Null or empty lines return 0 and leave values as it was.
            if (strData == null || strData.Length == 0) return 0;
            if (rows.Length == 0) return 0;
            // In delimited mode the whole line is split and the count is the number of pieces, not
            // the number of mapped columns. For example, "a,b,,c" split on ',' gives 4 values, one
            // of them empty. Quoted text is not treated specially; insertDataInfo strips double
            // quotes afterwards.
            if (!separator.Equals(ClsFileFormatControl.SEPARATERFASTENChar))
            {
                values = strData.Split(separator);
                return values.Length;
            }
            // In fixed-width mode each mapped row, in sort order, takes nimportLen from a running
            // offset. For example, lengths 4, 6 and 3 read from offsets 0, 4 and 10.
            values = new string[rows.Length];
            string strvalue;
            int length;
            int subpos = 0;
            int columnnum = 0;
            subpos = 0;
            columnnum = 0;
            foreach (DataRow dr in rows)
            {
                length = int.Parse(dr["nimportLen"].ToString());
                strvalue = ClsBitDataControl.getSubString(strData, subpos, length);
                strvalue = strvalue.Trim();
                values[columnnum] = strvalue;
                subpos = subpos + length;
                columnnum++;
            }
            // Always equals rows.Length in fixed-width mode.
            return columnnum;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="values"></param>
        /// <param name="valueslen"></param>
        /// <returns></returns>
        public int insertGoodsInfo2(DataRow[] rows, string[] values, int valueslen)
        {
            // Applies the same mapping rules as insertDataInfo but always writes to the Goods
            // table. It returns 1 when there is nothing to insert, 2 on failure and 0 on success.
            if (rows.Length == 0)
            {
                return 1;
            }
            string strsql = string.Empty;

            string fieldvalues = string.Empty;
            string fieldnames = string.Empty;
            string bisNumber;
            double number;
            int failNum = 0, nGoodCount = 0;
            string fieldname;
            string fieldvalue;
            int valueIndex = 0;
            try
            {
                foreach (DataRow dr in rows)
                {
                    if (dr["bDataFlag"].ToString().Equals("Y"))
                    {
                        fieldname = dr["cfieldName"].ToString();
                        try
                        {
                            valueIndex = int.Parse(dr["nimportIndex"].ToString());
                        }
                        catch
                        {
                            // An nimportIndex that cannot be parsed falls back to 1, the first
                            // value.
                            valueIndex = 1;
                        }
                        //跳过对应字段为空的列
                        if (valueIndex - 1 >= valueslen || valueIndex - 1 < 0)
                        {
                            continue;
                        }
                        fieldvalue = values[valueIndex - 1];
                        // Double quotes are removed completely, which strips CSV-style quoting
                        // around values.
                        fieldvalue = fieldvalue.Replace("\"", "");
                        fieldvalue = fieldvalue.Trim();
                        //是否是数字字段如果是数字没有不填
                        bisNumber = dr["bisNumber"].ToString();
                        if (bisNumber.Equals("Y"))
                        {
                            //如果是金额不能为空，会导致插入报错
                            if (fieldvalue.Length == 0)
                            {
                                // Empty numeric fields become 0; parseable numbers go in as bare
                                // literals, and anything else is quoted by GetSqlString.
                                fieldvalue = "0";
                            }
                            else if (!double.TryParse(fieldvalue, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            {
                                fieldvalue = ClsCommon.GetSqlString(fieldvalue);
                            }
                        }
                        else
                        {
                            if ((fieldname.Equals("cProductDate") || fieldname.Equals("cExpireDate")
                                || fieldname.Equals("ProductDate") || fieldname.Equals("ExpireDate"))
                                && fieldvalue.Length > 0)
                            {
                                // A date value with a " 00:00:00" suffix keeps only the part
                                // before that suffix.
                                fieldvalue = fieldvalue.Replace(" 00:00:00", "");
                            }
                            fieldvalue = ClsCommon.GetSqlString(fieldvalue);
                        }
                        // nGoodCount counts only fields that passed the filters, so the first
                        // included field starts the lists without a leading comma.
                        if (nGoodCount > 0)
                        {
                            fieldnames = fieldnames + "," + fieldname;
                            fieldvalues = fieldvalues + "," + fieldvalue;
                        }
                        else
                        {
                            fieldnames = fieldname;
                            fieldvalues = fieldvalue;
                        }
                        nGoodCount++;
                    }
                    failNum++;
                }
                // When no row has bDataFlag 'Y' with an in-range index, nothing is executed and 1
                // is returned.
                if (nGoodCount == 0)
                {
                    return 1;
                }
                strsql = "Insert into Goods (" + fieldnames + ") ";
                strsql = strsql + "values ( " + fieldvalues + ")";
                // A negative result from DataExecute is reported as failure code 2.
                if (ClsGlobal.objTempDataConnect.DataExecute(strsql) < 0)
                {
                    return 2;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                // The partly built SQL is logged next to the exception to help trace the failing
                // record.
                ClsFormInfo.LogInfo(strsql);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="filetype"></param>
        /// <param name="rows"></param>
        /// <param name="values"></param>
        /// <param name="valueslen"></param>
        /// <returns></returns>
        public int insertDataInfo(string filetype, DataRow[] rows, string[] values, int valueslen)
        {
            // Called once per record by ImportExcel and ImportText. It follows the same rules as
            // insertGoodsInfo2, but the target table is the file type.
            if (rows.Length == 0)
            {
                return 1;
            }
            string strsql = string.Empty;

            string fieldvalues = string.Empty;
            string fieldnames = string.Empty;
            string bisNumber;
            double number;
            string fieldname;
            string fieldvalue;
            int valueIndex = 0;
            int nGoodCount = 0, failNum = 0;
            try
            {
                foreach (DataRow dr in rows)
                {
                    // Only rows marked bDataFlag 'Y' produce a column; other import-flagged rows
                    // are ignored here.
                    if (dr["bDataFlag"].ToString().Equals("Y"))
                    {
                        fieldname = dr["cfieldName"].ToString();
                        try
                        {
                            valueIndex = int.Parse(dr["nimportIndex"].ToString());
                        }
                        catch
                        {
                            valueIndex = 1;
                        }
                        //跳过对应字段为空的列
                        if (valueIndex - 1 >= valueslen || valueIndex - 1 < 0)
                        {
                            continue;
                        }
                        fieldvalue = values[valueIndex - 1];
                        fieldvalue = fieldvalue.Replace("\"", "");
                        fieldvalue = fieldvalue.Trim();
                        //是否是数字字段如果是数字没有不填
                        bisNumber = dr["bisNumber"].ToString();
                        if (bisNumber.Equals("Y"))
                        {
                            //如果是金额不能为空，会导致插入报错
                            if (fieldvalue.Length == 0)
                            {
                                // For example, an empty numeric field becomes 0, "12.5" stays 12.5
                                // unquoted, and "abc" is passed through GetSqlString.
                                fieldvalue = "0";
                            }
                            else if (!double.TryParse(fieldvalue, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                            {
                                fieldvalue = ClsCommon.GetSqlString(fieldvalue);
                            }
                        }
                        else
                        {
                            if ((fieldname.Equals("cProductDate") || fieldname.Equals("cExpireDate")
                                || fieldname.Equals("ProductDate") || fieldname.Equals("ExpireDate"))
                                && fieldvalue.Length > 0)
                            {
                                fieldvalue = fieldvalue.Replace(" 00:00:00", "");
                            }
                            fieldvalue = ClsCommon.GetSqlString(fieldvalue);
                        }
                        if (nGoodCount > 0)
                        {
                            fieldnames = fieldnames + "," + fieldname;
                            fieldvalues = fieldvalues + "," + fieldvalue;
                        }
                        else
                        {
                            fieldnames = fieldname;
                            fieldvalues = fieldvalue;
                        }
                        nGoodCount++;
                    }
                    failNum++;
                }
                if (nGoodCount == 0)
                {
                    return 1;
                }
                // One INSERT per record, built from the collected names and values.
                strsql = "Insert into " + filetype + " (" + fieldnames + ") ";
                strsql = strsql + "values ( " + fieldvalues + ")";
                if (ClsGlobal.objTempDataConnect.DataExecute(strsql) < 0)
                {
                    return 2;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strsql);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="Aobj"></param>
        /// <returns></returns>
        public int insertGoodsInfo(ClsGoodsInfo Aobj)
        {
            try
            {
                // A fixed column list of twelve fields, all passed through GetSqlString, including
                // the price and amount fields.
                string strsql = "Insert into Goods (cID,cgoodsID, cbarcode, cBatch,cgoodsname, cspec, cunits, finprice, foutprice_1, foutprice_2, famount, cremark) ";

                strsql = strsql + "values ( ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cID) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cgoodsID) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cbarcode) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cBatch) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cgoodsname) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cspec) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cunits) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.finprice) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.foutprice_1) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.foutprice_2) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.famount) + ", ";
                strsql = strsql + ClsCommon.GetSqlString(Aobj.cRemark);
                strsql = strsql + ")";
                // The result of DataExecute is not checked, so this returns 0 unless an exception
                // is thrown.
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 更新中文简码
        /// </summary>
        /// <returns></returns>
        public int updateZJF(string filetype, string fieldname, string field2name)
        {
            //先取得商品代码的简码
            string strsql = "select * from " + filetype + " where zjf is null ";
            // Only rows whose zjf is still null are processed; a null query result returns -1.
            DataTable objdt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (objdt == null)
            {
                return -1;
            }
            string zjf = string.Empty;
            string fieldvalue = string.Empty;
            string fieldvalue2 = string.Empty;
            try
            {
                foreach (DataRow dr in objdt.Rows)
                {
                    fieldvalue = dr[fieldname].ToString();
                    fieldvalue2 = dr[field2name].ToString();
                    // The spelling code is computed from field2name, and the row is matched on
                    // fieldname. Every row sharing that fieldname value gets the same zjf, and any
                    // later row with the same key repeats the update.
                    zjf = ClsChSFirstControl.GetChineseSpell(fieldvalue2);
                    strsql = "update " + filetype + " set zjf=" + ClsCommon.GetSqlString(zjf) + " where " + fieldname + "=" + ClsCommon.GetSqlString(fieldvalue);
                    ClsGlobal.objTempDataConnect.DataExecute(strsql);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 将字段值转换为大写
        /// </summary>
        /// <returns></returns>
        public int updateDX(string filetype, string filename)
        {
            string strsql;
            try
            {
                // A single statement uppercases the whole column across every row; ucase is the
                // Access/Jet SQL uppercase function, and the parameter filename names a column
                // here.
                strsql = "update " + filetype + " set " + filename + " = ucase(" + filename + ")";
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 去掉图片路径中的指定路径部分
        /// </summary>
        /// <returns></returns>
        public int updateGoodsIMAGE(string filetype, string path)
        {
            string strsql;
            // DISTINCT means each stored path is rewritten once, and the UPDATE below changes
            // every row holding it.
            strsql = "select  distinct imagepath  from " + filetype + " where imagepath is not null and imagepath<>'' ";
            DataTable objdt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (objdt == null)
            {
                return -1;
            }
            string fieldvalue = string.Empty;
            string fieldvalue2 = string.Empty;
            try
            {
                foreach (DataRow dr in objdt.Rows)
                {
                    fieldvalue = dr["imagepath"].ToString();
                    // Removes every occurrence of path, not only a leading one. For example, path
                    // "C:\img\" turns "C:\img\a.jpg" into "a.jpg".
                    fieldvalue2 = fieldvalue.Replace(path, "");
                    strsql = "update " + filetype + " set imagepath = " + ClsCommon.GetSqlString(fieldvalue2) + " where imagepath = " + ClsCommon.GetSqlString(fieldvalue);
                    ClsGlobal.objTempDataConnect.DataExecute(strsql);
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// 删除重复的货品编码和条形码对应的记录
        /// </summary>
        /// <returns></returns>
        public int deleteGoodsRepeat()
        {
            // Sorting by PluCode and barcode, with ID descending, puts duplicates next to each
            // other and the highest ID first in each group.
            string strsql = "select ID,PluCode,barcode from Goods order by PluCode,barcode,ID desc ";
            DataTable objdt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (objdt == null)
            {
                return -1;
            }
            string fieldvalue = string.Empty;
            string fieldvalue1 = string.Empty;
            string fieldvalue2 = string.Empty;

            string fieldvalue1tmp = string.Empty;
            string fieldvalue2tmp = string.Empty;
            try
            {
                foreach (DataRow dr in objdt.Rows)
                {
                    fieldvalue1 = dr["PluCode"].ToString();
                    fieldvalue2 = dr["barcode"].ToString();
                    fieldvalue = dr["ID"].ToString();
                    //相同
                    if (fieldvalue1tmp.Equals(fieldvalue1) && fieldvalue2tmp.Equals(fieldvalue2))
                    {
                        // The ID is appended without quotes, which treats it as numeric.
                        strsql = "delete from Goods where ID=" + fieldvalue;
                        ClsGlobal.objTempDataConnect.DataExecute(strsql);
                    }
                    else
                    {
                        fieldvalue1tmp = fieldvalue1;
                        fieldvalue2tmp = fieldvalue2;
                    }
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                return 2;
            }
            return 0;
        }
    }
}
