/*
 * Shows a full-screen, read-only log while loading and copies each message to a log file that is
 * opened and overwritten when the form is built. Other code drives the form only through the
 * public delegates LoggerDelegate, Closer and Refresher, which InitializeLoading binds to AddLog,
 * CloseForm and Refresh. CloseForm flushes and closes the file before closing the form, and
 * Dispose closes it if that never happened.
 */
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ElleRa.Utils.Misc;

namespace ValvaTix.PDA.Interface
{
    public class Loading : Form
    {
        #region Atributos
        public delegate void AddLogDelegate(string message);
        public delegate void CloseDelegate();
        public delegate void RefreshDelegate();

        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private System.Windows.Forms.TextBox txbLog;

        private StreamWriter writer;

        /// <summary>
        /// Entry points for callers; InitializeLoading binds them during construction.
        /// </summary>
        public AddLogDelegate LoggerDelegate;
        public CloseDelegate Closer;
        public RefreshDelegate Refresher;

        #endregion
        #region Metodos

        /// <summary>
        /// Built on each read from the assembly directory; InitializeLoading reads it once.
        /// </summary>
        private static string logFile
        {
            get { return Misc.AssemblyDirectory + "data\\aguasLog.txt"; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Loading()
        {
            InitializeComponent();
            Drawing.GraphicsDrawer.SetToFullScreenWithMenu(this);
            InitializeLoading();
        }

        /// <summary>
        /// Libera recursos
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A form closed without CloseForm (a failed start) still writes out its log.
            if (disposing && writer != null)
                writer.Close();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Codigo del diseñador de formularios Windows Forms
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.txbLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txbLog
            // 
            this.txbLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txbLog.Location = new System.Drawing.Point(0, 0);
            this.txbLog.Multiline = true;
            this.txbLog.Name = "txbLog";
            this.txbLog.ReadOnly = true;
            this.txbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbLog.Size = new System.Drawing.Size(640, 480);
            this.txbLog.TabIndex = 0;
            // 
            // Loading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.txbLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "Loading";
            this.Text = "Cargando";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Loading_KeyUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Metodo que inicializa el formulario
        /// </summary>
        private void InitializeLoading()
        {
            this.LoggerDelegate = new AddLogDelegate(AddLog);
            this.Closer = new CloseDelegate(CloseForm);
            this.Refresher = new RefreshDelegate(this.Refresh);

            try
            {
                // The false argument overwrites any log already at that path; if opening fails,
                // the same file name at the root path is used instead.
                this.writer = new StreamWriter(logFile, false);
            }
            catch
            {
                this.writer = new StreamWriter("\\aguasLog.txt");
            }
        }

        /// <summary>
        /// Metodo que anade registros
        /// </summary>
        private void AddLog(string message)
        {
            try
            {
                // A failed write is swallowed so logging never breaks the load. The text box shows
                // the message first and is still refreshed in every case.
                try
                {
                    this.txbLog.Text += message + "\r\n";
                    // Putting the caret on the last character and scrolling to it keeps the newest
                    // line in view.
                    this.txbLog.SelectionStart = this.txbLog.TextLength - 1;
                    this.txbLog.ScrollToCaret();

                    this.writer.WriteLine(message);
                }
                catch
                {
                }
            }
            finally
            {
                this.txbLog.Refresh();
            }
        }

        /// <summary>
        /// Metodo que cierra el log
        /// </summary>
        private void CloseForm()
        {
            try
            {
                // Errors while flushing or closing are ignored so that the form is closed in every
                // case.
                this.writer.Flush();
                this.writer.Close();
            }
            catch
            {
            }
            this.Close();
        }

        #endregion
        #region Eventos...

        /// <summary>
        /// Evento que se ejecuta cuando se suelta una tecla
        /// </summary>
        private void Loading_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape only hides the form; the writer stays open and AddLog keeps working.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Hide();
            }
        }

        #endregion
    }
}
