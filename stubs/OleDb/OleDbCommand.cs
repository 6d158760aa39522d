// Replacement for System.Data.OleDb.OleDbCommand, OleDbDataReader and OleDbDataAdapter, written
// for this build (see OleDbConnection.cs for why Mono's OleDb cannot be used). A command on a
// SQLOLEDB connection runs through SqlClient; on an Excel or dBase connection its SQL is carried
// out by OleDbExcelFile / OleDbDbfFile.
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;

namespace System.Data.OleDb
{
    /// <summary>
    /// A command on an OleDbConnection.
    /// </summary>
    public class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
        private string commandText = string.Empty;

        /// <summary>
        /// This constructor is private here, while System.Data.OleDb.OleDbCommand has a public
        /// parameterless one, so a command is made only with its text and connection.
        /// </summary>
        private OleDbCommand()
        {
            CommandType = CommandType.Text;
            CommandTimeout = 30;
            UpdatedRowSource = UpdateRowSource.Both;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection) : this()
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public override string CommandText
        {
            get { return commandText; }
            set { commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public new OleDbConnection Connection { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// This defaults to false here, while the real OleDbCommand reports true until it is set.
        /// </summary>
        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>
        /// This does nothing, so a running statement is not stopped, while the real OleDbCommand
        /// asks the provider to cancel it.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// This does nothing, while the real OleDbCommand prepares the statement on the provider
        /// and throws when the connection is not open.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        /// <summary>
        /// On the Excel and dBase path the behavior flags are ignored, so for example
        /// CloseConnection does not close the connection when the reader closes, as it does in the
        /// real OleDbCommand; on the SQL path they go on to SqlClient.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (Connection.Target == OleDbTarget.Sql)
            {
                SqlCommand command = ToSqlCommand();
                return new OleDbDataReader(command.ExecuteReader(behavior), () => CopyOutputValues(command));
            }
            int affected;
            DataTable table = RunOnFile(out affected);
            if (table == null)
            {
                // A statement that returns no rows throws here, while the real OleDbCommand gives
                // a reader with no columns whose RecordsAffected holds the count.
                throw new InvalidOperationException("The statement returns no rows: " + CommandText);
            }
            return new OleDbDataReader(table.CreateDataReader(), null);
        }

        /// <summary>
        /// Rows affected; -1 for a SELECT on a file.
        /// </summary>
        public override int ExecuteNonQuery()
        {
            if (Connection.Target == OleDbTarget.Sql)
            {
                SqlCommand command = ToSqlCommand();
                int count = command.ExecuteNonQuery();
                CopyOutputValues(command);
                return count;
            }
            int affected;
            RunOnFile(out affected);
            return affected;
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Runs the statement on the Excel or dBase files: the rows of a SELECT, or null.
        /// </summary>
        private DataTable RunOnFile(out int affected)
        {
            if (Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            if (Connection.Target == OleDbTarget.Excel)
            {
                affected = -1;
                return OleDbExcelFile.Select(Connection.Workbook, CommandText, Connection.GetValue("Extended Properties"));
            }
            return OleDbDbfFile.Execute(Connection.DataSource, CommandText, out affected);
        }

        /// <summary>
        /// The same statement as a SqlCommand. OLE DB binds parameters by position: a stored
        /// procedure is called as "exec proc @p0, @p1 output, ..." in parameter order (a
        /// ReturnValue parameter takes "exec @pN = proc"), and each '?' of a text command outside
        /// quotes becomes @p0, @p1, ... in turn. The parameter names given by the code are not
        /// sent.
        /// </summary>
        private SqlCommand ToSqlCommand()
        {
            SqlCommand command = new SqlCommand();
            command.Connection = Connection.SqlConnection;
            command.Transaction = Transaction as SqlTransaction;
            command.CommandTimeout = CommandTimeout;
            StringBuilder text = new StringBuilder();
            if (CommandType == CommandType.StoredProcedure)
            {
                StringBuilder arguments = new StringBuilder();
                string result = string.Empty;
                for (int i = 0; i < parameters.Count; i++)
                {
                    ParameterDirection direction = parameters[i].Direction;
                    if (direction == ParameterDirection.ReturnValue)
                    {
                        result = "@p" + i + " = ";
                        continue;
                    }
                    arguments.Append(arguments.Length == 0 ? " " : ", ");
                    arguments.Append("@p" + i);
                    if (direction != ParameterDirection.Input)
                    {
                        arguments.Append(" output");
                    }
                }
                text.Append("exec " + result + CommandText + arguments);
            }
            else
            {
                int next = 0;
                char quote = '\0';
                foreach (char c in CommandText)
                {
                    if (quote != '\0')
                    {
                        quote = c == quote ? '\0' : quote;
                    }
                    else if (c == '\'' || c == '"')
                    {
                        quote = c;
                    }
                    else if (c == '?')
                    {
                        text.Append("@p" + next++);
                        continue;
                    }
                    text.Append(c);
                }
            }
            command.CommandText = text.ToString();
            for (int i = 0; i < parameters.Count; i++)
            {
                OleDbParameter parameter = (OleDbParameter)parameters[i];
                SqlParameter sqlParameter = new SqlParameter("@p" + i, parameter.Value);
                if (parameter.IsTypeSet)
                {
                    sqlParameter.SqlDbType = ToSqlDbType(parameter.OleDbType);
                }
                sqlParameter.Size = parameter.Size;
                sqlParameter.Direction = parameter.Direction;
                sqlParameter.Precision = parameter.Precision;
                sqlParameter.Scale = parameter.Scale;
                command.Parameters.Add(sqlParameter);
            }
            return command;
        }

        /// <summary>
        /// SQLOLEDB's server types for the OleDbType members in use. DBDate goes as datetime,
        /// which every SQL Server version has.
        /// </summary>
        private static SqlDbType ToSqlDbType(OleDbType type)
        {
            switch (type)
            {
                case OleDbType.SmallInt:
                    return SqlDbType.SmallInt;
                case OleDbType.Double:
                    return SqlDbType.Float;
                case OleDbType.Char:
                    return SqlDbType.Char;
                case OleDbType.DBDate:
                    return SqlDbType.DateTime;
                case OleDbType.VarChar:
                    return SqlDbType.VarChar;
                default:
                    return SqlDbType.NVarChar;
            }
        }

        /// <summary>
        /// Hands Output, InputOutput and ReturnValue results back to the caller's parameters.
        /// </summary>
        private void CopyOutputValues(SqlCommand command)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                if (parameters[i].Direction != ParameterDirection.Input)
                {
                    parameters[i].Value = command.Parameters[i].Value;
                }
            }
        }
    }

    /// <summary>
    /// Reads the rows of an OleDbCommand: SqlClient's reader, or the rows read from a file.
    /// </summary>
    public class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader inner;
        private readonly Action closed;

        internal OleDbDataReader(DbDataReader inner, Action closed)
        {
            this.inner = inner;
            this.closed = closed;
        }

        /// <summary>
        /// Output parameters of a procedure are available once the reader is closed.
        /// </summary>
        public override void Close()
        {
            if (!inner.IsClosed)
            {
                inner.Close();
                if (closed != null)
                {
                    closed();
                }
            }
        }

        public override DataTable GetSchemaTable()
        {
            return inner.GetSchemaTable();
        }

        public override int Depth
        {
            get { return inner.Depth; }
        }

        public override int FieldCount
        {
            get { return inner.FieldCount; }
        }

        public override bool HasRows
        {
            get { return inner.HasRows; }
        }

        public override bool IsClosed
        {
            get { return inner.IsClosed; }
        }

        public override int RecordsAffected
        {
            get { return inner.RecordsAffected; }
        }

        public override object this[int ordinal]
        {
            get { return inner[ordinal]; }
        }

        public override object this[string name]
        {
            get { return inner[name]; }
        }

        public override bool GetBoolean(int ordinal)
        {
            return inner.GetBoolean(ordinal);
        }

        public override byte GetByte(int ordinal)
        {
            return inner.GetByte(ordinal);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override char GetChar(int ordinal)
        {
            return inner.GetChar(ordinal);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override string GetDataTypeName(int ordinal)
        {
            return inner.GetDataTypeName(ordinal);
        }

        public override DateTime GetDateTime(int ordinal)
        {
            return inner.GetDateTime(ordinal);
        }

        public override decimal GetDecimal(int ordinal)
        {
            return inner.GetDecimal(ordinal);
        }

        public override double GetDouble(int ordinal)
        {
            return inner.GetDouble(ordinal);
        }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }

        public override Type GetFieldType(int ordinal)
        {
            return inner.GetFieldType(ordinal);
        }

        public override float GetFloat(int ordinal)
        {
            return inner.GetFloat(ordinal);
        }

        public override Guid GetGuid(int ordinal)
        {
            return inner.GetGuid(ordinal);
        }

        public override short GetInt16(int ordinal)
        {
            return inner.GetInt16(ordinal);
        }

        public override int GetInt32(int ordinal)
        {
            return inner.GetInt32(ordinal);
        }

        public override long GetInt64(int ordinal)
        {
            return inner.GetInt64(ordinal);
        }

        public override string GetName(int ordinal)
        {
            return inner.GetName(ordinal);
        }

        public override int GetOrdinal(string name)
        {
            return inner.GetOrdinal(name);
        }

        public override string GetString(int ordinal)
        {
            return inner.GetString(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            return inner.GetValue(ordinal);
        }

        public override int GetValues(object[] values)
        {
            return inner.GetValues(values);
        }

        public override bool IsDBNull(int ordinal)
        {
            return inner.IsDBNull(ordinal);
        }

        public override bool NextResult()
        {
            return inner.NextResult();
        }

        public override bool Read()
        {
            return inner.Read();
        }
    }

    /// <summary>
    /// Fills DataSets and DataTables from an OleDbCommand (DbDataAdapter does the work).
    /// </summary>
    public class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection))
        {
        }
    }
}
