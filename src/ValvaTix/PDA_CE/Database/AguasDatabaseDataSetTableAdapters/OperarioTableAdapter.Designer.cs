#pragma warning disable 1591

namespace ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters {
    using System.Data;
    using System.Data.SqlServerCe;

    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    public partial class OperarioTableAdapter : global::System.ComponentModel.Component {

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
            tableMapping.DataSetTable = "Operario";
            tableMapping.ColumnMappings.Add("login", "login");
            tableMapping.ColumnMappings.Add("password", "password");
            tableMapping.ColumnMappings.Add("nombre", "nombre");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new SqlCeCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [Operario] WHERE (([login] = @p1))";
            this._adapter.DeleteCommand.CommandType = CommandType.Text;
            this._adapter.DeleteCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", IsNullable = true, SourceColumn = "login", SourceVersion = DataRowVersion.Original });
            this._adapter.InsertCommand = new SqlCeCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [Operario] ([login], [password], [nombre]) VALUES (@p1, @p2, @p3)";
            this._adapter.InsertCommand.CommandType = CommandType.Text;
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", IsNullable = true, SourceColumn = "login" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p2", IsNullable = true, SourceColumn = "password" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p3", IsNullable = true, SourceColumn = "nombre" });
            this._adapter.UpdateCommand = new SqlCeCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = "UPDATE [Operario] SET [login] = @p1, [password] = @p2, [nombre] = @p3 WHERE (([login] = @p4))";
            this._adapter.UpdateCommand.CommandType = CommandType.Text;
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", IsNullable = true, SourceColumn = "login" });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p2", IsNullable = true, SourceColumn = "password" });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p3", IsNullable = true, SourceColumn = "nombre" });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p4", IsNullable = true, SourceColumn = "login", SourceVersion = DataRowVersion.Original });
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
            this._commandCollection[0].CommandText = "SELECT [login], [password], [nombre] FROM [Operario]";
            this._commandCollection[0].CommandType = CommandType.Text;
        }

        public virtual AguasDatabaseDataSet.OperarioDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            AguasDatabaseDataSet.OperarioDataTable dataTable = new AguasDatabaseDataSet.OperarioDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        public virtual int Update(AguasDatabaseDataSet.OperarioDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }
    }
}

#pragma warning restore 1591
