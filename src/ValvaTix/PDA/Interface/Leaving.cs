/*
 * Shows a full-screen prompt for the password that closes the application. The Ok button, Enter
 * and F2 send the typed text to the profile manager's leaving-password check. On a match the
 * background turns green and the program ends. On a mismatch every input is disabled for 3.5
 * seconds and the background is red until TimerTick restores it. The Cancel button, Escape and F1
 * hide the form and show the login, and the third button opens password changing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Utils;


namespace ValvaTix.PDA.Interface
{
	public class Leaving : Form, IBackImaged
	{
		private IContainer components = null;

        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
		private TextBox txbPassword;
		private Label label1;
		private RoundButton rbt1;
		private RoundButton rbt2;
		private RoundButton rbt3;
		private Timer timer;
		/// <summary>
		/// Set true by a failed password and cleared by TimerTick; while it is true, Leaving_KeyUp
		/// ignores every key.
		/// </summary>
		private bool onError;
		private Image backImage;


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.menuItem2 = new MenuItem();
			this.txbPassword = new TextBox();
			this.label1 = new Label();
			this.rbt1 = new RoundButton();
			this.rbt2 = new RoundButton();
			this.rbt3 = new RoundButton();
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
			this.menuItem2.Text = "Cancelar";
			// 
			// txbPassword
			// 
			this.txbPassword.Location = new System.Drawing.Point(12, 155);
			this.txbPassword.Name = "txbPassword";
			this.txbPassword.PasswordChar = '*';
			this.txbPassword.Size = new System.Drawing.Size(214, 23);
			this.txbPassword.TabIndex = 0;
			this.txbPassword.LostFocus += new EventHandler(this.txbPassword_LostFocus);
			this.txbPassword.GotFocus += new EventHandler(this.txbPassword_GotFocus);


			// 
			// label1
			// 
			this.label1.Font = new Font("Tahoma", 11F, FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(3, 139);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(97, 23);
			this.label1.Text = "Introduce password para salir";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.label1.Visible = false;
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
			this.rbt1.Text = "Cancelar";
			this.rbt1.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt1.Click += new EventHandler(this.rbt1_Click);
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
			this.rbt2.Text = "Ok";
			this.rbt2.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt2.Click += new EventHandler(this.rbt2_Click);

			// 
			// rbt3
			// 
			this.rbt3.BackColor = System.Drawing.Color.White;
			this.rbt3.EmptyBackground = true;
			this.rbt3.ForeColor = System.Drawing.SystemColors.Info;
			this.rbt3.KeyColor = System.Drawing.Color.Lime;
			this.rbt3.LineColor = System.Drawing.SystemColors.Highlight;
			this.rbt3.LineWidth = 3;
			this.rbt3.Location = new System.Drawing.Point(71, 184);
			this.rbt3.Name = "rbt3";
			this.rbt3.Size = new System.Drawing.Size(100, 36);
			this.rbt3.TabIndex = 12;
			this.rbt3.Text = "Cambiar";
			this.rbt3.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt3.Click += new EventHandler(this.rbt3_Click);
			// 
			// Leaving
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.rbt3);
			this.Controls.Add(this.rbt2);
			this.Controls.Add(this.rbt1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txbPassword);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "Leaving";
			this.Text = "Leaving";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.LostFocus += new EventHandler(this.Leaving_LostFocus);
			this.GotFocus += new EventHandler(this.Leaving_GotFocus);
			FormManager.RaiseGotFocusOnShow(this, this.Leaving_GotFocus);
			FormManager.RaiseLostFocusOnLeave(this, this.Leaving_LostFocus);
			this.KeyUp += new KeyEventHandler(this.Leaving_KeyUp);
			this.ResumeLayout(false);
		}

		public Leaving()
		{
			this.InitializeComponent();
			GraphicsDrawer.SetToFullScreenWithMenu(this);
			this.InitializeLeavingForm();
		}

		private void InitializeLeavingForm()
		{
			// Normal background; OnPaintBackground falls back to it unless the green or the red
			// one applies.
			this.backImage = Program.ManagerImage.SelectBack;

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

			rbt3.BackImage = Program.ManagerImage.Btn100x26G;
			rbt3.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			rbt3.DisabledImage = Program.ManagerImage.Btn100x26DG;
			rbt3.ImageToShow = null;
			rbt3.Parent = this;
			rbt3.Font = FormManager.Fonts.Tahoma10Bold;

			// batteryTimer is a local, not the timer field, so the field stays null and the background
			// is not painted red by this periodic timer.
			Timer batteryTimer = new Timer();
			batteryTimer.Interval = 1000 * 60; //60s
			batteryTimer.Tick += new EventHandler(BatteryTimerTick);
			batteryTimer.Enabled = true;
		}

		/// <summary>
		/// Fires every 60 s, but only repaints and raises the low-battery alert while this form is
		/// visible and is the manager's current form.
		/// </summary>
		private void BatteryTimerTick(object sender, EventArgs e)
		{
			if (Visible && Program.ManagerForm.CurrentForm == this)
			{
				Refresh();
				Program.ShowLowBatteryAlert(this);
			}
		}

		/// <summary>
		/// Shared by the Cancel button, Escape and F1.
		/// </summary>
		private void Salir()
		{
			Program.ManagerForm.HideForm(this);
			Program.ManagerForm.ShowLogin();
		}

		// En este caso, dispongo el objeto que lanza el evento
		private void TimerTick(object sender, EventArgs e)
		{
			Invalidate();

			// Invalidate only queues a repaint, so by the time the background is painted the timer
			// is null and the red image gives way to the normal one.
			timer.Dispose();
			timer = null;

			txbPassword.Text = string.Empty;
			txbPassword.Enabled = true;

			txbPassword.Focus();
			if (txbPassword.TextLength > 0)
			{
				txbPassword.SelectionStart = 0;
				txbPassword.SelectionLength = txbPassword.TextLength;
			}
			
			rbt1.Enabled = true;
			rbt2.Enabled = true;
			rbt3.Enabled = true;
			onError = false;
		}

		/// <summary>
		/// A non-null timer field means the wrong-password lockout is running, so the background
		/// turns red; null gives the normal background, or the green one set once the program closes.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Coloreamos el background en función del estado de la variable timer
			if (timer == null)
			{
				if (backImage != Program.ManagerImage.SelectBackGreen)
					backImage = Program.ManagerImage.SelectBack;
			}
			else
			{
				backImage = Program.ManagerImage.SelectBackRed;
			}
			
			if (backImage != null)
				GraphicsDrawer.DrawImage(backImage, e.Graphics, 
					GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Program.PaintBatteryInfo(e.Graphics);

			// label1 is hidden, so its text is drawn here at (120, 130); with a Width of 640 the
			// text gets 400 pixels.
			GraphicsDrawer.DrawString(label1.Text, e.Graphics, 
				120, 130, Color.Black, label1.Font, 
				base.Width - 2 * 120);

			rbt1.Refresh();
			rbt2.Refresh();
			rbt3.Refresh();
		}

		public Image BackImage
		{
			get { return backImage; }
		}

		#region Event handlers

		private void rbt1_Click(object sender, EventArgs e)
		{
			Salir();
		}

		private void rbt2_Click(object sender, EventArgs e)
		{
			ExitApplication();
		}

		private void ExitApplication()
		{
			// An empty box fails without calling the check, and surrounding spaces are trimmed
			// before comparing.
			if (txbPassword.TextLength > 0 &&
				Program.ManagerProfile.CheckLeavingPassword(txbPassword.Text.Trim()))
			{
				label1.Text = "Cerrando...";
				// The green image is set before the synchronous Refresh so it is painted before
				// EndApplication runs; OnPaintBackground keeps it while the timer is null.
				this.backImage = Program.ManagerImage.SelectBackGreen;
				this.Refresh();
				Program.EndApplication();
				return;
			}

			// Failure path: inputs are disabled and a 3500 ms timer starts; TimerTick disposes it
			// after its first tick, and the non-null field makes the queued repaint red.
			Invalidate();

			txbPassword.Enabled = false;
			rbt1.Enabled = false;
			rbt2.Enabled = false;
			rbt3.Enabled = false;
			timer = new Timer();
			timer.Interval = 3500;
			timer.Tick += new EventHandler(this.TimerTick);
			onError = true;
			timer.Enabled = true;
		}

		private void Leaving_KeyUp(object sender, KeyEventArgs e)
		{
			// Escape and F1 leave to the login, and Enter and F2 try the password; none act during
			// the lockout.
			if (!onError)
			{
				if (e.KeyCode == Keys.Escape)
				{
					e.Handled = true;
					Salir();
				}

				if (e.KeyCode == Keys.Enter)
				{
					e.Handled = true;
					ExitApplication();
				}

				if (e.KeyCode == Keys.F1)
				{
					e.Handled = true;
					Salir();
				}

				if (e.KeyCode == Keys.F2)
				{
					e.Handled = true;
					ExitApplication();
				}
			}
		}

		#endregion

		#region SIP methods

		private void txbPassword_GotFocus(object sender, EventArgs e)
		{
			FormManager.ShowSIP();
		}

		private void txbPassword_LostFocus(object sender, EventArgs e)
		{
			FormManager.HideSIP();
		}

		#endregion

		#region Form event handlers

		private void Leaving_GotFocus(object sender, EventArgs e)
		{
			// Registering as current form is what lets BatteryTimerTick act on this form.
			Program.State = ApplicationStates.Leaving;
			Program.ManagerForm.CurrentForm = this;
		}

		private void Leaving_LostFocus(object sender, EventArgs e)
		{
			// Any partly typed password is discarded when focus leaves the form.
			txbPassword.Text = string.Empty;
		}
		#endregion

		/// <summary>
		/// Hides this prompt and opens the password changing form in its place.
		/// </summary>
		private void rbt3_Click(object sender, EventArgs e)
		{
			Program.ManagerForm.HideForm(this);
			Program.ManagerForm.ShowPasswordChanging();
		}
	}
}
