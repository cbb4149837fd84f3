/*
 * Repeatedly simulates device work to log battery drain over time. Each pass turns the backlight
 * on, fires a four-second scanner shot when a scanner is available, picks an existing Contador
 * number and inserts a random Lectura for it through Program.ManagerData, then turns the backlight
 * off. It then appends the battery level to a log file, raises IterationDone and resets the idle
 * timer.
 */
using System;
using System.IO;
using ElleRa.Utils.AtomicTimer;
using ElleRa.Utils.PowerManagement;

namespace ValvaTix.PDA
{
	public static class Tester
	{
		public static void DoTest(long minutes)
		{
			double busyWork = 1f;
			Random random = new Random();
			int numContador = 0;
			// Overwrites the log with a header; later lines are appended, so the file holds only
			// the latest run.
			using (StreamWriter sw = new StreamWriter (@"\iterDateTimes.txt", false))
			{
				sw.WriteLine ("Start at: " + DateTime.Now);
				sw.WriteLine ("-----------------------------------");
				sw.WriteLine ("iter | battery | datetime");
				sw.WriteLine ("-----------------------------------");
			}

			AtomicTimer timer = new AtomicTimer ();
			int iteration = 0;
			long elapsedMinutes = 0;
			timer.Start ();
			// A negative minutes value loops forever; zero skips the loop entirely.
			while (minutes < 0 || elapsedMinutes < minutes)
			{
				try
				{
					PowerAPI.SetBackLightPower (true);
				}
				catch (Exception) 
				{
					busyWork = 1f;
				}

				if (Program.ScannerAvailable)
				{
					Program.Scanner.StartShot ();
					System.Threading.Thread.Sleep (4000);
					Program.Scanner.StopShot ();
				}
				
				for (int i = 0; i<10000; i++)
					busyWork *= random.NextDouble ();
				
				numContador++;
				// Advances by a random step of 1 to 9, wrapped with IntModule and 3010, until
				// ContadorTable finds that number.
				while (Program.ManagerData.ContadorTable.FindByNumContador (numContador) == null)
				{
					numContador += random.Next (1, 10);
					numContador = ElleRa.Utils.Misc.Misc.IntModule (numContador, 3010);
				}
				
				Program.ManagerData.InsertLectura (numContador, random.Next (100, 100000), DateTime.Now,
				                                  random.Next (0,6), "--bla, bla--");

				try
				{
					PowerAPI.SetBackLightPower (false);
				}
				catch (Exception) 
				{
					busyWork = 1f;
				}

				iteration++;
				using (StreamWriter sw = new StreamWriter (@"\iterDateTimes.txt", true))
				{
					sw.WriteLine ("· " + iteration + " | " + Program.LocalBattery + "% | " + DateTime.Now);
				}

				if (IterationDone != null)
					IterationDone (null, null);
				
				try
				{
					PowerAPI.SystemIdleTimerReset ();
				}
				catch (Exception)
				{
					busyWork = 2f;
				}
				// With the 4 second shot, each iteration lasts about 19 seconds plus the insert,
				// so elapsedMinutes is checked roughly three times a minute.
				System.Threading.Thread.Sleep (15000);

				// The cast truncates, so 2.9 elapsed minutes counts as 2.
				elapsedMinutes = (long)TimeSpan.FromMilliseconds (timer.Stop ()).TotalMinutes;
			}

			try
			{
				PowerAPI.SetBackLightPower (false);
			}
			catch (Exception) 
			{
				busyWork = 1f;
			}
		}

		public static event EventHandler IterationDone;
	}
}
