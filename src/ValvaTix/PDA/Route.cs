using System;
using System.Collections.Generic;
using System.Data;
using ValvaTix.PDA_CE.Database;

namespace ValvaTix.PDA
{
	/// <summary>
	/// One route (Ruta) and its meters in OrdenRuta.orden order. It keeps meter numbers only and
	/// looks their rows up in ContadorTable each time, so a meter a synchronization deletes simply
	/// stops being shown. It holds two cursors: the walk cursor (the meter to measure) and the show
	/// cursor (the first meter of the page the route screen lists).
	/// </summary>
	public class Route
	{
		#region Types
		/// <summary>A meter of the route and its orden value.</summary>
		private struct Stop
		{
			public int Contador;
			public int Orden;
			public Stop(int contador, int orden) { Contador = contador; Orden = orden; }
		}
		#endregion

		#region Variables
		/// <summary>Whether pages list meters already read (MostrarContadoresYaLeidos); set by RouteManager.</summary>
		internal static bool ShowMeasured;

		private int codRuta;
		private string routeName;
		/// <summary>Meters in orden order. Replaced whole on every change, never edited in place.</summary>
		private Stop[] stops = new Stop[0];
		/// <summary>Index of the meter to measure; -1 when there is none (empty or finished route).</summary>
		private int current = -1;
		/// <summary>Index in <see cref="stops"/> of the meter the page starts at (clamped when used).</summary>
		private int showStart;
		/// <summary>Page size, taken from the last GetBlock call.</summary>
		private int pageSize = 4;
		#endregion

		#region Constructors
		internal Route(int codRuta, string routeName)
		{
			this.codRuta = codRuta;
			this.routeName = routeName;
		}
		#endregion

		#region Properties
		/// <summary>Ruta.CodRuta</summary>
		public int CodRuta { get { return codRuta; } }

		/// <summary>Ruta.Nombre</summary>
		public string RouteName
		{
			get { return routeName; }
			internal set { routeName = value; }
		}

		/// <summary>Number of meters in the route.</summary>
		public int Count { get { return stops.Length; } }

		/// <summary>Meter at the walk cursor, or null.</summary>
		public AguasDatabaseDataSet.ContadorRow CurrentMeasure
		{
			get { return RowAt (stops, current); }
		}

		/// <summary>Next unread meter after the current one (wrapping to the start), or null.</summary>
		public AguasDatabaseDataSet.ContadorRow NextMeasure
		{
			get
			{
				Stop[] s = stops;
				if (current < 0 || current >= s.Length)
					return null;
				return RowAt (s, FindUnread (s, current + 1, current));
			}
		}

		/// <summary>Whether there are meters to list before the page.</summary>
		public bool PrevToShow
		{
			get { return PageStart (ShownIndexes ()) > 0; }
		}

		/// <summary>Whether there are meters to list after the page.</summary>
		public bool NextToShow
		{
			get
			{
				List<int> shown = ShownIndexes ();
				return PageStart (shown) + pageSize < shown.Count;
			}
		}

		/// <summary>Page text, e.g. "5-8/20" (meters listed out of those that can be listed).</summary>
		public string ShowingInfo
		{
			get
			{
				List<int> shown = ShownIndexes ();
				if (shown.Count == 0)
					return "0/0";
				int start = PageStart (shown);
				return (start + 1) + "-" + Math.Min (start + pageSize, shown.Count) + "/" + shown.Count;
			}
		}
		#endregion

		#region Walk
		/// <summary>
		/// Moves the walk cursor to the first unread meter (fk_lecturaActual == -1) from the current one
		/// on, wrapping to the start of the route; the current meter stays if it is unread. None left:
		/// no current meter.
		/// </summary>
		public void AdvanceUntilNextUnread()
		{
			Stop[] s = stops;
			int from = (current < 0 || current >= s.Length) ? 0 : current;
			current = FindUnread (s, from, -1);
		}

		/// <summary>Whether the meter is in this route.</summary>
		public bool IsContadorInRoute(int numContador)
		{
			return IndexOf (stops, numContador) >= 0;
		}

		/// <summary>Puts the walk cursor on that meter (nothing when it is not in the route).</summary>
		public void SetMeasureAtContador(int numContador)
		{
			int index = IndexOf (stops, numContador);
			if (index >= 0)
				current = index;
		}

		/// <summary>Position of the meter in the route, e.g. "3/20"; "-" when it is not in it.</summary>
		public string OrderInfoOf(int numContador)
		{
			Stop[] s = stops;
			int index = IndexOf (s, numContador);
			if (index < 0)
				return "-";
			return (index + 1) + "/" + s.Length;
		}

		/// <summary>
		/// Walk back to the first meter: the first one whose orden is at least
		/// ProfileManager.initialOrdenRutaOrden (the first orden value), and the page to the start.
		/// </summary>
		internal void ResetCursor()
		{
			Stop[] s = stops;
			current = (s.Length > 0) ? 0 : -1;
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i].Orden >= ProfileManager.initialOrdenRutaOrden)
				{
					current = i;
					break;
				}
			}
			showStart = 0;
		}
		#endregion

		#region Show
		/// <summary>
		/// Meters of the page at the show cursor, at most <paramref name="count"/>. Read meters are
		/// left out unless ShowMeasured; the current meter is always listed.
		/// </summary>
		public AguasDatabaseDataSet.ContadorRow[] GetBlock(int count)
		{
			if (count > 0)
				pageSize = count;
			Stop[] s = stops;
			List<int> shown = ShownIndexes ();
			int start = PageStart (shown);
			List<AguasDatabaseDataSet.ContadorRow> block = new List<AguasDatabaseDataSet.ContadorRow> (pageSize);
			for (int i = start; i < shown.Count && block.Count < pageSize; i++)
			{
				AguasDatabaseDataSet.ContadorRow row = RowAt (s, shown[i]);
				if (row != null)
					block.Add (row);
			}
			return block.ToArray ();
		}

		/// <summary>Moves the page by that many listed meters; clamps to the first and last page.</summary>
		public void MoveShow(int steps)
		{
			List<int> shown = ShownIndexes ();
			if (shown.Count == 0)
			{
				showStart = 0;
				return;
			}
			long start = (long)PageStart (shown) + steps;
			start = Math.Max (0, Math.Min (start, Math.Max (0, shown.Count - pageSize)));
			showStart = shown[(int)start];
		}

		/// <summary>Puts the page on the current meter (on the start when there is none).</summary>
		public void ResetShow()
		{
			showStart = (current < 0) ? 0 : current;
		}

		/// <summary>Puts the page on the current meter (on the start when there is none).</summary>
		public void SetShowToMeasure()
		{
			ResetShow ();
		}
		#endregion

		#region Changes from RouteManager
		/// <summary>Loads the route's meters from OrdenRutaTable (rows not deleted) and resets the cursors.</summary>
		internal void Load()
		{
			List<Stop> list = new List<Stop> ();
			AguasDatabaseDataSet.OrdenRutaDataTable table = Program.ManagerData.OrdenRutaTable;
			for (int i = 0; i < table.Count; i++)
			{
				AguasDatabaseDataSet.OrdenRutaRow row = table[i];
				if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
					continue;
				if (row.fk_Ruta == codRuta)
					list.Add (new Stop (row.fk_Contador, row.orden));
			}
			list.Sort (delegate (Stop a, Stop b)
			{
				return (a.Orden != b.Orden) ? a.Orden.CompareTo (b.Orden) : a.Contador.CompareTo (b.Contador);
			});
			stops = list.ToArray ();
			ResetCursor ();
		}

		/// <summary>Puts the meter at that orden (adds it, or moves it if already in the route).</summary>
		internal void SetOrden(int numContador, int orden)
		{
			List<Stop> list = Without (numContador);
			int at = 0;
			while (at < list.Count && list[at].Orden <= orden)
				at++;
			list.Insert (at, new Stop (numContador, orden));
			Replace (list);
		}

		/// <summary>Takes the meter out of the route (nothing when it is not in it).</summary>
		internal void RemoveContador(int numContador)
		{
			if (IndexOf (stops, numContador) >= 0)
				Replace (Without (numContador));
		}
		#endregion

		#region Private helpers
		/// <summary>The meter row at index i, or null (index out of range, meter deleted or absent).</summary>
		private static AguasDatabaseDataSet.ContadorRow RowAt(Stop[] s, int i)
		{
			if (i < 0 || i >= s.Length)
				return null;
			AguasDatabaseDataSet.ContadorRow row = Program.ManagerData.ContadorTable.FindByNumContador (s[i].Contador);
			if (row == null || row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
				return null;
			return row;
		}

		private static int IndexOf(Stop[] s, int numContador)
		{
			for (int i = 0; i < s.Length; i++)
				if (s[i].Contador == numContador)
					return i;
			return -1;
		}

		/// <summary>First unread meter from index <paramref name="from"/> on, wrapping; skips <paramref name="skip"/>; -1 if none.</summary>
		private static int FindUnread(Stop[] s, int from, int skip)
		{
			for (int n = 0; n < s.Length; n++)
			{
				int i = (from + n) % s.Length;
				if (i == skip)
					continue;
				AguasDatabaseDataSet.ContadorRow row = RowAt (s, i);
				if (row != null && row.fk_lecturaActual == -1)
					return i;
			}
			return -1;
		}

		/// <summary>Indexes of the meters the page may list, in route order.</summary>
		private List<int> ShownIndexes()
		{
			Stop[] s = stops;
			List<int> shown = new List<int> (s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				AguasDatabaseDataSet.ContadorRow row = RowAt (s, i);
				if (row != null && (ShowMeasured || row.fk_lecturaActual == -1 || i == current))
					shown.Add (i);
			}
			return shown;
		}

		/// <summary>Position in <paramref name="shown"/> where the page starts: the show cursor, clamped to the last page.</summary>
		private int PageStart(List<int> shown)
		{
			int start = 0;
			while (start < shown.Count && shown[start] < showStart)
				start++;
			return Math.Max (0, Math.Min (start, shown.Count - pageSize));
		}

		private List<Stop> Without(int numContador)
		{
			List<Stop> list = new List<Stop> (stops);
			list.RemoveAll (delegate (Stop st) { return st.Contador == numContador; });
			return list;
		}

		/// <summary>Swaps in the new meter list; the walk cursor stays on its meter, or on the one now at its place.</summary>
		private void Replace(List<Stop> list)
		{
			Stop[] old = stops;
			Stop[] s = list.ToArray ();
			if (current >= 0 && current < old.Length)
			{
				int index = IndexOf (s, old[current].Contador);
				if (index < 0)
					index = (current < s.Length) ? current : -1;
				current = index;
			}
			if (showStart >= 0 && showStart < old.Length)
			{
				int index = IndexOf (s, old[showStart].Contador);
				showStart = (index >= 0) ? index : Math.Min (showStart, Math.Max (0, s.Length - 1));
			}
			stops = s;
		}
		#endregion
	}

	/// <summary>
	/// The pseudo-route followed when no real route is (RouteManager.FollowLastRoute with no last
	/// route): no meters, so every meter measured while it is followed is off-route.
	/// </summary>
	public class RouteWithoutRoute : Route
	{
		internal RouteWithoutRoute() : base (-1, "Sin ruta")
		{
		}
	}
}
