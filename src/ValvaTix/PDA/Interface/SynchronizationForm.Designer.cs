namespace ValvaTix.PDA.Interface
{
    partial class SynchronizationForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private ValvaTix.PDA.Utils.RoundButton rbtPerformSynchronization;
        private System.Windows.Forms.TextBox txbLog;
        private ValvaTix.PDA.Utils.RoundButton rbtCancel;
        private ValvaTix.PDA.Utils.RoundButton rbt1;
        private ValvaTix.PDA.Utils.RoundButton rbt2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.txbLog = new System.Windows.Forms.TextBox();
            this.rbtCancel = new ValvaTix.PDA.Utils.RoundButton();
            this.rbtPerformSynchronization = new ValvaTix.PDA.Utils.RoundButton();
            this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
            this.rbt2 = new ValvaTix.PDA.Utils.RoundButton();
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
            // txbLog
            // 
            this.txbLog.Location = new System.Drawing.Point(3, 126);
            this.txbLog.Multiline = true;
            this.txbLog.Name = "txbLog";
            this.txbLog.ReadOnly = true;
            this.txbLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txbLog.Size = new System.Drawing.Size(234, 155);
            this.txbLog.TabIndex = 6;
            this.txbLog.WordWrap = false;
            // 
            // rbtCancel
            // 
            this.rbtCancel.Location = new System.Drawing.Point(142, 48);
            this.rbtCancel.Name = "rbtCancel";
            this.rbtCancel.Size = new System.Drawing.Size(95, 41);
            this.rbtCancel.TabIndex = 7;
            this.rbtCancel.Text = "Cancelar";
            this.rbtCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // rbtPerformSynchronization
            // 
            this.rbtPerformSynchronization.Location = new System.Drawing.Point(142, 3);
            this.rbtPerformSynchronization.Name = "rbtPerformSynchronization";
            this.rbtPerformSynchronization.Size = new System.Drawing.Size(95, 41);
            this.rbtPerformSynchronization.TabIndex = 5;
            this.rbtPerformSynchronization.Text = "Sincronizar";
            this.rbtPerformSynchronization.Click += new System.EventHandler(this.rbtPerformSynchronization_Click);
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
            this.rbt1.TabIndex = 11;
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
            this.rbt2.TabIndex = 12;
            this.rbt2.Text = "Configurar";
            this.rbt2.TextColor = System.Drawing.SystemColors.ControlText;
            this.rbt2.Click += new System.EventHandler(this.rbt2_Click);
            // 
            // SynchronizationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(224)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.rbt2);
            this.Controls.Add(this.rbt1);
            this.Controls.Add(this.rbtCancel);
            this.Controls.Add(this.txbLog);
            this.Controls.Add(this.rbtPerformSynchronization);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "SynchronizationForm";
            this.Text = "SyncronizationForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.GotFocus += new System.EventHandler(this.SynchronizationForm_GotFocus);
            FormManager.RaiseGotFocusOnShow(this, this.SynchronizationForm_GotFocus);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SynchronizationForm_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
