/*
 * Reads and writes per-type field-mapping rows in the FileFormat table and its FileFormat_en twin,
 * and turns those rows into SQL text for selecting, grouping, inserting and deleting data in a
 * table named by the mappings. Each row ties a program field name (cfieldName) to a column or
 * expression in that table (cCustField), together with data, display, import and export flags.
 * Settings such as the table name, base condition and condition joiner are stored as extra rows
 * under the type names filetype+"DB" and filetype+"SELECT", and are read back through
 * getFileFormatValue. Most reads use the English table when the application culture name is set
 * and does not contain "zh-cn", and most writes repeat the same statement on both tables by
 * swapping the table name in the SQL text. The SQL builders loop over the mapping rows, and
 * getEspecialData formats single values by a row's bisNumber and cFormatStr before they are
 * embedded; all database work goes through ClsGlobal.objTempDataConnect.
 */
#region

using System;
using System.Data;
using System.Globalization;
using DBAccess.BRATANIA;
using Entity.STK;
using Boundary.EAI;

#endregion

namespace Control.STK
{
    /// <summary>
    /// Holds no instance state; every method works only from its arguments, the public static name
    /// constants at the end and ClsGlobal settings, so a new instance behaves the same as any
    /// other.
    /// </summary>
    public class ClsFileFormatControl
    {
        /// <summary>
        /// Converts one raw value to its output text. strisnumber chooses numeric ("Y"), date ("D")
        /// or padded text ("N") handling, strFormatStr supplies the pattern, and numberlen gives
        /// the decimal places used when no pattern is set. Any other strisnumber value returns data
        /// unchanged. strisnumber must not be null, because Equals is called on it.
        /// </summary>
        public string getEspecialData(string data, string strisnumber, string strFormatStr, int numberlen)
        {
            string strtemp = string.Empty;
            strtemp = data;
            // Numeric path: text that does not parse counts as 0, so "abc" with pattern "0.00"
            // yields "0.00". Parsing and formatting both use the current culture, so the decimal
            // separator follows it.
            if (strisnumber.Equals("Y"))
            {
                double dtemp;
                try
                {
                    dtemp = double.Parse(strtemp);
                }
                catch
                {
                    dtemp = 0;
                }
                // A pattern takes priority over numberlen. A pattern that ToString rejects is
                // logged, and the result becomes "0" rather than the original text.
                if (strFormatStr != null && strFormatStr.Length > 0)
                {
                    try
                    {
                        strtemp = dtemp.ToString(strFormatStr);
                    }
                    catch (Exception ex)
                    {
                        ClsFormInfo.LogError(ex);
                        ClsFormInfo.LogInfo(strFormatStr + " format is error.");
                        strtemp = "0";
                    }
                }
                else if (numberlen >= 0)
                {
                    // numberlen 2 turns "3.14159" into "3.14" through the "f2" pattern. A negative
                    // numberlen with no pattern leaves strtemp as the original data rather than
                    // the parsed number; both insert builders pass -1.
                    strtemp = dtemp.ToString("f" + numberlen.ToString());
                }
            }
            // The date path only acts when a pattern is given. Input of 10 or more characters is
            // read with ClsGlobal.dtFormat and input of exactly 8 characters with yyyyMMdd. Every
            // other length, like any parse or format failure, returns the original data.
            if (strisnumber.Equals("D"))
            {
                if (strFormatStr != null && strFormatStr.Length > 0)
                {
                    DateTime dateTime;
                    if (strtemp.Length >= 10)
                    {
                        try
                        {
                            // ParseExact must match the whole input, so ClsGlobal.dtFormat has to
                            // describe the full value. A value of 10 or more characters in another
                            // layout is logged and comes back unchanged.
                            dateTime = DateTime.ParseExact(strtemp, ClsGlobal.dtFormat, CultureInfo.CurrentCulture);
                            try
                            {
                                strtemp = dateTime.ToString(strFormatStr);
                            }
                            catch (Exception ex)
                            {
                                ClsFormInfo.LogError(ex);
                                ClsFormInfo.LogInfo(strFormatStr + " format is error.");
                                strtemp = data;
                            }
                        }
                        catch (Exception ex)
                        {
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(strtemp + " datetime is error.");
                            strtemp = data;
                        }
                    }
                    else if (strtemp.Length == 8)
                    {
                        try
                        {
                            // An 8-character compact value is read as four year digits, two month
                            // digits and two day digits, then reformatted with the same pattern as
                            // the longer form.
                            dateTime = DateTime.ParseExact(strtemp, "yyyyMMdd", CultureInfo.CurrentCulture);
                            try
                            {
                                strtemp = dateTime.ToString(strFormatStr);
                            }
                            catch (Exception ex)
                            {
                                ClsFormInfo.LogError(ex);
                                ClsFormInfo.LogInfo(strFormatStr + " format is error.");
                                strtemp = data;
                            }
                        }
                        catch (Exception ex)
                        {
                            ClsFormInfo.LogError(ex);
                            ClsFormInfo.LogInfo(strtemp + " datetime is error.");
                            strtemp = data;
                        }
                    }
                }
            }
            // Padding path: strFormatStr holds a side letter and a width. "L10" sends the value to
            // ClsBitDataControl.FillStringLeft with 10, and "r5" (upper-cased to R) sends it to
            // ClsBitDataControl.FillString with 5. Any other letter leaves the value as it is.
            if (strisnumber.Equals("N"))
            {
                if (strFormatStr != null && strFormatStr.Length >= 2)
                {
                    string tempformat = string.Empty;
                    tempformat = strFormatStr.Substring(0, 1).ToUpper();
                    // The width is parsed without a guard, so a width that is not an integer, such
                    // as "Lx", throws out of getEspecialData instead of falling back to the
                    // original value.
                    int tempnum = int.Parse(strFormatStr.Substring(1));
                    if (tempformat.Equals("L"))
                    {
                        strtemp = ClsBitDataControl.FillStringLeft(strtemp, tempnum);
                    }
                    if (tempformat.Equals("R"))
                    {
                        strtemp = ClsBitDataControl.FillString(strtemp, tempnum);
                    }
                }
            }
            return strtemp;
        }

        /// <summary>
        /// Runs the stored procedures useOBM_&lt;typename&gt; and useOBM_&lt;typename&gt;_en, then
        /// blanks cCustField on every row whose bdisplayFlag is not 'Y' in both tables. The
        /// blanking runs after the procedures, so it also removes any mapping they set on hidden
        /// rows. It has no ctype filter, so hidden rows of every type lose their mapping, not only
        /// those of typename.
        /// </summary>
        public void useFileFormatDefaultSetting(string typename)
        {
            // The procedure names are built from typename, so each type needs its own useOBM_ pair
            // in the database.
            string strsql = "useOBM_" + typename;
            ClsGlobal.objTempDataConnect.ExecuteSP(strsql);
            strsql = "useOBM_" + typename + "_en";
            ClsGlobal.objTempDataConnect.ExecuteSP(strsql);
            //取消隱藏欄位的Custfield設定
            strsql = "update " + FILEFORMATNAME + " set cCustField='' where bdisplayFlag<>'Y'";
            ClsGlobal.objTempDataConnect.ExecuteSP(strsql);
            strsql = "update " + FILEFORMATNAME_EN + " set cCustField='' where bdisplayFlag<>'Y'";
            ClsGlobal.objTempDataConnect.ExecuteSP(strsql);
        }

        /// <summary>
        /// Counterpart of useFileFormatDefaultSetting. It only runs clearOBM_&lt;typename&gt; and
        /// its _en variant, and no hidden-row cleanup follows.
        /// </summary>
        public void clearFileFormatDefaultSetting(string typename)
        {
            string strsql = "clearOBM_" + typename;
            ClsGlobal.objTempDataConnect.ExecuteSP(strsql);
            strsql = "clearOBM_" + typename + "_en";
            ClsGlobal.objTempDataConnect.ExecuteSP(strsql);
        }

        /// <summary>
        /// Blanks the filter operator and value on every row of one type in both tables.
        /// getSelectCon then produces no condition for that type until new pairs are saved with
        /// updateFileFormatSELECT.
        /// </summary>
        public void clearFileFormatSelect(string typename)
        {
            string strsql = "update FileFormat  set cOperator='',cReducedValue=''  where ctype=" +
                            ClsCommon.GetSqlString(typename);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            // Replace swaps only the table name, because no column name used here contains the
            // text FileFormat. The same swap is used throughout, so a column renamed to include
            // that text would be rewritten as well.
            strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
        }

        /// <summary>
        ///     //需要栏位的FileFormat
        /// </summary>
        /// <param name="typename"></param>
        /// <returns></returns>
        public DataTable getUsedFieldsFileFormat(string typename)
        {
            // Returns only rows flagged both as data and as displayed, in nseqno order.
            // getINSERTSQLCommand2 builds its column list from this narrower set.
            string strsql = "select *  from FileFormat where bDataFlag='Y' and bdisplayFlag='Y' and ctype=" +
                            ClsCommon.GetSqlString(typename) + "order by nseqno";
            // Culture routing: an empty culture name (the invariant culture) or any name
            // containing zh-cn reads FileFormat, and every other culture reads FileFormat_en. For
            // example, en-US and zh-TW both go to the English table, and lower-casing makes zh-CN
            // match.
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        /// <summary>
        ///     //特定档案格式
        /// </summary>
        /// <param name="typename"></param>
        /// <returns></returns>
        public DataTable getFileFormat(string typename)
        {
            // Same as getUsedFieldsFileFormat without the bDataFlag filter. The SQL builders
            // receive these rows, apply bDataFlag themselves, and look up special fields by
            // cfieldName among all displayed rows.
            string strsql = "select *  from FileFormat where bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename) +
                            "order by nseqno";
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        public DataTable getFileFormatShowTitle()
        {
            // Reads every displayed SHOWTITLE row and also exposes columns under other names
            // (typeName, menutitle, subtitle, format, datatype, subtype). Here nimportLen and
            // nimportIndex act as a type and subtype key, the same pair the three-argument
            // getFileFormatShowTitle filters on.
            string strsql =
                "select a.*,cfieldName as typeName,cdisplayName as menutitle,ctitle as subtitle,ccustfield as format,nimportLen as datatype, nimportindex as subtype from FileFormat a where bdisplayFlag='Y' and ctype='SHOWTITLE'  order by Ctype,cfieldName,nimportIndex ";
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        /// <summary>
        /// isLocal true keeps rows marked for import, and false keeps rows that have a cCustField
        /// mapping. These match the two ways getSelectCon names a column.
        /// </summary>
        public DataTable getFileFormatSelect(string typename, bool isLocal)
        {
            string strsql = "select *  from FileFormat where bdisplayFlag='Y' and ctype=" + ClsCommon.GetSqlString(typename);
            if (isLocal)
                strsql += " and  bimportFlag='Y'";
            else
                strsql += " and  cCustField<>'' ";
            strsql += " order by nseqno";
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        /// <summary>
        /// Returns rows whose display flag is exactly 'N'. A row with any other value that is not
        /// 'Y' appears neither here nor in getFileFormat. This always reads FileFormat, whatever
        /// the culture.
        /// </summary>
        public DataTable getHideFields(string typename)
        {
            string strsql = "select *  from FileFormat where bdisplayFlag='N' and ctype=" + ClsCommon.GetSqlString(typename) +
                            "order by nseqno";
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        /// <summary>
        ///     依照指定FvileFormat row 值更新数据
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public int updateFileFormat(DataRow row)
        {
            //FileFormat名称资料
            string strsql, tempnum;
            // ctitle is kept apart so it is written only to the table of the current culture,
            // while the import and export settings go to both tables.
            string updatestrForeigndata = ",ctitle=" + ClsCommon.GetSqlString(row["ctitle"].ToString());
            //FileFormat汇入资料
            string updatestr = "update FileFormat  set bimportFlag=" + ClsCommon.GetSqlString(row["bimportFlag"].ToString());
            tempnum = row["nimportIndex"].ToString();
            // Empty numeric cells become 0 because these values are embedded without quotes.
            // Without this, the statement would contain "nimportIndex= ," and fail.
            if (tempnum.Length == 0) tempnum = "0";
            updatestr += " ,nimportIndex=" + tempnum;
            tempnum = row["nimportLen"].ToString();
            if (tempnum.Length == 0) tempnum = "0";
            updatestr += " ,nimportLen=" + tempnum;
            //FileFormat汇出资料
            updatestr += " ,bexportFlag=" + ClsCommon.GetSqlString(row["bexportFlag"].ToString());
            tempnum = row["nexportIndex"].ToString();
            if (tempnum.Length == 0) tempnum = "0";
            updatestr += " ,nexportIndex=" + tempnum;
            tempnum = row["nexportLen"].ToString();
            if (tempnum.Length == 0) tempnum = "0";
            updatestr += " ,nexportLen=" + tempnum;
            updatestr += " ,cCustField=" + ClsCommon.GetSqlString(row["cCustField"].ToString());
            updatestr += " ,cFormatStr=" + ClsCommon.GetSqlString(row["cFormatStr"].ToString());
            // Rows are identified by ctype plus nseqno. nseqno is embedded without quotes, so the
            // row must hold a number there.
            string whereidstr = " where ctype=" + ClsCommon.GetSqlString(row["ctype"].ToString()) + "   and nseqno=" +
                                row["nseqno"].ToString();
            // Trace for culture en-US: FileFormat gets the settings only, then FileFormat_en gets
            // the settings plus ctitle. For zh-CN the placement is reversed, so each language
            // table keeps its own title while sharing the rest.
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
            {
                strsql = updatestr + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
                updatestr = updatestr.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                strsql = updatestr + updatestrForeigndata + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            else
            {
                strsql = updatestr + updatestrForeigndata + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
                updatestr = updatestr.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                strsql = updatestr + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            // Returns 1 whatever number of rows DataExecute reports.
            return 1;
        }

        /// <summary>
        ///     依照指定FvileFormat row 值更新数据
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public int updateFileFormatSELECT(DataRow row)
        {
            // Saves one row's filter operator and value, the pair getSelectCon turns into a
            // condition, into both tables. The return value is DataExecute's result for FileFormat
            // only, the same kind of result updateFileFormatValueSELECT compares with 1.
            string strsql, whereidstr;
            //FileFormat部分资料
            string updatestr = "update FileFormat  set cOperator=" + ClsCommon.GetSqlString(row["cOperator"].ToString());
            updatestr += " ,cReducedValue=" + ClsCommon.GetSqlString(row["cReducedValue"].ToString());
            whereidstr = " where ctype=" + ClsCommon.GetSqlString(row["ctype"].ToString()) + "   and nseqno=" +
                         row["nseqno"].ToString();
            strsql = updatestr + whereidstr;
            var retvalue = ClsGlobal.objTempDataConnect.DataExecute(strsql);
            strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            return retvalue;
        }

        /// <summary>
        /// Returns cdisplayName of the first row matching the type and field name, always from
        /// FileFormat. This is how the builders read settings such as TABLENAME and CONDITION
        /// stored under type filetype+"DB". An empty string means no row or a null result, and
        /// callers treat it as not configured.
        /// </summary>
        public string getFileFormatValue(string typename, string fieldname)
        {
            string strsql = "select cdisplayName  from FileFormat where ctype=" + ClsCommon.GetSqlString(typename) +
                            "and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            var culture = ClsGlobal.AppCultureInfo.Name;
            var dt = ClsGlobal.objTempDataConnect.DataQuery(strsql);
            if (dt != null && dt.Rows.Count > 0) return dt.Rows[0][0].ToString();
            return string.Empty;
        }

        /// <summary>
        /// Writes cdisplayName for one type and field name in both tables. A value of exactly one
        /// space is wrapped in quotes by hand instead of going through ClsCommon.GetSqlString, and
        /// the title setters below use the same special case.
        /// </summary>
        public int updateFileFormatValue(string typename, string fieldname, string value)
        {
            var strvalue = value;
            if (!strvalue.Equals(" ")) strvalue = ClsCommon.GetSqlString(value);
            else strvalue = "'" + value + "'";
            var strsql = "update FileFormat  set cdisplayName=" + strvalue + " where  ctype=" +
                         ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            return 1;
        }

        /// <summary>
        /// Shortcut that writes the title to the FileFormat table only. The English table keeps its
        /// title unless the four-argument overload is called with FILEFORMATNAME_EN.
        /// </summary>
        public int updateFileFormatTitle(string typename, string fieldname, string value)
        {
            updateFileFormatTitle(FILEFORMATNAME, typename, fieldname, value);
            return 1;
        }

        /// <summary>
        /// Updates ctitle in whichever table is named. tablename is embedded as given, so it must
        /// be a valid table name.
        /// </summary>
        public int updateFileFormatTitle(string tablename, string typename, string fieldname, string value)
        {
            var strvalue = value;
            if (!strvalue.Equals(" ")) strvalue = ClsCommon.GetSqlString(value);
            else strvalue = "'" + value + "'";
            var strsql = "update  " + tablename + " set ctitle=" + strvalue + " where  ctype=" +
                         ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            return 1;
        }

        /// <summary>
        /// Shortcut for the FileFormat table only.
        /// </summary>
        public int updateFileFormatNameTitle(string typename, string fieldname, string value)
        {
            string tablename = FILEFORMATNAME;
            updateFileFormatNameTitle(tablename, typename, fieldname, value);
            return 1;
        }

        /// <summary>
        /// Sets cdisplayName and ctitle to the same value in the given table, using the same
        /// single-space handling as updateFileFormatValue.
        /// </summary>
        public int updateFileFormatNameTitle(string tablename, string typename, string fieldname, string value)
        {
            var strvalue = value;
            if (!strvalue.Equals(" ")) strvalue = ClsCommon.GetSqlString(value);
            else strvalue = "'" + value + "'";
            var strsql = "update  " + tablename + " set cdisplayName=" + strvalue + " , ctitle=" + strvalue +
                         " where  ctype=" + ClsCommon.GetSqlString(typename) + " and cfieldName=" +
                         ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            return 1;
        }

        /// <summary>
        /// Stores value as given in bdisplayFlag of FileFormat only. The reads in this class treat
        /// 'Y' as visible and 'N' as hidden.
        /// </summary>
        public int updateFileFormatdisplayFlag(string typename, string fieldname, string value)
        {
            var strvalue = value;
            if (!strvalue.Equals(""))
                strvalue = "N";
            var strsql = "update FileFormat  set bdisplayFlag=" + ClsCommon.GetSqlString(value) + " where  ctype=" +
                         ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            ClsGlobal.objTempDataConnect.DataExecute(strsql);
            return 1;
        }

        /// <summary>
        /// Upsert of cdisplayName. When the update reports fewer than one affected row, a new row
        /// with nseqno 0 and only type, field name and display name is inserted into both tables;
        /// otherwise the update is repeated on FileFormat_en. Existence is judged on FileFormat
        /// alone, so an English row with no FileFormat row still receives a second insert.
        /// </summary>
        public int updateFileFormatValueSELECT(string typename, string fieldname, string value)
        {
            var strvalue = ClsCommon.GetSqlString(value);
            var strsql = "update FileFormat  set cdisplayName=" + strvalue + " where  ctype=" +
                         ClsCommon.GetSqlString(typename) + " and cfieldName=" + ClsCommon.GetSqlString(fieldname);
            int retvalue = ClsGlobal.objTempDataConnect.DataExecute(strsql);
            if (retvalue < 1)
            {
                strsql = "insert into FileFormat (nseqno,ctype,cfieldName,cdisplayName) values(0," +
                         ClsCommon.GetSqlString(typename) + "," + ClsCommon.GetSqlString(fieldname) + "," + strvalue +
                         ")";
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            else
            {
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            return 1;
        }

        /// <summary>
        /// Maps a stored separator setting to a character. Empty gives ';', "Tab" gives a tab, "CR"
        /// gives a carriage return, and "Fixed" gives SEPARATERFASTENChar. Anything else yields its
        /// first character: "|" gives '|', while a word like "Space" gives 'S'. Comparisons are
        /// case-sensitive, so "tab" gives 't'.
        /// </summary>
        public char getSeparator(string strtemp)
        {
            if (strtemp.Length < 1) return ';';
            if (strtemp.Equals(SEPARATERCOMMA)) return ',';
            if (strtemp.Equals(SEPARATERAffiliate)) return ';';
            if (strtemp.Equals(SEPARATERTAB)) return '\t';
            if (strtemp.Equals(SEPARATERFASTENLEN)) return SEPARATERFASTENChar;
            if (strtemp.Equals(SEPARATERRETURN)) return '\r';
            return strtemp[0];
        }

        public static void checkunicode(string inputstr)
        {
        }

        /// <summary>
        /// Uses filetype directly as a table name, not as a FileFormat type, and selects all its
        /// columns.
        /// </summary>
        public string getLocalEmptySQLCommand(string filetype)
        {
            return "select * from " + filetype;
        }

        /// <summary>
        /// Builds the extra filter from the operator/value pairs on the given rows, but only while
        /// ClsGlobal.defaultSelectDataSetting is true. Otherwise, or when no row qualifies, it
        /// returns an empty string, so callers can append the result every time.
        /// </summary>
        public string getSelectCon(string filetype, DataTable dt, bool isLocal)
        {
            string result = string.Empty;
            string condstr = string.Empty;
            if (ClsGlobal.defaultSelectDataSetting)
            {
                //sql语法数据
                var selectname = filetype + "SELECT";
                // The joiner placed between conditions is the cdisplayName of field CONSEPARATE
                // under type filetype+"SELECT", such as a stored OR. If it is not set, conditions
                // are separated only by spaces.
                var strseptemp = getFileFormatValue(selectname, SELECTCONSEPARATE);
                string responestr = string.Empty;
                string fieldnamestr, custfieldstr, foperatorstr, valuestr;
                int condnum = 0;
                foreach (DataRow row in dt.Rows)
                {
                    //先检查OPERATOR栏位是否值,依序取得值
                    foperatorstr = row["cOperator"].ToString();
                    valuestr = row["cReducedValue"].ToString();
                    // Column, operator and value are joined with no added spaces, and the value is
                    // inserted as written, so text values must carry their own quotes. Trace with
                    // joiner OR: (Qty, >, 5) and (Stock, =, 'A') give " and (Qty>5  OR
                    // Stock='A')".
                    if (foperatorstr.Length > 0 && valuestr.Length > 0)
                    {
                        fieldnamestr = row["cfieldName"].ToString();
                        custfieldstr = row["cCustField"].ToString();
                        // Local filtering names the program field. Remote filtering names the
                        // mapped column and skips rows that have no mapping.
                        if (isLocal || custfieldstr.Length > 0)
                        {
                            condstr = string.Empty;
                            if (isLocal)
                                condstr = fieldnamestr + foperatorstr + valuestr;
                            else condstr = custfieldstr + foperatorstr + valuestr;
                            if (result.Length > 0)
                                result = result + "  " + strseptemp + "   " + condstr;
                            else result = condstr;
                            condnum++;
                        }
                    }
                }
                // The leading " and " means the result can only follow an existing condition, so
                // every caller starts from CONDITION or 1=1.
                if (condnum > 0) result = " and (" + result + ")";
            }
            return result;
        }

        /// <summary>
        /// Builds a plain select that renames each mapped column to its program field name, using
        /// the table and base condition stored under filetype+"DB".
        /// </summary>
        public string getSQLCommand(string filetype, bool hasSelect)
        {
            string rsname = filetype + "DB"; //query的FileFormat
            string result = string.Empty;
            string selectstr = string.Empty;
            string fieldnamestr, custfeildstr, needstr, formatstr;
            int numret, nstart = 0;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            // With no TABLENAME setting an empty string is returned. The same happens below when
            // no displayed row has bDataFlag 'Y'.
            if (tablename.Length == 0) return string.Empty;
            var condstr = getFileFormatValue(rsname, CONDITION);
            // 1=1 keeps the WHERE clause valid and lets getSelectCon's " and (...)" be appended.
            if (condstr.Length == 0) condstr = "1=1";
            var dt = getFileFormat(filetype);
            foreach (DataRow row in dt.Rows)
                if (row["bDataFlag"].ToString().Equals("Y"))
                {
                    fieldnamestr = row["cfieldName"].ToString();
                    custfeildstr = row["cCustField"].ToString();
                    formatstr = row["bisNumber"].ToString();
                    custfeildstr = custfeildstr.Trim();
                    // Unmapped fields still appear as a constant, 0 for numeric rows and '' for
                    // others, so the result has one column per data field. For example, cgoodsID
                    // mapped to ItemNo gives "ItemNo as cgoodsID", and an unmapped numeric famount
                    // gives "0 as famount".
                    if (formatstr.Equals("Y"))
                    {
                        if (custfeildstr.Length == 0) custfeildstr = "0";
                    }
                    else
                    {
                        if (custfeildstr.Length == 0) custfeildstr = "''";
                    }
                    needstr = custfeildstr + " as " + fieldnamestr;
                    if (nstart > 0)
                        selectstr = selectstr + "," + needstr;
                    else selectstr = needstr;
                    nstart++;
                }
            numret = nstart;
            if (numret == 0) return string.Empty;
            // Filter conditions use the mapped column names (isLocal false) because the query runs
            // against the mapped table.
            if (hasSelect)
                condstr = condstr + getSelectCon(filetype, dt, false);
            result = "select " + selectstr + " from " + tablename + " where " + condstr;
            return result;
        }

        /// <summary>
        /// Builds a per-batch summary from the GOODS mapping: one row per batch value with the
        /// earliest production date, latest expiry date and summed quantity. It can be restricted
        /// to a goods ID and a barcode.
        /// </summary>
        public string getconLOTSSQLCommand(string barcode, string selfID)
        {
            string filetype = FILEGOODS;
            string rsname = FILEGOODS + "DB"; //query的FileFormat
            string result = string.Empty;
            string selectstr = string.Empty;
            string condstr = string.Empty;
            string wherestr;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            condstr = getFileFormatValue(rsname, CONDITION);
            wherestr = string.Empty;
            if (condstr.Length == 0) condstr = "1=1";
            var dt = getFileFormat(filetype);
            string lotstr = string.Empty;
            DataRow[] fieldrows;
            // Special fields are found by exact cfieldName among the rows getFileFormat returned,
            // so a field whose display flag is not 'Y' counts as unmapped.
            fieldrows = dt.Select("cfieldName='cgoodsID'", "cfieldName");
            // When a field has no mapping but a filter value is given, the condition compares an
            // empty literal with that value instead of dropping the filter.
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (selfID.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(selfID);
            }
            else if (selfID.Length > 0) condstr = condstr + " and  '' = " + ClsCommon.GetSqlString(selfID);

            fieldrows = dt.Select("cfieldName='cbarcode'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (barcode.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(barcode);
            }
            else if (barcode.Length > 0)
                condstr = condstr + " and '' = " + ClsCommon.GetSqlString(barcode);
            //lot
            fieldrows = dt.Select("cfieldName='cBatch'", "cfieldName");
            // The batch column is both the grouping key and the sort key. Without a cBatch
            // mapping, the query groups on the constant ''.
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = wherestr + " as Batch";
                lotstr = wherestr;
            }
            else
            {
                selectstr = "  '' as Batch";
                lotstr = " '' ";
            }
            fieldrows = dt.Select("cfieldName='cProductDate'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",min(" + wherestr + " ) as ProductDate";
            }
            else
            {
                selectstr = selectstr + ",'' as ProductDate ";
            }
            fieldrows = dt.Select("cfieldName='cExpireDate'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as ExpireDate";
            }
            else
            {
                selectstr = selectstr + ",'' as ExpireDate ";
            }
            fieldrows = dt.Select("cfieldName='famount'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",sum(" + wherestr + " ) as qty";
            }
            else
            {
                selectstr = selectstr + ", 0 as qty ";
            }
            // Final shape: select Batch, ProductDate, ExpireDate, qty from the table where the
            // condition holds, grouped and sorted by the batch column.
            result = "select " + selectstr + " from " + tablename + " where " + condstr + " group by " + lotstr +
                     " order by " + lotstr;
            return result;
        }

        /// <summary>
        /// Summarises the BILLS mapping per combination of bill, goods ID and barcode, optionally
        /// filtered by each of the three. Descriptive columns use max and quantity uses sum, so
        /// each appears once per group.
        /// </summary>
        public string getconBILLSSQLCommand(string bill, string barcode, string selfID)
        {
            string filetype = FILEBILLS;
            string rsname = FILEBILLS + "DB"; //query的FileFormat
            string result = string.Empty;
            string selectstr = string.Empty;
            string condstr = string.Empty;
            string wherestr;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            condstr = getFileFormatValue(rsname, CONDITION);
            wherestr = string.Empty;
            if (condstr.Length == 0) condstr = "1=1";
            var dt = getFileFormat(filetype);
            string lotstr = string.Empty;
            DataRow[] fieldrows;
            fieldrows = dt.Select("cfieldName='cBillNo'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = wherestr + " as BillNo";
                // lotstr collects the grouping columns in the order bill, goods ID, barcode, and
                // is reused as the order by list.
                lotstr = wherestr;

                if (bill.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(bill);
            }
            else
            {
                selectstr = "  '' as BillNo";
                if (bill.Length > 0)
                    condstr = condstr + " and  '' = " + ClsCommon.GetSqlString(bill);
            }
            fieldrows = dt.Select("cfieldName='cgoodsID'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ", " + wherestr + " as goodsID";
                lotstr = lotstr + "," + wherestr;
                if (selfID.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(selfID);
            }
            else
            {
                selectstr = selectstr + ",  '' as goodsID";
                if (selfID.Length > 0)
                    condstr = condstr + " and  '' = " + ClsCommon.GetSqlString(selfID);
            }
            // The barcode column joins the grouping list after bill and goods ID. If neither of
            // those was added, it becomes the only grouping column.
            fieldrows = dt.Select("cfieldName='cbarcode'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ", " + wherestr + " as barcode";
                if (lotstr.Length > 0)
                    lotstr = lotstr + "," + wherestr;
                else lotstr = wherestr;
                if (barcode.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(barcode);
            }
            else
            {
                selectstr = selectstr + ", '' as barcode";
                if (barcode.Length > 0)
                    condstr = condstr + " and '' = " + ClsCommon.GetSqlString(barcode);
            }
            //lotcount
            fieldrows = dt.Select("cfieldName='cBatch'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                // lotcount counts the rows in each group whose batch column is neither null nor
                // empty; batches 'A', '' and null in one group give 1. A blank mapping gives the
                // constant 0.
                if (wherestr.Trim().Length > 0)
                    selectstr = selectstr + ",sum(case when  " + wherestr + " is null or " + wherestr +
                                "='' then 0 else 1 end) as lotcount";
                else
                    selectstr = selectstr + ",  0 as lotcount ";
            }
            else
            {
                selectstr = selectstr + ",  0 as lotcount ";
            }
            fieldrows = dt.Select("cfieldName='cgoodsname'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as goodsname";
            }
            else
            {
                selectstr = selectstr + ",  '' as goodsname ";
            }
            fieldrows = dt.Select("cfieldName='cspec'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as spec";
            }
            else
            {
                selectstr = selectstr + ",  '' as spec ";
            }
            fieldrows = dt.Select("cfieldName='cunits'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as units";
            }
            else
            {
                selectstr = selectstr + ",  '' as units ";
            }
            // Prices use max, so a group whose rows hold different prices reports the highest one.
            fieldrows = dt.Select("cfieldName='finprice'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as inprice";
            }
            else
            {
                selectstr = selectstr + ", 0 as inprice ";
            }
            fieldrows = dt.Select("cfieldName='foutprice_1'", "cfieldName");

            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as outprice";
            }
            else
            {
                selectstr = selectstr + ", 0 as outprice ";
            }
            fieldrows = dt.Select("cfieldName='foutprice_2'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as outprice2";
            }
            else
            {
                selectstr = selectstr + ", 0 as outprice2 ";
            }
            fieldrows = dt.Select("cfieldName='famount'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",sum(" + wherestr + " ) as qty";
            }
            else
            {
                selectstr = selectstr + ", 0 as qty ";
            }
            result = "select " + selectstr + " from " + tablename + " where " + condstr + " group by " + lotstr +
                     " order by " + lotstr;
            return result;
        }

        /// <summary>
        /// Same grouping as getconBILLSSQLCommand without the bill level: one row per goods ID and
        /// barcode, with batch count, names, prices, production date, remark and quantity.
        /// </summary>
        public string getconGOODSSQLCommand(string barcode, string selfID)
        {
            string filetype = FILEGOODS;
            string rsname = FILEGOODS + "DB"; //query的FileFormat
            string result = string.Empty;
            string selectstr = string.Empty;
            string condstr = string.Empty;
            string wherestr;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            condstr = getFileFormatValue(rsname, CONDITION);
            wherestr = string.Empty;
            if (condstr.Length == 0) condstr = "1=1";
            var dt = getFileFormat(filetype);
            string lotstr = string.Empty;
            DataRow[] fieldrows;
            fieldrows = dt.Select("cfieldName='cgoodsID'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = wherestr + " as goodsID";
                lotstr = wherestr;

                if (selfID.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(selfID);
            }
            else
            {
                selectstr = "  '' as goodsID";
                if (selfID.Length > 0)
                    condstr = condstr + " and  '' = " + ClsCommon.GetSqlString(selfID);
            }
            fieldrows = dt.Select("cfieldName='cbarcode'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ", " + wherestr + " as barcode";
                if (lotstr.Length > 0)
                    lotstr = lotstr + "," + wherestr;
                else lotstr = wherestr;
                if (barcode.Length > 0)
                    condstr = condstr + " and " + wherestr + " = " + ClsCommon.GetSqlString(barcode);
            }
            else
            {
                selectstr = selectstr + ", '' as barcode";
                if (barcode.Length > 0)
                    condstr = condstr + " and '' = " + ClsCommon.GetSqlString(barcode);
            }
            //lotcount
            fieldrows = dt.Select("cfieldName='cBatch'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (wherestr.Trim().Length > 0)
                    selectstr = selectstr + ",sum(case when  " + wherestr + " is null or " + wherestr +
                                "='' then 0 else 1 end) as lotcount";
                else
                    selectstr = selectstr + ",  0 as lotcount ";
            }
            else
            {
                selectstr = selectstr + ",  0 as lotcount ";
            }
            fieldrows = dt.Select("cfieldName='cgoodsname'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as goodsname";
            }
            else
            {
                selectstr = selectstr + ",  '' as goodsname ";
            }
            fieldrows = dt.Select("cfieldName='cspec'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as spec";
            }
            else
            {
                selectstr = selectstr + ",  '' as spec ";
            }
            fieldrows = dt.Select("cfieldName='cunits'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                selectstr = selectstr + ",max(" + wherestr + " ) as units";
            }
            else
            {
                selectstr = selectstr + ",  '' as units ";
            }
            fieldrows = dt.Select("cfieldName='finprice'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                // A mapping that already contains '(' is taken as a complete expression and used
                // as is. 'max(Price1)' stays unchanged, while 'Price1' becomes 'max(Price1 )'.
                // Such an expression still has to be valid next to the group by.
                if (wherestr.IndexOf("(") >= 0)
                    selectstr = selectstr + "," + wherestr + "  as inprice";
                else
                    selectstr = selectstr + ",max(" + wherestr + " ) as inprice";
            }
            else
            {
                selectstr = selectstr + ", 0 as inprice ";
            }
            fieldrows = dt.Select("cfieldName='foutprice_1'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (wherestr.IndexOf("(") >= 0)
                    selectstr = selectstr + "," + wherestr + "  as outprice";
                else
                    selectstr = selectstr + ",max(" + wherestr + " ) as outprice";
            }
            else
            {
                selectstr = selectstr + ", 0 as outprice ";
            }
            fieldrows = dt.Select("cfieldName='foutprice_2'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (wherestr.IndexOf("(") >= 0)
                    selectstr = selectstr + "," + wherestr + "  as outprice2";
                else
                    selectstr = selectstr + ",max(" + wherestr + " ) as outprice2";
            }
            else
            {
                selectstr = selectstr + ", 0 as outprice2 ";
            }
            fieldrows = dt.Select("cfieldName='cProductDate'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (wherestr.IndexOf("(") >= 0)
                    selectstr = selectstr + "," + wherestr + "  as ProductDate";
                else
                    selectstr = selectstr + ",max(" + wherestr + " ) as ProductDate";
            }
            else
            {
                selectstr = selectstr + ", '' as ProductDate ";
            }
            fieldrows = dt.Select("cfieldName='cremark'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                if (wherestr.IndexOf("(") >= 0)
                    selectstr = selectstr + "," + wherestr + "  as remark";
                else
                    selectstr = selectstr + ",max(" + wherestr + " ) as remark";
            }
            else
            {
                selectstr = selectstr + ", '' as remark ";
            }
            fieldrows = dt.Select("cfieldName='famount'", "cfieldName");
            if (fieldrows.Length > 0)
            {
                wherestr = fieldrows[0]["cCustField"].ToString();
                // For quantity the default wrapper is sum, so 'Qty' is totalled across the group,
                // while 'sum(Qty*Pack)' is used unchanged.
                if (wherestr.IndexOf("(") >= 0)
                    selectstr = selectstr + "," + wherestr + "  as qty";
                else
                    selectstr = selectstr + ",sum(" + wherestr + " ) as qty";
            }
            else
            {
                selectstr = selectstr + ", 0 as qty ";
            }
            result = "select " + selectstr + " from " + tablename + " where " + condstr + " group by " + lotstr +
                     " order by " + lotstr;
            return result;
        }

        /// <summary>
        /// Detail query on GOODS filtered by barcode, goods ID and batch, using the length-first
        /// sort (ordertype 0).
        /// </summary>
        public string getGOODSSQLCommand(string barcode, string selfID, string lotNo)
        {
            return getDATASSQLCommand(FILEGOODS, barcode, selfID, lotNo, string.Empty, string.Empty, string.Empty, 0);
        }

        /// <summary>
        /// General detail query for any type. It selects every data field under its program name
        /// and adds optional filters for barcode, self ID, batch, bill and one extra field/value
        /// pair. It then appends the stored operator filters and a sort built from the code
        /// columns.
        /// </summary>
        public string getDATASSQLCommand(string filetype, string barcode, string selfID, string lotNo, string bill,
            string selectfield, string selectvalue, int ordertype)
        {
            string rsname = filetype + "DB"; //query的FileFormat
            string result = string.Empty;
            string selectstr = string.Empty;
            string tempstr = string.Empty;
            string fieldnamestr, custfeildstr, needstr, formatstr;
            int numret, nstart = 0;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            string condstr = getFileFormatValue(rsname, CONDITION);
            var orderstr = string.Empty;
            if (condstr.Length == 0) condstr = "1=1";
            var dt = getFileFormat(filetype);
            //barcode代码判断条件增加
            tempstr = string.Empty;
            custfeildstr = string.Empty;
            // Up to two code columns are taken from rows named cbarcode, cgoodsID, barcode or
            // PluCode, in cfieldName sort order. Any further matches are ignored.
            var fieldrows = dt.Select("cfieldName='cbarcode' or cfieldName='cgoodsID' or cfieldName='barcode' or cfieldName='PluCode'", "cfieldName");
            if (fieldrows.Length > 0)
                tempstr = fieldrows[0]["cCustField"].ToString();
            if (fieldrows.Length > 1)
                custfeildstr = fieldrows[1]["cCustField"].ToString();
            // With code columns Bar and Item, a barcode argument adds a condition of the form (Bar
            // = value or Item = value), so a match in either column is enough. With only one code
            // column, the or part is left out.
            if (barcode.Length > 0)
                condstr = condstr + " and (" + tempstr + "=" +
                          ClsCommon.GetSqlString(barcode) +
                          (custfeildstr.Length > 0 ? " or " + custfeildstr + "=" + ClsCommon.GetSqlString(barcode) : "") + ") ";
            if (fieldrows.Length > 0)
            {
                orderstr = "  ";
                if (fieldrows.Length > 0)
                {
                    // ordertype 0 sorts by length first and then value, so codes 9, 10, 100 come
                    // out in that order instead of 10, 100, 9. Any other ordertype sorts by value
                    // alone.
                    if (ordertype == 0)
                        orderstr = orderstr + " len(" + tempstr + ")," + tempstr;
                    else
                        orderstr = orderstr + tempstr;
                }
                    
                if (custfeildstr.Length > 0)
                {
                    if (ordertype == 0)
                        orderstr = orderstr + ", len(" + custfeildstr + ")," + custfeildstr;
                    else
                        orderstr = orderstr + ", " + custfeildstr;
                }
                    

                // For BILLS the bill column is placed in front so rows come out grouped by bill.
                // If no bill row is found, the first code column is repeated at the front instead.
                if (filetype.Equals(FILEBILLS))
                {
                    fieldrows = dt.Select("cfieldName='cBillNo' or cfieldName='BillNo'", "cfieldName");
                    if (fieldrows.Length > 0)
                        tempstr = fieldrows[0]["cCustField"].ToString();
                    orderstr = tempstr + "," + orderstr;
                }
                orderstr = " order by " + orderstr;
            }
            // The select list is built exactly as in getSQLCommand. The filters for self ID, batch
            // and bill are attached while walking the same rows.
            foreach (DataRow row in dt.Rows)
                if (row["bDataFlag"].ToString().Equals("Y"))
                {
                    fieldnamestr = row["cfieldName"].ToString();
                    custfeildstr = row["cCustField"].ToString();
                    formatstr = row["bisNumber"].ToString();
                    custfeildstr = custfeildstr.Trim();
                    if (formatstr.Equals("Y"))
                    {
                        if (custfeildstr.Length == 0) custfeildstr = "0";
                    }
                    else
                    {
                        if (custfeildstr.Length == 0) custfeildstr = "''";
                    }
                    needstr = custfeildstr + " as " + fieldnamestr;
                    if (nstart > 0)
                        selectstr = selectstr + "," + needstr;
                    else selectstr = needstr;
                    // These filters use the column after the empty-mapping default, so an unmapped
                    // text cgoodsID compares the constant '' with the value.
                    if (selfID.Length > 0 && (fieldnamestr.Equals("cgoodsID") || fieldnamestr.Equals("PluCode")))
                        condstr = condstr + "and " + custfeildstr + "=" +
                                  ClsCommon.GetSqlString(selfID);
                    if (lotNo.Length > 0)
                        if (fieldnamestr.Equals("cBatch"))
                            condstr = condstr + "and " + custfeildstr + "=" + ClsCommon.GetSqlString(lotNo);
                    if (bill.Length > 0)
                        if (fieldnamestr.Equals("cBillNo") || fieldnamestr.Equals("BillNo"))
                            condstr = condstr + "and " + custfeildstr + "=" + ClsCommon.GetSqlString(bill);
                    nstart++;
                }
            numret = nstart;
            if (numret == 0) return string.Empty;
            // The extra pair filters on one more field, chosen by program name. An unknown
            // selectfield adds nothing.
            if (selectfield.Length > 0 && selectvalue.Length > 0)
            {
                fieldrows = dt.Select("cfieldName=" + ClsCommon.GetSqlString(selectfield), "cfieldName");
                if (fieldrows.Length > 0)
                {
                    tempstr = fieldrows[0]["cCustField"].ToString();
                    condstr = condstr + "and " + tempstr + "=" + ClsCommon.GetSqlString(selectvalue);
                }
            }

            // getSelectCon is appended on every call; it adds nothing while
            // ClsGlobal.defaultSelectDataSetting is off.
            condstr = condstr + getSelectCon(filetype, dt, false);
            result = "select " + selectstr + " from " + tablename + " where " + condstr;
            result = result + orderstr;
            return result;
        }

        /// <summary>
        /// Builds one INSERT into the EXPORT table from a ClsScanInfo. Only data fields that have a
        /// mapped column are listed, and their values come from the object by program field name,
        /// in the same order as the columns.
        /// </summary>
        public string getINSERTSQLCommand(ClsScanInfo obj)
        {
            string filetype = FILEEXPORT;
            string rsname = FILEEXPORT + "DB"; //query的FileFormat
            string result = string.Empty;
            string fieldstr = string.Empty;
            string datastr = string.Empty;
            string fieldnamestr = string.Empty;
            string custfeildstr = string.Empty;
            string valuestr, formatstr, ftempstr;
            int numret, nstart = 0;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            var condstr = getFileFormatValue(rsname, CONDITION);
            if (condstr.Length == 0) condstr = "1=1";
            var dt = getFileFormat(filetype);
            foreach (DataRow row in dt.Rows)
                if (row["bDataFlag"].ToString().Equals("Y"))
                {
                    fieldnamestr = row["cfieldName"].ToString();
                    custfeildstr = row["cCustField"].ToString();
                    formatstr = row["bisNumber"].ToString();
                    custfeildstr = custfeildstr.Trim();
                    ftempstr = row["cFormatStr"].ToString();
                    // Rows without a mapping are left out of both lists together, so the column
                    // list and value list stay aligned.
                    if (custfeildstr.Length > 0)
                    {
                        // Defaults, 0 for numeric rows and '' for others, remain for fields the
                        // object does not supply, and for every field when obj is null.
                        valuestr = "''";
                        if (formatstr.Equals("Y"))
                        {
                            valuestr = "0";
                        }
                        else
                        {
                            valuestr = "''";
                        }
                        if (obj != null)
                        {
                            // Rows whose bisNumber is not 'N' are formatted. Only Amount, Price,
                            // Optime and Receive read the object, and every value, defaults
                            // included, passes through getEspecialData with numberlen -1 and then
                            // ClsCommon.GetSqlString. For example, Amount 5 on a 'Y' row with
                            // cFormatStr '0.00' becomes 5.00 before GetSqlString.
                            if (!formatstr.Equals("N"))
                            {
                                if (fieldnamestr.Equals("Amount"))
                                    valuestr = obj.nAmount.ToString();
                                else if (fieldnamestr.Equals("Price"))
                                    valuestr = obj.nPrice.ToString();
                                else if (fieldnamestr.Equals("Optime"))
                                    valuestr = obj.cOPTime;
                                else if (fieldnamestr.Equals("Receive"))
                                    valuestr = obj.dtReceive.ToString(ClsGlobal.dtFormat);
                                valuestr = getEspecialData(valuestr, formatstr, ftempstr, -1);
                                valuestr = ClsCommon.GetSqlString(valuestr);
                            }
                            else
                            {
                                // Text rows ('N') take each value straight from the matching
                                // property. Amount, Price and Channel are written as bare numbers,
                                // the rest go through ClsCommon.GetSqlString, and field names not
                                // listed keep the '' default.
                                if (fieldnamestr.Equals("SelfID"))
                                    valuestr = ClsCommon.GetSqlString(obj.cSelfID);
                                else if (fieldnamestr.Equals("Barcode"))
                                    valuestr = ClsCommon.GetSqlString(obj.cBarcode);
                                else if (fieldnamestr.Equals("ProductDate"))
                                    valuestr = ClsCommon.GetSqlString(obj.cProductDate);
                                else if (fieldnamestr.Equals("ExpireDate"))
                                    valuestr = ClsCommon.GetSqlString(obj.cExpireDate);
                                else if (fieldnamestr.Equals("MachineNo"))
                                    valuestr = ClsCommon.GetSqlString(obj.cMachineNo);
                                else if (fieldnamestr.Equals("Batch"))
                                    valuestr = ClsCommon.GetSqlString(obj.cBatch);
                                else if (fieldnamestr.Equals("Amount"))
                                    valuestr = obj.nAmount.ToString();
                                else if (fieldnamestr.Equals("Price"))
                                    valuestr = obj.nPrice.ToString();
                                else if (fieldnamestr.Equals("Optime"))
                                    valuestr = ClsCommon.GetSqlString(obj.cOPTime);
                                else if (fieldnamestr.Equals("Receive"))
                                    valuestr = ClsCommon.GetSqlString(obj.dtReceive);
                                else if (fieldnamestr.Equals("Channel"))
                                    valuestr = obj.nChannel.ToString();
                                else if (fieldnamestr.Equals("Port"))
                                    valuestr = ClsCommon.GetSqlString(obj.nPort.ToString());
                                else if (fieldnamestr.Equals("Type"))
                                    valuestr = ClsCommon.GetSqlString(obj.nType);
                                else if (fieldnamestr.Equals("SubType"))
                                    valuestr = ClsCommon.GetSqlString(obj.nSubType);
                                else if (fieldnamestr.Equals("Bill"))
                                    valuestr = ClsCommon.GetSqlString(obj.cBill);
                                else if (fieldnamestr.Equals("Operator"))
                                    valuestr = ClsCommon.GetSqlString(obj.cOperator);
                                else if (fieldnamestr.Equals("Stock"))
                                    valuestr = ClsCommon.GetSqlString(obj.cStock);
                                else if (fieldnamestr.Equals("Comrade"))
                                    valuestr = ClsCommon.GetSqlString(obj.cComrade);
                                else if (fieldnamestr.Equals("Remark1"))
                                    valuestr = ClsCommon.GetSqlString(obj.cRemark1);
                                else if (fieldnamestr.Equals("Remark2"))
                                    valuestr = ClsCommon.GetSqlString(obj.cRemark2);
                                else if (fieldnamestr.Equals("Remark3"))
                                    valuestr = ClsCommon.GetSqlString(obj.cRemark3);
                            }
                        }
                        // nstart counts the columns appended. Zero means no mapped data field, and
                        // an empty string is returned.
                        if (nstart > 0)
                        {
                            fieldstr = fieldstr + "," + custfeildstr;
                            datastr = datastr + "," + valuestr;
                        }
                        else
                        {
                            fieldstr = custfeildstr;
                            datastr = valuestr;
                        }
                        nstart++;
                    }
                }
            numret = nstart;
            if (numret == 0) return string.Empty;
            result = "insert into " + tablename + "( " + fieldstr + ") values ( " + datastr + ")";
            return result;
        }

        /// <summary>
        /// Same INSERT as getINSERTSQLCommand, but the values come from a DataRow whose columns are
        /// named after cfieldName. valuerow must contain a column for every mapped data field, or
        /// the indexer throws.
        /// </summary>
        public string getINSERTSQLCommand2(DataRow valuerow)
        {
            string filetype = FILEEXPORT;
            string rsname = FILEEXPORT + "DB"; //query的FileFormat
            string result = string.Empty;
            string fieldstr = string.Empty;
            string datastr = string.Empty;
            string fieldnamestr = string.Empty;
            string custfeildstr = string.Empty;
            string valuestr, formatstr, ftempstr;
            int numret, nstart = 0;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            var condstr = getFileFormatValue(rsname, CONDITION);
            if (condstr.Length == 0) condstr = "1=1";
            // Rows come from getUsedFieldsFileFormat, which already keeps only displayed rows with
            // bDataFlag 'Y', so the check below repeats that filter.
            var dt = getUsedFieldsFileFormat(filetype);
            foreach (DataRow row in dt.Rows)
                if (row["bDataFlag"].ToString().Equals("Y"))
                {
                    fieldnamestr = row["cfieldName"].ToString();
                    custfeildstr = row["cCustField"].ToString();
                    formatstr = row["bisNumber"].ToString();
                    custfeildstr = custfeildstr.Trim();
                    ftempstr = row["cFormatStr"].ToString();
                    if (custfeildstr.Length > 0)
                    {
                        valuestr = "''";
                        if (formatstr.Equals("Y"))
                        {
                            valuestr = "0";
                        }
                        else
                        {
                            valuestr = "''";
                        }
                        // Unlike the object-based version, text rows skip getEspecialData. Every
                        // other row, dates included, is formatted first.
                        if (formatstr.Equals("N"))
                        {
                            valuestr = ClsCommon.GetSqlString(valuerow[fieldnamestr].ToString());
                        }
                        else
                        {
                            valuestr = valuerow[fieldnamestr].ToString();
                            valuestr = getEspecialData(valuestr, formatstr, ftempstr, -1);
                            valuestr = ClsCommon.GetSqlString(valuestr);
                        }
                        if (nstart > 0)
                        {
                            fieldstr = fieldstr + "," + custfeildstr;
                            datastr = datastr + "," + valuestr;
                        }
                        else
                        {
                            fieldstr = custfeildstr;
                            datastr = valuestr;
                        }
                        nstart++;
                    }
                }
            numret = nstart;
            if (numret == 0) return string.Empty;
            result = "insert into " + tablename + "( " + fieldstr + ") values ( " + datastr + ")";
            return result;
        }

        /// <summary>
        /// Deletes every row of the table named under EXPORTDB, and returns an empty string when no
        /// table is configured.
        /// </summary>
        public string getDeleteSQLCommand()
        {
            string rsname = FILEEXPORT + "DB"; //query的FileFormat
            string result = string.Empty;
            var tablename = getFileFormatValue(rsname, TABLENAME);
            if (tablename.Length == 0) return string.Empty;
            result = "delete from " + tablename;
            return result;
        }

        /// <summary>
        /// Returns the displayed rows for one type and field, splitting the first six characters of
        /// cFormatStr into one-character flag columns. For example, 'YNYYNY' gives showStock Y,
        /// showcomrade N, useprices Y, FirstPrice Y, SecondPrice N and checkBill Y. The three title
        /// columns are filled with spaces as placeholders for callers to set.
        /// </summary>
        public DataTable getFileFormatShowTitle(string typename, string fieldname)
        {
            string strsql =
                "select a.* ,mid(cFormatStr,1,1)  as showStock,mid(cFormatStr,2,1)  as showcomrade,mid(cFormatStr,3,1)  as useprices,mid(cFormatStr,4,1)  as FirstPrice,mid(cFormatStr,5,1)  as SecondPrice,mid(cFormatStr,6,1)  as checkBill ,'  '  as comradetitle,'   '  as FirstPricetitle,'   '  as SecondPricetitle from FileFormat a where bdisplayFlag='Y' and ctype=" +
                ClsCommon.GetSqlString(typename) + "and cfieldName=" + ClsCommon.GetSqlString(fieldname) +
                "order by nimportindex";
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        /// <summary>
        /// Same projection, selecting rows by the number pair stored in nImportLen and
        /// nImportIndex; the parameterless getFileFormatShowTitle exposes these columns as datatype
        /// and subtype.
        /// </summary>
        public DataTable getFileFormatShowTitle(string typename, int type, int subtype)
        {
            string strsql =
                "select a.* ,mid(cFormatStr,1,1)  as showStock,mid(cFormatStr,2,1)  as showcomrade,mid(cFormatStr,3,1)  as useprices,mid(cFormatStr,4,1)  as FirstPrice,mid(cFormatStr,5,1)  as SecondPrice,mid(cFormatStr,6,1)  as checkBill ,'  '  as comradetitle,'   '  as FirstPricetitle,'   '  as SecondPricetitle from FileFormat a where bdisplayFlag='Y' and ctype=" +
                ClsCommon.GetSqlString(typename) + "and nImportLen=" + ClsCommon.GetSqlString(type) +
                "and nImportIndex=" + ClsCommon.GetSqlString(subtype) + " order by nimportindex";
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
                strsql = strsql.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
            return ClsGlobal.objTempDataConnect.DataQuery(strsql);
        }

        /// <summary>
        /// Saves a title row. cFormatStr and the two number keys go to both tables, while ctitle
        /// and cdisplayName go only to the table of the current culture, with the same ordering as
        /// updateFileFormat.
        /// </summary>
        public int updateFileFormatShowTitle(DataRow row)
        {
            string strsql, tempnum;
            string updatestrForeigndata = ",ctitle=" + ClsCommon.GetSqlString(row["ctitle"].ToString());
            updatestrForeigndata = updatestrForeigndata + ",cdisplayName=" +
                                   ClsCommon.GetSqlString(row["cdisplayName"].ToString());
            string updatestr = "update FileFormat  set cFormatStr=" + ClsCommon.GetSqlString(row["cFormatStr"].ToString());
            tempnum = row["nimportIndex"].ToString();
            if (tempnum.Length == 0) tempnum = "0";
            updatestr += " ,nimportIndex=" + tempnum;
            tempnum = row["nimportLen"].ToString();
            if (tempnum.Length == 0) tempnum = "0";
            updatestr += " ,nimportLen=" + tempnum;
            string whereidstr = " where ctype=" + ClsCommon.GetSqlString(row["ctype"].ToString()) + "   and nseqno=" +
                                row["nseqno"].ToString();
            var culture = ClsGlobal.AppCultureInfo.Name;
            if (culture.Length > 0 && culture.ToLower().IndexOf("zh-cn") < 0)
            {
                strsql = updatestr + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
                updatestr = updatestr.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                strsql = updatestr + updatestrForeigndata + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            else
            {
                strsql = updatestr + updatestrForeigndata + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
                updatestr = updatestr.Replace(FILEFORMATNAME, FILEFORMATNAME_EN);
                strsql = updatestr + whereidstr;
                ClsGlobal.objTempDataConnect.DataExecute(strsql);
            }
            return 1;
        }

        #region 变量

        public static string FILETYPE = "FILETYPE";
        public static string SEPARATER = "SEPARATER";
        public static string HASTITLE = "HASTITLE";
        public static string QUOTE = "QUOTE";
        public static string NUMBEREXCEPT = "NUMBEREXCEPT";
        public static string ALLOWNULL = "ALLOWNULL";
        public static string FIXEDSEPARATER = "FIXEDSEPARATER";
        /// <summary>
        /// TABLENAME and CONDITION are cfieldName keys read by getFileFormatValue under type
        /// filetype+"DB". The first names the data table, and the second is the base WHERE
        /// condition, replaced by 1=1 when empty.
        /// </summary>
        public static string TABLENAME = "TABLENAME";
        public static string CONDITION = "CONDITION";
        //enum separater

        public static string SEPARATERCOMMA = ",";
        /// <summary>
        /// These separator names, with SEPARATERCOMMA above, are what getSeparator compares
        /// against. They are mutable static fields, so assigning new text elsewhere changes what it
        /// recognises.
        /// </summary>
        public static string SEPARATERAffiliate = ";";
        public static string SEPARATERTAB = "Tab";
        public static string SEPARATERFASTENLEN = "Fixed";
        public static string SEPARATERRETURN = "CR";
        /// <summary>
        /// getSeparator returns this marker for "Fixed", and it also returns 'F' for a stored "F",
        /// so a caller cannot tell those two settings apart by the character alone.
        /// </summary>
        public static char SEPARATERFASTENChar = 'F';

        //enum filetype
        public static string FILETYPEEXCEL = "MS Excel";
        public static string FILETYPECSV = "CSV";
        public static string FILETYPETXT = "TXT";
        public static string FILETYPEXML = "XML";
        public static string FILETYPECLIPBOARD = "Clipboard";
        public static string FILETYPECURSOR = "Cursor";
        public static string FILETYPEDRUGXML = "DRUGXML";
        public static string FILETYPEWPSET = "WPS ET";
        //dbf文件格式
        public static string FILETYPEDBF = "DBF";

        //数字显示格式
        public static string NUMBERDIGIT = "NUMBERDIGIT";

        //格式
        public static string SELECTCONSEPARATE = "CONSEPARATE";

        //bills单头基本资料
        public static string FILEBILLS = "BILLS";
        public static string FILETABLETYPE = "TABLETYPE";
        public static string FILEFILEFORMAT = "FILEFORMAT";
        public static string FILEFILEFORMAT_EN = "FILEFORMAT_EN";

        //goods基本资料
        public static string FILEGOODS = "GOODS";

        //users基本资料
        public static string FILEUSERS = "USERS";

        //stock基本资料
        public static string FILESTOCK = "STOCK";
        public static string FILEVENDOR = "VENDOR";
        public static string FILECUSTOMER = "CUSTOMER";

        //档案格式
        //档案格式资料保存资料库
        public static string FILESAVEDATA = "Scaninfo";

        //档案格式对照档
        public static string FILEASSET = "ASSET";

        //对照档
        public static string FILEBASEDATA = "BASEDATA";

        //价格对照档Prices
        public static string FILEPRICES = "PRICES";
        //档案格式对照档end
        public static string TYPESHOWTITLE = "SHOWTITLE";

        public static string FILECOLOR = "Color";
        public static string FILESIZE = "Cize";

        //导出导入档案
        public static string FILEEXPORT = "EXPORT";
        public static string FILEEXPORT_2 = "EXPORT_2";

        //--FileFormat名称
        public static string FILEFORMATNAME = "FileFormat";
        /// <summary>
        /// FILEFORMATNAME and FILEFORMATNAME_EN drive the table routing. Queries are written
        /// against FileFormat and rewritten with a case-sensitive String.Replace, so FILEFORMATNAME
        /// must match the table name exactly as it appears in the SQL text for the swap to happen.
        /// </summary>
        public static string FILEFORMATNAME_EN = "FileFormat_en";
        public static string FILEFORMATNAME_RU = "FileFormat_ru";
        //电脑档案格式end

        #endregion
    }
}
