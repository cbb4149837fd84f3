using System;
using System.Collections.Generic;
using ElleRa.Utils.Misc;
using System.IO;
using System.Security.Cryptography;
using ValvaTix.PDA.DataModel;
using ValvaTix.PDA.Interface;

namespace ValvaTix.PDA
{
    /// <summary>
    /// Gestiona datos de relativos al usuario de la PDA, como son el o sus operarios y las preferencias
    /// </summary>
    public class ProfileManager
    {
        //Documento donde se guardan las preferencias del usuario
        private const string documentName = "preferences.dat";

        //Claves para las preferencias
        private const string SobreescConfigPDAString = "SobreescConfigPDA";
        private const string PermitirCambioConfLocalPDAString = "PermitirCambioConfLocalPDA";

        //Nombres de las preferencias. Las preferencias se guardan con estos nombres.
        private const string PreguntarFueraRutaString = "PreguntarFueraRuta";
        private const string PreguntarYaLeidoString = "PreguntarYaLeido";
        private const string PreguntarLecturaMuyAltaString = "PreguntarLecturaMuyAlta";
        private const string PreguntarLecturaMuyBajaString = "PreguntarLecturaMuyBaja";
        private const string MostrarContadoresYaLeidosString = "MostrarContadoresYaLeidos";
        private const string PasarASiguienteRutaString = "PasarASiguienteRuta";
        private const string PreguntarIncidenciaString = "PreguntarIncidencia";
        private const string UpdateLecturasString = "UpdateLecturas";
        private const string UpdateContadoresString = "UpdateContadores";
        private const string UpdateOperariosString = "UpdateOperarios";
        private const string UpdateRutasString = "UpdateRutas";
        private const string UpdateOrdenRutasString = "UpdateOrdenRutas";
        private const string GoToMeasureAfterScannerString = "GoToMeasureAfterScanner";
        private const string SynchronizationServerString = "SynchronizationServer";
        private const string SynchronizationPortString = "SynchronizationPort";
        private const string BatteryMediumLevelString = "BatteryMediumLevel";
        private const string BatteryLowLevelString = "BatteryLowLevel";
        private const string LeavingPasswordString = "LeavingPassword";

        public static int initialOrdenRutaOrden = 0;

        //Array que contiene los delimitadores entre clave:valor de las preferencias
        public static char[] PreferencesKeyValueDelimiter = { ':' };
        
        //IDENTIFICACION DEL OPERARIO
        private string idOperario = string.Empty;
        /// <summary>
        /// Identificación del operario
        /// </summary>
        public string IDOperario
        {
            get { return this.idOperario; }
        }
        /// <summary>
        /// Si hay un operario identificado = true, en caso de que no = false
        /// </summary>
        public bool UserIdentified
        {
            get
            {
                return (this.idOperario.Length > 0);
            }
        }

        //PREFERENCIAS

        //PREFERENCIAS LECTURA
        private Dictionary<string, PreferenceStates> preferences =
            new Dictionary<string, PreferenceStates>(15);
        /// <summary>
        /// Determina si se muestran los contadores que ya han sigo medidos
        /// </summary>
        public PreferenceStates ShowMeasuredContador
        {
            get
            {
                PreferenceStates state;
                // Falls back to Prompt when the key is missing, so a preferences file that lacks
                // this line still yields a usable value.
                if (this.preferences.TryGetValue(ProfileManager.MostrarContadoresYaLeidosString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            // The first change after an accept or reject stores the previous value in the backup.
            // Later changes keep that first backup, so RejectChanges returns to the state before
            // any of the edits.
            set
            {
                // The indexer throws KeyNotFoundException unless SetPreferencesChangingToFalse has
                // already filled this key. The constructor fills it through
                // LoadDefaultPreferences.
                if (!this.preferencesChanging[ProfileManager.MostrarContadoresYaLeidosString])
                {
                    this.preferencesChanging[ProfileManager.MostrarContadoresYaLeidosString] = true;
                    this.preferencesBackup[ProfileManager.MostrarContadoresYaLeidosString] = this.ShowMeasuredContador;
                }
                // The route manager is told at once: only Allow shows the measured meters.
                if (Program.ManagerRoute != null)
                {
                    Program.ManagerRoute.ShowMeasuredContador(value == PreferenceStates.Allow);
                }
                this.preferences[ProfileManager.MostrarContadoresYaLeidosString] = value;
            }
        }

        //Determina si debe preguntar si se mide fuera de ruta un contador
        /// <summary>
        /// Determina si se debe preguntar si se lee sin estar siguiendo una ruta
        /// </summary>
        public PreferenceStates AskOutOfRoute
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.PreguntarFueraRutaString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            // Same backup-on-first-change pattern as ShowMeasuredContador. RejectChanges relies on
            // it.
            set
            {
                if (!this.preferencesChanging[ProfileManager.PreguntarFueraRutaString])
                {
                    this.preferencesChanging[ProfileManager.PreguntarFueraRutaString] = true;
                    this.preferencesBackup[ProfileManager.PreguntarFueraRutaString] = this.AskOutOfRoute;
                }
                this.preferences[ProfileManager.PreguntarFueraRutaString] = value;
            }
        }
        //Determina si debe preguntar si se mide un contador ya medido
        /// <summary>
        /// Determina si se debe preguntar si se lee un contador ya leido
        /// </summary>
        public PreferenceStates AskAlreadyMeasured
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.PreguntarYaLeidoString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.PreguntarYaLeidoString])
                {
                    this.preferencesChanging[ProfileManager.PreguntarYaLeidoString] = true;
                    this.preferencesBackup[ProfileManager.PreguntarYaLeidoString] = this.AskAlreadyMeasured;
                }
                this.preferences[ProfileManager.PreguntarYaLeidoString] = value;
            }
        }

        //PREFERENCIAS RUTAS
        //Determina si debe preguntar si la lectura es muy alta
        /// <summary>
        /// Determina si se debe preguntar si la lectura es muy alta
        /// </summary>
        public PreferenceStates AskTooHighMeasure
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.PreguntarLecturaMuyAltaString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.PreguntarLecturaMuyAltaString])
                {
                    this.preferencesChanging[ProfileManager.PreguntarLecturaMuyAltaString] = true;
                    this.preferencesBackup[ProfileManager.PreguntarLecturaMuyAltaString] = this.AskTooHighMeasure;
                }
                this.preferences[ProfileManager.PreguntarLecturaMuyAltaString] = value;
            }
        }
        //Determina si debe preguntar si la lectura es muy baja
        /// <summary>
        /// Determina si se debe preguntar si la lectura es muy baja
        /// </summary>
        public PreferenceStates AskTooLowMeasure
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.PreguntarLecturaMuyBajaString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.PreguntarLecturaMuyBajaString])
                {
                    this.preferencesChanging[ProfileManager.PreguntarLecturaMuyBajaString] = true;
                    this.preferencesBackup[ProfileManager.PreguntarLecturaMuyBajaString] = this.AskTooLowMeasure;
                }
                this.preferences[ProfileManager.PreguntarLecturaMuyBajaString] = value;
            }
        }
        //Determina si se debe seguir automáticamente con la siguiente ruta
        /// <summary>
        /// Determina si se debe seguir automáticamente con la siguiente ruta
        /// </summary>
        public PreferenceStates GoToNextRoute
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.PasarASiguienteRutaString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.PasarASiguienteRutaString])
                {
                    this.preferencesChanging[ProfileManager.PasarASiguienteRutaString] = true;
                    this.preferencesBackup[ProfileManager.PasarASiguienteRutaString] = this.GoToNextRoute;
                }
                this.preferences[ProfileManager.PasarASiguienteRutaString] = value;
            }
        }
        //Determina si se debe preguntar si desea usar los datos de medida
        /// <summary>
        /// Determina si se debe preguntar si se desean usar los datos de medida
        /// </summary>
        public PreferenceStates AskIncidence
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.PreguntarIncidenciaString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.PreguntarIncidenciaString])
                {
                    this.preferencesChanging[ProfileManager.PreguntarIncidenciaString] = true;
                    this.preferencesBackup[ProfileManager.PreguntarIncidenciaString] = this.AskIncidence;
                }
                this.preferences[ProfileManager.PreguntarIncidenciaString] = value;
            }
        }

        // PREFERENCIAS DE SINCRONIZACIÓN
        //Determina si la tabla de contadores se actualiza sin preguntar
        /// <summary>
        /// Determina si la tabla de contadores se actualiza sin preguntar
        /// </summary>
        public PreferenceStates UpdateContadores
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.UpdateContadoresString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.UpdateContadoresString])
                {
                    this.preferencesChanging[ProfileManager.UpdateContadoresString] = true;
                    this.preferencesBackup[ProfileManager.UpdateContadoresString] = this.UpdateContadores;
                }
                this.preferences[ProfileManager.UpdateContadoresString] = value;
            }
        }
        //Determina si la tabla de lecturas se actualiza sin preguntar
        /// <summary>
        /// Determina si la tabla de lecturas se actualiza sin preguntar
        /// </summary>
        public PreferenceStates UpdateLecturas
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.UpdateLecturasString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.UpdateLecturasString])
                {
                    this.preferencesChanging[ProfileManager.UpdateLecturasString] = true;
                    this.preferencesBackup[ProfileManager.UpdateLecturasString] = this.UpdateLecturas;
                }
                this.preferences[ProfileManager.UpdateLecturasString] = value;
            }
        }
        //Determina si la tabla de operarios se actualiza sin preguntar
        /// <summary>
        /// Determina si la tabla de operarios se actualiza sin preguntar
        /// </summary>
        public PreferenceStates UpdateOperarios
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.UpdateOperariosString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.UpdateOperariosString])
                {
                    this.preferencesChanging[ProfileManager.UpdateOperariosString] = true;
                    this.preferencesBackup[ProfileManager.UpdateOperariosString] = this.UpdateOperarios;
                }
                this.preferences[ProfileManager.UpdateOperariosString] = value;
            }
        }
        //Determina si la tabla de rutas se actualiza sin preguntar
        /// <summary>
        /// Determina si la tabla de rutas se actualiza sin preguntar
        /// </summary>
        public PreferenceStates UpdateRutas
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.UpdateRutasString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.UpdateRutasString])
                {
                    this.preferencesChanging[ProfileManager.UpdateRutasString] = true;
                    this.preferencesBackup[ProfileManager.UpdateRutasString] = this.UpdateRutas;
                }
                this.preferences[ProfileManager.UpdateRutasString] = value;
            }
        }
        //Determina si la tabla de orden-rutas se actualiza sin preguntar
        /// <summary>
        /// Determina si la tabla de orden-rutas se actualiza sin preguntar
        /// </summary>
        public PreferenceStates UpdateOrdenRutas
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.UpdateOrdenRutasString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.UpdateOrdenRutasString])
                {
                    this.preferencesChanging[ProfileManager.UpdateOrdenRutasString] = true;
                    this.preferencesBackup[ProfileManager.UpdateOrdenRutasString] = this.UpdateOrdenRutas;
                }
                this.preferences[ProfileManager.UpdateOrdenRutasString] = value;
            }
        }
        //Determina el servidor para realizar la sincronización
        private string synchronizationServer = string.Empty;
        /// <summary>
        /// Holds the value from before the first uncommitted change. It is only read by
        /// RejectChanges, and only when the changing flag for this key is set.
        /// </summary>
        private string synchronizationServerBackup;
        /// <summary>
        /// Servidor al que se conecta la PDA para sincronizarse
        /// </summary>
        public string SynchronizationServer
        {
            get { return this.synchronizationServer; }
            // Writes a changed value to disk only through AcceptChanges.
            set
            {
                if (!this.preferencesChanging[ProfileManager.SynchronizationServerString])
                {
                    this.preferencesChanging[ProfileManager.SynchronizationServerString] = true;
                    this.synchronizationServerBackup = this.SynchronizationServer;
                }
                this.synchronizationServer = value;
            }
        }
        //Determina el puerto del servidor para realizar la sincronización
        private int synchronizationPort;
        /// <summary>
        /// Same backup rule as synchronizationServerBackup.
        /// </summary>
        private int synchronizationPortBackup;
        /// <summary>
        /// Puerto del servidor de sincronización se conecta la PDA
        /// </summary>
        public int SynchronizationPort
        {
            get { return this.synchronizationPort; }
            set
            {
                if (!this.preferencesChanging[ProfileManager.SynchronizationPortString])
                {
                    this.preferencesChanging[ProfileManager.SynchronizationPortString] = true;
                    this.synchronizationPortBackup = this.SynchronizationPort;
                }
                this.synchronizationPort = value;
            }
        }

        //Determina si se pasa a la pantalla de lectura tras escanear un contador
        /// <summary>
        /// Determina si se pasa a la pantalla de lectura tras escanear un contador
        /// </summary>
        public PreferenceStates GoToMeasureAfterScanner
        {
            get
            {
                PreferenceStates state;
                if (this.preferences.TryGetValue(ProfileManager.GoToMeasureAfterScannerString, out state))
                    return state;
                else return PreferenceStates.Prompt;
            }
            set
            {
                if (!this.preferencesChanging[ProfileManager.GoToMeasureAfterScannerString])
                {
                    this.preferencesChanging[ProfileManager.GoToMeasureAfterScannerString] = true;
                    this.preferencesBackup[ProfileManager.GoToMeasureAfterScannerString] = this.GoToMeasureAfterScanner;
                }
                this.preferences[ProfileManager.GoToMeasureAfterScannerString] = value;
            }
        }

        //Determina el nivel para decir que la batería está media
        private int batteryMediumLevel = 50;
        /// <summary>
        /// Nivel de batería por debajo del cual se dice que está media
        /// </summary>
        public int BatteryMediumLevel
        {
            get { return this.batteryMediumLevel; }
            // Clamps to the range 1..99. For example, 150 becomes 99 and -5 becomes 1. This change
            // is not tracked for RejectChanges, and lowering it does not re-adjust
            // BatteryLowLevel.
            set
            {
                if (value >= 100)
                    this.batteryMediumLevel = 99;
                else if (value <= 0)
                    this.batteryMediumLevel = 1;
                else this.batteryMediumLevel = value;
            }
        }
        //Determina el nivel para decir que la batería está baja
        private int batteryLowLevel = 15;
        /// <summary>
        /// Nivel de batería por debajo del cual se dice que está baja
        /// </summary>
        public int BatteryLowLevel
        {
            get { return this.batteryLowLevel; }
            // Clamps to 1..99 and then keeps the value strictly below the medium level. With a
            // medium level of 50, setting 60 stores 49. If the medium level is 1, the result is 0.
            set
            {
                if (value >= 100)
                    value = 99;
                if (value <= 0)
                    value = 1;
                if (value >= this.batteryMediumLevel)
                    value = this.batteryMediumLevel - 1;
                this.batteryLowLevel = value;
            }
        }
        //Determina si ignorar las preferencias de la PDA en el escaneo de la PDA
        public bool sobreescConfigPDA = true;
        /// <summary>
        /// Saved and loaded from the file, but not covered by the backup and reject mechanism.
        /// </summary>
        public bool SobreescribirConfigPDA
        {
            get { return this.sobreescConfigPDA; }
            set { this.sobreescConfigPDA = value; }
        }

        public bool permitirCambioConfLocalPDA = false;
        public bool PermitirCambioConfLocalPDA
        {
            get { return this.permitirCambioConfLocalPDA; }
            set { this.permitirCambioConfLocalPDA = value; }
        }

        //Password que es necesario para salir de la aplicación
        string leavingPasswordSHA1 = string.Empty;
        /// <summary>
        /// Password para salir de la aplicación
        /// </summary>
        public string LeavingPasswordSHA1
        {
            get { return this.leavingPasswordSHA1; }
        }
        //Comprueba si el password es el correcto para salir de la aplicación
        /// <summary>
        /// Comprueba si el password es el correcto para salir de la aplicación
        /// </summary>
        /// <returns>true si se puede salir con password</returns>
        public bool CheckLeavingPassword(string password)
        {
            SHA1 hasher = SHA1.Create();
            byte[] passwordBytes = Misc.StrToByteArray(password);
            string passwordSHA1 = Misc.Base64Encode(hasher.ComputeHash(passwordBytes));
            if (passwordSHA1 == this.leavingPasswordSHA1)
                return true;
            else return false;
        }
        //Función que crea el hash del password que usa el usuario administrador de la PDA
        /// <summary>
        /// Crea el hash del password que usa el usuario administrador de la PDA
        /// </summary>
        /// <param name="password">El deseado password</param>
        public void SetLeavingPassword(string password)
        {
            SHA1 hasher = SHA1.Create();
            byte[] passwordBytes = Misc.StrToByteArray(password);
            this.leavingPasswordSHA1 = Misc.Base64Encode(hasher.ComputeHash(passwordBytes));
        }
        
        //Copias de respaldo de las preferencias actuales
        private Dictionary<string, bool> preferencesChanging = new Dictionary<string, bool>(15);
        /// <summary>
        /// Both dictionaries are field initializers, so they exist before the constructor body
        /// calls LoadUserPreferences.
        /// </summary>
        private Dictionary<string, PreferenceStates> preferencesBackup = new Dictionary<string, PreferenceStates>(15);
        /// <summary>
        /// Inicializa el gestor de usuario
        /// </summary>
        public ProfileManager()
        {
            // Loads the defaults and the file as soon as the object is built. A missing data
            // directory or file is created here.
            this.LoadUserPreferences();
        }
        /// <summary>
        /// Crea una nueva sesión de operario
        /// </summary>
        /// <param name="opID">Identificación del operario</param>
        /// <exception cref="InvalidOperationException">Ya existe una sesión en curso, no puede crearse otra</exception>
        public void NewSession(string opID)
        {
            // Only one operator session may exist at a time. An empty id counts as no session.
            if (this.UserIdentified)
                throw new InvalidOperationException("Ya existe una sesión en curso, no puede crearse otra");
            //Se carga el operario extrayendo las preferencias de lectura
            Program.ManagerRoute.ShowMeasuredContador(this.ShowMeasuredContador == PreferenceStates.Allow);
            this.idOperario = opID;
        }
        /// <summary>
        /// Cierra la sesión actual
        /// </summary>
        public void CloseSession()
        {
            //Se borra la informaciíon del operario y se deja de seguir la ruta actual
            this.idOperario = string.Empty;
            // Clears the meter being measured before the route is unfollowed.
            Program.ManagerForm.Measure.SetToMeasureContador(null);
            Program.ManagerRoute.UnFollowRoute();
        }

        //Directorio donde se guarda y se carga la información de los operarios y las preferencias
        private static string documentDirectory
        {
            get
            {
                return Misc.AssemblyDirectory + @"data\";
            }
        }

        //Función que establece una preferencia a la vez a partir de la string de la preferencia
        public void SetPreference(string line)
        {
            // Expects one "key : value" line. Null or empty input is ignored.
            if (line == null || line.Length <= 0)
                return;
            // Split at the first delimiter only, so a value may itself hold one (an IPv6 server).
            string[] keyValue = line.Trim().Split(PDAConfiguration.SplitDelimiter, 2);
            // The line is dropped if it has no delimiter.
            if (keyValue == null || keyValue.Length != 2)
                return;
            this.SetPreference(new KeyValuePair<string, string>(keyValue[0].Trim(), keyValue[1].Trim()));
        }
        //Función que establece una preferencia a la vez a partir de la clave y el valor
        public void SetPreference(KeyValuePair<string, string> kvp)
        {
            try
            {
                string key = kvp.Key;
                if (key.Length <= 0)
                    return;
                string strValue = kvp.Value;
                // An empty value is ignored, and the current value (normally the default) is kept.
                if (strValue.Length <= 0)
                    return;

                if (key == ProfileManager.SynchronizationServerString)
                    this.synchronizationServer = strValue;
                else if (key == ProfileManager.SynchronizationPortString)
                    this.synchronizationPort = Int32.Parse(strValue);
                else if (key == ProfileManager.BatteryMediumLevelString)
                    this.batteryMediumLevel = Int32.Parse(strValue);
                else if (key == ProfileManager.BatteryLowLevelString)
                    this.batteryLowLevel = Int32.Parse(strValue);
                else if (key == ProfileManager.LeavingPasswordString)
                    this.leavingPasswordSHA1 = strValue;
                else if (key == ProfileManager.PermitirCambioConfLocalPDAString)
                    this.permitirCambioConfLocalPDA = Boolean.Parse(strValue);
                else if (key == ProfileManager.SobreescConfigPDAString)
                    this.sobreescConfigPDA = Boolean.Parse(strValue);
                else
                {
                    PreferenceStates value;
                    if (strValue == PreferenceStates.Prompt.ToString())
                        value = PreferenceStates.Prompt;
                    else if (strValue == PreferenceStates.Allow.ToString())
                        value = PreferenceStates.Allow;
                    else if (strValue == PreferenceStates.Deny.ToString())
                        value = PreferenceStates.Deny;
                    else value = PreferenceStates.Prompt;
                    // Unknown keys added here are written back out on the next save.
                    this.preferences[key] = value;
                }
            }
            catch (Exception)
            {
                //NO se hace nada porque no se tiene ninguna información, así que es más sencillo ignorarla
            }
        }

        //Función que carga las preferencias del documento, o se establecen por defecto en caso de que
        //no exista todavía el documento
        void LoadUserPreferences()
        {
            bool documentExists = false;
            if (Directory.Exists(documentDirectory))
                if (File.Exists(documentDirectory + ProfileManager.documentName))
                    documentExists = true;

            //Se crean y cargan las preferencias por defecto
            this.LoadDefaultPreferences();
            if (documentExists)
            {
                //Sustituyo las carga de las preferencias de las por defecto
                this.LoadPreferencesFromFile(documentDirectory + documentName);
            }
            else
            {
                //Creo el documento y luego las guardo
                this.SavePreferences();
            }
            // Clears the flags that reading the file might otherwise leave looking like pending
            // edits.
            this.SetPreferencesChangingToFalse();
        }
        //Función que carga las preferencias desde un documento
        private void LoadPreferencesFromFile(string fileName)
        {
            // Lines are applied in order, so if a key appears twice, the later line wins.
            using (StreamReader reader = new StreamReader(fileName))
            {
                string strPreference;
                while ((strPreference = reader.ReadLine()) != null)
                {
                    this.SetPreference(strPreference);
                }
            }
        }
        //Establece los valores por defecto de las preferencias
        private void LoadDefaultPreferences()
        {
            this.preferences[ProfileManager.PreguntarFueraRutaString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.PreguntarLecturaMuyAltaString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.PreguntarLecturaMuyBajaString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.PreguntarYaLeidoString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.MostrarContadoresYaLeidosString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.PasarASiguienteRutaString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.PreguntarIncidenciaString] = PreferenceStates.Prompt;
            this.preferences[ProfileManager.UpdateContadoresString] = PreferenceStates.Allow;
            this.preferences[ProfileManager.UpdateLecturasString] = PreferenceStates.Allow;
            this.preferences[ProfileManager.UpdateOperariosString] = PreferenceStates.Allow;
            this.preferences[ProfileManager.UpdateOrdenRutasString] = PreferenceStates.Allow;
            this.preferences[ProfileManager.UpdateRutasString] = PreferenceStates.Allow;
            this.preferences[ProfileManager.GoToMeasureAfterScannerString] = PreferenceStates.Prompt;
            this.synchronizationPort = SynchronizationManager.DefaultPort;
            this.synchronizationServer = SynchronizationManager.DefaultHost;
            this.batteryMediumLevel = 50;
            this.batteryLowLevel = 15;
            this.SetLeavingPassword("147");
            this.SetPreferencesChangingToFalse();
        }

        //Funciones que guardan las preferenicas en un documento
        private void SavePreferences()
        {
            if (!Directory.Exists(documentDirectory))
                Directory.CreateDirectory(documentDirectory);
            this.SavePreferencesToFile(documentDirectory + documentName);
        }
        //Función que guarda las preferencias en un documento
        private void SavePreferencesToFile(string fileName)
        {
            // Passing false overwrites the file rather than appending to it.
            using (StreamWriter writer = new StreamWriter(fileName, false))
            {
                foreach (KeyValuePair<string, PreferenceStates> kvp in this.preferences)
                {
                    // Written as "Key : Value". The spaces are removed again by the Trim calls in
                    // SetPreference, and bools are written as True or False so that Boolean.Parse
                    // can read them back.
                    writer.WriteLine(kvp.Key + " : " + kvp.Value.ToString());
                }
                writer.WriteLine("SynchronizationServer : " + synchronizationServer);
                writer.WriteLine("SynchronizationPort : " + synchronizationPort);
                writer.WriteLine("BatteryMediumLevel : " + batteryMediumLevel);
                writer.WriteLine("BatteryLowLevel : " + batteryLowLevel);
                writer.WriteLine("LeavingPassword : " + leavingPasswordSHA1);
                writer.WriteLine("SobreescConfigPDA : " + this.SobreescribirConfigPDA);
                writer.WriteLine("PermitirCambioConfLocalPDA : " + this.PermitirCambioConfLocalPDA);
            }
        }

        //Sobreescribe las preferencias
        public void AcceptChanges()
        {
            this.SetPreferencesChangingToFalse();
            this.SavePreferences();
        }
        //Rechaza las preferencias
        public void RejectChanges()
        {
            foreach (KeyValuePair<string, PreferenceStates> kvp in this.preferencesBackup)
            {
                // Backups only exist for keys whose setters have run. Every backup key is also in
                // preferencesChanging, so this lookup cannot miss.
                if (this.preferencesChanging[kvp.Key])
                    this.preferences[kvp.Key] = kvp.Value;
            }

            if (this.preferencesChanging[ProfileManager.SynchronizationServerString])
                this.synchronizationServer = this.synchronizationServerBackup;
            if (this.preferencesChanging[ProfileManager.SynchronizationPortString])
                this.synchronizationPort = this.synchronizationPortBackup;

            this.SetPreferencesChangingToFalse();
        }
        //Vuelve a las preferencias por defecto
        public void ReturnToDefaults()
        {
            // This also resets the leaving password hash to the default and overwrites the file.
            this.LoadDefaultPreferences();
            this.SetPreferencesChangingToFalse();
            this.SavePreferences();
        }
        //Establece false a las variables que indican que se ha cambiado una preferencia
        private void SetPreferencesChangingToFalse()
        {
            //Para poder hacerlo rápido, lo hago hardcoded
            this.preferencesChanging[ProfileManager.PreguntarFueraRutaString] = false;
            this.preferencesChanging[ProfileManager.PreguntarLecturaMuyAltaString] = false;
            this.preferencesChanging[ProfileManager.PreguntarLecturaMuyBajaString] = false;
            this.preferencesChanging[ProfileManager.PreguntarYaLeidoString] = false;
            this.preferencesChanging[ProfileManager.MostrarContadoresYaLeidosString] = false;
            this.preferencesChanging[ProfileManager.PasarASiguienteRutaString] = false;
            this.preferencesChanging[ProfileManager.PreguntarIncidenciaString] = false;
            this.preferencesChanging[ProfileManager.UpdateContadoresString] = false;
            this.preferencesChanging[ProfileManager.UpdateLecturasString] = false;
            this.preferencesChanging[ProfileManager.UpdateOperariosString] = false;
            this.preferencesChanging[ProfileManager.UpdateOrdenRutasString] = false;
            this.preferencesChanging[ProfileManager.UpdateRutasString] = false;
            this.preferencesChanging[ProfileManager.GoToMeasureAfterScannerString] = false;
            this.preferencesChanging[ProfileManager.SynchronizationServerString] = false;
            this.preferencesChanging[ProfileManager.SynchronizationPortString] = false;
        }
    }
}
