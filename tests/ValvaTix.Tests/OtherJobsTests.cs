/*
 * Drives the exit screen and its password, logging out, the screen block, the reading preferences,
 * the battery indicator and the endurance run. It checks both the screens and what they write to
 * data/preferences.dat. Private members are reached by reflection: Tick invokes a form's
 * non-public timer handler, and PaintedBatteryColour paints the battery info into a bitmap and
 * looks for its colour. Tests that change shared state restore it in a finally block, so later
 * tests start from the same profile: preferences, the battery variable, the profile's battery
 * levels and the sync server.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValvaTix.PDA;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Interface;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	/// <summary>Exit and its password, log out, screen block, reading preferences, battery, endurance run.</summary>
	public partial class Jobs
	{
		/// <summary>
		/// Read from disk at each use, so an assertion sees what the program last saved.
		/// </summary>
		static string PreferencesDat { get { return File.ReadAllText(Path.Combine(Dir, "data/preferences.dat")); } }

		static string Sha1Base64(string password)
		{
			// The exit password is compared as base64 of the SHA-1 hash over its ASCII bytes, the
			// form it takes in the LeavingPassword line.
			return Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(password)));
		}

		/// <summary>Taps the box and types the text in it.</summary>
		static void Type(Form form, string box, string text) { Ui(() => { TextBox b = (TextBox)Get(form, box); b.Focus(); b.Text = text; }); }

		/// <summary>Raises a form's timer handler as its tick does; it may open the low battery alert.</summary>
		static void Tick(Form form, string handler)
		{
			// The handler gets a null sender and empty args. It is posted rather than run through
			// Ui, so a low battery alert it opens does not hold the test.
			Post(() => form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
			Ui(() => { });
		}

		/// <summary>Sets the coredll stand-in's battery (null: unset, 100) and waits for the info thread to read it.</summary>
		static void SetBattery(int? percent)
		{
			Environment.SetEnvironmentVariable("PDA_BATTERY_PERCENT", percent == null ? null : percent.ToString());
			// An unset variable must read as 100, which the next WaitFor also expects.
			WaitFor(() => Program.LocalBattery == (percent ?? 100), 5);
		}

		/// <summary>Colour of the battery percentage that every screen paints.</summary>
		static Color PaintedBatteryColour()
		{
			using (Bitmap bitmap = new Bitmap(GraphicsDrawer.FormWidth, GraphicsDrawer.FormHeight))
			{
				Ui(() => { using (Graphics g = Graphics.FromImage(bitmap)) { g.Clear(Color.White); Program.PaintBatteryInfo(g); } });
				foreach (Color colour in new[] { Color.Green, Color.Orange, Color.Red })
					for (int x = 0; x < GraphicsDrawer.FormWidth; x++)
						for (int y = 296; y < GraphicsDrawer.FormHeight; y++)
							if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb()) return colour;
			}
			return Color.Empty;
		}

		/// <summary>From the main menu: Salir logs out, then the login's Salir opens the exit screen.</summary>
		static Leaving OpenLeaving()
		{
			LogIn();
			// F1 on the main menu logs out; F1 on the login screen opens the exit screen.
			Key(Program.ManagerForm.Select, Keys.F1);
			Key(Program.ManagerForm.Login, Keys.F1);
			Assert.Same(Program.ManagerForm.Exiting, Current);
			return Program.ManagerForm.Exiting;
		}

		[Fact]
		public void J04_ExitPasswordChangesOnlyWithTheOldOneAndItsHashIsSaved()
		{
			Leaving leaving = OpenLeaving();
			PasswordChanging change = Program.ManagerForm.PasswordChanging;
			// rbt3 on the exit screen opens the password change screen.
			Press(leaving, "rbt3");
			Assert.Same(change, Current);
			Type(change, "txbOldPass", "258");
			Assert.False(Ui(() => ((Control)Get(change, "rbt2")).Enabled));
			Type(change, "txbOldPass", "147");
			// Save enables only once the old password typed matches the current one, 147.
			Assert.True(Ui(() => ((Control)Get(change, "rbt2")).Enabled));
			Type(change, "txbNewPass", "258");
			Press(change, "rbt2");
			Assert.Same(leaving, Current);
			// The trailing newline makes the match cover the whole stored hash, not a prefix of a
			// longer value.
			Assert.Contains("LeavingPassword : " + Sha1Base64("258") + Environment.NewLine, PreferencesDat);
			Assert.True(Program.ManagerProfile.CheckLeavingPassword("258"));
			Assert.False(Program.ManagerProfile.CheckLeavingPassword("147"));

			// Back to the password Driver.Start left (the default), with F2 this time.
			Press(leaving, "rbt3");
			Type(change, "txbOldPass", "258");
			Type(change, "txbNewPass", "147");
			// F2 saves like rbt2.
			Key(change, Keys.F2);
			Assert.Same(leaving, Current);
			Assert.Contains("LeavingPassword : " + Sha1Base64("147") + Environment.NewLine, PreferencesDat);
			Press(leaving, "rbt1");
			// rbt1 leaves the exit screen, and LogIn restores the session later tests expect.
			LogIn();
		}

		[Fact]
		public void J05_LogOutClosesTheSessionUnfollowsTheRouteAndShowsLogin()
		{
			LogIn();
			// A route is followed first, so the test can show that logging out drops it.
			Ui(() => Program.ManagerRoute.FollowRoute(1));
			Press(Program.ManagerForm.Select, "rbt1");
			Assert.Same(Program.ManagerForm.Login, Current);
			Assert.Equal(ApplicationStates.Login, Program.State);
			Assert.True(Ui(() => Program.ManagerForm.Login.Visible && !Program.ManagerForm.Select.Visible));
			Assert.False(Program.ManagerProfile.UserIdentified);
			Assert.Null(Program.ManagerRoute.RouteFollowed);
			// The operator box comes back empty for the next user.
			Assert.Equal("", Ui(() => ((TextBox)Get(Program.ManagerForm.Login, "txbOperario")).Text));
			LogIn();
		}

		[Fact]
		public void J06_BlockedScreenOpensOnF1F2F1ByKeysOrButtons()
		{
			LogIn();
			Form select = Program.ManagerForm.Select, blocked = Program.ManagerForm.Blocking;
			// F2 on the main menu blocks the screen.
			Key(select, Keys.F2);
			Assert.Same(blocked, Current);
			Assert.Equal(ApplicationStates.Blocked, Program.State);
			Key(blocked, Keys.F1);
			Key(blocked, Keys.F2);
			// F1 then F2 is not yet enough; the third key, F1, completes the sequence.
			Assert.Same(blocked, Current);
			Key(blocked, Keys.F1);
			Assert.Same(select, Current);

			Key(select, Keys.F2);
			// The same F1, F2, F1 sequence works through the buttons rbt1, rbt2, rbt1.
			foreach (string button in new[] { "rbt1", "rbt2", "rbt1" })
				Press(blocked, button);
			Assert.Same(select, Current);
		}

		[Fact]
		public void J06b_BlockSequenceRestartsOnAWrongKeyTheTimeoutOrAButtonAmidKeys()
		{
			LogIn();
			Form select = Program.ManagerForm.Select, blocked = Program.ManagerForm.Blocking;
			Key(select, Keys.F2);
			foreach (Keys key in new[] { Keys.F1, Keys.Escape, Keys.F2, Keys.F1 })
				Key(blocked, key);
			Assert.Same(blocked, Current);
			// Escape restarts the count and F2 is not a first step, so only the last F1 counts:
			// state 1.
			Assert.Equal(1, (int)Get(blocked, "combinationState"));

			Tick(blocked, "TimerTick");   // the 10 s ran out after that F1
			Key(blocked, Keys.F2);
			Key(blocked, Keys.F1);
			Press(blocked, "rbt2");       // ignored: a key attempt is under way
			Press(blocked, "rbt1");
			Assert.Same(blocked, Current);
			// The ignored buttons left the count at 1 after F1, so F2 then F1 complete it.
			Key(blocked, Keys.F2);
			Key(blocked, Keys.F1);
			Assert.Same(select, Current);
		}

		[Fact]
		public void J15_ReadingPreferencesSavedAtOnceObeyedAndDefaultsRestored()
		{
			LogIn();
			Press(Program.ManagerForm.Select, "rbtConfiguracion");
			Form conf = Program.ManagerForm.Configure;
			Assert.Same(conf, Current);
			// Toggles and preference keys pair up by index.
			string[] toggles = { "rmsMostrarLeidos", "rmsFueraRuta", "rmsYaLeido", "rmsMedidaAlta", "rmsMedidaBaja", "rmsSiguienteRuta", "rmsAskIncidencia" };
			string[] keys = { "MostrarContadoresYaLeidos", "PreguntarFueraRuta", "PreguntarYaLeido", "PreguntarLecturaMuyAlta",
				"PreguntarLecturaMuyBaja", "PasarASiguienteRuta", "PreguntarIncidencia" };
			// Route's private static ShowMeasured shows whether the read-meters toggle reached the
			// route list.
			FieldInfo showMeasured = typeof(Route).GetField("ShowMeasured", BindingFlags.NonPublic | BindingFlags.Static);
			try
			{
				foreach (string toggle in toggles)
					Press(conf, toggle);
				foreach (string key in keys)
					Assert.Contains(key + " : Allow", PreferencesDat);
				Assert.True((bool)showMeasured.GetValue(null));
				bool obeyed = false;
				// Under Allow, both ask methods return true without showing a box.
				Post(() => obeyed = FormManager.AskOutOfRouteContador() && FormManager.AskIncidence());
				Ui(() => { });
				Assert.False(Asking);
				Assert.True(obeyed);

				Press(conf, "rbtDefecto");
				Assert.Equal("¿Restaurar valores por defecto?", Answer(false));
				// Declining the restore leaves the saved values as they were.
				Assert.Contains("PreguntarFueraRuta : Allow", PreferencesDat);
				Press(conf, "rbtDefecto");
				Answer(true);
				foreach (string key in keys)
					Assert.Contains(key + " : Prompt", PreferencesDat);
				// After the restore, each key reads Prompt and the toggle's state is 0.
				Assert.Equal(0, Ui(() => ((ValvaTix.PDA.Utils.RoundButtonMultiState)Get(conf, "rmsFueraRuta")).State));
				Assert.False((bool)showMeasured.GetValue(null));
				// The screen's clock is kept as hh:mm:ss.
				Assert.Matches(@"^\d\d:\d\d:\d\d$", (string)Get(conf, "localTime"));
			}
			finally
			{
				// Defecto also resets the sync server and port: back to what Driver.Start wrote.
				Ui(() =>
				{
					Program.ManagerProfile.ReturnToDefaults();
					Program.ManagerProfile.SynchronizationServer = "127.0.0.1";
					Program.ManagerProfile.SynchronizationPort = CentralPort;
					Program.ManagerProfile.AcceptChanges();
					Program.ManagerRoute.ShowMeasuredContador(false);
				});
				// Escape returns from configuration to the main menu.
				Key(conf, Keys.Escape);
			}
			Assert.Same(Program.ManagerForm.Select, Current);
		}

		[Fact]
		public void J19_BatteryGreenWithoutAlertAtSixtyLowAlertAtTen()
		{
			LogIn();
			Form select = Program.ManagerForm.Select;
			try
			{
				SetBattery(60);
				// At 60 the colour is green under the levels 50 and 15 that J19b puts back.
				Assert.Equal(Color.Green, PaintedBatteryColour());
				Tick(select, "TimerTick");
				Assert.False(Asking);
				SetBattery(10);
				Tick(select, "TimerTick");
				// At 10 the tick raises the alert, which is answered to close it.
				Assert.Equal("BATERIA BAJA", Answer(true));
				Assert.True(Ui(() => select.ContainsFocus));   // its keys work again
			}
			finally
			{
				SetBattery(null);
				Tick(select, "TimerTick");   // above the low level again: the next drop alerts at once
			}
		}

		[Fact]
		public void J19b_BatteryColourAndAlertFollowTheProfileLevelsInclusive()
		{
			LogIn();
			Form select = Program.ManagerForm.Select;
			int[] levels = { 41, 40, 31, 30 };
			// The levels are inclusive: 40, at the medium level, is already orange, and 30, at the
			// low level, is red.
			Color[] colours = { Color.Green, Color.Orange, Color.Orange, Color.Red };
			Program.ManagerProfile.BatteryMediumLevel = 40;
			Program.ManagerProfile.BatteryLowLevel = 30;
			try
			{
				for (int i = 0; i < levels.Length; i++)
				{
					SetBattery(levels[i]);
					Assert.Equal(colours[i], PaintedBatteryColour());
					Tick(select, "TimerTick");
					// Only the tick at 30 leaves a question open; it is answered after the loop.
					Assert.Equal(levels[i] == 30, Asking);
				}
				Assert.Equal("BATERIA BAJA", Answer(true));
			}
			finally
			{
				Program.ManagerProfile.BatteryMediumLevel = 50;
				Program.ManagerProfile.BatteryLowLevel = 15;
				SetBattery(null);
				Tick(select, "TimerTick");
			}
		}

		[Fact]
		public void J20_EnduranceRunInsertsAReadingAndLogsALinePerIteration()
		{
			LogIn();
			// The endurance run writes its log at the file system root.
			string log = "/iterDateTimes.txt";   // \iterDateTimes.txt under MONO_IOMAP=all
			int before = Program.ManagerData.LecturaActualTable.Count, iterations = 0;
			EventHandler count = delegate { iterations++; };
			Tester.IterationDone += count;
			try
			{
				// DoTest takes whole minutes, so one minute fits four or five iterations.
				Ui(() => Tester.DoTest(1));   // whole minutes, an iteration about every 19 s
			}
			finally
			{
				Tester.IterationDone -= count;
			}
			string[] lines = File.ReadAllLines(log);
			File.Delete(log);
			Assert.InRange(iterations, 4, 5);
			// Each iteration adds exactly one reading row.
			Assert.Equal(before + iterations, Program.ManagerData.LecturaActualTable.Count);
			Assert.StartsWith("Start at: ", lines[0]);
			// The log has four lines before the iteration lines, the first starting with "Start
			// at: ", then one line per iteration.
			Assert.Equal(4 + iterations, lines.Length);
			for (int i = 1; i <= iterations; i++)
				Assert.Matches("^· " + i + @" \| 100% \| ", lines[3 + i]);
		}

		[Fact]
		public void Z03_ExitRefusesWrongPasswordsCancelsToLoginAndEndsWithTheRightOne()
		{
			Leaving leaving = OpenLeaving();
			// An empty and a wrong password are both refused.
			foreach (string wrong in new[] { "", "258" })
			{
				Type(leaving, "txbPassword", wrong);
				Key(leaving, Keys.Enter);
				Assert.True((bool)Get(leaving, "onError"));
				Assert.NotNull(Get(leaving, "timer"));   // red background
				Assert.False(Ui(() => ((Control)Get(leaving, "rbt2")).Enabled));
				Assert.Same(leaving, Current);
				// The error state clears by itself, so the next attempt waits for it.
				WaitFor(() => !(bool)Get(leaving, "onError"));
			}
			// Cancelar and the login's Salir tapped: the typed password is gone, keys go to its box.
			TextBox box = (TextBox)Get(leaving, "txbPassword");
			Type(leaving, "txbPassword", "147");
			// The tap at 50,303 hits Cancelar and goes to the login screen; the second tap on the
			// same spot hits the login's Salir.
			User("mousemove 50 303 click 1");
			WaitFor(() => Current == Program.ManagerForm.Login);
			User("sleep 0.6 click 1");   // apart: two taps on one spot make a double click
			WaitFor(() => Current == leaving);
			// Coming back to the exit screen clears the password typed before.
			Assert.Equal("", Ui(() => box.Text));
			User("type 147");
			WaitFor(() => Ui(() => box.Text) == "147");
			Control ok = (Control)Get(leaving, "rbt2");
			// OnClick is posted, as it ends the program and the test must keep running.
			Post(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ok, new object[] { EventArgs.Empty }));
			WaitFor(() => Ended, 20);
			Thread info = (Thread)typeof(Program).GetField("infoThread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			WaitFor(() => !info.IsAlive, 3);
			Assert.False(Program.connectivityDaemon.Running);
			Thread worker = (Thread)Get(Program.ManagerSynchronization, "worker");
			// Ending the program stops the info thread, the connectivity daemon and any sync
			// worker.
			Assert.True(worker == null || !worker.IsAlive);
		}
	}
}
