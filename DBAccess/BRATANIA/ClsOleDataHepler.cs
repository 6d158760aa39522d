/*
 * Keeps one SQLite connection to LocalDB.db and runs the program's Access-style SQL on it. Each
 * statement is first rewritten by getSqliteSQL and then run under the instance lock. Query results
 * are copied into a DataTable whose column types are chosen from every returned value. The static
 * constructor registers four scalar functions once, so the SQL can call mid, len, ucase and
 * jet_isnull. The instance constructor opens the database and, when it holds no tables, runs the
 * creation script in a transaction. Failures are logged through ClsFormInfo and turned into null
 * or -1 instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Boundary.EAI;
using Mono.Data.Sqlite;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 本地临时数据库（扫描数据、物品、单据、档案格式）。
    /// 数据库是程序目录（ClsGlobal.xmlConfigPath）下的 SQLite 文件 LocalDB.db，
    /// 库中还没有表时用程序目录下的 LocalDB.sql 建表并写入初始档案格式。
    /// 代码发送的是 Access(Jet) 语法的 SQL，这里补上 SQLite 没有的 Jet 函数：
    /// mid、len、ucase 和单参数的 isnull（改写为 jet_isnull）。
    /// 串口收数据在其他线程，所有调用共用一个连接并加锁。
    /// </summary>
    public class ClsOleDataHepler
    {
        /// <summary>
        /// 数据库文件名
        /// </summary>
        public static string DBFILENAME = "LocalDB.db";

        /// <summary>
        /// 建库脚本文件名（随程序复制到程序目录）
        /// </summary>
        public static string SCRIPTFILENAME = "LocalDB.sql";

        /// <summary>
        /// Matches isnull as a whole word followed by an opening bracket, so myisnull( is left
        /// alone; getSqliteSQL applies it only outside string literals.
        /// </summary>
        private static readonly Regex regIsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);

        // 数字紧贴关键字，如 "nOrginType=0and"：Jet 可以解析，SQLite 不行
        private static readonly Regex regNumberKeyword = new Regex(@"(?<![\w.])(\d+(?:\.\d+)?)(and|or|order|group|having|union)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// Each instance has its own lock guarding conn. Every public method holds it from building
        /// the command until its result is complete, so threads sharing one instance take turns on
        /// the connection.
        /// </summary>
        private readonly object lockObj = new object();

        /// <summary>
        /// Opened only in the constructor and kept open for the life of the object; if opening
        /// fails, later calls log an error and return null or -1.
        /// </summary>
        private SqliteConnection conn;

        /// <summary>
        /// 登记 Jet 函数，之后打开的连接都可以使用
        /// </summary>
        static ClsOleDataHepler()
        {
            // The names in the attributes below are what the SQL calls: jet_isnull, mid, len and
            // ucase. An isnull in incoming SQL reaches jet_isnull only through the rewrite in
            // getSqliteSQL.
            SqliteFunction.RegisterFunction(typeof(JetIsNull));
            SqliteFunction.RegisterFunction(typeof(JetMid));
            SqliteFunction.RegisterFunction(typeof(JetLen));
            SqliteFunction.RegisterFunction(typeof(JetUCase));
        }

        /// <summary>
        /// 打开本地数据库，库中没有表时执行建库脚本
        /// </summary>
        public ClsOleDataHepler()
        {
            try
            {
                // The database sits under xmlConfigPath, while the creation script is read from
                // the application base directory. The two differ if xmlConfigPath is changed
                // before this constructor runs.
                string dbfile = Path.Combine(ClsGlobal.xmlConfigPath, DBFILENAME);
                //WAL：和 Access 一样不在每条语句后等磁盘同步，否则导入几千条资料要几十秒
                conn = new SqliteConnection("Data Source=" + dbfile + ";Version=3;Journal Mode=WAL;Synchronous=Normal;");
                conn.Open();

                int tablecount;
                // Counts the tables listed in sqlite_master. Open creates a missing file empty, so
                // a first run sees 0 here.
                using (SqliteCommand cmd = new SqliteCommand("select count(*) from sqlite_master where type='table'", conn))
                {
                    tablecount = Convert.ToInt32(cmd.ExecuteScalar());
                }
                // Only a database with no tables at all gets the script; one holding even a single
                // table is used as it is, with no check of each table.
                if (tablecount == 0)
                {
                    string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SCRIPTFILENAME), Encoding.UTF8);
                    // The whole script runs as one transaction. If any statement throws, the
                    // transaction is disposed without Commit and rolled back, so the file stays
                    // without tables and the next start tries again.
                    using (SqliteTransaction trans = conn.BeginTransaction())
                    using (SqliteCommand cmd = new SqliteCommand(script, conn, trans))
                    {
                        cmd.ExecuteNonQuery();
                        trans.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is only logged; the object is still created, and later calls on it log
                // their own errors.
                ClsFormInfo.LogError(ex);
            }
        }

        /// <summary>
        /// 查询，出错返回 null
        /// </summary>
        /// <param name="strsql"></param>
        /// <returns></returns>
        public DataTable DataQuery(string strsql)
        {
            // Held for the whole read, including copying the rows, so the reader is closed before
            // another thread can use the connection.
            lock (lockObj)
            {
                try
                {
                    // The rewritten SQL is what runs; the original strsql is what gets logged on
                    // failure.
                    using (SqliteCommand cmd = new SqliteCommand(getSqliteSQL(strsql), conn))
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        // Types and names are taken from the reader before any row is read; the
                        // types serve only as a fallback for columns whose every value is null.
                        Type[] types = new Type[reader.FieldCount];
                        string[] names = new string[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            types[i] = reader.GetFieldType(i);
                            names[i] = reader.GetName(i);
                        }
                        // All rows are buffered before any column is created, because
                        // getColumnType needs every value of a column to choose its type.
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            rows.Add(values);
                        }
                        for (int i = 0; i < names.Length; i++)
                        {
                            //同名栏位按 DataAdapter.Fill 的方式加序号
                            string name = names[i];
                            // Duplicate names get a counter: two columns named cName become cName
                            // and cName1, and if cName1 is already taken the next try is cName2.
                            for (int n = 1; dt.Columns.Contains(name); n++)
                            {
                                name = names[i] + n.ToString();
                            }
                            dt.Columns.Add(name, getColumnType(types[i], rows, i));
                        }
                        foreach (object[] values in rows)
                        {
                            // Each value is stored under the type chosen above, which is why that
                            // type must fit every row: a Double column keeps 1.5 as it is.
                            dt.Rows.Add(values);
                        }
                        // Marks every row Unchanged, so the table reports no pending changes to
                        // callers that check row state.
                        dt.AcceptChanges();
                        return dt;
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(strsql);
                    // null means failure; an empty result is a table with its columns and zero
                    // rows.
                    return null;
                }
            }
        }

        /// <summary>
        /// 执行语句，返回影响的行数，出错返回 -1
        /// </summary>
        /// <param name="strsql"></param>
        /// <returns></returns>
        public int DataExecute(string strsql)
        {
            lock (lockObj)
            {
                try
                {
                    using (SqliteCommand cmd = new SqliteCommand(getSqliteSQL(strsql), conn))
                    {
                        return cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(strsql);
                    return -1;
                }
            }
        }

        /// <summary>
        /// 执行保存的动作查询（表 SavedQuery 中按名称保存的 SQL）；
        /// 名称不存在时把参数本身当作 SQL 执行。返回影响的行数，出错返回 -1
        /// </summary>
        /// <param name="strname">查询名称或 SQL</param>
        /// <returns></returns>
        public int ExecuteSP(string strname)
        {
            // A single lock spans both the lookup and the execution, so no other call on this
            // instance runs between them.
            lock (lockObj)
            {
                string strsql = strname;
                try
                {
                    // The name is bound as a parameter rather than pasted into the SQL, so a quote
                    // in it needs no escaping.
                    using (SqliteCommand cmd = new SqliteCommand("select cSQL from SavedQuery where cName=@name", conn))
                    {
                        cmd.Parameters.Add(new SqliteParameter("@name", strname));
                        object saved = cmd.ExecuteScalar();
                        // No row gives null and a NULL cSQL gives DBNull; both leave strsql as the
                        // name itself, which then runs as SQL. If SavedQuery does not exist, the
                        // lookup throws and -1 is returned without that fallback.
                        if (saved != null && saved != DBNull.Value)
                        {
                            strsql = saved.ToString();
                        }
                    }
                    // Saved SQL is in the same Jet syntax, so it is rewritten like any other
                    // statement.
                    using (SqliteCommand cmd = new SqliteCommand(getSqliteSQL(strsql), conn))
                    {
                        return cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    ClsFormInfo.LogError(ex);
                    ClsFormInfo.LogInfo(strsql);
                    return -1;
                }
            }
        }

        /// <summary>
        /// 把 Jet 语法改成 SQLite 能执行的语法，只改引号内字符串以外的部分：
        /// isnull( 改为 jet_isnull(，紧贴关键字的数字后补空格
        /// </summary>
        /// <param name="strsql"></param>
        /// <returns></returns>
        private static string getSqliteSQL(string strsql)
        {
            // Walks the text alternating between code and string literals: code segments are
            // rewritten and literals are copied unchanged. Example: where n=0and c='isnull(x)'
            // becomes where n=0 and c='isnull(x)'.
            StringBuilder result = new StringBuilder();
            int pos = 0;
            while (pos < strsql.Length)
            {
                // The next quote ends the current code segment; with none left, the rest of the
                // text is code.
                int quote = strsql.IndexOf('\'', pos);
                if (quote < 0)
                {
                    quote = strsql.Length;
                }
                string part = strsql.Substring(pos, quote - pos);
                part = regIsNull.Replace(part, "jet_isnull(");
                // Runs after the isnull rewrite, so 0and becomes 0 and. The lookbehind rejects a
                // number that follows a letter, digit, underscore or dot, so col1and and t.5or
                // stay as they are.
                part = regNumberKeyword.Replace(part, "$1 $2");
                result.Append(part);
                // No quote was found, so this code segment reached the end of the text.
                if (quote == strsql.Length)
                {
                    break;
                }
                //字符串常量原样保留，'' 是引号本身
                int end = quote + 1;
                // Scans for the closing quote. A doubled quote is an escaped quote inside the
                // literal and is skipped as a pair: for 'it''s' the scan steps over the two quotes
                // and stops after the final one.
                while (end < strsql.Length)
                {
                    if (strsql[end] == '\'')
                    {
                        if (end + 1 < strsql.Length && strsql[end + 1] == '\'')
                        {
                            end += 2;
                            continue;
                        }
                        end++;
                        break;
                    }
                    end++;
                }
                // An unterminated literal runs to the end of the text and is copied as it is,
                // which also ends the outer loop.
                result.Append(strsql, quote, end - quote);
                pos = end;
            }
            return result.ToString();
        }

        /// <summary>
        /// 栏位类型按所有行的值决定。SQLite 计算栏位（如 iif(isnull(x),0,x)）每行的类型可以不同，
        /// 只看第一行会把后面的 1.5 存成整数 2：整数与小数混合时用 Double，其他混合用 String
        /// </summary>
        private static Type getColumnType(Type fieldtype, List<object[]> rows, int index)
        {
            // Stays null until the first non-null value; the values of the column are checked in
            // row order.
            Type coltype = null;
            foreach (object[] values in rows)
            {
                if (isNullValue(values[index]))
                {
                    continue;
                }
                Type valuetype = values[index].GetType();
                // On the first non-null value, or another of the same type, the column takes or
                // keeps that type.
                if (coltype == null || coltype == valuetype)
                {
                    coltype = valuetype;
                }
                else if (isNumberType(coltype) && isNumberType(valuetype))
                {
                    // Two numeric types that differ give Int64 when both are integer, otherwise
                    // Double. Trace: 1 (Int64), then null (skipped), then 1.5 (Double) gives
                    // Double.
                    coltype = (isIntegerType(coltype) && isIntegerType(valuetype)) ? typeof(long) : typeof(double);
                }
                else
                {
                    // Any other mix, such as Int64 with String, ends the scan at once with String;
                    // later rows cannot change it.
                    return typeof(string);
                }
            }
            // A column with no rows, or only nulls, falls back to the type the reader reported.
            return coltype ?? fieldtype;
        }

        private static bool isIntegerType(Type type)
        {
            // Unsigned types other than byte are not listed, so a column mixing one of them with
            // any other type ends as String.
            return type == typeof(long) || type == typeof(int) || type == typeof(short) || type == typeof(byte);
        }

        private static bool isNumberType(Type type)
        {
            return isIntegerType(type) || type == typeof(double) || type == typeof(float) || type == typeof(decimal);
        }

        private static bool isNullValue(object value)
        {
            // Treats both a C# null and DBNull as SQL NULL, so callers need not know which form a
            // value takes.
            return value == null || value == DBNull.Value;
        }

        /// <summary>
        /// Jet 的 IsNull(x)：x 为 Null 时为真
        /// </summary>
        [SqliteFunction(Name = "jet_isnull", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class JetIsNull : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Returns 1 or 0 rather than a bool. A NULL argument gives 1; any other value,
                // including an empty string or 0, gives 0.
                return isNullValue(args[0]) ? 1 : 0;
            }
        }

        /// <summary>
        /// Jet 的 Mid(s, start [, length])，start 从 1 开始
        /// </summary>
        [SqliteFunction(Name = "mid", Arguments = -1, FuncType = FunctionType.Scalar)]
        private class JetMid : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // A NULL string gives NULL; the start and length arguments are not read in that
                // case.
                if (isNullValue(args[0]))
                {
                    return null;
                }
                string value = Convert.ToString(args[0], CultureInfo.InvariantCulture);
                // Turns Jet's 1-based start into a 0-based index: mid('ABCDE', 2) starts at index
                // 1.
                int start = Convert.ToInt32(args[1]) - 1;
                // A start past the end gives an empty string rather than an error: mid('ABC', 5)
                // returns an empty string.
                if (start >= value.Length)
                {
                    return string.Empty;
                }
                // Without a third argument the rest of the string is taken, and a larger length is
                // clipped the same way. mid('ABCDE', 2, 3) gives start 1 and length 4, cut to 3,
                // so the result is BCD; mid('ABCDE', 2, 10) keeps 4 and gives BCDE.
                int length = value.Length - start;
                if (args.Length > 2 && Convert.ToInt32(args[2]) < length)
                {
                    length = Convert.ToInt32(args[2]);
                }
                return value.Substring(start, length);
            }
        }

        /// <summary>
        /// Jet 的 Len(s)
        /// </summary>
        [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class JetLen : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (isNullValue(args[0]))
                {
                    return null;
                }
                // Numbers are measured by their invariant text, so len(1.5) is 3.
                return Convert.ToString(args[0], CultureInfo.InvariantCulture).Length;
            }
        }

        /// <summary>
        /// Jet 的 UCase(s)
        /// </summary>
        [SqliteFunction(Name = "ucase", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class JetUCase : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (isNullValue(args[0]))
                {
                    return null;
                }
                // Invariant upper-casing gives the same result whatever the system culture or
                // AppCultureInfo is.
                return Convert.ToString(args[0], CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture);
            }
        }
    }
}
