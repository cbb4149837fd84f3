using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValvaTix.PDA;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Interface;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	/// <summary>The program's jobs, run in the order of their names against one running program.</summary>
	public partial class Jobs
	{
		public Jobs() { Start(); }

		[Fact]
		public void J01_StartLogsEachManagerThenShowsLogin()
		{
			string log = System.IO.File.ReadAllText(System.IO.Path.Combine(Dir, "data/aguasLog.txt"));
			Assert.Contains("- DataManager creado", log);
			Assert.Contains("- FormManager creado en", log);
			Assert.Contains("SISTEMA CARGADO...", log);
			Assert.Equal(ApplicationStates.Login, Program.State);
			Assert.Same(Program.ManagerForm.Login, Current);
		}

		[Fact]
		public void J01b_TheBuildLeavesTheDataFolderAndEveryImageBesideTheProgram()
		{
			// The program's own build output, where the README starts it: its first log goes to data/.
			string program = Path.GetFullPath(Path.Combine(Dir, "../../../../../bin", Path.GetFileName(Path.GetDirectoryName(Dir)), "net48"));
			Assert.True(File.Exists(Path.Combine(program, "ValvaTixPDA.exe")));
			Assert.True(Directory.Exists(Path.Combine(program, "data")));
			foreach (PropertyInfo image in typeof(ImageManager).GetProperties().Where(p => p.PropertyType == typeof(Image)))
				Assert.True(image.GetValue(Program.ManagerImage) != null, image.Name);
		}

		[Fact]
		public void J01c_EveryScreenTakesTheDevicesScreenAndTextOfAnUnsetColourIsDrawn()
		{
			FormManager forms = Program.ManagerForm;
			foreach (Form screen in new Form[] { forms.Login, forms.Select, forms.Route, forms.SelectRoute, forms.Measure, forms.Configure, forms.Synchronization,
				forms.Exiting, forms.SynchronizationConfiguration, forms.Blocking, forms.PasswordChanging, forms.IncidencingForm, FormManager.MessageBox })
				Assert.Equal(new[] { GraphicsDrawer.FillRectangle, GraphicsDrawer.FillRectangle }, Ui(() => new[] { screen.Bounds, screen.ClientRectangle }));

			// As on the device, whose colours have no alpha: the question's Ok and Cancel leave it unset.
			using (Bitmap bitmap = new Bitmap(100, 36))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.White);
					GraphicsDrawer.DrawString("Ok", graphics, 50, 18, Color.Empty, FormManager.Fonts.Tahoma10Bold, DrawElementPosition.Center, 100);
				}
				Assert.Contains(Enumerable.Range(0, 100 * 36).Select(i => bitmap.GetPixel(i % 100, i / 100).ToArgb()), argb => argb == Color.Black.ToArgb());
			}
		}

		[Fact]
		public void J01d_AFailedStartShowsTheErrorThenEndsTheProgram()
		{
			// A copy of the program that cannot write its preferences: a folder stands in their file's place.
			string copy = Path.Combine(Path.GetTempPath(), "ValvaTixFailedStart");
			if (Directory.Exists(copy)) Directory.Delete(copy, true);
			Directory.CreateDirectory(Path.Combine(copy, "data/preferences.dat"));
			foreach (string file in Directory.GetFiles(Dir)) File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
			using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(copy, "ValvaTixPDA.exe") + "\"") { UseShellExecute = false, RedirectStandardInput = true }))
			{
				program.StandardInput.Close();
				// Ok on the "ERROR GRAVE" box, once it is shown: the program ends, with no exception.
				WaitFor(() => { User("search --name ERROR key --window %1 Return"); return program.HasExited; }, 60);
				Assert.Equal(0, program.ExitCode);
			}
		}

		[Fact]
		public void J02_LoginRefusesUnknownThenAcceptsSeededOperator()
		{
			Form login = Program.ManagerForm.Login;
			foreach (string wrong in new[] { "", "nadie" })
			{
				Enter(wrong);
				Assert.True((bool)Get(login, "onError"));
				Assert.False(Ui(() => ((Control)Get(login, "rbt2")).Enabled));
				Assert.Same(login, Current);
				WaitFor(() => !(bool)Get(login, "onError"));
			}
			Enter("987");
			Assert.Same(Program.ManagerForm.Select, Current);
			Assert.Equal(ApplicationStates.Select, Program.State);
		}
	}
}
