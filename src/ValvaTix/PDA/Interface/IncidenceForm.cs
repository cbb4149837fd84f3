using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Utils;
using ValvaTix.PDA_CE.Database;

namespace ValvaTix.PDA.Interface
{
	/// <summary>
	/// Records an incidence for the meter MedirForm had loaded: a code other than 0 and a text
	/// typed by the operator, saved as the meter's reading with its last reading as the value.
	/// Ok is enabled only while the code box holds a code above 0. Cancelar goes back to
	/// MedirForm with nothing stored.
	/// </summary>
	public class IncidenceForm : Form, IBackImaged
	{
		#region Atributos

		private IContainer components = null;
		private TextNumericBox tnbCodigo;
		private TextBox txbTexto;
		private RoundButton rbt1;
		private RoundButton rbt2;
		private Image backImage;
		private int numContador;
		private string direccion = string.Empty;
		/// <summary>
		/// State before the measure screen that opened this form, given back on leaving, so that
		/// MedirForm, which goes back by Program.PreviousState, still returns to the route or menu.
		/// </summary>
		private ApplicationStates returnState = ApplicationStates.Select;

		#endregion
		#region Metodos

		/// <summary>
		/// Constructor
		/// </summary>
		public IncidenceForm()
		{
			InitializeComponent();
			InitializeIncidenceForm();
		}

		/// <summary>
		/// Liberacion de recursos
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
		/// Creacion del formulario
		/// </summary>
		private void InitializeComponent()
		{
			this.tnbCodigo = new TextNumericBox();
			this.txbTexto = new TextBox();
			this.rbt1 = new RoundButton();
			this.rbt2 = new RoundButton();
			this.SuspendLayout();
			// 
			// tnbCodigo
			// 
			this.tnbCodigo.Font = new Font("Courier New", 16F, FontStyle.Bold);
			this.tnbCodigo.Location = new Point(70, 125);
			this.tnbCodigo.Name = "tnbCodigo";
			this.tnbCodigo.Size = new Size(100, 30);
			this.tnbCodigo.TabIndex = 0;
			this.tnbCodigo.TextAlign = HorizontalAlignment.Center;
			this.tnbCodigo.TextChanged += new EventHandler(this.tnbCodigo_TextChanged);
			// 
			// txbTexto
			// 
			this.txbTexto.Font = new Font("Tahoma", 10F, FontStyle.Regular);
			this.txbTexto.Location = new Point(10, 200);
			this.txbTexto.MaxLength = 255;
			this.txbTexto.Name = "txbTexto";
			this.txbTexto.Size = new Size(220, 23);
			this.txbTexto.TabIndex = 1;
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
			this.rbt1.TabIndex = 2;
			this.rbt1.Text = "Cancelar";
			this.rbt1.TextColor = SystemColors.ControlText;
			this.rbt1.Click += new EventHandler(this.rbt1_Click);
			// 
			// rbt2
			// 
			this.rbt2.BackColor = Color.White;
			this.rbt2.EmptyBackground = true;
			this.rbt2.ForeColor = SystemColors.Info;
			this.rbt2.KeyColor = Color.Lime;
			this.rbt2.LineColor = SystemColors.Highlight;
			this.rbt2.LineWidth = 3;
			this.rbt2.Location = new Point(140, 284);
			this.rbt2.Name = "rbt2";
			this.rbt2.Size = new Size(100, 36);
			this.rbt2.TabIndex = 3;
			this.rbt2.Text = "Ok";
			this.rbt2.TextColor = SystemColors.ControlText;
			this.rbt2.Click += new EventHandler(this.rbt2_Click);
			// 
			// IncidenceForm
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(240, 320);
			this.ControlBox = false;
			this.Controls.Add(this.rbt2);
			this.Controls.Add(this.rbt1);
			this.Controls.Add(this.txbTexto);
			this.Controls.Add(this.tnbCodigo);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Name = "IncidenceForm";
			this.Text = "IncidenceForm";
			this.WindowState = FormWindowState.Maximized;
			this.GotFocus += new EventHandler(this.IncidenceForm_GotFocus);
			FormManager.RaiseGotFocusOnShow(this, this.IncidenceForm_GotFocus);
			this.KeyUp += new KeyEventHandler(this.IncidenceForm_KeyUp);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Metodo que inicializa el formulario
		/// </summary>
		private void InitializeIncidenceForm()
		{
			GraphicsDrawer.SetToFullScreenWithMenu(this);
			this.backImage = Program.ManagerImage.SelectBack;

			this.rbt1.BackImage = Program.ManagerImage.Btn100x26G;
			this.rbt1.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			this.rbt1.DisabledImage = Program.ManagerImage.Btn100x26DG;
			this.rbt1.ImageToShow = null;
			this.rbt1.Font = FormManager.Fonts.Tahoma10Bold;

			this.rbt2.BackImage = Program.ManagerImage.Btn100x26G;
			this.rbt2.ClickBackImage = Program.ManagerImage.Btn100x26CG;
			this.rbt2.DisabledImage = Program.ManagerImage.Btn100x26DG;
			this.rbt2.ImageToShow = null;
			this.rbt2.Font = FormManager.Fonts.Tahoma10Bold;
			this.rbt2.Enabled = false;

			this.tnbCodigo.Minimum = 0;
			this.tnbCodigo.Maximum = Int32.MaxValue;

			// Every 60 s; TimerTick acts only while this form is visible and current.
			Timer timer = new Timer();
			timer.Interval = 60000;
			timer.Tick += new EventHandler(this.TimerTick);
			timer.Enabled = true;
		}

		/// <summary>
		/// Shows the form for the given meter with both boxes empty.
		/// </summary>
		public void Show(int numContador)
		{
			this.numContador = numContador;
			AguasDatabaseDataSet.ContadorRow contador = Program.ManagerData.ContadorTable.FindByNumContador(numContador);
			this.direccion = (contador != null) ? contador.Direccion : string.Empty;
			this.tnbCodigo.Text = string.Empty;
			this.txbTexto.Text = string.Empty;
			this.rbt2.Enabled = false;
			base.Show();
			this.BringToFront();
			this.tnbCodigo.Focus();
		}

		private void TimerTick(object sender, EventArgs e)
		{
			if (this.Visible && Program.ManagerForm.CurrentForm == this)
			{
				this.Refresh();
				Program.ShowLowBatteryAlert(this);
			}
		}

		/// <summary>
		/// Back to the measure screen, which still holds the meter.
		/// </summary>
		private void Salir()
		{
			Program.State = this.returnState;
			Program.ManagerForm.HideForm(this);
			Program.ManagerForm.ShowMeasure();
		}

		/// <summary>
		/// Saves the incidence as the meter's reading, keeping its last reading, and goes on to
		/// the next meter as a saved reading does in MedirForm. A code of 0 saves nothing.
		/// </summary>
		private void Guardar()
		{
			int codInc = this.tnbCodigo.NumericValue;
			AguasDatabaseDataSet.ContadorRow contador = Program.ManagerData.ContadorTable.FindByNumContador(this.numContador);
			if (codInc <= 0 || contador == null)
			{
				this.tnbCodigo.Focus();
				return;
			}
			Program.ManagerData.InsertLectura(this.numContador, contador.M3UltimaLectura, DateTime.Now,
				codInc, this.txbTexto.Text.Trim());

			Salir();
			if (Program.ManagerRoute.RouteFollowed == null)
			{
				Program.ManagerRoute.FollowLastRoute();
			}
			Program.ManagerRoute.MeasureNextContador();
		}

		#endregion
		#region Eventos...

		public Image BackImage
		{
			get { return this.backImage; }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (this.backImage != null)
				GraphicsDrawer.DrawImage(this.backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
			else
				base.OnPaintBackground(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Program.PaintBatteryInfo(g);

			GraphicsDrawer.DrawString("Incidencia", g, 120, 20, Color.Black, FormManager.Fonts.Tahoma14Bold, DrawElementPosition.Center, 230);
			GraphicsDrawer.DrawString("Contador " + this.numContador, g, 120, 55, Color.Black, FormManager.Fonts.Tahoma12Bold, DrawElementPosition.Center, 230);
			GraphicsDrawer.DrawString(this.direccion, g, 120, 78, Color.Black, FormManager.Fonts.Tahoma9Bold, DrawElementPosition.Center, 230);
			GraphicsDrawer.DrawString("Código de incidencia", g, 120, 112, Color.Black, FormManager.Fonts.Arial12, DrawElementPosition.Center, 230);
			GraphicsDrawer.DrawString("Texto de la incidencia", g, 120, 187, Color.Black, FormManager.Fonts.Arial12, DrawElementPosition.Center, 230);

			base.OnPaint(e);
		}

		private void tnbCodigo_TextChanged(object sender, EventArgs e)
		{
			this.rbt2.Enabled = this.tnbCodigo.NumericValue > 0;
			this.rbt2.Refresh();
		}

		private void rbt1_Click(object sender, EventArgs e)
		{
			Salir();
		}

		private void rbt2_Click(object sender, EventArgs e)
		{
			Guardar();
		}

		private void IncidenceForm_KeyUp(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the keys typed in the boxes reach here. Escape and F1 cancel; Enter
			// and F2 act like Ok.
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.F1)
			{
				e.Handled = true;
				Salir();
			}
			else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.F2)
			{
				e.Handled = true;
				Guardar();
			}
		}

		private void IncidenceForm_GotFocus(object sender, EventArgs e)
		{
			// The state before the measure screen (route or menu) is kept for Salir.
			if (Program.State == ApplicationStates.Measure)
				this.returnState = Program.PreviousState;
			else if (Program.State != ApplicationStates.Incidencing)
				this.returnState = Program.State;
			Program.State = ApplicationStates.Incidencing;
			Program.ManagerForm.CurrentForm = this;
		}

		#endregion
	}
}
