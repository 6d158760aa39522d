/*
 * Wraps one OleDb connection to the main database. The connection string is either read from a
 * text file in the configuration folder or supplied by the caller as an existing connection.
 * Queries, statements and stored procedures all run on that connection. Each catches its own
 * exceptions and logs them with the SQL text or procedure name, reporting failure by null, false
 * or nothing at all.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Boundary.EAI;

namespace DBAccess.BRATANIA
{
    /// <summary>
    /// 主数据库（ERP 软件数据库）连接，经 OleDb 访问。
    /// 连接字符串保存在程序目录（ClsGlobal.xmlConfigPath）下的 DBConnect.txt。
    /// </summary>
    public class ClsDataConnect
    {
        /// <summary>
        /// 保存连接字符串的文件名
        /// </summary>
        public static string CONNECTFILENAME = "DBConnect.txt";

        /// <summary>
        /// 写错误日志时使用的配置类型名
        /// </summary>
        public string configTypeName = ClsGlobal.ConfigTypeName;

        private OleDbConnection conn;

        /// <summary>
        /// 使用保存的连接字符串，连接在 OpenConnection 时打开
        /// </summary>
        public ClsDataConnect()
        {
            try
            {
                // If the saved string cannot be parsed, the exception is only logged and conn
                // stays null, so later calls fail inside their own try blocks and are logged
                // again.
                conn = new OleDbConnection(getConnectionstring());
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
            }
        }

        /// <summary>
        /// 使用调用方已建立的连接
        /// </summary>
        /// <param name="openConn"></param>
        public ClsDataConnect(OleDbConnection openConn)
        {
            // The connection is used as given, open or closed.
            conn = openConn;
        }

        /// <summary>
        /// 读取保存的连接字符串，没有保存时返回空串
        /// </summary>
        /// <returns></returns>
        public static string getConnectionstring()
        {
            string filename = Path.Combine(ClsGlobal.xmlConfigPath, CONNECTFILENAME);
            if (!File.Exists(filename))
            {
                return string.Empty;
            }
            // Trim drops a line break left after the string; SaveConnection writes the text
            // exactly as passed.
            return File.ReadAllText(filename).Trim();
        }

        /// <summary>
        /// 读取保存的连接字符串（同 getConnectionstring）
        /// </summary>
        /// <returns></returns>
        public static string GetConnection()
        {
            return getConnectionstring();
        }

        /// <summary>
        /// 保存连接字符串
        /// </summary>
        /// <param name="strConnection"></param>
        public static void SaveConnection(string strConnection)
        {
            File.WriteAllText(Path.Combine(ClsGlobal.xmlConfigPath, CONNECTFILENAME), strConnection);
        }

        /// <summary>
        /// 当前连接
        /// </summary>
        /// <returns></returns>
        public OleDbConnection getConnection()
        {
            return conn;
        }

        /// <summary>
        /// 打开连接（已打开时不做任何事）
        /// </summary>
        public void OpenConnection()
        {
            try
            {
                // OpenConnection must be called before DataExecute or CallSQLSP, because
                // ExecuteNonQuery needs an open connection.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
            }
        }

        /// <summary>
        /// 查询，出错返回 null
        /// </summary>
        /// <param name="strsql"></param>
        /// <returns></returns>
        public DataSet DataQuery(string strsql)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(strsql, conn))
                using (OleDbDataAdapter adp = new OleDbDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // Fill opens a closed connection for the query and closes it again, so
                    // DataQuery works even before OpenConnection.
                    adp.Fill(ds);
                    return ds;
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strsql);
                // Callers tell a failed query from an empty result only by this null.
                return null;
            }
        }

        /// <summary>
        /// 执行语句，成功返回 true
        /// </summary>
        /// <param name="strsql"></param>
        /// <returns></returns>
        public bool DataExecute(string strsql)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(strsql, conn))
                {
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                ClsFormInfo.LogInfo(strsql);
                return false;
            }
        }

        /// <summary>
        /// 执行存储过程，输出参数的值写回调用方传入的参数
        /// </summary>
        /// <param name="strname">存储过程名或语句</param>
        /// <param name="cmdType"></param>
        /// <param name="prms"></param>
        public void CallSQLSP(string strname, CommandType cmdType, OleDbParameter[] prms)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(strname, conn))
                {
                    cmd.CommandType = cmdType;
                    foreach (OleDbParameter prm in prms)
                    {
                        // OleDb binds parameters by position, so prms must follow the order of the
                        // placeholders or procedure parameters.
                        cmd.Parameters.Add(prm);
                    }
                    // Output and return values are written into the caller's own parameter
                    // objects, which is how the caller reads them afterwards.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ClsFormInfo.LogError(ex);
                // Failures are only logged, so the caller receives no error signal.
                ClsFormInfo.LogInfo(strname);
            }
        }
    }
}
