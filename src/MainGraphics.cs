/*
 * Builds GDI+ bitmaps for chat-style messages, flowchart shapes and bordered boxes. The chat
 * builders wrap the text to a unit width with SmartString, measure it, and put a caption (plus a
 * bubble polygon or marker) into a Vector.Drawing, which renders the bitmap. CreateShape wraps a
 * caption, shrinks the font with FindFontThatFitsShape until the shape fits, and centres the
 * rendered shape on a background canvas. The CreateBox overloads fill a rectangle and draw full or
 * partial borders through DrawBorder. ImageList is a typed view over a named list that holds
 * images.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Flowgorithm
{
    static class MainGraphics
    {


        /// <summary>
        /// The rectangle starts at the caption origin, so the bubble outline is drawn just outside
        /// it. The tail points left on the top line, from (-1,-1) out to (-2,0) and back in at
        /// (-1,1). The polygon spans from x=-2 to Right+1, which is 3 units wider than the text, so
        /// 3 units are taken off the wrap width.
        /// </summary>
        public static Bitmap CreateChatBubbleLeft(string text, Stm.TextDirection direction, Font font, Flowchart.Style style, Vector.TextFormat format, int maxWidthPixels)
        {

            Vector.Drawing drawing = new Vector.Drawing(font);
            Vector.Polygon polygon = new Vector.Polygon(style.FillColor, style.BorderColor);
            Stm.SmartString ss = new Stm.SmartString();

            drawing.UnitsPerChar = 2;

            // Example: if PixelsToUnits gives 40 units, the text wraps at 37 units, leaving room
            // for the 2-unit tail on the left and the 1-unit border on the right.
            int maxUnitWidth = drawing.PixelsToUnits(maxWidthPixels) - 3;
            ss.Text = text;
            ss.UseFields = false;
            string wrapped = ss.ToWrapped(maxUnitWidth, drawing.UnitsPerChar, drawing.Font, direction);
            Size size = drawing.MeasureUnits(wrapped, 4);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            Vector.Caption caption = new Vector.Caption(wrapped, rect, style.TextColor, style.FillColor, format);

            polygon.Add(-1, -1);
            polygon.Add(-1, 0);
            polygon.Add(-2, 0);
            polygon.Add(-1, 1);

            polygon.Add(-1, rect.Bottom + 1);
            polygon.Add(rect.Right + 1, rect.Bottom + 1);
            polygon.Add(rect.Right + 1, -1);

            drawing.Add(polygon);
            drawing.Add(caption);

            return drawing.Create();

        }

        /// <summary>
        /// This mirrors CreateChatBubbleLeft, with the tail on the right edge pointing right to
        /// (Right+2, 1). The outline spans x from -1 to Right+2, so 3 units are again taken off the
        /// wrap width.
        /// </summary>
        public static Bitmap CreateChatBubbleRight(string text, Stm.TextDirection direction, Font font, Flowchart.Style style, Vector.TextFormat format, int maxWidthPixels)
        {

            Vector.Drawing drawing = new Vector.Drawing(font);
            Vector.Polygon polygon = new Vector.Polygon(style.FillColor, style.BorderColor);
            Stm.SmartString ss = new Stm.SmartString();

            drawing.UnitsPerChar = 2;

            int maxUnitWidth = drawing.PixelsToUnits(maxWidthPixels) - 3;
            ss.Text = text;
            ss.UseFields = false;
            string wrapped = ss.ToWrapped(maxUnitWidth, drawing.UnitsPerChar, drawing.Font, direction);
            Size size = drawing.MeasureUnits(wrapped, 4);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            Vector.Caption caption = new Vector.Caption(wrapped, rect, style.TextColor, style.FillColor, format);

            polygon.Add(-1, -1);
            polygon.Add(-1, rect.Bottom + 1);
            polygon.Add(rect.Right + 1, rect.Bottom + 1);
            // The points go down the left side, across the bottom, and up the right side to the
            // tail, then close at the top corner. This order keeps the outline from crossing
            // itself.
            polygon.Add(rect.Right + 1, 1);
            polygon.Add(rect.Right + 2, 1);
            polygon.Add(rect.Right + 1, 0);
            polygon.Add(rect.Right + 1, -1);


            drawing.Add(polygon);
            drawing.Add(caption);

            return drawing.Create();

        }

        /// <summary>
        /// Renders the wrapped text as a plain caption with no outline, so the whole pixel width
        /// can be used for wrapping.
        /// </summary>
        public static Bitmap CreateChatText(string text, Stm.TextDirection direction, Font font, Color color, Color backColor, Vector.TextFormat format, int maxWidthPixels)
        {

            Vector.Drawing drawing = new Vector.Drawing(font);
            Stm.SmartString ss = new Stm.SmartString();

            drawing.UnitsPerChar = 2;
            int maxUnitWidth = drawing.PixelsToUnits(maxWidthPixels);
            ss.Text = text;
            ss.UseFields = false;
            string wrapped = ss.ToWrapped(maxUnitWidth, drawing.UnitsPerChar, drawing.Font, direction);
            Size size = drawing.MeasureUnits(wrapped, 2);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            Vector.Caption caption = new Vector.Caption(wrapped, rect, color, backColor, format);

            drawing.Add(caption);
            return drawing.Create();

        }

        /// <summary>
        /// Renders a plain caption with an 8-sided marker to the left of the text. The marker is 4
        /// by 4 units at x=-5 and is centred vertically on the text. Example: for text 6 units
        /// tall, the marker's top is (6-4)/2 = 1.
        /// </summary>
        public static Bitmap CreateChatBreakpoint(string text, Stm.TextDirection direction, Font font, Flowchart.Style style,
                                                  Flowchart.Style background, Vector.TextFormat format, int maxWidthPixels)
        {

            Vector.Drawing drawing = new Vector.Drawing(font);
            Stm.SmartString ss = new Stm.SmartString();

            drawing.UnitsPerChar = 2;
            int maxUnitWidth = drawing.PixelsToUnits(maxWidthPixels);
            ss.Text = text;
            ss.UseFields = false;
            string wrapped = ss.ToWrapped(maxUnitWidth, drawing.UnitsPerChar, drawing.Font, direction);
            Size size = drawing.MeasureUnits(wrapped, 2);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            Vector.RegularPolygon img = new Vector.RegularPolygon(new Rectangle(-5, (rect.Height - 4) / 2, 4, 4), 8, style.FillColor, style.BorderColor);

            // The spacer reaches one unit above and below the marker, so the drawing keeps a
            // margin around it even when the text is shorter than the marker.
            drawing.Add(new Vector.Spacer(img.Left, img.Top - 1, img.Right, img.Bottom + 1));
            drawing.Add(new Vector.Caption(wrapped, rect, background.TextColor, background.FillColor, format));
            // The marker is added after the caption so it is painted on top of it.
            drawing.Add(img);

            return drawing.Create();

        }


        /// <summary>
        /// Fits a flowchart shape inside a fixed width by height tile, with padding on every side.
        /// The font is shrunk until the shape's face fits the inner area. The shape is then centred
        /// on a canvas cleared to the background colour. Example: a 100 by 60 tile with an 80 by 40
        /// shape is drawn at (10, 10).
        /// </summary>
        public static Bitmap CreateShape(string text, Stm.TextDirection direction, Font font, Flowchart.ShapeType type, Flowchart.Style style, Flowchart.Style background, int width, int height, int padding, bool border)
        {
            Stm.SmartString ss = new Stm.SmartString();
            ss.Text = text;
            string wrapped = ss.ToWrapped(6, font, Main.TextDirection);
            // The same 12 and 16 unit widths are used here and in the render call below. Because
            // they match, the size measured while searching for the font is the size that gets
            // drawn.
            font = FindFontThatFitsShape(wrapped, type, 12, 16, width - padding * 2, height - padding * 2, font);
            Bitmap shape = CreateShape(wrapped, font, 12, 16, type, style, background);
            Bitmap image = new Bitmap(width, height);

            Graphics g = Graphics.FromImage(image);
            g.Clear(background.FillColor);
            g.DrawImage(shape, (width - shape.Width) / 2, (height - shape.Height) / 2);

            if (border)
            {
                g.DrawRectangle(new Pen(background.BorderColor, 1), 0, 0, width - 1, height - 1);
            }


            return image;
        }

        /// <summary>
        /// Builds the shape in one expression. The border ratio comes from the running program, and
        /// the unit size is fixed at 2 per character to match the measuring code.
        /// </summary>
        public static Bitmap CreateShape(string caption, Font font, int minUnitWidth, int maxUnitWidth, Flowchart.ShapeType type, Flowchart.Style style, Flowchart.Style background)
        {
            return
                new Flowchart.Shape(type)
                {
                    BorderRatio = Main.program.BorderRatio,
                    Font = font,
                    Style = style,
                    Background = background,
                    Caption = caption,
                    Smoothing = true,
                    UnitsPerChar = 2,
                    MinUnitWidth = minUnitWidth,
                    MaxUnitWidth = maxUnitWidth,
                }.Create();
        }

        /// <summary>
        /// Measures with a single space as the caption, which finds a font that fits the empty
        /// shape.
        /// </summary>
        public static Font FindFontThatFitsShape(Flowchart.ShapeType type, int minUnitWidth, int maxUnitWidth, int maxPixelWidth, int maxPixelHeight, Font startFont)
        {
            return FindFontThatFitsShape(" ", type, minUnitWidth, maxUnitWidth, maxPixelWidth, maxPixelHeight, startFont);
        }

        /// <summary>
        /// Searches down from the starting point size in 0.1-point steps. It stops at the first
        /// size whose shape face fits both pixel limits, or when the size reaches 0.1. Example: a
        /// 10pt font that first fits at 8.5pt takes 15 steps. The font returned is the last one
        /// tried, which may still not fit if the 0.1 floor is reached.
        /// </summary>
        public static Font FindFontThatFitsShape(string caption, Flowchart.ShapeType type, int minUnitWidth, int maxUnitWidth, int maxPixelWidth, int maxPixelHeight, Font startFont)
        {
            bool found = false;
            Flowchart.Shape shape = new Flowchart.Shape(type);
            shape.UnitsPerChar = 2;
            shape.Caption = caption;
            shape.MinUnitWidth = minUnitWidth;
            shape.MaxUnitWidth = maxUnitWidth;
            double size = startFont.SizeInPoints;
            while (!found)
            {
                shape.Font = new Font(startFont.FontFamily, (float)size, startFont.Style);
                // Setup is called before reading PixelFaceSize, so each measurement reflects the
                // font that was just assigned.
                shape.Setup();
                Size pixels = shape.PixelFaceSize;
                if (size <= 0.1 || (pixels.Width <= maxPixelWidth && pixels.Height <= maxPixelHeight))
                    found = true;
                else
                    size = size - 0.1;

            }

            return shape.Font;
        }

        /// <summary>
        /// Draws only the chosen edges. Rectangle.Right and Bottom lie one pixel past the last
        /// column and row, so the right and bottom lines use Right-1 and Bottom-1 to stay inside
        /// the rectangle.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle rect, Color color, bool left, bool top, bool right, bool bottom)
        {

            Pen p = new Pen(color);

            if (left)
                g.DrawLine(p, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);

            if (top)
                g.DrawLine(p, rect.Left, rect.Top, rect.Right, rect.Top);

            if (right)
                g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

            if (bottom)
                g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);

        }

        /// <summary>
        /// Draws each edge in its own colour. An edge whose colour equals Color.Transparent is
        /// skipped.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle rect, Color left, Color top, Color right, Color bottom)
        {
            if (top != Color.Transparent)
                g.DrawLine(new Pen(top), rect.Left, rect.Top, rect.Right, rect.Top);

            if (bottom != Color.Transparent)
                g.DrawLine(new Pen(bottom), rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);

            if (left != Color.Transparent)
                g.DrawLine(new Pen(left), rect.Left, rect.Top, rect.Left, rect.Bottom - 1);

            if (right != Color.Transparent)
                g.DrawLine(new Pen(right), rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);

        }

        /// <summary>
        /// Fills the box, draws a 1-pixel outline on the last row and column, and centres the icon
        /// when one is given.
        /// </summary>
        private static Bitmap createBox(int width, int height, Bitmap icon, Color background, Color border)
        {
            Bitmap image = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(image);

            g.Clear(background);
            g.DrawRectangle(new Pen(border, 1), 0, 0, width - 1, height - 1);
            if (icon != null)
                g.DrawImage(icon, (width - icon.Width) / 2, (height - icon.Height) / 2);

            return image;
        }

        public static Bitmap CreateBox(int width, int height, Color fillColor, Color borderColor)
        {
            return createBox(width, height, null, fillColor, borderColor);
        }

        public static Bitmap CreateBox(int width, int height, Flowchart.Style style)
        {
            return createBox(width, height, null, style.FillColor, style.BorderColor);
        }

        /// <summary>
        /// Draws partial borders with no caption: the font is null and the caption is empty, so no
        /// text is drawn.
        /// </summary>
        public static Bitmap CreateBox(int width, int height, Color fill, Color border, bool left, bool top, bool right, bool bottom)
        {
            return CreateBox(width, height, fill, border, Color.Black, null, "", false, 0, left, top, right, bottom);
        }

        /// <summary>
        /// Draws the full-featured box. The caption is drawn only when it is not blank and a font
        /// is given. It is inset by pad on the left and right, centred vertically, and centred
        /// horizontally only when center is set.
        /// </summary>
        public static Bitmap CreateBox(int width, int height, Color fill, Color border, Color text, Font font, string caption, bool center, int pad, bool borderLeft, bool borderTop, bool borderRight, bool borderBottom)
        {

            Bitmap image;
            StringFormat format = new StringFormat();

            // The size is raised to at least 1 by 1, because a Bitmap cannot be created with a
            // zero or negative size.
            if (width < 1)
                width = 1;
            if (height < 1)
                height = 1;

            try
            {

                image = new Bitmap(width, height);

                format.Alignment = center ? StringAlignment.Center : StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                Graphics g = Graphics.FromImage(image);

                g.Clear(fill);

                // When all four edges are wanted, a single DrawRectangle is used. Otherwise
                // DrawBorder draws just the selected edges.
                if (borderLeft && borderTop && borderRight && borderBottom)
                {
                    g.DrawRectangle(new Pen(border, 1), 0, 0, width - 1, height - 1);
                }
                else
                {
                    DrawBorder(g, new Rectangle(0, 0, width, height), border, borderLeft, borderTop, borderRight, borderBottom);
                }

                if (caption.Trim() != "" && font != null)
                    g.DrawString(caption, font, new SolidBrush(text), new RectangleF(pad, 0, width - pad * 2, height), format);

            }
            catch
            {
                // If anything above throws, a 1 by 1 bitmap is returned instead of the partly
                // built image.
                image = new Bitmap(1, 1);
            }

            return image;

        }

        /// <summary>
        /// Works like the full CreateBox but gives each edge its own colour, and Color.Transparent
        /// hides an edge. The size is not clamped. If drawing throws, the bitmap as drawn so far is
        /// returned.
        /// </summary>
        public static Bitmap CreateBox(int width, int height, Font font, string caption, bool center, int pad,
            Color fill, Color textColor, 
            Color borderLeft, Color borderTop, Color borderRight, Color borderBottom)
        {

            Bitmap image = new Bitmap(width, height);
            StringFormat format = new StringFormat();

            try
            {
                format.Alignment = center ? StringAlignment.Center : StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                Graphics g = Graphics.FromImage(image);
                g.Clear(fill);
                DrawBorder(g, new Rectangle(0, 0, width, height), borderLeft, borderTop, borderRight, borderBottom);

                if (caption.Trim() != "" && font != null)
                    g.DrawString(caption, font, new SolidBrush(textColor), new RectangleF(pad, 0, width - pad * 2, height), format);

            }
            catch
            {
            }

            return image;

        }

        /// <summary>
        /// Draws a filled box with per-edge border colours and no caption. Edges set to
        /// Color.Transparent are left out.
        /// </summary>
        public static Bitmap CreateBox(int width, int height, Color fill,
                Color borderLeft, Color borderTop, Color borderRight, Color borderBottom)
            {

            Bitmap image = new Bitmap(width, height);
            StringFormat format = new StringFormat();

            try
            {
                Graphics g = Graphics.FromImage(image);
                g.Clear(fill);
                DrawBorder(g, new Rectangle(0, 0, width, height), borderLeft, borderTop, borderRight, borderBottom);
            }
            catch
            {
            }

            return image;

        }

        /// <summary>
        /// Draws all four borders using the style's fill, border and text colours.
        /// </summary>
        public static Bitmap CreateBox(string caption, int width, int height, Flowchart.Style style, Font font, bool center, int pad)
        {
            return CreateBox(width, height, style.FillColor, style.BorderColor, style.TextColor, font, caption, center, pad, true, true, true, true);
        }


        /// <summary>
        /// The new indexers hide the base ones and cast each stored object to Image. An entry that
        /// is not an Image throws InvalidCastException when it is read through these indexers.
        /// </summary>
        public class ImageList : Flowchart.NamedList
        {
            public int Add(string name, Image value)
            {
                return base.Add(name, value);
            }

            public new Image this[int index]
            {
                get { return (Image)base[index]; }
                set { base[index] = value; }
            }

            public new Image this[string name]
            {
                get { return (Image)base[name]; }
                set { base[name] = value; }
            }

            /// <summary>
            /// Gives a blank 1 by 1 bitmap as the NotFound result for a missing name.
            /// </summary>
            public override object NotFound(string name)
            {
                return new Bitmap(1, 1);
            }
        }


    }
}
