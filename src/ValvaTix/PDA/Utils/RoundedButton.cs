/*
 * Draws a custom button either as a rounded box made of an outline, corner squares, corner
 * ellipses and two crossing fill rectangles, or as a stretched background image chosen by the
 * enabled and pressed state. An optional icon and text are then centred over it. A click sets a
 * pressed flag, repaints, waits 100 ms and repaints again before the base Click is raised. With
 * EmptyBackground set, the background is copied from a parent implementing IBackImaged.
 * RoundButtonMultiState steps through a list of texts on each click and reports the new index
 * through StateChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ValvaTix.PDA.Drawing;
using ValvaTix.PDA.Interface;

namespace ValvaTix.PDA.Utils
{
	public class RoundButton : Control
	{		
		#region atributos
		private Color lineColor;
		private Color textColor;
		private int lineWidth;
		private Image imageToShow;
		private Image backImage;
		/// <summary>
		/// Optional; when null, a pressed enabled button keeps showing backImage.
		/// </summary>
		private Image clickBackImage = null;
		private Image disabledImage;
		/// <summary>
		/// True only while OnClick's first Refresh runs; the image branch of OnPaint also clears it
		/// after drawing.
		/// </summary>
		private bool clicked = false;
		private Color keyColor;
		/// <summary>
		/// When true, OnPaintBackground skips the BackColor fill and paints the parent's image
		/// instead.
		/// </summary>
		private bool emptyBackground = false;
		#endregion

		#region propiedades
		public override string Text 
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Text is drawn in OnPaint, so a new text needs a repaint; the other setters do
				// not invalidate and show on the next paint.
				Invalidate();
			}
		}

		public Color LineColor
		{
			get
			{
				return lineColor;
			}
			set
			{
				lineColor = value;
			}
		}

		public Color TextColor
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
			}
		}

		public int LineWidth
		{
			get
			{
				return lineWidth;
			}
			set
			{
				// Clamped to 0..10, so 15 becomes 10 and -3 becomes 0; OnPaint uses half of it as
				// the offset of the corner ellipses.
				if(value < 0)
				{
					value = 0;
				}
				else if(value > 10)
				{
					value = 10;
				}
                lineWidth = value;
			}
		}

		public Image ImageToShow
		{
			get
			{
				return imageToShow;
			}
			set
			{
				imageToShow = value;
			}
		}

		public Image BackImage
		{
			get
			{
				return backImage;
			}
			set
			{
				backImage = value;
			}
		}

		public Image ClickBackImage
		{
			get
			{
				return clickBackImage;
			}
			set
			{
				clickBackImage = value;
			}
		}

		public Image DisabledImage
		{
			get
			{
				return disabledImage;
			}
			set
			{
				disabledImage = value;
			}
		}

		public Color KeyColor
		{
			get
			{
				return keyColor;
			}
			set
			{
				keyColor = value;
			}
		}

		public bool EmptyBackground
		{
			get
			{
				return emptyBackground;
			}
			set
			{
				emptyBackground = value;
			}
		}
		#endregion

		#region constructor
		public RoundButton()
		{			
			// BackColor fills the corner squares outside the rounding, and the whole control when
			// EmptyBackground is false.
			this.BackColor = Color.Empty;
			this.keyColor = GraphicsDrawer.KeyColor;
			// As on the device, a tap leaves the focus where the screen put it, and keys are not
			// taken to move the focus between buttons.
			this.SetStyle(ControlStyles.Selectable, false);
		}
		#endregion

		#region eventos
		protected override void OnClick(System.EventArgs e)
		{			
			// The pressed look is shown synchronously: Refresh paints at once with the flag set,
			// the sleep keeps it on screen, and the second Refresh restores the normal look before
			// Click handlers run.
			this.clicked = true;
			this.Refresh();
			System.Threading.Thread.Sleep(100);
			this.clicked = false;
			this.Refresh();
			base.OnClick (e);		
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			//pintar el contorno de un boton redondeado, pintar el texto sobre el boton y pintar una imagen sobre el boton
			//el boton debe ser suficcientemente grande como para que pueda hacerse un corte limpio de la redondez, es decir
			//.. el boton debe tener al menos cinco pixeles de ancho y de alto, si no, no se pinta
			bool bigEnough = true;
			Graphics grf;

			if(e.Graphics != null)
				grf = e.Graphics;
			else
				grf = this.CreateGraphics();
            
			// Half the line width, e.g. a width of 5 gives 2, used to pull the corner ellipses
			// inward.
			int offset = lineWidth / 2;

			int h = this.Size.Height;
			int w = this.Size.Width;

			// The rounding is a fifth of each side: a 100x40 button gets 20x8 corner squares and
			// 40x16 corner ellipses.
			int boxWidthQuad = w / 5;
			int boxHeightQuad = h / 5;
			int middleW = w / 2;
			int middleH = h / 2;

			if(h < 5 || w < 5)
				bigEnough = false;

			if(!bigEnough)
			{
				base.OnPaint(e);
				return;
			}

			Rectangle rectDraw = new Rectangle();
            
			// Layers are painted in order, each over the last: outline box, BackColor corner
			// squares, ForeColor corner ellipses with outline, then a ForeColor cross that hides
			// the ellipses' inner edges.
			if(backImage == null)
			{
				//dibuja la cajita
				GraphicsDrawer.DrawBox(grf, 0, 0, w, h, LineColor, lineWidth);

				//rellena las porciones de la caja que son color de fondo
				//   12...21
				//  132...231
				// 102...201
				//  11...22
				rectDraw.X = 0;
				rectDraw.Y = 0;
				rectDraw.Width = boxWidthQuad;
				rectDraw.Height = boxHeightQuad;
				GraphicsDrawer.DrawFillRectangle(grf, rectDraw, this.BackColor);
				rectDraw.X = w - boxWidthQuad;
				rectDraw.Y = 0;
				GraphicsDrawer.DrawFillRectangle(grf, rectDraw, this.BackColor);
				rectDraw.X = 0;
				rectDraw.Y = h - boxHeightQuad;
				GraphicsDrawer.DrawFillRectangle(grf, rectDraw, this.BackColor);
				rectDraw.X = w - boxWidthQuad;
				rectDraw.Y = h - boxHeightQuad;
				GraphicsDrawer.DrawFillRectangle(grf, rectDraw, this.BackColor);
        

				//pinta las circunferencias del otro color
				rectDraw.X = offset - 1;
				rectDraw.Y = offset - 1;
				rectDraw.Width = 2 * boxWidthQuad;
				rectDraw.Height = 2 * boxHeightQuad;
				GraphicsDrawer.DrawFillEllipse(grf, rectDraw, this.ForeColor);
				GraphicsDrawer.DrawEllipse(grf, rectDraw, this.LineColor, this.lineWidth);
				// With w 100 and lineWidth 4, offset is 2 and x is 100 - 40 - 2 - 1 = 57, so the
				// right ellipse spans 57..97 while the left one spans 1..41.
				rectDraw.X = w - boxWidthQuad * 2 - offset - 1;
				rectDraw.Y = offset - 1;
				GraphicsDrawer.DrawFillEllipse(grf, rectDraw, this.ForeColor);
				GraphicsDrawer.DrawEllipse(grf, rectDraw, this.LineColor, this.lineWidth);
				rectDraw.X = offset - 1;
				rectDraw.Y = (h - boxHeightQuad * 2) - offset - 1;
				GraphicsDrawer.DrawFillEllipse(grf, rectDraw, this.ForeColor);
				GraphicsDrawer.DrawEllipse(grf, rectDraw, this.LineColor, this.lineWidth);
				rectDraw.X = w - boxWidthQuad * 2 - offset - 1;
				rectDraw.Y = (h - boxHeightQuad * 2) - offset - 1;
				GraphicsDrawer.DrawFillEllipse(grf, rectDraw, this.ForeColor);
				GraphicsDrawer.DrawEllipse(grf, rectDraw, this.LineColor, this.lineWidth);

				//pinta la parte media del boton
				rectDraw.X = this.lineWidth;
				rectDraw.Y = boxHeightQuad;
				rectDraw.Width = w - this.lineWidth * 2;
				rectDraw.Height = (h - boxHeightQuad * 2) - offset * 2;
				GraphicsDrawer.DrawFillRectangle(grf, rectDraw, this.ForeColor);

				// The vertical band spans between the corner squares and keeps the outline at top
				// and bottom.
				rectDraw.X = boxWidthQuad;
				rectDraw.Y = this.lineWidth;
				rectDraw.Width = (w - boxWidthQuad * 2) - 1;
				rectDraw.Height = h - this.lineWidth * 2;
				GraphicsDrawer.DrawFillRectangle(grf, rectDraw, this.ForeColor);
			}
			else
			{
				//pintar una imagen de fondo
				rectDraw.X = 0;
				rectDraw.Y = 0;
				rectDraw.Width = w;
				rectDraw.Height = h;
				// A disabled button always draws disabledImage; an enabled one uses clickBackImage
				// only while pressed and one is set.
				if(this.Enabled)
				{
					Image image;
					if(this.clicked && this.clickBackImage != null)
						image = this.clickBackImage;
					else
						image = this.backImage; 
					if(image != null)
						GraphicsDrawer.DrawImage(image, grf, rectDraw, this.keyColor);
					// The flag is used up by this paint, so a later repaint shows backImage again.
					if(this.clicked)
						this.clicked = false;
				}
				else
					GraphicsDrawer.DrawImage(this.disabledImage, grf, rectDraw, this.keyColor);
			}
			
			//dependiendo de las caracteristicas del boton, le pintamos la imagen y/o el texto
			int imWidth = 0;
			int imHeight = 0;
			int imageTextGap = 0;
			int totalWidth = 0;
			int totalHeight = 0;
			int textWidth = 0;
			int textHeight = 0;			

			if(this.imageToShow != null)
			{
				// The 10-pixel gap between icon and text applies only when an icon is set.
				imageTextGap = 10;

				imWidth = this.imageToShow.Width;
				imHeight = this.imageToShow.Height;
				// The icon is capped at 90% of the inner size: with w 100 and lineWidth 4 the
				// limit is 92 * 0.9 = 82.8, truncated to 82.
				if(imWidth > ((w - this.lineWidth * 2) * 0.9))
				{
					imWidth = (int)((w - this.lineWidth * 2) * 0.9);
				}
				if(imHeight > ((h - this.lineWidth * 2) * 0.9))
				{
					imHeight = (int)((h - this.lineWidth * 2) * 0.9);
				}
			}

			if(this.Text != null && this.Text.Length > 0)
			{
				// Text is measured against 95% of the width left beside the icon: width 100 and
				// icon 32 give 64.
				SizeF tam = GraphicsDrawer.MeasureAdaptedString(grf, this.Text, this.Font, (int)((this.Width - imWidth) * 0.95 ));
				textWidth = (int)tam.Width;
				textHeight = (int)tam.Height;
			}

			totalWidth = imWidth + textWidth + imageTextGap;
			totalHeight = imHeight > textHeight ? imHeight : textHeight;

			int x = 0;
			int y = 0;

			// The icon, gap and text are centred as one block: icon 32, gap 10 and text 40 give
			// 82, so x = 50 - 41 = 9.
			x = middleW - totalWidth / 2;
			y = middleH - totalHeight / 2;
			if(this.imageToShow != null)
			{
				rectDraw.X = x;
				rectDraw.Y = y;
				rectDraw.Width = imWidth;
				rectDraw.Height = imHeight;
				GraphicsDrawer.DrawImage(this.ImageToShow, grf, rectDraw, keyColor);
			}
			// x moves past the icon and gap so the text starts right after them.
			x += imageTextGap + imWidth;
			if(this.Text != null && this.Text.Length > 0)
			{
				if(this.imageToShow != null)
				{
					// With an icon, the text is anchored at x using Right; without one, it is
					// drawn at the centre point using Center.
					GraphicsDrawer.DrawString(this.Text, grf, x, middleH, TextColor, this.Font, 
						DrawElementPosition.Right, (int)((this.Width - imWidth) * 0.95));
				}
				else
				{
					GraphicsDrawer.DrawString(this.Text, grf, middleW, middleH, this.textColor, this.Font, 
						DrawElementPosition.Center, (int)((this.Width - imWidth) * 0.95));
				}
			}
			 
			base.OnPaint (e);
		}
		
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics grf = e.Graphics;
			if(!emptyBackground)
			{
				//el boton tiene fondo solido				
				Rectangle clip = new Rectangle();
				clip.X = 0;
				clip.Y = 0;
				clip.Width = this.Width;
				clip.Height = this.Height;
				GraphicsDrawer.DrawFillRectangle(grf, clip, this.BackColor);
			}
			else
			{
				//buscamos un padre que este forrado
				Control parent = this.Parent;
				// Nothing is painted when the parent is not IBackImaged or has no image.
				if(parent != null && parent is IBackImaged)
				{
					IBackImaged backImaged = parent as IBackImaged;
					if(backImaged.BackImage != null)
					{
						Rectangle regionToDraw = new Rectangle(0, 0, this.Width, this.Height);

						// DrawImage receives the button's own area and the rectangle
						// PickClipRectangle returns for this control.
						Rectangle clip = GraphicsDrawer.PickClipRectangle(this);
						GraphicsDrawer.DrawImage(backImaged.BackImage, grf, regionToDraw, clip, GraphicsDrawer.KeyColor);
					}
				}
			}
		}
		#endregion
	}
	public class RoundButtonMultiState : RoundButton
	{
		#region atributos
		/// <summary>
		/// Backing field for StateChanged, filled by the explicit add and remove accessors.
		/// </summary>
		event StateChangedDelegate stateChanged;
		private string[] stateTexts = { "--"};
		private int state = 0;
		#endregion

		#region propiedades
		public string[] StateTexts
		{
			get
			{
				return stateTexts;
			}
			// Rejects null and empty arrays, then resets to state 0 and shows the first text.
			set
			{
				if(value == null)
					throw new ArgumentNullException("stateTexts");

				if(value.Length <= 0)
					throw new ArgumentException("stateTexts must have at least one string");
				stateTexts = value;
				state = 0;
				Text = stateTexts[0];
			}
		}
		
		public int State
		{
			get
			{
				return state;
			}
			set
			{
				// The matching text is assigned through Text, which also repaints.
				state = value;
				if(stateTexts != null && stateTexts.Length > 0)
					Text = stateTexts[state];
			}
		}
		#endregion

		#region eventos
		/// <summary>
		/// One args instance is reused for every raise, with its State overwritten just before each
		/// call.
		/// </summary>
		private MultiStatesStateChanged defaultEventArgs = new MultiStatesStateChanged(0);

		protected override void OnClick(System.EventArgs e)
		{
			// The incremented index is passed through IntModule with the number of texts before it
			// is used to index stateTexts.
			state++;
			state = ElleRa.Utils.Misc.Misc.IntModule(state, stateTexts.Length);
			Text = stateTexts[state];
			// Text is set first so the pressed repaints show the new text; StateChanged fires only
			// after the base click and Click handlers.
			base.OnClick (e);

			//invocar stateChanged
			if(stateChanged != null)
			{
				defaultEventArgs.State = this.state;
				stateChanged(this, defaultEventArgs);
			}
		}

		public event StateChangedDelegate StateChanged
		{
			add
			{
				stateChanged = (StateChangedDelegate)Delegate.Combine(stateChanged, value);
			}
			remove
			{
				stateChanged = (StateChangedDelegate)Delegate.Remove(stateChanged, value);
			}
		}		
		#endregion
		#region constructor
		public RoundButtonMultiState()
		{
			// Restores the single default text, so a fresh button shows index 0 only after
			// StateTexts is assigned.
			stateTexts = new string[] {"--"};
		}
		#endregion
	}
}
