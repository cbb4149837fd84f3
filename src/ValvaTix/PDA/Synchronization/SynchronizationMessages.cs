namespace ValvaTix.PDA.Synchronization
{
    /// <summary>
    /// This class contains all the constant messages for the connection between PDA and Desktop
    /// </summary>
    public class SynchronizationMessages
	{
	    #region Messages

        /// <summary>
        /// Fixed words exchanged with the desktop. Each must match the desktop's text exactly, case
        /// included: GoodbyePDA and GoodByeDSK differ in one capital.
        /// </summary>
        public const string HelloPDA = "HelloPDA";
		public const string HelloDSK = "HelloDSK";
		public const string Ready = "Ready";
		public const string Busy = "Busy";
		public const string Ok = "Ok";
		public const string Get = "Get";
        public const string NoMore = "NoMore";
		public const string EndOperation = "EndOperation";
		public const string OperationOk = "OperationOk";		
		public const string OperationKo = "OperationKo";		
		public const string GoodbyePDA = "GoodbyePDA";
        public const string GoodByeDSK = "GoodByeDSK";

		#endregion
	}
}
