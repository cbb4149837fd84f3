/*
 * Shows a full-screen modal question whose blue panel, holding a read-only message and Ok/Cancel
 * buttons, slides up from below the bottom edge. The constructor builds the panel once. Each
 * ShowDialog call moves the panel back below the screen, sets the text and whether Cancel is
 * visible, starts a 10 ms timer and then blocks in the base modal loop. Each tick raises the panel
 * 10 pixels until it rests fully visible, then drops the timer. Buttons or keys end the loop
 * through Aceptar or Cancelar, and ShowDialog returns their DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Utils;
using Fonts = ValvaTix.PDA.FormManager.Fonts;
using static ValvaTix.PDA.Program;

namespace ValvaTix.PDA.Interface
{
    public partial class MessageBoxForm : Form, IBackImaged
    {
        #region [=====[Atributos:]=====]
        #region [=====[Privados:]=====]
        private Panel infoPanel = new Panel();
        private RoundButton rbtOk = new RoundButton();
        private RoundButton rbtCancel = new RoundButton();
        private TextBox textBox = new TextBox();
        /// <summary>
        /// Y equals the form height, so the panel starts just below the visible area and stays
        /// hidden until the timer moves it.
        /// </summary>
        private Point initialLocation = new Point(0, GraphicsDrawer.FormHeight);
        /// <summary>
        /// Pixels the panel rises per timer tick.
        /// </summary>
        private int yStep = 10;
        #endregion [-----[Privados]-----]
        #region [=====[Privados:]=====]
        /// <summary>
        /// Non-null only while a slide runs; timer_Tick sets it to null when the panel arrives.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        #endregion [-----[Privados]-----]
        #endregion [-----[Atributos]-----]

        public MessageBoxForm()
        {
            InitializeComponent();
            GraphicsDrawer.SetToFullScreenWithMenu(this);

            InitializeMessageBoxForm();
        }

        private void InitializeMessageBoxForm()
        {
            // Layout stays suspended while the panel and its children are sized and placed, and is
            // resumed at the end of this method.
            this.SuspendLayout();

            this.AutoScroll = false;

            // 135 pixels tall: the text box fills rows 0 to 99 and the buttons start at row 100.
            infoPanel.Size = new System.Drawing.Size(GraphicsDrawer.FormWidth, 135);
            infoPanel.BackColor = System.Drawing.Color.Blue;
            infoPanel.Location = initialLocation;

            this.Controls.Add(infoPanel);

            infoPanel.SuspendLayout();

            textBox.Multiline = true;
            textBox.WordWrap = true;
            textBox.Size = new System.Drawing.Size(GraphicsDrawer.FormWidth, 100);
            textBox.Location = new System.Drawing.Point(0, 0);
            textBox.BackColor = System.Drawing.Color.White;
            textBox.ReadOnly = true;
            textBox.Font = Fonts.Arial14;
            textBox.ScrollBars = ScrollBars.None;
            infoPanel.Controls.Add(textBox);

            rbtOk.Text = "Ok";
            rbtCancel.Text = "Cancel";
            rbtOk.Location = new System.Drawing.Point(140, 100);
            rbtCancel.Location = new System.Drawing.Point(0, 100);
            rbtOk.Size = new System.Drawing.Size(100, 36);
            rbtCancel.Size = new System.Drawing.Size(100, 36);
            rbtOk.Font = Fonts.Tahoma10Bold;
            rbtCancel.Font = Fonts.Tahoma10Bold;
            infoPanel.Controls.Add(rbtOk);
            infoPanel.Controls.Add(rbtCancel);

            rbtOk.BackImage = ManagerImage.Btn100x26G;
            rbtOk.ClickBackImage = ManagerImage.Btn100x26CG;
            rbtOk.DisabledImage = ManagerImage.Btn100x26DG;
            rbtOk.ImageToShow = null;
            // Must come after the button is added to infoPanel, because before that Parent is null
            // and this line would throw; it gives the button the panel's blue.
            rbtOk.BackColor = rbtOk.Parent.BackColor;

            rbtCancel.BackImage = ManagerImage.Btn100x26G;
            rbtCancel.ClickBackImage = ManagerImage.Btn100x26CG;
            rbtCancel.DisabledImage = ManagerImage.Btn100x26DG;
            rbtCancel.ImageToShow = null;
            rbtCancel.BackColor = rbtCancel.Parent.BackColor;

            rbtOk.Click += new EventHandler(rbtOk_Click);
            rbtCancel.Click += new EventHandler(rbtCancel_Click);

            infoPanel.ResumeLayout(false);
            this.ResumeLayout();

            // The delegate type has the same signature as the two-argument ShowDialog, so it binds
            // to that overload and not to the base one.
            ShowDialogDel = new ShowDialogDelegate(this.ShowDialog);
        }

        #region [=====[Eventos:]=====]

        private void Aceptar()
        {
            // Both paths store the result before closing, and the base ShowDialog call in
            // ShowDialog returns that value.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cancelar()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void rbtCancel_Click(object sender, EventArgs e)
        {
            Cancelar();
        }

        private void rbtOk_Click(object sender, EventArgs e)
        {
            Aceptar();
        }

        #endregion [-----[Eventos:]-----]

        public delegate DialogResult ShowDialogDelegate(string message, MessageBoxButtons buttons);

        public ShowDialogDelegate ShowDialogDel;

        /// <summary>
        /// Working copy of the panel position, which timer_Tick moves and copies back, since
        /// Location returns a Point struct by value.
        /// </summary>
        private Point panelLocation;

        public DialogResult ShowDialog(string message, MessageBoxButtons buttons)
        {
            textBox.Text = message;
            // Put back below the screen, because the previous call left the panel at its resting
            // place.
            infoPanel.Location = initialLocation;
            panelLocation.X = initialLocation.X;
            panelLocation.Y = initialLocation.Y;

            // Any value other than OK, such as YesNo or OKCancel, keeps Cancel shown; with OK
            // alone, F1 or Escape still cancel through the KeyUp handler.
            if (buttons == MessageBoxButtons.OK)
            {
                rbtCancel.Visible = false;
            }
            else
            {
                rbtCancel.Visible = true;
            }

            // A question answered before its slide ended leaves its timer running: stopped here,
            // or it would dispose this one and then fail on the null field.
            if (timer != null) timer.Dispose();
            timer = new Timer();
            timer.Interval = 10;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = true;

            // Blocks until Aceptar or Cancelar closes the form; the timer keeps ticking meanwhile
            // because the modal loop pumps this thread's messages.
            DialogResult result = base.ShowDialog();
            // Mono destroys the handle when the modal loop ends; every Ask* invokes on this form.
            CreateHandle();
            // Nor does it give the focus back to the screen under the question: keys went nowhere.
            Form under = ManagerForm != null ? ManagerForm.CurrentForm : null;
            if (under != null && under.Visible) ManagerForm.ShowForm(under);
            return result;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Without a window manager a question would open under the forms shown since this one
            // was created, and raising it as it shows is not enough once its handle was made anew
            // (Mono): brought to the front while it slides in.
            BringToFront();
            panelLocation.Y -= yStep;
            // Clamps at the resting Y, which is the form height minus 135: after 13 ticks the
            // panel is 130 up, and the 14th tick would make it 140, so it is held at 135.
            panelLocation.Y = (panelLocation.Y < initialLocation.Y - infoPanel.Height) ? initialLocation.Y - infoPanel.Height : panelLocation.Y;
            infoPanel.Location = panelLocation;

            // Reached only on the tick that hits the resting Y; setting the field to null tells
            // the next ShowDialog there is no timer to dispose.
            if (panelLocation.Y <= initialLocation.Y - infoPanel.Height)
            {
                timer.Enabled = false;
                timer.Dispose();
                timer = null;
                // The buttons are enabled once the panel is fully in place.
                rbtOk.Enabled = true;
                rbtCancel.Enabled = true;

            }
        }

        /// <summary>
        /// The base method is not called, so no default fill is painted; a background is drawn only
        /// when backImage is set.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (backImage != null)
            {
                // Draw image of dynamic background
                GraphicsDrawer.DrawImage(backImage, e.Graphics,
                     GraphicsDrawer.FillRectangle,
                     GraphicsDrawer.KeyColor);
            }
        }

        private Image backImage = null;

        public Image BackImage
        {
            get
            {
                return backImage;
            }
        }

        /// <summary>
        /// KeyPreview, set in the designer, lets the form get these keys before the text box or
        /// buttons: F2 or Return accept, and F1 or Escape cancel.
        /// </summary>
        private void MessageBoxForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Return)
            {
                Aceptar();
            }

            if (e.KeyCode == Keys.F1 || e.KeyCode == Keys.Escape)
            {
                Cancelar();
            }
        }
    }
}
