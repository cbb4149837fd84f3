namespace ValvaTix.PDA.Interface {
	partial class MedirForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.labDireccion = new System.Windows.Forms.Label();
			this.labRuta = new System.Windows.Forms.Label();
			this.labNextContador = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.labNumContador = new System.Windows.Forms.Label();
			this.labInfo = new System.Windows.Forms.Label();
			this.tnbAnterior = new ValvaTix.PDA.Utils.TextNumericBox();
			this.rbt2 = new ValvaTix.PDA.Utils.RoundButton();
			this.rbt1 = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtIncidencia = new ValvaTix.PDA.Utils.RoundButton();
			this.txbnumContador = new ValvaTix.PDA.Utils.TextNumericBox();
			this.rbtBuscarContador = new ValvaTix.PDA.Utils.RoundButton();
			this.tnbM3 = new ValvaTix.PDA.Utils.TextNumericBox();
			this.rbtBigIncSub = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtSmallIncSub = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtSmallIncAdd = new ValvaTix.PDA.Utils.RoundButton();
			this.rbtBigIncAdd = new ValvaTix.PDA.Utils.RoundButton();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add( this.menuItem1 );
			this.mainMenu1.MenuItems.Add( this.menuItem2 );
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Salir";
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Ok";
			// 
			// labDireccion
			// 
			this.labDireccion.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Bold );
			this.labDireccion.Location = new System.Drawing.Point( 48, 50 );
			this.labDireccion.Name = "labDireccion";
			this.labDireccion.Size = new System.Drawing.Size( 144, 22 );
			this.labDireccion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labRuta
			// 
			this.labRuta.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Bold );
			this.labRuta.Location = new System.Drawing.Point( 3, 0 );
			this.labRuta.Name = "labRuta";
			this.labRuta.Size = new System.Drawing.Size( 234, 26 );
			this.labRuta.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labNextContador
			// 
			this.labNextContador.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
			this.labNextContador.Location = new System.Drawing.Point( 0, 266 );
			this.labNextContador.Name = "labNextContador";
			this.labNextContador.Size = new System.Drawing.Size( 240, 22 );
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
			this.label1.Location = new System.Drawing.Point( 3, 258 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 189, 18 );
			this.label1.Text = "Próximo contador en ruta:";
			// 
			// labNumContador
			// 
			this.labNumContador.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold );
			this.labNumContador.Location = new System.Drawing.Point( 39, 72 );
			this.labNumContador.Name = "labNumContador";
			this.labNumContador.Size = new System.Drawing.Size( 162, 27 );
			this.labNumContador.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labInfo
			// 
			this.labInfo.Font = new System.Drawing.Font( "Tahoma", 14F, System.Drawing.FontStyle.Bold );
			this.labInfo.Location = new System.Drawing.Point( 48, 51 );
			this.labInfo.Name = "labInfo";
			this.labInfo.Size = new System.Drawing.Size( 144, 22 );
			this.labInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// tnbAnterior
			// 
			this.tnbAnterior.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Bold );
			this.tnbAnterior.ForeColor = System.Drawing.Color.FromArgb( ( (int)( (byte)( 0 ) ) ), ( (int)( (byte)( 128 ) ) ), ( (int)( (byte)( 255 ) ) ) );
			this.tnbAnterior.Location = new System.Drawing.Point( 67, 157 );
			this.tnbAnterior.Name = "tnbAnterior";
			this.tnbAnterior.ReadOnly = true;
			this.tnbAnterior.Size = new System.Drawing.Size( 105, 30 );
			this.tnbAnterior.TabIndex = 43;
			this.tnbAnterior.Text = "textNumericBox1";
			// 
			// rbt2
			// 
			this.rbt2.BackColor = System.Drawing.Color.White;
			this.rbt2.EmptyBackground = true;
			this.rbt2.ForeColor = System.Drawing.SystemColors.Info;
			this.rbt2.KeyColor = System.Drawing.Color.Lime;
			this.rbt2.LineColor = System.Drawing.SystemColors.Highlight;
			this.rbt2.LineWidth = 3;
			this.rbt2.Location = new System.Drawing.Point( 140, 284 );
			this.rbt2.Name = "rbt2";
			this.rbt2.Size = new System.Drawing.Size( 100, 36 );
			this.rbt2.TabIndex = 36;
			this.rbt2.Text = "Ok";
			this.rbt2.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt2.Click += new System.EventHandler( this.rbt2_Click );
			// 
			// rbt1
			// 
			this.rbt1.BackColor = System.Drawing.Color.White;
			this.rbt1.EmptyBackground = true;
			this.rbt1.ForeColor = System.Drawing.SystemColors.Info;
			this.rbt1.KeyColor = System.Drawing.Color.Lime;
			this.rbt1.LineColor = System.Drawing.SystemColors.Highlight;
			this.rbt1.LineWidth = 3;
			this.rbt1.Location = new System.Drawing.Point( 0, 284 );
			this.rbt1.Name = "rbt1";
			this.rbt1.Size = new System.Drawing.Size( 100, 36 );
			this.rbt1.TabIndex = 35;
			this.rbt1.Text = "Salir";
			this.rbt1.TextColor = System.Drawing.SystemColors.ControlText;
			this.rbt1.Click += new System.EventHandler( this.rbt1_Click );
			// 
			// rbtIncidencia
			// 
			this.rbtIncidencia.BackImage = null;
			this.rbtIncidencia.ClickBackImage = null;
			this.rbtIncidencia.DisabledImage = null;
			this.rbtIncidencia.EmptyBackground = false;
			this.rbtIncidencia.Font = new System.Drawing.Font( "Courier New", 12F, System.Drawing.FontStyle.Bold );
			this.rbtIncidencia.ImageToShow = null;
			this.rbtIncidencia.KeyColor = System.Drawing.Color.Empty;
			this.rbtIncidencia.LineColor = System.Drawing.Color.Empty;
			this.rbtIncidencia.LineWidth = 0;
			this.rbtIncidencia.Location = new System.Drawing.Point( 65, 190 );
			this.rbtIncidencia.Name = "rbtIncidencia";
			this.rbtIncidencia.Size = new System.Drawing.Size( 110, 45 );
			this.rbtIncidencia.TabIndex = 28;
			this.rbtIncidencia.Text = "Incid";
			this.rbtIncidencia.TextColor = System.Drawing.Color.Empty;
			this.rbtIncidencia.Click += new System.EventHandler( this.rbtIncidencia_Click );
			// 
			// txbnumContador
			// 
			this.txbnumContador.Font = new System.Drawing.Font( "Courier New", 12F, System.Drawing.FontStyle.Bold );
			this.txbnumContador.Location = new System.Drawing.Point( 30, 93 );
			this.txbnumContador.Name = "txbnumContador";
			this.txbnumContador.Size = new System.Drawing.Size( 140, 25 );
			this.txbnumContador.TabIndex = 21;
			this.txbnumContador.Text = "0";
			this.txbnumContador.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txbnumContador.LostFocus += new System.EventHandler( this.txbnumContador_LostFocus );
			this.txbnumContador.KeyUp += new System.Windows.Forms.KeyEventHandler( this.txbnumContador_KeyUp );
			// 
			// rbtBuscarContador
			// 
			this.rbtBuscarContador.BackImage = null;
			this.rbtBuscarContador.ClickBackImage = null;
			this.rbtBuscarContador.DisabledImage = null;
			this.rbtBuscarContador.EmptyBackground = false;
			this.rbtBuscarContador.Font = new System.Drawing.Font( "Courier New", 10F, System.Drawing.FontStyle.Bold );
			this.rbtBuscarContador.ImageToShow = null;
			this.rbtBuscarContador.KeyColor = System.Drawing.Color.Empty;
			this.rbtBuscarContador.LineColor = System.Drawing.Color.Empty;
			this.rbtBuscarContador.LineWidth = 0;
			this.rbtBuscarContador.Location = new System.Drawing.Point( 170, 73 );
			this.rbtBuscarContador.Name = "rbtBuscarContador";
			this.rbtBuscarContador.Size = new System.Drawing.Size( 65, 50 );
			this.rbtBuscarContador.TabIndex = 20;
			this.rbtBuscarContador.Text = "Buscar";
			this.rbtBuscarContador.TextColor = System.Drawing.Color.Empty;
			this.rbtBuscarContador.Click += new System.EventHandler( this.rbtBuscarContador_Click );
			// 
			// tnbM3
			// 
			this.tnbM3.Font = new System.Drawing.Font( "Courier New", 16F, System.Drawing.FontStyle.Bold );
			this.tnbM3.Location = new System.Drawing.Point( 67, 125 );
			this.tnbM3.Name = "tnbM3";
			this.tnbM3.Size = new System.Drawing.Size( 105, 30 );
			this.tnbM3.TabIndex = 14;
			this.tnbM3.Text = "0";
			this.tnbM3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tnbM3.TextChanged += new System.EventHandler( this.tnbM3_TextChanged );
			this.tnbM3.KeyDown += new System.Windows.Forms.KeyEventHandler( this.tnbM3_KeyDown );
			// 
			// rbtBigIncSub
			// 
			this.rbtBigIncSub.BackImage = null;
			this.rbtBigIncSub.ClickBackImage = null;
			this.rbtBigIncSub.DisabledImage = null;
			this.rbtBigIncSub.EmptyBackground = false;
			this.rbtBigIncSub.Font = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Bold );
			this.rbtBigIncSub.ImageToShow = null;
			this.rbtBigIncSub.KeyColor = System.Drawing.Color.Empty;
			this.rbtBigIncSub.LineColor = System.Drawing.Color.Empty;
			this.rbtBigIncSub.LineWidth = 0;
			this.rbtBigIncSub.Location = new System.Drawing.Point( 5, 180 );
			this.rbtBigIncSub.Name = "rbtBigIncSub";
			this.rbtBigIncSub.Size = new System.Drawing.Size( 60, 55 );
			this.rbtBigIncSub.TabIndex = 13;
			this.rbtBigIncSub.Text = "roundButton4";
			this.rbtBigIncSub.TextColor = System.Drawing.Color.Empty;
			this.rbtBigIncSub.Click += new System.EventHandler( this.rbtBigIncSub_Click );
			// 
			// rbtSmallIncSub
			// 
			this.rbtSmallIncSub.BackImage = null;
			this.rbtSmallIncSub.ClickBackImage = null;
			this.rbtSmallIncSub.DisabledImage = null;
			this.rbtSmallIncSub.EmptyBackground = false;
			this.rbtSmallIncSub.Font = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Bold );
			this.rbtSmallIncSub.ImageToShow = null;
			this.rbtSmallIncSub.KeyColor = System.Drawing.Color.Empty;
			this.rbtSmallIncSub.LineColor = System.Drawing.Color.Empty;
			this.rbtSmallIncSub.LineWidth = 0;
			this.rbtSmallIncSub.Location = new System.Drawing.Point( 175, 180 );
			this.rbtSmallIncSub.Name = "rbtSmallIncSub";
			this.rbtSmallIncSub.Size = new System.Drawing.Size( 60, 55 );
			this.rbtSmallIncSub.TabIndex = 12;
			this.rbtSmallIncSub.Text = "roundButton3";
			this.rbtSmallIncSub.TextColor = System.Drawing.Color.Empty;
			this.rbtSmallIncSub.Click += new System.EventHandler( this.rbtSmallIncSub_Click );
			// 
			// rbtSmallIncAdd
			// 
			this.rbtSmallIncAdd.BackImage = null;
			this.rbtSmallIncAdd.ClickBackImage = null;
			this.rbtSmallIncAdd.DisabledImage = null;
			this.rbtSmallIncAdd.EmptyBackground = false;
			this.rbtSmallIncAdd.Font = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Bold );
			this.rbtSmallIncAdd.ImageToShow = null;
			this.rbtSmallIncAdd.KeyColor = System.Drawing.Color.Empty;
			this.rbtSmallIncAdd.LineColor = System.Drawing.Color.Empty;
			this.rbtSmallIncAdd.LineWidth = 0;
			this.rbtSmallIncAdd.Location = new System.Drawing.Point( 175, 125 );
			this.rbtSmallIncAdd.Name = "rbtSmallIncAdd";
			this.rbtSmallIncAdd.Size = new System.Drawing.Size( 60, 55 );
			this.rbtSmallIncAdd.TabIndex = 11;
			this.rbtSmallIncAdd.Text = "roundButton2";
			this.rbtSmallIncAdd.TextColor = System.Drawing.Color.Empty;
			this.rbtSmallIncAdd.Click += new System.EventHandler( this.rbtSmallIncAdd_Click );
			// 
			// rbtBigIncAdd
			// 
			this.rbtBigIncAdd.BackImage = null;
			this.rbtBigIncAdd.ClickBackImage = null;
			this.rbtBigIncAdd.DisabledImage = null;
			this.rbtBigIncAdd.EmptyBackground = false;
			this.rbtBigIncAdd.Font = new System.Drawing.Font( "Arial", 14F, System.Drawing.FontStyle.Bold );
			this.rbtBigIncAdd.ImageToShow = null;
			this.rbtBigIncAdd.KeyColor = System.Drawing.Color.Empty;
			this.rbtBigIncAdd.LineColor = System.Drawing.Color.Empty;
			this.rbtBigIncAdd.LineWidth = 0;
			this.rbtBigIncAdd.Location = new System.Drawing.Point( 5, 125 );
			this.rbtBigIncAdd.Name = "rbtBigIncAdd";
			this.rbtBigIncAdd.Size = new System.Drawing.Size( 60, 55 );
			this.rbtBigIncAdd.TabIndex = 10;
			this.rbtBigIncAdd.Text = "roundButton1";
			this.rbtBigIncAdd.TextColor = System.Drawing.Color.Empty;
			this.rbtBigIncAdd.Click += new System.EventHandler( this.rbtBigIncAdd_Click );
			// 
			// MedirForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size( 640, 480 );
			this.ControlBox = false;
			this.Controls.Add( this.tnbAnterior );
			this.Controls.Add( this.rbt2 );
			this.Controls.Add( this.rbt1 );
			this.Controls.Add( this.rbtIncidencia );
			this.Controls.Add( this.txbnumContador );
			this.Controls.Add( this.rbtBuscarContador );
			this.Controls.Add( this.labInfo );
			this.Controls.Add( this.tnbM3 );
			this.Controls.Add( this.rbtBigIncSub );
			this.Controls.Add( this.rbtSmallIncSub );
			this.Controls.Add( this.rbtSmallIncAdd );
			this.Controls.Add( this.rbtBigIncAdd );
			this.Controls.Add( this.labNumContador );
			this.Controls.Add( this.label1 );
			this.Controls.Add( this.labNextContador );
			this.Controls.Add( this.labRuta );
			this.Controls.Add( this.labDireccion );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.Name = "MedirForm";
			this.Text = "MedirForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.GotFocus += new System.EventHandler( this.MedirForm_GotFocus );
			FormManager.RaiseGotFocusOnShow(this, this.MedirForm_GotFocus);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler( this.MedirForm_KeyUp );
			this.ResumeLayout( false );

		}

		#endregion
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label labDireccion;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.Label labRuta;
		private System.Windows.Forms.Label labNextContador;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labNumContador;
		private Utils.RoundButton rbtBigIncAdd;
		private Utils.RoundButton rbtSmallIncAdd;
		private Utils.RoundButton rbtSmallIncSub;
		private Utils.RoundButton rbtBigIncSub;
		private Utils.TextNumericBox tnbM3;
		private System.Windows.Forms.Label labInfo;
		private ValvaTix.PDA.Utils.RoundButton rbtBuscarContador;
		private ValvaTix.PDA.Utils.TextNumericBox txbnumContador;
		private ValvaTix.PDA.Utils.RoundButton rbtIncidencia;
		private ValvaTix.PDA.Utils.RoundButton rbt1;
		private ValvaTix.PDA.Utils.RoundButton rbt2;
		private ValvaTix.PDA.Utils.TextNumericBox tnbAnterior;
	}
}
