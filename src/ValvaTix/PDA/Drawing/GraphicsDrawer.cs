using System.Drawing;
using System.Windows.Forms;
using ElleRa.Utils.Misc;
using System.Drawing.Imaging;

namespace ValvaTix.PDA.Drawing
{
    public enum DrawElementPosition {Right, Left, Center}

    public static class GraphicsDrawer
    {
        /// <summary>
        /// Pure green is the colour the image overloads can be given to skip as transparent.
        /// </summary>
        static public readonly Color KeyColor = Color.FromArgb(0, 255, 0);
        /// <summary>
        /// Lower limit for shrinking text; below this size, text is truncated instead.
        /// </summary>
        static public float MinimumFontSize = 7F;
        public const int FormWidth = 240;
        public const int FormHeight = 320;
        /// <summary>
        /// Full 240 x 320 area at the origin, built from FormWidth and FormHeight.
        /// </summary>
        public static readonly Rectangle FillRectangle = new Rectangle(0, 0, FormWidth, FormHeight);
        #region Dibujo de formas o rectas

        public static void DrawEllipse(Graphics graphics, Rectangle rectangle, Color color)
        {
            // Creo el objeto pluma con el que voy a pintar
            Pen pen = new Pen(color);
            //Dibujo la elipse
            graphics.DrawEllipse(pen, rectangle);
            pen.Dispose();
        }
        public static void DrawEllipse(Graphics graphics, Rectangle rectangle, Color color, int width)
        {
            // Creo el objeto pluma con el que voy a pintar
            Pen pen = new Pen(color, width);
            //Dibujo la elipse
            graphics.DrawEllipse(pen, rectangle);
            pen.Dispose();
        }
        public static void DrawFillEllipse(Graphics graphics, Rectangle rectangle, Color color)
        {
            // Creo el objeto pincel con el que voy a rellenar
            Brush brush = new SolidBrush(color);
            //Relleno la elipse
            graphics.FillEllipse(brush, rectangle);
            brush.Dispose();
        }
        /// <summary>
        /// Takes two corners rather than a size; the width and height are x2 - x1 and y2 - y1.
        /// </summary>
        public static void DrawFillRectangle(Graphics graphics, int x1, int y1, int x2, int y2, Color color)
        {
            // Creo el objeto pincel con el que voy a rellenar
            Brush brush = new SolidBrush(color);
            //Relleno el rectangulo
            graphics.FillRectangle(brush, x1, y1, x2-x1, y2-y1);
            brush.Dispose();
        }
        public static void DrawFillRectangle(Graphics graphics, Rectangle rectangle, Color color)
        {
            // Creo el objeto pincel con el que voy a rellenar
            Brush brush = new SolidBrush(color);
            //Relleno el rectangulo
            graphics.FillRectangle(brush, rectangle);
            brush.Dispose();
        }
        /// <summary>
        /// Outlines the box with four one-pixel lines through the given corners.
        /// </summary>
        public static void DrawBox(Graphics graphics, int x1, int y1, int x2, int y2, Color color)
        {
            //Dibujo la recta horizontal superior
            GraphicsDrawer.DrawLine(graphics, x1, y1, x2, y1, color);
            //Dibujo la recta vertical izquierda
            GraphicsDrawer.DrawLine(graphics, x1, y1, x1, y2, color);
            //Dibujo la recta vertical derecha
            GraphicsDrawer.DrawLine(graphics, x2, y1, x2, y2, color);
            //Dibujo la recta horizontal inferior
            GraphicsDrawer.DrawLine(graphics, x1, y2, x2, y2, color);
        }
        public static void DrawBox(Graphics graphics, int x1, int y1, int x2, int y2, Color color, int width)
        {
            // The pen is centred on the line, so each edge is moved in by half the width to keep
            // the thick border inside x1..x2 and y1..y2. Example: width 4 moves each edge by 2
            // pixels.
            x1 += width/2; y1 += width/2;
            x2 -= width/2; y2 -= width/2;
            //Dibujo la recta horizontal superior
            GraphicsDrawer.DrawLine(graphics, x1, y1, x2, y1, color, width);
            //Dibujo la recta vertical izquierda
            GraphicsDrawer.DrawLine(graphics, x1, y1, x1, y2, color, width);
            //Dibujo la recta vertical derecha
            GraphicsDrawer.DrawLine(graphics, x2, y1, x2, y2, color, width);
            //Dibujo la recta horizontal inferior
            GraphicsDrawer.DrawLine(graphics, x1, y2, x2, y2, color, width);
        }
        public static void DrawBox(Graphics graphics, Rectangle rectangle, Color color, int width)
        {
            int x1 = rectangle.X;
            int y1 = rectangle.Y;
            // The right and bottom edges are drawn at X + Width and Y + Height, one pixel beyond
            // the last pixel a fill of the same rectangle covers.
            int x2 = x1 + rectangle.Width;
            int y2 = y1 + rectangle.Height;
            // Same inward move by half the pen width as the coordinate overload, so the border
            // stays inside the rectangle.
            x1 += width/2; y1 += width/2;
            x2 -= width/2; y2 -= width/2;
            //Dibujo la recta horizontal superior
            GraphicsDrawer.DrawLine(graphics, x1, y1, x2, y1, color, width);
            //Dibujo la recta vertical izquierda
            GraphicsDrawer.DrawLine(graphics, x1, y1, x1, y2, color, width);
            //Dibujo la recta vertical derecha
            GraphicsDrawer.DrawLine(graphics, x2, y1, x2, y2, color, width);
            //Dibujo la recta horizontal inferior
            GraphicsDrawer.DrawLine(graphics, x1, y2, x2, y2, color, width);
        }
        public static void DrawBox(Graphics graphics, Rectangle rectangle, Color color)
        {
            int x1 = rectangle.X;
            int y1 = rectangle.Y;
            int x2 = x1 + rectangle.Width;
            int y2 = y1 + rectangle.Height;
            //Dibujo la recta horizontal superior
            GraphicsDrawer.DrawLine(graphics, x1, y1, x2, y1, color);
            //Dibujo la recta vertical izquierda
            GraphicsDrawer.DrawLine(graphics, x1, y1, x1, y2, color);
            //Dibujo la recta vertical derecha
            GraphicsDrawer.DrawLine(graphics, x2, y1, x2, y2, color);
            //Dibujo la recta horizontal inferior
            GraphicsDrawer.DrawLine(graphics, x1, y2, x2, y2, color);
        }
        public static void DrawLine(Graphics graphics, int x1, int y1, int x2, int y2, Color color)
        {
            // Creo el objeto pluma con el que voy a pintar
            Pen pen = new Pen(color);
            //Dibujo la recta
            graphics.DrawLine(pen, x1, y1, x2, y2);
            pen.Dispose();
        }
        public static void DrawLine(Graphics graphics, int x1, int y1, int x2, int y2, Color color, int width)
        {
            // Creo el objeto pluma con el que voy a pintar
            Pen pen = new Pen(color, width);
            //Dibujo la recta
            graphics.DrawLine(pen, x1, y1, x2, y2);
            pen.Dispose();
        }
        #endregion
        #region Operaciones con texto
        public static void DrawString(string s, Graphics graphics, int x1, int y1, Color color, Font font)
        {
            // With no font given, Arial 10 bold is used.
            if (font == null)
                font = new Font("Arial", 10, FontStyle.Bold);
            // Creo el objeto pincel con el que voy a pintar; the device's colours have no alpha, so
            // an unset colour (Color.Empty) draws black there, as here.
            Brush brush = new SolidBrush(Color.FromArgb(255, color));
            SizeF size;
            int left, top;
            size = graphics.MeasureString(s, font);
            // (x1, y1) is the centre of the text, so half the measured size is taken off each
            // axis.
            left = x1 - (int)(size.Width / 2);
            top = y1 - (int)(size.Height / 2);
            //Dibujo el texto
            graphics.DrawString(s, font, brush, left, top);
            brush.Dispose();
        }
        /// <summary>
        /// Centres the text on (x1, y1) like the plain overload, first shrinking the font so the
        /// text fits in pixelsWidth, or truncating it when the needed size falls below
        /// MinimumFontSize.
        /// </summary>
        public static void DrawString(string s, Graphics graphics, int x1, int y1, Color color, Font font, int pixelsWidth)
        {
            if (font == null)
                font = new Font("Arial", 10, FontStyle.Bold);

            // Redimesiono la fuente si es necesario
            SizeF size;
            size = graphics.MeasureString(s, font);
            if (size.Width > pixelsWidth)
            {
                // Scales the size by the overflow ratio. Example: text of 200 px at size 10 with a
                // 150 px limit gives 150 / 200 * 10 = 7.5, which is at least MinimumFontSize, so
                // the font is rebuilt at 7.5 instead of cutting text.
                float fittedSize = pixelsWidth / size.Width * font.Size;
                // Si el tamaño de la fuente redimensionada es muy pequeña
                // mantengo la fuente y trunco la cadena
                if (fittedSize < GraphicsDrawer.MinimumFontSize)
                {
                    font = new Font(font.Name, GraphicsDrawer.MinimumFontSize, font.Style);
                    size = graphics.MeasureString(s, font);
                    // At MinimumFontSize the text is cut to the characters that fit, taken from
                    // the average glyph width. Example: 60 chars measuring 240 px give 4 px each,
                    // so a 100 px width keeps the first 25 characters. An empty string is not
                    // shrunk, since its measured width is never above the limit.
                    float pixelesPorCaracter = size.Width / (float)s.Length;
                    int longitud = (int)((float)pixelsWidth / pixelesPorCaracter);
                    s = s.Substring(0, (longitud <= s.Length) ? longitud : s.Length);
                }
                else
                {
                    font = new Font(font.Name, fittedSize, font.Style);
                }
            }
            //Dibujo el texto
            GraphicsDrawer.DrawString(s, graphics, x1, y1, color, font);
        }
        public static void DrawString(string s, Graphics graphics, int x1, int y1, Color color, Font font, DrawElementPosition position)
        {
            if (font == null)
                font = new Font("Arial", 10, FontStyle.Bold);
            // Creo el objeto pincel con el que voy a pintar (opaque, as in the overload above)
            Brush brush = new SolidBrush(Color.FromArgb(255, color));
            int left = x1, top;
            SizeF size;
            size = graphics.MeasureString(s, font);
            top = y1 - (int)(size.Height / 2);
            // Position names where the text sits relative to x1: Left ends the text at x1, Right
            // starts it at x1, Center straddles it. Vertically it is always centred on y1.
            if (position == DrawElementPosition.Center)
            {
                left = x1 - (int)(size.Width / 2);
            }
            else if (position == DrawElementPosition.Left)
            {
                left = x1 - (int)(size.Width);
            }
            else if (position == DrawElementPosition.Right)
            {
                left = x1;
            }
            //Dibujo el texto
            graphics.DrawString(s, font, brush, left, top);
            brush.Dispose();
        }
        /// <summary>
        /// Same fitting rule as the centred overload, then places the text with the given position.
        /// A null string draws nothing.
        /// </summary>
        public static void DrawString(string s, Graphics graphics, int x1, int y1, Color color, Font font, DrawElementPosition position, int pixelsWidth)
        {

            if (s == null || s.Length < 0)
                return;

            if (font == null)
                font = new Font("Arial", 10, FontStyle.Bold);


            // Redimesiono la fuente si es necesario
            SizeF size;
            size = graphics.MeasureString(s, font);
            if (size.Width > pixelsWidth)
            {
                float fittedSize = pixelsWidth / size.Width * font.Size;
                // Si el tamaño de la fuente redimensionada es muy pequeña
                // mantengo la fuente y trunco la cadena
                if (fittedSize < GraphicsDrawer.MinimumFontSize)
                {
                    font = new Font(font.Name, GraphicsDrawer.MinimumFontSize, font.Style);
                    size = graphics.MeasureString(s, font);
                    float pixelesPorCaracter = size.Width / (float)s.Length;
                    int longitud = (int)((float)pixelsWidth / pixelesPorCaracter);
                    s = s.Substring(0, (longitud <= s.Length) ? longitud : s.Length);
                }
                else
                {
                    font = new Font(font.Name, fittedSize, font.Style);
                }
            }
            //Dibujo el texto
            GraphicsDrawer.DrawString(s, graphics, x1, y1, color, font, position);
        }

        /// <summary>
        /// Esta función permite predecir el tamaño de un texto adaptando la fuente
        /// (o truncando el texto) para que quepa en el ancho en pixeles
        /// señalado por <paramref name="w"/>.
        /// </summary>
        public static SizeF MeasureAdaptedString(Graphics g, string s, Font f, int w)
        {
            // Verify parameters
            if (s == null || f == null || g == null)
                return new SizeF(0, 0);

            // Redimesiono la fuente si es necesario
            SizeF size;
            size = g.MeasureString(s, f);
            if (size.Width > w)
            {
                float fittedSize = w / size.Width * f.Size;
                // Si el tamaño de la fuente redimensionada es muy pequeña
                // mantengo la fuente y trunco la cadena
                if (fittedSize < GraphicsDrawer.MinimumFontSize)
                {
                    f = new Font(f.Name, GraphicsDrawer.MinimumFontSize, f.Style);
                    size = g.MeasureString(s, f);
                    float pixelesPorCaracter = size.Width / (float)s.Length;
                    int longitud = (int)((float)w / pixelesPorCaracter);
                    s = s.Substring(0, (longitud <= s.Length) ? longitud : s.Length);
                }
                else
                {
                    f = new Font(f.Name, fittedSize, f.Style);
                }
            }
            // Measures again with the final font and string, because the size taken earlier
            // belongs to the unadapted text.
            return g.MeasureString(s, f);
        }

        #endregion
        #region Dibujo de imagenes
        /// <summary>
        /// Draws the image vertically centred on y1 at its own size, without a transparent colour;
        /// x1 is taken as for text (Left ends the image at x1, Right starts it there).
        /// </summary>
        public static void DrawImage(Image image, Graphics graphics, int x1, int y1, DrawElementPosition position)
        {
            if (image == null)
                return;

            int left = x1;
            int top = y1 - image.Height / 2;
            if (position == DrawElementPosition.Center)
            {
                left = x1 - image.Width / 2;
            }
            else if (position == DrawElementPosition.Left)
            {
                left = x1 - image.Width;
            }
            else if (position == DrawElementPosition.Right)
            {
                left = x1;
            }

            // Construyo el rectangulo
            Rectangle rectSrc = new Rectangle(0, 0, image.Width, image.Height);
            Rectangle rectDst = new Rectangle(left, top, image.Width, image.Height);
            graphics.DrawImage(image, rectDst, rectSrc, GraphicsUnit.Pixel);
        }
        /// <summary>
        /// Like the overload above, but pixels of keyColor are not drawn. The key is set as both
        /// the low and high end of the range, so only that exact colour is skipped.
        /// </summary>
        public static void DrawImage(Image image, Graphics graphics, int x1, int y1, DrawElementPosition position, Color keyColor)
        {
            if (image == null)
                return;

            int left = x1;
            int top = y1 - image.Height / 2;
            if (position == DrawElementPosition.Center)
            {
                left = x1 - image.Width / 2;
            }
            else if (position == DrawElementPosition.Left)
            {
                left = x1 - image.Width;
            }
            else if (position == DrawElementPosition.Right)
            {
                left = x1;
            }

            // Construyo el rectangulo
            Rectangle rectDst = new Rectangle(left, top, image.Width, image.Height);
            // A fresh attribute set per call keeps the colour key from spreading to other draws.
            ImageAttributes imageAttr = new ImageAttributes();
            imageAttr.SetColorKey(keyColor, keyColor);
            graphics.DrawImage(image, rectDst, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttr);
            imageAttr.Dispose();

        }

        public static void DrawImage(Image image, Graphics graphics, Rectangle rectDst, Color keyColor)
        {
            if (image == null)
                return;

            ImageAttributes imageAttr = new ImageAttributes();
            imageAttr.SetColorKey(keyColor, keyColor);
            graphics.DrawImage(image, rectDst, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttr);
            imageAttr.Dispose();
        }
        /// <summary>
        /// Copies only the rectSrc part of the image into rectDst, skipping keyColor pixels.
        /// </summary>
        public static void DrawImage(Image image, Graphics graphics, Rectangle rectDst, Rectangle rectSrc, Color keyColor)
        {
            if (image == null)
                return;
            ImageAttributes imageAttr = new ImageAttributes();
            imageAttr.SetColorKey(keyColor, keyColor);
            graphics.DrawImage(image, rectDst, rectSrc.X, rectSrc.Y, rectSrc.Width, rectSrc.Height, GraphicsUnit.Pixel, imageAttr);
            imageAttr.Dispose();
        }

        /// <summary>
        /// Loads the file from the images folder beside the assembly. Any failure, such as a
        /// missing file or bad format, gives null; the DrawImage overloads draw nothing for a null
        /// image.
        /// </summary>
        public static Image OpenImage(string fileName)
        {
            try
            {
                return new Bitmap(ImageDir + fileName);
            }
            catch
            {
                return null;
            }
        }

        static string ImageDir
        {
            get
            {
                // The path is joined by plain concatenation, so AssemblyDirectory has to end with
                // a separator.
                return Misc.AssemblyDirectory + "images" + System.IO.Path.DirectorySeparatorChar;
            }
        }
        
        #endregion

        // Esta funcion ofssetea la región repintada de la forma igual
        // al valor enviado
        public static void OffsetClipRectangle(System.Windows.Forms.Form f, ref Rectangle r)
        {
            r.Offset(-r.X, -r.Y);
            r.Inflate(f.Width - r.Width, f.Height - r.Height);
        }

        //Esta funcion retorna la Rectangle que representa el area grafica
        //que es ocupada por un determinado control
        public static Rectangle PickClipRectangle(System.Windows.Forms.Control cntrl)
        {
            // Gives the control's bounds in its parent's coordinates, as taken from Location.
            Rectangle r = new Rectangle();
            r.X = cntrl.Location.X;
            r.Y = cntrl.Location.Y;
            r.Width = cntrl.Width;
            r.Height = cntrl.Height;
            return r;

        }

        // Esta función convierte la ventana indicada en una ventana full screen
        // dejando el menú visible.
        public static void SetToFullScreenWithMenu(System.Windows.Forms.Form form)
        {
            // Pongo la ventana en estado full screen
            form.WindowState = System.Windows.Forms.FormWindowState.Maximized;

            // Quito el título de la ventana 
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

            //Quito los controles de control sobre la ventana, por que perdemos espacio
            form.ControlBox = false;

            // Without a window manager Maximized leaves the form where it opens: it takes the
            // device's screen itself.
            form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            form.Bounds = FillRectangle;
        }
        // Esta función convierte la ventana indicada en una ventana full screen
        // ocultando el menú.
        public static void SetToFullScreen(System.Windows.Forms.Form form)
        {
            // Pongo la ventana en estado full screen
            GraphicsDrawer.SetToFullScreenWithMenu(form);
            form.Menu = null;
        }
    }
}
