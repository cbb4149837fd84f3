/*
 * An exception for synchronization failures that carries an integer identifier. Either constructor
 * sets the identifier, one of them with a message, and SyncUID exposes it read-only.
 */
using System;

namespace ValvaTix.PDA.Synchronization
{
	public class SynchonizationException : ApplicationException
	{
		#region Private Fields

		private int syncUid;

		#endregion
		
		#region Properties

		public int SyncUID
		{
			get
			{ return this.syncUid; }
		}

		#endregion

		#region Constructors

		public SynchonizationException(int uid) : base()
		{
			this.syncUid = uid;
		}

		public SynchonizationException(string message, int uid) : base(message)
		{
			this.syncUid = uid;
		}

		#endregion
	}
}
