#pragma warning disable 1591

namespace ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters {
    using System.Data;
    using System.Data.SqlServerCe;

    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.DataObjectAttribute(true)]
    public partial class OrdenRutaTableAdapter : global::System.ComponentModel.Component {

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
            tableMapping.DataSetTable = "OrdenRuta";
            tableMapping.ColumnMappings.Add("orden", "orden");
            tableMapping.ColumnMappings.Add("fk_Contador", "fk_Contador");
            tableMapping.ColumnMappings.Add("fk_Ruta", "fk_Ruta");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new SqlCeCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM [OrdenRuta] WHERE (([fk_Contador] = @p1) AND ([fk_Ruta] = @p2))";
            this._adapter.DeleteCommand.CommandType = CommandType.Text;
            this._adapter.DeleteCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Contador", SourceVersion = DataRowVersion.Original });
            this._adapter.DeleteCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p2", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Ruta", SourceVersion = DataRowVersion.Original });
            this._adapter.InsertCommand = new SqlCeCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO [OrdenRuta] ([orden], [fk_Contador], [fk_Ruta]) VALUES (@p1, @p2, @p3)";
            this._adapter.InsertCommand.CommandType = CommandType.Text;
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", DbType = DbType.Int32, IsNullable = true, SourceColumn = "orden" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p2", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Contador" });
            this._adapter.InsertCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p3", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Ruta" });
            this._adapter.UpdateCommand = new SqlCeCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = "UPDATE [OrdenRuta] SET [orden] = @p1, [fk_Contador] = @p2, [fk_Ruta] = @p3 WHERE (([fk_Contador] = @p4) AND ([fk_Ruta] = @p5))";
            this._adapter.UpdateCommand.CommandType = CommandType.Text;
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p1", DbType = DbType.Int32, IsNullable = true, SourceColumn = "orden" });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p2", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Contador" });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p3", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Ruta" });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p4", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Contador", SourceVersion = DataRowVersion.Original });
            this._adapter.UpdateCommand.Parameters.Add(new SqlCeParameter { ParameterName = "@p5", DbType = DbType.Int32, IsNullable = true, SourceColumn = "fk_Ruta", SourceVersion = DataRowVersion.Original });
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
            this._commandCollection[0].CommandText = "SELECT [orden], [fk_Contador], [fk_Ruta] FROM [OrdenRuta]";
            this._commandCollection[0].CommandType = CommandType.Text;
        }

        public virtual AguasDatabaseDataSet.OrdenRutaDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            AguasDatabaseDataSet.OrdenRutaDataTable dataTable = new AguasDatabaseDataSet.OrdenRutaDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        public virtual int Update(AguasDatabaseDataSet.OrdenRutaDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }
    }
}

#pragma warning restore 1591
