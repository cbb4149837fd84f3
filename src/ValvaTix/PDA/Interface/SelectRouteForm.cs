/*
 * Shows one page of up to four route buttons taken from Program.ManagerRoute, lets the user page
 * through the routes with the top buttons or the arrow keys, and follows a route when its button
 * is tapped or Enter is pressed. Each page change calls MoveShow and then GetBlock, and
 * PaintVisibleRoutesButtons rebuilds the buttons and the btnRutas and ordenBtnRutas maps from that
 * block. Those maps and handSelectIndex are the shared state: the keyboard highlight is an index
 * into ordenBtnRutas, shown as an orange outline. The form rebuilds itself on focus only when the
 * application state is not yet SelectRoute. Escape, F1 and the exit button all hide it and show
 * the select form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

using ElleRa.Utils.Misc;

using ValvaTix.PDA.Utils;
using ValvaTix.PDA.Drawing;

namespace ValvaTix.PDA.Interface
{
    /// <summary>
    /// Form que despliaga la ruta en la unidad portatil
    /// </summary>
    public class SelectRouteForm : System.Windows.Forms.Form, IBackImaged
    {
        /// <summary>
        /// Número de diferencias de botones de ruta que se movera cuando se use el boton rbtBigBack o el boton rbtBigForward
        /// </summary>
        private int bigInc;
        /// <summary>
        /// Diccionario que relaciona cada boton con la ruta
        /// </summary>
        private Dictionary<RoundButton, int> btnRutas;
        /// <summary>
        /// Ordenno en el que se encuantran los botones de ruta ordenados
        /// </summary>
        private IList<RoundButton> ordenBtnRutas;
        /// <summary>
        /// Fuente que usaremos para representar la ruta
        /// </summary>
        private Font rndsFont = FormManager.Fonts.Tahoma14Bold;
        /// <summary>
        /// Número de botones de ruta que caben en el panel
        /// </summary>
        private static readonly int btnsPerPanel = 4;
        /// <summary>
        /// Altura de un boton de ruta
        /// </summary>
        private static readonly int btnHeight = 55;
        /// <summary>
        /// Anchura de un boton de ruta
        /// </summary>
        private static readonly int btnWidth = 240;
        /// <summary>
        /// Rectangulo del formulario
        /// </summary>
        private Rectangle FillRectangle = new Rectangle(0, 0, 240, 320);
       /// <summary>
        /// Color de la linea del boton de la ruta normal
        /// </summary>
        private static Color RouteButtonNormalLineColor = SystemColors.Highlight;
        /// <summary>
        /// Color de la linea del boton de la ruta cuando esta activa para poder pulsar la tecla enter
        /// </summary>
        private static Color RouteButtonActiveLineColor = Color.Orange;
        /// <summary>
        /// Position in ordenBtnRutas of the button highlighted for Enter; it starts at 0 and is
        /// only changed through SetHandSelectIndexTo, which keeps it within the current list.
        /// </summary>
        private int handSelectIndex;

        #region Constructor
        /// <summary>
        /// Función que construye la clase mediante la invocación del InitializeComponent  y la función InitializeSelectRouteForm
        /// </summary>
        public SelectRouteForm()
        {
            // The designer controls must exist before InitializeSelectRouteForm sets their images
            // and flags, so these two calls cannot be swapped.
            InitializeComponent();
            InitializeSelectRouteForm();
        }

        /// <summary>
        /// Función que inicializa la pantalla
        /// </summary>
        private void InitializeSelectRouteForm()
        {
            // Set before the first paint so that OnPaintBackground has an image to draw.
            backImage = Program.ManagerImage.SelectBack;

            GraphicsDrawer.SetToFullScreenWithMenu(this);

            btnRutas = new Dictionary<RoundButton, int>();

            // The separator lines are drawn in the panel's own Paint event because the route
            // buttons are children of pnlRoutes.
            pnlRoutes.Paint += new PaintEventHandler(pnlRoutes_Paint);

            // Half the route count, truncated: 9 routes give 4, and a single route gives 0, so the
            // double arrows then do not move the page. It is computed again on every focus
            // rebuild.
            bigInc = (int)(Program.ManagerRoute.Count * .5);

            // The six paging buttons start disabled and show only their background images;
            // PaintVisibleRoutesButtons enables them from PrevToShow and NextToShow once a block
            // is loaded.
            rbtTotalEnd.BackImage = Program.ManagerImage.SelectRouteF30x40G;
            rbtTotalEnd.ClickBackImage = Program.ManagerImage.SelectRouteF30x40CG;
            rbtTotalEnd.DisabledImage = Program.ManagerImage.SelectRouteF30x40DG;
            rbtTotalEnd.Enabled = false;
            rbtTotalEnd.ImageToShow = null;
            rbtTotalIni.BackImage = Program.ManagerImage.SelectRoute30x40G;
            rbtTotalIni.ClickBackImage = Program.ManagerImage.SelectRoute30x40CG;
            rbtTotalIni.DisabledImage = Program.ManagerImage.SelectRoute30x40DG;
            rbtTotalIni.Enabled = false;

            rbtTotalIni.ImageToShow = null;
           
            rbtBigBack.Enabled = false;
            rbtBigBack.Text = string.Empty;
            rbtBigBack.ImageToShow = null;
            rbtBigBack.BackImage = Program.ManagerImage.SelectRoute40x40G;
            rbtBigBack.ClickBackImage = Program.ManagerImage.SelectRoute40x40CG;
            rbtBigBack.DisabledImage = Program.ManagerImage.SelectRoute40x40DG;

            rbtBigForward.Enabled = false;
            rbtBigForward.Text = string.Empty;
            rbtBigForward.ImageToShow = null;
            rbtBigForward.BackImage = Program.ManagerImage.SelectRouteF40x40G;
            rbtBigForward.ClickBackImage = Program.ManagerImage.SelectRouteF40x40CG;
            rbtBigForward.DisabledImage = Program.ManagerImage.SelectRouteF40x40DG;

            rbtIncForward.Enabled = false;
            rbtIncForward.Text = string.Empty;
            rbtIncForward.ImageToShow = null;
            rbtIncForward.BackImage = Program.ManagerImage.SelectRouteF50x40G;
            rbtIncForward.ClickBackImage = Program.ManagerImage.SelectRouteF50x40CG;
            rbtIncForward.DisabledImage = Program.ManagerImage.SelectRouteF50x40DG;

            rbtIncBack.Enabled = false;
            rbtIncBack.Text = string.Empty;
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

            // Ticks once a minute (60000 ms). The timer is held only by this local variable and
            // its Tick subscription.
            Timer t = new Timer();
            t.Interval = 60000;
            t.Tick += TimerTick;
            t.Enabled = true;

            lblNoRutas.Visible = false;
        }

        #endregion
        private void TimerTick(object sender, EventArgs e)
        {
            // CurrentForm is set in SelectRouteForm_GotFocus, so the refresh and the battery alert
            // run only while this form is the one showing.
            if (this.Visible && Program.ManagerForm.CurrentForm == this)
            {
                this.Refresh();
                Program.ShowLowBatteryAlert(this);
            }
        }
        /// <summary>
        /// Hides this form first and then asks the form manager to show the select screen.
        /// </summary>
        private void Salir()
        {
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowSelect();
        }
        #region PINTADO

        /// <summary>
        /// Función que pinta las lineas del formulario
        /// </summary>
        private void pnlRoutes_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Draws two 3-pixel lines at y=1 and y=224 that frame the four button rows; the last
            // row ends at y=223.
            GraphicsDrawer.DrawLine(g, 0, 1, GraphicsDrawer.FormWidth, 1, Color.LightSalmon, 3);
            GraphicsDrawer.DrawLine(g, 0, 224, GraphicsDrawer.FormWidth, 224, Color.LightSalmon, 3);
            
            base.OnPaint(e);
        }

        /// <summary>
        /// Función que pinta la barra de la bateria y el color de fondo
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Program.PaintBatteryInfo(e.Graphics);
            // Centres the paging status text at x=120, y=274, within a width of 235, below the
            // route panel.
            GraphicsDrawer.DrawString("Mostrando rutas : " + Program.ManagerRoute.ShowingInfo, e.Graphics, 120, 274, Color.Black, FormManager.Fonts.Tahoma12Bold, DrawElementPosition.Center, 235);

            base.OnPaint(e);
        }

        /// <summary>
        /// Función que pinta los botones visibles de la ruta
        /// </summary>
        private void PaintVisibleRoutesButtons(Route[] routesToView)
        {
            // Rows are 240x55 and start at y=3, so four buttons sit at y=3, 58, 113 and 168, which
            // fits the 226-pixel panel.
            Size size = new Size(btnWidth , btnHeight);

            ordenBtnRutas = new List<RoundButton>(routesToView.Length);
            // Buttons are rebuilt from scratch each time, so btnRutas and ordenBtnRutas must be
            // emptied together. A button's list position must equal its row on screen for the
            // keyboard index to match. The old buttons are disposed, not only removed.
            foreach (RoundButton old in btnRutas.Keys) old.Dispose();
            btnRutas.Clear();
            pnlRoutes.Controls.Clear();

            // With an empty block, no buttons are created and the no-routes label is placed on the
            // panel instead.
            if (routesToView.Length > 0)
            {
                RoundButton routeButton;

                int startY = 3;
                for (int i = 0; i < routesToView.Length; i++)
                {
                    routeButton = new RoundButton();
                    routeButton.Location = new Point(0, startY);
                    routeButton.Size = size;
                    routeButton.BackColor = SystemColors.Info;
                    routeButton.ForeColor = SystemColors.Control;
                    routeButton.LineColor = RouteButtonNormalLineColor;
                    routeButton.TextColor = SystemColors.InfoText;
                    routeButton.LineWidth = 4;
                    routeButton.Text = routesToView[i].RouteName;
                    routeButton.Font = rndsFont;
                    routeButton.Click += new EventHandler(rndBtn_Click);
                    pnlRoutes.Controls.Add(routeButton);

                    // Buttons are added to btnRutas and ordenBtnRutas in the same loop, so the
                    // list index of a button matches its row on screen.
                    btnRutas.Add(routeButton, routesToView[i].CodRuta);
                    ordenBtnRutas.Add(routeButton);

                    startY += btnHeight;
                }
            }
            else
            {
                lblNoRutas.Parent = pnlRoutes;
                lblNoRutas.Visible = true;
            }

            // Reapplies the old highlight row to the new buttons, clamped to the new count: a
            // highlight on row 3 becomes row 1 when the new page has only two routes.
            SetHandSelectIndexTo(handSelectIndex);

            // Backward buttons follow PrevToShow and forward buttons follow NextToShow. Refresh
            // repaints each one so its enabled or disabled image matches the new state.
            rbtTotalIni.Enabled = Program.ManagerRoute.PrevToShow;
            rbtTotalEnd.Enabled = Program.ManagerRoute.NextToShow;
            rbtBigBack.Enabled = Program.ManagerRoute.PrevToShow;
            rbtBigForward.Enabled = Program.ManagerRoute.NextToShow;
            rbtIncBack.Enabled = Program.ManagerRoute.PrevToShow;
            rbtIncForward.Enabled = Program.ManagerRoute.NextToShow;

            rbtIncBack.Refresh();
            rbtIncForward.Refresh();
            rbtBigForward.Refresh();
            rbtBigBack.Refresh();
            rbtTotalEnd.Refresh();
            rbtTotalIni.Refresh();

            pnlRoutes.Refresh();
            Refresh();
        }

        #endregion

        #region Manejadores de Eventos

        /// <summary>
        /// Función que selecciona la ruta sobre la que se pulsa y cambia a la pagina de la ruta
        /// </summary>
        private void rndBtn_Click(object sender, EventArgs e)
        {
            // The sender is always one of the buttons built in PaintVisibleRoutesButtons, so it is
            // both a key in btnRutas and an entry in ordenBtnRutas.
            int codRuta = btnRutas[sender as RoundButton];
            SetHandSelectIndexTo(ordenBtnRutas.IndexOf(sender as RoundButton));
            Program.ManagerRoute.FollowRoute(codRuta);
            Program.ManagerForm.Route.ShowFollowingRoute();
        }

        /// <summary>
        /// Función que actualiza la página al entrar
        /// </summary>
        private void SelectRouteForm_GotFocus(object sender, EventArgs e)
        {
            // Marks this form as current; TimerTick checks this before it refreshes.
            Program.ManagerForm.CurrentForm = this;

            // The state is set to SelectRoute at the end, so later focus events skip the rebuild
            // until some other code changes Program.State.
            if (Program.State != ApplicationStates.SelectRoute)
            {
                #region Montamos formulario

                // On the first focus btnRutas is empty, so whenever a route is being followed,
                // SetShowToFollow runs before the block is fetched.
                if (Program.ManagerRoute.RouteFollowed != null && !btnRutas.ContainsValue(Program.ManagerRoute.RouteFollowed.CodRuta))
                {
                    Program.ManagerRoute.SetShowToFollow();
                }
                Route[] vistas = Program.ManagerRoute.GetBlock(btnsPerPanel);
                PaintVisibleRoutesButtons(vistas);
                // Recomputed after the repaint in case the route count has changed since
                // construction.
                bigInc = (int)(Program.ManagerRoute.Count * .5);
                #endregion
                if (Program.ManagerRoute.RouteFollowed != null)
                {
                    int routeCode = Program.ManagerRoute.RouteFollowed.CodRuta;
                    RoundButton rBtn = null;
                    // Linear search by value for the button of the followed route; btnRutas is
                    // keyed by button, not by route code.
                    foreach (var pair in btnRutas)
                    {
                        if (pair.Value == routeCode)
                        {
                            rBtn = pair.Key;
                            break;
                        }
                    }

                    int ordenButton;
                    // If the followed route is not on the current page, the highlight falls back
                    // to the first row.
                    if (rBtn == null)
                    {
                        ordenButton = 0;
                    }
                    else
                    {
                        ordenButton = ordenBtnRutas.IndexOf(rBtn);
                    }

                    SetHandSelectIndexTo(ordenButton);
                }
                Program.State = ApplicationStates.SelectRoute;
            }
        }

        #region Botones
        /// <summary>
        /// Función que avanza los botones la cantidad seleccionada
        /// </summary>
        /// <param name="steps">Número de pasos tiene que avanzar la pesenetación de botones</param>
        private void ShowAdvance(int steps)
        {
            // Moves the view by a signed number of routes, then rebuilds the buttons from the new
            // block of at most btnsPerPanel routes.
            Program.ManagerRoute.MoveShow(steps);
            Route[] vistas = Program.ManagerRoute.GetBlock(btnsPerPanel);
            PaintVisibleRoutesButtons(vistas);
        }

        /// <summary>
        /// Función que maneja el boton izquierda
        /// </summary>
        private void rbtIncBack_Click(object sender, EventArgs e)
        {
            // Although the designer labels this button "-1", it steps back a full page of
            // btnsPerPanel (4) routes.
            ShowAdvance(-btnsPerPanel);
        }

        /// <summary>
        /// Función que maneja el boton derecha
        /// </summary>
        private void rbtIncForward_Click(object sender, EventArgs e)
        {
            ShowAdvance(btnsPerPanel);
        }

        /// <summary>
        /// Función que maneja el boton derecho doble
        /// </summary>
        private void rbtBigForward_Click(object sender, EventArgs e)
        {
            // Moves by bigInc, which is half the route count, so with 10 routes one press moves 5.
            ShowAdvance(bigInc);
        }

        /// <summary>
        /// Función que maneja el boton izquierdo doble
        /// </summary>
        private void rbtBigBack_Click(object sender, EventArgs e)
        {
            ShowAdvance(-bigInc);
        }

        /// <summary>
        /// Función que maneja el boton al final derecha
        /// </summary>
        private void rbtTotalEnd_Click(object sender, EventArgs e)
        {
            // Uses the largest step this form ever passes. Its negation below, -2147483646, still
            // fits in an int.
            ShowAdvance(int.MaxValue - 1);
        }

        /// <summary>
        /// Función que maneja el boton al principio izquierda
        /// </summary>
        private void rbtTotalIni_Click(object sender, EventArgs e)
        {
            ShowAdvance(-(int.MaxValue - 1));
        }
        #endregion
        #region EventosTeclado
        /// <summary>
        /// Función que maneja las teclas
        /// </summary>
        private void SelectRouteForm_KeyDown(object sender, KeyEventArgs e)
        {
            int newIndex = handSelectIndex;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // Up and Down do nothing until a block has been painted and it holds at least one
                // button.
                if (ordenBtnRutas == null || ordenBtnRutas.Count == 0)
                {
                    return;
                }

                // With one button the index is reset to 0 before the step, so Up or Down still end
                // on that button.
                if (ordenBtnRutas.Count == 1)
                {
                    newIndex = 0;
                }

                if (e.KeyCode == Keys.Up)
                {
                    newIndex--;
                }
                if (e.KeyCode == Keys.Down)
                {
                    newIndex++;
                }

                // Whatever Misc.IntModule returns, SetHandSelectIndexTo clamps it to 0..Count-1.
                newIndex = Misc.IntModule(newIndex, ordenBtnRutas.Count);

                SetHandSelectIndexTo(newIndex);
                return;
            }
            
            
            // Left and Right page by btnsPerPanel, like the -1 and +1 buttons.
            if (e.KeyCode == Keys.Right ||
            e.KeyCode == Keys.Left)
            {
                int inc = btnsPerPanel;
                if (e.KeyCode == Keys.Left)
                {
                    inc = -inc;
                }

                ShowAdvance(inc);
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    // If the list is null or the index is out of range, the lookup throws. That
                    // exception, and any exception from following the route, is caught below.
                    RoundButton btn = ordenBtnRutas[handSelectIndex];
                    if (btn != null)
                    {
                        Program.ManagerRoute.FollowRoute(btnRutas[btn]);
                        Program.ManagerForm.Route.ShowFollowingRoute();
                    }
                }
                catch
                {
                    // After a failed Enter, the index goes back to 0 without changing any outline
                    // colour.
                    handSelectIndex = 0;
                }
            }
        }

        /// <summary>
        /// Removes the orange outline from the old row, clamps the target, stores it only if it is
        /// a valid index, and then highlights it. With 3 buttons, 7 becomes 2 and -5 becomes 0.
        /// ordenBtnRutas must already be built.
        /// </summary>
        private void SetHandSelectIndexTo(int to)
        {
            // The old index may point past a shorter, newly built list, so it is range-checked
            // before its outline is reset.
            if (handSelectIndex >= 0 && handSelectIndex < ordenBtnRutas.Count)
            {
                SetButtonLineToColor(handSelectIndex, RouteButtonNormalLineColor);
            }

            if (to <= 0 && ordenBtnRutas.Count > 0)
            {
                to = 0;
            }

            // On an empty list this gives -1, which the next check refuses, so handSelectIndex
            // keeps its previous value.
            if (to >= ordenBtnRutas.Count)
            {
                to = ordenBtnRutas.Count - 1;
            }

            if (to >= 0 && to < ordenBtnRutas.Count)
            {
                handSelectIndex = to;
            }

            if (handSelectIndex >= 0 && handSelectIndex < ordenBtnRutas.Count)
            {
                SetButtonLineToColor(handSelectIndex, RouteButtonActiveLineColor);
            }
        }

        private void SetButtonLineToColor(int ordenButton, Color color)
        {
            // No bounds check here; both callers check the index first.
            RoundButton rbtn = ordenBtnRutas[ordenButton];
            rbtn.LineColor = color;
            rbtn.Refresh();
        }

        #endregion

        private void rbt1_Click(object sender, EventArgs e)
        {
            Salir();
        }

        private void SelectRouteForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape and F1 both leave the screen. They are handled on KeyUp, and Handled is set
            // so the key is marked as consumed.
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
        }
        #endregion

        #region Implementación de IBackImaged


        /// <summary>
        /// Imagen mostrada en el background de este formulario
        /// </summary>
        Image backImage;

        /// <summary>
        /// Imagen que se muestra en el background
        /// </summary>
        public Image BackImage
        {
            // Exposes the background chosen in InitializeSelectRouteForm through IBackImaged; it
            // has no setter.
            get { return backImage; }
        }

        /// <summary>
        /// pintado del background
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

            // The base background paint is not called, so without an image this override draws
            // nothing behind the controls.
            if (backImage != null)
            {
                // Draws the image over the whole form rectangle; GraphicsDrawer.KeyColor is passed
                // with it to DrawImage.
                GraphicsDrawer.DrawImage(backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
            }

        }
        #endregion

        #region codigopagecreated

        /// <summary>
        /// Designer layout: the paging bar docked at the top, the route panel below it, the exit
        /// button at y=284, and KeyPreview enabled so the form's key handlers see keys before the
        /// focused child does. GotFocus is also registered through FormManager.RaiseGotFocusOnShow.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSalir = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbtTotalEnd = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtBigForward = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtIncForward = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtIncBack = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtBigBack = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtTotalIni = new ValvaTix.PDA.Utils.RoundButton();
            this.pnlRoutes = new System.Windows.Forms.Panel();
            this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
            this.lblNoRutas = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlRoutes.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSalir);
            // 
            // menuSalir
            // 
            this.menuSalir.Text = "Salir";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Info;
            this.panel1.Controls.Add(this.rbtTotalEnd);
            this.panel1.Controls.Add(this.rbtBigForward);
            this.panel1.Controls.Add(this.rbtIncForward);
            this.panel1.Controls.Add(this.rbtIncBack);
            this.panel1.Controls.Add(this.rbtBigBack);
            this.panel1.Controls.Add(this.rbtTotalIni);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(640, 40);
            // 
            // rbtTotalEnd
            // 
            this.rbtTotalEnd.BackColor = System.Drawing.SystemColors.Info;
            this.rbtTotalEnd.BackImage = null;
            this.rbtTotalEnd.ClickBackImage = null;
            this.rbtTotalEnd.DisabledImage = null;
            this.rbtTotalEnd.EmptyBackground = false;
            this.rbtTotalEnd.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtTotalEnd.KeyColor = System.Drawing.Color.Lime;
            this.rbtTotalEnd.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtTotalEnd.LineWidth = 2;
            this.rbtTotalEnd.Location = new System.Drawing.Point(210, 0);
            this.rbtTotalEnd.Name = "rbtTotalEnd";
            this.rbtTotalEnd.Size = new System.Drawing.Size(30, 40);
            this.rbtTotalEnd.TabIndex = 7;
            this.rbtTotalEnd.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbtTotalEnd.Click += new System.EventHandler(this.rbtTotalEnd_Click);
            // 
            // rbtBigForward
            // 
            this.rbtBigForward.BackColor = System.Drawing.SystemColors.Info;
            this.rbtBigForward.BackImage = null;
            this.rbtBigForward.ClickBackImage = null;
            this.rbtBigForward.DisabledImage = null;
            this.rbtBigForward.EmptyBackground = false;
            this.rbtBigForward.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtBigForward.KeyColor = System.Drawing.Color.Lime;
            this.rbtBigForward.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtBigForward.LineWidth = 2;
            this.rbtBigForward.Location = new System.Drawing.Point(170, 0);
            this.rbtBigForward.Name = "rbtBigForward";
            this.rbtBigForward.Size = new System.Drawing.Size(40, 40);
            this.rbtBigForward.TabIndex = 6;
            this.rbtBigForward.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbtBigForward.Click += new System.EventHandler(this.rbtBigForward_Click);
            // 
            // rbtIncForward
            // 
            this.rbtIncForward.BackColor = System.Drawing.SystemColors.Info;
            this.rbtIncForward.BackImage = null;
            this.rbtIncForward.ClickBackImage = null;
            this.rbtIncForward.DisabledImage = null;
            this.rbtIncForward.EmptyBackground = false;
            this.rbtIncForward.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtIncForward.KeyColor = System.Drawing.Color.Lime;
            this.rbtIncForward.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtIncForward.LineWidth = 2;
            this.rbtIncForward.Location = new System.Drawing.Point(120, 0);
            this.rbtIncForward.Name = "rbtIncForward";
            this.rbtIncForward.Size = new System.Drawing.Size(50, 40);
            this.rbtIncForward.TabIndex = 5;
            this.rbtIncForward.Text = "+1";
            this.rbtIncForward.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbtIncForward.Click += new System.EventHandler(this.rbtIncForward_Click);
            // 
            // rbtIncBack
            // 
            this.rbtIncBack.BackColor = System.Drawing.SystemColors.Info;
            this.rbtIncBack.BackImage = null;
            this.rbtIncBack.ClickBackImage = null;
            this.rbtIncBack.DisabledImage = null;
            this.rbtIncBack.EmptyBackground = false;
            this.rbtIncBack.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtIncBack.KeyColor = System.Drawing.Color.Lime;
            this.rbtIncBack.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtIncBack.LineWidth = 2;
            this.rbtIncBack.Location = new System.Drawing.Point(70, 0);
            this.rbtIncBack.Name = "rbtIncBack";
            this.rbtIncBack.Size = new System.Drawing.Size(50, 40);
            this.rbtIncBack.TabIndex = 4;
            this.rbtIncBack.Text = "-1";
            this.rbtIncBack.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbtIncBack.Click += new System.EventHandler(this.rbtIncBack_Click);
            // 
            // rbtBigBack
            // 
            this.rbtBigBack.BackColor = System.Drawing.SystemColors.Info;
            this.rbtBigBack.BackImage = null;
            this.rbtBigBack.ClickBackImage = null;
            this.rbtBigBack.DisabledImage = null;
            this.rbtBigBack.EmptyBackground = false;
            this.rbtBigBack.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtBigBack.KeyColor = System.Drawing.Color.Lime;
            this.rbtBigBack.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtBigBack.LineWidth = 2;
            this.rbtBigBack.Location = new System.Drawing.Point(30, 0);
            this.rbtBigBack.Name = "rbtBigBack";
            this.rbtBigBack.Size = new System.Drawing.Size(40, 40);
            this.rbtBigBack.TabIndex = 3;
            this.rbtBigBack.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbtBigBack.Click += new System.EventHandler(this.rbtBigBack_Click);
            // 
            // rbtTotalIni
            // 
            this.rbtTotalIni.BackColor = System.Drawing.SystemColors.Info;
            this.rbtTotalIni.BackImage = null;
            this.rbtTotalIni.ClickBackImage = null;
            this.rbtTotalIni.DisabledImage = null;
            this.rbtTotalIni.EmptyBackground = false;
            this.rbtTotalIni.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtTotalIni.KeyColor = System.Drawing.Color.Lime;
            this.rbtTotalIni.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtTotalIni.LineWidth = 2;
            this.rbtTotalIni.Location = new System.Drawing.Point(0, 0);
            this.rbtTotalIni.Name = "rbtTotalIni";
            this.rbtTotalIni.Size = new System.Drawing.Size(30, 40);
            this.rbtTotalIni.TabIndex = 0;
            this.rbtTotalIni.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbtTotalIni.Click += new System.EventHandler(this.rbtTotalIni_Click);
            // 
            // pnlRoutes
            // 
            this.pnlRoutes.BackColor = System.Drawing.SystemColors.Info;
            this.pnlRoutes.Controls.Add(this.lblNoRutas);
            this.pnlRoutes.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRoutes.Location = new System.Drawing.Point(0, 40);
            this.pnlRoutes.Name = "pnlRoutes";
            this.pnlRoutes.Size = new System.Drawing.Size(640, 226);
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
            // lblNoRutas
            // 
            this.lblNoRutas.Font = new System.Drawing.Font("Tahoma", 28F, System.Drawing.FontStyle.Bold);
            this.lblNoRutas.Location = new System.Drawing.Point(0, 0);
            this.lblNoRutas.Name = "lblNoRutas";
            this.lblNoRutas.Size = new System.Drawing.Size(240, 220);
            this.lblNoRutas.Text = "No hay rutas que mostrar";
            this.lblNoRutas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SelectRouteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.rbt1);
            this.Controls.Add(this.pnlRoutes);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "SelectRouteForm";
            this.Text = "SelectRouteForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.GotFocus += new System.EventHandler(this.SelectRouteForm_GotFocus);
            FormManager.RaiseGotFocusOnShow(this, this.SelectRouteForm_GotFocus);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectRouteForm_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectRouteForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.pnlRoutes.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;

        private System.Windows.Forms.Panel panel1;
        private ValvaTix.PDA.Utils.RoundButton rbtTotalIni;
        private System.Windows.Forms.Panel pnlRoutes;
        private System.Windows.Forms.MenuItem menuSalir;
        private ValvaTix.PDA.Utils.RoundButton rbtBigBack;
        private ValvaTix.PDA.Utils.RoundButton rbtTotalEnd;
        private ValvaTix.PDA.Utils.RoundButton rbtBigForward;
        private ValvaTix.PDA.Utils.RoundButton rbtIncForward;
        private ValvaTix.PDA.Utils.RoundButton rbtIncBack;
        private RoundButton rbt1;
        private Label lblNoRutas;

        /// <summary>
        /// Disposes the components container when disposing from code and it exists, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
