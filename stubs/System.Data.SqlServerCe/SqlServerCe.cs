// Stand-in for SQL Server Compact's System.Data.SqlServerCe: the few members the table adapters of
// ValvaTix.PDA_CE.Database use, handing the work to SQLite through Mono.Data.Sqlite. The types derive
// from the System.Data.Common bases so DbDataAdapter.Fill/Update drive them; the Sqlite classes are
// sealed, so the connection and the command wrap them. Members the bases force but nothing calls
// throw NotSupportedException.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        internal readonly SqliteConnection Sqlite = new SqliteConnection();
        private string connectionString;
        private string file;

        /// <summary>
        /// Takes "Data Source =file:/dir\AguasDatabase.sdf;" as the adapters build it from the
        /// assembly's CodeBase, and opens the local file /dir/AguasDatabase.sdf.
        /// </summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                // Only the text after the first '=' is kept as the file path and any other keyword
                // is ignored, where SQL Server Compact parses every key/value pair.
                string source = value.Substring(value.IndexOf('=') + 1).Trim().TrimEnd(';').Trim();
                if (source.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    source = source.Substring("file:".Length);
                }
                file = source.Replace('\\', '/');
                Sqlite.ConnectionString = new SqliteConnectionStringBuilder { DataSource = file }.ConnectionString;
            }
        }

        public override ConnectionState State { get { return Sqlite.State; } }
        public override string Database { get { return Sqlite.Database; } }
        public override string DataSource { get { return file; } }
        public override string ServerVersion { get { return Sqlite.ServerVersion; } }

        /// <summary>
        /// A database file that does not exist yet is created with the schema in AguasDatabase.sql,
        /// the file beside it.
        /// </summary>
        public override void Open()
        {
            if (File.Exists(file))
            {
                Sqlite.Open();
                return;
            }
            // A missing file is created here from AguasDatabase.sql beside it, where SQL Server
            // Compact throws when the database file does not exist.
            string schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), "AguasDatabase.sql"));
            Sqlite.Open();
            try
            {
                using (SqliteCommand create = new SqliteCommand(schema, Sqlite))
                {
                    create.ExecuteNonQuery();
                }
            }
            catch
            {
                Sqlite.Close();
                File.Delete(file);
                throw;
            }
        }

        public override void Close() { Sqlite.Close(); }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        /// <summary>
        /// Throws, where SQL Server Compact starts a transaction.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
        /// <summary>
        /// Throws, where SQL Server Compact returns a new SqlCeCommand bound to this connection.
        /// </summary>
        protected override DbCommand CreateDbCommand() { throw new NotSupportedException(); }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public new SqlCeConnection Connection { get; set; }
        public new SqlCeParameterCollection Parameters { get { return parameters; } }
        public override string CommandText { get; set; }
        public override CommandType CommandType { get; set; }
        public override int CommandTimeout { get; set; }
        public override bool DesignTimeVisible { get; set; }
        /// <summary>None: DbDataAdapter.Update then runs ExecuteNonQuery and counts the rows it changed.</summary>
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (SqlCeConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite())
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows are read into memory so the Sqlite command and reader are finished before the
        /// caller closes the connection.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // The behavior argument is ignored, so CommandBehavior.CloseConnection leaves the
            // connection open, unlike SQL Server Compact.
            DataTable result = new DataTable();
            using (SqliteCommand command = ToSqlite())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                result.Load(reader);
            }
            return result.CreateDataReader();
        }

        private SqliteCommand ToSqlite()
        {
            SqliteCommand command = new SqliteCommand(CommandText, Connection.Sqlite);
            foreach (SqlCeParameter parameter in parameters)
            {
                command.Parameters.Add(parameter.ToSqlite());
            }
            return command;
        }

        /// <summary>
        /// Throws, where SQL Server Compact returns the first column of the first row.
        /// </summary>
        public override object ExecuteScalar() { throw new NotSupportedException(); }
        public override void Cancel() { throw new NotSupportedException(); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqlCeParameter(); }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        private DbType? dbType;

        /// <summary>Left unset, SQLite stores the value by its own type.</summary>
        public override DbType DbType { get { return dbType ?? DbType.String; } set { dbType = value; } }
        public override void ResetDbType() { dbType = null; }
        public override string ParameterName { get; set; }
        public override object Value { get; set; }
        public override bool IsNullable { get; set; }
        public override string SourceColumn { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override int Size { get; set; }
        public override bool SourceColumnNullMapping { get; set; }

        internal SqliteParameter ToSqlite()
        {
            SqliteParameter parameter = new SqliteParameter(ParameterName, Value ?? DBNull.Value);
            if (dbType.HasValue)
            {
                parameter.DbType = dbType.Value;
            }
            return parameter;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public SqlCeParameter Add(SqlCeParameter value)
        {
            items.Add(value);
            return value;
        }

        public override int Add(object value) { items.Add((SqlCeParameter)value); return items.Count - 1; }
        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return items[index]; }
        protected override void SetParameter(int index, DbParameter value) { items[index] = (SqlCeParameter)value; }
        public override int IndexOf(string parameterName) { return items.FindIndex(p => p.ParameterName == parameterName); }
        protected override DbParameter GetParameter(string parameterName) { return items[IndexOf(parameterName)]; }
        protected override void SetParameter(string parameterName, DbParameter value) { items[IndexOf(parameterName)] = (SqlCeParameter)value; }
        public override int IndexOf(object value) { return items.IndexOf(value as SqlCeParameter); }
        public override bool Contains(object value) { return IndexOf(value) >= 0; }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void Clear() { items.Clear(); }
        /// <summary>
        /// These members throw, where the SQL Server Compact collection supports them.
        /// </summary>
        public override void AddRange(Array values) { throw new NotSupportedException(); }
        public override void CopyTo(Array array, int index) { throw new NotSupportedException(); }
        public override void Insert(int index, object value) { throw new NotSupportedException(); }
        public override void Remove(object value) { throw new NotSupportedException(); }
        public override void RemoveAt(int index) { throw new NotSupportedException(); }
        public override void RemoveAt(string parameterName) { throw new NotSupportedException(); }
    }

    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public new SqlCeCommand SelectCommand { get { return (SqlCeCommand)base.SelectCommand; } set { base.SelectCommand = value; } }
        public new SqlCeCommand InsertCommand { get { return (SqlCeCommand)base.InsertCommand; } set { base.InsertCommand = value; } }
        public new SqlCeCommand UpdateCommand { get { return (SqlCeCommand)base.UpdateCommand; } set { base.UpdateCommand = value; } }
        public new SqlCeCommand DeleteCommand { get { return (SqlCeCommand)base.DeleteCommand; } set { base.DeleteCommand = value; } }
    }
}
