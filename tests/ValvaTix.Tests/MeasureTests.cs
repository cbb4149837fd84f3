/*
 * Drives the measure screen through the partial class's helpers and the shared Driver. Each test
 * starts with Fresh: it goes back to the main menu, clears the readings and gives the known meters
 * a last reading of 1000. Each test ends with Home, so the next test finds the main menu with no
 * route followed. Answer returns the question the program raised, and the assertions check that
 * text. Preferences change only inside With, which puts the old value back even when the body
 * throws.
 */
using System;
using System.Windows.Forms;
using ValvaTix.PDA;
using ValvaTix.PDA.Interface;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	/// <summary>Measuring by number, the reading checks, incidences and leaving the measure screen.</summary>
	public partial class Jobs
	{
		/// <summary>The meter number typed on the measure screen and searched with Enter.</summary>
		static void Search(int contador)
		{
			Fill(Forms.Measure, "txbnumContador", "" + contador);
			// The Return goes in as a key release (down false), so OnKeyUp is raised on the box,
			// not OnKeyDown.
			Hit(Field<Control>(Forms.Measure, "txbnumContador"), Keys.Return, false);
		}

		[Fact]
		public void J10_MeasureByNumberLoadsKnownMetersAndReportsUnknownOnes()
		{
			Fresh();
			MedirForm measure = Forms.Measure;
			Press(Forms.Select, "rbtMedir");
			WaitFor(() => Current == measure);
			// Typed number plus the search button: the same lookup Search does with Return.
			Fill(measure, "txbnumContador", "300");
			Press(measure, "rbtBuscarContador");
			// From the last reading of 1000 set by Fresh, the screen proposes 1020, and meter 300
			// belongs to no route.
			Assert.Equal(new object[] { 300, "Fuera de ruta", "1000", "1020" },
				new object[] { Loaded(), Text(measure, "labRuta"), Text(measure, "tnbAnterior"), Text(measure, "tnbM3") });
			Search(999);
			Assert.Equal("Contador 999 no encontrado", Answer(true));
			// An unknown number leaves the meter already loaded in place.
			Assert.Equal(300, Loaded());

			// Saved with no route followed, the walk goes on with the last route's next meter.
			Press(measure, "rbt2");
			// With no typing, the stored m3 is the proposed 1020.
			Assert.Equal(1020, Reading(300)[0]);
			Assert.Equal(Routes.RouteFollowed.CurrentMeasure.NumContador, Loaded());
			Search(300);
			// Meter 300 is both already measured and out of route, so two questions come in turn
			// and both get yes.
			Assert.StartsWith("El contador seleccionado ya ha sido medido", Answer(true));
			Assert.StartsWith("El contador seleccionado está fuera de la ruta", Answer(true));
			Assert.Equal(new object[] { 300, "Releyendo", "1020" }, new object[] { Loaded(), Text(measure, "labInfo"), Text(measure, "tnbM3") });
			// Accepting the out-of-route question stops following any route.
			Assert.Null(Routes.RouteFollowed);
			Home();
		}

		[Fact]
		public void J10b_JumpInRouteAndOutOfRouteFollowTheOutOfRoutePreference()
		{
			Fresh();
			Ui(() => Routes.FollowRoute(1));
			Open(102);
			// Declining the jump loads 102 for measuring but leaves the route's place at 101.
			Assert.StartsWith("El contador seleccionado no es el siguiente en la ruta. ¿Pasar", Answer(false));
			Assert.Equal(new[] { 102, 101 }, new[] { Loaded(), Routes.RouteFollowed.CurrentMeasure.NumContador });
			Open(102);
			Answer(true);
			// Accepting moves the route's place to the opened meter.
			Assert.Equal(102, Routes.RouteFollowed.CurrentMeasure.NumContador);
			Open(300);
			Answer(false);
			// Declining out of route keeps both the meter and the followed route.
			Assert.Equal(new object[] { 102, "Norte" }, new object[] { Loaded(), Routes.RouteFollowed.RouteName });

			With("AskOutOfRoute", PreferenceStates.Deny, () =>
			{
				// Under Deny, the jump is refused with a plain notice, and nothing moves.
				Open(103);
				Assert.Equal("El contador seleccionado no es el siguiente en la ruta", Answer(true));
				Open(300);
				Assert.Equal("El contador seleccionado está fuera de la ruta", Answer(true));
				Assert.Equal(new[] { 102, 102 }, new[] { Loaded(), Routes.RouteFollowed.CurrentMeasure.NumContador });
			});
			With("AskOutOfRoute", PreferenceStates.Allow, () =>
			{
				// Under Allow, nothing is asked: the jump happens, and an out-of-route meter drops
				// the route.
				Open(103);
				Assert.Equal(new[] { 103, 103 }, new[] { Loaded(), Routes.RouteFollowed.CurrentMeasure.NumContador });
				Open(300);
				Assert.False(Asking);
				Assert.Equal(300, Loaded());
				Assert.Null(Routes.RouteFollowed);
			});
			Home();
		}

		[Fact]
		public void J12_ReadingsBeyondTheLimitsAreAskedOrRefusedAndStoredWithTheirCode()
		{
			Fresh();
			MedirForm measure = Forms.Measure;
			Open(300);
			With("AskTooHighMeasure", PreferenceStates.Deny, () => With("AskTooLowMeasure", PreferenceStates.Deny, () =>
			{
				// Against a last reading of 1000 and a proposal of 1020, the save button is
				// enabled from 1005 to 1050 inclusive; 1004 and 1051 disable it.
				foreach (var limit in new[] { Tuple.Create("1050", true), Tuple.Create("1051", false), Tuple.Create("1005", true), Tuple.Create("1004", false) })
				{
					Fill(measure, "tnbM3", limit.Item1);
					Assert.Equal(limit.Item2, Enabled(measure, "rbt2"));
				}
				// F2 saves like rbt2, but with 1004 still in the box it neither saves nor asks.
				Key(measure, Keys.F2);
				Assert.False(Asking);
			}));
			Assert.Null(Reading(300));

			Fill(measure, "tnbM3", "1003");
			Press(measure, "rbt2");
			// With the preferences back, a low reading asks; no discards it, and meter 300 stays
			// loaded.
			Assert.StartsWith("La medida tomada es menor", Answer(false));
			Assert.Equal(new object[] { null, 300 }, new object[] { Reading(300), Loaded() });
			Fill(measure, "tnbM3", "1051");
			Press(measure, "rbt2");
			Assert.StartsWith("La medida tomada es demasiado alta", Answer(true));
			// A high reading accepted is stored with code 1 and a text naming the expected 1020.
			Assert.Equal(new object[] { 1051, 1, "300 - Lectura alta, medido: 1051, esperado: 1020" }, Reading(300));

			// The walk went on with the last route's next meter: accepted below the limit, code 2.
			int next = Loaded();
			Fill(measure, "tnbM3", "1001");
			Press(measure, "rbt2");
			Assert.StartsWith("La medida tomada es menor", Answer(true));
			// Below 1005, an accepted reading gets code 2, and its text names the previous 1000
			// instead.
			Assert.Equal(new object[] { 1001, 2, next + " - Lectura baja, medido: 1001, anterior: 1000" }, Reading(next));
			Home();
		}

		[Fact]
		public void J12b_QuestionsOnTheMeasureScreenAreInFrontAndAnswerATapOnTheirButtons()
		{
			Fresh();
			MedirForm measure = Forms.Measure;
			MessageBoxForm box = FormManager.MessageBox;
			Open(300);
			// Twice: the second question comes with the box's handle made anew after the first.
			for (int i = 0; i < 2; i++)
			{
				Fill(measure, "tnbM3", "1051");
				Press(measure, "rbt2");
				// The box is waited for until it is visible and its info panel sits at 185, so the
				// tap lands on laid-out buttons.
				WaitFor(() => Ui(() => box.Visible && ((Control)Get(box, "infoPanel")).Top == 185));
				IntPtr handle = Ui(() => box.Handle);
				User("mousemove 50 303 sleep 0.6 click 1");   // apart: two taps on one spot make a double click
				// The tap at 50,303 declines: after both rounds, nothing is stored for 300.
				WaitFor(() => Ui(() => box.Handle) != handle);
			}
			Assert.Null(Reading(300));
			Home();
		}

		[Fact]
		public void J13_IncidenceIsStoredAsTheMetersReadingAndMarkedOnTheRoute()
		{
			Fresh();
			Follow("Norte");
			MedirForm measure = Forms.Measure;
			IncidenceForm incidence = Forms.IncidencingForm;
			// Return on the route screen opens the measure screen on the route's first unread
			// meter, 101.
			Hit(Forms.Route, Keys.Return);
			WaitFor(() => Current == measure);
			Press(measure, "rbtIncidencia");
			Assert.Equal("¿Anotar incidencia de lectura?", Answer(false));
			Assert.Same(measure, Current);
			Press(measure, "rbtIncidencia");
			Answer(true);
			WaitFor(() => Current == incidence);
			Assert.Equal(ApplicationStates.Incidencing, Program.State);
			// Save stays disabled until a code is given.
			Assert.False(Enabled(incidence, "rbt2"));
			// Going back from the incidence screen stores nothing and keeps 101 loaded.
			Press(incidence, "rbt1");
			Assert.Equal(new object[] { measure, 101, null }, new object[] { Current, Loaded(), Reading(101) });

			Press(measure, "rbtIncidencia");
			Answer(true);
			Fill(incidence, "tnbCodigo", "7");
			Fill(incidence, "txbTexto", "Perro suelto ");
			Press(incidence, "rbt2");
			// The m3 stored is the meter's last reading of 1000, and the typed text is kept
			// without its trailing space.
			Assert.Equal(new object[] { 1000, 7, "Perro suelto" }, Reading(101));
			// In the route order 101, 103, 102, the screen moves on to 103.
			Assert.Equal(new object[] { measure, 103 }, new object[] { Current, Loaded() });
			Key(measure, Keys.F1);
			WaitFor(() => Current == Forms.Route);
			With("ShowMeasuredContador", PreferenceStates.Allow, () =>
			{
				Press(Forms.Route, "rbt2");
				// The marks are incidence on 101, arrow on 103 as next, and unread on 102.
				Assert.Equal("IAR", Marks());
			});
			Home();
		}

		[Fact]
		public void J14_LeavingMeasuringGoesBackWhereItCameFromWithTheCursorOnTheNextUnread()
		{
			Fresh();
			Follow("Sur");
			MedirForm measure = Forms.Measure;
			// The second listed meter, 202, is not next in route, so the jump is asked and
			// accepted.
			Tap(Buttons(Forms.Route)[1]);
			Answer(true);
			Press(measure, "rbt2");
			Assert.Equal(203, Loaded());
			Press(measure, "rbt1");
			WaitFor(() => Current == Forms.Route);
			// Read meter 202 is left out of the list, so 203 is second.
			Assert.Equal(Streets(201, 203), Listed(Forms.Route));
			// The route screen's cursor index 1 points at 203, the next unread meter.
			Assert.Equal(new[] { 203, 1 }, new[] { Routes.RouteFollowed.CurrentMeasure.NumContador, Field<int>(Forms.Route, "handSelectIndex") });
			Home();

			Press(Forms.Select, "rbtMedir");
			WaitFor(() => Current == measure);
			// Escape from a measure screen opened from the menu returns to the menu, not to a
			// route.
			Key(measure, Keys.Escape);
			WaitFor(() => Current == Forms.Select);
			Assert.Equal(ApplicationStates.Select, Program.State);
		}
	}
}
