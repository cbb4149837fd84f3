/*
 * Event data for synchronization progress that holds two settable strings, an operation name and a
 * message. Both stay null until assigned, since the constructor sets nothing.
 */
using System;

namespace ValvaTix.PDA.Synchronization
{
	public class SynchronizationEvent : EventArgs
	{
		#region Constructors

		public SynchronizationEvent() : base()
		{
		}

		#endregion

		#region Properties

		public string Operation
		{
			get { return this.operation; }
			set { this.operation = value; }
		}

		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}

		#endregion

		#region Private Fields

		private string operation;
		private string message;

		#endregion
	}
}
