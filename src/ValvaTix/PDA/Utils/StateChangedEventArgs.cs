/*
 * Defines the event data and delegate that carry a multi-state button's new state index.
 */
using System;
namespace ValvaTix.PDA.Utils
{
	public class MultiStatesStateChanged: EventArgs
	{
		public MultiStatesStateChanged(int state)
		{
			this.state = state;
		}
		private int state;
		public int State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
			}
		}
	}

	public delegate void StateChangedDelegate(object sender, MultiStatesStateChanged e);
}
