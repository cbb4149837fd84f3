#pragma warning disable 1591

namespace ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters {
    using System.Data;
    using System.Data.SqlServerCe;

    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    public partial class LecturaActualTableAdapter : global::System.ComponentModel.Component {

        private SqlCeDataAdapter _adapter;

        private SqlCeConnection _connection;

        private SqlCeCommand[] _commandCollection;

        private SqlCeDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }

        internal SqlCeConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
        }

        protected SqlCeCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }

        private void InitAdapter() {
            this._adapter = new SqlCeDataAdapter();
            global::System.Data.Common.DataTableMapping tableMapping = new global::System.Data.Common.DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "LecturaActual";
            tableMapping.ColumnMappings.Add("id_lecturaActual", "id_lecturaActual");
            tableMapping.ColumnMappings.Add("M3Lectura", "M3Lectura");
            tableMapping.ColumnMappings.Add("FechaLectura", "FechaLectura");
            tableMapping.ColumnMappings.Add("CodigoIncidencia", "CodigoIncidencia");
            tableMapping.ColumnMappings.Add("TextoIncidencia", "TextoIncidencia");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new SqlCeCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [LecturaActual] WHERE (([id_lecturaActual] = @p1))";
            this._adapter.DeleteCommand.CommandType = CommandType.Text;
            this._adapter.DeleteCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", DbType = DbType.Int32, IsNullable = true, SourceColumn = "id_lecturaActual", SourceVersion = DataRowVersion.Original });
            this._adapter.InsertCommand = new SqlCeCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [LecturaActual] ([id_lecturaActual], [M3Lectura], [FechaLectura], [CodigoIncidencia], [TextoIncidencia]) VALUES (@p1, @p2, @p3, @p4, @p5)";
            this._adapter.InsertCommand.CommandType = CommandType.Text;
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", DbType = DbType.Int32, IsNullable = true, SourceColumn = "id_lecturaActual" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p2", DbType = DbType.Int32, IsNullable = true, SourceColumn = "M3Lectura" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p3", DbType = DbType.DateTime, IsNullable = true, SourceColumn = "FechaLectura" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p4", DbType = DbType.Int32, IsNullable = true, SourceColumn = "CodigoIncidencia" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p5", IsNullable = true, SourceColumn = "TextoIncidencia" });
        }

        private void InitConnection() {
            this._connection = new global::System.Data.SqlServerCe.SqlCeConnection();
            this._connection.ConnectionString = ("Data Source =" 
                        + (global::System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\AguasDatabase.sdf;"));
        }

        private void InitCommandCollection() {
            this._commandCollection = new SqlCeCommand[1];
            this._commandCollection[0] = new SqlCeCommand();
            this._commandCollection[0].Connection = this.Connection;
            // In id order: DataManager takes the last row's id as the last one given.
            this._commandCollection[0].CommandText = "SELECT [id_lecturaActual], [M3Lectura], [FechaLectura], [CodigoIncidencia], [TextoIncidencia] FROM [LecturaActual] ORDER BY [id_lecturaActual]";
            this._commandCollection[0].CommandType = CommandType.Text;
        }

        public virtual AguasDatabaseDataSet.LecturaActualDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            AguasDatabaseDataSet.LecturaActualDataTable dataTable = new AguasDatabaseDataSet.LecturaActualDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        public virtual int Delete(int p1) {
            this.Adapter.DeleteCommand.Parameters[0].Value = p1;
            return ExecuteNonQuery(this.Adapter.DeleteCommand);
        }

        public virtual int Insert(int p1, int? p2, global::System.DateTime? p3, int? p4, string p5) {
            SqlCeParameterCollection parameters = this.Adapter.InsertCommand.Parameters;
            parameters[0].Value = p1;
            parameters[1].Value = p2.HasValue ? (object)p2.Value : global::System.DBNull.Value;
            parameters[2].Value = p3.HasValue ? (object)p3.Value : global::System.DBNull.Value;
            parameters[3].Value = p4.HasValue ? (object)p4.Value : global::System.DBNull.Value;
            parameters[4].Value = (object)p5 ?? global::System.DBNull.Value;
            return ExecuteNonQuery(this.Adapter.InsertCommand);
        }

        /// <summary>
        ///Runs the command, opening the connection for it when it is closed and closing it again after.
        ///</summary>
        private static int ExecuteNonQuery(SqlCeCommand command) {
            ConnectionState previousConnectionState = command.Connection.State;
            if (((command.Connection.State & ConnectionState.Open) != ConnectionState.Open)) {
                command.Connection.Open();
            }
            try {
                return command.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == ConnectionState.Closed)) {
                    command.Connection.Close();
                }
            }
        }
    }
}

#pragma warning restore 1591
