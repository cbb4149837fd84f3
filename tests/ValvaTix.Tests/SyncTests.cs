using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ElleRa.Utils.ConnectivityDaemon;
using ValvaTix.PDA;
using ValvaTix.PDA.Synchronization;
using ValvaTix.PDA_CE.Database;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	/// <summary>Synchronization against the stand-in central, started by each test.</summary>
	public partial class Jobs
	{
		static Form Sync { get { return Program.ManagerForm.Synchronization; } }
		static string SyncLog { get { return Ui(() => ((TextBox)Get(Sync, "txbLog")).Text); } }
		static readonly string CentralOut = Path.Combine(Dir, "data/central.out");
		/// <summary>
		/// A fixed reading time; the assertions expect it in the central's output as "05/06/2024
		/// 07:08:09", month first.
		/// </summary>
		static readonly DateTime When = new DateTime(2024, 5, 6, 7, 8, 9);

		/// <summary>Main menu → Configuración → Sync: the synchronization screen.</summary>
		static void OpenSync()
		{
			WaitFor(() => Program.ManagerSynchronization.SynchronizationAvailable); // its first notice, before anyone logs in
			if (Current == Program.ManagerForm.Measure) Key(Current, Keys.F1); // left there by a scan (J11)
			LogIn();
			Ui(() => { Program.ManagerProfile.SynchronizationServer = "127.0.0.1"; Program.ManagerProfile.SynchronizationPort = CentralPort; Program.ManagerProfile.AcceptChanges(); });
			Form conf = Program.ManagerForm.Configure;
			Press(Program.ManagerForm.Select, "rbtConfiguracion");
			// Besides the screen, the wait covers the Sync button being enabled: J18 shows that
			// button off while the device is reported uncradled.
			WaitFor(() => Current == conf && Ui(() => ((Control)Get(conf, "rbtSync")).Enabled));
			Press(conf, "rbtSync");
			WaitFor(() => Current == Sync);
		}

		/// <summary>Salir on the synchronization screen, then on Configuración: the main menu.</summary>
		static void BackToMenu()
		{
			Key(Sync, Keys.F1);
			WaitFor(() => Current == Program.ManagerForm.Configure);
			Press(Program.ManagerForm.Configure, "rbt1");
			WaitFor(() => Current == Program.ManagerForm.Select);
		}

		/// <summary>The program's tables as the stand-in's data sections, to be edited by the test.</summary>
		static Dictionary<string, List<string>> Tables()
		{
			var d = new Dictionary<string, List<string>>();
			// All five sections always exist, even when empty, so the data file has every header.
			// "configuracion" is never filled from the program, so tests add their own records
			// there.
			foreach (string s in new[] { "contadores", "rutas", "ordenrutas", "operarios", "configuracion" }) d[s] = new List<string>();
			Ui(() =>
			{
				// A meter row becomes pipe-joined fields with an invariant "G" date, -1 in the
				// fourth place and True last. This matches the new meter record J17a adds:
				// "...|-1|10|60|5|45|9101|S9101|50|5|True".
				foreach (AguasDatabaseDataSet.ContadorRow c in Data.ContadorTable.Rows)
					d["contadores"].Add(string.Join("|", c.Abonado, c.Direccion, c.FechaUltimaLectura.ToString("G", System.Globalization.CultureInfo.InvariantCulture), -1, c.M3UltimaLectura,
						c.EstimadorMayor, c.EstimadorMenor, c.PrevConsumo, c.NumContador, c.NumSerie, c.IndicadorConsAlto, c.IndicadorConsBajo, true));
				foreach (AguasDatabaseDataSet.RutaRow r in Data.RutaTable.Rows) d["rutas"].Add(r.CodRuta + "|" + r.Nombre);
				foreach (AguasDatabaseDataSet.OrdenRutaRow o in Data.OrdenRutaTable.Rows) d["ordenrutas"].Add(o.fk_Contador + "|" + o.fk_Ruta + "|" + o.orden);
				foreach (AguasDatabaseDataSet.OperarioRow o in Data.OperarioTable.Rows) d["operarios"].Add(o.login + "|" + o.password + "|" + o.nombre);
			});
			return d;
		}

		/// <summary>Starts the stand-in central on the data, ready for the program.</summary>
		static Process Central(Dictionary<string, List<string>> data, string output)
		{
			string file = Path.Combine(Dir, "data/central.dat");
			using (StreamWriter w = new StreamWriter(file))
				foreach (var section in data) { w.WriteLine("[" + section.Key + "]"); foreach (string line in section.Value) w.WriteLine(line); }
			var start = new ProcessStartInfo("mono", string.Join(" ", "\"" + Path.Combine(Dir, "Central.exe") + "\"", CentralPort, "\"" + file + "\"", "\"" + output + "\""));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process central = Process.Start(start);
			Assert.StartsWith("Listening", central.StandardOutput.ReadLine());
			return central;
		}

		/// <summary>Sincronizar against the stand-in on the data (none: stopped); waits for the end, gives the log.</summary>
		static string Synchronize(Dictionary<string, List<string>> data, string output)
		{
			Process central = data == null ? null : Central(data, output);
			try
			{
				Press(Sync, "rbtPerformSynchronization");
				// A session has ended once the log shows "duración" and the manager no longer
				// reports Synchronizing; this wait is longer than the default.
				WaitFor(() => SyncLog.Contains("duración") && !Program.ManagerSynchronization.Synchronizing, 30);
				return SyncLog;
			}
			finally
			{
				if (central != null) { central.Kill(); central.WaitForExit(); }
			}
		}

		[Fact]
		public void J16_SettingsScreenSavesTogglesServerAndPort()
		{
			OpenSync();
			Form conf = Program.ManagerForm.SynchronizationConfiguration;
			Key(Sync, Keys.F2);
			WaitFor(() => Current == conf);
			string prefs = Path.Combine(Dir, "data/preferences.dat");
			// Each press toggles the operator-update preference and writes it to preferences.dat
			// at once. The second press restores Allow for later tests.
			Press(conf, "rmsOperarios");
			Assert.Contains("UpdateOperarios : Deny", File.ReadAllText(prefs));
			Press(conf, "rmsOperarios");
			Assert.Contains("UpdateOperarios : Allow", File.ReadAllText(prefs));
			foreach (string[] server in new[] { new[] { "localhost", "47091" }, new[] { "::1", "47091" }, new[] { "127.0.0.1", "" + CentralPort } })
			{
				Ui(() => { ((TextBox)Get(conf, "txbServer")).Text = server[0]; ((TextBox)Get(conf, "tnbPort")).Text = server[1]; });
				// Server and port must be written on consecutive lines. Removing "\r" makes the
				// check hold for either line ending.
				Assert.Contains("SynchronizationServer : " + server[0] + "\nSynchronizationPort : " + server[1] + "\n", File.ReadAllText(prefs).Replace("\r", ""));
				Assert.Equal(server[0], new ProfileManager().SynchronizationServer); // as read at the next start
			}
			Key(conf, Keys.F1);
			WaitFor(() => Current == Sync);
			BackToMenu();
		}

		[Fact]
		public void J17a_SincronizarUploadsReadingsBringsTablesInStepAndAppliesConfiguration()
		{
			OpenSync();
			File.Delete(CentralOut);
			// Two readings are queued. Meter 101 has 1500 with incident 0 and no text. Meter 103
			// has 1400 with incident 3 and a text that itself contains a pipe. Both appear in the
			// central's output at the end of their lines.
			Ui(() => { Data.InsertLectura(101, 1500, When, 0, ""); Data.InsertLectura(103, 1400, When, 3, "fuga | grifo"); });
			int routes = Program.ManagerRoute.Count;
			// While the tables are committed the run is still on, with its finished operations on record.
			string commit = null;
			// The handler records, at the moment the table commit starts, the Synchronizing flag
			// joined with OperationsDone; a leading "True" shows the run was still on.
			SynchronizationEventHandler committing = (o, e) => { if (e.Operation == "Actualizar base de datos") commit = Program.ManagerSynchronization.Synchronizing + Program.ManagerSynchronization.OperationsDone; };
			Program.ManagerSynchronization.OperationStarted += committing;
			var d = Tables();
			// A new meter 9101 on a new route 9 at order 0, plus a new operator juan; the
			// operator's login is used at the end of this test.
			d["contadores"].Add("Nuevo|Calle Este 1|05/06/2024 07:08:09|-1|10|60|5|45|9101|S9101|50|5|True");
			d["rutas"].Add("9|Este");
			d["ordenrutas"].Add("9101|9|0");
			d["operarios"].Add("juan|juan123|Juan");
			// A PDA-WM5 record that may overwrite sets GoToMeasureAfterScanner to Deny. The test
			// checks it in both the profile and preferences.dat.
			d["configuracion"].Add("DeviceType : PDA-WM5|SobreescConfigPDA : True|PermitirCambioConfLocalPDA : True|GoToMeasureAfterScanner : Deny|");

			string log = Synchronize(d, CentralOut);
			Program.ManagerSynchronization.OperationStarted -= committing;
			foreach (string step in new[] { "1 contadores a añadir recibidos", "Lecturas eliminadas", "Orden-rutas actualizados", "Configuración actualizada" })
				Assert.Contains(step, log);
			Assert.StartsWith("True;", commit);
			Assert.Contains("0|05/06/2024 07:08:09|1500|101|\n", File.ReadAllText(CentralOut));
			Assert.Contains("3|05/06/2024 07:08:09|1400|103|fuga | grifo\n", File.ReadAllText(CentralOut));
			Assert.Equal(0, Data.LecturaActualTable.Count);
			// A new DataManager reads what was saved, so these checks cover persistence rather
			// than the in-memory tables.
			DataManager fresh = new DataManager();
			// Once its reading is uploaded, meter 101 goes back to having no current reading (-1).
			Assert.Equal(-1, fresh.ContadorTable.FindByNumContador(101).fk_lecturaActual);
			Assert.Equal("Calle Este 1", fresh.ContadorTable.FindByNumContador(9101).Direccion);
			Assert.Equal("Este", fresh.RutaTable.FindByCodRuta(9).Nombre);
			Assert.NotNull(fresh.OrdenRutaTable.FindByfk_Contadorfk_Ruta(9101, 9));
			Assert.Equal(routes + 1, Program.ManagerRoute.Count);
			Assert.Equal(PreferenceStates.Deny, Program.ManagerProfile.GoToMeasureAfterScanner);
			Assert.Contains("GoToMeasureAfterScanner : Deny", File.ReadAllText(Path.Combine(Dir, "data/preferences.dat")));

			BackToMenu();
			// Logging out and in as juan proves the received operator table is in use.
			Press(Program.ManagerForm.Select, "rbt1");
			WaitFor(() => Current == Program.ManagerForm.Login);
			Enter("juan");
			WaitFor(() => Current == Program.ManagerForm.Select);
		}

		[Fact]
		public void J17b_FailedSessionChangesNothingAndTheNextSendsTheReadingsAgain()
		{
			OpenSync();
			Ui(() => Data.InsertLectura(102, 1600, When, 0, ""));
			int routes = Program.ManagerRoute.Count;
			var d = Tables();
			// Dropping the rows J17a added means a successful session deletes meter 9101, route 9
			// and its route order.
			d["contadores"].RemoveAll(s => s.Contains("|9101|"));
			d["rutas"].Remove("9|Este");
			d["ordenrutas"].Remove("9101|9|0");
			// The stand-in cannot write the readings (a folder): it closes before GoodByeDSK; then it is stopped.
			Assert.Contains("Error cerrando conexión", Synchronize(d, Dir));
			Assert.Contains("Error estableciendo conexión", Synchronize(null, null));
			// The program's tables and a fresh load must both still hold 9101 and the single
			// reading: neither failed session changed anything.
			foreach (DataManager data in new[] { Data, new DataManager() })
			{
				Assert.NotNull(data.ContadorTable.FindByNumContador(9101));
				Assert.NotNull(data.RutaTable.FindByCodRuta(9));
				Assert.NotNull(data.OrdenRutaTable.FindByfk_Contadorfk_Ruta(9101, 9));
				Assert.Equal(1, data.LecturaActualTable.Count);
			}
			Assert.Equal(routes, Program.ManagerRoute.Count);

			// The meter deleted in the same session as the readings are sent.
			Assert.Contains("Lecturas eliminadas", Synchronize(d, CentralOut));
			// The reading kept through the failures is sent in the next successful session.
			Assert.Contains("0|05/06/2024 07:08:09|1600|102|\n", File.ReadAllText(CentralOut));
			DataManager fresh = new DataManager();
			Assert.Null(fresh.ContadorTable.FindByNumContador(9101));
			Assert.Null(fresh.RutaTable.FindByCodRuta(9));
			Assert.Equal(0, fresh.LecturaActualTable.Count);
			Assert.Equal(-1, fresh.ContadorTable.FindByNumContador(102).fk_lecturaActual);
			// The route count falls by one for the deleted route 9.
			Assert.Equal(routes - 1, Program.ManagerRoute.Count);
			BackToMenu();
		}

		[Fact]
		public void J17c_UpdatePreferenceSetToNoLeavesThatTableAlone()
		{
			OpenSync();
			Form conf = Program.ManagerForm.SynchronizationConfiguration;
			Key(Sync, Keys.F2);
			WaitFor(() => Current == conf);
			// This press turns route updates off; J16 left the preference at Allow.
			Press(conf, "rmsRutas");
			Key(conf, Keys.F1);
			WaitFor(() => Current == Sync);
			var d = Tables();
			// Both a new route and a new operator are offered, but only the operator may be
			// applied.
			d["rutas"].Add("8|Oeste");
			d["operarios"].Add("maria|maria456|María");
			try
			{
				string log = Synchronize(d, CentralOut);
				Assert.Contains("Operarios actualizados", log);
				Assert.DoesNotContain("Rutas actualizadas", log);
				Assert.NotNull(Data.OperarioTable.FindBylogin("maria"));
				Assert.Null(Data.RutaTable.FindByCodRuta(8));
			}
			finally { Ui(() => { Program.ManagerProfile.UpdateRutas = PreferenceStates.Allow; Program.ManagerProfile.AcceptChanges(); }); }
			BackToMenu();
		}

		[Fact]
		public void J17d_ConfigurationAppliedOnlyFromTheFirstPdaWm5RecordThatMayOverwrite()
		{
			OpenSync();
			ProfileManager profile = Program.ManagerProfile;
			// The battery levels are saved so the test can show that records which are not applied
			// leave them unchanged.
			int medium = profile.BatteryMediumLevel, low = profile.BatteryLowLevel;
			var d = Tables();
			// The first record is WM5 but may not overwrite; the second is WM6. The third is the
			// first WM5 record allowed to overwrite, so Prompt and "::1" are applied. The fourth
			// would set PermitirCambioConfLocalPDA to False, but it stays true, as J17a set it.
			d["configuracion"].AddRange(new[] {
				"DeviceType : PDA-WM5|SobreescConfigPDA : False|BatteryMediumLevel : 41|",
				"DeviceType : PDA-WM6|SobreescConfigPDA : True|BatteryLowLevel : 11|",
				"DeviceType : PDA-WM5|SobreescConfigPDA : True|GoToMeasureAfterScanner : Prompt|SynchronizationServer : ::1|",
				"DeviceType : PDA-WM5|SobreescConfigPDA : True|PermitirCambioConfLocalPDA : False|" });
			Assert.Contains("Configuración actualizada", Synchronize(d, CentralOut));
			Assert.Equal(new object[] { medium, low, PreferenceStates.Prompt, true, "::1" },
				new object[] { profile.BatteryMediumLevel, profile.BatteryLowLevel, profile.GoToMeasureAfterScanner, profile.PermitirCambioConfLocalPDA, profile.SynchronizationServer });
			BackToMenu();
		}

		[Fact]
		public void J17e_CancelarStopsTheSynchronizationAndRollsBackWhatItReceived()
		{
			OpenSync();
			var d = Tables();
			// Removing meter 300 from the offered meters makes the session delete it.
			d["contadores"].RemoveAll(s => s.Contains("|300|S300|"));
			// The worker is held once the deletion of meter 300 is applied, as a slow central would.
			ManualResetEvent hold = new ManualResetEvent(false);
			// The handler blocks the worker for up to 10000 ms at the deletion message, leaving
			// time to press Cancelar while the session is still running.
			SynchronizationEventHandler stop = (o, e) => { if (e.Message == "1 contadores a borrar recibidos") hold.WaitOne(10000); };
			Program.ManagerSynchronization.OperationAdvanced += stop;
			Process central = Central(d, CentralOut);
			try
			{
				Press(Sync, "rbtPerformSynchronization");
				WaitFor(() => SyncLog.Contains("1 contadores a borrar recibidos"));
				Press(Sync, "rbtCancel");
				Assert.Equal("¿Cancelar sincronización?", Answer(true));
				// The session is over and the meter table has no pending changes: the received
				// deletion has been rolled back.
				WaitFor(() => !Program.ManagerSynchronization.Synchronizing && Ui(() => Data.ContadorTable.GetChanges() == null));
				Assert.Contains("Sincronización cancelada", SyncLog);
				Assert.NotNull(Data.ContadorTable.FindByNumContador(300));
			}
			finally
			{
				Program.ManagerSynchronization.OperationAdvanced -= stop;
				// Releasing the hold after unsubscribing frees the worker if it is still blocked,
				// so it cannot stay stuck into later tests.
				hold.Set();
				central.Kill();
				central.WaitForExit();
			}
			BackToMenu();
		}

		[Fact]
		public void J17f_TextSelectedInTheLogDoesNotStopTheNextSession()
		{
			OpenSync();
			var d = Tables();
			// A first session on unchanged data must finish normally.
			Assert.Contains("duración", Synchronize(d, CentralOut));
			File.Delete(CentralOut);
			Ui(() => Data.InsertLectura(103, 1700, When, 0, ""));
			Process central = Central(d, CentralOut);
			try
			{
				// A stylus selection in the log, then Sincronizar tapped: the central gets the reading of a second session.
				User("mousemove 20 140 mousedown 1 mousemove 120 200 mouseup 1 mousemove 190 24 click 1");
				// The reading of meter 103 reaching the output shows the second session ran
				// despite the selection.
				WaitFor(() => File.Exists(CentralOut) && File.ReadAllText(CentralOut).Contains("|1700|103|"), 30);
				WaitFor(() => SyncLog.Contains("duración") && !Program.ManagerSynchronization.Synchronizing, 30);
			}
			finally
			{
				central.Kill();
				central.WaitForExit();
			}
			// A click at (50, 303) leaves the synchronization screen for Configuración, as F1 does
			// in BackToMenu.
			User("mousemove 50 303 click 1");
			WaitFor(() => Current == Program.ManagerForm.Configure);
			Press(Program.ManagerForm.Configure, "rbt1");
			WaitFor(() => Current == Program.ManagerForm.Select);
		}

		[Fact]
		public void J18_ConnectionDetectedAsksThenOpensSynchronization()
		{
			LogIn();
			Form conf = Program.ManagerForm.Configure;
			Control button = (Control)Get(conf, "rbtSync");
			Press(Program.ManagerForm.Select, "rbtConfiguracion");
			WaitFor(() => Current == conf);
			// Setting the daemon's non-public LastStatus to Uncradled disables Sync. When the
			// device is next seen connected, it counts as a change and the question is asked.
			typeof(ConnectivityDaemon).GetProperty("LastStatus", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(Program.connectivityDaemon, ConnectivityDaemon.ConnectivityStatus.Uncradled);
			Assert.False(Ui(() => button.Enabled));
			// The poller sees the device connected again within a second.
			Assert.Equal("Conexión detectada, ¿Iniciar sincronización?", Answer(true));
			// Answering yes opens the synchronization screen, and Sync is enabled again.
			WaitFor(() => Current == Sync && Ui(() => button.Enabled));
			BackToMenu();
		}
	}
}
