using System;
using System.Collections.Generic;
using System.Data;
using ValvaTix.PDA_CE.Database;

namespace ValvaTix.PDA
{
	/// <summary>
	/// Keeps the routes (one <see cref="Route"/> per Ruta row, in table order), the followed route
	/// and the page the route selection screen lists. Built after DataManager and ProfileManager
	/// and before ImageManager and FormManager: the constructor only reads tables and preferences.
	/// </summary>
	public class RouteManager
	{
		#region Variables
		/// <summary>The routes. Replaced whole on every change, never edited in place.</summary>
		private List<Route> routes = new List<Route> ();
		private Route routeFollowed;
		/// <summary>Route followed before the last UnFollowRoute (never a RouteWithoutRoute).</summary>
		private Route lastRoute;
		private RouteWithoutRoute withoutRoute = new RouteWithoutRoute ();
		/// <summary>Index of the first route of the page (clamped when used).</summary>
		private int showStart;
		/// <summary>Page size, taken from the last GetBlock call.</summary>
		private int pageSize = 4;
		#endregion

		#region Constructors
		/// <summary>Builds the routes from RutaTable and their meters from OrdenRutaTable.</summary>
		public RouteManager()
		{
			Route.ShowMeasured = Program.ManagerProfile != null &&
				Program.ManagerProfile.ShowMeasuredContador == PreferenceStates.Allow;
			List<Route> list = new List<Route> ();
			AguasDatabaseDataSet.RutaDataTable table = Program.ManagerData.RutaTable;
			for (int i = 0; i < table.Count; i++)
			{
				AguasDatabaseDataSet.RutaRow row = table[i];
				if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
					continue;
				list.Add (NewRoute (row.CodRuta, row.Nombre));
			}
			routes = list;
		}
		#endregion

		#region Properties
		/// <summary>The route followed, or null when none is.</summary>
		public Route RouteFollowed { get { return routeFollowed; } }

		/// <summary>Number of routes.</summary>
		public int Count { get { return routes.Count; } }

		/// <summary>Whether there are routes before the page.</summary>
		public bool PrevToShow { get { return PageStart (routes.Count) > 0; } }

		/// <summary>Whether there are routes after the page.</summary>
		public bool NextToShow
		{
			get
			{
				int count = routes.Count;
				return PageStart (count) + pageSize < count;
			}
		}

		/// <summary>Page text, e.g. "5-8 de 9".</summary>
		public string ShowingInfo
		{
			get
			{
				int count = routes.Count;
				if (count == 0)
					return "0 de 0";
				int start = PageStart (count);
				return (start + 1) + "-" + Math.Min (start + pageSize, count) + " de " + count;
			}
		}
		#endregion

		#region Route selection page
		/// <summary>Routes of the page at the show cursor, at most <paramref name="count"/>.</summary>
		public Route[] GetBlock(int count)
		{
			if (count > 0)
				pageSize = count;
			List<Route> list = routes;
			int start = PageStart (list.Count);
			int length = Math.Max (0, Math.Min (pageSize, list.Count - start));
			return list.GetRange (start, length).ToArray ();
		}

		/// <summary>Moves the page by that many routes; clamps to the first and last page.</summary>
		public void MoveShow(int steps)
		{
			int count = routes.Count;
			long start = (long)PageStart (count) + steps;
			showStart = (int)Math.Max (0, Math.Min (start, Math.Max (0, count - pageSize)));
		}

		/// <summary>Puts the page on the followed route.</summary>
		public void SetShowToFollow()
		{
			int index = routes.IndexOf (routeFollowed);
			if (index >= 0)
				showStart = index;
		}
		#endregion

		#region Following
		/// <summary>Follows that route (nothing when there is no such route).</summary>
		public void FollowRoute(int codRuta)
		{
			Route route = Find (codRuta);
			if (route != null)
				routeFollowed = route;
		}

		/// <summary>Stops following; a real route is remembered as the last route.</summary>
		public void UnFollowRoute()
		{
			if (routeFollowed != null && !(routeFollowed is RouteWithoutRoute))
				lastRoute = routeFollowed;
			routeFollowed = null;
		}

		/// <summary>Follows the last route again so its walk goes on; a RouteWithoutRoute when there is none.</summary>
		public void FollowLastRoute()
		{
			if (lastRoute != null && routes.Contains (lastRoute))
				routeFollowed = lastRoute;
			else
				routeFollowed = withoutRoute;
		}

		/// <summary>Whether route pages list meters already read (MostrarContadoresYaLeidos).</summary>
		public void ShowMeasuredContador(bool show)
		{
			Route.ShowMeasured = show;
		}

		/// <summary>Every route's walk back to its first meter, and its page to the start.</summary>
		public void ResetRouteCursors()
		{
			foreach (Route route in routes)
				route.ResetCursor ();
		}
		#endregion

		#region Measuring
		/// <summary>
		/// Opens the meter on the measure screen when DataManager.CheckContadorIsOkToMeasure allows it
		/// (it asks already-read / jump / out-of-route and may move the walk cursor or unfollow the
		/// route): hides the current form, loads the meter and shows the measure form.
		/// </summary>
		public void MeasureContador(int numContador)
		{
			if (!Program.ManagerData.CheckContadorIsOkToMeasure (numContador))
				return;
			AguasDatabaseDataSet.ContadorRow row = Program.ManagerData.ContadorTable.FindByNumContador (numContador);
			if (row == null)
				return;
			FormManager forms = Program.ManagerForm;
			if (forms.CurrentForm != forms.Measure)
				forms.HideForm (forms.CurrentForm);
			forms.Measure.SetToMeasureContador (row);
			forms.ShowMeasure ();
		}

		/// <summary>
		/// Called by DataManager.InsertLectura once the row holds the reading: when it is the followed
		/// route's current meter, the walk moves on to the next unread one.
		/// </summary>
		public void ContadorMeasured(AguasDatabaseDataSet.ContadorRow row)
		{
			Route route = routeFollowed;
			if (row == null || route == null || !Program.ManagerData.ContadorIsInSomeRoute (row.NumContador))
				return;
			AguasDatabaseDataSet.ContadorRow current = route.CurrentMeasure;
			if (current != null && current.NumContador == row.NumContador)
				route.AdvanceUntilNextUnread ();
		}

		/// <summary>
		/// After a saved reading: loads the followed route's next unread meter into the measure form.
		/// None left and a next route exists: FormManager.AskGoToNextRoute; yes follows the next route
		/// and loads its first unread meter. Otherwise (and off-route) the form is cleared.
		/// </summary>
		public void MeasureNextContador()
		{
			AguasDatabaseDataSet.ContadorRow next = null;
			Route route = routeFollowed;
			if (route != null && !(route is RouteWithoutRoute))
			{
				route.AdvanceUntilNextUnread ();
				next = route.CurrentMeasure;
				List<Route> list = routes;
				int index = list.IndexOf (route);
				if (next == null && index >= 0 && index + 1 < list.Count && FormManager.AskGoToNextRoute ())
				{
					routeFollowed = list[index + 1];
					routeFollowed.AdvanceUntilNextUnread ();
					next = routeFollowed.CurrentMeasure;
				}
			}
			Program.ManagerForm.Measure.SetToMeasureContador (next);
		}
		#endregion

		#region Changes from a synchronization (DataManager.UpdateRutaTable / UpdateOrdenRutaTable)
		/// <summary>A route added: built with its name from RutaTable and its meters from OrdenRutaTable.</summary>
		public void AddNewRoute(int codRuta)
		{
			if (Find (codRuta) != null)
				return;
			AguasDatabaseDataSet.RutaRow row = Program.ManagerData.RutaTable.FindByCodRuta (codRuta);
			List<Route> list = new List<Route> (routes);
			list.Add (NewRoute (codRuta, (row != null) ? row.Nombre : string.Empty));
			routes = list;
		}

		/// <summary>A route renamed.</summary>
		public void UpdateRoute(int codRuta, string nombre)
		{
			Route route = Find (codRuta);
			if (route != null)
				route.RouteName = nombre;
		}

		/// <summary>A route deleted; unfollowed (and forgotten as last route) if it was followed.</summary>
		public void DeleteRoute(int codRuta)
		{
			Route route = Find (codRuta);
			if (route == null)
				return;
			List<Route> list = new List<Route> (routes);
			list.Remove (route);
			routes = list;
			if (routeFollowed == route)
				routeFollowed = null;
			if (lastRoute == route)
				lastRoute = null;
		}

		/// <summary>A route order added (a copy from GetChanges): the meter goes into its route at that orden.</summary>
		public void AddNewOrdenRuta(AguasDatabaseDataSet.OrdenRutaRow row)
		{
			Route route = Find (row.fk_Ruta);
			if (route != null)
				route.SetOrden (row.fk_Contador, row.orden);
		}

		/// <summary>A route order changed: the meter moves to its new orden.</summary>
		public void UpdateOrdenRuta(AguasDatabaseDataSet.OrdenRutaRow row)
		{
			AddNewOrdenRuta (row);
		}

		/// <summary>A route order deleted (a Deleted row: its keys are read from the Original version); its route may already be gone.</summary>
		public void DeleteOrdenRuta(AguasDatabaseDataSet.OrdenRutaRow row)
		{
			int contador = (int)row["fk_Contador", DataRowVersion.Original];
			Route route = Find ((int)row["fk_Ruta", DataRowVersion.Original]);
			if (route != null)
				route.RemoveContador (contador);
		}
		#endregion

		#region Private helpers
		private static Route NewRoute(int codRuta, string nombre)
		{
			Route route = new Route (codRuta, nombre);
			route.Load ();
			return route;
		}

		private Route Find(int codRuta)
		{
			foreach (Route route in routes)
				if (route.CodRuta == codRuta)
					return route;
			return null;
		}

		/// <summary>Index of the first route of the page: the show cursor, clamped to the last page.</summary>
		private int PageStart(int count)
		{
			return Math.Max (0, Math.Min (showStart, count - pageSize));
		}
		#endregion
	}
}
