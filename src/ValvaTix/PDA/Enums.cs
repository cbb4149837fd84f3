using ValvaTix.PDA.DataModel;

namespace ValvaTix.PDA
{
    /// <summary>
    /// Estados en los que se puede estar en la aplicación
    /// </summary>
    public enum ApplicationStates
    {
        /// <summary>
        /// Aplicación no comenzada
        /// </summary>
        Unstarted,
        /// <summary>
        /// Aplicación en estado de comienzo
        /// </summary>
        Starting,
        /// <summary>
        /// Aplicación cargando base de datos
        /// </summary>
        Loading,
        /// <summary>
        /// Aplicación en login
        /// </summary>
        Login,
        /// <summary>
        /// Aplicación en pantalla de elección de rutas
        /// </summary>
        Select,
        /// <summary>
        /// Aplicación realizando una ruta
        /// </summary>
        SelectRoute,
        /// <summary>
        /// Aplicación en pantalla de ruta
        /// </summary>
        Route,
        /// <summary>
        /// Aplicación en pantalla de lectura
        /// </summary>
        Measure,
        /// <summary>
        /// Aplicación introduciendo mediciones manualmente
        /// </summary>
        Incidencing,
        /// <summary>
        /// Aplicación en pantalla de configuración
        /// </summary>
        Configure,
        /// <summary>
        /// Aplicación sincronizándose con la central
        /// </summary>
        Synchronizing,
        /// <summary>
        /// Aplicación configurando la sincronización
        /// </summary>
        SynchronizationConfigure,
        /// <summary>
        /// Aplicación terminándose
        /// </summary>
        Ending,
        /// <summary>
        /// Aplicación cancelada por operario
        /// </summary>
        Blocked,
        /// <summary>
        /// Aplicación saliendo con password
        /// </summary>
        Leaving,
        /// <summary>
        /// Aplicación cambiando el password
        /// </summary>
        ChangingPassword,
        /// <summary>
        /// Aplicación cerrando por error
        /// </summary>
        Error
    }
    /// <summary>
    /// Manejador de los eventos de recepción de información de la pistola
    /// </summary>
    /// <param name="e">Argumentos de llamada</param>
    /// <param name="sender">PDAScanner que manda los datos</param>
    public delegate void PDAScannerDataReadHandler(PDAScannerEvent e, PDAScanner sender);
    /// <summary>
    /// Estados que puede tomar una preferencia
    /// </summary>
    public enum PreferenceStates
    {
        /// <summary>
        /// Se debe preguntar si se produce esta acción la próxima vez
        /// </summary>
        Prompt,
        /// <summary>
        /// Se debe realizar la acción siempre
        /// </summary>
        Allow,
        /// <summary>
        /// Se debe denegar la acción siempre
        /// </summary>
        Deny
    }
}
