/*
 * Checks that a scanned barcode, once its prompt is confirmed, reaches the test's listener and the
 * measurement screen as a meter number with its leading zeros gone.
 */
using ValvaTix.PDA;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	public partial class Jobs
	{
		[Fact]
		public void J11_ScannedBarcodeAsksThenLoadsTheMeterWithoutLeadingZeros()
		{
			LogIn();
			int heard = 0;
			PDAScannerDataReadHandler listener = (e, sender) => heard = e.NumContador;
			Program.Scanner.DatoLeido += listener;
			Scan("00012345");
			Assert.StartsWith("¿Medir contador", Answer(true));
			// The scanned "00012345" must arrive as 12345, and the measurement screen must be
			// current before the listener is detached.
			WaitFor(() => heard == 12345 && Current == Program.ManagerForm.Measure);
			Program.Scanner.DatoLeido -= listener;
			Assert.True(Ui(() => FormManager.MessageBox.IsHandleCreated));
			Assert.Equal(12345, Ui(() => ((ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow)Get(Program.ManagerForm.Measure, "contadorRow")).NumContador));
			Key(Program.ManagerForm.Measure, System.Windows.Forms.Keys.F1);
			WaitFor(() => Current == Program.ManagerForm.Select);
		}
	}
}
