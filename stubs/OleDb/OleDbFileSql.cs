// Replacement written for this build: the part of Jet SQL that the code sends to its Excel and
// dBase connections (see OleDbConnection.cs), read with regular expressions since no database
// engine is behind those files.
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    internal static class OleDbFileSql
    {
        /// <summary>
        /// SELECT * FROM table [ORDER BY list]
        /// </summary>
        internal static readonly Regex Select = new Regex(@"^\s*select\s+\*\s+from\s+(?<table>\[[^\]]+\]|[^\s\[\]]+)(\s+order\s+by\s+(?<order>.+?))?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// The table name without [ ] or Jet's quotes around an Excel sheet name ('My Sheet$').
        /// </summary>
        internal static string TableName(string token)
        {
            string name = token.Trim();
            if (name.StartsWith("[") && name.EndsWith("]"))
            {
                name = name.Substring(1, name.Length - 2);
            }
            if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'"))
            {
                name = name.Substring(1, name.Length - 2);
            }
            return name;
        }

        /// <summary>
        /// The rows in ORDER BY order ("a, b desc"), or as read when there is no ORDER BY.
        /// </summary>
        internal static DataTable Sort(DataTable table, Group order)
        {
            if (!order.Success)
            {
                return table;
            }
            table.DefaultView.Sort = order.Value;
            return table.DefaultView.ToTable();
        }
    }
}
