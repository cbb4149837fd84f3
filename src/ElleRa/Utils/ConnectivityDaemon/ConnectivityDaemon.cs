/*
 * Polls in a background thread whether the host has a loopback address and reports each status
 * change to callbacks. Start launches a thread that sleeps one period, checks the address list and
 * writes the result through the LastStatus setter. The setter marshals the callback onto the given
 * control's thread with Invoke when a control was supplied, and calls it directly otherwise. Stop
 * sets a flag the thread reads only after its next sleep, and a later Start makes older threads
 * exit, because each loop compares itself with the current thread field.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;


namespace ElleRa.Utils.ConnectivityDaemon
{
	public class ConnectivityDaemon
	{
		public enum ConnectivityStatus {Unknown, Cradled, Uncradled, Unchecked};
		Control control;
		ConnectivityChanged notifyStatus;
		int millisecondsSleep;
		ConnectivityStatus lastStatus;
		bool end;
		bool running;
		Thread thread;
		public delegate void ConnectivityChanged(ConnectivityStatus status);


		ConnectivityStatus LastStatus
		{
			get
			{
				return lastStatus;
			}
			set
			{
				// Callbacks fire only on a change; the status starts as Unchecked, which
				// GetCradleStatus never returns, so the first poll always notifies.
				if(lastStatus != value)
				{
					if(control != null && notifyStatus != null)
						control.Invoke(notifyStatus, new object[] {value});
					else if (notifyStatus != null)
						Notify(value);
				}
				lastStatus = value;
			}
		}

		public ConnectivityDaemon(Control control, ConnectivityChanged notifyStatus, int period)
		{
			this.control = control;
			this.notifyStatus = notifyStatus;
			// Period is polls per minute, clamped to 1..60; for example, 4 gives 60000/4 = 15000
			// ms between polls.
			if(period > 60)
				period = 60;
			if(period < 1)
				period = 1;
			this.millisecondsSleep = 60000/period;
			lastStatus = ConnectivityStatus.Unchecked;
		}

		public void AddNotifyDelegate(ConnectivityChanged notifyStatus)
		{
			// With a control set, at most one delegate may be held; a null argument is always
			// accepted.
			if(notifyStatus != null && this.notifyStatus != null && control != null)
				throw new InvalidOperationException("Cannot have more than one delegate if a control must be notified");
			this.notifyStatus += notifyStatus;
		}

		private void Notify(ConnectivityStatus status)
		{
			notifyStatus(status);
		}

		public void Start()
		{
			Start("CradleDaemon");
		}

		public void Start(string threadName)
		{
			// Each call starts a new thread, which replaces the one polling so far; the flags are
			// set after it starts.
			thread = new Thread(new ThreadStart(TestCradleDaemon));
			thread.Name = threadName;
			thread.Start();
			running = true;
			end = false;
		}

		public void Stop()
		{
			end = true;
		}

		private void TestCradleDaemon()
		{
			while(true)
			{
				Thread.Sleep(millisecondsSleep);
				if(end || thread != Thread.CurrentThread)
					break;
				LastStatus = GetCradleStatus();
			}
			// Only the thread still stored in the field clears the flag, so a replaced thread
			// leaves its successor marked as running.
			if(thread == Thread.CurrentThread)
				running = false;
		}

		public ConnectivityStatus Status
		{
			get
			{
				return lastStatus;
			}
		}

		public bool Running
		{
			get
			{
				return running;
			}
		}

		static ConnectivityStatus GetCradleStatus()
		{
			String loopbackIP = "127.0.0.1";
			try
			{
				IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
				foreach(IPAddress address in host.AddressList)
				{
					if(address.ToString() == loopbackIP)
						return ConnectivityStatus.Uncradled;
				}
				return ConnectivityStatus.Cradled;
			}
			catch(SocketException)
			{
				return ConnectivityStatus.Unknown;
			}
			catch(ArgumentNullException)
			{
				return ConnectivityStatus.Unknown;
			}
			catch(ArgumentException)
			{
				return ConnectivityStatus.Unknown;
			}
		}
	}
}
