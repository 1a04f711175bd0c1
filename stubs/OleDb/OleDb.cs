// Stand-in for the Access database engine: the System.Data.OleDb types the program calls, kept
// over SQLite through Mono.Data.Sqlite. It takes the program's Jet SQL as written: parameters bind
// by position, "DELETE *" and string "+" are rewritten, and the Jet functions are registered in
// JetFunctions.cs. The database file is created from the script of the same base name beside it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType { Integer, VarChar, Date, Boolean }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;
        string connectionString;

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        /// <summary>The file named by Data Source, resolved beside the program when relative.</summary>
        internal string DataSource
        {
            get
            {
                Match m = Regex.Match(connectionString ?? "", @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
                string path = m.Success ? m.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar) : "";
                return Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            }
        }

        public void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            JetFunctions.Register();
            string file = DataSource;
            // A missing database file is created here and filled from the .sql script beside it,
            // whereas the real provider fails to open a file that does not exist.
            bool create = !File.Exists(file);
            Inner = new SqliteConnection("Data Source=" + file + ";Version=3;DefaultTimeout=30");
            Inner.Open();
            if (create)
            {
                string script = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".sql");
                using (SqliteCommand cmd = Inner.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(script);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Close()
        {
            if (Inner != null) { Inner.Dispose(); Inner = null; }
        }

        public void Dispose() { Close(); }

        public OleDbTransaction BeginTransaction()
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
            return new OleDbTransaction(Inner.BeginTransaction());
        }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        readonly SqliteTransaction inner;

        internal OleDbTransaction(SqliteTransaction inner) { this.inner = inner; }

        public void Commit() { inner.Commit(); }
        public void Rollback() { inner.Rollback(); }
        public void Dispose() { inner.Dispose(); }
    }

    public sealed class OleDbParameter
    {
        // Jet binds by position: the name, type, size and source column are not read.
        public OleDbParameter(string name, object value) { ParameterName = name; Value = value; }
        public OleDbParameter(string name, OleDbType dbType) { ParameterName = name; }
        public OleDbParameter(string name, OleDbType dbType, int size, string sourceColumn) : this(name, dbType) { }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = new OleDbParameter(name, value);
            Add(p);
            return p;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { Parameters = new OleDbParameterCollection(); }
        public OleDbCommand(string commandText) : this() { CommandText = commandText; }
        public OleDbCommand(string commandText, OleDbConnection connection) : this(commandText) { Connection = connection; }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        /// <summary>
        /// This does nothing here, while OleDb's Prepare compiles the command on the provider and
        /// throws when the connection is not open.
        /// </summary>
        public void Prepare() { }
        public void Dispose() { }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Build()) return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (OleDbDataReader reader = ExecuteReader())
                return reader.Read() ? reader[0] : null;
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = Build();
            return new OleDbDataReader(cmd, cmd.ExecuteReader());
        }

        SqliteCommand Build()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            int slots;
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = Translate(CommandText, out slots);
            // Too few values throw InvalidOperationException here, while the real provider reports
            // this through an OleDbException.
            if (Parameters.Count < slots)
                throw new InvalidOperationException("No value given for one or more required parameters.");
            for (int i = 0; i < slots; i++)
                cmd.Parameters.Add(new SqliteParameter("@p" + (i + 1), ToSqlite(Parameters[i].Value)));
            return cmd;
        }

        static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString(JetFunctions.Stored, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is Enum) return Convert.ToInt32(value);
            return value;
        }

        static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|\[@\w+\]|@\w+|[?+]|[^'@?+\[]+|.", RegexOptions.Singleline);

        /// <summary>
        /// Jet SQL to SQLite: each "?" is a slot, each distinct "@name" or "[@name]" is one slot
        /// where it first appears; "+" next to a string literal or a parameter joins strings.
        /// </summary>
        internal static string Translate(string sql, out int slots)
        {
            List<string> tokens = new List<string>();
            sql = Regex.Replace(sql, @"DELETE\s+\*\s+FROM", "DELETE FROM", RegexOptions.IgnoreCase);
            foreach (Match m in Token.Matches(sql)) tokens.Add(m.Value);
            Dictionary<string, int> named = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            int count = 0;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tokens.Count; i++)
            {
                string t = tokens[i];
                if (t == "?") t = "@p" + (++count);
                else if (t.StartsWith("@") || t.StartsWith("[@"))
                {
                    string name = t.Trim('[', ']');
                    int slot;
                    if (!named.TryGetValue(name, out slot)) named[name] = slot = ++count;
                    t = "@p" + slot;
                }
                else if (t == "+" && (IsStringOperand(tokens, i, -1) || IsStringOperand(tokens, i, 1))) t = "||";
                sb.Append(t);
            }
            slots = count;
            return sb.ToString();
        }

        static bool IsStringOperand(List<string> tokens, int i, int step)
        {
            for (int j = i + step; j >= 0 && j < tokens.Count; j += step)
            {
                string t = tokens[j].Trim();
                if (t.Length == 0) continue;
                return t.StartsWith("'") || t.StartsWith("@") || t.StartsWith("[@") || t == "?";
            }
            return false;
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        readonly SqliteCommand command;
        readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public int FieldCount { get { return reader.FieldCount; } }
        public string GetName(int i) { return reader.GetName(i); }

        /// <summary>The column's declared type as Jet gives it (Long as Int32), or String.</summary>
        internal Type GetFieldType(int i)
        {
            try
            {
                Type type = reader.GetFieldType(i);
                return type == typeof(long) ? typeof(int) : type ?? typeof(string);
            }
            catch (Exception) { return typeof(string); }
        }
        public bool Read() { return reader.Read(); }
        public object this[string name] { get { return this[reader.GetOrdinal(name)]; } }

        /// <summary>Values as Jet gives them: Long as Int32, dates as DateTime, an empty date as DBNull.</summary>
        public object this[int i]
        {
            get
            {
                if (reader.IsDBNull(i)) return DBNull.Value;
                if (reader.GetDataTypeName(i).ToUpperInvariant().Contains("DATE"))
                {
                    object raw;
                    try { raw = reader.GetString(i); }
                    catch (InvalidCastException) { raw = reader.GetDouble(i); }
                    return JetFunctions.ToDate(raw) ?? (object)DBNull.Value;
                }
                object value = reader.GetValue(i);
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return Convert.ToInt32(value);
                return value;
            }
        }

        public void Close() { reader.Close(); command.Dispose(); }
        public void Dispose() { Close(); }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            // Each call adds a new table, named Table, then Table1, Table2 and so on by the count
            // already present. OleDb's adapter instead fills an existing table named Table rather
            // than adding one.
            string name = dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count;
            DataTable table = dataSet.Tables.Add(name);
            return Fill(table);
        }

        /// <summary>Opens and closes a closed connection itself, as OleDb's adapter does.</summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool wasClosed = connection.State != ConnectionState.Open;
            if (wasClosed) connection.Open();
            try
            {
                List<object[]> rows = new List<object[]>();
                string[] names;
                Type[] declared;
                using (OleDbDataReader reader = SelectCommand.ExecuteReader())
                {
                    names = new string[reader.FieldCount];
                    declared = new Type[names.Length];
                    for (int i = 0; i < names.Length; i++) { names[i] = reader.GetName(i); declared[i] = reader.GetFieldType(i); }
                    while (reader.Read())
                    {
                        object[] values = new object[names.Length];
                        for (int i = 0; i < values.Length; i++) values[i] = reader[i];
                        rows.Add(values);
                    }
                }
                int[] ordinals = new int[names.Length];
                HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < names.Length; i++)
                {
                    string name = names[i];
                    for (int n = 1; used.Contains(name); n++) name = names[i] + n;
                    used.Add(name);
                    if (!dataTable.Columns.Contains(name))
                    {
                        // With no row to tell, a COUNT is a Long, as in Jet.
                        Type type = Regex.IsMatch(SelectCommand.CommandText, @"COUNT\s*\([^)]*\)\s+AS\s+" + Regex.Escape(names[i]) + @"\b", RegexOptions.IgnoreCase)
                            ? typeof(int) : declared[i];
                        // The first non-null value decides the column type, overriding the
                        // declared one, whereas OleDb's adapter takes column types from the
                        // provider's schema.
                        foreach (object[] values in rows)
                            if (values[i] != DBNull.Value) { type = values[i].GetType(); break; }
                        dataTable.Columns.Add(name, type);
                    }
                    ordinals[i] = dataTable.Columns[name].Ordinal;
                }
                dataTable.BeginLoadData();
                foreach (object[] values in rows)
                {
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < values.Length; i++) row[ordinals[i]] = values[i];
                    // Rows are always added here. When the table has a primary key, OleDb's
                    // adapter updates matching rows instead of adding them.
                    dataTable.Rows.Add(row);
                }
                dataTable.EndLoadData();
                dataTable.AcceptChanges();
                return rows.Count;
            }
            finally
            {
                if (wasClosed) connection.Close();
            }
        }

        public void Dispose() { }
    }
}
