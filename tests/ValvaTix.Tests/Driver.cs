using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using ValvaTix.PDA;
using ValvaTix.PDA.Interface;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCaseOrderer("ValvaTix.Tests.ByName", "ValvaTix.Tests")]

namespace ValvaTix.Tests
{
	/// <summary>Runs the tests of a class in the order of their names: they share one running program.</summary>
	public class ByName : ITestCaseOrderer
	{
		public System.Collections.Generic.IEnumerable<T> OrderTestCases<T>(System.Collections.Generic.IEnumerable<T> testCases) where T : ITestCase
		{
			return System.Linq.Enumerable.OrderBy(testCases, t => t.TestMethod.Method.Name, StringComparer.Ordinal);
		}
	}

	/// <summary>
	/// Starts the program once, as its Main does, on a thread of its own, against a fresh database
	/// with two routes of three meters each, and drives its forms as the keys and buttons do.
	/// </summary>
	public static class Driver
	{
		public static readonly string Dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
		public const int CentralPort = 47090;
		static Thread main;
		static readonly System.Collections.Concurrent.BlockingCollection<string> typed = new System.Collections.Concurrent.BlockingCollection<string>();

		/// <summary>The program's standard input, where the scanner stand-in reads its barcodes.</summary>
		class Input : TextReader
		{
			public override string ReadLine() { return typed.Take(); }
		}

		/// <summary>A barcode read by the scanner: a line on the program's standard input.</summary>
		public static void Scan(string barcode) { typed.Add(barcode); }

		public static void Start()
		{
			if (main != null) return;
			File.Delete(Path.Combine(Dir, "AguasDatabase.sdf"));
			if (Directory.Exists(Path.Combine(Dir, "data"))) Directory.Delete(Path.Combine(Dir, "data"), true);
			Directory.CreateDirectory(Path.Combine(Dir, "data"));
			File.WriteAllText(Path.Combine(Dir, "data/preferences.dat"), "SynchronizationServer : 127.0.0.1\r\nSynchronizationPort : "
				+ CentralPort + "\r\nPermitirCambioConfLocalPDA : True\r\n");
			Sql("INSERT INTO Ruta VALUES (1, 'Norte')", "INSERT INTO Ruta VALUES (2, 'Sur')");
			foreach (int n in new[] { 101, 102, 103, 201, 202, 203, 300, 12345 })
				Sql("INSERT INTO Contador VALUES (" + n + ", 'Abonado " + n + "', 'Calle " + n + "', 1000, '2024-01-01 00:00:00', 20, 5, 50, -1, 'S" + n + "', 5, 50)");
			Sql("INSERT INTO OrdenRuta VALUES (0, 101, 1)", "INSERT INTO OrdenRuta VALUES (1, 103, 1)", "INSERT INTO OrdenRuta VALUES (2, 102, 1)",
				"INSERT INTO OrdenRuta VALUES (0, 201, 2)", "INSERT INTO OrdenRuta VALUES (1, 202, 2)", "INSERT INTO OrdenRuta VALUES (2, 203, 2)");
			Console.SetIn(new Input());
			main = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
			main.Start();
			WaitFor(() => Program.ManagerForm != null && Program.ManagerForm.Login.IsHandleCreated && Ui(() => Program.ManagerForm.Login.Visible), 60);
		}

		/// <summary>Runs statements on the program's database file.</summary>
		public static void Sql(params string[] statements)
		{
			SqlCeConnection connection = new SqlCeConnection();
			connection.ConnectionString = "Data Source =" + Path.Combine(Dir, "AguasDatabase.sdf");
			connection.Open();
			foreach (string text in statements)
			{
				SqlCeCommand command = new SqlCeCommand();
				command.Connection = connection;
				command.CommandText = text;
				command.ExecuteNonQuery();
			}
			connection.Close();
		}

		public static bool Ended { get { return !main.IsAlive; } }

		public static void Ui(Action action) { Program.ManagerForm.Login.Invoke(action); }
		public static T Ui<T>(Func<T> f) { return (T)Program.ManagerForm.Login.Invoke(f); }
		/// <summary>Starts an action that may open a modal question, and returns at once.</summary>
		public static void Post(Action action) { Program.ManagerForm.Login.BeginInvoke(action); }

		public static void WaitFor(Func<bool> condition, int seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met");
				Thread.Sleep(50);
			}
		}

		public static object Get(object target, string field)
		{
			return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
		}

		/// <summary>Calls a method of the target, public or not, on the UI thread.</summary>
		public static object Call(object target, string method, params object[] args)
		{
			return Ui(() => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args));
		}

		/// <summary>Clicks the button kept in the form's field, as a tap does.</summary>
		public static void Press(Form form, string button)
		{
			Control control = (Control)Get(form, button);
			Post(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty }));
			Ui(() => { });
		}

		/// <summary>A key released on the form, as the device's keys give it.</summary>
		public static void Key(Form form, Keys key)
		{
			Post(() => typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(key) }));
			Ui(() => { });
		}

		/// <summary>
		/// Waits for the program's question, answers it, waits for what the answer lets go on (up to
		/// the next question, if any) and gives its text.
		/// </summary>
		public static string Answer(bool ok)
		{
			MessageBoxForm box = FormManager.MessageBox;
			WaitFor(() => Ui(() => box.Visible));
			IntPtr handle = Ui(() => box.Handle);
			string text = Ui(() => ((TextBox)Get(box, "textBox")).Text);
			Call(box, ok ? "Aceptar" : "Cancelar");
			// On Mono calls queued right after the answer may still run in the question's own loop:
			// it has ended once the box has its new handle, even if the next question is shown.
			WaitFor(() => Ui(() => box.Handle) != handle);
			return text;
		}

		/// <summary>
		/// A user's taps and keys through the X server (xdotool), for what the desktop itself does
		/// with them (the focus a tap takes, the arrow keys). With no window manager the keys go to
		/// the window under the pointer: the screens are at the top-left.
		/// </summary>
		public static void User(string actions)
		{
			using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", actions) { UseShellExecute = false }))
				xdotool.WaitForExit();
		}

		public static bool Asking { get { return Ui(() => FormManager.MessageBox.Visible); } }

		public static Form Current { get { return Ui(() => Program.ManagerForm.CurrentForm); } }

		/// <summary>Types the login on the login screen and presses Entrar.</summary>
		public static void Enter(string login)
		{
			Form form = Program.ManagerForm.Login;
			Ui(() => ((TextBox)Get(form, "txbOperario")).Text = login);
			Press(form, "rbt2");
		}

		/// <summary>From the login screen or the main menu, logs the seeded operator in: the main menu shows.</summary>
		public static void LogIn()
		{
			if (Current == Program.ManagerForm.Login) Enter("987");
			WaitFor(() => Current == Program.ManagerForm.Select);
		}
	}
}
