using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValvaTix.PDA;
using ValvaTix.PDA.Interface;
using ValvaTix.PDA.Utils;
using Xunit;
using static ValvaTix.Tests.Driver;

namespace ValvaTix.Tests
{
	/// <summary>Choosing, browsing and measuring a route, through the route and measure screens.</summary>
	public partial class Jobs
	{
		static RouteManager Routes { get { return Program.ManagerRoute; } }
		static FormManager Forms { get { return Program.ManagerForm; } }
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		/// <summary>A tap on a control the form built itself.</summary>
		static void Tap(Control control)
		{
			Post(() => typeof(Control).GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty }));
			Ui(() => { });
		}

		/// <summary>A key pressed (KeyDown, as the list screens read arrows and Return) or released on a control.</summary>
		static void Hit(Control control, Keys key, bool down = true)
		{
			Post(() => typeof(Control).GetMethod(down ? "OnKeyDown" : "OnKeyUp", Any).Invoke(control, new object[] { new KeyEventArgs(key) }));
			Ui(() => { });
		}

		static T Field<T>(object form, string name) { return Ui(() => (T)Get(form, name)); }
		static string Text(object form, string name) { return Field<Control>(form, name).Text; }
		static void Fill(object form, string name, string text) { Ui(() => ((Control)Get(form, name)).Text = text); }
		static bool Enabled(object form, string name) { return Ui(() => ((Control)Get(form, name)).Enabled); }

		/// <summary>Number of the meter the measure screen holds, -1 when none.</summary>
		static int Loaded()
		{
			var row = Field<ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.ContadorRow>(Forms.Measure, "contadorRow");
			return row == null ? -1 : row.NumContador;
		}

		/// <summary>The reading stored for a meter: m3, code, text.</summary>
		static object[] Reading(int contador)
		{
			return Ui(() =>
			{
				var row = Data.LecturaActualTable.FindByid_lecturaActual(Data.ContadorTable.FindByNumContador(contador).fk_lecturaActual);
				return row == null ? null : new object[] { row.M3Lectura, row.CodigoIncidencia, row.TextoIncidencia };
			});
		}

		/// <summary>The buttons a list screen shows, top down.</summary>
		static RoundButton[] Buttons(Form form)
		{
			return Ui(() => ((Control)Get(form, form is RutaForm ? "pnlContadores" : "pnlRoutes")).Controls.OfType<RoundButton>().OrderBy(b => b.Top).ToArray());
		}

		static string[] Listed(Form form) { return Buttons(form).Select(b => b.Text).ToArray(); }

		static string[] Streets(params int[] meters) { return meters.Select(n => "Calle " + n).ToArray(); }

		static readonly string[] Houses = { "ArrowHouse", "RedHouse", "GreenHouse", "IncidenceHouse" };

		/// <summary>The route screen's marks, one letter a listed meter: A next (arrow), R unread, G read, I incidence.</summary>
		static string Marks()
		{
			return string.Concat(Buttons(Forms.Route).Select(b => "ARGI"[Array.FindIndex(Houses, h => Get(Forms.Route, h) == b.ImageToShow)]));
		}

		/// <summary>Runs the body with a preference set, then puts it back.</summary>
		static void With(string preference, PreferenceStates state, Action body)
		{
			PropertyInfo property = typeof(ProfileManager).GetProperty(preference);
			object old = property.GetValue(Program.ManagerProfile);
			Action<object> set = value => property.SetValue(Program.ManagerProfile, value);
			set(state);
			try { body(); } finally { set(old); }
		}

		/// <summary>From any screen back to the main menu, logged in and following no route.</summary>
		static void Home()
		{
			for (int i = 0; i < 6 && Current != Forms.Select; i++)
			{
				if (Asking) Answer(false);
				else if (Current == Forms.Login) LogIn();
				else { Form form = Current; Key(form, Keys.F1); WaitFor(() => Current != form); }
			}
			if (Routes.RouteFollowed != null) { Key(Forms.Select, Keys.F1); LogIn(); }
			Assert.Same(Forms.Select, Current);
			Assert.Null(Routes.RouteFollowed);
		}

		/// <summary>Main menu, no readings, every route's walk at its start, the meters' last reading 1000.</summary>
		static void Fresh()
		{
			Home();
			Ui(() =>
			{
				foreach (int n in new[] { 101, 102, 103, 201, 202, 203, 300 }) Data.ContadorTable.FindByNumContador(n).M3UltimaLectura = 1000;
				Data.RemoveLecturasTable();
			});
		}

		/// <summary>Main menu → Ruta → the route's button: the route screen shows it.</summary>
		static void Follow(string name)
		{
			Press(Forms.Select, "rbtRuta");
			WaitFor(() => Current == Forms.SelectRoute);
			Pick(name);
		}

		/// <summary>A tap on the route's button of the route choice screen: the route screen shows it.</summary>
		static void Pick(string name)
		{
			Tap(Buttons(Forms.SelectRoute).First(b => b.Text == name));
			WaitFor(() => Current == Forms.Route && Routes.RouteFollowed.RouteName == name);
		}

		/// <summary>Asks the route manager to open a meter, as the screens and the scanner do (it may ask).</summary>
		static void Open(int contador)
		{
			Post(() => Routes.MeasureContador(contador));
			Ui(() => { });
		}

		[Fact]
		public void J07_RouteChoiceListsBothRoutesAndAPickOpensIt()
		{
			Home();
			SelectRouteForm choice = Forms.SelectRoute;
			Press(Forms.Select, "rbtRuta");
			WaitFor(() => Current == choice);
			Assert.Equal(new[] { "Norte", "Sur" }, Listed(choice));
			Assert.Equal("1-2 de 2", Routes.ShowingInfo);
			Assert.False(Enabled(choice, "rbtIncForward") || Enabled(choice, "rbtTotalIni"));

			// Keys as the desktop gives them: the arrows are not taken to move the focus.
			User("mousemove 120 160 key Down Return");
			WaitFor(() => Current == Forms.Route);
			Assert.Equal(2, Routes.RouteFollowed.CodRuta);
			Assert.Equal(Streets(201, 202, 203), Listed(Forms.Route));

			Press(Forms.Route, "rbt1");
			WaitFor(() => Current == choice);
			Pick("Norte");
			Home();
		}

		[Fact]
		public void J07b_RoutePagesStopAtBothEndsAndFollowSyncedRoutes()
		{
			Home();
			Ui(() => { for (int r = 3; r <= 7; r++) Data.InsertRuta("R" + r, r); Data.UpdateRutaTable(); });
			SelectRouteForm choice = Forms.SelectRoute;
			Press(Forms.Select, "rbtRuta");
			WaitFor(() => Current == choice);
			Assert.Equal(new[] { "Norte", "Sur", "R3", "R4" }, Listed(choice));
			Press(choice, "rbtTotalEnd");
			Hit(choice, Keys.Right);
			Assert.Equal(new[] { "R4", "R5", "R6", "R7" }, Listed(choice));
			Assert.Equal("4-7 de 7", Routes.ShowingInfo);
			Assert.Equal(new[] { false, true }, new[] { Enabled(choice, "rbtIncForward"), Enabled(choice, "rbtIncBack") });
			Press(choice, "rbtBigBack");
			Hit(choice, Keys.Left);
			Assert.Equal("1-4 de 7", Routes.ShowingInfo);
			Assert.False(Enabled(choice, "rbtBigBack"));

			Pick("R4");
			Assert.Empty(Listed(Forms.Route));
			Assert.Equal("0/0", Routes.RouteFollowed.ShowingInfo);
			Home();

			// The sync deletes the routes, the last one followed among them: with no route left to go
			// back to, a reading by number leaves the program following the pseudo-route.
			Ui(() => { for (int r = 3; r <= 7; r++) Data.RutaTable.FindByCodRuta(r).Delete(); Data.UpdateRutaTable(); });
			Assert.Equal(2, Routes.Count);
			Open(300);
			Press(Forms.Measure, "rbt2");
			Assert.IsType<RouteWithoutRoute>(Routes.RouteFollowed);
			Assert.Equal(-1, Loaded());
			Home();
		}

		[Fact]
		public void J08_RouteListsItsMetersInOrderWithTheirMarks()
		{
			Fresh();
			Follow("Norte");
			RutaForm route = Forms.Route;
			Assert.Equal(Streets(101, 103, 102), Listed(route));
			Assert.Equal("ARR", Marks());
			Assert.Equal("1-3/3", Routes.RouteFollowed.ShowingInfo);

			Ui(() => { Data.InsertLectura(101, 1010, DateTime.Now, 0, ""); Data.InsertLectura(102, 1000, DateTime.Now, 5, "Perro"); });
			With("ShowMeasuredContador", PreferenceStates.Allow, () =>
			{
				Press(route, "rbt2");
				Assert.Equal(Streets(101, 103, 102), Listed(route));
				Assert.Equal("GAI", Marks());
			});
			Key(route, Keys.F2);
			Assert.Equal(Streets(103), Listed(route));
			Assert.Equal("A", Marks());
			Home();
		}

		[Fact]
		public void J08b_RoutePagesAndSyncedRouteOrdersIncludingADeletedOne()
		{
			Fresh();
			Ui(() => { for (int n = 201; n <= 203; n++) Data.InsertOrdenRuta(n - 198, n, 1); Data.UpdateOrdenRutaTable(); });
			Follow("Norte");
			RutaForm route = Forms.Route;
			Assert.Equal(Streets(101, 103, 102, 201), Listed(route));
			// A tap on the page button, then Left, as a user does them: the arrow is not taken to move the focus.
			User("mousemove 145 20 click 1");
			WaitFor(() => Listed(route).SequenceEqual(Streets(102, 201, 202, 203)));
			Assert.Equal("3-6/6", Routes.RouteFollowed.ShowingInfo);
			Assert.Equal(new[] { false, true }, new[] { Enabled(route, "rbtTotalEnd"), Enabled(route, "rbtTotalIni") });
			User("key Left");
			WaitFor(() => Listed(route).SequenceEqual(Streets(101, 103, 102, 201)));

			Ui(() => { Data.UpdateOrdenRuta(203, 1, -1); Data.UpdateOrdenRutaTable(); });
			Press(route, "rbtTotalIni");
			Assert.Equal(Streets(203, 101, 103, 102), Listed(route));
			Assert.False(Enabled(route, "rbtBigBack"));
			Ui(() => { for (int n = 201; n <= 203; n++) Data.OrdenRutaTable.FindByfk_Contadorfk_Ruta(n, 1).Delete(); Data.UpdateOrdenRutaTable(); });
			Press(route, "rbt2");
			Assert.Equal(Streets(101, 103, 102), Listed(route));
			Assert.Equal(101, Routes.RouteFollowed.CurrentMeasure.NumContador);
			Home();
		}

		[Fact]
		public void J09_MeasuringTheRouteGoesFromUnreadToUnreadThenOffersTheNextRoute()
		{
			Fresh();
			Follow("Norte");
			MedirForm measure = Forms.Measure;
			Tap(Buttons(Forms.Route)[0]);
			WaitFor(() => Current == measure);
			Assert.Equal(new[] { "1/3 en Norte", "103, Calle 103", "1020" }, new[] { Text(measure, "labRuta"), Text(measure, "labNextContador"), Text(measure, "tnbM3") });

			Press(measure, "rbtSmallIncAdd");
			Press(measure, "rbt2");
			Assert.Equal(new object[] { 1025, 0, "101 - lectura correcta 1025 m3" }, Reading(101));
			Assert.Equal(1025, Ui(() => Data.ContadorTable.FindByNumContador(101).M3UltimaLectura));
			Assert.Equal(new object[] { 103, "2/3 en Norte" }, new object[] { Loaded(), Text(measure, "labRuta") });

			Fill(measure, "tnbM3", "1030");
			Key(measure, Keys.F2);
			Assert.Equal(1030, Reading(103)[0]);
			Assert.Equal(102, Loaded());

			Press(measure, "rbt2");
			Assert.Equal("¿Pasar a siguiente ruta?", Answer(true));
			Assert.Equal(new object[] { "Sur", 201 }, new object[] { Routes.RouteFollowed.RouteName, Loaded() });
			Home();
		}

		[Fact]
		public void J09b_AtTheRouteEndTheNextRoutePreferenceGoesOnOrStopsAndTheLastRouteAsksNothing()
		{
			Fresh();
			Action norteReadButTheLast = () => Ui(() => { Routes.FollowRoute(1); Data.RemoveLecturasTable(); Data.InsertLectura(101, 1010, DateTime.Now, 0, ""); Data.InsertLectura(103, 1010, DateTime.Now, 0, ""); });
			norteReadButTheLast();
			Assert.Equal(102, Routes.RouteFollowed.CurrentMeasure.NumContador);
			With("GoToNextRoute", PreferenceStates.Deny, () =>
			{
				Open(102);
				Press(Forms.Measure, "rbt2");
				Assert.Equal("Ruta terminada", Answer(true));
				Assert.Equal(new object[] { "Norte", -1 }, new object[] { Routes.RouteFollowed.RouteName, Loaded() });
			});
			norteReadButTheLast();
			With("GoToNextRoute", PreferenceStates.Allow, () =>
			{
				Open(102);
				Press(Forms.Measure, "rbt2");
				Assert.False(Asking);
				Assert.Equal(201, Loaded());
			});
			// Sur is the last route: at its end there is no next route to ask for.
			Ui(() => { Data.InsertLectura(201, 1010, DateTime.Now, 0, ""); Data.InsertLectura(202, 1010, DateTime.Now, 0, ""); });
			Open(203);
			Press(Forms.Measure, "rbt2");
			Assert.False(Asking);
			Assert.Equal(new object[] { "Sur", -1 }, new object[] { Routes.RouteFollowed.RouteName, Loaded() });
			Home();
		}
	}
}
