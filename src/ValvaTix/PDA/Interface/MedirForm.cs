/*
 * Lets the user enter, check and save a meter reading for one meter. A meter is loaded through
 * Show, ShowFollowingRoute, BuscarContador or the scanner listener, which hand the meter number to
 * Program.ManagerRoute, or directly through SetToMeasureContador. SetToMeasureContador records the
 * row and works out its route position, and SetDataContador fills the screen, proposes a reading
 * and enables the buttons. The reading box can be adjusted with increment buttons or arrow keys,
 * and each change is checked against the meter's expected range. GuardarLectura saves the reading
 * and moves the route on to the next meter. The handlers share contadorRow, contadorID,
 * measureIncidence and savingMeasure, and most of them return early while no meter is loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ValvaTix.PDA.Drawing;
using Fonts = ValvaTix.PDA.FormManager.Fonts;
using ValvaTix.PDA.Utils;
using ValvaTix.PDA_CE.Database.AguasDatabaseDataSetTableAdapters;
using ValvaTix.PDA_CE.Database;

namespace ValvaTix.PDA.Interface {
	public partial class MedirForm : Form, IBackImaged {
		private AguasDatabaseDataSet.ContadorDataTable tableContador;

		/// <summary>
		/// Drawn by OnPaintBackground and exposed through the BackImage property.
		/// </summary>
		private Image backImage;
		/// <summary>
		/// Holds the big and small increments used by the buttons and arrow keys; it is modified in
		/// place without being constructed, and ClearDataMinusNumContador sets both increments to 0
		/// so adjustments add nothing while no meter is loaded.
		/// </summary>
		private ToMeasureInfo measureInfo; // datos de medida
		/// <summary>
		/// Row of the meter on screen, or null when none is loaded; OnPaint, CheckGoodMeasure and
		/// most handlers read it, so it must be set before the reading box changes.
		/// </summary>
		private AguasDatabaseDataSet.ContadorRow contadorRow;
		/// <summary>
		/// Number of the loaded meter, or -1 after clearing; GuardarLectura writes the reading
		/// under this number.
		/// </summary>
		private int contadorID;
		/// <summary>
		/// Set while GuardarLectura runs, so an Ok click or F2 press during the range dialogs
		/// cannot save the reading twice.
		/// </summary>
		private bool savingMeasure;
		/// <summary>
		/// 0 means no warning, 1 a reading above range and 2 a reading below it; only
		/// tnbM3_TextChanged sets 1 or 2, and OnPaint turns them into the red warning text.
		/// </summary>
		private int measureIncidence;
		/// <summary>
		/// Selects which increment the Up and Down keys apply: 0 for the small one and 1 for the
		/// big one, toggled with Left and Right in tnbM3_KeyDown.
		/// </summary>
		private int incIndex;

		public Image BackImage {
			get { return backImage; }
		}

		private int ContadorID {
			get { return contadorID; }
			// Accepts only a number found in the meter table, storing both the number and its row,
			// and throws ArgumentException otherwise.
			set {
				AguasDatabaseDataSet.ContadorRow contador = Program.ManagerData.ContadorTable.FindByNumContador( value );
				if ( contador != null ) {
					contadorID = value;
					contadorRow = contador;
				} else {
					throw new ArgumentException("No existe ningún contador con el identificador dado");
				}
			}
		}

		public MedirForm() {
			InitializeComponent();

			InitializeMedirForm();
		}

		/// <summary>
		/// Hides the labels, skins the buttons, sets the numeric ranges and subscribes to the
		/// scanner, then clears the form so it starts with no meter and every action button
		/// disabled.
		/// </summary>
		public void InitializeMedirForm() {
			GraphicsDrawer.SetToFullScreenWithMenu( this );
			this.tableContador = Program.ManagerData.ContadorTable;

			// These labels stay hidden, but OnPaint still reads their Text and draws it with its
			// own fonts and positions.
			labDireccion.Visible = false;
			label1.Visible = false;
			labNextContador.Visible = false;
			labNumContador.Visible = false;
			labRuta.Visible = false;
			labInfo.Visible = false;

			this.backImage = Program.ManagerImage.MedirBack;

			// These starting increments and captions are replaced by ClearData below, which sets
			// both increments to 0 until a meter's own values are loaded.
			measureInfo.SmallInc = 1;
			measureInfo.BigInc = 1;

			rbtSmallIncAdd.Text = "+ " + measureInfo.SmallInc;
			rbtSmallIncSub.Text = "- " + measureInfo.SmallInc;
			rbtBigIncAdd.Text = "+ " + measureInfo.BigInc;
			rbtBigIncSub.Text = "- " + measureInfo.BigInc;

			rbtBigIncAdd.BackImage = Program.ManagerImage.MedirBigAddG;
			rbtBigIncAdd.ClickBackImage = Program.ManagerImage.MedirBigAddCG;
			rbtBigIncAdd.DisabledImage = Program.ManagerImage.MedirBigAddDG;
			rbtBigIncAdd.EmptyBackground = true;

			rbtBigIncSub.BackImage = Program.ManagerImage.MedirBigSubG;
			rbtBigIncSub.ClickBackImage = Program.ManagerImage.MedirBigSubCG;
			rbtBigIncSub.DisabledImage = Program.ManagerImage.MedirBigSubDG;
			rbtBigIncSub.EmptyBackground = true;

			rbtSmallIncAdd.BackImage = Program.ManagerImage.MedirSmallAddG;
			rbtSmallIncAdd.ClickBackImage = Program.ManagerImage.MedirSmallAddCG;
			rbtSmallIncAdd.DisabledImage = Program.ManagerImage.MedirSmallAddDG;
			rbtSmallIncAdd.EmptyBackground = true;

			rbtSmallIncSub.BackImage = Program.ManagerImage.MedirSmallSubG;
			rbtSmallIncSub.ClickBackImage = Program.ManagerImage.MedirSmallSubCG;
			rbtSmallIncSub.DisabledImage = Program.ManagerImage.MedirSmallSubDG;
			rbtSmallIncSub.EmptyBackground = true;

			rbtBigIncAdd.KeyColor = GraphicsDrawer.KeyColor;
			rbtBigIncSub.KeyColor = GraphicsDrawer.KeyColor;
			rbtSmallIncAdd.KeyColor = GraphicsDrawer.KeyColor;
			rbtSmallIncSub.KeyColor = GraphicsDrawer.KeyColor;

			rbtBuscarContador.KeyColor = GraphicsDrawer.KeyColor;

			rbtBigIncAdd.Font = Fonts.Arial14;
			rbtBigIncSub.Font = Fonts.Arial14;
			rbtSmallIncAdd.Font = Fonts.Arial14;
			rbtSmallIncSub.Font = Fonts.Arial14;

			rbtIncidencia.ImageToShow = null;
			rbtIncidencia.BackImage = Program.ManagerImage.MedirIncidenceG;
			rbtIncidencia.ClickBackImage = Program.ManagerImage.MedirIncidenceCG;
			rbtIncidencia.DisabledImage = Program.ManagerImage.MedirIncidenceDG;
			rbtIncidencia.KeyColor = GraphicsDrawer.KeyColor;
			rbtIncidencia.EmptyBackground = true;

			rbtBuscarContador.BackImage = Program.ManagerImage.MedirBuscarG;
			rbtBuscarContador.ClickBackImage = Program.ManagerImage.MedirBuscarCG;
			rbtBuscarContador.DisabledImage = Program.ManagerImage.MedirBuscarDG;
			rbtBuscarContador.EmptyBackground = true;
			rbtBuscarContador.TextColor = Color.Black;

			tnbM3.Minimum = 0;
			tnbM3.Maximum = Int32.MaxValue;
			txbnumContador.Minimum = 0;
			txbnumContador.Maximum = Int32.MaxValue;
			tnbAnterior.Minimum = 0;
			tnbAnterior.Maximum = Int32.MaxValue;

			tnbAnterior.BackColor = Color.White;
			txbnumContador.TextAlign = HorizontalAlignment.Center;
			tnbM3.TextAlign = HorizontalAlignment.Right;

			rbt1.BackImage = Program.ManagerImage.Btn100x26G;
			rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
			rbt1.ImageToShow = null;
			rbt1.Font = Fonts.Tahoma10Bold;

			rbt2.BackImage = Program.ManagerImage.Btn100x26G;
			rbt2.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			rbt2.DisabledImage = Program.ManagerImage.Btn100x26DG;
			rbt2.ImageToShow = null;
			rbt2.Font = Fonts.Tahoma10Bold;
			rbt2.Parent = this;
			this.incIndex = 0;
			rbtSmallIncAdd.TextColor = Color.White;
			rbtSmallIncSub.TextColor = Color.White;
			rbtBigIncAdd.TextColor = Color.Black;
			rbtBigIncSub.TextColor = Color.Black;
			// From this point, scanned codes reach BuscarContadorListener whenever the scanner
			// raises DatoLeido.
			Program.Scanner.DatoLeido += this.BuscarContadorListener;
			this.ClearData();

			// 60000 ms makes this a once-a-minute refresh; the timer is kept only in this local
			// variable.
			Timer timer = new Timer();
			timer.Interval = 60000;
			timer.Tick += this.TimerTick;
			timer.Enabled = true;
		}

		/// <summary>
		/// Repaints and raises the low-battery alert, but only while this form is visible and is
		/// the form the form manager treats as current.
		/// </summary>
		private void TimerTick( object sender, EventArgs e ) {
			if ( this.Visible && Program.ManagerForm.CurrentForm == this ) {
				this.Refresh();
				Program.ShowLowBatteryAlert( this );
			}
		}

		/// <summary>
		/// Moves any followed route forward to the next unread meter before leaving, then returns
		/// to the screen chosen by PreviousState; SelectRoute and any unknown state go to Select.
		/// </summary>
		private void Salir() {
			if ( Program.ManagerRoute.RouteFollowed != null ) {
				Program.ManagerRoute.RouteFollowed.AdvanceUntilNextUnread();
				Program.ManagerRoute.RouteFollowed.SetShowToMeasure();
			}

			switch ( Program.PreviousState ) {
				case ApplicationStates.Route:
					Program.ManagerForm.HideForm( this );
					Program.ManagerForm.ShowRoute();
					break;
				case ApplicationStates.Select:
					Program.ManagerForm.HideForm( this );
					Program.ManagerForm.ShowSelect();
					break;
				case ApplicationStates.SelectRoute:
				default:
					Program.ManagerForm.HideForm( this );
					Program.ManagerForm.ShowSelect();
					break;
			}
		}

		/// <summary>
		/// Does not call the base method, so the background is only the keyed image; if no image is
		/// loaded, nothing is drawn.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e ) {
			if ( this.backImage != null ) {
				GraphicsDrawer.DrawImage( this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor );
			}
		}
		protected override void OnPaint( PaintEventArgs e ) {
			// Horizontal centre used by the text calls below, each of which is given a width of
			// 240.
			const int X = 120;
			Graphics g = e.Graphics;

			Program.PaintBatteryInfo( g );

			Color fontColor = Color.Black;

			// pintamos los datos
			if ( contadorRow != null ) {
				GraphicsDrawer.DrawString( labRuta.Text, g, X, 7, Color.Black, Fonts.Tahoma9Bold, 240 );
				GraphicsDrawer.DrawString( labDireccion.Text, g, X, 52, Color.Black, Fonts.Tahoma9Bold, 240 );
				GraphicsDrawer.DrawString( contadorRow.NumSerie, g, X, 30, Color.Black, Fonts.Tahoma20Bold, 240 );

				GraphicsDrawer.DrawString( "Próximo en ruta", g, X, 263, Color.White, label1.Font, DrawElementPosition.Center, 240 );
				GraphicsDrawer.DrawString( labNextContador.Text, g, X, 274, Color.White, labNextContador.Font, DrawElementPosition.Center, 240 );

				GraphicsDrawer.DrawString( labInfo.Text, g, X, 65, Color.Red, Fonts.Tahoma10Bold, 240 );

				string incidence = string.Empty;
				// Only values 1 and 2 have text; 0 leaves the string empty, so no warning is
				// drawn.
				switch ( this.measureIncidence ) {
					case 1:
						incidence = "Medida alta";
						break;
					case 2:
						incidence = "Medida baja";
						break;
				}
				if ( incidence.Length > 0 ) {
					GraphicsDrawer.DrawString( incidence, g, X, 243, Color.Red, Fonts.Tahoma10Bold, DrawElementPosition.Center, 230 );
				}

				GraphicsDrawer.DrawString( "Número de contador", g, 100, 83, fontColor, Fonts.Tahoma10Bold, DrawElementPosition.Center, 168 );
			}

			base.OnPaint( e );
		}

		#region Métodos PÚBLICOS
		
		// extraemos el contador, lo iniciamos y lo mandamos a mostrar
		public void Show( AguasDatabaseDataSet.ContadorRow contador ) {
			// The route manager receives only the meter number; the form is shown after that call
			// returns.
			Program.ManagerRoute.MeasureContador( contador.NumContador );
			base.Show();
		}

		public void ShowFollowingRoute() {
			if ( Program.ManagerRoute.RouteFollowed != null ) {
				// In this branch the form is not shown here; only the no-route branch calls
				// base.Show directly.
				Program.ManagerRoute.MeasureContador( Program.ManagerRoute.RouteFollowed.CurrentMeasure.NumContador );
			} else {
				this.ClearData();
				base.Show();
			}
		}

		/// <summary>
		/// Fills the screen for a meter, or clears everything except the typed number when the row
		/// is null.
		/// </summary>
		public void SetDataContador( AguasDatabaseDataSet.ContadorRow rowContador, AguasDatabaseDataSet.ContadorRow next, int orden, Route ruta ) {
			if ( rowContador == null ) {
				this.ClearDataMinusNumContador();
			} else {
				// set visible las medidas incrementales y la de ok
				this.rbt2.Enabled = true;
				rbtBigIncAdd.Enabled = true;
				rbtBigIncSub.Enabled = true;
				// The incidence button is enabled unless the profile's AskIncidence setting is
				// Deny.
				rbtIncidencia.Enabled = Program.ManagerProfile.AskIncidence != PreferenceStates.Deny;
				rbtSmallIncAdd.Enabled = true;
				rbtSmallIncSub.Enabled = true;

				labDireccion.Text = rowContador.Direccion;
				txbnumContador.Text = "" + rowContador.NumContador;

				int proposedM3;
				// The proposal is either a re-read or a prediction. For example, with a last
				// reading of 1200 and PrevConsumo of 35, an unread meter proposes 1235, while a
				// meter already measured proposes 1200 and shows "Releyendo".
				if ( Program.ManagerData.IsContadorAlreadyMeasured( rowContador.NumContador ) ) {
					proposedM3 = rowContador.M3UltimaLectura;
					labInfo.Text = "Releyendo";
				} else {
					proposedM3 = rowContador.PrevConsumo + rowContador.M3UltimaLectura;
					labInfo.Text = string.Empty;
				}

				// tnbM3_TextChanged reads contadorRow for its limits, so the row must already be
				// stored; SetToMeasureContador stores it before calling here.
				tnbM3.Text = "" + proposedM3;
				tnbAnterior.Text = "" + rowContador.M3UltimaLectura;
				this.measureInfo.BigInc = rowContador.EstimadorMayor;
				this.measureInfo.SmallInc = rowContador.EstimadorMenor;
				rbtBigIncAdd.Text = "+" + this.measureInfo.BigInc;
				rbtBigIncSub.Text = "-" + this.measureInfo.BigInc;
				rbtSmallIncAdd.Text = "+" + this.measureInfo.SmallInc;
				rbtSmallIncSub.Text = "-" + this.measureInfo.SmallInc;
				labNumContador.Text = "" + rowContador.NumContador;
				// An order below 0 or a missing route shows "Fuera de ruta" in both route labels.
				if ( ruta != null && orden >= 0 ) {
					labRuta.Text = ruta.OrderInfoOf( rowContador.NumContador ) + " en " + ruta.RouteName;

					if ( next == null ) {
						labNextContador.Text = "Fuera de ruta";
					} else {
						labNextContador.Text = next.NumContador + ", " + next.Direccion;
					}
				} else {
					labNextContador.Text = "Fuera de ruta";
					labRuta.Text = "Fuera de ruta";
				}
				// Focus and a full selection let the first typed digit replace the proposed value.
				tnbM3.Focus();
				tnbM3.SelectionStart = 0;
				tnbM3.SelectionLength = tnbM3.TextLength;
			}

			// Repaints the buttons whose Enabled state may have just changed, then the form.
			rbt2.Refresh();
			rbtBigIncAdd.Refresh();
			rbtBigIncSub.Refresh();
			rbtIncidencia.Refresh();
			rbtSmallIncAdd.Refresh();
			rbtSmallIncSub.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Records the meter and looks up its position in the followed route, skipping
		/// RouteWithoutRoute. If the meter has no OrdenRuta entry in that route, the order stays -1
		/// and no next meter is passed, so the screen shows it as out of route.
		/// </summary>
		public void SetToMeasureContador( AguasDatabaseDataSet.ContadorRow rowContador ) {
			if ( rowContador == null ) {
				ClearDataMinusNumContador();
				return;
			}

			this.contadorRow = rowContador;
			this.contadorID = rowContador.NumContador;

			int orden = -1;
			Route route = null;
			AguasDatabaseDataSet.ContadorRow next = null;
			if ( Program.ManagerRoute.RouteFollowed != null && !( Program.ManagerRoute.RouteFollowed is RouteWithoutRoute ) ) {
				route = Program.ManagerRoute.RouteFollowed;
				int contadorId = rowContador.NumContador;
				int routeId = Program.ManagerRoute.RouteFollowed.CodRuta;
				AguasDatabaseDataSet.OrdenRutaRow ordenRuta = Program.ManagerData.OrdenRutaTable.FindByfk_Contadorfk_Ruta( contadorId, routeId );
				if ( ordenRuta != null ) {
					orden = ordenRuta.orden;
					next = Program.ManagerRoute.RouteFollowed.NextMeasure;
				}
			}

			this.SetDataContador( rowContador, next, orden, route );
		}

		public void ClearData() {
			txbnumContador.Text = string.Empty;
			ClearDataMinusNumContador();
		}

		/// <summary>
		/// Resets the meter state, increments and warning and disables the action buttons, but
		/// keeps txbnumContador so a failed or partial search stays visible.
		/// </summary>
		private void ClearDataMinusNumContador() {
			// limpiamos los datos internos - el valor del contador
			this.contadorID = -1;
			this.contadorRow = null;

			// limpiamos los datos visuales
			labDireccion.Text = string.Empty;
			labRuta.Text = string.Empty;
			labNextContador.Text = string.Empty;
			labNumContador.Text = string.Empty;
			labInfo.Text = string.Empty;
			this.measureIncidence = 0;
			this.measureInfo.PrevConsumo = 0;
			this.measureInfo.SmallInc = 0;
			this.measureInfo.BigInc = 0;

			tnbM3.Text = string.Empty;
			tnbAnterior.Text = string.Empty;

			// ocultamos los botones
			this.rbt2.Enabled = false;
			rbtBigIncAdd.Enabled = false;
			rbtBigIncSub.Enabled = false;
			rbtIncidencia.Enabled = false;
			rbtSmallIncAdd.Enabled = false;
			rbtSmallIncSub.Enabled = false;

			this.Refresh();
		}
		#endregion

		#region Gestión de los Eventos de la Forma
		/// <summary>
		/// Rechecked each time the form gets focus, so the incidence button follows the current
		/// profile setting.
		/// </summary>
		private void MedirForm_GotFocus( object sender, EventArgs e ) {
			Program.State = ApplicationStates.Measure;
			Program.ManagerForm.CurrentForm = this;
			rbtIncidencia.Enabled = Program.ManagerProfile.AskIncidence != PreferenceStates.Deny;
		}
		#endregion

		/// <summary>
		/// Accepts readings from last + IndicadorConsBajo to last + IndicadorConsAlto. For example,
		/// with a last reading of 1200, Alto 100 and Bajo 0, a reading of 1301 gets code 1 and 1199
		/// gets code 2, and the user's answer to the dialog decides whether it is saved. Needs
		/// contadorRow to be set; GuardarLectura checks this first.
		/// </summary>
		private bool CheckGoodMeasure( int contadorID, int m3, out int codInci, out string textInci ) {
			AguasDatabaseDataSet.ContadorRow contador = this.contadorRow;

			codInci = 0;
			textInci = contadorID + " - lectura correcta " + m3 + " m3";

			if ( m3 > ( contador.M3UltimaLectura + contador.IndicadorConsAlto ) ) {
				codInci = 1;
				textInci = contador.NumContador + " - Lectura alta, medido: " + m3 +
				", esperado: " + ( contador.M3UltimaLectura + contador.PrevConsumo ).ToString();
				return FormManager.AskMeasureOutOfGoodRange();
			} else if ( m3 < contador.M3UltimaLectura + contador.IndicadorConsBajo ) {
				codInci = 2;
				textInci = contador.NumContador + " - Lectura baja, medido: " + m3 +
				", anterior: " + contador.M3UltimaLectura;
				return FormManager.AskMeasureBelowLastMeasure();
			} else {
				return true;
			}
		}

		#region Métodos para la gestión de los eventos de los botones
		/// <summary>
		/// Adds to the value currently in the box and writes the sum back without clamping it; the
		/// write then goes through the range check in tnbM3_TextChanged.
		/// </summary>
		private void AddInc( int inc ) {
			int currentM3 = tnbM3.NumericValue;
			currentM3 += inc;
			tnbM3.Text = string.Empty + currentM3;
		}
		private void rbtBigIncAdd_Click( object sender, EventArgs e ) {
			AddInc( this.measureInfo.BigInc );
		}
		private void rbtBigIncSub_Click( object sender, EventArgs e ) {
			AddInc( -this.measureInfo.BigInc );
		}
		private void rbtSmallIncAdd_Click( object sender, EventArgs e ) {
			AddInc( this.measureInfo.SmallInc );
		}
		private void rbtSmallIncSub_Click( object sender, EventArgs e ) {
			AddInc( -this.measureInfo.SmallInc );
		}
		private void rbtBuscarContador_Click( object sender, EventArgs e ) {
			// An empty box starts no search.
			if ( txbnumContador.TextLength > 0 ) {
				BuscarContador( txbnumContador.NumericValue );
			}
		}

		/// <summary>
		/// Shows a message and stops when the number is not in the meter table; otherwise the route
		/// manager receives the number.
		/// </summary>
		private void BuscarContador( int numContador ) {
			if ( Program.ManagerData.ContadorTable.FindByNumContador( numContador ) == null ) {
				FormManager.MessageBox.ShowDialog( "Contador " + numContador + " no encontrado", MessageBoxButtons.OK );
				return;
			}
			Program.ManagerRoute.MeasureContador( numContador );
			rbtBuscarContador.Refresh();
		}

		/// <summary>
		/// Asks for confirmation before a scanned meter replaces the one on screen.
		/// </summary>
		private void BuscarContadorListener( PDAScannerEvent e, PDAScanner sender )
		{
			if ( FormManager.AskGoToMeasureAfterScanner() )
			{
				BuscarContador(e.NumContador);
			}

		}

		/// <summary>
		/// Does nothing while no meter is loaded; after confirmation, this form is hidden and the
		/// incidence screen opens for the current meter number.
		/// </summary>
		private void rbtIncidencia_Click( object sender, EventArgs e ) {
			if ( this.contadorRow == null ) {
				return;
			}
			if ( FormManager.AskIncidence() ) {
				Program.ManagerForm.HideForm( this );
				Program.ManagerForm.ShowIncidencing(this.ContadorID);
			}
		}

		private void rbt2_Click( object sender, EventArgs e ) {
			if ( this.savingMeasure ) {
				return;
			}
			GuardarLectura();
		}

		private void GuardarLectura() {
			if ( this.contadorRow == null ) {
				return;
			}
			if ( this.savingMeasure ) {
				return;
			}
			// The profile forbids saving out-of-range readings. tnbM3_TextChanged sets
			// measureIncidence only under Deny, so this returns without asking. Under other
			// settings, measureIncidence stays 0 and CheckGoodMeasure asks the user instead.
			if ( ( this.measureIncidence == 1 && Program.ManagerProfile.AskTooHighMeasure == PreferenceStates.Deny ) ||
				( this.measureIncidence == 2 && Program.ManagerProfile.AskTooLowMeasure == PreferenceStates.Deny ) ) {
				// no guardamos
				return;
			}
			// indicamos que estamos guardando la medida y no permitimos que se haga por duplicado
			this.savingMeasure = true;

			// The timestamp is taken before CheckGoodMeasure may show a dialog, so the saved time
			// is when saving started.
			DateTime date = DateTime.Now;
			int m3 = tnbM3.NumericValue;
			int codInci; string textInci;
			bool save = CheckGoodMeasure( this.contadorID, m3, out codInci, out textInci );
			// A declined out-of-range dialog saves nothing and keeps the same meter on screen;
			// only the saving flag is reset.
			if ( save ) {
				Program.ManagerData.InsertLectura( this.contadorID, m3, date,
				                        codInci, textInci );

				// Makes sure a route is being followed before asking for the next meter.
				if ( Program.ManagerRoute.RouteFollowed == null ) {
					Program.ManagerRoute.FollowLastRoute();
				}
				Program.ManagerRoute.MeasureNextContador();
				this.measureIncidence = 0;
			}
			this.savingMeasure = false;
		}

		private void rbt1_Click( object sender, EventArgs e ) {
			Salir();
		}

		/// <summary>
		/// KeyPreview is enabled on the form, so these keys arrive here even from child controls;
		/// Escape and F1 leave the screen and F2 saves, unless a save is already running.
		/// </summary>
		private void MedirForm_KeyUp( object sender, KeyEventArgs e ) {
			if ( e.KeyCode.Equals( Keys.Escape ) ) { // ESC
				e.Handled = true;
				Salir();
			}
			if ( e.KeyCode.Equals( Keys.F1 ) ) { // F1
				e.Handled = true;
				Salir();
			}
			if ( e.KeyCode.Equals( Keys.F2 ) ) { // F2
				if ( this.savingMeasure ) {
					return;
				}
				e.Handled = true;
				GuardarLectura();
			}
		}
		/// <summary>
		/// For example, with a last reading of 1200 and Alto 100, typing 1350 under a Deny
		/// high-reading setting sets code 1, disables Ok and shows "Medida alta" in red.
		/// </summary>
		private void tnbM3_TextChanged( object sender, EventArgs e ) {
			if ( this.contadorRow == null ) {
				return;
			}
			int m3 = tnbM3.NumericValue;
			int maxm3 = this.contadorRow.M3UltimaLectura + this.contadorRow.IndicadorConsAlto;
			int minm3 = this.contadorRow.M3UltimaLectura + this.contadorRow.IndicadorConsBajo;

			// measureIncidence is set only when the profile denies the out-of-range case. That also
			// disables Ok, so GuardarLectura's early return and the red warning follow from this
			// check.
			if ( Program.ManagerProfile.AskTooHighMeasure == PreferenceStates.Deny &&
				m3 > maxm3 ) {
					this.measureIncidence = 1;
					rbt2.Enabled = false;
			} else if ( Program.ManagerProfile.AskTooLowMeasure == PreferenceStates.Deny &&
			           m3 < minm3 ) {
					this.measureIncidence = 2;
					rbt2.Enabled = false;
			} else {
				measureIncidence = 0;
				rbt2.Enabled = true;
			}

			this.Refresh();
			rbt2.Refresh ();
		}

		private void tnbM3_KeyDown( object sender, KeyEventArgs e ) {
			if ( this.contadorRow == null ) {
				return;
			}

			// Up and Down apply the increment chosen by incIndex and leave the key unhandled.
			if ( e.KeyCode == Keys.Up ) { // Arriba
				if ( incIndex == 0 ) {
					this.AddInc( this.measureInfo.SmallInc );
				} else {
					this.AddInc( this.measureInfo.BigInc );
				}
			}
			if ( e.KeyCode == Keys.Down ) { // Abajo
				if ( incIndex == 0 ) {
					this.AddInc( -this.measureInfo.SmallInc );
				} else {
					this.AddInc( -this.measureInfo.BigInc );
				}
			}
			// Right chooses the small increment and Left the big one; the chosen pair of buttons
			// gets white text and the other pair black text.
			if ( e.KeyCode == Keys.Right ) { // Derecha
				if ( this.incIndex == 1 ) {
					rbtSmallIncAdd.TextColor = Color.White;
					rbtSmallIncSub.TextColor = Color.White;
					rbtBigIncAdd.TextColor = Color.Black;
					rbtBigIncSub.TextColor = Color.Black;
					this.incIndex = 0;
					this.Refresh();

					RefreshButtons();
				}
				e.Handled = true;
			}
			if ( e.KeyCode == Keys.Left ) { // Izquierda
				if ( this.incIndex == 0 ) {
					rbtBigIncAdd.TextColor = Color.White;
					rbtBigIncSub.TextColor = Color.White;
					rbtSmallIncAdd.TextColor = Color.Black;
					rbtSmallIncSub.TextColor = Color.Black;
					this.incIndex = 1;
					this.Refresh();

					RefreshButtons();
				}
				e.Handled = true;
			}

			this.Refresh();
		}

		/// <summary>
		/// Repaints all eight round buttons, since changing their text colours alone does not
		/// redraw them.
		/// </summary>
		private void RefreshButtons () {
			rbt1.Refresh();
			rbt2.Refresh();
			rbtBigIncAdd.Refresh();
			rbtBigIncSub.Refresh();
			rbtBuscarContador.Refresh();
			rbtIncidencia.Refresh();
			rbtSmallIncAdd.Refresh();
			rbtSmallIncSub.Refresh();
		}
		#endregion

		/// <summary>
		/// Once a meter is loaded, leaving the box puts that meter's number back and drops any
		/// number typed but not searched.
		/// </summary>
		private void txbnumContador_LostFocus( object sender, EventArgs e ) {
			if ( this.contadorRow != null ) {
				txbnumContador.Text = "" + this.contadorRow.NumContador;
			}
		}

		/// <summary>
		/// Enter runs the same search as the Buscar button.
		/// </summary>
		private void txbnumContador_KeyUp( object sender, KeyEventArgs e ) {
			if ( e.KeyCode == Keys.Return ) {
				e.Handled = true;
				if ( txbnumContador.TextLength > 0 ) {
					BuscarContador( txbnumContador.NumericValue );
				}
			}
		}
	}
}
