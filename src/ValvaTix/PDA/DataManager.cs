/*
 * Keeps in-memory copies of the meter, reading, operator, route and route-order tables. Each table
 * is loaded on first access through a table adapter that is also created on first use. Callers add
 * and edit rows in memory, then write them with the Update…Table methods or drop them with the
 * Reject…Changes methods. Readings work differently: InsertLectura numbers each new reading itself
 * from lastLecturaInsertedID and writes it, together with its meter, straight to the database.
 * Route and route-order changes are passed to Program.ManagerRoute before they are written, and a
 * map of which meters belong to some route is kept next to the route-order table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Data;
using Database = ValvaTix.PDA_CE.Database;

namespace ValvaTix.PDA
{
    public class DataManager
    {
        /// <summary>
        /// Id given to the most recent reading, or -1 while unknown. The LecturaActualTable getter
        /// and InsertLectura seed it from the last row of the reading table, and InsertLectura then
        /// increments it for each new reading. For example, a last row id of 41 makes the next
        /// reading 42, and an empty table makes it 1.
        /// </summary>
        private int lastLecturaInsertedID = -1;

        /// <summary>
        /// Key: id_contador. Value: true. Indica que el contador está en alguna ruta.
        /// </summary>
        private Dictionary<int, bool> contadoresInSomeRoute = new Dictionary<int,bool>();



        #region Variables para el TableAdapter y el DataSet

        /// <summary>
        /// Adapters stay null until their TableAdapter property first runs. The Refresh methods
        /// read these fields directly, so they depend on the properties having run, which
        /// CreateAndInitialize ensures.
        /// </summary>
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.ContadorTableAdapter contadorTableAdapter;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.LecturaActualTableAdapter lecturaTableAdapter;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.OperarioTableAdapter operarioTableAdapter;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.RutaTableAdapter rutaTableAdapter;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.OrdenRutaTableAdapter ordenRutaTableAdapter;

        /// <summary>
        /// Tables stay null until their property first loads them. Pending row additions, edits and
        /// deletions live here until an Update…Table call writes them or a Reject…Changes call
        /// drops them.
        /// </summary>
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorDataTable contadorTable;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.LecturaActualDataTable lecturaActualTable;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OperarioDataTable operarioTable;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.RutaDataTable rutaTable;
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaDataTable ordenRutaTable;



        /// <summary>
        /// Created on first use and reused afterwards; the four adapter properties below follow the
        /// same pattern.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.ContadorTableAdapter TableAdapterContador
        {
            get 
            {
                if (contadorTableAdapter == null)
                {
                    contadorTableAdapter = new ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.ContadorTableAdapter();
                }
                return contadorTableAdapter;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.LecturaActualTableAdapter TableAdapterLectura
        {
            get
            {
                if (lecturaTableAdapter == null)
                {
                    lecturaTableAdapter = new ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.LecturaActualTableAdapter();
                }
                return lecturaTableAdapter;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.OperarioTableAdapter TableAdapterOperario
        {
            get 
            {
                if (operarioTableAdapter == null)
                {
                    operarioTableAdapter = new ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.OperarioTableAdapter();
                }
                return operarioTableAdapter;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.RutaTableAdapter TableAdapterRuta
        {
            get
            {
                if (rutaTableAdapter == null)
                {
                    rutaTableAdapter = new ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.RutaTableAdapter();
                }
                return rutaTableAdapter;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.OrdenRutaTableAdapter TableAdapterOrdenRuta
        {
            get
            {
                if (ordenRutaTableAdapter == null)
                {
                    ordenRutaTableAdapter = new ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters.OrdenRutaTableAdapter();
                }
                return ordenRutaTableAdapter;
            }
        }

        /// <summary>
        /// Loads the table from the database once. If loading throws, an empty table is kept
        /// instead, so the failure looks like an empty meter list and later accesses do not retry
        /// it; only RefreshContador reloads it.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorDataTable ContadorTable 
        {
            get 
            {
                if (contadorTable == null)
                {
                    try
                    {
                        contadorTable = TableAdapterContador.GetData();
                    }
                    catch
                    {
                        contadorTable = new Database.AguasDatabaseDataSet.ContadorDataTable();
                    }
                }
                return contadorTable;
            }
        }

        /// <summary>
        /// Same load-once fallback as ContadorTable, plus seeding of the reading counter.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.LecturaActualDataTable LecturaActualTable
        {
            get
            {
                if (lecturaActualTable == null)
                {
                    try
                    {
                        lecturaActualTable = TableAdapterLectura.GetData();
                    }
                    catch
                    {
                        lecturaActualTable = new Database.AguasDatabaseDataSet.LecturaActualDataTable();
                    }
                }

                // Runs on every access while the counter is still -1, so the first access after
                // loading seeds it from the loaded rows.
                if (lastLecturaInsertedID == -1)
                {
                    lastLecturaInsertedID = GetLastInsertedLecturaActualID();
                }

                return lecturaActualTable;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OperarioDataTable OperarioTable
        {
            get
            {
                if (operarioTable == null)
                {
                    try
                    {
                        operarioTable = TableAdapterOperario.GetData();
                    }
                    catch
                    {
                        operarioTable = new Database.AguasDatabaseDataSet.OperarioDataTable();
                    }

                    // An empty operator table gets one row added in memory. InsertOperario reads
                    // OperarioTable again, but the field is already set at this point, so the
                    // getter returns it instead of reloading. The row reaches the database only
                    // when UpdateOperarioTable runs.
                    if (operarioTable.Count <= 0)
                    {
                        InsertOperario("987", "password", "nombre");
                    }
                }
                return operarioTable;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.RutaDataTable RutaTable 
        {
            get
            {
                if (rutaTable == null)
                {
                    try
                    {
                        rutaTable = TableAdapterRuta.GetData();
                    }
                    catch
                    {
                        rutaTable = new Database.AguasDatabaseDataSet.RutaDataTable();
                    }
                }
                return rutaTable;
            }
        }

        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaDataTable OrdenRutaTable
        {
            get
            {
                if (ordenRutaTable == null)
                {
                    try
                    {
                        ordenRutaTable = TableAdapterOrdenRuta.GetData();
                    }
                    catch
                    {
                        ordenRutaTable = new Database.AguasDatabaseDataSet.OrdenRutaDataTable();
                    }

                    // The route membership map is filled only on this first load. RefreshOrdenRuta
                    // replaces the table without refilling the map. UpdateOrdenRutaTable marks the
                    // meters of added route orders and unmarks those left without one.
                    FillContadoresInSomeRoute();
                }
                return ordenRutaTable;
            }
        }


        #endregion

        #region Get Utils

        /// <summary>
        /// Scans the rows in order and returns the first route-order row whose meter and position
        /// both match, for example contador 7 with orden 3. Returns null when the table is empty,
        /// when nothing matches, or when reading a row throws.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaRow GetOrdenRutaByContadorOrden(int contador, int orden)
        {
            if (OrdenRutaTable == null || OrdenRutaTable.Count <= 0) 
            {
                return null;
            }
            ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaRow row = null;
            for (int i = 0; i < OrdenRutaTable.Count; i++)
            {
                try
                {
                    row = OrdenRutaTable[i];
                    if (row.fk_Contador == contador && row.orden == orden)
                    {
                        return row;
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the id of the last row in table order, not a maximum over all rows. An empty table
        /// or any exception gives 0, which makes the next inserted reading id 1.
        /// </summary>
        private int GetLastInsertedLecturaActualID()
        {
            try
            {
                if (lecturaActualTable.Count <= 0)
                {
                    return 0;
                }
                else
                {
                    return lecturaActualTable[lecturaActualTable.Count - 1].id_lecturaActual;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Answers from the membership map only, without reading OrdenRutaTable, so the map must
        /// already have been filled by the OrdenRutaTable getter. A meter missing from the map
        /// counts as not in any route.
        /// </summary>
        public bool ContadorIsInSomeRoute(int contadorID)
        {
            try
            {
                if (contadoresInSomeRoute.ContainsKey(contadorID)) 
                {
                    return contadoresInSomeRoute[contadorID];
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Insert Utils

        /// <summary>
        /// Unlike the other Insert methods, this writes the reading and its meter straight to the
        /// database. The in-memory reading row is accepted, and the meter row is pointed at the new
        /// reading with its volume and date. The route manager is told the meter was measured, and
        /// then only that meter row is written and accepted. The new row is returned.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.LecturaActualRow InsertLectura(int contadorID, int m3, DateTime dateTime, int codInc, string textInc)
        {
            // A value of -1 means no table load has seeded the counter yet, so the reading table
            // is reloaded from the database to seed it.
            if (lastLecturaInsertedID == -1) 
            {
                RefreshLecturaActual();//esto seria el unico refresh que hay q hacer. los demás objetos son lo suficientemente peques para q puedan cargarse enteros
                lastLecturaInsertedID = GetLastInsertedLecturaActualID();
            }

            // Incremented before the meter check, so a refused reading still uses up an id.
            lastLecturaInsertedID++;


            ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.LecturaActualRow newLecturaActualRow = null;
            try
            {  
                // The meter is looked up first: a reading of an unknown meter is refused before
                // anything is written.
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow contadorRow = ContadorTable.FindByNumContador(contadorID);
                if (contadorRow == null)
                    throw new ArgumentException("Contador " + contadorID + " no encontrado");

                // The reading goes to the database before anything in memory changes. If this
                // insert throws, neither the reading table nor the meter row has been touched.
                TableAdapterLectura.Insert(lastLecturaInsertedID, m3, dateTime, codInc, textInc);

                newLecturaActualRow = lecturaActualTable.NewLecturaActualRow();

                newLecturaActualRow.BeginEdit();
                    newLecturaActualRow.id_lecturaActual = lastLecturaInsertedID; 
                    
                    newLecturaActualRow.M3Lectura = m3;
                    newLecturaActualRow.FechaLectura = dateTime;
                    newLecturaActualRow.CodigoIncidencia = codInc;
                    newLecturaActualRow.TextoIncidencia = textInc;
                newLecturaActualRow.EndEdit();
                
                //actualizo la tabla de contadores indicando la correspondiente lectura actual
                contadorRow.BeginEdit();
                    //para q la lectura actual corresponda con el contador
                    contadorRow.fk_lecturaActual = newLecturaActualRow.id_lecturaActual;
                    contadorRow.M3UltimaLectura = m3;
                    contadorRow.FechaUltimaLectura = dateTime; 
                contadorRow.EndEdit();


                // Called after the meter row holds the new reading values but before they are
                // written, so the route manager sees the updated row.
                if (Program.ManagerRoute != null)
                {
                    Program.ManagerRoute.ContadorMeasured(contadorRow);
                }
                
                //actualizo las tablas
                lecturaActualTable.AddLecturaActualRow(newLecturaActualRow);
                // Accepting makes the added row Unchanged, so it is not left pending as an
                // addition that the Insert above has already made in the database.
                lecturaActualTable.AcceptChanges();

                // Only this meter row is sent to the database and accepted; edits pending on other
                // meter rows stay pending until UpdateContadorTable writes them.
                TableAdapterContador.Update(contadorRow);
                contadorRow.AcceptChanges();
                
                               
                    
            }
            catch (Exception ex) 
            {
                throw ex;
            }         


            return newLecturaActualRow;
        }

        /// <summary>
        /// Adds the meter in memory only; UpdateContadorTable writes it. An fk_lecturaActual of -1
        /// is what IsContadorAlreadyMeasured reads as not measured. NumContador is the key used by
        /// FindByNumContador, so adding a number that is already present throws a constraint error,
        /// which is rethrown.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow InsertContador(int NumContador, string Direccion, string Abonado,
            int M3UltimaLectura, DateTime FechaUltimaLectura, int PrevConsumo, int EstimadorMayor, int EstimadorMenor, String NumSerie,
            int IndicadorConsAlto, int IndicadorConsBajo)
        {
            try 
            {
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow newContadorRow = ContadorTable.NewContadorRow();
                newContadorRow.BeginEdit();

                newContadorRow.NumContador = NumContador;
                newContadorRow.M3UltimaLectura = M3UltimaLectura;
                newContadorRow.FechaUltimaLectura = FechaUltimaLectura;
                newContadorRow.fk_lecturaActual = -1;//no hay lectura actual
                newContadorRow.Direccion = Direccion;
                newContadorRow.Abonado = Abonado;
        
                newContadorRow.EstimadorMayor = EstimadorMayor;
                newContadorRow.EstimadorMenor = EstimadorMenor;
                newContadorRow.PrevConsumo = PrevConsumo;
                newContadorRow.NumSerie = NumSerie;
                newContadorRow.IndicadorConsAlto = IndicadorConsAlto;
                newContadorRow.IndicadorConsBajo = IndicadorConsBajo;

                newContadorRow.EndEdit();
                
                ContadorTable.AddContadorRow(newContadorRow);
                






                return newContadorRow;
            }
            catch (Exception ex)
            {
                throw ex;
            }    
               
        }

        
        /// <summary>
        /// Adds the operator in memory only; UpdateOperarioTable writes it. login is the key
        /// UpdateOperario looks rows up by, so a duplicate login makes the add throw.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OperarioRow InsertOperario(string login, string password, string nombre)
        {
            try
            {
                Database.AguasDatabaseDataSet.OperarioRow newOperarioRow = OperarioTable.NewOperarioRow();

                newOperarioRow.BeginEdit();

                newOperarioRow.login = login;
                newOperarioRow.password = password;
                newOperarioRow.nombre = nombre;
                newOperarioRow.EndEdit();

                OperarioTable.AddOperarioRow(newOperarioRow);

                return newOperarioRow;
            }
            catch (Exception ex)
            {
                throw ex;
            }    
        }

        /// <summary>
        /// Adds the route in memory only. UpdateRutaTable later passes its code to the route
        /// manager through AddNewRoute and then writes it.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.RutaRow InsertRuta(String nombre, int codRuta)
        {
            try
            {
                Database.AguasDatabaseDataSet.RutaRow newRutaRow = RutaTable.NewRutaRow();

                newRutaRow.BeginEdit();

                newRutaRow.Nombre = nombre;
                newRutaRow.CodRuta = codRuta;

                newRutaRow.EndEdit();

                RutaTable.AddRutaRow(newRutaRow);

                return newRutaRow;
            }
            catch (Exception ex)
            {
                throw ex;
            }    
        }

        /// <summary>
        /// Adds the route order in memory only. The membership map is not marked here:
        /// UpdateOrdenRutaTable marks the meter when it writes the row, so until then
        /// ContadorIsInSomeRoute reports this meter only if another route order already holds it.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaRow InsertOrdenRuta(int orden, int contador, int ruta)
        {
            try
            {
                Database.AguasDatabaseDataSet.OrdenRutaRow newOrdenRutaRow = OrdenRutaTable.NewOrdenRutaRow();

                newOrdenRutaRow.BeginEdit();

                newOrdenRutaRow.orden = orden;
                newOrdenRutaRow.fk_Contador = contador;
                newOrdenRutaRow.fk_Ruta = ruta;

                newOrdenRutaRow.EndEdit();

                OrdenRutaTable.AddOrdenRutaRow(newOrdenRutaRow);

                return newOrdenRutaRow;
            }
            catch (Exception ex)
            {
                throw ex;
            }    

        }

        #endregion

        #region Update Utils

        /// <summary>
        /// Finds an existing meter by number and overwrites its editable fields; an unknown number
        /// returns null. It also resets fk_lecturaActual to -1, so an updated meter counts as not
        /// measured again. IndicadorConsAlto and IndicadorConsBajo are left as they were. The
        /// changes stay in memory until UpdateContadorTable.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow UpdateContador(int NumContador, string Direccion, string Abonado, int M3UltimaLectura, 
            DateTime FechaUltimaLectura, int PrevConsumo, int EstimadorMayor, int EstimadorMenor, String NumSerie)
        {
            try 
            {
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow cont = ContadorTable.FindByNumContador(NumContador);
                if (cont == null) 
                {
                    return null;
                }
                cont.BeginEdit();

                cont.M3UltimaLectura = M3UltimaLectura;
                cont.FechaUltimaLectura = FechaUltimaLectura;
                cont.fk_lecturaActual = -1;//no hay lectura actual
                cont.Direccion = Direccion;
                cont.Abonado = Abonado;
        
                cont.EstimadorMayor = EstimadorMayor;
                cont.EstimadorMenor = EstimadorMenor;
                cont.PrevConsumo = PrevConsumo;
                cont.NumSerie = NumSerie;

                cont.EndEdit();

                return cont;
            }
            catch (Exception ex)
            {
                throw ex;
            }      
        }


        /// <summary>
        /// Looks up the operator by login through Program.ManagerData's table and overwrites the
        /// password and name; an unknown login returns null. The changes stay pending until
        /// UpdateOperarioTable.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OperarioRow UpdateOperario(string login, string password, string nombre)
        {
            try
            {
                Database.AguasDatabaseDataSet.OperarioRow row = Program.ManagerData.OperarioTable.FindBylogin(login);
                if (row == null)
                {
                    return null;
                }

                row.BeginEdit();


                row.login = login;
                row.password = password;
                row.nombre = nombre;

                row.EndEdit();

                return row;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Renames the route with the given code; an unknown code returns null. The code itself
        /// stays the same, because it is also the lookup key.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.RutaRow UpdateRuta(string nombre, int codRuta)
        {
            try
            {
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.RutaRow row = RutaTable.FindByCodRuta(codRuta);
                if (row == null)
                {
                    return null;
                }

                row.BeginEdit();


                row.Nombre = nombre;
                row.CodRuta = codRuta;

                row.EndEdit();
                return row;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Moves a meter to a new position within a route. The row is keyed by meter and route, so
        /// only orden actually changes. Returns null when that pair is not in the table.
        /// </summary>
        public ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaRow UpdateOrdenRuta(int contador, int ruta, int orden)
        {
            try
            {
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaRow row = OrdenRutaTable.FindByfk_Contadorfk_Ruta(contador, ruta);
                if (row == null)
                {
                    return null;
                }

                row.BeginEdit();

                row.fk_Contador = contador;
                row.fk_Ruta = ruta;
                row.orden = orden;

                row.EndEdit();
                return row;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Metodos de Grabar datos en la base de datos

        /// <summary>
        /// todos los metodos UpdateAlgo de aca para abajo hacen lo mismo. Graba todos los cambios hechos a las columnas correspondientes en 
        /// base de datos y limpia el flag de que hay cambios en esas tablas en memoria
        /// </summary>
        public void UpdateContadorTable()
        {
            try
            {
                // Writes every pending addition, edit and deletion in the meter table, then
                // accepts them. If the adapter throws, AcceptChanges is skipped and the rows keep
                // their pending state, to be written again or dropped with
                // RejectContadorTableChanges.
                TableAdapterContador.Update(ContadorTable);
                ContadorTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateOperarioTable()
        {
            try
            {
                // Uses the same write-then-accept order as UpdateContadorTable, so a failed write
                // leaves the operator changes pending.
                TableAdapterOperario.Update(OperarioTable);
                OperarioTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Actualiza la ruta en memoria y en la base de datos.
        /// </summary>
        public void UpdateRutaTable()
        {
            try
            {
                #region Eliminados

                // GetChanges returns a copy holding only the rows in the given state, or null when
                // there are none. Deleted rows no longer expose current values, so the route code
                // is read from their Original version.
                Database.AguasDatabaseDataSet.RutaDataTable rutaTableChanges = RutaTable.GetChanges(System.Data.DataRowState.Deleted) as Database.AguasDatabaseDataSet.RutaDataTable;
                if (rutaTableChanges != null)
                {
                    Database.AguasDatabaseDataSet.RutaRow rutaRow;
                    for (int i = 0; i < rutaTableChanges.Count; i++)
                    {
                        rutaRow = rutaTableChanges[i];
                        Program.ManagerRoute.DeleteRoute((int)rutaRow["CodRuta", DataRowVersion.Original]);
                    }
                }
                #endregion

                #region Modificados

                // The route manager is told about deleted routes first, then modified ones, then
                // added ones, all before the database write. If the write throws, the manager
                // already holds the new state while the table keeps its changes pending.
                rutaTableChanges = RutaTable.GetChanges(System.Data.DataRowState.Modified) as Database.AguasDatabaseDataSet.RutaDataTable;

                if (rutaTableChanges != null)
                {
                    Database.AguasDatabaseDataSet.RutaRow rutaRow;
                    for (int i = 0; i < rutaTableChanges.Count; i++)
                    {
                        rutaRow = rutaTableChanges[i];
                        Program.ManagerRoute.UpdateRoute(rutaRow.CodRuta, rutaRow.Nombre);
                    }
                }
                #endregion

                #region Agregados

                rutaTableChanges = RutaTable.GetChanges(System.Data.DataRowState.Added) as Database.AguasDatabaseDataSet.RutaDataTable;

                if (rutaTableChanges != null)
                {
                    Database.AguasDatabaseDataSet.RutaRow rutaRow;
                    for (int i = 0; i < rutaTableChanges.Count; i++)
                    {
                        rutaRow = rutaTableChanges[i];
                        Program.ManagerRoute.AddNewRoute(rutaRow.CodRuta);
                    }
                }
                
                #endregion
                // Writes all pending route rows in one call and accepts them only after the write
                // succeeds.
                TableAdapterRuta.Update(RutaTable);
                RutaTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Actualiza el orden ruta en memoria y en la base de datos.
        /// </summary>
        public void UpdateOrdenRutaTable()
        {
            try
            {
                #region Eliminados

                Database.AguasDatabaseDataSet.OrdenRutaDataTable ordenRutaTableChanges = OrdenRutaTable.GetChanges(System.Data.DataRowState.Deleted) as Database.AguasDatabaseDataSet.OrdenRutaDataTable;
                if(ordenRutaTableChanges != null)
                {
                    Database.AguasDatabaseDataSet.OrdenRutaRow  ordenRutaRow;
                    for (int i = 0; i < ordenRutaTableChanges.Count; i++)
                    {
                        ordenRutaRow = ordenRutaTableChanges[i];                       
                            Program.ManagerRoute.DeleteOrdenRuta(ordenRutaRow);
                        int numContador = (int)ordenRutaRow["fk_Contador", System.Data.DataRowVersion.Original];
                        // Select skips deleted rows, so it counts only the route orders still in
                        // force for this meter. Example: meter 7 is in routes 1 and 2. Deleting
                        // its order in route 1 leaves one match, so the map keeps true; deleting
                        // both orders in the same call sets it to false.
                        contadoresInSomeRoute[numContador] = OrdenRutaTable.Select("fk_Contador = " + numContador).Length > 0;
                    }
                }
                #endregion

                #region Modificados
                
                // Modified rows go only to the route manager. The meter keeps its route
                // membership, so the map is left alone.
                ordenRutaTableChanges = OrdenRutaTable.GetChanges(System.Data.DataRowState.Modified) as Database.AguasDatabaseDataSet.OrdenRutaDataTable;

                if (ordenRutaTableChanges != null)
                {
                    Database.AguasDatabaseDataSet.OrdenRutaRow ordenRutaRow;
                    for (int i = 0; i < ordenRutaTableChanges.Count; i++)
                    {
                        ordenRutaRow = ordenRutaTableChanges[i];
                            Program.ManagerRoute.UpdateOrdenRuta(ordenRutaRow);                        
                    }
                }

                #endregion

                #region Agregados

                ordenRutaTableChanges = OrdenRutaTable.GetChanges(System.Data.DataRowState.Added) as Database.AguasDatabaseDataSet.OrdenRutaDataTable;

                if (ordenRutaTableChanges != null)
                {
                    Database.AguasDatabaseDataSet.OrdenRutaRow ordenRutaRow;
                    for (int i = 0; i < ordenRutaTableChanges.Count; i++)
                    {
                        ordenRutaRow = ordenRutaTableChanges[i];
                        Program.ManagerRoute.AddNewOrdenRuta(ordenRutaRow);
                        // Meters with a new route order are marked at once. The map changes before
                        // the database write below, so a failed write leaves the map ahead of the
                        // stored table.
                        contadoresInSomeRoute[ordenRutaRow.fk_Contador] = true;
                    }
                }
                // The write comes after all three passes, because each pass reads pending states
                // that AcceptChanges would clear.
                TableAdapterOrdenRuta.Update(OrdenRutaTable);
                OrdenRutaTable.AcceptChanges();
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Remover todas las lecturas hechas

        /// <summary>
        /// Limpia la tabla en base de datos LecturaActual y pone a todos los contadores en -1 en 
        /// fk_lecturaActual.
        /// Tambien reinicia los recorridos (todas las rutas) a la gente no le gusta que le tengan que 
        /// andar acordando de eso.
        /// </summary>
        public void RemoveLecturasTable()
        {
            try
            {
                // Deletes each reading from the database one at a time by id, using the adapter
                // directly. The in-memory rows are never marked deleted, so afterwards the whole
                // table is cleared and accepted in one step.
                for (int i = 0; i < LecturaActualTable.Count; i++)
                {
                    ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.LecturaActualRow lecturaActualRow = LecturaActualTable[i];
                    TableAdapterLectura.Delete(lecturaActualRow.id_lecturaActual);                   
                }

                LecturaActualTable.Clear();
                LecturaActualTable.AcceptChanges();

                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow contadorRow;
                for (int i = 0; i < ContadorTable.Count; i++)
                {
                    contadorRow = ContadorTable[i];
                    // Only meters that have a reading are edited. Only those rows become Modified,
                    // so the Update below sends just them. Rows deleted by the same sync are skipped.
                    if (contadorRow.RowState != DataRowState.Deleted && contadorRow.fk_lecturaActual != -1)
                    {
                        contadorRow.BeginEdit();
                        contadorRow.fk_lecturaActual = -1;
                        contadorRow.EndEdit();
                    }
                }
                
                // Writes every pending meter change, not only the cleared pointers, so any
                // additions, edits or deletions still pending in the meter table are written here
                // too. M3UltimaLectura and FechaUltimaLectura keep their values; only the pointer
                // to the reading is reset.
                TableAdapterContador.Update(ContadorTable);
                ContadorTable.AcceptChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Route cursors are reset even when a delete or the write throws.
                Program.ManagerRoute.ResetRouteCursors();
            }
        }

        #endregion


        #region Descartar cambios hechos cada tiempo a las tablas.

        /// <summary>
        /// Drops every change made since the last accept: added rows disappear, edited rows get
        /// back their earlier values and deleted rows return. The other three Reject methods do the
        /// same for their own tables.
        /// </summary>
        public void RejectContadorTableChanges()
        {
            ContadorTable.RejectChanges();
        }

        public void RejectOperarioTableChanges()
        {
            OperarioTable.RejectChanges();
        }

        public void RejectRutaTableChanges()
        {
            RutaTable.RejectChanges();
        }

        public void RejectOrdenRutaTableChanges()
        {
            OrdenRutaTable.RejectChanges();
        }

        #endregion

        public bool CheckContadorIsOkToMeasure(int numContador)
        {
            try
            {
                // Without a followed route, only the already-measured check applies and the result
                // stays true.
                bool returnValue = true;

                //Hubo lectura!
                if (IsContadorAlreadyMeasured(numContador))
                {
                    returnValue = FormManager.AskAlreadyMeasuredContador();

                    if (!returnValue)
                    {
                        return false;
                    }
                }


                //aca estamos midiendo un contador de donde nos paramos.
                if (Program.ManagerRoute.RouteFollowed != null)
                {
                    if (Program.ManagerRoute.RouteFollowed.IsContadorInRoute(numContador))
                    {
                        if (Program.ManagerRoute.RouteFollowed.CurrentMeasure != null)//estoy en una ruta posicionado en algun contador
                        {
                            if (numContador != Program.ManagerRoute.RouteFollowed.CurrentMeasure.NumContador)
                            {
                                // The answer to the jump question only decides whether the route
                                // cursor moves to this meter. Whether measuring goes ahead depends
                                // on the profile's AskOutOfRoute setting. Example: answering no
                                // with any setting other than Deny still returns true and leaves
                                // the cursor where it was.
                                bool jump = FormManager.AskJumpInRoute();

                                returnValue = Program.ManagerProfile.AskOutOfRoute != PreferenceStates.Deny;

                                if (!returnValue)
                                {
                                    return false;
                                }

                                if (jump && Program.ManagerProfile.AskOutOfRoute != PreferenceStates.Deny)
                                {
                                    Program.ManagerRoute.RouteFollowed.SetMeasureAtContador(numContador);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A meter outside the followed route can be measured only if the operator
                        // accepts; accepting stops following the route, and refusing returns
                        // false.
                        returnValue = FormManager.AskOutOfRouteContador();

                        if (returnValue) //acepto medirlo agregando esto a la vuelta de ruta
                        {
                            Program.ManagerRoute.UnFollowRoute();
                        }
                        else
                            return false;
                    }
                }

                return returnValue;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Measured means the meter row points at a reading. InsertLectura sets fk_lecturaActual,
        /// while InsertContador, UpdateContador and RemoveLecturasTable set it to -1.
        /// </summary>
        public bool IsContadorAlreadyMeasured(int numContador)
        {
            try
            {
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow cont = ContadorTable.FindByNumContador(numContador);
                if (cont == null)
                {
                    //el contador que tenemos, el que leemos por código de barras, no existe.
                    //ignoramos el error, esto podría poner un codInc or ej
                    return false;
                }

                if (cont.fk_lecturaActual == -1)
                {
                    //no tiene lectura actual, ergo no lo han medido
                    return false;
                }
                //si no entró en los if anteriores este contador está medido.
                return true;
            }
            catch
            {
                return false;
            }
        }

        #region Refresh Utils

        /// <summary>
        /// Refresca el objeto en memoria para poder tener los ultimos datos... 
        /// </summary>
        public void RefreshContador()
        {
            // Reloads through the adapter field, not the property, so the adapter must already
            // exist; CreateAndInitialize creates all five. Pending in-memory changes in the old
            // table are lost, and a load failure propagates instead of falling back to an empty
            // table.
            contadorTable = contadorTableAdapter.GetData();
        }

        /// <summary>
        /// Refresca el objeto en memoria para poder tener los ultimos datos... 
        /// </summary>
        public void RefreshLecturaActual()
        {
            // Replacing the reading table does not reseed lastLecturaInsertedID; InsertLectura
            // does that itself when the counter is -1.
            lecturaActualTable = lecturaTableAdapter.GetData();
        }

        /// <summary>
        /// Refresca el objeto en memoria para poder tener los ultimos datos... 
        /// </summary>
        public void RefreshOperario()
        {
            operarioTable = operarioTableAdapter.GetData();
        }

        /// <summary>
        /// Refresca el objeto en memoria para poder tener los ultimos datos... 
        /// </summary>
        public void RefreshRuta()
        {
            rutaTable = rutaTableAdapter.GetData();
        }

        /// <summary>
        /// Refresca el objeto en memoria para poder tener los ultimos datos... 
        /// </summary>
        public void RefreshOrdenRuta()
        {
            ordenRutaTable = ordenRutaTableAdapter.GetData();
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Each ToString call only forces a lazy getter. The tables load, the reading counter is
        /// seeded, an empty operator table gets its row and the route map is filled. This also
        /// creates the adapter fields that the Refresh methods read.
        /// </summary>
        public static DataManager CreateAndInitialize()
        {
            DataManager dataManager = new DataManager();

            //estos se inicializan sólos al hacer query a las propiedades
            dataManager.ContadorTable.ToString();
            dataManager.LecturaActualTable.ToString();
            dataManager.OperarioTable.ToString();
            dataManager.RutaTable.ToString();
            dataManager.OrdenRutaTable.ToString();

            

            return dataManager;
        }

        /// <summary>
        /// Only adds true entries and leaves existing keys alone, so a meter with several route
        /// orders is stored once. It reads the field directly, so it must run after ordenRutaTable
        /// has been assigned.
        /// </summary>
        protected void FillContadoresInSomeRoute()
        {
            for (int i = 0; i < ordenRutaTable.Count; i++)
            {
                ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OrdenRutaRow ordenRutaRow = ordenRutaTable[i];
                if (!contadoresInSomeRoute.ContainsKey(ordenRutaRow.fk_Contador))
                {
                    contadoresInSomeRoute[ordenRutaRow.fk_Contador] = true;
                }
            }
        }
        #endregion

    }
}
