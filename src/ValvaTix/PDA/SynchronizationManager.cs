using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;

using ValvaTix.PDA.Synchronization;
using ValvaTix.PDA.DataModel;
using ValvaTix.PDA.Interface;

using ValvaTix.PDA_CE.Database;

using ElleRa.Utils.ConnectivityDaemon;
using ElleRa.Utils.AtomicTimer;
using System.Windows.Forms;

namespace ValvaTix.PDA
{
    /// <summary>
    /// Gestor del subsistema de sincronización.
    /// Inicia un thread trabajador para realizar las operaciones de sincronización 
    /// de modo independiente a la interfaz (por tanto no bloque al usuario final) y notifica a la
    /// interfaz de la sincronizacion mediante eventos
    /// </summary>
    /// 
    public class SynchronizationManager
    {
        #region Miembros

        /// <summary>
        /// Host por defecto para conexiones sobre punto de acceso
        /// </summary>
        public static string DefaultHost = "PPP_PEER";

        /// <summary>
        /// Puerto por defecto para conexiones sobre puerto serie
        /// </summary>
        public static int DefaultPort = 7090;

        public static int ActualizationRetries = 3;

        private SynchronizationEventHandler start;
        private SynchronizationEventHandler end;
        private SynchronizationEventHandler connect;
        private SynchronizationEventHandler disConnect;
        private SynchronizationEventHandler operationStarted;
        private SynchronizationEventHandler operationFinished;
        private SynchronizationEventHandler operationAdvanced;
        private SynchronizationEventHandler failure;

        private Synchronizer synchronizer;
        private int currentSyncUID;
        private bool synchronizing;
        private static Interface.SynchronizationForm.ShowSynchronizationForm mShowSyncForm;

        /// <summary>
        /// Delegado para actualizar el formulario de sincronización de información
        /// </summary>
        public Interface.SynchronizationForm.SynchronizationFormRefresher SyncFormRefresher;
        private Thread worker;
        /// <summary>
        /// A single event-args instance is reused and overwritten before every raise. Handlers that
        /// keep a value must copy it, because the next event changes it.
        /// </summary>
        private SynchronizationEvent defaultEventArgs = new SynchronizationEvent();
        private string[] operations;
        /// <summary>
        /// Lista que contiene todas las operaciones realizadas
        /// </summary>
        private string operationsDone = string.Empty;
        #endregion

        #region Autopropiedades

        /// <summary>
        /// Indica el UID de la sincronización exitosa actual o -1 en caso de fallo
        /// </summary>
        public int CurrentSyncUID
        {
            get { return this.currentSyncUID; }
        }

        /// <summary>
        /// Indica si se está realizando
        /// </summary>
        public bool Synchronizing
        {
            get { return this.synchronizing; }
        }
        /// <summary>
        /// Devuelve la lista de operaciones realizadas para solicitar una actualización
        /// manual al arrancar la aplicación.
        /// </summary>
        public string OperationsDone
        {
            get { return this.operationsDone; }
        }
        /// <summary>
        /// Availability reflects only the connectivity daemon status; it does not show whether a
        /// run is already in progress.
        /// </summary>
        public bool SynchronizationAvailable
        {
            get
            {
                if (Program.connectivityDaemon.Status == ConnectivityDaemon.ConnectivityStatus.Cradled)
                    return true;
                return false;
            }
        }
        #endregion

        #region Eventos publicos

        /// <summary>
        /// Se lanza al comienzo
        /// </summary>
        public event SynchronizationEventHandler Start
        {
            // Add and remove lock the instance, because handlers may be attached from the UI
            // thread while the worker thread raises events.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { start += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { start -= value; }
        }

        /// <summary>
        /// Se lanza al final
        /// </summary>
        public event SynchronizationEventHandler End
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { end += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { end -= value; }
        }

        /// <summary>
        /// Se lanza tras la conexión
        /// </summary>
        public event SynchronizationEventHandler Connect
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { connect += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { connect -= value; }
        }

        /// <summary>
        /// Se lanza al desconectar
        /// </summary>
        public event SynchronizationEventHandler DisConnect
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { disConnect += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { disConnect -= value; }
        }

        /// <summary>
        /// Se lanza al iniciar operación remota
        /// </summary>
        public event SynchronizationEventHandler OperationStarted
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { operationStarted += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { operationStarted -= value; }
        }

        /// <summary>
        /// Se lanza al finalizar operación remota
        /// </summary>
        public event SynchronizationEventHandler OperationFinished
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { operationFinished += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { operationFinished -= value; }
        }

        /// <summary>
        /// Se lanza en cada envio/recepción de bloques por cada objeto transferido
        /// </summary>
        public event SynchronizationEventHandler OperationAdvanced
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { operationAdvanced += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { operationAdvanced -= value; }
        }

        /// <summary>
        /// Se lanza al producirse algún fallo
        /// </summary>
        public event SynchronizationEventHandler Failure
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { failure += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { failure -= value; }
        }

        #endregion

        #region Metodos publicos

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public SynchronizationManager()
        {
            mShowSyncForm = new Interface.SynchronizationForm.ShowSynchronizationForm(ShowSyncForm);
            SyncFormRefresher = new Interface.SynchronizationForm.SynchronizationFormRefresher(RefreshSynchronizationForm);

            // The manager subscribes to its own event, so operationsDone is updated before or
            // alongside any external handlers, in subscription order.
            this.OperationFinished += new SynchronizationEventHandler(this.SynchronizationManager_OnOperationFinished);
        }

        /// <summary>
        /// Registra cada operación terminada y refresca el formulario de sincronización.
        /// </summary>
        private void SynchronizationManager_OnOperationFinished(object sender, SynchronizationEvent e)
        {
            // Each finished operation is stored wrapped in semicolons, so a search for
            // ";Actualizar rutas;" matches only the whole name. For example, after "Actualizar
            // rutas" and then "Actualizar operarios" the text is ";Actualizar rutas;;Actualizar
            // operarios;". The list also receives the "Actualizar base de datos" and
            // "Synchronization" entries, because those are raised through operationFinished too.
            // Reset clears it, so only entries raised after the last Reset remain.
            operationsDone = operationsDone + ";" + e.Operation + ";";
            // Handlers run on the worker thread, so the screen refresh is marshalled to the UI
            // thread through Invoke.
            if (SyncFormRefresher != null)
                Program.ManagerForm.Synchronization.Invoke(SyncFormRefresher);
        }

        /// <summary>
        /// Método handler del evento de cambio de conectividad.
        /// </summary>
        /// <param name="status">Estado de conectividad del dispositivo.</param>
        public static void OnDeviceConnected(ConnectivityDaemon.ConnectivityStatus status)
        {
            // Only a change to Cradled prompts the user, and only once someone has logged in.
            if (status != ConnectivityDaemon.ConnectivityStatus.Cradled)
                return;

            if (!Program.ManagerProfile.UserIdentified)
                return;
            // The prompt answer is checked before the form delegate, and the form is shown through
            // Invoke on the UI thread.
            if (FormManager.AskStartSynchronization()
                && mShowSyncForm != null)
                Program.ManagerForm.Synchronization.Invoke(mShowSyncForm);
        }

        /// <summary>
        /// Ejecuta la actualización
        /// </summary>
        private static void ShowSyncForm()
        {
            // Muestra los datos de sincronización
            if (Program.ManagerForm.Synchronization != null)
                Program.ManagerForm.ShowSynchronization();
        }

        /// <summary>
        /// Método para redibujar el estado de la sincronización.
        /// </summary>
        private static void RefreshSynchronizationForm()
        {
            // Muestra los datos de sincronización
            if (Program.ManagerForm.Synchronization != null)
                Program.ManagerForm.Synchronization.Refresh();
        }

        /// <summary>
        /// Inicia el proceso de sincronización obteniendo los datos de Syncoperations
        /// y sincornizando con los datos de preferencias contenidos.
        /// </summary>
        public void Synchronize()
        {
            string operationsToExecute = Program.ManagerSynchronization.GetOperationsFromPreferences();

            // En caso de no seleccionar ninguna operación
            if (operationsToExecute.Length <= 0)
            {
                FormManager.MessageBox.ShowDialog("Ninguna operación seleccionada", MessageBoxButtons.OK);
                return;
            }

            // Configuration is always appended last, so device settings are received only after
            // every table operation the user picked. For example, choosing contadores and rutas
            // gives "Actualizar contadores;Actualizar rutas;Actualizar configuracion".
            operationsToExecute = operationsToExecute + ";Actualizar configuracion";

            // GetOperationsFromPreferences strips the leading and trailing separators, so the
            // split gives no empty entries. An empty entry would reach the default case of
            // PerformOperation and throw.
            string[] operations = operationsToExecute.Split(';');
            string host = Program.ManagerProfile.SynchronizationServer;
            int port = Program.ManagerProfile.SynchronizationPort;

            this.StartSynchronization(operations, host, port);

        }

        /// <summary>
        /// Inicia el proceso de sincronización usando los parámetros por defecto
        /// </summary>
        /// <param name="operations">Colección de las operaciones de sincronización</param>
        private void StartSynchronization(string[] operations)
        {
            this.StartSynchronization(operations, SynchronizationManager.DefaultHost, SynchronizationManager.DefaultPort);
        }

        /// <summary>
        /// Inicia el proceso de sincronización usando los parámtero indicados
        /// </summary>
        /// <param name="operations">Colección de operaciones de sincronización</param>
        /// <param name="host">host para la sincronización</param>
        /// <param name="port">puerto para la sincronización</param>
        private void StartSynchronization(string[] operations, string host, int port)
        {
            // Existencia de operaciones
            if (operations == null || operations.Length <= 0)
                return;

            // The list is kept in a field because the worker thread reads it both to run the
            // operations and to commit the tables afterwards.
            this.operations = operations;

            try
            {
                this.synchronizer = new Synchronizer(host, port);
                // The UID of this Synchronizer tags the run. Exceptions carrying another UID are
                // treated as belonging to a finished run.
                this.currentSyncUID = synchronizer.UID;
                worker = new Thread(new ThreadStart(this.PerformSynchronization));
                worker.Name = "Synchronization worker " + this.currentSyncUID;
                worker.Start();
            }
            catch (Exception e)
            {
                // The failure is rethrown tagged with the run's UID (that of its synchronizer once
                // built), so callers can match it to the run.
                throw new SynchonizationException("Error en thread sincronizador: " + e.Message, this.currentSyncUID);
            }
        }

        /// <summary>
        /// Reset runs before Abort so currentSyncUID is already -1 and the Failure notice for an
        /// open connection is raised by this call. Any exception the dying worker still carries is
        /// then ignored by the UID check.
        /// </summary>
        public void AbortSynchronization()
        {
            Reset();
            // Parar proceso de sincronización
            if (worker != null)
                worker.Abort();
        }

        /// <summary>
        /// Realiza toda la secuencia de sincronización correspondiente a las operaciones
        /// </summary>
        private void PerformSynchronization()
        {
            if (start != null)
            {
                defaultEventArgs.Operation = "Start";
                defaultEventArgs.Message = "Sincronización iniciada";
                start(this, defaultEventArgs);
            }

            AtomicTimer syncTimer = new AtomicTimer();

            // Synchronizing becomes true only after the Start handlers have run, and it returns to
            // false before End is raised.
            this.synchronizing = true;

            bool doUpdate = true;

            syncTimer.Start();

            // Proceso de sincronización
            try
            {
                // Conexión
                this.synchronizer.Connect();

                if (connect != null)
                {
                    defaultEventArgs.Operation = "Connect";
                    defaultEventArgs.Message = "Conexión correcta";
                    connect(this, defaultEventArgs);
                }

                // Solicitud de conexión y operaciones remotas
                this.synchronizer.SendOperationsToPerform(this.operations);


                // Operaciones
                for (int i = 0; i < this.operations.Length; i++)
                {
                    this.PerformOperation(this.operations[i]);
                }

                // Solicitud de desconexión y almacenar objetos
                this.synchronizer.DisConnect();

                if (disConnect != null)
                {
                    defaultEventArgs.Operation = "Disconnect";
                    defaultEventArgs.Message = "Desconexión correcta";
                    disConnect(this, defaultEventArgs);
                }
            }
            catch (SynchonizationException e)
            {
                // Only an exception tagged with the UID of the current run is reported. Reset sets
                // currentSyncUID to -1, so after AbortSynchronization any later exception from that
                // run leaves the thread without events, rolling back what it had received.
                if (e.SyncUID == CurrentSyncUID)
                {
                    this.synchronizing = false;
                    doUpdate = false;


                    if (failure != null)
                    {
                        defaultEventArgs.Operation = "Failure";
                        defaultEventArgs.Message = "EXCEPCIÓN: " + e.Message;
                        failure(this, defaultEventArgs);
                    }

                    if (end != null)
                    {
                        defaultEventArgs.Operation = "End";
                        defaultEventArgs.Message = "Sincronización terminada";
                        end(this, defaultEventArgs);
                    }

                    this.Reset();
                }
                else
                {
                    this.RejectTableChanges();
                    return;
                }
            }
            catch (ThreadAbortException)
            {
                this.RejectTableChanges();
                return;
            }
            catch (Exception e)
            {
                this.synchronizing = false;
                doUpdate = false;

                if (failure != null)
                {
                    defaultEventArgs.Operation = "Failure";
                    defaultEventArgs.Message = "EXCEPCIÓN: " + e.Message;
                    failure(this, defaultEventArgs);
                }

                if (end != null)
                {
                    defaultEventArgs.Operation = "End";
                    defaultEventArgs.Message = "Sincronización terminada";
                    end(this, defaultEventArgs);
                }

                this.Reset();
            }

            // doUpdate stays true only when every operation and the disconnect succeeded. Local
            // changes are committed only after the server side of the exchange is complete, and
            // they are rejected otherwise.
            if (doUpdate)
            {
                if (operationStarted != null)
                {
                    defaultEventArgs.Operation = "Actualizar base de datos";
                    defaultEventArgs.Message = "Actualizando tablas bd";
                    operationStarted(this, defaultEventArgs);
                }

                // Actualizar las bd con las operaciones realizadas
                this.UpdateTables(operations);

                if (operationFinished != null)
                {
                    defaultEventArgs.Operation = "Actualizar base de datos";
                    defaultEventArgs.Message = "Actualización de bd terminada";
                    operationFinished(this, defaultEventArgs);
                }

                // Reset del sincronizador para posibles próximas invocaciones, once the tables are
                // committed: until then the run and its finished operations stay on record.
                Reset();
            }
            else
            {
                // Rechazar solamente los cambios producidos en las tablas sincronizadoras
                this.RejectTableChanges();
                if (failure != null)
                {
                    defaultEventArgs.Operation = "Failure";
                    defaultEventArgs.Message = "Cambios desechados";
                    failure(this, defaultEventArgs);
                }
            }

            // Tiempo empleado
            long totalTime;
            // The measured time covers the connect, all operations and the commit or rollback.
            totalTime = syncTimer.Stop();
            if (operationFinished != null)
            {
                defaultEventArgs.Operation = "Synchronization";
                defaultEventArgs.Message = "duración: " + Program.MinutesAndSecondsFromMilliseconds(totalTime);
                operationFinished(this, defaultEventArgs);
            }

            this.synchronizing = false;

            if (end != null)
            {
                defaultEventArgs.Operation = "End";
                defaultEventArgs.Message = "Sincronización terminada";
                end(this, defaultEventArgs);
            }
        }

        /// <summary>
        /// Realiza una operacioón remota
        /// </summary>
        /// <param name="operation"></param>
        private void PerformOperation(string operation)
        {
            

            this.synchronizer.PrepareOperation(operation);

            if(operationStarted!=null)
            {
                // Operation is not set here, so handlers see the value left by the previous event.
                defaultEventArgs.Message = operation + " iniciada";
                operationStarted(this,defaultEventArgs);
            }

            bool asServer = false;

            switch (operation)
            {
                case "Actualizar lecturas":
                    this.UpdateLecturasConIncidencia();
                    asServer = true;
                    break;
                case "Actualizar contadores":
                    this.GetContadores();
                    break;
                case "Actualizar operarios":
                    this.GetOperarios();
                    break;
                case "Actualizar rutas":
                    this.GetRutas();
                    break;
                case "Actualizar orden-rutas":
                    this.GetOrdenRutas();
                    break;
                case "Actualizar configuracion":
                    this.GetConfiguration();
                    break;
                default: throw new InvalidOperationException("Operación no reconocida");
            }

            // asServer is true only for "Actualizar lecturas", the one operation that only sends and
            // receives no bundles.
            synchronizer.EndOperation(asServer, true);

            if (operationFinished != null)
            {
                defaultEventArgs.Operation = operation;
                defaultEventArgs.Message = operation + " terminada";
                operationFinished(this, defaultEventArgs);
            }

        }

        /// <summary>
        /// Resetea el sincronizador para posibles próximas invocaciones
        /// </summary>
        public void Reset()
        {
            this.currentSyncUID = -1;

            // "Sincronización cancelada" is raised only while the link is not DisConnected. In the
            // normal flow DisConnect runs before Reset, so a completed run does not raise it.
            if (this.synchronizer != null && this.synchronizer.SynchronizationState != SynchronizationProtocolStates.DisConnected && failure != null)
            {
                defaultEventArgs.Message = "Sincronización cancelada";
                failure(this, defaultEventArgs);
            }

            if (this.synchronizer != null)
                this.synchronizer.Reset();

            // Clearing the list here means a new run starts with an empty record of finished
            // operations.
            operationsDone = string.Empty;

            this.synchronizing = false;
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Gestiona las lecturas con incidencia pendientes de comunicación.
        /// Si se produce algún error se produciría excepción durante el envio 
        /// de la incidencia.
        /// </summary>
        private void UpdateLecturasConIncidencia()
        {
            AguasDatabaseDataSet.ContadorRow rowContador;
            AguasDatabaseDataSet.LecturaActualRow rowLectura;
            // One LecturaConIncidencia instance is refilled for every reading. Every field must be
            // set on each pass, or values from the previous row would be sent.
            LecturaConIncidencia lectura = new LecturaConIncidencia();

            int sentCount=0;
            for (int i = 0; i < Program.ManagerData.ContadorTable.Count; i++)
            {
                rowContador = Program.ManagerData.ContadorTable[i];

                //La restricción de fk_lectura en la tabla contador evita que aparezcan 
                //incidencias referentes a los contadores incompletos.
                
                if(rowContador.fk_lecturaActual!=-1)
                {
                    rowLectura = Program.ManagerData.LecturaActualTable.FindByid_lecturaActual(rowContador.fk_lecturaActual);
                    if (rowLectura != null)
                    {
                        lectura.M3 = rowLectura.M3Lectura;
                        lectura.Fecha = rowLectura.FechaLectura;
                        lectura.CodigoIncidencia = rowLectura.CodigoIncidencia;
                        lectura.TextoIncidencia = rowLectura.TextoIncidencia;
                        lectura.NumContador = rowContador.NumContador;
                        synchronizer.SendLecturaConIncidencia(lectura, false);
                        // This counts only readings actually sent. Meters without a reading, or
                        // whose reading row is not found, are not counted.
                        sentCount++;
                    }
                }
            }
            if (operationAdvanced != null)
            {
                defaultEventArgs.Message = sentCount + " lecturas enviadas";
                operationAdvanced(this, defaultEventArgs);
            }

            // Readings are not preceded by a count like the other tables. The end of the stream is
            // marked by SendNoMore instead.
            synchronizer.SendNoMore(false);
        }

        /// <summary>
        /// Gestiona las información de contadores durante la sincronización
        /// No intercambia información sobre tablas del tipo Cerrado o Parcial.
        /// Puede lanzar como excepcion:
        ///     -SynchonizationException cuando hay una excepción por parte del otro
        ///     -SyncOperationException si inesperadamente se recibe otro objeto por parte del otro
        ///       durante la operación de sincronización
        /// </summary>
        private void GetContadores()
        {
            //SENDING
            try
            {
                AguasDatabaseDataSet.ContadorRow rowContador;
                // One Contador instance is reused for every row, so every field sent must be
                // assigned on each pass.
                Contador contador = new Contador();
                // The row count goes first so the server knows how many Contador objects follow.
                // The same count-then-rows order is used for rutas, orden-rutas and operarios.
                synchronizer.SendInt(Program.ManagerData.ContadorTable.Count);
                int currRow=0;
                for (; currRow < Program.ManagerData.ContadorTable.Count; currRow++)
                {
                    rowContador = Program.ManagerData.ContadorTable[currRow];
                    contador.Abonado = rowContador.Abonado;
                    contador.EstimadorMayor = rowContador.EstimadorMayor;
                    contador.EstimadorMenor = rowContador.EstimadorMenor;
                    contador.Direccion = rowContador.Direccion;
                    contador.FechaUltimaLectura = rowContador.FechaUltimaLectura;
                    contador.fk_lecturaActual = rowContador.fk_lecturaActual;
                    contador.M3UltimaLectura = rowContador.M3UltimaLectura;
                    contador.NumContador = rowContador.NumContador;
                    contador.PrevConsumo = rowContador.PrevConsumo;
                    synchronizer.SendContador(contador, false);
                }

                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " contadores enviados";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            //RECEIVING
            try
            {
                // The server answers with three bundles in a fixed order: rows to delete, then
                // rows to update, then rows to insert. The receive calls must keep that order to
                // match the stream.
                IList<Contador> contadorBuffer = synchronizer.ReceiveContadorBundle();
                Contador receivedContador;
                AguasDatabaseDataSet.ContadorRow rowContador;

                //Borrar registros
                int currRow = 0;
                for (currRow = 0; currRow < contadorBuffer.Count; currRow++)
                {
                    receivedContador = contadorBuffer[currRow];
                    // Deletes are located by NumContador, the key the server sends back.
                    rowContador = Program.ManagerData.ContadorTable.FindByNumContador(receivedContador.NumContador);
                    rowContador.Delete();
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " contadores a borrar recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }

                //Actualizamos registros
                contadorBuffer = synchronizer.ReceiveContadorBundle();
                currRow = 0;
                for (; currRow < contadorBuffer.Count; currRow++)
                {
                    receivedContador = contadorBuffer[currRow];

                    Program.ManagerData.UpdateContador(receivedContador.NumContador,
                                                               receivedContador.Direccion,
                                                               receivedContador.Abonado,
                                                               receivedContador.M3UltimaLectura,
                                                               receivedContador.FechaUltimaLectura,
                                                               receivedContador.PrevConsumo,
                                                               receivedContador.EstimadorMayor,
                                                               receivedContador.EstimadorMenor,
                                                               receivedContador.NumSerie);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " contadores a actualizar recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }

                //Insertamos registros
                contadorBuffer = synchronizer.ReceiveContadorBundle();
                currRow = 0;
                for (; currRow < contadorBuffer.Count; currRow++)
                {
                    receivedContador = contadorBuffer[currRow];

                    // Inserts carry IndicadorConsAlto and IndicadorConsBajo, but updates do not
                    // pass them.
                    Program.ManagerData.InsertContador(receivedContador.NumContador,
                                                  receivedContador.Direccion,
                                                  receivedContador.Abonado,
                                                  receivedContador.M3UltimaLectura,
                                                  receivedContador.FechaUltimaLectura,
                                                  receivedContador.PrevConsumo,
                                                  receivedContador.EstimadorMayor,
                                                  receivedContador.EstimadorMenor,
                                                  receivedContador.NumSerie,
                                                    receivedContador.IndicadorConsAlto,
                                                    receivedContador.IndicadorConsBajo);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " contadores a añadir recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }

            }
            catch (Exception e)
            {
                throw e;
            }


        }

        /// <summary>
        /// Gestiona las información de rutas durante la sincronización
        /// Puede lanzar como excepcion:
        ///     -SynchonizationException cuando hay una excepción por parte del otro
        ///     -SyncOperationException si inesperadamente se recibe otro objeto por parte del otro
        ///       durante la operación de sincronización
        ///       
        /// </summary>
        private void GetRutas()
        {
            // Solicita rutas
            AguasDatabaseDataSet.RutaRow rowRuta;
            Ruta ruta;

            try
            {
                ruta = new Ruta();
                synchronizer.SendInt(Program.ManagerData.RutaTable.Count);
                int currRow=0;
                for (currRow = 0; currRow < Program.ManagerData.RutaTable.Count; currRow++)
                {
                    rowRuta = Program.ManagerData.RutaTable[currRow];
                    ruta.CodRuta = rowRuta.CodRuta;
                    ruta.Nombre = rowRuta.Nombre;

                    synchronizer.SendRuta(ruta, false);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " rutas enviadas";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Recibe rutas
            try
            {
                //Borrar entradas
                IList<Ruta> rutaBuffer = synchronizer.ReceiveRutabundle();
                Ruta receivedRuta;
                int currRow=0;
                for (currRow = 0; currRow < rutaBuffer.Count; currRow++)
                {
                    receivedRuta = rutaBuffer[currRow];
                    // Deletes are located by CodRuta.
                    rowRuta = Program.ManagerData.RutaTable.FindByCodRuta(receivedRuta.CodRuta);
                    rowRuta.Delete();
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " rutas a borrar recibidas";
                    operationAdvanced(this, defaultEventArgs);
                }
                //Actualizar entradas
                rutaBuffer = synchronizer.ReceiveRutabundle();
                currRow = 0;
                for (currRow = 0; currRow < rutaBuffer.Count; currRow++)
                {
                    receivedRuta = rutaBuffer[currRow];
                    Program.ManagerData.UpdateRuta(receivedRuta.Nombre, receivedRuta.CodRuta);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " rutas a actualizar recibidas";
                    operationAdvanced(this, defaultEventArgs);
                }
                // Inserta entradas
                rutaBuffer = synchronizer.ReceiveRutabundle();
                currRow = 0;
                for (currRow = 0; currRow < rutaBuffer.Count; currRow++)
                {
                    receivedRuta = rutaBuffer[currRow];
                    Program.ManagerData.InsertRuta(receivedRuta.Nombre, receivedRuta.CodRuta);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " rutas a añadir recibidas";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Gestiona las información de orden-ruta durante la sincronización
        /// Puede lanzar como excepcion:
        ///     -SynchonizationException cuando hay una excepción por parte del otro
        ///     -SyncOperationException si inesperadamente se recibe otro objeto por parte del otro
        ///       durante la operación de sincronización
        /// </summary>
        private void GetOrdenRutas()
        {
            // Enviar ordenRutas
            OrdenRuta ordenRuta;
            AguasDatabaseDataSet.OrdenRutaRow rowOrdenRuta;
            try
            {
                ordenRuta = new OrdenRuta();

                synchronizer.SendInt(Program.ManagerData.OrdenRutaTable.Count);
                int currRow=0;
                for (currRow = 0; currRow < Program.ManagerData.OrdenRutaTable.Count; currRow++)
                {
                    rowOrdenRuta = Program.ManagerData.OrdenRutaTable[currRow];
                    ordenRuta.orden = rowOrdenRuta.orden;
                    ordenRuta.fk_Contador = rowOrdenRuta.fk_Contador;
                    ordenRuta.fk_Ruta = rowOrdenRuta.fk_Ruta;
                    synchronizer.SendOrdenRuta(ordenRuta, false);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " ordenRuta enviados";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Recibir ordenRutas
            try
            {
                IList<OrdenRuta> ordenRutaBuffer = synchronizer.ReceiveOrdenRutaBundle();
                OrdenRuta receivedOrdenRuta;

                //Borrar registros
                int currRow = 0;
                for (currRow = 0; currRow < ordenRutaBuffer.Count; currRow++)
                {
                    receivedOrdenRuta = ordenRutaBuffer[currRow];
                    // Order-route rows are keyed by the pair of meter and route, so both are
                    // needed to find the row.
                    rowOrdenRuta = Program.ManagerData.OrdenRutaTable.FindByfk_Contadorfk_Ruta(receivedOrdenRuta.fk_Contador,
                                                                                          receivedOrdenRuta.fk_Ruta);
                    rowOrdenRuta.Delete();
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " ordenRuta a borrar recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }
                //Actualizar entradas
                ordenRutaBuffer = synchronizer.ReceiveOrdenRutaBundle();
                currRow = 0;
                for (currRow = 0; currRow < ordenRutaBuffer.Count; currRow++)
                {
                    receivedOrdenRuta = ordenRutaBuffer[currRow];
                    Program.ManagerData.UpdateOrdenRuta(receivedOrdenRuta.fk_Contador,receivedOrdenRuta.fk_Ruta, receivedOrdenRuta.orden);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " ordenRuta a actualizar recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }
                // Inserta entradas
                ordenRutaBuffer = synchronizer.ReceiveOrdenRutaBundle();
                currRow = 0;
                for (currRow = 0; currRow < ordenRutaBuffer.Count; currRow++)
                {
                    receivedOrdenRuta = ordenRutaBuffer[currRow];
                    Program.ManagerData.InsertOrdenRuta(receivedOrdenRuta.orden, receivedOrdenRuta.fk_Contador, receivedOrdenRuta.fk_Ruta);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " ordenRuta a añadir recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Gestiona las información de operarios durante la sincronización
        /// Puede lanzar como excepcion:
        ///     -SynchonizationException cuando hay una excepción por parte del otro
        ///     -SyncOperationException si inesperadamente se recibe otro objeto por parte del otro
        ///       durante la operación de sincronización
        ///       
        /// </summary>
        private void GetOperarios()
        {
            Operario operario;
            AguasDatabaseDataSet.OperarioRow rowOperario;
            try
            {
                operario = new Operario();

                synchronizer.SendInt(Program.ManagerData.OperarioTable.Count);
                int currRow=0;
                for (currRow = 0; currRow < Program.ManagerData.OperarioTable.Count; currRow++)
                {
                    rowOperario = Program.ManagerData.OperarioTable[currRow];
                    operario.login = rowOperario.login;
                    operario.nombre = rowOperario.nombre;
                    operario.password = rowOperario.password;
                    synchronizer.SendOperario(operario, false);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " operarios enviados";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            try
            {
                IList<Operario> operarioBuffer = synchronizer.ReceiveOperarioBundle();
                Operario receivedOperario;

                //Borrar registros
                int currRow = 0;
                for (currRow = 0; currRow < operarioBuffer.Count; currRow++)
                {
                    receivedOperario = operarioBuffer[currRow];
                    // Deletes are located by login.
                    rowOperario = Program.ManagerData.OperarioTable.FindBylogin(receivedOperario.login);
                    rowOperario.Delete();
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " operarios a borrar recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }
                //Actualizar registros
                operarioBuffer = synchronizer.ReceiveOperarioBundle();
                currRow = 0;
                for (currRow = 0; currRow < operarioBuffer.Count; currRow++)
                {
                    receivedOperario = operarioBuffer[currRow];

                    Program.ManagerData.UpdateOperario(receivedOperario.login, receivedOperario.password, receivedOperario.nombre);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " operarios a actualizar recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }
                // Insertar registros
                operarioBuffer = synchronizer.ReceiveOperarioBundle();
                currRow = 0;
                for (currRow = 0; currRow < operarioBuffer.Count; currRow++)
                {
                    receivedOperario = operarioBuffer[currRow];
                    Program.ManagerData.InsertOperario(receivedOperario.login,
                                              receivedOperario.password,
                                              receivedOperario.nombre);
                }
                if (operationAdvanced != null)
                {
                    defaultEventArgs.Message = currRow + " operarios a añadir recibidos";
                    operationAdvanced(this, defaultEventArgs);
                }
            }
            catch (Exception e)
            {
                throw e;
            }


        }

        /// <summary>
        /// Gestiona la obtención de configuraciones
        /// </summary>
        private void GetConfiguration()
        {
            
            try
            {
                // Configuration is receive-only; nothing is sent for it before the bundle.
                IList<PDAConfiguration> configBundle = synchronizer.ReceivePDAConfigurationBundle();
                PDAConfiguration pdaConfig;

                //Identificar el registro de configuración con DeviceType==PDA-WM5 
                //y sobreescritura habilitada.
                for (int i = 0; i < configBundle.Count; i++)
                {
                    pdaConfig = configBundle[i];
                    // Only the first record for device type "PDA-WM5" with overwrite enabled is
                    // applied. Both values are compared as exact strings, so "true" in lower case
                    // does not match.
                    if (pdaConfig.Preferences.ContainsKey("DeviceType") &&
                        pdaConfig.Preferences["DeviceType"].Equals("PDA-WM5") &&
                        pdaConfig.Preferences.ContainsKey("SobreescConfigPDA") &&
                         pdaConfig.Preferences["SobreescConfigPDA"].Equals("True"))
                    {
                        foreach (DictionaryEntry setting in pdaConfig.Preferences)
                        {
                            // Keys and values are cast to string, so an entry of any other type
                            // throws InvalidCastException and fails the run.
                            Program.ManagerProfile.SetPreference(new KeyValuePair<string, string>((string)setting.Key, (string)setting.Value));
                        }
                        // The loop stops after the first matching record, so later matching
                        // records are ignored.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        
        /// <summary>
        /// Actualiza las tablas editadas en PDA
        /// </summary>
        /// <param name="operations"></param>
        private void UpdateTables(string[] operations)
        {
            // Changes are committed per operation in the order requested, which is the same list
            // that was sent to the server.
            for (int i = 0; i < operations.Length; i++)
            {
                switch (operations[i])
                {
                    case "Actualizar lecturas":
                        // For lecturas, the step after a successful send is to remove the local
                        // readings rather than accept them.
                        Program.ManagerData.RemoveLecturasTable();
                        defaultEventArgs.Message = "Lecturas eliminadas";
                        break;
                    case "Actualizar contadores":
                        Program.ManagerData.UpdateContadorTable();
                        defaultEventArgs.Message = "Contadores actualizados";
                        break;
                    case "Actualizar operarios":
                        Program.ManagerData.UpdateOperarioTable();
                        defaultEventArgs.Message = "Operarios actualizados";
                        break;
                    case "Actualizar rutas":
                        Program.ManagerData.UpdateRutaTable();
                        defaultEventArgs.Message = "Rutas actualizadas";
                        break;
                    case "Actualizar orden-rutas":
                        Program.ManagerData.UpdateOrdenRutaTable();
                        defaultEventArgs.Message = "Orden-rutas actualizados";
                        break;
                    case "Actualizar configuracion":
                        // Preferences written by SetPreference during GetConfiguration become
                        // permanent only here.
                        Program.ManagerProfile.AcceptChanges();
                        defaultEventArgs.Message = "Configuración actualizada";
                        break;

                    default: throw new InvalidOperationException("Operación no reconocida");

                }
                if (operationAdvanced != null)
                {
                    operationAdvanced(this, defaultEventArgs);
                }
            }
        }

        /// <summary>
        /// Rechaza los cambios en las tablas de sincronización
        /// </summary>
        private void RejectTableChanges()
        {
            Program.ManagerData.RejectContadorTableChanges();
            Program.ManagerData.RejectOperarioTableChanges();
            Program.ManagerData.RejectOrdenRutaTableChanges();
            Program.ManagerData.RejectRutaTableChanges();
        }

        #endregion


        /// <summary>
        /// Pregunta por cada operación de sincronización y devuelve una cadena
        /// que contiene las elegidas separadas por punto y coma.
        /// </summary>
        /// <returns>Devuelve una cadena que separa los elementos por punto y coma.</returns>
        public string GetOperationsFromPreferences()
        {
            string operations = string.Empty;

            // Actualizar lecturas
            if (FormManager.AskUpdateLecturas())
            {
                operations = operations + "Actualizar lecturas";
            }

            // Actualizar contadores
            if (FormManager.AskUpdateContadores())
            {
                operations = operations + ";Actualizar contadores";
            }

            // Actualizar operarios
            if (FormManager.AskUpdateOperarios())
            {
                operations = operations + ";Actualizar operarios";
            }

            // Actualizar rutas
            if (FormManager.AskUpdateRutas())
            {
                operations = operations + ";Actualizar rutas";
            }

            // Actualizar ordenRuta
            if (FormManager.AskUpdateOrdenRutas())
            {
                operations = operations + ";Actualizar orden-rutas";
            }

            // The first chosen operation may not be "Actualizar lecturas" and so may start with
            // ";". That separator is removed here.
            if (operations.StartsWith(";"))
                operations = operations.Substring(1, operations.Length - 1);

            // This keeps the result free of a trailing separator, so Synchronize can append
            // ";Actualizar configuracion" without leaving an empty entry.
            if (operations.EndsWith(";"))
                operations = operations.Substring(0, operations.Length - 1);

            return operations;
        }

    }
}
