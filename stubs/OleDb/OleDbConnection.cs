// Replacement for System.Data.OleDb.OleDbConnection, written for this build. Mono's OleDb
// throws NotImplementedException from its constructors and its finalizer then ends the process,
// so this type, compiled into the program, is used in its place (CS0436). It keeps the
// connection string and hands the work on by the Provider in it:
//   SQLOLEDB (any version)                         -> System.Data.SqlClient (Provider dropped)
//   Jet 4.0 / ACE 12.0 with Extended Properties=Excel... -> NPOI (OleDbExcelFile.cs)
//   Jet 4.0 with Extended Properties=dBase..., VFPOLEDB  -> clsDBFParser (OleDbDbfFile.cs)
// Any other provider throws NotSupportedException on Open.
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace System.Data.OleDb
{
    internal enum OleDbTarget
    {
        None,
        Sql,
        Excel,
        Dbf
    }

    /// <summary>
    /// An OLE DB connection carried out by SqlClient, NPOI or clsDBFParser.
    /// </summary>
    public class OleDbConnection : DbConnection
    {
        private string connectionString = string.Empty;
        private bool opened;

        /// <summary>
        /// The SqlClient connection behind a SQLOLEDB connection string, while open.
        /// </summary>
        internal SqlConnection SqlConnection;

        /// <summary>
        /// The workbook behind an Excel connection string, while open.
        /// </summary>
        internal NPOI.SS.UserModel.IWorkbook Workbook;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? string.Empty; }
        }

        public override string Database
        {
            get { return SqlConnection != null ? SqlConnection.Database : string.Empty; }
        }

        public override string DataSource
        {
            get { return GetValue("Data Source"); }
        }

        public override string ServerVersion
        {
            get { return SqlConnection != null ? SqlConnection.ServerVersion : string.Empty; }
        }

        public override ConnectionState State
        {
            get
            {
                if (SqlConnection != null)
                {
                    return SqlConnection.State;
                }
                return opened ? ConnectionState.Open : ConnectionState.Closed;
            }
        }

        /// <summary>
        /// Which back end the Provider (and, for Jet/ACE, the Extended Properties) selects.
        /// </summary>
        internal OleDbTarget Target
        {
            get
            {
                string provider = GetValue("Provider").ToUpperInvariant();
                string extended = GetValue("Extended Properties").ToUpperInvariant();
                if (provider.StartsWith("SQLOLEDB"))
                {
                    return OleDbTarget.Sql;
                }
                if (provider.StartsWith("VFPOLEDB"))
                {
                    return OleDbTarget.Dbf;
                }
                if (provider.StartsWith("MICROSOFT.JET.OLEDB") || provider.StartsWith("MICROSOFT.ACE.OLEDB"))
                {
                    if (extended.Contains("EXCEL"))
                    {
                        return OleDbTarget.Excel;
                    }
                    if (extended.Contains("DBASE"))
                    {
                        return OleDbTarget.Dbf;
                    }
                }
                return OleDbTarget.None;
            }
        }

        /// <summary>
        /// A value of the connection string ("" when absent), quotes removed.
        /// </summary>
        internal string GetValue(string keyword)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object value;
            return builder.TryGetValue(keyword, out value) ? Convert.ToString(value) : string.Empty;
        }

        public override void Open()
        {
            switch (Target)
            {
                case OleDbTarget.Sql:
                    DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                    builder.ConnectionString = connectionString;
                    builder.Remove("Provider");
                    SqlConnection = new SqlConnection(builder.ConnectionString);
                    try
                    {
                        SqlConnection.Open();
                    }
                    catch
                    {
                        SqlConnection = null;
                        throw;
                    }
                    break;
                case OleDbTarget.Excel:
                    Workbook = OleDbExcelFile.Open(DataSource);
                    opened = true;
                    break;
                case OleDbTarget.Dbf:
                    // The dBase drivers take a folder as the database; each .dbf in it is a table.
                    if (!Directory.Exists(DataSource))
                    {
                        throw new DirectoryNotFoundException("'" + DataSource + "' is not a valid path.");
                    }
                    opened = true;
                    break;
                default:
                    throw new NotSupportedException("OLE DB provider '" + GetValue("Provider") + "' is not supported in this build.");
            }
        }

        public override void Close()
        {
            if (SqlConnection != null)
            {
                SqlConnection.Close();
                SqlConnection = null;
            }
            Workbook = null;
            opened = false;
        }

        public override void ChangeDatabase(string databaseName)
        {
            if (SqlConnection == null)
            {
                throw new NotSupportedException("ChangeDatabase needs an open SQLOLEDB connection.");
            }
            SqlConnection.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// Only a SQLOLEDB connection has transactions; the SqlClient one is handed out.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (SqlConnection == null)
            {
                throw new NotSupportedException("Transactions need an open SQLOLEDB connection.");
            }
            return SqlConnection.BeginTransaction(isolationLevel);
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>
        /// For an Excel workbook with OleDbSchemaGuid.Tables: one row per worksheet, TABLE_NAME
        /// (column 2) being the sheet name with '$' appended, as Jet gives it.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (Workbook == null || schema != OleDbSchemaGuid.Tables)
            {
                throw new NotSupportedException("GetOleDbSchemaTable is supported only for the Tables of an open Excel connection.");
            }
            return OleDbExcelFile.GetTables(Workbook);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
    }
}
