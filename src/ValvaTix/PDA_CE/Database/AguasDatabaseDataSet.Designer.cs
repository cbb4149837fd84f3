#pragma warning disable 1591

namespace ValvaTix.PDA_CE.Database {
    using System;
    using System.Data;

    /// <summary>
    ///Typed DataSet of the PDA database: one table per database table, one property per column.
    ///Row properties read the column by name, so copies made by Clone/GetChanges work alike and a
    ///getter on a Deleted row throws DeletedRowInaccessibleException.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AguasDatabaseDataSet : DataSet {

        public AguasDatabaseDataSet() {
            this.DataSetName = "AguasDatabaseDataSet";
            this.Tables.Add(new ContadorDataTable());
            this.Tables.Add(new LecturaActualDataTable());
            this.Tables.Add(new OperarioDataTable());
            this.Tables.Add(new RutaDataTable());
            this.Tables.Add(new OrdenRutaDataTable());
        }

        /// <summary>
        ///Names the table, adds the columns given as name/type pairs and sets the primary key.
        ///</summary>
        private static void InitTable(DataTable table, string name, string[] key, params object[] columns) {
            table.TableName = name;
            for (int i = 0; i < columns.Length; i += 2) {
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
            DataColumn[] primaryKey = new DataColumn[key.Length];
            for (int i = 0; i < key.Length; i++) {
                primaryKey[i] = table.Columns[key[i]];
            }
            table.PrimaryKey = primaryKey;
        }

        public partial class ContadorDataTable : DataTable {
            public ContadorDataTable() {
                InitTable(this, "Contador", new string[] { "NumContador" },
                    "NumContador", typeof(int), "Abonado", typeof(string), "Direccion", typeof(string),
                    "M3UltimaLectura", typeof(int), "FechaUltimaLectura", typeof(DateTime), "PrevConsumo", typeof(int),
                    "EstimadorMenor", typeof(int), "EstimadorMayor", typeof(int), "fk_lecturaActual", typeof(int),
                    "NumSerie", typeof(string), "IndicadorConsBajo", typeof(int), "IndicadorConsAlto", typeof(int));
            }
            public int Count { get { return this.Rows.Count; } }
            public ContadorRow this[int index] { get { return (ContadorRow)this.Rows[index]; } }
            public ContadorRow FindByNumContador(int NumContador) { return (ContadorRow)this.Rows.Find(NumContador); }
            public ContadorRow NewContadorRow() { return (ContadorRow)this.NewRow(); }
            public void AddContadorRow(ContadorRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContadorRow(builder); }
            protected override Type GetRowType() { return typeof(ContadorRow); }
        }

        public partial class LecturaActualDataTable : DataTable {
            public LecturaActualDataTable() {
                InitTable(this, "LecturaActual", new string[] { "id_lecturaActual" },
                    "id_lecturaActual", typeof(int), "M3Lectura", typeof(int), "FechaLectura", typeof(DateTime),
                    "CodigoIncidencia", typeof(int), "TextoIncidencia", typeof(string));
            }
            public int Count { get { return this.Rows.Count; } }
            public LecturaActualRow this[int index] { get { return (LecturaActualRow)this.Rows[index]; } }
            public LecturaActualRow FindByid_lecturaActual(int id_lecturaActual) { return (LecturaActualRow)this.Rows.Find(id_lecturaActual); }
            public LecturaActualRow NewLecturaActualRow() { return (LecturaActualRow)this.NewRow(); }
            public void AddLecturaActualRow(LecturaActualRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LecturaActualRow(builder); }
            protected override Type GetRowType() { return typeof(LecturaActualRow); }
        }

        public partial class OperarioDataTable : DataTable {
            public OperarioDataTable() {
                InitTable(this, "Operario", new string[] { "login" },
                    "login", typeof(string), "password", typeof(string), "nombre", typeof(string));
            }
            public int Count { get { return this.Rows.Count; } }
            public OperarioRow this[int index] { get { return (OperarioRow)this.Rows[index]; } }
            public OperarioRow FindBylogin(string login) { return (OperarioRow)this.Rows.Find(login); }
            public OperarioRow NewOperarioRow() { return (OperarioRow)this.NewRow(); }
            public void AddOperarioRow(OperarioRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OperarioRow(builder); }
            protected override Type GetRowType() { return typeof(OperarioRow); }
        }

        public partial class RutaDataTable : DataTable {
            public RutaDataTable() {
                InitTable(this, "Ruta", new string[] { "CodRuta" },
                    "CodRuta", typeof(int), "Nombre", typeof(string));
            }
            public int Count { get { return this.Rows.Count; } }
            public RutaRow this[int index] { get { return (RutaRow)this.Rows[index]; } }
            public RutaRow FindByCodRuta(int CodRuta) { return (RutaRow)this.Rows.Find(CodRuta); }
            public RutaRow NewRutaRow() { return (RutaRow)this.NewRow(); }
            public void AddRutaRow(RutaRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new RutaRow(builder); }
            protected override Type GetRowType() { return typeof(RutaRow); }
        }

        public partial class OrdenRutaDataTable : DataTable {
            public OrdenRutaDataTable() {
                InitTable(this, "OrdenRuta", new string[] { "fk_Contador", "fk_Ruta" },
                    "orden", typeof(int), "fk_Contador", typeof(int), "fk_Ruta", typeof(int));
            }
            public int Count { get { return this.Rows.Count; } }
            public OrdenRutaRow this[int index] { get { return (OrdenRutaRow)this.Rows[index]; } }
            public OrdenRutaRow FindByfk_Contadorfk_Ruta(int fk_Contador, int fk_Ruta) {
                return (OrdenRutaRow)this.Rows.Find(new object[] { fk_Contador, fk_Ruta });
            }
            public OrdenRutaRow NewOrdenRutaRow() { return (OrdenRutaRow)this.NewRow(); }
            public void AddOrdenRutaRow(OrdenRutaRow row) { this.Rows.Add(row); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OrdenRutaRow(builder); }
            protected override Type GetRowType() { return typeof(OrdenRutaRow); }
        }

        public partial class ContadorRow : DataRow {
            internal ContadorRow(DataRowBuilder builder) : base(builder) { }
            public int NumContador { get { return (int)this["NumContador"]; } set { this["NumContador"] = value; } }
            public string Abonado { get { return (string)this["Abonado"]; } set { this["Abonado"] = value; } }
            public string Direccion { get { return (string)this["Direccion"]; } set { this["Direccion"] = value; } }
            public int M3UltimaLectura { get { return (int)this["M3UltimaLectura"]; } set { this["M3UltimaLectura"] = value; } }
            public DateTime FechaUltimaLectura { get { return (DateTime)this["FechaUltimaLectura"]; } set { this["FechaUltimaLectura"] = value; } }
            public int PrevConsumo { get { return (int)this["PrevConsumo"]; } set { this["PrevConsumo"] = value; } }
            public int EstimadorMenor { get { return (int)this["EstimadorMenor"]; } set { this["EstimadorMenor"] = value; } }
            public int EstimadorMayor { get { return (int)this["EstimadorMayor"]; } set { this["EstimadorMayor"] = value; } }
            public int fk_lecturaActual { get { return (int)this["fk_lecturaActual"]; } set { this["fk_lecturaActual"] = value; } }
            public string NumSerie { get { return (string)this["NumSerie"]; } set { this["NumSerie"] = value; } }
            public int IndicadorConsBajo { get { return (int)this["IndicadorConsBajo"]; } set { this["IndicadorConsBajo"] = value; } }
            public int IndicadorConsAlto { get { return (int)this["IndicadorConsAlto"]; } set { this["IndicadorConsAlto"] = value; } }
        }

        public partial class LecturaActualRow : DataRow {
            internal LecturaActualRow(DataRowBuilder builder) : base(builder) { }
            public int id_lecturaActual { get { return (int)this["id_lecturaActual"]; } set { this["id_lecturaActual"] = value; } }
            public int M3Lectura { get { return (int)this["M3Lectura"]; } set { this["M3Lectura"] = value; } }
            public DateTime FechaLectura { get { return (DateTime)this["FechaLectura"]; } set { this["FechaLectura"] = value; } }
            public int CodigoIncidencia { get { return (int)this["CodigoIncidencia"]; } set { this["CodigoIncidencia"] = value; } }
            public string TextoIncidencia { get { return (string)this["TextoIncidencia"]; } set { this["TextoIncidencia"] = value; } }
        }

        public partial class OperarioRow : DataRow {
            internal OperarioRow(DataRowBuilder builder) : base(builder) { }
            public string login { get { return (string)this["login"]; } set { this["login"] = value; } }
            public string password { get { return (string)this["password"]; } set { this["password"] = value; } }
            public string nombre { get { return (string)this["nombre"]; } set { this["nombre"] = value; } }
        }

        public partial class RutaRow : DataRow {
            internal RutaRow(DataRowBuilder builder) : base(builder) { }
            public int CodRuta { get { return (int)this["CodRuta"]; } set { this["CodRuta"] = value; } }
            public string Nombre { get { return (string)this["Nombre"]; } set { this["Nombre"] = value; } }
        }

        public partial class OrdenRutaRow : DataRow {
            internal OrdenRutaRow(DataRowBuilder builder) : base(builder) { }
            public int orden { get { return (int)this["orden"]; } set { this["orden"] = value; } }
            public int fk_Contador { get { return (int)this["fk_Contador"]; } set { this["fk_Contador"] = value; } }
            public int fk_Ruta { get { return (int)this["fk_Ruta"]; } set { this["fk_Ruta"] = value; } }
        }
    }
}

#pragma warning restore 1591
