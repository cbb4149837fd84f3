/*
 * Settings screen where the user edits synchronization preferences in Program.ManagerProfile: five
 * two-state buttons map to Allow/Deny flags, and two boxes hold the server text and the numeric
 * port. Each edit is written to the profile and committed at once with AcceptChanges. Whenever the
 * form gains focus it registers itself as the current form, reloads every control from the profile
 * and enables or disables the editors according to PermitirCambioConfLocalPDA. Leaving by the exit
 * button, Escape or F1 calls RejectChanges, hides this form and shows the synchronization form. A
 * one-minute timer repaints the form and shows the low-battery alert while it is visible and
 * current.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Utils;

namespace ValvaTix.PDA.Interface
{
	public class SynchronizationConfigurationForm : Form, IBackImaged
	{
		#region Variables Privadas
			/// <summary>
			/// One array shared by all five state buttons; the handlers treat state 0 as Allow and
			/// any other state as Deny, so the entries are listed in that order.
			/// </summary>
			private static readonly string[] YesNoStrings = new string[] {"Si", "No"};
			/// <summary>
			/// Font for the labels drawn in OnPaint. They are not Label controls.
			/// </summary>
			private Font labelFont = FormManager.Fonts.Tahoma10Bold;
			private System.ComponentModel.IContainer components;
			private MainMenu mainMenu1;
			private MenuItem menuItem1;
			private MenuItem menuItem2;
			private RoundButtonMultiState rmsLecturas;
			private RoundButtonMultiState rmsContadores;
			private RoundButtonMultiState rmsOperarios;
			private RoundButtonMultiState rmsRutas;
			private RoundButtonMultiState rmsOrdenRutas;
			private TextNumericBox tnbPort;
			private TextBox txbServer;
			private RoundButton rbt1;
			/// <summary>
			/// Null until InitializeSynchronizationConfigurationForm assigns it; OnPaintBackground
			/// draws nothing while it is null.
			/// </summary>
			private Image backImage;
		#endregion
		#region Variables Públicas
		public Image BackImage
		{
			get{return this.backImage;}
		}
		#endregion
		#region Constructor
		/// <summary>
		/// InitializeComponent must run first because it creates the controls that
		/// InitializeSynchronizationConfigurationForm then styles and fills.
		/// </summary>
		public SynchronizationConfigurationForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			GraphicsDrawer.SetToFullScreenWithMenu(this);
			InitializeSynchronizationConfigurationForm();
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Creates, places and wires every control and handler used below. KeyPreview lets the
		/// form's KeyUp handler see keys even when a child control has focus.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new MainMenu();
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.txbServer = new TextBox();
			this.rbt1 = new RoundButton();
			this.tnbPort = new TextNumericBox();
			this.rmsOrdenRutas = new RoundButtonMultiState();
			this.rmsRutas = new RoundButtonMultiState();
			this.rmsOperarios = new RoundButtonMultiState();
			this.rmsContadores = new RoundButtonMultiState();
			this.rmsLecturas = new RoundButtonMultiState();
			this.SuspendLayout();
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			//
			// menuItem1
			//
			this.menuItem1.Text = "Ok";
			//
			// menuItem2
			//
			this.menuItem2.Text = "Guardar";
			//
			// txbServer
			//
			this.txbServer.Font = new Font("Tahoma", 10F, FontStyle.Bold);
			this.txbServer.Location = new Point(3, 232);
			this.txbServer.Name = "txbServer";
			this.txbServer.Size = new Size(222, 23);
			this.txbServer.TabIndex = 6;
			this.txbServer.LostFocus += new EventHandler(this.txbServer_LostFocus);
			this.txbServer.GotFocus += new EventHandler(this.txbServer_GotFocus);
			this.txbServer.TextChanged += new EventHandler(this.txbServer_TextChanged);
			//
			// rbt1
			//
			this.rbt1.BackColor = Color.White;
			this.rbt1.EmptyBackground = true;
			this.rbt1.ForeColor = SystemColors.Info;
			this.rbt1.KeyColor = Color.Lime;
			this.rbt1.LineColor = SystemColors.Highlight;
			this.rbt1.LineWidth = 3;
			this.rbt1.Location = new Point(0, 284);
			this.rbt1.Name = "rbt1";
			this.rbt1.Size = new Size(100, 36);
			this.rbt1.TabIndex = 9;
			this.rbt1.Text = "Salir";
			this.rbt1.TextColor = SystemColors.ControlText;
			this.rbt1.Click += new EventHandler(this.rbt1_Click);
			//
			// tnbPort
			//
			this.tnbPort.Location = new Point(172, 259);
			this.tnbPort.Name = "tnbPort";
			this.tnbPort.Size = new Size(65, 17);
			this.tnbPort.TabIndex = 5;
			this.tnbPort.TextChanged += new EventHandler(this.tnbPort_TextChanged);
			//
			// rmsOrdenRutas
			//
			this.rmsOrdenRutas.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.rmsOrdenRutas.Location = new Point(182, 165);
			this.rmsOrdenRutas.Name = "rmsOrdenRutas";
			this.rmsOrdenRutas.Size = new Size(55, 40);
			this.rmsOrdenRutas.TabIndex = 4;
			this.rmsOrdenRutas.Text = "roundButtonMultiState5";
			this.rmsOrdenRutas.StateChanged += new StateChangedDelegate(this.rmsOrdenRutas_StateChanged);
			//
			// rmsRutas
			//
			this.rmsRutas.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.rmsRutas.Location = new Point(182, 124);
			this.rmsRutas.Name = "rmsRutas";
			this.rmsRutas.Size = new Size(55, 40);
			this.rmsRutas.TabIndex = 3;
			this.rmsRutas.Text = "roundButtonMultiState4";
			this.rmsRutas.StateChanged += new StateChangedDelegate(this.rmsRutas_StateChanged);
			//
			// rmsOperarios
			//
			this.rmsOperarios.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.rmsOperarios.Location = new Point(182, 83);
			this.rmsOperarios.Name = "rmsOperarios";
			this.rmsOperarios.Size = new Size(55, 40);
			this.rmsOperarios.TabIndex = 2;
			this.rmsOperarios.Text = "roundButtonMultiState3";
			this.rmsOperarios.StateChanged += new StateChangedDelegate(this.rmsOperarios_StateChanged);
			//
			// rmsContadores
			//
			this.rmsContadores.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.rmsContadores.Location = new Point(182, 42);
			this.rmsContadores.Name = "rmsContadores";
			this.rmsContadores.Size = new Size(55, 40);
			this.rmsContadores.TabIndex = 1;
			this.rmsContadores.Text = "roundButtonMultiState2";
			this.rmsContadores.StateChanged += new StateChangedDelegate(this.rmsContadores_StateChanged);
			//
			// rmsLecturas
			//
			this.rmsLecturas.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.rmsLecturas.Location = new Point(182, 1);
			this.rmsLecturas.Name = "rmsLecturas";
			this.rmsLecturas.Size = new Size(55, 40);
			this.rmsLecturas.TabIndex = 0;
			this.rmsLecturas.Text = "roundButtonMultiState1";
			this.rmsLecturas.StateChanged += new StateChangedDelegate(this.rmsLecturas_StateChanged);
			//
			// SynchronizationConfigurationForm
			//
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.rbt1);
			this.Controls.Add(this.txbServer);
			this.Controls.Add(this.tnbPort);
			this.Controls.Add(this.rmsOrdenRutas);
			this.Controls.Add(this.rmsRutas);
			this.Controls.Add(this.rmsOperarios);
			this.Controls.Add(this.rmsContadores);
			this.Controls.Add(this.rmsLecturas);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "SynchronizationConfigurationForm";
			this.Text = "SynchronizationConfigurationForm";
			this.TopMost = true;
			this.WindowState = FormWindowState.Maximized;
			this.GotFocus += new EventHandler(this.SynchronizationConfigurationForm_GotFocus);
			FormManager.RaiseGotFocusOnShow(this, this.SynchronizationConfigurationForm_GotFocus);
			this.KeyUp += new KeyEventHandler(this.SynchronizationConfigurationForm_KeyUp);
			this.ResumeLayout(false);
		}
		#endregion
		#region Inicializadores
		/// <summary>
		/// Gives the five state buttons identical images, key color, Yes/No texts and font, then
		/// loads the server and port from the profile. The TextChanged handlers are already wired,
		/// so setting txbServer.Text to a non-empty value raises txbServer_TextChanged, which
		/// writes the same value back and calls AcceptChanges.
		/// </summary>
		private void InitializeSynchronizationConfigurationForm()
		{
			backImage = Program.ManagerImage.SelectBack;
			this.rmsLecturas.ImageToShow = null;
			this.rmsLecturas.BackImage = Program.ManagerImage.Btn50x40BG;
			this.rmsLecturas.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
			this.rmsLecturas.DisabledImage = Program.ManagerImage.Btn50x40BDG;
			this.rmsLecturas.KeyColor = GraphicsDrawer.KeyColor;
			this.rmsLecturas.EmptyBackground = true;
			rmsLecturas.StateTexts = YesNoStrings;
			this.rmsLecturas.Font = FormManager.Fonts.Tahoma10Bold;
			this.rmsContadores.ImageToShow = null;
			this.rmsContadores.BackImage = Program.ManagerImage.Btn50x40BG;
			this.rmsContadores.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
			this.rmsContadores.DisabledImage = Program.ManagerImage.Btn50x40BDG;
			this.rmsContadores.KeyColor = GraphicsDrawer.KeyColor;
			this.rmsContadores.EmptyBackground = true;
			rmsContadores.StateTexts = YesNoStrings;
			this.rmsContadores.Font = FormManager.Fonts.Tahoma10Bold;
			this.rmsOperarios.ImageToShow = null;
			this.rmsOperarios.BackImage = Program.ManagerImage.Btn50x40BG;
			this.rmsOperarios.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
			this.rmsOperarios.DisabledImage = Program.ManagerImage.Btn50x40BDG;
			this.rmsOperarios.KeyColor = GraphicsDrawer.KeyColor;
			this.rmsOperarios.EmptyBackground = true;
			rmsOperarios.StateTexts = YesNoStrings;
			this.rmsOperarios.Font = FormManager.Fonts.Tahoma10Bold;
			this.rmsRutas.ImageToShow = null;
			this.rmsRutas.BackImage = Program.ManagerImage.Btn50x40BG;
			this.rmsRutas.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
			this.rmsRutas.DisabledImage = Program.ManagerImage.Btn50x40BDG;
			this.rmsRutas.KeyColor = GraphicsDrawer.KeyColor;
			this.rmsRutas.EmptyBackground = true;
			rmsRutas.StateTexts = YesNoStrings;
			this.rmsRutas.Font = FormManager.Fonts.Tahoma10Bold;
			this.rmsOrdenRutas.ImageToShow = null;
			this.rmsOrdenRutas.BackImage = Program.ManagerImage.Btn50x40BG;
			this.rmsOrdenRutas.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
			this.rmsOrdenRutas.DisabledImage = Program.ManagerImage.Btn50x40BDG;
			this.rmsOrdenRutas.KeyColor = GraphicsDrawer.KeyColor;
			this.rmsOrdenRutas.EmptyBackground = true;
			rmsOrdenRutas.StateTexts = YesNoStrings;
			this.rmsOrdenRutas.Font = FormManager.Fonts.Tahoma10Bold;
			this.txbServer.Text = Program.ManagerProfile.SynchronizationServer;
			this.tnbPort.Minimum = 0;
			// 65535 is the highest TCP port number, so the box accepts the full port range.
			this.tnbPort.Maximum = 65535;
			tnbPort.Text = ""+Program.ManagerProfile.SynchronizationPort;
			this.rbt1.BackImage = Program.ManagerImage.Btn100x26G;
			this.rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			this.rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
			this.rbt1.ImageToShow = null;
			this.rbt1.Font = FormManager.Fonts.Tahoma10Bold;
			this.rbt1.Parent = this;
			
			//Timer para refrescar
			System.Windows.Forms.Timer timer=new System.Windows.Forms.Timer();
			// 60000 ms is one minute. The timer runs for the form's whole life, so TimerTick does
			// its own visibility check.
			timer.Interval=60000;
			timer.Tick+=new EventHandler(this.TimerTick);
			timer.Enabled=true;
		}
		#endregion
		#region Metodos Privados
		private void TimerTick(object sender, EventArgs e)
		{
			// The check keeps a hidden form, or one that another form has replaced as CurrentForm,
			// from repainting or raising the battery alert.
			if(this.Visible&&Program.ManagerForm.CurrentForm==this)
			{
				Refresh();
				Program.ShowLowBatteryAlert(this);
			}
		}
		private void Salir()
		{
			// Each control handler has already called AcceptChanges, so RejectChanges only
			// discards profile changes not yet accepted.
			Program.ManagerProfile.RejectChanges();
			Program.ManagerForm.HideForm(this);
			Program.ManagerForm.ShowSynchronization();
		}
		#endregion
		#region Eventos
		protected override void OnPaint(PaintEventArgs e)
		{
			Program.PaintBatteryInfo(e.Graphics);
			const int labelLocationX = 180;
			// Labels start at y 22 and move down 41 px, the same spacing as the buttons (y 1, 42,
			// 83, 124, 165, each 40 px high). This places each label at the vertical middle of its
			// button, e.g. 42 + 20 ≈ 63 for Contadores.
			int labelLocationY = 22;
			const int labelWidth = 176;
			const int labelHeightIncrement = 41;
			Color labelColor = Color.Black;
		
			GraphicsDrawer.DrawString("Actualizar Lecturas", e.Graphics, labelLocationX, labelLocationY, labelColor, labelFont, DrawElementPosition.Left, labelWidth);
			labelLocationY += labelHeightIncrement;
			GraphicsDrawer.DrawString("Actualizar Contadores", e.Graphics, labelLocationX, labelLocationY, labelColor, labelFont, DrawElementPosition.Left, labelWidth);
			labelLocationY += labelHeightIncrement;
			GraphicsDrawer.DrawString("Actualizar Operarios", e.Graphics, labelLocationX, labelLocationY, labelColor, labelFont, DrawElementPosition.Left, labelWidth);
			labelLocationY += labelHeightIncrement;
			GraphicsDrawer.DrawString("Actualizar Rutas", e.Graphics, labelLocationX, labelLocationY, labelColor, labelFont, DrawElementPosition.Left, labelWidth);
			labelLocationY += labelHeightIncrement;
			GraphicsDrawer.DrawString("Actualizar OrdenRutas", e.Graphics, labelLocationX, labelLocationY, labelColor, labelFont, DrawElementPosition.Left, labelWidth);
			GraphicsDrawer.DrawString("Servidor de sincronización", e.Graphics, 5, 223, labelColor, labelFont, DrawElementPosition.Right, 230);
			GraphicsDrawer.DrawString("Puerto de sincronización", e.Graphics, 170, 270, labelColor, labelFont, DrawElementPosition.Left, 160);
			
			// The line at y 210 lies below the last button, which ends at 165 + 40 = 205, and
			// above the server box at y 232. It separates the toggles from the connection fields.
			GraphicsDrawer.DrawLine(e.Graphics, 0, 210, GraphicsDrawer.FormWidth, 210, Color.DarkBlue, 3);
			base.OnPaint (e);
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// base.OnPaintBackground is not called, so the background is painted only when
			// backImage is set.
			if(this.backImage != null)
				GraphicsDrawer.DrawImage(this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
		}
		#region Botones de Estado
		/// <summary>
		/// State 0 sets UpdateLecturas to Allow and any other state sets it to Deny. The change is
		/// then committed at once.
		/// </summary>
		private void rmsLecturas_StateChanged(object sender, MultiStatesStateChanged e)
		{
			if(rmsLecturas.State==0)
				Program.ManagerProfile.UpdateLecturas=PreferenceStates.Allow;
			else
				Program.ManagerProfile.UpdateLecturas=PreferenceStates.Deny;
			
			Program.ManagerProfile.AcceptChanges();
		}
		/// <summary>
		/// Same state-to-preference mapping as rmsLecturas_StateChanged, applied to
		/// UpdateContadores.
		/// </summary>
		private void rmsContadores_StateChanged(object sender, MultiStatesStateChanged e)
		{
			if(rmsContadores.State==0)
				Program.ManagerProfile.UpdateContadores=PreferenceStates.Allow;
			else
				Program.ManagerProfile.UpdateContadores=PreferenceStates.Deny;
			
			Program.ManagerProfile.AcceptChanges();
		}
		/// <summary>
		/// Same mapping, applied to UpdateOperarios.
		/// </summary>
		private void rmsOperarios_StateChanged(object sender, MultiStatesStateChanged e)
		{
			if(rmsOperarios.State==0)
				Program.ManagerProfile.UpdateOperarios=PreferenceStates.Allow;
			else
				Program.ManagerProfile.UpdateOperarios=PreferenceStates.Deny;
			
			Program.ManagerProfile.AcceptChanges();
		}
		/// <summary>
		/// Same mapping, applied to UpdateRutas.
		/// </summary>
		private void rmsRutas_StateChanged(object sender, MultiStatesStateChanged e)
		{
			if(rmsRutas.State==0)
				Program.ManagerProfile.UpdateRutas=PreferenceStates.Allow;
			else
				Program.ManagerProfile.UpdateRutas=PreferenceStates.Deny;
			
			Program.ManagerProfile.AcceptChanges();
		}
		/// <summary>
		/// Same mapping, applied to UpdateOrdenRutas.
		/// </summary>
		private void rmsOrdenRutas_StateChanged(object sender, MultiStatesStateChanged e)
		{
			if(rmsOrdenRutas.State==0)
				Program.ManagerProfile.UpdateOrdenRutas=PreferenceStates.Allow;
			else
				Program.ManagerProfile.UpdateOrdenRutas=PreferenceStates.Deny;
			
			Program.ManagerProfile.AcceptChanges();
		}
		#endregion
		private void txbServer_TextChanged(object sender, System.EventArgs e)
		{
			// This runs on every change to the text, so each keystroke updates the profile and
			// commits it.
			Program.ManagerProfile.SynchronizationServer=txbServer.Text;
			Program.ManagerProfile.AcceptChanges();
		}
		private void tnbPort_TextChanged(object sender, System.EventArgs e)
		{
			// Uses the box's NumericValue rather than its raw text, and commits on each change
			// like the server box.
			Program.ManagerProfile.SynchronizationPort=tnbPort.NumericValue;
			Program.ManagerProfile.AcceptChanges();
		}
		private void rbt1_Click(object sender, System.EventArgs e)
		{
			Salir();
		}
		#endregion
		/// <summary>
		/// Each key event has one KeyCode, so at most one branch runs. Escape and F1 leave the
		/// form, and Return and F2 commit the profile.
		/// </summary>
		private void SynchronizationConfigurationForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape)
			{
				e.Handled=true;
				Salir();
			}
			if (e.KeyCode==Keys.Return)
			{
				e.Handled=true;
				Program.ManagerProfile.AcceptChanges();
			}
			
			if(e.KeyCode==Keys.F1)       
			{
				e.Handled=true;
				Salir();
				
			}
			if(e.KeyCode==Keys.F2)    
			{
				e.Handled=true;
				Program.ManagerProfile.AcceptChanges();
				
			}
			
		}
		/// <summary>
		/// Setting CurrentForm here is what lets TimerTick act on this form. Reloading the controls
		/// on each focus shows any profile changes made elsewhere.
		/// </summary>
		private void SynchronizationConfigurationForm_GotFocus(object sender, System.EventArgs e)
		{
			Program.ManagerForm.CurrentForm=this;
			Program.State=ApplicationStates.SynchronizationConfigure;
			ButtonStatesFromProfile();
		}
		private void ButtonStatesFromProfile()
		{
			// When there is no profile, the controls keep whatever they showed before.
			if(Program.ManagerProfile!=null)
			{
				// Reverse of the StateChanged mapping: Allow becomes state 0 and any other value
				// becomes state 1.
				this.rmsLecturas.State=Program.ManagerProfile.UpdateLecturas==ValvaTix.PDA.PreferenceStates.Allow?0:1;
				this.rmsContadores.State=Program.ManagerProfile.UpdateContadores==ValvaTix.PDA.PreferenceStates.Allow?0:1;
				this.rmsOperarios.State=Program.ManagerProfile.UpdateOperarios==ValvaTix.PDA.PreferenceStates.Allow?0:1;
				this.rmsRutas.State=Program.ManagerProfile.UpdateRutas==ValvaTix.PDA.PreferenceStates.Allow?0:1;
				this.rmsOrdenRutas.State=Program.ManagerProfile.UpdateOrdenRutas==ValvaTix.PDA.PreferenceStates.Allow?0:1;
				txbServer.Text=Program.ManagerProfile.SynchronizationServer;
				tnbPort.Text=""+Program.ManagerProfile.SynchronizationPort;
				// When the flag is false, all seven editors are disabled and only the exit button
				// stays usable.
				bool permitirCambiosEnConfGuardados = Program.ManagerProfile.PermitirCambioConfLocalPDA;
				this.rmsContadores.Enabled=  permitirCambiosEnConfGuardados;
				this.rmsLecturas.Enabled=  permitirCambiosEnConfGuardados;
				this.rmsOperarios.Enabled=  permitirCambiosEnConfGuardados;
				this.rmsOrdenRutas.Enabled= permitirCambiosEnConfGuardados;
				this.rmsRutas.Enabled=  permitirCambiosEnConfGuardados;
				txbServer.Enabled=  permitirCambiosEnConfGuardados;
				tnbPort.Enabled=  permitirCambiosEnConfGuardados;
			}
		}
		private void txbServer_GotFocus(object sender, System.EventArgs e)
		{
			// Paired with txbServer_LostFocus, so ShowSIP and HideSIP bracket the time the server
			// box has focus.
			FormManager.ShowSIP();
		}
		private void txbServer_LostFocus(object sender, System.EventArgs e)
		{
			FormManager.HideSIP();
		}
	}
}
