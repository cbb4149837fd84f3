/*
 * Shows the followed route's meters on a Windows Forms screen, four at a time, as stacked buttons
 * that the user can page through and pick from to take a reading. Every view change goes through
 * Program.ManagerRoute.RouteFollowed: a handler moves or resets the shown window, asks
 * GetBlock(ButtonsPerPanel) for the rows, and passes them to SelectContadoresInSelectedRuta. That
 * method rebuilds the buttons and the two structures that describe them: OrdenRutaButtons maps
 * each button to its NumContador, and ordenVisibleButtons holds the buttons in top-to-bottom
 * order. handSelectIndex points into ordenVisibleButtons and marks the keyboard-selected button
 * with the highlight line colour. A click or Return passes the chosen meter number to
 * MeasureContador.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA_CE.Database;
using System.Windows.Forms;
using ValvaTix.PDA.Utils;
using ElleRa.Utils.Misc;

namespace ValvaTix.PDA.Interface
{
	/// <summary>
	/// Implements IBackImaged through the read-only BackImage property, which OnPaintBackground
	/// draws behind the controls.
	/// </summary>
	public class RutaForm : Form, IBackImaged
	{
		#region Constantes

		/// <summary>
		/// Sets both the block size requested from GetBlock and the step for single-page moves.
		/// Meter buttons start at y=3 and are 55 px high, so four of them sit at y=3, 58, 113 and
		/// 168, and the last ends at 223. That fits the 226 px panel and stays just above the
		/// separator line drawn at y=224.
		/// </summary>
		const int ButtonsPerPanel = 4;

		/// <summary>
		/// Size of the "no meters" label, placed at the panel's top-left corner.
		/// </summary>
		private static Size noContadoresSize = new Size(240, 208);
		private static Point zeroZeroPoint = new Point(0, 0);
		
		private static int btnWidth = 240;
		private static int btnHeight = 55;
		/// <summary>
		/// Each meter button spans the full 240 px width. btnHeight is also the vertical step
		/// between consecutive buttons.
		/// </summary>
		private static Size btnSize = new Size(btnWidth, btnHeight);

		/// <summary>
		/// The unselected outline colour. RouteButtonActiveLineColor marks the button at
		/// handSelectIndex.
		/// </summary>
		private static Color RouteButtonNormalLineColor = Color.LightGreen;
		private static Color RouteButtonActiveLineColor = SystemColors.Highlight;

		#endregion

		#region Atributos

		AguasDatabaseDataSet.RutaDataTable tableRuta;
		AguasDatabaseDataSet.ContadorDataTable tableContador;
		AguasDatabaseDataSet.OrdenRutaDataTable tableOrdenRuta;

		/// <summary>
		/// Rebuilt on every block load, so its keys are exactly the buttons currently created for
		/// meters, each with the NumContador it measures.
		/// </summary>
		System.Collections.Generic.Dictionary<RoundButton, Int32> OrdenRutaButtons =
			new Dictionary<RoundButton, Int32>();

		private Image GreenHouse;
		private Image RedHouse;
		private Image ArrowHouse;
		private Image IncidenceHouse;

		/// <summary>
		/// This field is static, so it holds the label created by the most recently constructed
		/// RutaForm. It is shown by parenting it to pnlContadores and hidden by setting its Parent
		/// to null.
		/// </summary>
		static Label lblNoContadores;

		/// <summary>
		/// Holds the buttons in the order they were added, which is their top-to-bottom position.
		/// Up/Down navigation and handSelectIndex use this list's indices.
		/// </summary>
		IList<RoundButton> ordenVisibleButtons = new List<RoundButton>(ButtonsPerPanel);
		/// <summary>
		/// Index of the highlighted button. RutaForm_KeyDown treats -1 as 0.
		/// </summary>
		int handSelectIndex = 0;

		/// <summary>
		/// Step for the big jump buttons. It is recomputed in RutaForm_GotFocus as half the route
		/// length.
		/// </summary>
		private int bigInc = 1;

		Rectangle FillRectangle = new Rectangle(0, 0, 240, 320);

		Font rndsFont = FormManager.Fonts.Tahoma14Bold;

		private Image backImage;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Panel panel1;
		private ValvaTix.PDA.Utils.RoundButton rbtIncForward;
		private ValvaTix.PDA.Utils.RoundButton rbtIncBack;
		private ValvaTix.PDA.Utils.RoundButton rbtBigForward;
		private ValvaTix.PDA.Utils.RoundButton rbtBigBack;
		private ValvaTix.PDA.Utils.RoundButton rbtTotalEnd;
		private ValvaTix.PDA.Utils.RoundButton rbtTotalIni;
		private System.Windows.Forms.Panel pnlContadores;
		private ValvaTix.PDA.Utils.RoundButton rbt1;
		private ValvaTix.PDA.Utils.RoundButton rbt2;

		#endregion

		#region Inicializaciones
		public RutaForm()
		{
			InitializeComponent();
			// InitializeRutaForm must run after InitializeComponent, because it sets images and
			// fonts on controls that InitializeComponent creates.
			InitializeRutaForm();
		}

		private void InitializeRutaForm()
		{

			this.backImage = Program.ManagerImage.SelectBack;

			GraphicsDrawer.SetToFullScreenWithMenu(this);

			tableRuta = Program.ManagerData.RutaTable;
			tableContador = Program.ManagerData.ContadorTable;
			tableOrdenRuta = Program.ManagerData.OrdenRutaTable;
			
			GreenHouse = Program.ManagerImage.GreenHouse;
			RedHouse = Program.ManagerImage.RedHouse;
			ArrowHouse = Program.ManagerImage.ArrowHouse;
			IncidenceHouse = Program.ManagerImage.IncidenceHouse;

			rbtTotalEnd.BackImage = Program.ManagerImage.SelectRouteF30x40G;
			rbtTotalEnd.ClickBackImage = Program.ManagerImage.SelectRouteF30x40CG;
			rbtTotalEnd.DisabledImage = Program.ManagerImage.SelectRouteF30x40DG;
			// All six navigation buttons start disabled. A non-empty block later enables them from
			// PrevToShow/NextToShow.
			rbtTotalEnd.Enabled = false;
			rbtTotalEnd.ImageToShow = null;
			rbtTotalIni.BackImage = Program.ManagerImage.SelectRoute30x40G;
			rbtTotalIni.ClickBackImage = Program.ManagerImage.SelectRoute30x40CG;
			rbtTotalIni.DisabledImage = Program.ManagerImage.SelectRoute30x40DG;
			rbtTotalIni.Enabled = false;
			rbtTotalIni.ImageToShow = null;

			rbtBigBack.Enabled = false;
			rbtBigBack.Text = String.Empty;
			rbtBigBack.ImageToShow = null;
			rbtBigBack.BackImage = Program.ManagerImage.SelectRoute40x40G;
			rbtBigBack.ClickBackImage = Program.ManagerImage.SelectRoute40x40CG;
			rbtBigBack.DisabledImage = Program.ManagerImage.SelectRoute40x40DG;

			rbtBigForward.Enabled = false;
			rbtBigForward.Text = String.Empty;
			rbtBigForward.ImageToShow = null;
			rbtBigForward.BackImage = Program.ManagerImage.SelectRouteF40x40G;
			rbtBigForward.ClickBackImage = Program.ManagerImage.SelectRouteF40x40CG;
			rbtBigForward.DisabledImage = Program.ManagerImage.SelectRouteF40x40DG;

			rbtIncForward.Enabled = false;
			rbtIncForward.Text = String.Empty;
			rbtIncForward.ImageToShow = null;
			rbtIncForward.BackImage = Program.ManagerImage.SelectRouteF50x40G;
			rbtIncForward.ClickBackImage = Program.ManagerImage.SelectRouteF50x40CG;
			rbtIncForward.DisabledImage = Program.ManagerImage.SelectRouteF50x40DG;

			rbtIncBack.Enabled = false;
			rbtIncBack.Text = String.Empty;
			rbtIncBack.ImageToShow = null;
			rbtIncBack.BackImage = Program.ManagerImage.SelectRoute50x40G;
			rbtIncBack.ClickBackImage = Program.ManagerImage.SelectRoute50x40CG;
			rbtIncBack.DisabledImage = Program.ManagerImage.SelectRoute50x40DG;

			rbt1.BackImage = Program.ManagerImage.Btn100x26G;
			rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
			rbt1.ImageToShow = null;
			rbt1.Font = FormManager.Fonts.Tahoma10Bold;
			rbt1.Parent = this;

			rbt2.BackImage = Program.ManagerImage.Btn100x26G;
			rbt2.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			rbt2.DisabledImage = Program.ManagerImage.Btn100x26DG;
			rbt2.ImageToShow = null;
			rbt2.Font = FormManager.Fonts.Tahoma10Bold;
			rbt2.Parent = this;

			// Draws the salmon separator lines over the meter panel on every repaint.
			pnlContadores.Paint += new PaintEventHandler(pnlContadores_Paint);

			lblNoContadores = new Label();
			lblNoContadores.Text = "\r\n\r\nNo hay\r\ncontadores\r\nque mostrar";
			lblNoContadores.Size = noContadoresSize;
			lblNoContadores.Location = zeroZeroPoint;
			lblNoContadores.Font = FormManager.Fonts.Tahoma20Bold;
			lblNoContadores.TextAlign = ContentAlignment.TopCenter;

			// Fires every 60000 ms (one minute). TimerTick repaints the form and checks the
			// battery only while this form is visible and is the current form.
			Timer tim = new Timer();
			tim.Interval = 60000;
			tim.Tick += new EventHandler(TimerTick);
			tim.Enabled = true;
		}

		private void TimerTick(object sender, EventArgs e)
		{
			if (this.Visible && (Program.ManagerForm.CurrentForm == this))
			{
				this.Refresh();
				Program.ShowLowBatteryAlert(this);
			}
		}

		private void Salir()
		{
			Program.ManagerForm.HideForm(this);
			Program.ManagerForm.ShowSelectRoute();
		}

		void pnlContadores_Paint(Object sender, PaintEventArgs e)
		{
			System.Drawing.Graphics gDest = e.Graphics;
			// Two 3 px lines span the form width: one at the panel's top (y=1) and one at y=224,
			// just below the fourth meter button.
			GraphicsDrawer.DrawLine(gDest, 0, 1, GraphicsDrawer.FormWidth, 1, Color.LightSalmon, 3);
			GraphicsDrawer.DrawLine(gDest, 0, 224, GraphicsDrawer.FormWidth, 224, Color.LightSalmon, 3);
			base.OnPaint(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Battery info is drawn before the route text and before the base paint.
			Program.PaintBatteryInfo(e.Graphics);
			// The route's progress text is right-aligned ending at x=210, and the route name is
			// right-aligned ending at x=95, both on the y=274 baseline below the meter panel. A
			// synchronization may delete the followed route while this form is still shown.
			if (Program.ManagerRoute.RouteFollowed != null)
			{
				GraphicsDrawer.DrawString(Program.ManagerRoute.RouteFollowed.ShowingInfo, e.Graphics, 210, 274, Color.Black, FormManager.Fonts.Tahoma12Bold, DrawElementPosition.Left, 55);
				GraphicsDrawer.DrawString(Program.ManagerRoute.RouteFollowed.RouteName + " : ", e.Graphics, 95, 274, Color.Black, FormManager.Fonts.Tahoma12Bold, DrawElementPosition.Left, 175);
			}
			base.OnPaint(e);
		}

		#endregion

		/// <summary>
		/// Replaces the panel's contents with one button per row, stacked 55 px apart from y=3. An
		/// empty or null array shows the "no meters" label instead. Navigation buttons are
		/// re-enabled only when there are rows to show.
		/// </summary>
		private void SelectContadoresInSelectedRuta(AguasDatabaseDataSet.ContadorRow [] contadoresToShow)
		{
			pnlContadores.Controls.Clear();
			// Rebuilding starts from an empty panel and map so each button maps to exactly one
			// NumContador of the block shown. The old buttons are disposed, not only removed.
			foreach (RoundButton old in OrdenRutaButtons.Keys) old.Dispose();
			OrdenRutaButtons.Clear();

			if (contadoresToShow != null && contadoresToShow.Length > 0)
			{
				ordenVisibleButtons.Clear();

				RoundButton btn;
				int top = 3;
				foreach (AguasDatabaseDataSet.ContadorRow contador in contadoresToShow)
				{
					btn = new RoundButton();
					btn.Size = btnSize;
					
					btn.Text = contador.Direccion;
					btn.Font = this.rndsFont;

					btn.Location = new System.Drawing.Point(0, top);
					btn.BackColor = System.Drawing.Color.LightYellow;
					btn.ForeColor = Color.White;
					btn.TextColor = Color.Orange;

					// Icon choice: the route's current measure gets the arrow house. A meter with
					// fk_lecturaActual == -1 has no reading and gets the red house. Otherwise its
					// reading row decides: incidence code 0 gives the green house, any other code
					// gives the incidence house. This branch requires RouteFollowed to be
					// non-null.
					if ((Program.ManagerRoute.RouteFollowed.CurrentMeasure != null)
						&& (contador.NumContador == Program.ManagerRoute.RouteFollowed.CurrentMeasure.NumContador))
					{
						btn.ImageToShow = ArrowHouse;			// La casita del contador preseleccionado
						btn.LineColor = RouteButtonNormalLineColor;
					}
					else
					{
						if (contador.fk_lecturaActual == -1)
						{
							btn.ImageToShow = RedHouse;
							btn.LineColor = RouteButtonNormalLineColor;
						}
						else
						{
							// The code expects every fk_lecturaActual other than -1 to have a row
							// in LecturaActualTable, because lr is used without a check.
							AguasDatabaseDataSet.LecturaActualRow lr = Program.ManagerData.LecturaActualTable.FindByid_lecturaActual(contador.fk_lecturaActual);

							if (lr.CodigoIncidencia == 0)
							{
								btn.ImageToShow = GreenHouse;
							}
							else
							{
								btn.ImageToShow = IncidenceHouse;
							}

							// Meters that already have a reading get a light grey fore colour
							// instead of white.
							btn.ForeColor = Color.LightGray;
							btn.LineColor = RouteButtonNormalLineColor;
						}
					}

					btn.Click += new EventHandler(OrdenRutaButton_click);
					btn.LineWidth = 4;
					btn.KeyColor = GraphicsDrawer.KeyColor;
					OrdenRutaButtons.Add(btn, contador.NumContador);

					pnlContadores.Controls.Add(btn);

					ordenVisibleButtons.Add(btn);

					top += RutaForm.btnHeight;
				}
				// Re-applies the previous selection to the new buttons, clamped to the new count.
				// For example, an index of 3 with a two-row block becomes 1.
				SetHandSelectIndexTo(handSelectIndex);

				lblNoContadores.Parent = null;

				// Back buttons follow PrevToShow and forward buttons follow NextToShow, so the
				// controls at each end of the route become disabled.
				rbtBigBack.Enabled = Program.ManagerRoute.RouteFollowed.PrevToShow;
				rbtBigForward.Enabled = Program.ManagerRoute.RouteFollowed.NextToShow;
				rbtIncBack.Enabled = Program.ManagerRoute.RouteFollowed.PrevToShow;
				rbtIncForward.Enabled = Program.ManagerRoute.RouteFollowed.NextToShow;
				rbtTotalEnd.Enabled = Program.ManagerRoute.RouteFollowed.NextToShow;
				rbtTotalIni.Enabled = Program.ManagerRoute.RouteFollowed.PrevToShow;
			}
			else
			{
				lblNoContadores.Parent = pnlContadores;
			}
			rbtBigBack.Refresh();
			rbtBigForward.Refresh();
			rbtIncBack.Refresh();
			rbtIncForward.Refresh();
			rbtTotalEnd.Refresh();
			rbtTotalIni.Refresh();
			panel1.Refresh();
			this.Refresh();
		}

		/// <summary>
		/// Sets CurrentForm first, so TimerTick starts working for this form. Without a followed
		/// route, the form immediately returns to route selection.
		/// </summary>
		private void RutaForm_GotFocus(object sender, EventArgs e)
		{
			Program.ManagerForm.CurrentForm = this;
			if (Program.ManagerRoute.RouteFollowed == null)
			{
				Salir();
			}
			else
			{
				// The block is reloaded only when Program.State is not Route. Because the state is
				// set to Route at the end, later focus events skip the reload until something else
				// changes the state.
				if (Program.State != ApplicationStates.Route)
				{
					// Half the route length, truncated: 9 meters give 4, and a single meter gives
					// 0, so the big jumps then do not move.
					bigInc = (int)(Program.ManagerRoute.RouteFollowed.Count * 0.5);
					AguasDatabaseDataSet.ContadorRow [] contadoresToShow = Program.ManagerRoute.RouteFollowed.GetBlock(ButtonsPerPanel);
					SelectContadoresInSelectedRuta(contadoresToShow);

					if (Program.ManagerRoute.RouteFollowed.CurrentMeasure != null)
					{
						int currentNumContador = Program.ManagerRoute.RouteFollowed.CurrentMeasure.NumContador;
						Int32 hSelectIndex;
						RoundButton currMeasButton = null;

						// Selects the current measure's button if it is in the shown block;
						// otherwise selection falls back to the first button.
						foreach (KeyValuePair<RoundButton, Int32> par in OrdenRutaButtons)
						{
							if (par.Value == currentNumContador)
							{
								currMeasButton = par.Key;
								break;
							}
						}

						if (currMeasButton == null)
						{
							hSelectIndex = 0;
						}
						else
						{
							hSelectIndex = ordenVisibleButtons.IndexOf(currMeasButton);
						}
						SetHandSelectIndexTo(hSelectIndex);
					}
					Program.State = ApplicationStates.Route;
				}
			}
		}

		void OrdenRutaButton_click(Object sender, EventArgs e)
		{
			RoundButton btn = sender as RoundButton;
			if (btn == null)
				return;

			// The sender is looked up in OrdenRutaButtons, so it must be a button created by the
			// most recent rebuild.
			Int32 numContador = this.OrdenRutaButtons[btn];
			SetHandSelectIndexTo(ordenVisibleButtons.IndexOf(btn));

			Program.ManagerRoute.MeasureContador(numContador);
		}

		/// <summary>
		/// Moves the route to its next unread meter, resets the shown window, loads that block, and
		/// only then shows the form.
		/// </summary>
		public void ShowFollowingRoute()
		{
			Program.ManagerRoute.RouteFollowed.AdvanceUntilNextUnread();
			Program.ManagerRoute.RouteFollowed.ResetShow();
			AguasDatabaseDataSet.ContadorRow [] shownConts = Program.ManagerRoute.RouteFollowed.GetBlock(ButtonsPerPanel);
			SelectContadoresInSelectedRuta(shownConts);
			Program.ManagerForm.ShowForm(this);
		}

		private void roundButton1_Click(object sender, EventArgs e)
		{
			ShowAdvance(-ButtonsPerPanel);
		}

		private void roundButton3_Click(object sender, EventArgs e)
		{
			ShowAdvance(ButtonsPerPanel);
		}

		/// <summary>
		/// Moves the shown window by advance positions (negative moves back) and rebuilds the
		/// buttons from the resulting block. An advance of 0 just reloads the current block.
		/// </summary>
		private void ShowAdvance(Int32 advance)
		{
			Program.ManagerRoute.RouteFollowed.MoveShow(advance);
			AguasDatabaseDataSet.ContadorRow [] shownConts = Program.ManagerRoute.RouteFollowed.GetBlock(ButtonsPerPanel);
			SelectContadoresInSelectedRuta(shownConts);
		}

		private void RutaForm_KeyDown(object sender, KeyEventArgs e)
		{
			int to = handSelectIndex;
			if (to == -1)
				to = 0;
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				if (this.ordenVisibleButtons == null || ordenVisibleButtons.Count <= 0)
				{
					return;
				}
				// With a single button, the index is forced to 0 before the step, so Up or Down
				// keeps that button selected.
				if (ordenVisibleButtons.Count == 1)
				{
					to = 0;
				}
				if (e.KeyCode == Keys.Up)
				{
					to--;
				}
				if (e.KeyCode == Keys.Down)
				{
					to++;
				}
				// The stepped index goes through Misc.IntModule with the button count, and
				// SetHandSelectIndexTo then clamps it into 0..Count-1.
				to = Misc.IntModule(to, ordenVisibleButtons.Count);

				SetHandSelectIndexTo(to);
			}
			// Left and Right page the window by ButtonsPerPanel, the same as the single-step back
			// and forward buttons.
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				int advance = ButtonsPerPanel;
				if (e.KeyCode == Keys.Left)
				{
					advance = -advance;
				}
				ShowAdvance(advance);
			}
			if (e.KeyCode == Keys.Return)
			{
				// Any exception here, whether from the list index, the dictionary lookup or
				// MeasureContador itself, is swallowed and resets the selection index to 0.
				try
				{
					RoundButton rb = ordenVisibleButtons[handSelectIndex];
					if (rb != null)
					{
						Program.ManagerRoute.MeasureContador(this.OrdenRutaButtons[rb]);
					}
				}
				catch
				{
					handSelectIndex = 0;
				}
			}
		}

		/// <summary>
		/// Restores the normal line on the old button, clamps the target, and highlights it. A
		/// negative target becomes 0 and one past the end becomes the last index: with 4 buttons,
		/// -2 gives 0 and 6 gives 3. With no buttons nothing is highlighted and handSelectIndex
		/// keeps its old value.
		/// </summary>
		private void SetHandSelectIndexTo(Int32 to)
		{
			if (handSelectIndex >= 0 && handSelectIndex < ordenVisibleButtons.Count)
			{
				SetButtonLineToColor(handSelectIndex, RouteButtonNormalLineColor);
			}
			if (to <= 0)
			{
				if (ordenVisibleButtons.Count > 0)
					to = 0;
			}
			if (to >= ordenVisibleButtons.Count)
			{
				to = ordenVisibleButtons.Count - 1;
			}
			if (to >= 0 && to < ordenVisibleButtons.Count)
				handSelectIndex = to;
			if (handSelectIndex >= 0 && handSelectIndex < ordenVisibleButtons.Count)
			{
				SetButtonLineToColor(handSelectIndex, RouteButtonActiveLineColor);
			}
		}

		/// <summary>
		/// The caller must pass an index inside ordenVisibleButtons; only SetHandSelectIndexTo
		/// calls it, after bounds checks.
		/// </summary>
		private void SetButtonLineToColor(Int32 ordenButton, Color color)
		{
			RoundButton rb = ordenVisibleButtons[ordenButton];
			rb.LineColor = color;
			rb.Refresh();
		}

		private void rbtRelocalizar_Click(object sender, EventArgs e)
		{
			Program.ManagerRoute.RouteFollowed.SetShowToMeasure();
			// Mostramos el par 0
			ShowAdvance(0);
		}

		private void rbtTotalIni_Click(object sender, EventArgs e)
		{
			// Moves the window by -32766 (short.MaxValue - 1) positions, far more than a single
			// page.
			ShowAdvance(-(short.MaxValue - 1));
		}

		private void rbtTotalEnd_Click(object sender, EventArgs e)
		{
			ShowAdvance(short.MaxValue - 1);
		}

		private void rbtBigIncBack_Click(object sender, EventArgs e)
		{
			// Jumps back by half the route length, as computed on focus.
			ShowAdvance(-bigInc);
		}

		private void rbtBigIncForward_Click(object sender, EventArgs e)
		{
			ShowAdvance(bigInc);
		}

		private void rbtBack_Click(object sender, EventArgs e)
		{
			ShowAdvance(-ButtonsPerPanel);
		}

		/// <summary>
		/// Wired to rbtIncForward; rbtBack_Click is wired to rbtIncBack.
		/// </summary>
		private void rbtForward_Click(object sender, EventArgs e)
		{
			ShowAdvance(ButtonsPerPanel);
		}

		private void rbt1_Click(object sender, EventArgs e)
		{
			Salir();
		}
		
		private void rbt2_Click(object sender, EventArgs e)
		{
			this.Resituar();
		}

		/// <summary>
		/// Repositions the shown window on the current measure and rebuilds the buttons from that
		/// block. Both the "Resituar" button and the F2 key use it.
		/// </summary>
		private void Resituar() {
			// Calcular el primero
			Program.ManagerRoute.RouteFollowed.SetShowToMeasure();
			// Cargar los contadores
			SelectContadoresInSelectedRuta(Program.ManagerRoute.RouteFollowed.GetBlock(ButtonsPerPanel));
		}

		/// <summary>
		/// Escape and F1 both leave the screen and mark the key as handled. F2 repositions without
		/// marking the key as handled.
		/// </summary>
		private void RutaForm_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				Salir();
			}
			if (e.KeyCode == Keys.F1)
			{
				e.Handled = true;
				Salir();
			}
			if (e.KeyCode == Keys.F2)
			{
				Resituar();
			}
		}

		public Image BackImage
		{
			get
			{
				return this.backImage;
			}
		}

		/// <summary>
		/// When there is no back image, nothing is painted and the base background painting is not
		/// called.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (this.BackImage != null)
			{
				GraphicsDrawer.DrawImage(this.BackImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
 
		/// <summary>
		/// Designer layout: a 40 px navigation strip docked at the top, the meter panel docked
		/// under it, and the exit and reposition buttons at y=284. KeyPreview lets the form's key
		/// handlers see keys before the focused button does. RaiseGotFocusOnShow also hooks
		/// RutaForm_GotFocus to the form being shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbtIncForward = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtIncBack = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtBigForward = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtBigBack = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtTotalEnd = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtTotalIni = new ValvaTix.PDA.Utils.RoundButton();
			this.pnlContadores = new System.Windows.Forms.Panel();
			this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
			this.rbt2 = new ValvaTix.PDA.Utils.RoundButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Salir";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Info;
			this.panel1.Controls.Add(this.rbtIncForward);
			this.panel1.Controls.Add(this.rbtIncBack);
			this.panel1.Controls.Add(this.rbtBigForward);
			this.panel1.Controls.Add(this.rbtBigBack);
			this.panel1.Controls.Add(this.rbtTotalEnd);
			this.panel1.Controls.Add(this.rbtTotalIni);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(640, 40);
			// 
			// rbtIncForward
			// 
			this.rbtIncForward.KeyColor = System.Drawing.Color.Lime;
			this.rbtIncForward.Location = new System.Drawing.Point(120, 0);
			this.rbtIncForward.Name = "rbtIncForward";
			this.rbtIncForward.Size = new System.Drawing.Size(50, 40);
			this.rbtIncForward.TabIndex = 5;
			this.rbtIncForward.Click += new System.EventHandler(this.rbtForward_Click);
			// 
			// rbtIncBack
			// 
			this.rbtIncBack.KeyColor = System.Drawing.Color.Lime;
			this.rbtIncBack.Location = new System.Drawing.Point(70, 0);
			this.rbtIncBack.Name = "rbtIncBack";
			this.rbtIncBack.Size = new System.Drawing.Size(50, 40);
			this.rbtIncBack.TabIndex = 4;
			this.rbtIncBack.Click += new System.EventHandler(this.rbtBack_Click);
			// 
			// rbtBigForward
			// 
			this.rbtBigForward.KeyColor = System.Drawing.Color.Lime;
			this.rbtBigForward.Location = new System.Drawing.Point(170, 0);
			this.rbtBigForward.Name = "rbtBigForward";
			this.rbtBigForward.Size = new System.Drawing.Size(40, 40);
			this.rbtBigForward.TabIndex = 3;
			this.rbtBigForward.Click += new System.EventHandler(this.rbtBigIncForward_Click);
			// 
			// rbtBigBack
			// 
			this.rbtBigBack.KeyColor = System.Drawing.Color.Lime;
			this.rbtBigBack.Location = new System.Drawing.Point(30, 0);
			this.rbtBigBack.Name = "rbtBigBack";
			this.rbtBigBack.Size = new System.Drawing.Size(40, 40);
			this.rbtBigBack.TabIndex = 2;
			this.rbtBigBack.Click += new System.EventHandler(this.rbtBigIncBack_Click);
			// 
			// rbtTotalEnd
			// 
			this.rbtTotalEnd.KeyColor = System.Drawing.Color.Lime;
			this.rbtTotalEnd.Location = new System.Drawing.Point(210, 0);
			this.rbtTotalEnd.Name = "rbtTotalEnd";
			this.rbtTotalEnd.Size = new System.Drawing.Size(30, 40);
			this.rbtTotalEnd.TabIndex = 1;
			this.rbtTotalEnd.Click += new System.EventHandler(this.rbtTotalEnd_Click);
			// 
			// rbtTotalIni
			// 
			this.rbtTotalIni.KeyColor = System.Drawing.Color.Lime;
			this.rbtTotalIni.Location = new System.Drawing.Point(0, 0);
			this.rbtTotalIni.Name = "rbtTotalIni";
			this.rbtTotalIni.Size = new System.Drawing.Size(30, 40);
			this.rbtTotalIni.TabIndex = 0;
			this.rbtTotalIni.Click += new System.EventHandler(this.rbtTotalIni_Click);
			// 
			// pnlContadores
			// 
			this.pnlContadores.BackColor = System.Drawing.SystemColors.Info;
			this.pnlContadores.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlContadores.Location = new System.Drawing.Point(0, 40);
			this.pnlContadores.Name = "pnlContadores";
			this.pnlContadores.Size = new System.Drawing.Size(640, 226);
			// 
			// rbt1
			// 
			this.rbt1.BackColor = System.Drawing.Color.White;
			this.rbt1.EmptyBackground = true;
			this.rbt1.ForeColor = System.Drawing.SystemColors.Info;
			this.rbt1.KeyColor = System.Drawing.Color.Lime;
			this.rbt1.LineColor = System.Drawing.SystemColors.Highlight;
			this.rbt1.LineWidth = 3;
			this.rbt1.Location = new System.Drawing.Point(0, 284);
			this.rbt1.Name = "rbt1";
			this.rbt1.Size = new System.Drawing.Size(100, 36);
			this.rbt1.TabIndex = 9;
			this.rbt1.Text = "Salir";
			this.rbt1.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt1.Click += new System.EventHandler(this.rbt1_Click);
			// 
			// rbt2
			// 
			this.rbt2.BackColor = System.Drawing.Color.White;
			this.rbt2.EmptyBackground = true;
			this.rbt2.ForeColor = System.Drawing.SystemColors.Info;
			this.rbt2.KeyColor = System.Drawing.Color.Lime;
			this.rbt2.LineColor = System.Drawing.SystemColors.Highlight;
			this.rbt2.LineWidth = 3;
			this.rbt2.Location = new System.Drawing.Point(140, 284);
			this.rbt2.Name = "rbt2";
			this.rbt2.Size = new System.Drawing.Size(100, 36);
			this.rbt2.TabIndex = 13;
			this.rbt2.Text = "Resituar";
			this.rbt2.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt2.Click += new System.EventHandler(this.rbt2_Click);
			// 
			// RutaForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.rbt2);
			this.Controls.Add(this.rbt1);
			this.Controls.Add(this.pnlContadores);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "RutaForm";
			this.Text = "RutaForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.GotFocus += new System.EventHandler(this.RutaForm_GotFocus);
			FormManager.RaiseGotFocusOnShow(this, this.RutaForm_GotFocus);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RutaForm_KeyUp);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RutaForm_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
