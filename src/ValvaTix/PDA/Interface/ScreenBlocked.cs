/*
 * Keeps the device locked until the operator enters F1, F2, F1, with either the hardware keys or
 * the two on-screen buttons, which are mapped onto those keys. combinationState counts the correct
 * steps from 0 to 3. AdvanceState moves it forward on the expected key, drops it to 0 on any other
 * key, and at 3 hides the form and shows the select screen. A 10-second timer, started by the
 * first correct step, resets an unfinished sequence. usedButtons records which input path the
 * current sequence uses, and once a sequence is under way input from the other path is ignored.
 */
using System;
using System.Windows.Forms;
using ValvaTix.PDA.Utils;
using System.Drawing;
using ValvaTix.PDA.Drawing;

namespace ValvaTix.PDA.Interface
{
    public class ScreenBlocked : Form, IBackImaged
    {
        #region Atributos

        /// <summary>
        /// Counts the Tester.IterationDone notifications received while the form exists.
        /// </summary>
        private int testIterations;
        /// <summary>
        /// Number of correct steps so far: 0 none, 1 after F1, 2 after F2, 3 complete.
        /// </summary>
        private int combinationState;
        /// <summary>
        /// True when the sequence in progress is being entered with the on-screen buttons, false
        /// when it is entered with hardware keys.
        /// </summary>
        private bool usedButtons;

        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private RoundButton rbt1;
        private RoundButton rbt2;
        private Timer timer;
        private Image backImage;
        /// <summary>
        /// Label shown on whichever button is expected next; the other button is blank and
        /// disabled.
        /// </summary>
        private string buttonText = "X";
        private Color textColor = Color.Black;
        private Font textFont = FormManager.Fonts.Tahoma20Bold;
        
        #endregion
        #region Metodos

        /// <summary>
        /// Constructor
        /// </summary>
        public ScreenBlocked()
        {
            InitializeComponent();
            GraphicsDrawer.SetToFullScreenWithMenu(this);
            InitializeScreenBlocked();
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
            this.rbt2 = new RoundButton();
            this.rbt1 = new RoundButton();
            this.SuspendLayout();
            // 
            // rbt2
            // 
            this.rbt2.Location = new Point(180, 10);
            this.rbt2.Name = "rbt2";
            this.rbt2.Size = new Size(50, 40);
            this.rbt2.TabIndex = 1;
            this.rbt2.Click += new EventHandler(this.rbt2_Click);
            // 
            // rbt1
            // 
            this.rbt1.Location = new Point(10, 270);
            this.rbt1.Name = "rbt1";
            this.rbt1.Size = new Size(50, 40);
            this.rbt1.TabIndex = 0;
            this.rbt1.Click += new EventHandler(this.rbt1_Click);
            // 
            // ScreenBlocked
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;            
            this.AutoScroll = true;
            this.ClientSize = new Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.rbt2);
            this.Controls.Add(this.rbt1);            
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "ScreenBlocked";
            this.Text = "ScreenBlocked";
            this.WindowState = FormWindowState.Maximized;
            this.LostFocus += new EventHandler(this.ScreenBlocked_LostFocus);
            this.GotFocus += new EventHandler(this.ScreenBlocked_GotFocus);
            FormManager.RaiseGotFocusOnShow(this, this.ScreenBlocked_GotFocus);
            FormManager.RaiseLostFocusOnLeave(this, this.ScreenBlocked_LostFocus);
            this.KeyUp += new KeyEventHandler(this.ScreenBlocked_KeyUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Metodo que inicializa el formulario
        /// </summary>
        private void InitializeScreenBlocked()
        {
            this.backImage = Program.ManagerImage.SelectBack;

            this.rbt1.ImageToShow = null;
            this.rbt1.BackImage = Program.ManagerImage.Btn50x40BG;
            this.rbt1.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
            this.rbt1.DisabledImage = Program.ManagerImage.Btn50x40BDG;
            this.rbt1.KeyColor = GraphicsDrawer.KeyColor;
            this.rbt1.EmptyBackground = true;

            this.rbt2.ImageToShow = null;
            this.rbt2.BackImage = Program.ManagerImage.Btn50x40BG;
            this.rbt2.ClickBackImage = Program.ManagerImage.Btn50x40BCG;
            this.rbt2.DisabledImage = Program.ManagerImage.Btn50x40BDG;
            this.rbt2.KeyColor = GraphicsDrawer.KeyColor;
            this.rbt2.EmptyBackground = true;

            this.rbt1.Font = FormManager.Fonts.Tahoma20Bold;
            this.rbt2.Font = FormManager.Fonts.Tahoma20Bold;

            // Time limit for the whole sequence; AdvanceState enables it on the first F1, not this
            // method.
            this.timer = new Timer();
            timer.Interval = 10000;
            timer.Tick += new EventHandler(TimerTick);

            this.combinationState = 0;

            // The periodic battery check runs for the whole life of the form, hidden or not.
            // BatteryTimerTick skips the work unless this form is the current visible one.
            Timer batteryTimer = new Timer();
            batteryTimer.Interval = 60000;
            batteryTimer.Tick += new EventHandler(BatteryTimerTick);
            batteryTimer.Enabled = true;

            Tester.IterationDone += new EventHandler(this.Tester_IterationDone);
        }

        private void BatteryTimerTick(object sender, EventArgs e)
        {
            if (this.Visible && Program.ManagerForm.CurrentForm == this)
            {
                this.Refresh();
                Program.ShowLowBatteryAlert(this);
            }

        }

        private void Tester_IterationDone(object sender, EventArgs e)
        {
            this.testIterations++;
            this.Refresh();
        }

        /// <summary>
        /// Metodo que sale de la aplicacion
        /// </summary>
        private void Salir()
        {
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowSelect();
        }

        /// <summary>
        /// Metodo que se ejecuta cuando salta el temporizador
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            // An unfinished sequence goes back to the start with rbt1 as the active button.
            // Example: F1 at 0 s and F2 at 4 s, then the timer fires at 10 s and resets to 0, so
            // an F1 at 11 s starts a new sequence. The timer is then disabled so it fires once per
            // start.
            if (this.combinationState < 3)
            {
                this.combinationState = 0;
                this.usedButtons = false;
                this.rbt1.Text = this.buttonText;
                this.rbt1.Enabled = true;
                this.rbt2.Text = string.Empty;
                this.rbt2.Enabled = false;
                this.Refresh();
            }
            this.timer.Enabled = false;
        }

        #endregion
        #region Eventos...

        /// <summary>
        /// Eventos del paint
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Program.PaintBatteryInfo(e.Graphics);

            GraphicsDrawer.DrawString("Pulse combinación de botones", e.Graphics, 120, 100, this.textColor, FormManager.Fonts.Arial12, DrawElementPosition.Center, 230);
            GraphicsDrawer.DrawString("Pantalla", e.Graphics, 120, 140, this.textColor, this.textFont, DrawElementPosition.Center , 230);
            GraphicsDrawer.DrawString("Bloqueada", e.Graphics, 120, 180, this.textColor, this.textFont, DrawElementPosition.Center, 230);
            GraphicsDrawer.DrawString("Pulse F1, F2, F1", e.Graphics, 120, 220, this.textColor, FormManager.Fonts.Arial12, DrawElementPosition.Center, 230);

            // Hints are drawn only for key entry after the first F1. The first F1 is always red,
            // F2 turns red from state 2, and the last F1 turns red at state 3; the rest are light
            // gray. At state 2, for example, both F1 and F2 are red and the last F1 is gray.
            if (!this.usedButtons)
            {
                Color color = Color.Red;
                if (this.combinationState > 0)
                {
                    GraphicsDrawer.DrawString("F1", e.Graphics, 135, 265, color, this.textFont, DrawElementPosition.Center, 26);
                    if (this.combinationState < 2)
                    {
                        color = Color.LightGray;
                    }
                    else
                    {
                        color = Color.Red;
                    }
                    GraphicsDrawer.DrawString("F2", e.Graphics, 175, 265, color, this.textFont, DrawElementPosition.Center, 26);
                    if (this.combinationState < 3)
                    {
                        color = Color.LightGray;
                    }
                    else
                    {
                        color = Color.Red;
                    }
                    GraphicsDrawer.DrawString("F1", e.Graphics, 215, 265, color, this.textFont, DrawElementPosition.Center, 26);
                }                
            }
            base.OnPaint(e);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            ValvaTix.PDA.Tester.DoTest(-1L);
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
            // With no image nothing is painted, since base.OnPaintBackground is not called.
            if (this.backImage != null)
            {
                GraphicsDrawer.DrawImage(this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
            }
        }

        private void ScreenBlocked_KeyUp(object sender, KeyEventArgs e)
        {
            // Keys are ignored while a button-entered sequence is in progress; at state 0 a key
            // takes over and marks the sequence as key-entered.
            if (this.combinationState > 0 && this.usedButtons)
            {
                return;
            }
            this.usedButtons = false;
            AdvanceState(e.KeyCode);
        }

        private void AdvanceState(Keys k)
        {
            // Any key other than the expected one, such as A at state 1, returns the state to 0;
            // state 3 has no case and is left as it is.
            switch (this.combinationState)
            {
                case 0:
                    if (k == Keys.F1)
                    {
                        this.combinationState = 1;
                        // The timer starts only on the first step, so the 10 seconds cover the
                        // whole sequence.
                        this.timer.Enabled = true;
                        break;
                    }
                    this.combinationState = 0;
                    break;

                case 1:
                    if (k == Keys.F2)
                    {
                        this.combinationState = 2;
                        break;
                    }
                    this.combinationState = 0;
                    break;

                case 2:
                    if (k == Keys.F1)
                    {
                        this.combinationState = 3;
                        this.timer.Enabled = false;                        
                        break;
                    }
                    this.combinationState = 0;
                    break;
            }
            if (this.combinationState == 0)
            {
                this.timer.Enabled = false;
            }

            if (this.usedButtons)
            {
                // For button entry, the next expected button gets the label and is enabled: rbt2
                // at state 1, and rbt1 at states 0, 2 (the default branch) and 3. The button order
                // is therefore rbt1 (bottom left), rbt2 (top), rbt1.
                switch (this.combinationState)
                {
                    case 1:
                        this.rbt1.Text = string.Empty;
                        this.rbt2.Text = buttonText;
                        this.rbt1.Enabled = false;
                        this.rbt2.Enabled = true;
                        break;
                    case 0:
                    case 3:
                    default:
                        this.rbt1.Text = buttonText;
                        this.rbt2.Text = string.Empty;
                        this.rbt1.Enabled = true;
                        this.rbt2.Enabled = false;
                        break;
                }
                this.rbt1.Refresh();
                this.rbt2.Refresh();
            }
            
            // Repainting updates the key hints that OnPaint draws for the new state.
            this.Refresh();

            // On completion the state stays at 3; it goes back to 0 when the form next gains
            // focus.
            if (this.combinationState == 3)
            {                
                Salir();
            }

        }

        private void ScreenBlocked_GotFocus(object sender, EventArgs e)
        {
            // Each time the form gains focus, the application enters the blocked state and this
            // form becomes current for the battery check. The sequence also restarts at 0 with
            // rbt1 active.
            Program.State = ApplicationStates.Blocked;
            Program.ManagerForm.CurrentForm = this;
            this.rbt1.Text = this.buttonText;            
            this.rbt1.Enabled = true;
            this.rbt2.Text = string.Empty;
            this.rbt2.Enabled = false;            
            this.combinationState = 0;
            this.usedButtons = false;
        }

        private void rbt1_Click(object sender, EventArgs e)
        {
            // Clicks are ignored while a key-entered sequence is in progress.
            if (this.combinationState > 0 && !this.usedButtons)
            {
                return;
            }
            this.usedButtons = true;
            // rbt1 counts as F1 at states 0 and 2; in any other state it is sent as A, which never
            // matches and so resets the sequence.
            if (this.combinationState == 0 || this.combinationState == 2)
            {
                AdvanceState(Keys.F1);
            }
            else
            {
                AdvanceState(Keys.A);
            }
        }

        private void rbt2_Click(object sender, EventArgs e)
        {
            if (this.combinationState > 0 && !this.usedButtons)
            {
                return;
            }
            this.usedButtons = true;
            // rbt2 counts as F2 only at state 1; otherwise it is sent as A and resets the
            // sequence.
            if (this.combinationState == 1)
            {
                AdvanceState(Keys.F2);
            }
            else
            {
                AdvanceState(Keys.A);
            }
        }

        private void ScreenBlocked_LostFocus(object sender, EventArgs e)
        {
            // Stopping the timer while the form is away keeps it from resetting; the next GotFocus
            // resets the state itself.
            this.timer.Enabled = false;
        }

        #endregion
    }
}
