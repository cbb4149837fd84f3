using System.Drawing;
using System.Windows.Forms;
using ValvaTix.PDA.Drawing;

namespace ValvaTix.PDA.Interface
{
	/// <summary>
	/// Full-screen backdrop shown between one form and the next (FormManager.HideForm) and behind
	/// the loading form at startup. It is built before the ImageManager exists, so the back image
	/// is looked up only when painting; with no image the plain form colour is painted.
	/// </summary>
	public class BackgroundWall : Form, IBackImaged
	{
		#region Metodos

		/// <summary>
		/// Constructor
		/// </summary>
		public BackgroundWall()
		{
			InitializeComponent();
			GraphicsDrawer.SetToFullScreenWithMenu(this);
		}

		/// <summary>
		/// Creacion del formulario
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BackgroundWall
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.White;
			this.ClientSize = new Size(240, 320);
			this.ControlBox = false;
			this.Name = "BackgroundWall";
			this.Text = "ValvaTix";
			this.ResumeLayout(false);
		}

		#endregion
		#region Eventos...

		/// <summary>
		/// Back image of the other forms, or null while the ImageManager does not exist yet.
		/// </summary>
		public Image BackImage
		{
			get { return Program.ManagerImage != null ? Program.ManagerImage.SelectBack : null; }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Image backImage = this.BackImage;
			if (backImage != null)
				GraphicsDrawer.DrawImage(backImage, e.Graphics, GraphicsDrawer.FillRectangle, GraphicsDrawer.KeyColor);
			else
				base.OnPaintBackground(e);
		}

		#endregion
	}
}
