// Stand-in for the Datalogic scanner SDK (datalogic.pdc) for running the program on desktop Mono:
// only the members the program uses (src/ValvaTix/PDA/PDAScanner.cs). Each line of standard input read while
// the scanner is enabled is one scan; EOF ends the reader quietly. Soft-trigger calls do nothing.
using System;
using System.Threading;

namespace datalogic.pdc
{
	/// <summary>Events raised by the scanner; only the end of a read is used.</summary>
	public enum DLScannerEvent
	{
		E_FINISH
	}

	/// <summary>Handler of the scanner events.</summary>
	public delegate void DLScannerListener(DLScannerEvent e, DLScanner sender);

	/// <summary>The scanner device, reading its barcodes from standard input.</summary>
	public class DLScanner
	{
		private SynchronizationContext context;
		private Thread reader;
		private volatile bool enabled;
		private volatile bool stopped;

		/// <summary>Raised on the thread that called init() after each read.</summary>
		public event DLScannerListener Listeners;

		/// <summary>Text of the last barcode read.</summary>
		public string BarcodeDataAsText { get; private set; }

		/// <summary>Captures the caller's context (UI thread) and starts reading standard input.</summary>
		public void init()
		{
			if (reader != null) return;
			stopped = false;
			context = SynchronizationContext.Current;
			reader = new Thread(Read) { IsBackground = true, Name = "DLScanner stand-in" };
			reader.Start();
		}

		public void scanEnable() { enabled = true; }
		public void scanDisable() { enabled = false; }
		public void deinit() { stopped = true; enabled = false; reader = null; }
		public void pressSoftTrigger() { }
		public void releaseSoftTrigger() { }

		private void Read()
		{
			try
			{
				string line;
				while (!stopped && (line = Console.In.ReadLine()) != null)
				{
					if (!enabled || stopped) continue;
					string code = line.Trim();
					if (context != null) context.Post(delegate { Raise(code); }, null);
					else Raise(code);
				}
			}
			catch (Exception) { }
		}

		private void Raise(string code)
		{
			BarcodeDataAsText = code;
			DLScannerListener listeners = Listeners;
			if (listeners != null) listeners(DLScannerEvent.E_FINISH, this);
		}
	}
}
