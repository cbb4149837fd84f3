/*
 * A full-screen form that lists the synchronization operations, lets the user start or abort a run
 * through Program.ManagerSynchronization, and logs that manager's events in the read-only txbLog
 * box. Each manager event handler wraps the event message in its own markers and passes it through
 * Control.Invoke to AddSynchronizationLog, so the text box is changed only on the form's thread.
 * OnPaint redraws the operation list from preferences and strikes out finished ones while a run is
 * active. Exit, configuration and key shortcuts are ignored while Synchronizing is true, and a
 * one-minute timer refreshes the form while it is the current one.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

using ValvaTix.PDA;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Synchronization;
using ValvaTix.PDA.Utils;
using Fonts = ValvaTix.PDA.FormManager.Fonts;

namespace ValvaTix.PDA.Interface
{
    public partial class SynchronizationForm : Form, IBackImaged
    {
        public delegate void ShowSynchronizationForm();
        public delegate void SynchronizationFormRefresher();
        
        private int lsn = 0;
        private delegate void AddSynchronizationLogDelegate(String message);
        private AddSynchronizationLogDelegate onSynchronizationEventLog;

        /// <summary>
        /// Background drawn by OnPaintBackground and exposed through IBackImaged; it stays null
        /// until InitializeSynchronizationForm sets it.
        /// </summary>
        Image backImage = null;
        Color stringsColor = Color.Black;
        Font stringsFont = Fonts.Tahoma10Bold;
        /// <summary>
        /// Used for operations that already appear in OperationsDone, so finished steps are drawn
        /// struck out.
        /// </summary>
        Font stringsFontDone = Fonts.Arial10StrikeOut;

        public SynchronizationForm()
        {
            InitializeComponent();
            InitializeSynchronizationForm();
        }
        public void InitializeSynchronizationForm()
        {
            backImage = Program.ManagerImage.SelectBack;
            // Runs after InitializeComponent so the sizing applies to the designer-built controls.
            GraphicsDrawer.SetToFullScreenWithMenu(this);

            // Event logging is attached only when a synchronization manager exists at the time the
            // form is built.
            if (Program.ManagerSynchronization != null)
            {
                // A single delegate instance is created here and reused by every Invoke in the
                // event handlers.
                onSynchronizationEventLog = new AddSynchronizationLogDelegate(this.AddSynchronizationLog);

                // Connect and DisConnect share one handler, so both show up in the log wrapped in
                // angle brackets.
                Program.ManagerSynchronization.Connect +=new SynchronizationEventHandler(ConnectEventLog);
                Program.ManagerSynchronization.DisConnect += new SynchronizationEventHandler(ConnectEventLog);

                // Started and finished operations are both logged between '#' marks; advances get
                // a "· " prefix instead.
                Program.ManagerSynchronization.OperationStarted += new SynchronizationEventHandler(OperationEventLog);
                Program.ManagerSynchronization.OperationFinished += new SynchronizationEventHandler(OperationEventLog);
                Program.ManagerSynchronization.OperationAdvanced += new SynchronizationEventHandler(AdvanceEventLog);

                Program.ManagerSynchronization.Failure += new SynchronizationEventHandler(FailureEventLog);

                Program.ManagerSynchronization.Start += new SynchronizationEventHandler(StartSynchronizationHandler);
                Program.ManagerSynchronization.End += new SynchronizationEventHandler(EndSynchronizationHandler);
            }

            rbtPerformSynchronization.ImageToShow = null;
            rbtPerformSynchronization.BackImage = Program.ManagerImage.Btn95x41G;
            rbtPerformSynchronization.ClickBackImage = Program.ManagerImage.Btn95x41VG;
            rbtPerformSynchronization.DisabledImage = Program.ManagerImage.Btn95x41DG;
            rbtPerformSynchronization.KeyColor = GraphicsDrawer.KeyColor;
            rbtPerformSynchronization.EmptyBackground = true;
            rbtPerformSynchronization.Font = Fonts.Tahoma10Bold;

            rbtCancel.ImageToShow = null;
            rbtCancel.BackImage = Program.ManagerImage.Btn95x41G;
            rbtCancel.ClickBackImage = Program.ManagerImage.Btn95x41VG;
            rbtCancel.DisabledImage = Program.ManagerImage.Btn95x41DG;
            rbtCancel.KeyColor = GraphicsDrawer.KeyColor;
            rbtCancel.EmptyBackground = true;
            rbtCancel.Font = Fonts.Tahoma10Bold;


            rbt1.BackImage = Program.ManagerImage.Btn100x26G;
            rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
            rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
            rbt1.ImageToShow = null;
            rbt1.Font = Fonts.Tahoma10Bold;
            rbt1.Parent = this;

            rbt2.BackImage = Program.ManagerImage.Btn100x26G;
            rbt2.ClickBackImage = Program.ManagerImage.Btn100x26CG;
            rbt2.DisabledImage = Program.ManagerImage.Btn100x26DG;
            rbt2.ImageToShow = null;
            rbt2.Font = Fonts.Tahoma10Bold;
            rbt2.Parent = this;


            // This is the Windows Forms timer, so TimerTick runs on the UI thread; 60000 ms gives
            // one tick per minute.
            Timer t = new Timer();
            t.Interval = 60000;
            t.Tick += new EventHandler(TimerTick);
            t.Enabled = true;

        }

        private void TimerTick(object sender, EventArgs e)
        {
            // Si estoy visible hago el refrezco
            if (this.Visible && Program.ManagerForm.CurrentForm == this)
            {
                this.Refresh();
                Program.ShowLowBatteryAlert(this);
            }
        }
        // Salida Comun
        private void Salir()
        {
            // The form is hidden before the configuration screen is shown; rbt1, Escape and F1 all
            // lead here.
            Program.ManagerForm.HideForm(this);
            Program.ManagerForm.ShowConfigure();
        }
        /// <summary>
        /// Marks this form as the current one and sets the application state to Synchronizing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SynchronizationForm_GotFocus(object sender, EventArgs e)
        {
            Program.ManagerForm.CurrentForm = this;
            Program.State = ApplicationStates.Synchronizing;
        }

        private void rbtPerformSynchronization_Click(object sender, EventArgs e)
        {
            // A click during a running synchronization is ignored, so the log of the active run is
            // not wiped.
            if (Program.ManagerSynchronization.Synchronizing)
            {
                return;
            }

            // The log is cleared only when a new run actually starts; a selection left in it is
            // dropped first, as the desktop's text box cannot empty itself around one.
            txbLog.Select(0, 0);
            txbLog.Text = String.Empty;
            try
            {
                Program.ManagerSynchronization.Synchronize();
                this.Refresh();
            }
            catch (Exception ex)
            {
                // If Synchronize throws, the manager is reset so Synchronizing no longer blocks
                // the buttons, and the message is appended to the just-cleared log.
                Program.ManagerSynchronization.Reset();
                this.txbLog.Text += "\r\nEXCEPTION: " + ex.Message;
            }
        }
        private int LSN { get { lsn++; return lsn; } }

        private void AddSynchronizationLog(String message)
        {
            // The new text is clipped to the box's MaxLength, dropping the oldest characters
            // first.
            txbLog.Text = this.AddTextToTextInLength(txbLog.Text, message, txbLog.MaxLength);
            txbLog.Focus();
            // The caret is placed at the end of the text and the box scrolls to it, so the newest
            // line stays in view.
            txbLog.Select(txbLog.TextLength - 1, 0);
            txbLog.ScrollToCaret();
            txbLog.Refresh();
        }
        private String AddTextToTextInLength(String text, String toAdd, int maxLength)
        {
            // Example: text of 30 characters, toAdd of 10 and maxLength 32 gives 40 > 32, so
            // Substring(8) keeps the last 22 characters and the result is exactly 32.
            if (text.Length + toAdd.Length > maxLength)
            {
                text = text.Substring(text.Length + toAdd.Length - maxLength);
            }

            return text + toAdd;
        }
        private void ConnectEventLog(object sender, SynchronizationEvent e)
        {
            String message = e.Message;
            message = "<" + message + ">\r\n";

            // Invoke blocks until AddSynchronizationLog has run on the form's thread, so the
            // sender waits for each log line.
            this.Invoke(this.onSynchronizationEventLog, new object[] { message });
        }

        private void OperationEventLog(object sender, SynchronizationEvent e)
        {
            String message = e.Message;
            message = "#" + message + "#\r\n";

            this.Invoke(this.onSynchronizationEventLog, new object[] { message });
        }

        private void AdvanceEventLog(object sender, SynchronizationEvent e)
        {
            String message = e.Message;
            message = "· " + message + "\r\n";

            this.Invoke(this.onSynchronizationEventLog, new object[] { message });
        }

        private void FailureEventLog(object sender, SynchronizationEvent e)
        {
            String message = e.Message + "\r\n";

            this.Invoke(this.onSynchronizationEventLog, new object[] { message });
        }

        private void StartSynchronizationHandler(object sender, SynchronizationEvent e)
        {
        }

        private void EndSynchronizationHandler(object sender, SynchronizationEvent e)
        {
        }

        /// <summary>
        /// The run is aborted only if the user confirms the FormManager prompt; otherwise nothing
        /// changes.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            if (FormManager.AskCancelSynchronization())
            {
                Program.ManagerSynchronization.AbortSynchronization();
            }
        }

        #region IBackImaged Members

        public Image BackImage { get { return backImage; } }
        #endregion

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (backImage != null)
            {
                // When backImage is null the base background painting is not called, so no
                // background is drawn.
                GraphicsDrawer.DrawImage(backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Battery info is painted before base.OnPaint, so Paint event subscribers draw on top
            // of it.
            Program.PaintBatteryInfo(e.Graphics);
            base.OnPaint(e);

            String operationsText = Program.ManagerSynchronization.GetOperationsFromPreferences();

            Graphics g = e.Graphics;
            // Each item first advances y by lineHeight, so with y starting at 10 the first
            // operation is at 26, the second at 42, and a sixth would reach 106, just above the
            // server line at 112 and the log box at 126.
            int x = 4;
            int y = 10;
            int lineHeight = 16;

            if (Program.ManagerSynchronization.Synchronizing)
            {
                String operationsDone = Program.ManagerSynchronization.OperationsDone;
                GraphicsDrawer.DrawString("Realizando operaciones", g, 2, 9, this.stringsColor, this.stringsFont, DrawElementPosition.Right, 130);
                // The operation list from preferences is separated by ';'; "A;B" becomes two
                // lines.
                String[] operaciones = operationsText.Split(new char[] { ';' });
                for (int i = 0; i < operaciones.Length; i++)
                {
                    y += lineHeight;
                    String item = operaciones[i];
                    // This is a substring test, so an item counts as done whenever its text
                    // appears anywhere in OperationsDone.
                    if (operationsDone.IndexOf(item) != -1)
                    {
                        GraphicsDrawer.DrawString(item, g, x, y, this.stringsColor, this.stringsFontDone, DrawElementPosition.Right, 130);
                    }
                    else
                    {
                        GraphicsDrawer.DrawString(item, g, x, y, this.stringsColor, this.stringsFont, DrawElementPosition.Right, 130);
                    }
                }
            }
            else
            {
                GraphicsDrawer.DrawString("Operaciones a realizar", g, 2, 9, this.stringsColor, this.stringsFont, DrawElementPosition.Right, 130);
                String[] operaciones = operationsText.Split(new char[] { ';' });
                for (int i = 0; i < operaciones.Length; i++)
                {
                    y += lineHeight;
                    String item = operaciones[i];
                    GraphicsDrawer.DrawString(item, g, x, y, this.stringsColor, this.stringsFont, DrawElementPosition.Right, 130);
                }
            }
            // Shows the configured server and port as "server:port" in a wider 230-pixel area
            // below the list.
            GraphicsDrawer.DrawString(Program.ManagerProfile.SynchronizationServer + ":" + Program.ManagerProfile.SynchronizationPort, g, 4, 112, this.stringsColor, Fonts.Arial12, DrawElementPosition.Right, 230);
        }
        /// <summary>
        /// Salir lleva a Configuracion, lo mismo da precionar ESC
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbt1_Click(object sender, EventArgs e)
        {
            if (Program.ManagerSynchronization.Synchronizing)
            {
                return;
            }
            Salir();
        }

        /// <summary>
        /// Opens the synchronization configuration screen without hiding this form, as F2 does.
        /// </summary>
        private void rbt2_Click(object sender, EventArgs e)
        {
            if (Program.ManagerSynchronization.Synchronizing)
            {
                return;
            }
            Program.ManagerForm.ShowSynchronizationConfiguration();
        }

        private void SynchronizationForm_KeyUp(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so these keys reach this handler before the focused
            // control; all of them are ignored during a run.
            if (Program.ManagerSynchronization.Synchronizing)
            {
                return;
            }

            // Escape and F1 both lead to Salir, the same as the rbt1 button.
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
                e.Handled = true;
                Program.ManagerForm.ShowSynchronizationConfiguration();
            }
        }
    }
}
