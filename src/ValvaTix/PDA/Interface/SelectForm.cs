/*
 * Main menu screen. The constructor builds the controls in InitializeComponent and then gives the
 * buttons their images in InitializeSelectForm. OnPaint lays out the three large buttons on every
 * repaint according to two profile flags. Clicks and the F1, F2 and Escape keys lead to other
 * screens through Program.ManagerForm. The focus handler and TimerTick share
 * Program.ManagerForm.CurrentForm, so the repaint and the low battery alert run only while this
 * form is the one set there.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;

using ValvaTix.PDA.Drawing;
using System.ComponentModel;

#endregion

namespace ValvaTix.PDA.Interface
{
	/// <summary>
	/// Main menu with route, measure and configure buttons, plus Salir, which logs out, and
	/// Bloquear, which locks the device.
	/// </summary>
	public class SelectForm : Form, IBackImaged
	{
		#region Fields

		/// <summary>
		/// Set once in InitializeSelectForm. While it is null, OnPaintBackground draws nothing.
		/// </summary>
		private Image backImage;
        private IContainer components;
        private MainMenu mainMenu1;
        private ValvaTix.PDA.Utils.RoundButton rbtMedir;
        private ValvaTix.PDA.Utils.RoundButton rbtConfiguracion;
        private MenuItem menuSalir;
        private MenuItem menuOk;
        private ValvaTix.PDA.Utils.RoundButton rbtRuta;
        private ValvaTix.PDA.Utils.RoundButton rbt1;
        private ValvaTix.PDA.Utils.RoundButton rbt2;
		#endregion
		#region Constructors

		public SelectForm()
		{
			// Must run first, because InitializeSelectForm sets properties on the buttons created
			// here and replaces the null images and Empty key colours given to them here.
			InitializeComponent();
			InitializeSelectForm();
		}

		#endregion

		public Image BackImage
		{
			// Returns whatever Program.ManagerImage.SelectBack held when the form was constructed.
			get { return this.backImage; }
		}

		#region Methods

		private void InitializeSelectForm()
		{
			GraphicsDrawer.SetToFullScreenWithMenu(this);

            this.rbtRuta.KeyColor = GraphicsDrawer.KeyColor;
			this.rbtRuta.ImageToShow = Program.ManagerImage.RouteButton;
			this.rbtRuta.BackImage = Program.ManagerImage.SelectButtonButton;
			this.rbtRuta.ClickBackImage = Program.ManagerImage.SelectClickedButtonButton;

			this.rbtMedir.KeyColor = GraphicsDrawer.KeyColor;
			this.rbtMedir.ImageToShow = Program.ManagerImage.MeasureButton;
			this.rbtMedir.BackImage = Program.ManagerImage.SelectButtonButton;
			this.rbtMedir.ClickBackImage = Program.ManagerImage.SelectClickedButtonButton;

			this.rbtConfiguracion.KeyColor = GraphicsDrawer.KeyColor;
			this.rbtConfiguracion.ImageToShow = Program.ManagerImage.ConfigureButton;
			this.rbtConfiguracion.BackImage = Program.ManagerImage.SelectButtonButton;
			this.rbtConfiguracion.ClickBackImage = Program.ManagerImage.SelectClickedButtonButton;
            // Of the three large buttons, only the configure button has a disabled image.
            this.rbtConfiguracion.DisabledImage = Program.ManagerImage.SelectDisabledButtonButton;

            // The designer set these three to false, so this setting replaces it.
            this.rbtRuta.EmptyBackground = true;
            this.rbtMedir.EmptyBackground = true;
            this.rbtConfiguracion.EmptyBackground = true;

            this.rbt1.BackImage = Program.ManagerImage.Btn100x26G;
            this.rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
            this.rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
            this.rbt1.ImageToShow = null;
            this.rbt1.Font = FormManager.Fonts.Tahoma10Bold;
            this.rbt1.Parent = this;


            this.rbt2.BackImage = Program.ManagerImage.Btn100x26G;
            this.rbt2.ClickBackImage = Program.ManagerImage.Btn100x26CG;
            this.rbt2.DisabledImage = Program.ManagerImage.Btn100x26DG;
            this.rbt2.ImageToShow = null;
            this.rbt2.Font = FormManager.Fonts.Tahoma10Bold;
            this.rbt2.Parent = this;


			this.backImage = Program.ManagerImage.SelectBack;

            // Ticks every 60000 ms, one minute, and is never stopped; TimerTick acts only while
            // this form is current.
            Timer t = new Timer();           
            t.Interval = 60000;
            t.Tick += new EventHandler(this.TimerTick);
            t.Enabled = true;
            
                       
		}

        private void TimerTick(object sender, EventArgs e)
        {
            // Route, measure and configure open their screens without hiding this form, so Visible
            // alone stays true under them. The CurrentForm check stops the alert once a screen
            // that sets CurrentForm on focus, as PasswordChanging does, is on top.
            if (this.Visible && Program.ManagerForm.CurrentForm == this)
            {
                this.Refresh();
                Program.ShowLowBatteryAlert(this);
            }
        }

        /// <summary>
        /// The profile session is closed before going back to login, so the next user starts a new
        /// session.
        /// </summary>
        private void Salir()
        {
            // The session is closed before the form is hidden and the login screen shown.
            Program.ManagerProfile.CloseSession();
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowLogin();
        }

        /// <summary>
        /// This form is not hidden here. Only Salir and Bloquear hide it before showing the next
        /// screen.
        /// </summary>
        private void rbtRuta_Click(object sender, EventArgs e)
        {
            Program.ManagerForm.ShowSelectRoute();
        }

        private void rbtMedir_Click(object sender, EventArgs e)
        {
            Program.ManagerForm.ShowMeasure();
        }

		private void rbtConfiguracion_Click(object sender, EventArgs e)
		{
			Program.ManagerForm.ShowConfigure();
		}

        /// <summary>
        /// Setting CurrentForm on focus lets TimerTick repaint and alert while this menu is on top.
        /// </summary>
        private void SelectForm_GotFocus(object sender, EventArgs e)
        {
            // This handler is attached to GotFocus and also passed to
            // FormManager.RaiseGotFocusOnShow, so both of those routes set the state and the
            // current form.
            Program.State = ApplicationStates.Select;
            Program.ManagerForm.CurrentForm = this;            
        }

		#endregion
		#region Eventhandlers

		protected override void OnPaint(PaintEventArgs e)
		{
            // Checked on every paint, so a change to these profile flags takes effect on the next
            // repaint. When the profile overrides the PDA config and local changes are not
            // allowed, configure is hidden and the other two buttons move down.
            if (Program.ManagerProfile.SobreescribirConfigPDA && !Program.ManagerProfile.PermitirCambioConfLocalPDA)
            {
                // Two buttons about 94 px tall at y 30 and y 140 leave a gap of about 16 px
                // between them.
                this.rbtRuta.Location= new Point(0,30);
                // In this branch the configure button keeps its last location and is only hidden.
                // The else branch shows it again and places it at y 188.
                this.rbtMedir.Location = new Point(0, 140);
                this.rbtConfiguracion.Visible = false;
            }
            else
            {
                // Full layout: three rows about 94 px tall at y 0, 94 and 188, stacked with no
                // gap.
                this.rbtRuta.Location = new Point(0, 0);
                // These positions replace the designer's 0, 95 and 189 on the first paint. rbtRuta
                // is 95 px tall, so it reaches y 95 and rbtMedir, starting at y 94, overlaps it by
                // one pixel.
                this.rbtMedir.Location = new Point(0, 94);
                this.rbtConfiguracion.Visible = true;
                this.rbtConfiguracion.Location = new Point(0, 188);
            }


			// The battery info is painted after the buttons are placed and before base.OnPaint
			// raises the Paint event.
			Program.PaintBatteryInfo(e.Graphics);

            base.OnPaint(e);
		}

        protected override void OnPaintBackground(PaintEventArgs e)
        {
           
            if (this.backImage != null)
            {
                GraphicsDrawer.DrawImage(this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
            }
        }

		#endregion		

        private void rbt1_Click(object sender, EventArgs e)
        {
            // rbt1 carries the text Salir, so it logs out.
            Salir();
        }

        private void rbt2_Click(object sender, EventArgs e)
        {
            // rbt2 carries the text Bloquear, so it locks.
            Bloquear();
        }

        /// <summary>
        /// Unlike Salir, locking leaves the profile session open.
        /// </summary>
        private void Bloquear()
        {
            // The form is hidden before the blocking screen is shown. The next screen's focus
            // handler can then take CurrentForm while this one is not visible.
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowBlocking();
        }

        private void SelectForm_KeyUp(object sender, KeyEventArgs e)
        {

            // Escape and F1 both log out, and F2 locks. Handled stops further processing of the
            // key.
            if(e.KeyCode== Keys.Escape)
            {
                // Handled is set before navigating, so the key is marked as used even while the
                // form is being hidden.
                e.Handled = true;
                this.Salir();
                return;
            }

            if (e.KeyCode== Keys.F1)
            {
                e.Handled = true;
                this.Salir();
                return;
            }
             
            if (e.KeyCode == Keys.F2)
            {
                e.Handled = true;
                this.Bloquear();
                return;
            }
        }

        #region Windows Form Designer generated code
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

        /// <summary>
        /// KeyPreview set here lets SelectForm_KeyUp see keys even while a button has focus. The
        /// locations and sizes given to the large buttons here last only until OnPaint places them
        /// again.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuSalir = new System.Windows.Forms.MenuItem();
            this.menuOk = new System.Windows.Forms.MenuItem();
            this.rbt2 = new ValvaTix.PDA.Utils.RoundButton();
            this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtConfiguracion = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtRuta = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtMedir = new ValvaTix.PDA.Utils.RoundButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSalir);
            this.mainMenu1.MenuItems.Add(this.menuOk);
            // 
            // menuSalir
            // 
            this.menuSalir.Text = "Salir";
            // 
            // menuOk
            // 
            this.menuOk.Text = "Ok";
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
            this.rbt2.TabIndex = 10;
            this.rbt2.Text = "Bloquear";
            this.rbt2.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbt2.Click += new System.EventHandler(this.rbt2_Click);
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
            // rbtConfiguracion
            // 
            this.rbtConfiguracion.BackImage = null;
            this.rbtConfiguracion.ClickBackImage = null;
            this.rbtConfiguracion.DisabledImage = null;
            this.rbtConfiguracion.EmptyBackground = false;
            this.rbtConfiguracion.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.rbtConfiguracion.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtConfiguracion.KeyColor = System.Drawing.Color.Empty;
            this.rbtConfiguracion.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtConfiguracion.LineWidth = 4;
            this.rbtConfiguracion.Location = new System.Drawing.Point(0, 189);
            this.rbtConfiguracion.Name = "rbtConfiguracion";
            this.rbtConfiguracion.Size = new System.Drawing.Size(240, 94);
            this.rbtConfiguracion.TabIndex = 0;
            this.rbtConfiguracion.Text = "Configuración";
            this.rbtConfiguracion.TextColor = System.Drawing.SystemColors.InfoText;
            this.rbtConfiguracion.Click += new System.EventHandler(this.rbtConfiguracion_Click);
            // 
            // rbtRuta
            // 
            this.rbtRuta.BackImage = null;
            this.rbtRuta.ClickBackImage = null;
            this.rbtRuta.DisabledImage = null;
            this.rbtRuta.EmptyBackground = false;
            this.rbtRuta.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.rbtRuta.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtRuta.KeyColor = System.Drawing.Color.Empty;
            this.rbtRuta.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtRuta.LineWidth = 4;
            this.rbtRuta.Location = new System.Drawing.Point(0, 0);
            this.rbtRuta.Name = "rbtRuta";
            this.rbtRuta.Size = new System.Drawing.Size(240, 95);
            this.rbtRuta.TabIndex = 0;
            this.rbtRuta.Text = "Ruta";
            this.rbtRuta.TextColor = System.Drawing.SystemColors.InfoText;
            this.rbtRuta.Click += new System.EventHandler(this.rbtRuta_Click);
            // 
            // rbtMedir
            // 
            this.rbtMedir.BackImage = null;
            this.rbtMedir.ClickBackImage = null;
            this.rbtMedir.DisabledImage = null;
            this.rbtMedir.EmptyBackground = false;
            this.rbtMedir.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.rbtMedir.ForeColor = System.Drawing.SystemColors.Control;
            this.rbtMedir.KeyColor = System.Drawing.Color.Empty;
            this.rbtMedir.LineColor = System.Drawing.SystemColors.Highlight;
            this.rbtMedir.LineWidth = 4;
            this.rbtMedir.Location = new System.Drawing.Point(0, 95);
            this.rbtMedir.Name = "rbtMedir";
            this.rbtMedir.Size = new System.Drawing.Size(240, 94);
            this.rbtMedir.TabIndex = 0;
            this.rbtMedir.Text = "Medir";
            this.rbtMedir.TextColor = System.Drawing.SystemColors.InfoText;
            this.rbtMedir.Click += new System.EventHandler(this.rbtMedir_Click);
            // 
            // SelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.rbt2);
            this.Controls.Add(this.rbt1);
            this.Controls.Add(this.rbtConfiguracion);
            this.Controls.Add(this.rbtRuta);
            this.Controls.Add(this.rbtMedir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "SelectForm";
            this.Text = "SelectForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.GotFocus += new System.EventHandler(this.SelectForm_GotFocus);
            FormManager.RaiseGotFocusOnShow(this, this.SelectForm_GotFocus);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectForm_KeyUp);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
