/*
 * Lets the user replace the leaving password stored in the profile. The old password is typed
 * first, and Ok is enabled only while it matches the stored one. Ok and F2 check the old password
 * again and save the new one, then leave. Cancel, F1 and Escape leave without saving. Leaving
 * always goes through Salir, which hides the form and shows the leaving screen. On focus the form
 * registers itself as current and clears both boxes, and a one-minute timer uses that registration
 * to repaint and check the battery only while this form is on screen.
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
    public class PasswordChanging : Form, IBackImaged
	{
		#region Fields

        private IContainer components;
        private MainMenu mainMenu1;
        private ValvaTix.PDA.Utils.RoundButton rbt1;
        private ValvaTix.PDA.Utils.RoundButton rbt2;
        private TextBox txbNewPass;
        private TextBox txbOldPass;
        private Image backImage;
		#endregion
		#region Constructors

        public PasswordChanging()
		{
			// InitializeComponent must run first, because the styling step sets images on buttons
			// that it creates.
			InitializeComponent();
			GraphicsDrawer.SetToFullScreenWithMenu(this);
			InitializePasswordChangingForm();
		}

		#endregion
		#region Methods

        private void InitializePasswordChangingForm()
        {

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
            // Ok starts disabled until txbOldPass_TextChanged finds that the typed old password
            // matches.
            this.rbt2.Enabled = false;

            backImage = Program.ManagerImage.SelectBack;

            Timer t = new Timer();
            // At 60000 ms, the battery refresh and alert run once a minute.
            t.Interval = 60000;
            t.Tick += new EventHandler(this.TimerTick);
            t.Enabled = true;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            // The work is skipped while another form is current, which relies on the GotFocus
            // handler having registered this one.
            if (this.Visible && Program.ManagerForm.CurrentForm == this)
            {
                this.Refresh();
                Program.ShowLowBatteryAlert(this);
            }
        }

        private void Salir()
        {
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowLeaving();
        }

		#endregion
		#region Eventhandlers

		protected override void OnPaint(PaintEventArgs e)
		{
			Program.PaintBatteryInfo(e.Graphics);
			// Labels are centred at x 120, the middle of the boxes spanning 50 to 190, and sit 15
			// pixels above each box (85 over 100, 185 over 200).
			GraphicsDrawer.DrawString
				("Password antiguo", e.Graphics, 120, 85, Color.Black, FormManager.Fonts.Arial12, DrawElementPosition.Center);
			GraphicsDrawer.DrawString
				("Password nuevo", e.Graphics, 120, 185, Color.Black, FormManager.Fonts.Arial12, DrawElementPosition.Center);

            base.OnPaint(e);
		}

		#endregion		

        private void rbt1_Click(object sender, EventArgs e)
        {
            Salir();
        }

        private void rbt2_Click(object sender, EventArgs e)
        {
            // Both boxes must be non-empty; a new password of only spaces counts as empty.
            if (txbNewPass.Text.Trim().Length > 0 && txbOldPass.TextLength > 0)
            {
                CheckAndChange(txbOldPass.Text.Trim(), txbNewPass.Text.Trim());
                Salir();
            }
        }

        private void CheckAndChange(string oldP, string newP)
        {
            // If the old password does not match, nothing is saved, but callers still leave the
            // form afterwards.
            if (Program.ManagerProfile.CheckLeavingPassword(oldP))            
            {
                Program.ManagerProfile.SetLeavingPassword(newP);
                Program.ManagerProfile.AcceptChanges();
            }
        }

        public Image BackImage
        {
            get { return backImage; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
           
            // With no image nothing is painted here, and the base background is not drawn either.
            if (this.backImage != null)
            {
                GraphicsDrawer.DrawImage(this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
            }
        }

        private void PasswordChanging_GotFocus(object sender, EventArgs e)
        {
            Program.State = ApplicationStates.ChangingPassword;
            Program.ManagerForm.CurrentForm = this;

            // Clearing on each focus stops earlier entries from showing when the form is displayed
            // again.
            this.txbNewPass.Text = string.Empty;
            this.txbOldPass.Text = string.Empty;
        }

        private void txbOldPass_TextChanged(object sender, EventArgs e)
        {
            // This runs on every keystroke, so Ok turns on as soon as the typed text matches the
            // stored password.
            if (this.txbOldPass.TextLength > 0 && Program.ManagerProfile.CheckLeavingPassword(this.txbOldPass.Text.Trim()))
            {
                this.rbt2.Enabled = true;                
            }
            else
            {
                this.rbt2.Enabled = false;
            }

            // Forces the button to repaint at once with its enabled or disabled image.
            this.rbt2.Refresh();
        }

        private void PasswordChanging_KeyUp(object sender, KeyEventArgs e)
        {

            // KeyPreview is set in InitializeComponent, so these keys reach the form even while a
            // text box has focus.
            if (e.KeyCode == Keys.F1)
            {
                this.Salir();
                return;
            }

            // F2 acts like Ok without checking whether Ok is enabled, and CheckAndChange still
            // verifies the old password.
            if (e.KeyCode == Keys.F2)
            {
                if (txbOldPass.TextLength > 0 && txbNewPass.Text.Trim().Length > 0)
                {
                    CheckAndChange(txbOldPass.Text.Trim(), txbNewPass.Text.Trim());
                    this.Salir();
                    return;
                }

            }
            else if (e.KeyCode == Keys.Escape)
            {
                this.Salir();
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

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
            this.rbt2 = new ValvaTix.PDA.Utils.RoundButton();
            this.txbNewPass = new System.Windows.Forms.TextBox();
            this.txbOldPass = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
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
            this.rbt1.TabIndex = 10;
            this.rbt1.Text = "Cancelar";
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
            this.rbt2.TabIndex = 11;
            this.rbt2.Text = "Ok";
            this.rbt2.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbt2.Click += new System.EventHandler(this.rbt2_Click);
            // 
            // txbNewPass
            // 
            this.txbNewPass.Location = new System.Drawing.Point(50, 200);
            this.txbNewPass.Name = "txbNewPass";
            this.txbNewPass.PasswordChar = '*';
            this.txbNewPass.Size = new System.Drawing.Size(140, 23);
            this.txbNewPass.TabIndex = 12;
            // 
            // txbOldPass
            // 
            this.txbOldPass.Location = new System.Drawing.Point(50, 100);
            this.txbOldPass.Name = "txbOldPass";
            this.txbOldPass.PasswordChar = '*';
            this.txbOldPass.Size = new System.Drawing.Size(140, 23);
            this.txbOldPass.TabIndex = 13;
            this.txbOldPass.TextChanged += new System.EventHandler(this.txbOldPass_TextChanged);
            // 
            // PasswordChanging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.txbOldPass);
            this.Controls.Add(this.txbNewPass);
            this.Controls.Add(this.rbt2);
            this.Controls.Add(this.rbt1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "PasswordChanging";
            this.Text = "PasswordChanging";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.GotFocus += new System.EventHandler(this.PasswordChanging_GotFocus);
            FormManager.RaiseGotFocusOnShow(this, this.PasswordChanging_GotFocus);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PasswordChanging_KeyUp);
            this.ResumeLayout(false);

        }
        #endregion
	}
}
