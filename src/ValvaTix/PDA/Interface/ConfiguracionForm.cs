/*
 * Shows a full-screen settings screen where seven multi-state buttons each mirror one preference
 * of Program.ManagerProfile. The buttons are loaded from the profile when the form is built, on
 * every focus and after a restore to defaults, and each state change writes its preference back
 * and calls AcceptChanges. The Sync button is switched on or off by connectivity notifications,
 * which are routed through Control.Invoke on Program.ManagerForm.Configure to a stored delegate. A
 * one-second timer rebuilds the clock text and repaints, and OnPaint draws battery level and time
 * over the background image. Leaving always goes through Salir, which hides this form and shows
 * the select screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Utils;

namespace ValvaTix.PDA.Interface
{
	/// <summary>
	/// Implements IBackImaged by exposing the image it paints as its background.
	/// </summary>
	public class ConfiguracionForm : System.Windows.Forms.Form, IBackImaged
	{
		private MainMenu mainMenu1;
		private System.ComponentModel.IContainer components;
		private MenuItem menuItem1;
		private ValvaTix.PDA.Utils.RoundButton rbtSync;
		/// <summary>
		/// Clock text in "HH:mm:ss" form, rebuilt by InfoTimer and drawn by OnPaint; it stays empty
		/// until the first tick, so the first paints draw an empty time.
		/// </summary>
		private string localTime = string.Empty;
		private string localBattery = string.Empty;
		private MenuItem menuItem2;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsMostrarLeidos;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsFueraRuta;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsYaLeido;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsMedidaAlta;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsMedidaBaja;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsSiguienteRuta;
		private ValvaTix.PDA.Utils.RoundButtonMultiState rmsAskIncidencia;
		private ValvaTix.PDA.Utils.RoundButton rbt1;
		private ValvaTix.PDA.Utils.RoundButton rbtDefecto;
		/// <summary>
		/// Set from Program.ManagerImage.SelectBack; while null, OnPaintBackground paints nothing.
		/// </summary>
		private Image backImage = null;

		/// <summary>
		/// Delegate type that lets SetSyncButtonAvailability be passed to Control.Invoke, with its
		/// bool packed into an object array.
		/// </summary>
		private delegate void EnableDisableSyncButton(bool enabled);
		/// <summary>
		/// Holds the delegate instance that EnableSyncOnConnectivity hands to Invoke.
		/// </summary>
		private EnableDisableSyncButton enableDisableSyncButton = null;

		public ConfiguracionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent because it replaces designer values (images, key
			// colour, fonts, Enabled) on controls that only exist once InitializeComponent has
			// created them.
			InitializeConfiguracionForm();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
			this.rmsAskIncidencia = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rmsSiguienteRuta = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rmsMedidaBaja = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rmsMedidaAlta = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rmsYaLeido = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rmsFueraRuta = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rmsMostrarLeidos = new ValvaTix.PDA.Utils.RoundButtonMultiState();
			this.rbtSync = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtDefecto = new ValvaTix.PDA.Utils.RoundButton();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Salir";
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Guardar";
			// 
			// rbt1
			// 
			this.rbt1.BackColor = System.Drawing.Color.White;
			this.rbt1.EmptyBackground = true;
			this.rbt1.KeyColor = System.Drawing.Color.Lime;
			this.rbt1.LineColor = System.Drawing.SystemColors.Highlight;
			this.rbt1.LineWidth = 3;
			this.rbt1.Location = new System.Drawing.Point(0, 284);
			this.rbt1.Name = "rbt1";
			this.rbt1.Size = new System.Drawing.Size(100, 36);
			this.rbt1.TabIndex = 8;
			this.rbt1.Text = "Salir";
			this.rbt1.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt1.Click += new System.EventHandler(this.rbt1_Click);
			// 
			// rmsAskIncidencia
			// 
			this.rmsAskIncidencia.BackColor = System.Drawing.Color.White;
			this.rmsAskIncidencia.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsAskIncidencia.KeyColor = System.Drawing.Color.Lime;
			this.rmsAskIncidencia.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsAskIncidencia.LineWidth = 2;
			this.rmsAskIncidencia.Location = new System.Drawing.Point(0, 206);
			this.rmsAskIncidencia.Name = "rmsAskIncidencia";
			this.rmsAskIncidencia.Size = new System.Drawing.Size(240, 31);
			this.rmsAskIncidencia.TabIndex = 7;
			this.rmsAskIncidencia.Text = "roundButtonMultiState6";
			this.rmsAskIncidencia.TextColor = System.Drawing.Color.Black;
			this.rmsAskIncidencia.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsAskIncidencia_StateChanged);
			// 
			// rmsSiguienteRuta
			// 
			this.rmsSiguienteRuta.BackColor = System.Drawing.Color.White;
			this.rmsSiguienteRuta.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsSiguienteRuta.KeyColor = System.Drawing.Color.Lime;
			this.rmsSiguienteRuta.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsSiguienteRuta.LineWidth = 2;
			this.rmsSiguienteRuta.Location = new System.Drawing.Point(0, 173);
			this.rmsSiguienteRuta.Name = "rmsSiguienteRuta";
			this.rmsSiguienteRuta.Size = new System.Drawing.Size(240, 31);
			this.rmsSiguienteRuta.TabIndex = 6;
			this.rmsSiguienteRuta.Text = "roundButtonMultiState6";
			this.rmsSiguienteRuta.TextColor = System.Drawing.Color.Black;
			this.rmsSiguienteRuta.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsSiguienteRuta_StateChanged);
			// 
			// rmsMedidaBaja
			// 
			this.rmsMedidaBaja.BackColor = System.Drawing.Color.White;
			this.rmsMedidaBaja.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsMedidaBaja.KeyColor = System.Drawing.Color.Lime;
			this.rmsMedidaBaja.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsMedidaBaja.LineWidth = 2;
			this.rmsMedidaBaja.Location = new System.Drawing.Point(0, 139);
			this.rmsMedidaBaja.Name = "rmsMedidaBaja";
			this.rmsMedidaBaja.Size = new System.Drawing.Size(240, 31);
			this.rmsMedidaBaja.TabIndex = 5;
			this.rmsMedidaBaja.Text = "roundButtonMultiState5";
			this.rmsMedidaBaja.TextColor = System.Drawing.Color.Black;
			this.rmsMedidaBaja.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsMedidaBaja_StateChanged);
			// 
			// rmsMedidaAlta
			// 
			this.rmsMedidaAlta.BackColor = System.Drawing.Color.White;
			this.rmsMedidaAlta.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsMedidaAlta.KeyColor = System.Drawing.Color.Lime;
			this.rmsMedidaAlta.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsMedidaAlta.LineWidth = 2;
			this.rmsMedidaAlta.Location = new System.Drawing.Point(0, 105);
			this.rmsMedidaAlta.Name = "rmsMedidaAlta";
			this.rmsMedidaAlta.Size = new System.Drawing.Size(240, 31);
			this.rmsMedidaAlta.TabIndex = 4;
			this.rmsMedidaAlta.Text = "roundButtonMultiState4";
			this.rmsMedidaAlta.TextColor = System.Drawing.Color.Black;
			this.rmsMedidaAlta.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsMedidaAlta_StateChanged);
			// 
			// rmsYaLeido
			// 
			this.rmsYaLeido.BackColor = System.Drawing.Color.White;
			this.rmsYaLeido.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsYaLeido.KeyColor = System.Drawing.Color.Lime;
			this.rmsYaLeido.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsYaLeido.LineWidth = 2;
			this.rmsYaLeido.Location = new System.Drawing.Point(0, 71);
			this.rmsYaLeido.Name = "rmsYaLeido";
			this.rmsYaLeido.Size = new System.Drawing.Size(240, 31);
			this.rmsYaLeido.TabIndex = 3;
			this.rmsYaLeido.Text = "roundButtonMultiState3";
			this.rmsYaLeido.TextColor = System.Drawing.Color.Black;
			this.rmsYaLeido.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsYaLeido_StateChanged);
			// 
			// rmsFueraRuta
			// 
			this.rmsFueraRuta.BackColor = System.Drawing.Color.White;
			this.rmsFueraRuta.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsFueraRuta.KeyColor = System.Drawing.Color.Lime;
			this.rmsFueraRuta.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsFueraRuta.LineWidth = 2;
			this.rmsFueraRuta.Location = new System.Drawing.Point(0, 37);
			this.rmsFueraRuta.Name = "rmsFueraRuta";
			this.rmsFueraRuta.Size = new System.Drawing.Size(240, 31);
			this.rmsFueraRuta.TabIndex = 2;
			this.rmsFueraRuta.Text = "roundButtonMultiState2";
			this.rmsFueraRuta.TextColor = System.Drawing.Color.Black;
			this.rmsFueraRuta.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsFueraRuta_StateChanged);
			// 
			// rmsMostrarLeidos
			// 
			this.rmsMostrarLeidos.BackColor = System.Drawing.Color.White;
			this.rmsMostrarLeidos.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.rmsMostrarLeidos.KeyColor = System.Drawing.Color.Lime;
			this.rmsMostrarLeidos.LineColor = System.Drawing.Color.FromArgb(0, 192, 192);
			this.rmsMostrarLeidos.LineWidth = 2;
			this.rmsMostrarLeidos.Location = new System.Drawing.Point(0, 3);
			this.rmsMostrarLeidos.Name = "rmsMostrarLeidos";
			this.rmsMostrarLeidos.Size = new System.Drawing.Size(240, 31);
			this.rmsMostrarLeidos.TabIndex = 1;
			this.rmsMostrarLeidos.Text = "roundButtonMultiState1";
			this.rmsMostrarLeidos.TextColor = System.Drawing.Color.Black;
			this.rmsMostrarLeidos.StateChanged += new ValvaTix.PDA.Utils.StateChangedDelegate(this.rmsMostrarLeidos_StateChanged);
			// 
			// rbtSync
			// 
			this.rbtSync.BackImage = null;
			this.rbtSync.ClickBackImage = null;
			this.rbtSync.DisabledImage = null;
			this.rbtSync.EmptyBackground = false;
			this.rbtSync.ImageToShow = null;
			this.rbtSync.KeyColor = System.Drawing.Color.Empty;
			this.rbtSync.LineColor = System.Drawing.Color.Empty;
			this.rbtSync.LineWidth = 0;
			this.rbtSync.Location = new System.Drawing.Point(162, 242);
			this.rbtSync.Name = "rbtSync";
			this.rbtSync.Size = new System.Drawing.Size(78, 38);
			this.rbtSync.TabIndex = 0;
			this.rbtSync.Text = "Sync";
			this.rbtSync.TextColor = System.Drawing.Color.Empty;
			this.rbtSync.Click += new System.EventHandler(this.rbtSync_Click);
			// 
			// rbtDefecto
			// 
			this.rbtDefecto.BackImage = null;
			this.rbtDefecto.ClickBackImage = null;
			this.rbtDefecto.DisabledImage = null;
			this.rbtDefecto.EmptyBackground = false;
			this.rbtDefecto.ImageToShow = null;
			this.rbtDefecto.KeyColor = System.Drawing.Color.Empty;
			this.rbtDefecto.LineColor = System.Drawing.Color.Empty;
			this.rbtDefecto.LineWidth = 0;
			this.rbtDefecto.Location = new System.Drawing.Point(0, 242);
			this.rbtDefecto.Name = "rbtDefecto";
			this.rbtDefecto.Size = new System.Drawing.Size(78, 38);
			this.rbtDefecto.TabIndex = 10;
			this.rbtDefecto.Text = "Defecto";
			this.rbtDefecto.TextColor = System.Drawing.Color.Empty;
			this.rbtDefecto.Click += new System.EventHandler(this.rbtDefecto_Click);
			// 
			// ConfiguracionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.rbtDefecto);
			this.Controls.Add(this.rbt1);
			this.Controls.Add(this.rmsAskIncidencia);
			this.Controls.Add(this.rmsSiguienteRuta);
			this.Controls.Add(this.rmsMedidaBaja);
			this.Controls.Add(this.rmsMedidaAlta);
			this.Controls.Add(this.rmsYaLeido);
			this.Controls.Add(this.rmsFueraRuta);
			this.Controls.Add(this.rmsMostrarLeidos);
			this.Controls.Add(this.rbtSync);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "ConfiguracionForm";
			this.Text = "ConfiguracionForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.GotFocus += new System.EventHandler(this.ConfiguracionForm_GotFocus);
			FormManager.RaiseGotFocusOnShow(this, this.ConfiguracionForm_GotFocus);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ConfiguracionForm_KeyUp);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Applies skin images, fonts and state texts to the buttons and registers for connectivity
		/// notifications. The state texts are assigned before ButtonStatesFromProfile sets State,
		/// so every index the profile can produce already has its text in place.
		/// </summary>
		private void InitializeConfiguracionForm()
		{
			// Aplicamos la propiedad de formulario a pantalla completa y añadimos el menú
			GraphicsDrawer.SetToFullScreenWithMenu(this);
			backImage = Program.ManagerImage.SelectBack;
			rbtSync.BackImage = Program.ManagerImage.SelectRouteButtonButton;
			rbtSync.ClickBackImage = Program.ManagerImage.SelectRouteClickedButton;
			rbtSync.DisabledImage = Program.ManagerImage.SelectRouteDisabledButton;
			rbtSync.KeyColor = GraphicsDrawer.KeyColor;
			// Sync starts disabled and is only enabled by a Cradled notification from the
			// connectivity daemon.
			rbtSync.Enabled = false;
			rbtSync.Font = FormManager.Fonts.Tahoma10Bold;
			rbtSync.EmptyBackground = true;
			rbtDefecto.BackImage = Program.ManagerImage.SelectRouteButtonButton;
			rbtDefecto.ClickBackImage = Program.ManagerImage.SelectRouteClickedButton;
			rbtDefecto.DisabledImage = Program.ManagerImage.SelectRouteDisabledButton;
			rbtDefecto.KeyColor = GraphicsDrawer.KeyColor;
			rbtDefecto.EmptyBackground = true;
			rbtDefecto.Font = FormManager.Fonts.Tahoma10Bold;

			// Inicializamos el daemon que nos avisa de la conectividad
			// Without a daemon no notification ever arrives, so Sync stays disabled for the life
			// of the form.
			if(Program.connectivityDaemon != null)
				Program.connectivityDaemon.AddNotifyDelegate(new ElleRa.Utils.ConnectivityDaemon.ConnectivityDaemon.ConnectivityChanged(this.EnableSyncOnConnectivity));


			// Necesario para que el delegado pueda ser invocado
			enableDisableSyncButton = new EnableDisableSyncButton(this.SetSyncButtonAvailability);

			// Only two texts here: index 0 stands for Allow and index 1 for Deny, matching
			// ButtonStatesFromProfile and rmsMostrarLeidos_StateChanged.
			rmsMostrarLeidos.StateTexts = new string[] {"Mostrar contadores medidos", "Esconder contadores medidos"};
			rmsMostrarLeidos.ImageToShow = null;
			
			// The text order 0, 1, 2 must match Prompt, Allow and Deny as used by the StateChanged
			// handlers. ButtonStatesFromProfile casts the enum straight to int, so the enum's
			// numeric values must follow this same order.
			rmsFueraRuta.StateTexts = new string[] {"Preguntar fuera de ruta", "Permitir fuera de ruta", "Prohibir fuera de ruta"};
			rmsFueraRuta.ImageToShow = null;
			
			rmsYaLeido.StateTexts = new string[] {"Preguntar ya leído", "Permitir remedir", "Prohibir remedir"};
			rmsYaLeido.ImageToShow = null;
			
			rmsMedidaAlta.StateTexts = new string[] {"Preguntar medida alta", "Permitir medida alta", "Prohibir medida alta"};
			rmsMedidaAlta.ImageToShow = null;
			
			rmsMedidaBaja.StateTexts = new string[] {"Preguntar medida baja", "Permitir medida baja", "Prohibir medida baja"};
			rmsMedidaBaja.ImageToShow = null;

			rmsSiguienteRuta.StateTexts = new string[] {"Preguntar siguiente ruta", "Permitir siguiente ruta", "Prohibir siguiente ruta"};
			rmsSiguienteRuta.ImageToShow = null;

			rmsAskIncidencia.StateTexts = new string[] {"Preguntar incidencia", "Permitir incidencia", "Prohibir incidencia"};
			rmsAskIncidencia.ImageToShow = null;
			
			/////////////
			// Images //
			/////////////
			rmsMostrarLeidos.BackImage = Program.ManagerImage.Btn240x25G;
			rmsMostrarLeidos.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsMostrarLeidos.DisabledImage = Program.ManagerImage.Btn240x25DG;
			
			rmsFueraRuta.BackImage = Program.ManagerImage.Btn240x25G;
			rmsFueraRuta.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsFueraRuta.DisabledImage = Program.ManagerImage.Btn240x25DG;
			
			rmsYaLeido.BackImage = Program.ManagerImage.Btn240x25G;
			rmsYaLeido.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsYaLeido.DisabledImage = Program.ManagerImage.Btn240x25DG;
			
			rmsMedidaAlta.BackImage = Program.ManagerImage.Btn240x25G;
			rmsMedidaAlta.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsMedidaAlta.DisabledImage = Program.ManagerImage.Btn240x25DG;
			
			rmsMedidaBaja.BackImage = Program.ManagerImage.Btn240x25G;
			rmsMedidaBaja.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsMedidaBaja.DisabledImage = Program.ManagerImage.Btn240x25DG;

			rmsSiguienteRuta.BackImage = Program.ManagerImage.Btn240x25G;
			rmsSiguienteRuta.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsSiguienteRuta.DisabledImage = Program.ManagerImage.Btn240x25DG;

			rmsAskIncidencia.BackImage = Program.ManagerImage.Btn240x25G;
			rmsAskIncidencia.ClickBackImage = Program.ManagerImage.Btn240x25CG;
			rmsAskIncidencia.DisabledImage = Program.ManagerImage.Btn240x25DG;
			
			// Applied to all seven multi-state buttons, as was done for Sync and Defecto.
			rmsMostrarLeidos.EmptyBackground = true;
			rmsFueraRuta.EmptyBackground = true;
			rmsYaLeido.EmptyBackground = true;
			rmsMedidaAlta.EmptyBackground = true;
			rmsMedidaBaja.EmptyBackground = true;
			rmsSiguienteRuta.EmptyBackground = true;
			rmsAskIncidencia.EmptyBackground = true;
			
			// Loads the saved preferences into the buttons now that their texts and images are
			// set.
			ButtonStatesFromProfile();
			
			rbt1.BackImage = Program.ManagerImage.Btn100x26G;
			rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
			rbt1.ImageToShow = null;
			rbt1.Font = FormManager.Fonts.Tahoma10Bold;
			
			rbt1.Parent = this;
			
			// Ticks every 1000 ms and calls InfoTimer, which refreshes the clock and checks the
			// battery.
			Timer timer = new Timer();
			timer.Tick += new EventHandler(InfoTimer);
			timer.Interval = 1000;
			timer.Enabled = true;
		}

		/// <summary>
		/// Establece el estado de los botones a partir del perfil
		/// </summary>
		private void ButtonStatesFromProfile()
		{
			// Does nothing when there is no profile, so the buttons keep whatever state they
			// already had.
			if (Program.ManagerProfile != null)
			{
				// Two-state mapping: Allow becomes 0, and any other value (Prompt or Deny) becomes
				// 1.
				rmsMostrarLeidos.State = Program.ManagerProfile.ShowMeasuredContador == PreferenceStates.Allow ? 0 : 1;
				// Direct cast: for example, a value whose number is 2 selects the third text.
				rmsFueraRuta.State = (int)Program.ManagerProfile.AskOutOfRoute;
				rmsYaLeido.State = (int)Program.ManagerProfile.AskAlreadyMeasured;
				rmsMedidaAlta.State = (int)Program.ManagerProfile.AskTooHighMeasure;
				rmsMedidaBaja.State = (int)Program.ManagerProfile.AskTooLowMeasure;
				rmsSiguienteRuta.State = (int)Program.ManagerProfile.GoToNextRoute;
				rmsAskIncidencia.State = (int)Program.ManagerProfile.AskIncidence;

				// Habilitación de controles.
				bool permisoCambioConfiguracion = Program.ManagerProfile.PermitirCambioConfLocalPDA;
				// When the profile forbids local configuration changes, all seven preference
				// buttons are disabled. This runs again on every focus, so a change to the
				// permission takes effect the next time the form is shown.
				rmsAskIncidencia.Enabled = permisoCambioConfiguracion;
				rmsFueraRuta.Enabled = permisoCambioConfiguracion;
                rmsMedidaAlta.Enabled = permisoCambioConfiguracion;
                rmsMedidaBaja.Enabled = permisoCambioConfiguracion;
                rmsMostrarLeidos.Enabled = permisoCambioConfiguracion;
                rmsSiguienteRuta.Enabled = permisoCambioConfiguracion;
                rmsYaLeido.Enabled = permisoCambioConfiguracion;
			}
		}

		/// <summary>
		/// Realiza la llamada de delegado para poder activar o desactivar un botón desde un thread
		/// </summary>
		/// <param name="enabled">Si está a false, se deshabilitará el botón, y si está a true, lo hablitará</param>
		private void SetSyncButtonAvailability(bool enabled)
		{
			// Runs on the UI thread through Invoke. Refresh repaints at once, so the enabled or
			// disabled image appears without waiting for another paint.
			rbtSync.Enabled = enabled;
			rbtSync.Refresh();
		}

		/// <summary>
		/// Habilita el botón de Sinc u otro, cuando se detecta que la conectividad está activa
		/// </summary>
		/// <param name="status">Estado de la conectividad</param>
		private void EnableSyncOnConnectivity(ElleRa.Utils.ConnectivityDaemon.ConnectivityDaemon.ConnectivityStatus status)
		{
			// Only the Cradled status enables Sync; any other status disables it, so a move from
			// Cradled to another state turns the button off again.
			bool enableButton = true;

			// Si no está conectado, pasamos el puntero de método con hablitar = false
			if(status != ElleRa.Utils.ConnectivityDaemon.ConnectivityDaemon.ConnectivityStatus.Cradled)
				enableButton = false;

			// Llamamos el delegado para habilitar o deshabilitar el botón
			Program.ManagerForm.Configure.Invoke(enableDisableSyncButton, new object[] {enableButton});
		}
	
		/// <summary>
		/// Opens synchronization only when the user is identified; otherwise the click is ignored.
		/// </summary>
		private void rbtSync_Click(object sender, EventArgs e)
		{
			// Comprobamos que el usuario esté identificado
			if (Program.ManagerProfile.UserIdentified == false)
				return;

			Program.ManagerForm.ShowSynchronization();
		}

		private void rmsMostrarLeidos_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			// State 0 allows and shows measured meters; any other state denies and hides them. The
			// route view is updated at once, before the profile is committed.
			if (e.State == 0)
			{
				Program.ManagerProfile.ShowMeasuredContador = PreferenceStates.Allow;
				Program.ManagerRoute.ShowMeasuredContador(true);
			}
			else
			{
				Program.ManagerProfile.ShowMeasuredContador = PreferenceStates.Deny;
				Program.ManagerRoute.ShowMeasuredContador(false);
			}
			
			// Each handler commits as soon as the state changes, without waiting for Return or F2.
			Program.ManagerProfile.AcceptChanges();
		}

		private void rmsFueraRuta_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			// State 0 means Prompt, 1 means Allow, and any other value falls to Deny; for example,
			// state 2 gives Deny. The other handlers below use the same mapping.
			if (e.State == 0)
				Program.ManagerProfile.AskOutOfRoute = PreferenceStates.Prompt;
			else if (e.State == 1)
				Program.ManagerProfile.AskOutOfRoute = PreferenceStates.Allow;
			else
				Program.ManagerProfile.AskOutOfRoute = PreferenceStates.Deny;

			Program.ManagerProfile.AcceptChanges();
		}

		private void rmsYaLeido_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			if (e.State == 0)
				Program.ManagerProfile.AskAlreadyMeasured = PreferenceStates.Prompt;
			else if (e.State == 1)
				Program.ManagerProfile.AskAlreadyMeasured = PreferenceStates.Allow;
			else
				Program.ManagerProfile.AskAlreadyMeasured = PreferenceStates.Deny;

			Program.ManagerProfile.AcceptChanges();
		}

		private void rmsMedidaAlta_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			if (e.State == 0)
				Program.ManagerProfile.AskTooHighMeasure = PreferenceStates.Prompt;
			else if (e.State == 1)
				Program.ManagerProfile.AskTooHighMeasure = PreferenceStates.Allow;
			else
				Program.ManagerProfile.AskTooHighMeasure = PreferenceStates.Deny;

			Program.ManagerProfile.AcceptChanges();
		}

		private void rmsMedidaBaja_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			if (e.State == 0)
				Program.ManagerProfile.AskTooLowMeasure = PreferenceStates.Prompt;
			else if (e.State == 1)
				Program.ManagerProfile.AskTooLowMeasure = PreferenceStates.Allow;
			else
				Program.ManagerProfile.AskTooLowMeasure = PreferenceStates.Deny;

			Program.ManagerProfile.AcceptChanges();
		}

		private void rmsSiguienteRuta_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			if (e.State == 0)
				Program.ManagerProfile.GoToNextRoute = PreferenceStates.Prompt;
			else if (e.State == 1)
				Program.ManagerProfile.GoToNextRoute = PreferenceStates.Allow;
			else
				Program.ManagerProfile.GoToNextRoute = PreferenceStates.Deny;

			Program.ManagerProfile.AcceptChanges();
		}

		private void rmsAskIncidencia_StateChanged(object sender, ValvaTix.PDA.Utils.MultiStatesStateChanged e)
		{
			if (e.State == 0)
				Program.ManagerProfile.AskIncidence = PreferenceStates.Prompt;
			else if (e.State == 1)
				Program.ManagerProfile.AskIncidence = PreferenceStates.Allow;
			else
				Program.ManagerProfile.AskIncidence = PreferenceStates.Deny;

			Program.ManagerProfile.AcceptChanges();
		}

		#region IBackImaged Members

		/// <summary>
		/// Returns null when no background image was loaded.
		/// </summary>
		public Image BackImage
		{
			get { return backImage; }
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// base.OnPaintBackground is never called, so when there is no image the background is
			// not painted at all.
			if (backImage != null)
				GraphicsDrawer.DrawImage(backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
		}

		private void rbt1_Click(object sender, EventArgs e)
		{
			Salir();
		}

		/// <summary>
		/// Hides this form before showing the select screen.
		/// </summary>
		private void Salir()
		{
			Program.ManagerForm.HideForm(this);
			Program.ManagerForm.ShowSelect();
		}

		private void ConfiguracionForm_KeyUp(object sender, KeyEventArgs e)
		{
			// The key checks are independent ifs. Escape leaves without accepting or rejecting,
			// Return and F2 both commit, and F1 rejects pending profile changes and then leaves.
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				e.Handled = true;
				Salir();
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				e.Handled = true;
				Program.ManagerProfile.AcceptChanges();
			}

			if (e.KeyCode == System.Windows.Forms.Keys.F1)
			{
				e.Handled = true;
				Program.ManagerProfile.RejectChanges();
				Salir();
			}
			
			if (e.KeyCode == System.Windows.Forms.Keys.F2)
			{
				e.Handled = true;
				Program.ManagerProfile.AcceptChanges();
			}
		}

		private void ConfiguracionForm_GotFocus(object sender, EventArgs e)
		{
			// Marks the application as in the Configure state and reloads the buttons, so profile
			// changes made while the form was hidden are shown.
			Program.State = ApplicationStates.Configure;
			Program.ManagerForm.CurrentForm = this;
			ButtonStatesFromProfile();
		}

		private void InfoTimer(object sender, EventArgs e)
		{
			// This local shadows the field and is copied into it once complete. Each part is
			// padded to two digits: for example, 9:05:03 built from Hour 9, Minute 5 and Second 3
			// becomes "09:05:03".
			string localTime = "";

			localTime += (Program.LocalTime.Hour < 10 ? "0" + Program.LocalTime.Hour : "" + Program.LocalTime.Hour) + ":";
			localTime += (Program.LocalTime.Minute < 10 ? "0" + Program.LocalTime.Minute : "" + Program.LocalTime.Minute) + ":";
			localTime += (Program.LocalTime.Second < 10 ? "0" + Program.LocalTime.Second : "" + Program.LocalTime.Second);

			this.localTime = localTime;

			// Repaints the whole form, so OnPaint draws the new time and the current battery
			// level.
			this.Refresh();

			// Comprobamos si el nivel de batería es bajo
			Program.ShowLowBatteryAlert(this);
			
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Color battColor = Color.Green;
			
			// Below 50 turns orange, and the next check overrides it to red below 20. For example,
			// 35 is orange, 10 is red and 50 stays green.
			if (Program.LocalBattery < 50)
				battColor = Color.Orange;

			if (Program.LocalBattery < 20)
				battColor = Color.Red;


			// Fixed coordinates place the battery and time text in the gap between the Defecto and
			// Sync buttons, which both sit at y 242 to 280.
			GraphicsDrawer.DrawString("Bateria: ", e.Graphics, 108, 250, Color.Black, FormManager.Fonts.Arial10, DrawElementPosition.Left, 50);
			GraphicsDrawer.DrawString(Program.LocalBattery + "%", e.Graphics, 144, 250, battColor, FormManager.Fonts.Arial10, DrawElementPosition.Left, 50);
			GraphicsDrawer.DrawString(localTime, e.Graphics, 120, 268, Color.Black, FormManager.Fonts.Tahoma10Bold, DrawElementPosition.Left, 80);

			// Runs after the custom text is drawn.
			base.OnPaint(e);
		}

		/// <summary>
		/// Nothing changes unless the user confirms the restore prompt.
		/// </summary>
		private void rbtDefecto_Click(object sender, EventArgs e)
		{
			if (FormManager.AskRestoreDefaultPreferences())
			{
				Program.ManagerProfile.ReturnToDefaults();
				// After restoring defaults the buttons are reloaded from the profile, which also
				// reapplies the permission to edit, and the routes stop showing measured meters
				// unless the default allows it (as NewSession does).
				ButtonStatesFromProfile();
				Program.ManagerRoute.ShowMeasuredContador(Program.ManagerProfile.ShowMeasuredContador == PreferenceStates.Allow);
				this.Refresh();
			}
		}
	}
}
