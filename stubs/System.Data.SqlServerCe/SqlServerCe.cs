/*
 * Stand-in for SQL Server Compact (System.Data.SqlServerCe), which runs on Windows alone and is
 * served by no registry here. It holds only the members that YoutubeInformationCRUD calls and hands
 * every statement on to SQLite through Mono.Data.Sqlite. It takes the library's SQL as it is: the
 * quoted Data Source of the connection string, SELECT TOP(n) (written as LIMIT n for SQLite),
 * COUNT(*) read back as int, and inserts through an updatable result set for TableDirect.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum ResultSetOptions { None = 0, Updatable = 2 }

    public class SqlCeEngine : IDisposable
    {
        readonly string path;

        public SqlCeEngine(string connectionString)
        {
            path = DataSource(connectionString);
        }

        internal static string DataSource(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return (string)builder["Data Source"];
        }

        public void CreateDatabase()
        {
            // An existing file gives InvalidOperationException here, where SQL Server Compact
            // throws SqlCeException.
            if (File.Exists(path)) throw new InvalidOperationException("The database file already exists: " + path);
            SqliteConnection.CreateFile(path);
        }

        public void Dispose() { }
    }

    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            Inner = new SqliteConnection("Data Source=" + SqlCeEngine.DataSource(connectionString));
        }

        public ConnectionState State => Inner.State;
        public void Open() => Inner.Open();
        public SqlCeCommand CreateCommand() => new SqlCeCommand(this);
        public SqlCeTransaction BeginTransaction() => new SqlCeTransaction(Inner.BeginTransaction());
        public void Dispose() => Inner.Dispose();
    }

    public class SqlCeTransaction : IDisposable
    {
        internal readonly SqliteTransaction Inner;
        internal SqlCeTransaction(SqliteTransaction inner) { Inner = inner; }
        public void Commit() => Inner.Commit();
        public void Rollback() => Inner.Rollback();
        public void Dispose() => Inner.Dispose();
    }

    public class SqlCeParameterCollection
    {
        readonly SqliteParameterCollection inner;
        internal SqlCeParameterCollection(SqliteParameterCollection inner) { this.inner = inner; }

        // SQLite binds each value by its own type, so the declared SqlDbType is not needed.
        public DbParameter Add(string parameterName, SqlDbType type)
        {
            var parameter = new SqliteParameter(parameterName);
            inner.Add(parameter);
            return parameter;
        }

        public DbParameter this[string parameterName] => inner[parameterName];
    }

    public class SqlCeCommand : IDisposable
    {
        static readonly Regex Top = new Regex(@"^\s*SELECT\s+TOP\s*\(\s*(\d+)\s*\)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        readonly SqlCeConnection connection;
        readonly SqliteCommand inner;

        internal SqlCeCommand(SqlCeConnection connection)
        {
            this.connection = connection;
            inner = connection.Inner.CreateCommand();
            Parameters = new SqlCeParameterCollection(inner.Parameters);
        }

        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public SqlCeTransaction Transaction { get; set; }
        public SqlCeParameterCollection Parameters { get; }

        SqliteCommand Ready()
        {
            // Only a SELECT TOP(n) at the very start of the text is rewritten to LIMIT. A TOP
            // anywhere else, as in a subquery, reaches SQLite unchanged, and SQLite has no TOP.
            var top = Top.Match(CommandText);
            inner.CommandText = top.Success ? "SELECT" + top.Groups[2].Value + " LIMIT " + top.Groups[1].Value : CommandText;
            inner.Transaction = Transaction?.Inner;
            return inner;
        }

        public void Prepare() => Ready().Prepare();
        public int ExecuteNonQuery() => Ready().ExecuteNonQuery();
        public SqlCeDataReader ExecuteReader() => new SqlCeDataReader(Ready().ExecuteReader());

        public object ExecuteScalar()
        {
            var value = Ready().ExecuteScalar();
            // Every integer result comes back as int, not only COUNT(*), and a value past the int
            // range throws OverflowException. SQL Server Compact returns a bigint column as long.
            return value is long number ? (object)checked((int)number) : value;
        }

        // Only TableDirect is sent here: CommandText names the table.
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options) => new SqlCeResultSet(connection, Transaction, CommandText);

        public void Dispose() => inner.Dispose();
    }

    public class SqlCeDataReader : IDisposable
    {
        readonly SqliteDataReader inner;
        internal SqlCeDataReader(SqliteDataReader inner) { this.inner = inner; }
        public bool Read() => inner.Read();
        public bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);
        public object this[string name] => inner[name];
        public void Dispose() => inner.Dispose();
    }

    public class SqlCeUpdatableRecord
    {
        internal readonly object[] Values;
        internal SqlCeUpdatableRecord(int fieldCount) { Values = new object[fieldCount]; }
        public void SetValue(int ordinal, object value) { Values[ordinal] = value ?? DBNull.Value; }
    }

    public class SqlCeResultSet : IDisposable
    {
        readonly SqlCeConnection connection;
        readonly SqlCeTransaction transaction;
        readonly string table;
        readonly int fieldCount;

        /// <summary>
        /// The ResultSetOptions are ignored, and the set only takes inserts. Unlike SQL Server
        /// Compact's result set, it cannot be read, scrolled or updated.
        /// </summary>
        internal SqlCeResultSet(SqlCeConnection connection, SqlCeTransaction transaction, string table)
        {
            this.connection = connection;
            this.transaction = transaction;
            this.table = "[" + table.Replace("]", "]]") + "]";
            using (var command = Command("SELECT * FROM " + this.table + " LIMIT 0"))
            using (var reader = command.ExecuteReader())
                fieldCount = reader.FieldCount;
        }

        SqliteCommand Command(string sql)
        {
            var command = connection.Inner.CreateCommand();
            command.CommandText = sql;
            command.Transaction = transaction?.Inner;
            return command;
        }

        public SqlCeUpdatableRecord CreateRecord() => new SqlCeUpdatableRecord(fieldCount);

        public void Insert(SqlCeUpdatableRecord record)
        {
            var names = new List<string>();
            for (int i = 0; i < record.Values.Length; i++) names.Add("@p" + i);
            using (var command = Command("INSERT INTO " + table + " VALUES (" + string.Join(", ", names) + ")"))
            {
                for (int i = 0; i < record.Values.Length; i++)
                    command.Parameters.Add(new SqliteParameter(names[i], record.Values[i] ?? DBNull.Value));
                command.ExecuteNonQuery();
            }
        }

        public void Dispose() { }
    }
}
