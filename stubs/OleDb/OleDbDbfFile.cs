// Replacement written for this build: what the Jet 4.0 dBase driver and VFPOLEDB do for the code
// (see OleDbConnection.cs), done with the project's clsDBFParser. The connection's Data Source is
// the folder and each .dbf file in it is a table. The statements the code sends are:
//   SELECT * FROM [file] [ORDER BY ...]
//   CREATE TABLE file (Col VarChar(n), ...)
//   INSERT INTO file [(Col, ...)] VALUES ('text', ...)
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Control.STK;

namespace System.Data.OleDb
{
    internal static class OleDbDbfFile
    {
        private static readonly Regex CreateTable = new Regex(@"^\s*create\s+table\s+(?<table>\[[^\]]+\]|[^\s(]+)\s*\((?<columns>.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex ColumnDefinition = new Regex(@"^\s*(?<name>\[[^\]]+\]|\w+)\s+(?<type>varchar|char|text)\s*(\(\s*(?<width>\d+)\s*\))?\s*$", RegexOptions.IgnoreCase);

        private static readonly Regex InsertInto = new Regex(@"^\s*insert\s+into\s+(?<table>\[[^\]]+\]|[^\s(]+)\s*(\((?<columns>[^)]*)\))?\s*values\s*\((?<values>.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Runs one statement against the .dbf files in folder. A SELECT returns its rows (affected
        /// -1); CREATE TABLE (affected 0) and INSERT (affected 1) return null.
        /// </summary>
        internal static DataTable Execute(string folder, string sql, out int affected)
        {
            Match match = OleDbFileSql.Select.Match(sql);
            if (match.Success)
            {
                affected = -1;
                return OleDbFileSql.Sort(Read(FindFile(folder, match.Groups["table"].Value)), match.Groups["order"]);
            }
            match = CreateTable.Match(sql);
            if (match.Success)
            {
                Create(FindFile(folder, match.Groups["table"].Value), match.Groups["columns"].Value);
                affected = 0;
                return null;
            }
            match = InsertInto.Match(sql);
            if (match.Success)
            {
                Insert(FindFile(folder, match.Groups["table"].Value), match.Groups["columns"], match.Groups["values"].Value);
                affected = 1;
                return null;
            }
            throw new NotSupportedException("Only SELECT * FROM, CREATE TABLE and INSERT INTO are supported on dBase files in this build: " + sql);
        }

        /// <summary>
        /// The file of a table name: ".dbf" is added when the name has no extension, and an
        /// existing file is found whatever the case of its name, as on Windows.
        /// </summary>
        private static string FindFile(string folder, string table)
        {
            string file = OleDbFileSql.TableName(table);
            if (Path.GetExtension(file).Length == 0)
            {
                file += ".dbf";
            }
            string path = Path.Combine(folder, file);
            if (!File.Exists(path))
            {
                foreach (string candidate in Directory.GetFiles(folder))
                {
                    if (string.Equals(Path.GetFileName(candidate), file, StringComparison.OrdinalIgnoreCase))
                    {
                        return candidate;
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// All records. N and F fields read as double, D as DateTime, L as bool (blank or
        /// unreadable values as DBNull); other fields as text without the padding.
        /// </summary>
        private static DataTable Read(string path)
        {
            clsDBFParser parser = new clsDBFParser();
            parser.opendbf(path);
            try
            {
                DataTable table = new DataTable(Path.GetFileNameWithoutExtension(path));
                foreach (clsDBFParser.dbfField field in parser.dbf)
                {
                    Type type = typeof(string);
                    switch ((char)field.type)
                    {
                        case 'N':
                        case 'F':
                            type = typeof(double);
                            break;
                        case 'D':
                            type = typeof(DateTime);
                            break;
                        case 'L':
                            type = typeof(bool);
                            break;
                    }
                    table.Columns.Add(field.name, type);
                }
                for (int k = 0; k < parser.dbstr.reCord; k++)
                {
                    parser.read_fileds(k);
                    object[] values = new object[parser.dbf.Length];
                    for (int i = 0; i < parser.dbf.Length; i++)
                    {
                        string value = parser.dbf[i].value;
                        double number;
                        DateTime date;
                        values[i] = DBNull.Value;
                        switch ((char)parser.dbf[i].type)
                        {
                            case 'N':
                            case 'F':
                                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                                {
                                    values[i] = number;
                                }
                                break;
                            case 'D':
                                if (DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                                {
                                    values[i] = date;
                                }
                                break;
                            case 'L':
                                if (value.Length == 1 && "TtYyFfNn".IndexOf(value[0]) >= 0)
                                {
                                    values[i] = "TtYy".IndexOf(value[0]) >= 0;
                                }
                                break;
                            default:
                                values[i] = value;
                                break;
                        }
                    }
                    table.Rows.Add(values);
                }
                return table;
            }
            finally
            {
                parser.close();
            }
        }

        /// <summary>
        /// Creates an empty .dbf with character fields (VarChar, Char or Text; the width defaults
        /// to 255). Like Jet, it fails when the file already exists.
        /// </summary>
        private static void Create(string path, string columns)
        {
            if (File.Exists(path))
            {
                throw new IOException("Table '" + Path.GetFileName(path) + "' already exists.");
            }
            clsDBFParser parser = new clsDBFParser();
            int count = 0;
            foreach (string definition in columns.Split(','))
            {
                Match match = ColumnDefinition.Match(definition);
                if (!match.Success)
                {
                    throw new NotSupportedException("Only VarChar, Char and Text columns can be created in dBase files in this build: " + definition);
                }
                parser.dbf[count].name = OleDbFileSql.TableName(match.Groups["name"].Value);
                parser.dbf[count].type = (byte)'C';
                parser.dbf[count].width = match.Groups["width"].Success ? byte.Parse(match.Groups["width"].Value, CultureInfo.InvariantCulture) : (byte)255;
                count++;
            }
            parser.creatdbf(path, count, ref parser.dbf);
        }

        /// <summary>
        /// Appends one record. Without a column list the values go to the fields in order. Names
        /// are matched without regard to case and on their first 10 characters, since a dBase
        /// field name keeps only 10 (ProductDate is stored as ProductDat).
        /// </summary>
        private static void Insert(string path, Group columns, string valueList)
        {
            List<string> values = ParseValues(valueList);
            clsDBFParser parser = new clsDBFParser();
            parser.opendbf(path);
            try
            {
                string[] names = columns.Success ? columns.Value.Split(',') : null;
                if ((names == null ? parser.dbf.Length : names.Length) != values.Count)
                {
                    throw new ArgumentException("Number of query values and destination fields are not the same.");
                }
                parser.clear_dbfvalues();
                for (int i = 0; i < values.Count; i++)
                {
                    int index = i;
                    if (names != null)
                    {
                        string name = OleDbFileSql.TableName(names[i]);
                        index = Array.FindIndex(parser.dbf, field => string.Equals(Left10(field.name), Left10(name), StringComparison.OrdinalIgnoreCase));
                        if (index < 0)
                        {
                            throw new ArgumentException("Unknown field name: '" + name + "'.");
                        }
                    }
                    parser.dbf[index].value = values[i] ?? string.Empty;
                }
                parser.add_record();
            }
            finally
            {
                parser.close();
            }
        }

        private static string Left10(string name)
        {
            return name.Length > 10 ? name.Substring(0, 10) : name;
        }

        /// <summary>
        /// The items of a VALUES list: '...' or "..." strings (a doubled quote stands for one),
        /// or bare words such as numbers; NULL gives null.
        /// </summary>
        private static List<string> ParseValues(string text)
        {
            List<string> values = new List<string>();
            int i = 0;
            while (true)
            {
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                {
                    i++;
                }
                if (i < text.Length && (text[i] == '\'' || text[i] == '"'))
                {
                    char quote = text[i++];
                    StringBuilder value = new StringBuilder();
                    while (i < text.Length)
                    {
                        if (text[i] == quote)
                        {
                            if (i + 1 < text.Length && text[i + 1] == quote)
                            {
                                value.Append(quote);
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        value.Append(text[i++]);
                    }
                    values.Add(value.ToString());
                }
                else
                {
                    int start = i;
                    while (i < text.Length && text[i] != ',')
                    {
                        i++;
                    }
                    string word = text.Substring(start, i - start).Trim();
                    values.Add(word.Equals("null", StringComparison.OrdinalIgnoreCase) ? null : word);
                }
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                {
                    i++;
                }
                if (i >= text.Length)
                {
                    return values;
                }
                if (text[i] != ',')
                {
                    throw new ArgumentException("Syntax error in VALUES list: " + text);
                }
                i++;
            }
        }
    }
}
