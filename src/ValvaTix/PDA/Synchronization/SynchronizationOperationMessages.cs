/*
 * Constant Spanish operation names used in PDA–desktop synchronization, one for each data set that
 * is updated, such as readings, meters, routes, route order, operators and configuration.
 */
namespace ValvaTix.PDA.Synchronization
{
	/// <summary>
	/// This class contains all operation messages.
	/// </summary>
	public class SynchronizationOperationMessages
    {
        #region Messages

        public const string UpdateLecturasConIncidencia = "Actualizar lecturas";
        public const string GetContadores = "Actualizar contadores";
        public const string GetRutas = "Actualizar rutas";
        public const string GetOrdenRutas = "Actualizar orden-rutas";
        public const string GetOperarios = "Actualizar operarios";
        public const string GetConfig = "Actualizar configuracion";

        #endregion
    }
}
