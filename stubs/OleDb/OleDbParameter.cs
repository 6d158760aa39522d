// Replacement for System.Data.OleDb.OleDbParameter, OleDbParameterCollection, OleDbType and
// OleDbSchemaGuid, written for this build (see OleDbConnection.cs for why Mono's OleDb cannot be
// used). Only the OleDbType members the code uses are listed, with their OLE DB values.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        SmallInt = 2,
        Double = 5,
        Char = 129,
        DBDate = 133,
        VarChar = 200,
        VarWChar = 202
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>
    /// A command parameter. OLE DB binds parameters by position, so the name is not used to match
    /// them (see OleDbCommand).
    /// </summary>
    public class OleDbParameter : DbParameter
    {
        private OleDbType? oleDbType;
        private string parameterName = string.Empty;
        private string sourceColumn = string.Empty;

        public OleDbParameter()
        {
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this()
        {
            ParameterName = name;
            OleDbType = dataType;
            Size = size;
        }

        /// <summary>
        /// VarWChar until set, as in OLE DB; while unset the SQL Server type follows the value.
        /// </summary>
        public OleDbType OleDbType
        {
            get { return oleDbType ?? OleDbType.VarWChar; }
            set { oleDbType = value; }
        }

        internal bool IsTypeSet
        {
            get { return oleDbType.HasValue; }
        }

        public override DbType DbType
        {
            get
            {
                switch (OleDbType)
                {
                    case OleDbType.SmallInt:
                        return DbType.Int16;
                    case OleDbType.Double:
                        return DbType.Double;
                    case OleDbType.Char:
                        return DbType.AnsiStringFixedLength;
                    case OleDbType.DBDate:
                        return DbType.Date;
                    case OleDbType.VarChar:
                        return DbType.AnsiString;
                    default:
                        return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int16:
                        OleDbType = OleDbType.SmallInt;
                        break;
                    case DbType.Double:
                        OleDbType = OleDbType.Double;
                        break;
                    case DbType.AnsiStringFixedLength:
                        OleDbType = OleDbType.Char;
                        break;
                    case DbType.Date:
                        OleDbType = OleDbType.DBDate;
                        break;
                    case DbType.AnsiString:
                        OleDbType = OleDbType.VarChar;
                        break;
                    case DbType.String:
                        OleDbType = OleDbType.VarWChar;
                        break;
                    // Any other DbType throws here, while the real OleDbParameter maps every
                    // DbType to some OleDbType (Int32 to Integer, for instance).
                    default:
                        throw new NotSupportedException("DbType " + value + " has no OleDbType in this build.");
                }
            }
        }

        public override void ResetDbType()
        {
            oleDbType = null;
        }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value ?? string.Empty; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; }

        public override object Value { get; set; }
    }

    /// <summary>
    /// The parameters of an OleDbCommand, in binding order.
    /// </summary>
    public class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();
        private readonly object syncRoot = new object();

        public OleDbParameter Add(OleDbParameter value)
        {
            // Neither Add checks its argument: a null is stored, and a parameter already held by
            // another collection is added again, whereas the real collection throws
            // ArgumentNullException or ArgumentException for these.
            items.Add(value);
            return value;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size));
        }

        public override int Add(object value)
        {
            items.Add((OleDbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            // A name that is not in the list gives index -1, so this throws
            // ArgumentOutOfRangeException; the real collection throws IndexOutOfRangeException
            // naming the parameter. RemoveAt(string) below behaves the same way.
            return items[IndexOf(parameterName)];
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            // A parameter that is not in the list is silently ignored here, while the real
            // collection throws ArgumentException.
            items.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[IndexOf(parameterName)] = (OleDbParameter)value;
        }

        public override object SyncRoot
        {
            get { return syncRoot; }
        }
    }
}
