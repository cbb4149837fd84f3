namespace ValvaTix.PDA
{
	/// <summary>
	/// States in wich the program can be.
	/// </summary>
	public enum ApplicationStates
	{
		/// <summary>Application starting, nothing to do yet</summary>
		Starting,
		/// <summary>Main menu showed</summary>
		MainMenu,
		/// <summary>User is not logged yet</summary>
		NotLogged,
		/// <summary>Not used</summary>
		GettingOrder,
		/// <summary>Not used</summary>
		AssignedToOrder,
		/// <summary>Not used</summary>
		AssignedToOrderNotWindow,
		/// <summary>Eyyy! making lectura, 100% boxed</summary>
		TakingLectura,
		/// <summary>Not used</summary>
		AnswerOrder,
		/// <summary>Waiting user to write lectura (if not accion comercial involved)</summary>
		WaitingLectura,
		/// <summary>is downloading image and single pises from server</summary>
		DownloadingPises,
		/// <summary>is downloading lecturas (or other relevant data) from manga</summary>
		GettingPlantilla,
		/// <summary>is waiting to get a connection and send data</summary>
		SendingLecturas,
		/// <summary>is sending yet</summary>
		SendingLecturasNoWindow,
		/// <summary>ends before an abnormal exit</summary>
		EndingProgram
	}
}
