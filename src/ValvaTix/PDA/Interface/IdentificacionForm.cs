/*
 * Identifies the operator at login: the text in the operator box is trimmed and looked up in the
 * operator table from Program.ManagerData, and a match opens a session through
 * Program.ManagerProfile and shows the select screen. A miss starts a 3.5-second error timer, and
 * its non-null reference is the shared error flag. While that timer exists the controls are
 * disabled, onError makes the key handler ignore input, and OnPaintBackground draws the red
 * security image. When the timer ticks it is disposed and nulled, the controls come back and the
 * box is emptied. Escape, F1 and the left button call Salir; Return, F2 and the right button call
 * Entrar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Utils;

namespace ValvaTix.PDA.Interface
{
    public class IdentificacionForm : Form, IBackImaged
    {
        #region Atributos

        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuSalir;
        private System.Windows.Forms.MenuItem menuEntrar;
        private System.Windows.Forms.TextBox txbOperario;

        /// <summary>
        /// Operator rows that Entrar searches; the first row's login also prefills the box once, at
        /// construction.
        /// </summary>
        private ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OperarioDataTable tableOperario;
        private RoundButton rbt1;
        private RoundButton rbt2;
        private Font labelFont = FormManager.Fonts.Tahoma14Bold;

        #endregion
        #region Metodos
        /// <summary>
        /// One-shot error timer created by Entrar on a failed lookup; null means no error is
        /// showing, which OnPaintBackground reads to choose the background image.
        /// </summary>
        Timer timer;
        /// <summary>
        /// Set together with the error timer; while true, IdentificacionForm_KeyUp ignores every
        /// key.
        /// </summary>
        private bool onError;
        /// <summary>
        /// Image chosen by the last OnPaintBackground; null before the first paint.
        /// </summary>
        private Image backImage;

        /// <summary>
        /// Constructor
        /// </summary>
        public IdentificacionForm()
        {
            InitializeComponent();
            InitializeIdentificationForm();
        }

        /// <summary>
        /// Liberacion de recursos
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creacion del formulario
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuSalir = new System.Windows.Forms.MenuItem();
            this.menuEntrar = new System.Windows.Forms.MenuItem();
            this.txbOperario = new System.Windows.Forms.TextBox();
            this.rbt2 = new RoundButton();
            this.rbt1 = new RoundButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuSalir);
            this.mainMenu1.MenuItems.Add(this.menuEntrar);
            // 
            // menuSalir
            // 
            this.menuSalir.Text = "Salir";
            // 
            // menuEntrar
            // 
            this.menuEntrar.Text = "Entrar";
            // 
            // txbOperario
            // 
            this.txbOperario.Location = new Point(44, 255);
            this.txbOperario.Name = "txbOperario";
            this.txbOperario.Size = new Size(150, 23);
            this.txbOperario.TabIndex = 0;
            txbOperario.LostFocus += new EventHandler(txbOperario_LostFocus);
            txbOperario.GotFocus += new EventHandler(txbOperario_GotFocus);
            // 
            // rbt2
            // 
            this.rbt2.BackColor = Color.White ;
            this.rbt2.EmptyBackground = true;
            this.rbt2.ForeColor = System.Drawing.SystemColors.Info;
            this.rbt2.KeyColor = System.Drawing.Color.Lime ;
            this.rbt2.LineColor = System.Drawing.SystemColors.Highlight ;
            this.rbt2.LineWidth = 3 ;
            this.rbt2.Location = new Point(140, 284) ;
            this.rbt2.Name = "rbt2";
            this.rbt2.Size = new Size(100, 36) ;
            this.rbt2.TabIndex = 10 ;
            this.rbt2.Text = "Entrar" ;
            this.rbt2.TextColor = System.Drawing.SystemColors.ControlText ;
            this.rbt2.Click += new EventHandler(this.rbt2_Click);
            // 
            // rbt1
            // 
            this.rbt1.BackColor = System.Drawing.Color.White ;
            this.rbt1.EmptyBackground = true;
            this.rbt1.ForeColor = System.Drawing.SystemColors.Info; 
            this.rbt1.KeyColor = System.Drawing.Color.Lime; 
            this.rbt1.LineColor = System.Drawing.SystemColors.Highlight; 
            this.rbt1.LineWidth = 3; 
            this.rbt1.Location = new Point (0, 284) ;
            this.rbt1.Name = "rbt1" ;
            this.rbt1.Size = new Size(100, 36) ;
            this.rbt1.TabIndex = 9 ;
            this.rbt1.Text = "Salir" ;
            this.rbt1.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbt1.Click += new EventHandler(this.rbt1_Click);
            // 
            // IdentificacionForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.rbt2);
            this.Controls.Add(this.rbt1);
            this.Controls.Add(this.txbOperario);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "IdentificacionForm";
            this.Text = "IdentificacionForm";
            this.WindowState = FormWindowState.Maximized;
            this.LostFocus += new EventHandler(this.IdentificacionForm_LostFocus);
            this.GotFocus += new EventHandler(this.IdentificacionForm_GotFocus);
            FormManager.RaiseGotFocusOnShow(this, this.IdentificacionForm_GotFocus);
            FormManager.RaiseLostFocusOnLeave(this, this.IdentificacionForm_LostFocus);
            this.KeyUp += new KeyEventHandler(this.IdentificacionForm_KeyUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Metodo que inicializa el formulario
        /// </summary>
        private void InitializeIdentificationForm()
        {
            GraphicsDrawer.SetToFullScreenWithMenu(this);
            this.tableOperario = Program.ManagerData.OperarioTable;

            // Only the first row's login is offered; an empty table leaves the box blank.
            if (this.tableOperario.Count > 0)
            {
                this.txbOperario.Text = this.tableOperario[0].login + "";
            }
            else
            {
                this.txbOperario.Text = string.Empty;
            }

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

            // Battery check runs every 60 seconds for the form's lifetime. TimerTick acts only
            // when this form is the current visible one.
            Timer batteryTimer = new Timer();
            batteryTimer.Interval = 60000;
            batteryTimer.Tick += new EventHandler(TimerTick);
            batteryTimer.Enabled = true;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Refresh repaints the battery information drawn by OnPaint before the alert check
            // runs.
            if (this.Visible && Program.ManagerForm.CurrentForm == this)
            {
                this.Refresh();
                Program.ShowLowBatteryAlert(this);
            }

        }

        /// <summary>
        /// Metodo que sale de la aplicacion
        /// </summary>
        private void Salir()
        {
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowLeaving();
        }

        /// <summary>
        /// Metodo que se ejecuta cuando salta el temporizador
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Invalidate only queues a repaint, so when it runs the timer below is already null
            // and the normal background is drawn again.
            this.Invalidate();
            // Disposing and nulling the timer makes it fire once and clears the error state seen
            // by OnPaintBackground.
            timer.Dispose();
            timer = null;
            this.txbOperario.Enabled = true;
            // The rejected login is discarded so the operator types a new one.
            this.txbOperario.Text = string.Empty;
            this.rbt1.Enabled = true;
            this.rbt2.Enabled = true;
            onError = false;
            this.txbOperario.Focus();
            if (txbOperario.TextLength > 0)
            {
                this.txbOperario.SelectionStart = 0;
                this.txbOperario.SelectionLength = txbOperario.TextLength;
            }
            this.rbt1.Refresh();
            this.rbt2.Refresh();
        }

        #endregion
        #region Eventos...

        /// <summary>
        /// Eventos del formulario
        /// </summary>
        private void IdentificacionForm_GotFocus(object sender, EventArgs e)
        {
            // Each time the form gains focus, including through FormManager.RaiseGotFocusOnShow,
            // the application enters the login state and this form becomes the current one that
            // the battery timer checks.
            Program.State = ApplicationStates.Login;
            Program.ManagerForm.CurrentForm = this;
        }

        /// <summary>
        /// Propiedades
        /// </summary>
        public Image BackImage
        {
            get { return backImage; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Example: for the 3.5 seconds after a failed Entrar the timer is non-null, so each
            // repaint in that span uses SecurityRed; otherwise Security is used.
            if (this.timer == null)
            {
                this.backImage = Program.ManagerImage.Security;
            }
            else
            {
                this.backImage = Program.ManagerImage.SecurityRed ;
            }

            // With no image nothing is painted, since base.OnPaintBackground is not called.
            if (this.backImage != null)
            {
                GraphicsDrawer.DrawImage(this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
            }
        }

        /// <summary>
        /// Eventos del paint
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Program.PaintBatteryInfo(e.Graphics);
            GraphicsDrawer.DrawString("Identificacion", e.Graphics, 120, 235, Color.DarkBlue,
                labelFont, DrawElementPosition.Center, Width);
        }

        private void rbt1_Click(object sender, EventArgs e)
        {
            Salir();
        }

        private void rbt2_Click(object sender, EventArgs e)
        {
            Entrar();
        }

        private void Entrar()
        {
            ValvaTix.PDA_CE.Database.AguasDatabaseDataSet.OperarioRow operario;

            try
            {
                // Spaces around the typed text are dropped before the lookup, so " abc " matches
                // login abc; any exception from the lookup counts as no match.
                operario = this.tableOperario.FindBylogin(this.txbOperario.Text.Trim());
            }
            catch
            {
                operario = null;
            }

            if (operario == null)
            {
                // Invalidate only queues the repaint, and the timer is assigned before it runs, so
                // the red background is drawn.
                Invalidate();
                timer = new Timer();
                timer.Interval = 3500;
                timer.Tick += new EventHandler(timer_Tick);
                // Disabling the box and both buttons, with onError set, blocks every route into
                // Entrar or Salir until timer_Tick restores them.
                this.txbOperario.Enabled = false;
                this.rbt1.Enabled = false;
                this.rbt2.Enabled = false;
                onError = true;
                this.timer.Enabled = true;
                this.rbt2.Refresh();
                this.rbt1.Refresh();
                return;
            }            

            // The session is keyed by the login stored in the found row, not by the raw typed
            // text.
            Program.ManagerProfile.NewSession(operario.login);
            Program.ManagerForm.ShowSelect();
        }

        /// <summary>
        /// Eventos generales
        /// </summary>
        private void IdentificacionForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so these keys arrive here even while the operator box has focus.
            if (!this.onError)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    Salir();
                }

                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    Entrar();
                }

                if (e.KeyCode == Keys.F1)
                {
                    e.Handled = true;
                    Salir();
                }

                if (e.KeyCode == Keys.F2)
                {
                    e.Handled = true;
                    Entrar();
                }
            }
        }

        private void txbOperario_GotFocus(object sender, EventArgs e)
        {
            // The SIP is shown only while the operator box has focus and is hidden again when it
            // leaves.
            FormManager.ShowSIP();
        }

        private void txbOperario_LostFocus(object sender, EventArgs e)
        {
            FormManager.HideSIP();
        }

        private void IdentificacionForm_LostFocus(object sender, EventArgs e)
        {
            // Leaving the form empties the box, so the login prefilled at construction shows only
            // until focus first leaves.
            this.txbOperario.Text = string.Empty;
        }

        #endregion
    }
}
