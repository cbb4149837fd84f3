using System;
using System.Windows.Forms;
using ValvaTix.PDA;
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
