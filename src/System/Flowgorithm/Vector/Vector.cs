/*
 * Builds vector drawings whose coordinates are in "units", a size taken from the height of the
 * font's text. It renders them three ways: as a GDI+ bitmap, as SVG text, and as an EMF byte
 * stream. A Drawing keeps a list of VectorItem shapes, which include lines, captions, ovals,
 * boxes, spacers, polygons and nested drawings. Each shape stores its geometry in a SegmentList,
 * whose RegionBuilder tracks a bounding box. To render, the Drawing works out the image size and
 * pixel offset from its bounds, the margin and the widest border overlap. Each item then
 * multiplies its unit coordinates by Drawing.Scale (pixels per unit) and adds that offset. For
 * EMF, items append records to an EMFFile, which writes a header holding the record and byte
 * totals, then the records, then an EOF record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;


namespace Flowgorithm
{
	#region Class Vetcor
    public static class Vector
	{
		#region EMF Section
							
		/// <summary>
		/// Holds one 32-bit EMF field as four bytes, low byte first, so Write always emits a
		/// little-endian value. Each constructor fills the same four bytes from a different source
		/// type.
		/// </summary>
		internal class EMFRecordValue
		{
			public byte Byte0;
			public byte Byte1;
			public byte Byte2;
			public byte Byte3;
			
			public EMFRecordValue(int number)
			{
				Byte0 = (byte)(number & 0x0FF);
				Byte1 = (byte)((number >> 8) & 0x0FF);
				Byte2 = (byte)((number >> 16) & 0x0FF);
				Byte3 = (byte)((number >> 24) & 0x0FF);
			}

			/// <summary>
			/// Keeps only the low 32 bits of the long, and EMFRecord.Add routes every numeric
			/// argument here. For example, the uint literal 0x80000008 arrives as 2147483656 and is
			/// stored as bytes 08 00 00 80, while -1 becomes FF FF FF FF.
			/// </summary>
			public EMFRecordValue(long number)
			{
				Byte0 = (byte)(number & 0x0FF);
				Byte1 = (byte)((number >> 8) & 0x0FF);
				Byte2 = (byte)((number >> 16) & 0x0FF);
				Byte3 = (byte)((number >> 24) & 0x0FF);
			}

            /// <summary>
            /// Stores red, green, blue and a zero byte in that order, the layout EMF records use
            /// for a color. The Color's alpha is discarded, so a transparent color is written as
            /// its plain RGB value.
            /// </summary>
            public EMFRecordValue(System.Drawing.Color color)
			{
				Byte0 = color.R;
				Byte1 = color.G;
				Byte2 = color.B;
				Byte3 = 0;
			}

			/// <summary>
			/// Packs two UTF-16 code units, each low byte first, so one value carries two
			/// characters of a wide string.
			/// </summary>
			public EMFRecordValue(char char1, char char2)
			{
				Byte0 = (byte)(char1 & 0x0FF);
				Byte1 = (byte)((char1 >> 8) & 0x0FF);
				Byte2 = (byte)(char2 & 0x0FF);
				Byte3 = (byte)((char2 >> 8) & 0x0FF);
			}

			/// <summary>
			/// Writes exactly four bytes. Record sizes elsewhere are computed as four bytes per
			/// value, so they depend on this.
			/// </summary>
			public void Write(System.IO.BinaryWriter output)
            {
                output.Write(Byte0);
                output.Write(Byte1);
                output.Write(Byte2);
                output.Write(Byte3);
            }

        }
			
		/// <summary>
		/// One EMF record: an EMR type plus a list of EMFRecordValue items that form its payload.
		/// Write emits the type, then a size computed from the count, then every value.
		/// </summary>
		internal class EMFRecord : ArrayList
		{
			EMR type;
			/// <summary>
			/// Each argument goes through Add, which turns colors, numbers, strings and int arrays
			/// into 4-byte values. The type is kept apart and written first.
			/// </summary>
			public EMFRecord(EMR type, params object[] items)
			{
				this.type = type;
				for(int n = 0; n < items.Length; n++)
				{
					Add(items[n]);
				}
			}

			/// <summary>
			/// Hides ArrayList.Add, so it only runs when called through an EMFRecord reference.
			/// Colors are tested before numbers, and numbers go through Convert.ToInt64, which
			/// rounds fractional values. A string adds one value per two characters and an int
			/// array adds one value per element. Any other type is ignored, and the return value is
			/// always 0 rather than an index.
			/// </summary>
			public new int Add(object item)
			{
				if (item is Color)
				{
					base.Add(new EMFRecordValue((Color)item));
				}

				else if (isNumber(item))
				{
					base.Add(new EMFRecordValue(Convert.ToInt64(item)));
				}

				else if (item is string)
				{
					string text = (string)item;
					char char1, char2;
					// An odd-length string gets a trailing NUL so the pair loop never reads past
					// the end. For example, "abc" becomes "abc" plus NUL and yields two values:
					// ('a','b') and ('c', NUL).
					if (text.Length % 2 == 1)
                    {
                        text += "\0";
                    }
                    for (int n = 0; n < text.Length; n += 2)
					{
						char1 = text[n];
						char2 = text[n+1];
						base.Add(new EMFRecordValue(char1, char2));
					}
				}

				else if (item is int[])
				{
					int[] numbers = item as int[];
					for(int n = 0; n < numbers.Length; n++)
					{
						base.Add(new EMFRecordValue(numbers[n]));
					}
				}
				return 0;
			}

			/// <summary>
			/// Matches only the boxed built-in numeric types. A char, bool or enum passed as
			/// payload is not a number here and falls through Add without being stored.
			/// </summary>
			private bool isNumber(Object value)
			{
				return (value is sbyte) 
					|| (value is byte) 
					|| (value is short) 
					|| (value is ushort) 
					|| (value is int) 
					|| (value is uint) 
					|| (value is long) 
					|| (value is ulong)
					|| (value is float) 
					|| (value is double) 
					|| (value is decimal);
			}
			
			/// <summary>
			/// Byte length of the record as written: eight bytes for the type and size fields plus
			/// four per value. A record with no payload, such as BeginPath, is 8 bytes, and the EOF
			/// record built with three values is 20.
			/// </summary>
			public int Size
			{
				get
				{
					return (Count*4) + 8;
				}
			}
			
			/// <summary>
			/// The size field is computed from Count at write time, so values replaced through the
			/// indexer before writing are included correctly.
			/// </summary>
			public void Write(System.IO.BinaryWriter output)
			{
				EMFRecordValue Type = new EMFRecordValue((int)type);
				EMFRecordValue Size = new EMFRecordValue(this.Size);
				Type.Write(output);
				Size.Write(output);
				for(int n = 0; n < this.Count; n++)
				{
					this[n].Write(output);
				}
			}
			
			/// <summary>
			/// The setter replaces a value in place without changing Count. This is how the
			/// header's byte total is patched after the header is built.
			/// </summary>
			public EMFRecordValue this[int index]
			{
				get { return (EMFRecordValue)base[index]; }
				set { base[index] = value; }
			}
		}
		
		/// <summary>
		/// Ordered list of records for one EMF stream. Write puts them between a header and an EOF
		/// record that it builds itself, so callers add only drawing records.
		/// </summary>
		internal class EMFFile : ArrayList
		{
			public EMFRecord this[int index]
			{
				get { return (EMFRecord)base[index]; }
				set { base[index] = value; }
			}
			
			public int Add(EMFRecord record)
			{
				return base.Add(record);
			}
			
			/// <summary>
			/// Builds a record from a type and payload arguments in one call; every drawing method
			/// adds its records this way.
			/// </summary>
			public int Add(EMR type, params object[] data)
			{
				return base.Add(new EMFRecord(type, data));
			}
			
			/// <summary>
			/// Creator text stored in the header. It must be assigned before Write, because the
			/// header reads its Length.
			/// </summary>
			public string Description;
			
			private int toMM(int pixels)
			{
				return toMM(pixels, 1);
			}
			
			/// <summary>
			/// Converts a pixel count with a fixed per-pixel millimetre factor, applies the
			/// multiplier, then truncates once at the end. For example, toMM(1366) gives 361 and
			/// toMM(1366, 1000) gives 361420, so the larger multiplier keeps three more digits.
			/// </summary>
			private int toMM(int pixels, int multiplier)
			{
				return (int)((double)pixels * 0.26458333333333333333333333333333 * multiplier);
			}
			
			/// <summary>
			/// Builds the header and EOF records, sums the byte count of everything, patches that
			/// total into the header, then writes header, stored records and EOF in that order.
			/// width and height become pixel bounds and, scaled by toMM with 100, the frame size.
			/// </summary>
			public void Write(BinaryWriter output, int width, int height)
			{
				int n,size;
				// The header holds 25 numeric values before the description, which is 100 bytes.
				// With the 8-byte type and size fields, the description begins at byte 108, the
				// offset written here. cRecords counts the stored records plus this header and the
				// EOF record. The description string is followed by one zero value.
				EMFRecord Header = new EMFRecord(EMR.Header,
				                                 0, 0,          // RclBounds
				                                 width, height, // RclBounds
				                                 0, 0,          // RclFrame
				                                 toMM(width, 100), // RclFrame width in .01mm
				                                 toMM(height, 100), // RclFrame height in .01mm
				                                 0x464D4520, 0x00010000, 0, // signature, version, nBytes
				                                 Count + 2, // cRecords
				                                 4,         // cHandles
				                                 Description.Length,
				                                 108,       // description offset
				                                 0,         // palette entries
				                                 1366,      // screen width
				                                 768,       // screen height
				                                 toMM(1366), // device width
				                                 toMM(768), // device height
				                                 0,0,0,     // pixel format size, pixel format offset, OpenGL flag
				                                 toMM(1366,1000), // device width x1000
				                                 toMM(768,1000), // device height x1000
				                                 Description, 0
				                                 );
				
				// Built before the size sum because its 20 bytes are part of the total written
				// into the header.
				EMFRecord EOF = new EMFRecord(EMR.EOF, 0,16,20);
				
				size = 0;
				
				// Sums only the stored drawing records; the header and EOF sizes are added on the
				// next line.
				for(n = 0; n < (int)Count; n++)
				{
					size += this[n].Size;
				}
				
				// Example: a header with a 6-character description has 25 + 3 + 1 = 29 values,
				// which is 124 bytes. With two 12-byte records and the 20-byte EOF, the total is
				// 124 + 24 + 20 = 168.
				int TotalSize = Header.Size + size + EOF.Size;
				// Index 10 is the eleventh header value. It comes after the bounds pair of pairs
				// (indexes 0 to 3), the frame values (4 to 7), the signature (8) and the version
				// (9). The placeholder 0 must be replaced before Header.Write runs.
				Header[10] = new EMFRecordValue(TotalSize); // set the nBytes value of Header record
				
				Header.Write(output);
				for(n = 0; n < (int)Count; n++)
				{
					this[n].Write(output);
				}
				EOF.Write(output);
			}
		}
		
		/// <summary>
		/// Record type ids written as each record's first field; only the numeric value reaches the
		/// file.
		/// </summary>
		internal enum EMR
		{
			Header = 1,
			Polygon = 3,
			SetWindowExtEx = 9,
			SetViewPortExtEx = 11,
			EOF = 14,
			SetMapMode = 17,
			SetBkMode = 18,
			SetPolyFillMode = 19,
			SetTextAlign = 22,
			SetTextColor = 24,
			SetBkColor = 25,
			MoveToEx = 27,
			SelectObject = 37,
			CreatePen = 38,
			CreateBrushIndirect = 39,
			DeleteObject = 40,
			Ellipse = 42,
			Rectangle = 43,
			LineTo = 54,
			ArcTo = 55,
			SetArcDirection = 57,
			BeginPath = 59,
			EndPath = 60,
			CloseFigure = 61,
			FillPath = 62,
			StrokeAndFillPath = 63,
			StrokePath = 64,
			Comment = 70,
			ExtCreateFontIndirectW = 82,
			ExtTextOutW = 84,
			SmallTtextOut = 108
		}

        /// <summary>
        /// Several names share the value 0, so NoUpdateCP, Left and Top add nothing when combined
        /// into a flag value. Only Center and RTL change the value getEMFFlags produces.
        /// </summary>
        internal enum TA
        {
            NoUpdateCP  = 0,
            Left        = 0,
            Top         = 0,
            UpdateCP    = 1,
            Center      = 6,
            Bottom      = 8,
            BaseLine    = 24,
            RTL         = 256
        }

		/// <summary>
		/// Maps a line style to the pen style number written into CreatePen records: Solid gives 0,
		/// Dashed 1 and Dotted 2. Any other value falls back to 0.
		/// </summary>
		internal static int getEMFLineStyle(Vector.LineStyle style)
		{
			switch (style)
			{
				case LineStyle.Solid:
					return 0;
				case LineStyle.Dotted:
					return 2;
				case LineStyle.Dashed:
					return 1;
			}
			return 0;
		}
		#endregion

		#region Unit measurement

        /// <summary>
        /// Converts a value in pixels to a value in Vector units. A unit represent
        /// the length of the bigger char-heigt of the characters in the set.
        /// </summary>
        public static int PixelsToUnits(int pixels, Graphics g, Font font, int unitsPerChar)
        {
            // Integer division drops partial units: at 10 pixels per unit, 95 pixels gives 9
            // units. The scale is measured again on each call rather than read from a Drawing.
            return pixels / calcScale(g, font, unitsPerChar);
        }

        /// <summary>
        /// Measures text in pixels with no wrapping limit, no '&amp;' prefix handling and no
        /// padding. The result is the bare text extent that every unit conversion starts from.
        /// </summary>
        public static Size MeasurePixels(Graphics g, Font font, string text)
        {
            Size ProposedSize = new Size(int.MaxValue, int.MaxValue);
            TextFormatFlags flags = TextFormatFlags.NoClipping | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding;
            try
            {
                // Any exception from TextRenderer yields a 1 by 1 size instead of reaching the
                // caller.
                return TextRenderer.MeasureText(g, text, font, ProposedSize, flags);
            }
            catch
            {
                return new Size(1, 1);
            }
        }

        /// <summary>
        /// Converts a measured pixel size to units, rounding both dimensions up so the text always
        /// fits its unit box. Example: 53 by 19 pixels at a scale of 10 gives 6 by 2 units.
        /// </summary>
        public static Size MeasureUnits(Graphics g, Font font, int unitsPerChar, string text)
        {
            // An empty string is measured as one space, so it still gets one line's height rather
            // than a zero size.
            if (text == "")
            {
                text = " ";
            }

            Size textSize = MeasurePixels(g, font, text);

            double scale = calcScale(g, font, unitsPerChar);
            int w = (int)Math.Ceiling((double)textSize.Width / scale);
            int h = (int)Math.Ceiling((double)textSize.Height / scale);
            return new Size(w, h);
        }

        /// <summary>
        /// Splits the text on '\n', keeps the lines in the returned object, and sets its size in
        /// units. Width comes from the widest line but is never less than minPixelWidth. Height
        /// comes from one unitsPerChar-high line per entry.
        /// </summary>
        public static UnitMeasurement MeasurePixelLimits(Graphics g, Font font, int unitsPerChar, string original,
            int minPixelWidth, int maxPixelWidth)
        {
            // Null is treated as empty, which Split turns into a single empty line, so the result
            // always has at least one line.
            if (original == null)
                original = "";

            int MaxWidth = minPixelWidth;
            Size MaxSize;

            int scale = calcScale(g, font, unitsPerChar);

            // create an array for multiple lines
            string[] lines = original.Split('\n');
            UnitMeasurement measure = new UnitMeasurement();
            for (int n = 0; n < lines.Length; n++)
            {
                measure.Add(lines[n]);
            }

            for (int n = 0; n < measure.Count; n++)
            {
                Size size = MeasurePixels(g, font, measure[n]);
                if (size.Width > MaxWidth)
                    MaxWidth = size.Width;
            }
            // Line height in pixels is scale times unitsPerChar, not the measured text height. For
            // 3 lines at scale 10 with 2 units per char, this gives 60 pixels, which
            // SetUnitsFromPixels turns back into 6 units.
            int pixelHeight = measure.Count * (scale * unitsPerChar);

            // Pixel values are divided by the same scale and rounded up: a widest line of 123
            // pixels at scale 10 becomes 13 units wide.
            measure.SetUnitsFromPixels(MaxWidth, pixelHeight, scale);

            return measure;
        }

        /// <summary>
        /// Pixels per unit: the rounded-up height of one text line divided by unitsPerChar. A
        /// 19-pixel height with 2 units per char gives ceil(9.5) = 10, so unitsPerChar units always
        /// cover at least one line of text.
        /// </summary>
        private static int calcScale(Graphics g, Font font, int unitsPerChar)
        {
            // Selects the 'Byte' as a test case, because it has the highest distance between its endpoints of its height.
            // This means that 'B', 'j' and 'y' are located at the first and second line, thus the height of the text is measured.
            return (int)Math.Ceiling((double)MeasurePixels(g, font, "Byte").Height / (double)unitsPerChar);
        }

        #endregion

        #region Private stuff

        /// <summary>
        /// Result of MeasurePixelLimits: the text's lines, its size in units and the scale used.
        /// Width, Height and Scale keep their initial values until SetUnitsFromPixels runs.
        /// </summary>
        public class UnitMeasurement
        {
            public int Width;
            public int Height;
            public int Scale;

            private ArrayList lines;

            public UnitMeasurement()
            {
                Width = 0;
                Height = 0;

                // creeate multiple horizontal lines
                lines = new ArrayList();
            }

            /// <summary>
            /// Stores the scale and rounds both dimensions up to whole units: a height of 60 pixels
            /// at scale 10 gives 6, and 61 gives 7.
            /// </summary>
            public void  SetUnitsFromPixels(double pixelWidth, double pixelHeight, int scale)
            {
                Scale = scale;
                Width = (int)Math.Ceiling(pixelWidth / scale);
                Height = (int)Math.Ceiling(pixelHeight / scale);
            }

            /// <summary>
            /// The setter stores value.ToString(), so assigning null throws. The getter returns the
            /// stored line text.
            /// </summary>
            public string  this[int index]
            {
                get { return lines[index].ToString(); }
                set { lines[index] = value.ToString(); }
            }

            public int Add(string line)
            {
                return lines.Add(line);
            }

            public int Count
            {
                get { return lines.Count; }
            }
        
            /// <summary>
            /// Joins the lines with '\n', the reverse of the split in MeasurePixelLimits. No lines
            /// gives an empty string, and a single line comes back unchanged.
            /// </summary>
            public string FormattedText()
            {
                string formatted = "";
                if (lines.Count >= 1)
                {
                    formatted = lines[0].ToString();
                    for (int n = 1; n < lines.Count; n++)
                    {
                        formatted += "\n" + lines[n].ToString();
                    }
                }
                return formatted;
            }
        }

        /// <summary>
        /// An ArrayList typed for Point. Points are structs, so the indexer returns a copy, and
        /// changing a returned point does not change the list. Only the setter replaces an entry,
        /// which is how computeMarker moves the line's tip.
        /// </summary>
        private class PointList : ArrayList
        {
            public Point this[int index]
            {
                get { return (Point)base[index]; }
                set { base[index] = value; }
            }

            public int Add(Point point)
            {
                return base.Add(point);
            }
        }

        /// <summary>
        /// Creates a GDI+ pen of the given pixel width. GDI+ dash pattern lengths are multiples of
        /// the pen width, so Dotted draws one width on and two off, and Dashed two on and two off.
        /// These match the pixel values getDashArray writes for SVG.
        /// </summary>
        private static Pen getPen(Color color, int width, LineStyle lineStyle)
        {
            Pen pen = new Pen(color, (float)width);

            switch (lineStyle)
            {
                case LineStyle.Dotted:
                    pen.DashPattern = new float[] { 1, 2 };
                    break;
                case LineStyle.Dashed:
                    pen.DashPattern = new float[] { 2, 2 };
                    break;
                default:
                    pen.DashStyle = DashStyle.Solid;
                    break;
            }

            return pen;
        }

        /// <summary>
        /// Builds the SVG stroke-dasharray for the same styles, in pixels. For width 3 it gives
        /// "3,6" for Dotted, "6,6" for Dashed and "none" for anything else.
        /// </summary>
        private static string getDashArray(int width, LineStyle lineStyle)
        {
            string dash;
            switch (lineStyle)
            {
                case LineStyle.Dotted:
                    dash = (width).ToString() + "," + (width * 2).ToString();
                    break;
                case LineStyle.Dashed:
                    dash = (width * 2).ToString() + "," + (width * 2).ToString();
                    break;
                default:
                    dash = "none";
                    break;
            }
            return dash;
        }

        /// <summary>
        /// Text layout options for Caption. Only the third constructor accepts ellipsis and
        /// wrapping, and no constructor takes RightToLeft, so that flag is assigned through its
        /// field.
        /// </summary>
        public class TextFormat
        {
            public bool CenterHorizontal;
            public bool CenterVertical;
            public bool Ellipsis;
            public bool Wrapping;
            public bool RightToLeft;

            public TextFormat()
            {
                CenterHorizontal = false;
                CenterVertical = false;
                Ellipsis = true;
                Wrapping = true;
                RightToLeft = false;    // must be set before DrawText() method is called
            }

            public TextFormat(bool centerHorizontal, bool centerVertical)
            {
                CenterHorizontal = centerHorizontal;
                CenterVertical = centerVertical;
                Ellipsis = true;
                Wrapping = true;
                RightToLeft = false;    // must be set before DrawText() method is called
            }

            public TextFormat(bool centerHorizontal, bool centerVertical, bool ellipsis, bool wrapping)
            {
                CenterHorizontal = centerHorizontal;
                CenterVertical = centerVertical;
                Ellipsis = ellipsis;
                Wrapping = wrapping;
                RightToLeft = false;    // must be set before DrawText() method is called
            }
        }

        /// <summary>
        /// Maps a unit rectangle to pixels: each coordinate is multiplied by scale, the pixel
        /// offset is added, and the result is truncated. Example: (2,3,4,5) at scale 10 with offset
        /// (5,5) gives x 25, y 35, width 40, height 50.
        /// </summary>
        private static Rectangle scaleRectangle(Rectangle unscaled, double scale, int incPixelX, int incPixelY)
        {
            return new Rectangle((int)(unscaled.Left * scale + incPixelX), (int)(unscaled.Top * scale + incPixelY), (int)(unscaled.Width * scale), (int)(unscaled.Height * scale));
        }

        private static Rectangle scaleRectangle(Rectangle unscaled, double scale, double overlapUnits, int incPixelX, int incPixelY)
        {
            // ceiling for paint correctly when use big border or margin.
            int xy = (int)Math.Ceiling(scale * overlapUnits);
            return new Rectangle((int)(unscaled.Left * scale - xy + incPixelX), (int)(unscaled.Top * scale - xy + incPixelY), (int)(unscaled.Width * scale + (xy * 2)), (int)(unscaled.Height * scale + (xy * 2)));
        }

        private static RectangleF scaleRectangleF(Rectangle unscaled, double scale, int incPixelX, int incPixelY)
        {
            return new RectangleF((float)(unscaled.Left * scale + incPixelX), (float)(unscaled.Top * scale + incPixelY), (float)(unscaled.Width * scale), (float)(unscaled.Height * scale));
        }

        private static Rectangle scaleRectangle(Rectangle unscaled, double scale, double overlap)
        {
            int lap = toInclusiveInt(scale * overlap);
            Rectangle scaled = new Rectangle(
                (int)(unscaled.Left * scale) - lap,
                (int)(unscaled.Top * scale) - lap,
                (int)(unscaled.Width * scale) + (lap * 2),
                (int)(unscaled.Height * scale) + (lap * 2)
                );
            return scaled;
        }

        private static int toInclusiveInt(double value)
        {
            if (value < 0)
            {
                return (int)Math.Floor(value);
            }
            return (int)Math.Ceiling(value);
        }

        /// <summary>
        /// Same mapping for one point, truncating after the offset is added: (3,4) at scale 10 with
        /// offset (-5,2) gives (25,42).
        /// </summary>
        private static Point scalePoint(int x, int y, double scale, int offsetPixelX, int offsetPixelY)
        {
            return new Point((int)(x * scale + offsetPixelX), (int)(y * scale + offsetPixelY));
        }

        private static Point scalePoint(Point point, double scale, int offsetPixelX, int offsetPixelY)
        {
            return scalePoint(point.X, point.Y, scale, offsetPixelX, offsetPixelY);
        }

        /// <summary>
        /// Converts a border ratio to a whole pixel width by adding 0.5 and truncating. At scale
        /// 10, a ratio of 0.125 gives 1.25 + 0.5, which is 1, and a ratio of 0.5 gives 5.5, which
        /// is 5.
        /// </summary>
        private static int scaleWidth(double ratio, double scale)
        {
            return (int)((ratio * scale) + 0.5);
        }

        /// <summary>
        /// Returns a new list in pixel coordinates, so the result's bounds are rebuilt from the
        /// scaled points and arcs. Each point is read through Get, which applies the source list's
        /// offset. ArcHeight is scaled as well, so arcs keep their proportions.
        /// </summary>
        private static SegmentList scaleSegments(SegmentList unscaled, double scale, int offsetPixelX, int offsetPixelY)
        {
            SegmentList scaled = new SegmentList();
            for (int i = 0; i < unscaled.Count; i++)
            {
                Segment item = unscaled.Get(i);
                Point point = scalePoint(item.X, item.Y, scale, offsetPixelX, offsetPixelY);
                scaled.Add(point.X, point.Y, item.Type, scale * item.ArcHeight);
            }
            return scaled;
        }

        /// <summary>
        /// Geometry computed by getArcInfo for an arc segment: the two endpoints, the points Middle
        /// and Opposite placed Radius away from the chord's midpoint, and rectangles bounding the
        /// arc and the whole circle.
        /// </summary>
        private class ArcInfo
        {
            public Rectangle CircleBounds;
            public Rectangle ArcBounds;
            public double StartAngle;
            public double EndAngle;
            public double Radius;
            public Point Start;
            public Point End;
            public Point Middle;
            public Point Opposite;
            /// <summary>
            /// Radians converted to degrees, the unit GDI+ AddArc expects.
            /// </summary>
            public double StartDegrees { get { return StartAngle * (180.00 / Math.PI); } }
            public double EndDegrees { get { return EndAngle * (180.00 / Math.PI); } }
        }

        /// <summary>
        /// Truncates toward zero: 9.99 becomes 9, and a rounding residue such as -1.8e-15 becomes
        /// 0.
        /// </summary>
        private static int toInt(double value)
        {
            return (int)value;
        }

        /// <summary>
        /// The center is the integer midpoint of start and end. StartAngle is the direction of
        /// start seen from the center with y pointing down, the same angle convention AddArc uses.
        /// Middle and Opposite sit Radius away at StartAngle plus or minus 90°, with the sine
        /// subtracted from y; the arc type picks which one is Middle. Example: start (0,0), end
        /// (20,0), radius 10, Clockwise gives center (10,0), StartAngle π, Middle (10,10), Opposite
        /// (10,-10), ArcBounds (0,0,20,10) and CircleBounds (0,-10,20,20).
        /// </summary>
        private static ArcInfo getArcInfo(Point start, Point end, ArcType type, double radius)
        {
            double startAngle;
            double endAngle;

            ArcInfo info = new ArcInfo();
            Point center = new Point((end.X + start.X) / 2, (end.Y + start.Y) / 2);

            info.Radius = radius;
            info.StartAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);
            info.EndAngle = Math.Atan2(center.Y - end.Y, end.X - center.X);
            info.Start = new Point(start.X, start.Y);
            info.End = new Point(end.X, end.Y);

            switch (type)
            {
                case ArcType.Clockwise:
                    startAngle = info.StartAngle + (Math.PI / 2);
                    endAngle = info.StartAngle - (Math.PI / 2);
                    break;
                case ArcType.CounterClockwise:
                    startAngle = info.StartAngle - (Math.PI / 2);
                    endAngle = info.StartAngle + (Math.PI / 2);
                    break;
                case ArcType.Straight:
                default:
                    startAngle = info.StartAngle;
                    endAngle = info.StartAngle;
                    break;
            }
            info.Middle = new Point(center.X + toInt(radius * Math.Cos(startAngle)), center.Y - toInt(radius * Math.Sin(startAngle)));
            info.Opposite = new Point(center.X + toInt(radius * Math.Cos(endAngle)), center.Y - toInt(radius * Math.Sin(endAngle)));

            info.ArcBounds = computeRectangle3(info.Start, info.Middle, info.End);
            info.CircleBounds = computeRectangle4(info.Start, info.Middle, info.Opposite, info.End);
            return info;
        }

        /// <summary>
        /// Grows a rectangle to cover every point passed in. Before the first point the rectangle
        /// is (0,0,0,0) but does not count as a point: the first real point replaces it with a
        /// zero-size rectangle at that point, and later points only extend it.
        /// </summary>
        private class RegionBuilder
        {
            public RegionBuilder()
            {
                rect = new Rectangle(0,0,0,0);
                initialized = false;
            }
    
            Rectangle rect;
            bool initialized;

            public void UnionWith(Rectangle area)
            {
                // Two opposite corners are enough, because growth only ever compares extremes.
                UnionWith(area.Left, area.Top);
                UnionWith(area.Right, area.Bottom);
            }
    
            /// <summary>
            /// Uses the item's edges at the time of the call; moving the item later does not update
            /// this rectangle.
            /// </summary>
            public void UnionWidth(Vector.VectorItem item)
            {
                UnionWith(item.Left, item.Top);
                UnionWith(item.Right, item.Bottom);
            }

            public void UnionWidth(Point point)
            {
                UnionWith(point.X, point.Y);
            }

            /// <summary>
            /// Example: points (5,5) then (2,8) give left 2, top 5, right 5 and bottom 8, stored as
            /// (2,5,3,3).
            /// </summary>
            public void UnionWith(int x, int y)
            {
                int left, right, top, bottom;

                if (!initialized)
                {
                    left = x;
                    right = x;
                    top = y;
                    bottom = y;
                    initialized = true;
                }
                else
                {
                    left = rect.Left;
                    right = rect.Right;
                    top = rect.Top;
                    bottom = rect.Bottom;

                    if (x < left)
                        left = x;
                    if (x > right)
                        right = x;
                    if (y < top)
                        top = y;
                    if (y > bottom)
                        bottom = y;
                }

                rect = new Rectangle(left, top, right - left, bottom - top);
            }

            public Rectangle Rectangle { get { return rect; } }

            /// <summary>
            /// The Left and Top setters move the rectangle without resizing it.
            /// </summary>
            public int Left 
            {
                get { return rect.Left; }
                set { rect = new Rectangle(value, rect.Top, rect.Width, rect.Height); }
            }

            public int Top
            {
                get { return rect.Top; }
                set { rect = new Rectangle(rect.Left, value, rect.Width, rect.Height); }
            }

            public int Right
            {
                get { return rect.Right; }
                // Moves the rectangle so its right edge lands on the value, keeping the width:
                // width 3 with value 10 puts Left at 7. Bottom behaves the same way vertically.
                set { rect = new Rectangle(value - rect.Width, rect.Top, rect.Width, rect.Height); }
            }

            public int Bottom
            {
                get { return rect.Bottom; }
                set { rect = new Rectangle(rect.Left, value - rect.Height, rect.Width, rect.Height); }
            }

            public int Width { get { return rect.Width; } }

            public int Height { get { return rect.Height; } }
        }

        /// <summary>
        /// Smallest axis-aligned rectangle holding three points; computeRectangle4 does the same
        /// for four.
        /// </summary>
        private static Rectangle computeRectangle3(Point a, Point b, Point c)
        {
            int left = min3(a.X, b.X, c.X);
            int right = max3(a.X, b.X, c.X);
            int top = min3(a.Y, b.Y, c.Y);
            int bottom = max3(a.Y, b.Y, c.Y);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        private static Rectangle computeRectangle4(Point a, Point b, Point c, Point d)
        {
            int left = min4(a.X, b.X, c.X, d.X);
            int right = max4(a.X, b.X, c.X, d.X);
            int top = min4(a.Y, b.Y, c.Y, d.Y);
            int bottom = max4(a.Y, b.Y, c.Y, d.Y);
            return new Rectangle(left, top, right - left, bottom - top);
        }

        private static int min3(int a, int b, int c)
        {
            return Math.Min(a, Math.Min(b, c));
        }

        private static int max3(int a, int b, int c)
        {
            return Math.Max(a, Math.Max(b, c));
        }

        private static int min4(int a, int b, int c, int d)
        {
            return Math.Min(Math.Min(a, b), Math.Min(c, d));
        }

        private static int max4(int a, int b, int c, int d)
        {
            return Math.Max(Math.Max(a, b), Math.Max(c, d));
        }

        /// <summary>
        /// Ordered points, some reached by arcs, plus a RegionBuilder tracking their bounding box
        /// in units. Every shape keeps its geometry here and forwards Left, Top, Right and Bottom
        /// to it. left and top copy the region's corner after each Add, AddSpace and shift.
        /// </summary>
        private class SegmentList
        {
            private ArrayList items;
            private int left;
            private int top;
            private RegionBuilder region;

            public SegmentList()
            {
                items = new ArrayList();
                region = new RegionBuilder();
                left = 0;
                top = 0;
            }

            /// <summary>
            /// Returns the stored Segment object itself, so changing its fields changes the list
            /// without updating the region. Get returns a copy instead.
            /// </summary>
            public Segment this[int index]
            {
                get { return items[index] as Segment; }
                set { items[index] = value; }
            }

            public int Count { get { return items.Count; } }

            /// <summary>
            /// Resets the region but not left and top; the next Add or AddSpace sets them again
            /// from the new region.
            /// </summary>
            public void Clear()
            {
                items.Clear();
                region = new RegionBuilder();
            }

            /// <summary>
            /// Returns a new Segment shifted by the difference between left/top and the region's
            /// corner. Callers get positions in the list's current placement without touching the
            /// stored segments.
            /// </summary>
            public Segment Get(int index)
            {
                Segment item = items[index] as Segment;
                int deltaX = left - region.Left;
                int deltaY = top - region.Top;
                return new Segment(item.X + deltaX, item.Y + deltaY, item.Type, item.ArcHeight);
            }

            /// <summary>
            /// Extends the bounds without adding a point, so the space counts in Rectangle, Width
            /// and Height but is never drawn.
            /// </summary>
            public void AddSpace(int x, int y)
            {
                region.UnionWith(x, y);
                left = region.Left;
                top = region.Top;
            }

            /// <summary>
            /// The first point only seeds the region. Each later straight point extends it by its
            /// own position, and each arc extends it by the bounds of the half-circle from the
            /// previous point, so a bulging arc is included. Arcs are measured in units, with
            /// ArcHeight as the radius.
            /// </summary>
            public void Add(Segment segment)
            {
                if (items.Count == 0)
                {
                    region.UnionWith(segment.X, segment.Y);
                }
                else
                {
                    Segment last = this[Count - 1];
                    switch (segment.Type)
                    {
                        case ArcType.Straight:
                            region.UnionWith(segment.X, segment.Y);
                            break;
                        case ArcType.Clockwise:
                        case ArcType.CounterClockwise:
                            ArcInfo arc = getArcInfo(last.Point, segment.Point, segment.Type, segment.ArcHeight);
                            region.UnionWith(arc.ArcBounds);
                            break;
                    }
                }
                left = region.Left;
                top = region.Top;
                items.Add(segment);
            }

            private Rectangle pointsToRect(int x1, int y1, int x2, int y2)
            {
                int minX = Math.Min(x1, x2);
                int minY = Math.Min(y1, y2);
                return new Rectangle(minX, minY, Math.Abs(x1 - x2), Math.Abs(y1 - y2));
            }

            public void Add(int x, int y)
            {
                Add(new Segment(x, y));
            }

            public void Add(int x, int y, ArcType type, double arcHeight)
            {
                Add(new Segment(x, y, type, arcHeight));
            }

            public Rectangle Rectangle { get { return region.Rectangle; } }

            /// <summary>
            /// Returns false only when the region lies entirely beyond one side of the graphics'
            /// clip bounds; touching an edge still counts as inside. The region's stored values are
            /// compared directly with ClipBounds.
            /// </summary>
            public bool InsideGraphic(Graphics graphics)
            {
                if (region.Right < graphics.ClipBounds.Left
                    || region.Left > graphics.ClipBounds.Right
                    || region.Bottom < graphics.ClipBounds.Top
                    || region.Top > graphics.ClipBounds.Bottom)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Setting Left moves every point and the region horizontally by the difference: with
            /// Left at 2, assigning 5 shifts everything by 3. The Right, Top and Bottom setters
            /// shift the same way until the named edge reaches the value, keeping the size.
            /// </summary>
            public int Left
            {
                get { return left; }
                set
                {
                    int delta = value - left;
                    shiftPoints(delta, 0);
                }
            }

            public int Right
            {
                get { return left + region.Width; }
                set
                {
                    int delta = value - (left + region.Width);
                    shiftPoints(delta, 0);
                }
            }

            public int Top
            {
                get { return top; }
                set
                {
                    int delta = value - Top;
                    shiftPoints(0, delta);
                }
            }

            public int Bottom
            {
                get { return top + region.Height; }
                set
                {
                    int delta = value - (top + region.Height);
                    shiftPoints(0, delta);
                }
            }

            public int Width { get { return region.Width; } }

            public int Height { get { return region.Height; } }

            /// <summary>
            /// Moves the stored segments in place and moves the region and left/top by the same
            /// delta. Bounds stay correct without recomputing arcs, since a translation does not
            /// change arc shapes.
            /// </summary>
            private void shiftPoints(int deltaX, int deltaY)
            {
                for (int i = 0; i < Count; i++)
                {
                    Segment p = this[i];
                    p.X += deltaX;
                    p.Y += deltaY;
                }
                region.Left = region.Left + deltaX;
                region.Top = region.Top + deltaY;
                left += deltaX;
                top += deltaY;
            }

            private void recalcRegion()
            {
                if (items.Count > 0)
                {
                    region = new RegionBuilder();
                    region.UnionWith(this[0].X, this[0].Y);
                    for (int i = 1; i < Count; i++)
                    {
                        Segment previouse = this[i - 1];
                        Segment segment = this[i];
                        switch (segment.Type)
                        {
                            case ArcType.Straight:
                                region.UnionWith(segment.X, segment.Y);
                                break;
                            case ArcType.Clockwise:
                            case ArcType.CounterClockwise:
                                ArcInfo arc = getArcInfo(previouse.Point, segment.Point, segment.Type, segment.ArcHeight);
                                region.UnionWith(arc.ArcBounds);
                                break;
                        }
                    }
                }
                left = region.Left;
                top = region.Top;
            }
        }

        /// <summary>
        /// One vertex of a path. A non-straight Type means the path reaches this point along a
        /// half-circle from the previous vertex, with ArcHeight as its radius.
        /// </summary>
        public class Segment
        {
            public int X;
            public int Y;
            public ArcType Type;
            public double ArcHeight;

            public Segment(int x, int y)
            {
                X = x;
                Y = y;
                Type = ArcType.Straight;
                ArcHeight = 0;
            }

            public Segment(int x, int y, ArcType type, double arcHeight)
            {
                X = x;
                Y = y;
                Type = type;
                ArcHeight = arcHeight;
            }

            public Point Point
            {
                get { return new Point(X, Y); }
            }
        }

        /// <summary>
        /// Straight joins two vertices with a line. The other two values draw a half-circle, and
        /// Draw sweeps them in opposite directions from the same start, so they bulge to opposite
        /// sides.
        /// </summary>
        public enum ArcType
        {
            Straight,
            Clockwise,
            CounterClockwise
        }

        public enum LineStyle
        {
            Solid,
            Dotted,
            Dashed
        }

        #endregion

		#region Vector Drawing
		#region Base item
        /// <summary>
        /// Base of everything a Drawing holds. Positions are in units; Draw, ToSVG and ToEMF
        /// receive pixel offsets and multiply by the drawing's Scale. OverlapUnits reports how far
        /// the item paints beyond its rectangle, which Drawing uses to size margins.
        /// </summary>
        public abstract class VectorItem : IComparable
        {
            public bool Visible;
            /// <summary>
            /// Layer is compared first when sorting, so lower layers are emitted before higher
            /// ones; Order breaks ties within a layer.
            /// </summary>
            public int Layer;
            public int Order;

            public abstract double OverlapUnits { get; }

            public abstract void Draw(Drawing drawing, int incPixelX, int incPixelY);

            public abstract string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY);

            internal abstract void ToEMF(Drawing drawing, EMFFile file, Font useFont, int incPixelX, int incPixelY);

            public abstract int Left { get; set; }

            public abstract int Top { get; set; }

            public abstract int Right { get; set; }

            public abstract int Bottom { get; set; }

            public abstract System.Drawing.Rectangle Rectangle { get; }

            public VectorItem()
            {
                Visible = true;
            }

            /// <summary>
            /// Orders by Layer, then Order, then hash code. The hash fallback gives an order, but
            /// not insertion order, which is why Drawing.Sort assigns distinct Order values first.
            /// The argument must be a VectorItem.
            /// </summary>
            public int CompareTo(object obj)
            {
                VectorItem other = obj as VectorItem;
                if (Layer != other.Layer)
                {
                    return Layer.CompareTo(other.Layer);
                }
                if (Order != other.Order)
                {
                    return Order.CompareTo(other.Order);
                }
                return GetHashCode().CompareTo(other.GetHashCode());
            }
        }

        /// <summary>
        /// Thin wrapper that types an ArrayList as VectorItem. Sort relies on each item's
        /// CompareTo.
        /// </summary>
        public class VectorItemList
        {
            private ArrayList items = new ArrayList();

            public VectorItem this[int Index]
            {
                get { return (VectorItem)items[Index]; }
                set { items[Index] = value; }
            }

            public int Count
            {
                get { return items.Count; }
            }

            public void Clear()
            {
                items.Clear();
            }

            public int Add(VectorItem item)
            {
                return items.Add(item);
            }

            public void Remove(VectorItem item)
            {
                items.Remove(item);
            }

            public void RemoveAt(int index)
            {
                items.RemoveAt(index);
            }

            public void Insert(int index, VectorItem item)
            {
                items.Insert(index, item);
            }

            public int IndexOf(VectorItem item)
            {
                return items.IndexOf(item);
            }

            public void Sort()
            {
                items.Sort();
            }
        }
		#endregion

		#region Drawing class
		/// <summary>
		/// A Drawing is itself a VectorItem, so drawings can nest inside other drawings. It owns
		/// its item list, the measuring font, the pixels-per-unit scale, and the Graphics used for
		/// measuring and, after Create, for painting the bitmap.
		/// </summary>
		public class Drawing : VectorItem
		{
			#region private stuff
            private VectorItemList items;
			private Font font;
			/// <summary>
			/// Pixels per unit. The Font and UnitsPerChar setters recompute it from measurement;
			/// the Scale setter and Create(scaleBy, ...) overwrite it directly.
			/// </summary>
			private int scale;
			private Graphics graphics;
			private int unitsPerChar;
			/// <summary>
			/// Position of this drawing within its parent, in units. This is separate from region,
			/// which holds the bounds of the drawing's own items.
			/// </summary>
			private int left;
			private int top;
			private RegionBuilder region;

			/// <summary>
			/// Must run after font is assigned, because the scale computed at its end measures with
			/// that font; both constructors set the font first.
			/// </summary>
			private void setDefaults()
			{
                region = new RegionBuilder();
                items = new VectorItemList();
				unitsPerChar = 2;
				// Measuring needs a Graphics before any bitmap exists, so a 1 by 1 bitmap supplies
				// one until Create replaces it.
				graphics = Graphics.FromImage(new Bitmap(1, 1));
				top = 0;
				left = 0;
				Smoothing = true;
				BackColor = Color.Transparent;
				MarginInPixels = 0;
				scale = calcScale(graphics, font, unitsPerChar);
                Visible = true;
			}
			
			private class ImageSpecs
			{
				public int WidthPixels;
				public int HeightPixels;
				public int OffsetPixelsX;
				public int OffsetPixelsY;
			}

			#endregion

            internal Graphics Graphics
            {
                get { return graphics; }
            }

			#region properties

            /// <summary>
            /// The font used to compute unit size
            /// </summary>
            public Font Font
			{
				get { return font; }
				set {
					// Null is ignored, keeping the old font and scale. A new font recomputes the
					// scale, so items keep their unit sizes while their pixel sizes change.
					if (value == null) return;
					font = value;
					scale = calcScale(graphics, font, unitsPerChar);
				}
			}
			
			/// <summary>
			/// The scaling value for all drawing operation.
			/// </summary>
			public int UnitsPerChar
			{
				get { return unitsPerChar; }
				set {
					// Values below 1 are ignored, which also keeps calcScale from dividing by
					// zero.
					if (value < 1) return;
					unitsPerChar = value;
					scale = calcScale(graphics, font, unitsPerChar);
				}
			}

            public VectorItem this[int index]
            {
                get { return items[index]; }
            }

            public int Count {
                get { return items.Count; }
            }

            /// <summary>
            /// Clears items and bounds but leaves the drawing's own position unchanged.
            /// </summary>
            public void Clear()
			{
                items.Clear();
                region = new RegionBuilder();
			}

            /// <summary>
            /// Direct assignment bypasses font measurement; the next change to Font or UnitsPerChar
            /// replaces this value.
            /// </summary>
            public int Scale
			{
				get { return (int)scale; }
				set { scale = value; }
			}

			#endregion

            /// <summary>
            /// Rebuilds bounds from the items' current positions, skipping invisible items, and
            /// always includes the origin, so Left and Top of the bounds are at most 0. Add neither
            /// includes the origin nor skips invisible items, so the two can disagree until this is
            /// called.
            /// </summary>
            public void RefreshBounds()
            {
                region = new RegionBuilder();
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Visible)
                        region.UnionWidth(items[i]);
                }
                region.UnionWith(0, 0);
            }

            /// <summary>
            /// Extends bounds by the item's current extent only; if the item moves afterwards, call
            /// RefreshBounds.
            /// </summary>
            public void Add(VectorItem item)
            {
                items.Add(item);
                region.UnionWidth(item);
            }

            /// <summary>
            /// Largest OverlapUnits among items whose rectangle touches an edge of the drawing's
            /// bounds, since only those can paint past the image edge. Invisible items are
            /// included. Example: a box with BorderRatio 0.25 on the left edge gives 0.125.
            /// </summary>
            public override double OverlapUnits 
            {
                get {
                    double result = 0;
                    Rectangle drawingRect = region.Rectangle;
                    for (int i = 0; i < Count; i++)
                    {
                        Rectangle itemRect = this[i].Rectangle;
                        if (itemRect.Left == drawingRect.Left || itemRect.Top == drawingRect.Top
                            || itemRect.Right == drawingRect.Right || itemRect.Bottom == drawingRect.Bottom)
                        {
                            if (this[i].OverlapUnits > result)
                            {
                                result = this[i].OverlapUnits;
                            }
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Rounded up: scale 10 with 0.125 units of overlap gives ceil(1.25) = 2 pixels.
            /// </summary>
            public int OverlapPixels
            {
                get { return (int)Math.Ceiling((double)scale * OverlapUnits); }
            }

            /// <summary>
            /// Bounds size in pixels without overlap; PixelTotalSize adds OverlapPixels once to
            /// each dimension.
            /// </summary>
            public Size PixelFaceSize
            {
                get {
                    return new Size(scale * region.Width, scale * region.Height);
                }
            }

            public Size PixelTotalSize
            {
                get
                {
                    return new Size((scale * region.Width) + OverlapPixels, (scale * region.Height) + OverlapPixels);
                }
            }

			/// <summary>
			/// When nested, adds this drawing's Left and Top, in pixels, to the offset passed to
			/// its children.
			/// </summary>
			public override void Draw(Drawing drawing, int incPixelX, int incPixelY) {
                int incX = Left * drawing.Scale + incPixelX;
                int incY = Top * drawing.Scale + incPixelY;
                drawItems(drawing, incX, incY);
			}

            /// <summary>
            /// Paints items in their current list order. ToSVG and ToEMF sort the list in place, so
            /// after either has run, this order follows the layers too.
            /// </summary>
            private void drawItems(Drawing drawing, int incPixelX, int incPixelY)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Draw(drawing, incPixelX, incPixelY);
                }
            }

            /// <summary>
            /// Numbers items by their current position before sorting, so items in the same layer
            /// keep their relative order. The sorted order stays in the list.
            /// </summary>
            public void Sort()
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Order = i;
                }
                items.Sort();
            }

            /// <summary>
            /// Sorts, then emits each visible item with (Left - region.Left) times Scale added to
            /// the incoming pixel offset. A single item is written at the same level without a
            /// group, and if it is invisible the result is empty. With several items, the visible
            /// ones are wrapped in a g element one tab deeper.
            /// </summary>
            public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
            {
                int i, incX, incY;
                string result = "";

                Sort();

                incX = (Left - region.Left) * drawing.Scale + incPixelX;
                incY = (Top - region.Top) * drawing.Scale + incPixelY;

                if (items.Count == 1)
                {
                    if (items[0].Visible)
                        result += items[0].ToSVG(drawing, level, incX, incY);
                }
                else
                {
                    result = tab(level) + "<g>\n";
                    for (i = 0; i < items.Count; i++)
                    {
                        if (items[i].Visible)
                            result += items[i].ToSVG(drawing, level + 1, incX, incY);
                    }
                    result += tab(level) + "</g>\n";
                }
                return result;
            }

            /// <summary>
            /// Same sort and offset as ToSVG. EMF has no grouping, so visible items simply append
            /// their records to the file in order.
            /// </summary>
            internal override void ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{
                Sort();
                int i;

                int incX = (Left - region.Left) * drawing.Scale + incPixelX;
                int incY = (Top - region.Top) * drawing.Scale + incPixelY;
					
                for(i = 0; i < items.Count; i++)
                {
                    if (items[i].Visible)
                        items[i].ToEMF(drawing, file, useFont, incX, incY);
                }
			}
			
			/// <summary>
			/// The margin is the larger of the requested margin and OverlapPixels, so borders are
			/// not cut off, and it is added on each side. The offset moves the bounds' top-left
			/// corner to (margin, margin). Example: bounds (-1,0,20,10), scale 10, margin 5 and
			/// overlap 2 give 210 by 110 pixels with offset (15, 5).
			/// </summary>
			private ImageSpecs getSpecs(int marginPixels)
			{
				ImageSpecs image = new ImageSpecs();
				int overlap, margin;

                Rectangle rect = region.Rectangle;

				// scale by percent width, height or both
#pragma warning disable RECS0064 // Struct returned by property or indexer is assigned to a local variable, but never used
                overlap = OverlapPixels;
#pragma warning restore RECS0064 // Struct returned by property or indexer is assigned to a local variable, but never used
                margin = marginPixels > overlap ? marginPixels : overlap;
                
                image.WidthPixels = rect.Width * scale + (margin * 2);
				image.HeightPixels = rect.Height * scale + (margin * 2);
				image.OffsetPixelsX = -(rect.Left * scale) + margin;
				image.OffsetPixelsY = -(rect.Top * scale) + margin;

				return image;
			}
			
			public Bitmap Create(int scaleBy, bool smoothing, Color backColor)
			{
				// Scale, smoothing and background are stored on the drawing and stay in effect
				// after this call; rendering then uses a zero requested margin.
				scale = scaleBy;
				Smoothing = smoothing;
				BackColor = backColor;
				return Create();
			}
            public Bitmap Create()
            {
                return Create(0);
            }
			/// <summary>
			/// The bitmap is one pixel larger than the specification in each direction, so strokes
			/// on the far edges still fit. If the specification has no width or height, a blank 1
			/// by 1 bitmap is returned without drawing. Otherwise the old Graphics is disposed and
			/// replaced by one on the new bitmap, which later measurements also use. Items are
			/// painted without sorting and without this drawing's own Left and Top.
			/// </summary>
			public Bitmap Create(int margin)
			{
				ImageSpecs image;
				image = getSpecs(margin);
				Bitmap result = new Bitmap(1, 1);

				if (image.WidthPixels >= 1 && image.HeightPixels >= 1)
				{
					result = new Bitmap((int)image.WidthPixels+1, (int)image.HeightPixels+1);
                    graphics.Dispose();
					graphics = Graphics.FromImage(result);

					graphics.SmoothingMode = Smoothing ? 
						SmoothingMode.AntiAlias : SmoothingMode.HighSpeed;
                    
                    graphics.Clear(BackColor);
					drawItems(this, image.OffsetPixelsX, image.OffsetPixelsY);
				}
                return result;
			}

			public string CreateSVG()
			{
				return CreateSVG("", Color.Transparent, 0);
			}

            /// <summary>
            /// Builds an SVG 1.1 document as text: the XML declaration, an optional creator
            /// comment, an svg element sized by getSpecs, an optional background rectangle, then
            /// the items through ToSVG at level 1 with the image offset.
            /// </summary>
            public string CreateSVG(string creator, Color backColor, int marginPixels)
			{
				ImageSpecs image = getSpecs(marginPixels);
				
                // header
		        string svg = toQuotes("<?xml version={0} encoding={1} standalone={2}?>\n", 
				        		new object[] {
				        			"1.0",
				        			"UTF-8",
				        			"no"
				        		}
				        	);
				
                // An empty creator adds no comment. Otherwise the creator is escaped by encodeXML
                // before it goes into the comment.
                if(creator != "") {
                    svg += "<!-- " + encodeXML(creator, false) + " -->\n";
                }
				
				svg += "\n";
				
				svg += toQuotes("<svg xmlns:svg={0} xmlns={1} version={2} width={3} height={4}>\n",
				                new object[] {
				                	"http://www.w3.org/2000/svg",
				                	"http://www.w3.org/2000/svg",
				                	"1.1",
				                	image.WidthPixels,
				                	image.HeightPixels
				                }
				               );
				
                // draw optional background transparent colored square
                if(backColor != Color.Transparent)
                {
                    // Color equality compares more than the ARGB value, so only Color.Transparent
                    // itself skips this rectangle. toHexCode drops alpha, so a partly transparent
                    // background is written opaque.
                    svg += tab(1) + toQuotes("<rect x={0} y={1} width={2} height={3} fill={4}/>\n",
		                          new object[] {
                              0, 0,
                              image.WidthPixels,
                              image.HeightPixels,
                              toHexCode(backColor)
		                          }
		                         );
                }
				
				// draw our vector shapes
				svg += ToSVG(this, 1, image.OffsetPixelsX, image.OffsetPixelsY);
				
				// close off
				svg += "</svg>\n";
				
				
				return svg;
			}
			
            /// <summary>
            /// Writes the drawing as EMF in this order: the map mode; a font object with handle 3
            /// sized to one text line; an optional background rectangle; every visible item's
            /// records; then the stock font, selected before handle 3 is deleted. Item records
            /// create handles 1 and 2 and free them after each item, so these handles are never in
            /// use twice at once.
            /// </summary>
            public void CreateEMF(BinaryWriter output, string creator, Color backColor, int marginPixels)
			{
				ImageSpecs image;
				EMFFile file = new EMFFile();
				double ratioWidthToHeight;
                FontFamily fontFamily;
				// A font name longer than 32 characters makes the pad count negative, and the
				// string constructor throws.
				string fontName = font.Name + new string('\0', 32 - font.Name.Length); // must be 32 characters
				
                fontFamily = font.FontFamily;
                // Ascent divided by line spacing: the share of a text line above the baseline. The
                // EMF font height is that share of one line in pixels.
                ratioWidthToHeight = (double)fontFamily.GetCellAscent(FontStyle.Regular) / (double)fontFamily.GetLineSpacing(FontStyle.Regular);

                Font useFont;

				// Example: scale 10, 2 units per char and a ratio of 0.75 give an em of 15 pixels.
				// useFont, built at that pixel size, is the font Caption.ToEMF measures character
				// advances with.
				int em = toInt(scale * unitsPerChar * ratioWidthToHeight);
				
                useFont = new System.Drawing.Font(font.Name, em, GraphicsUnit.Pixel);
			
				image = getSpecs(marginPixels);

                file.Add(EMR.SetMapMode, 1); // create 1:1 scale mapping
                // Bold fonts get weight 700 and all others 400. The padded name is packed two
                // characters per value by EMFRecord.Add.
                file.Add(EMR.ExtCreateFontIndirectW,3,em,0,0,0,(font.Bold)?700:400,16777216,0,fontName); // create a font
                file.Add(EMR.SelectObject, 3); // select the font (id 3)

                if (backColor != Color.Transparent)
                {
                    file.Add(EMR.SelectObject, 0x80000008); // NULL_PEN
                    file.Add(EMR.CreateBrushIndirect, 1, 0, backColor, 0);
                    file.Add(EMR.SelectObject, 1); // backgrouund brush
                    file.Add(EMR.Rectangle, 0, 0, image.WidthPixels, image.HeightPixels);
                    file.Add(EMR.SelectObject, 0x80000000); // clean up background brush
                    file.Add(EMR.DeleteObject, 1);
                }

                // Items are emitted after the font is selected and before it is deleted, so
                // caption records draw with it.
                ToEMF(this, file, useFont, image.OffsetPixelsX, image.OffsetPixelsY);
                file.Add(EMR.SelectObject, 0x80000011); // default font
                file.Add(EMR.DeleteObject, 3);      // clean up font
                // Set after the records but before Write, which reads its length for the header.
                file.Description = creator;
				file.Write(output, image.WidthPixels, image.HeightPixels);
			}
			
			public Size MeasureUnits(string text)
			{
				return Vector.MeasureUnits(graphics, font, unitsPerChar, text);
			}
			
			/// <summary>
			/// Clamps only the width; the height stays as measured.
			/// </summary>
			public Size MeasureUnits(string text, int minUnitWidth)
			{
				Size measure = MeasureUnits(text);
				if(measure.Width < minUnitWidth) measure.Width = minUnitWidth;
				return measure;
			}
			
			/// <summary>
			/// The maximum is tested only when the minimum did not apply, so with a minimum of 5
			/// and a maximum of 4, a width of 3 becomes 5.
			/// </summary>
			public Size MeasureUnits(string text, int minUnitWidth, int maxUnitWidth)
			{
				Size measure = MeasureUnits(text);
				if(measure.Width < minUnitWidth) measure.Width = minUnitWidth;
				else if(measure.Width > maxUnitWidth) measure.Width = maxUnitWidth;
				return measure;
			}

            /// <summary>
            /// Pixel limits become units by floor division: 95 and 200 pixels at scale 10 become 9
            /// and 20 units.
            /// </summary>
            public Size MeasureUnitsLimitByPixel(string text, int minPixelWidth, int maxPixelWidth)
            {
                int minUnitWidth = PixelsToUnits(minPixelWidth);
                int maxUnitWidth = PixelsToUnits(maxPixelWidth);
#pragma warning disable RECS0064 // Struct returned by property or indexer is assigned to a local variable, but never used
                return MeasureUnits(text, minUnitWidth, maxUnitWidth);
#pragma warning restore RECS0064 // Struct returned by property or indexer is assigned to a local variable, but never used
            }
            public int PixelsToUnits(int pixels)
            {
                return Vector.PixelsToUnits(pixels, graphics, font, unitsPerChar);
            }

            public override int Left
            {
                get { return left; }
                set { left = value; }
            }

            public override int Top
            {
                get { return top; }
                set { top = value; }
            }

            /// <summary>
            /// Right and Bottom are left or top plus the bounds' size. Setting them moves left or
            /// top until that edge reaches the value, leaving the bounds unchanged.
            /// </summary>
            public override int Right
            {
                get { return left + region.Width; }
                set { left = value - region.Width; }
            }

            public override int Bottom
            {
                get { return top + region.Height; }
                set { top = value - region.Height; }
            }

            /// <summary>
            /// Position comes from left and top but size from region, so this corner can differ
            /// from region.Rectangle's.
            /// </summary>
            public override System.Drawing.Rectangle Rectangle
            {
                get { return new Rectangle(left, top, region.Width, region.Height); }
            }

            #region public properties

            /// <summary>
            /// Chooses AntiAlias over HighSpeed when Create paints the bitmap.
            /// </summary>
            public bool Smoothing;

			/// <summary>
			/// Color the bitmap is cleared to before painting in Create.
			/// </summary>
			public Color BackColor;
			
			public int MarginInPixels;
			
            #endregion

            /// <summary>
            /// The font is assigned before setDefaults because that method measures the scale with
            /// it.
            /// </summary>
            public Drawing()
            {
                font = new Font(FontFamily.GenericSansSerif, 12F);
                setDefaults();
            }

            public Drawing(Font font)
            {
                this.font = font;
                setDefaults();
            }
		
		}
			#endregion
		
		#region Vector Drawing Items
		
        #region Line
		/// <summary>
		/// The line is vector drawing object represents an arbitrary line 
		/// or vector arraw drawn from one point to another.
		/// </summary>
		public class Line : VectorItem
		{
			#region Private stuff
			
            /// <summary>
            /// Vertices of a polyline in units. The bounds may be wider than the vertices because
            /// Add pads straight horizontal and vertical lines.
            /// </summary>
            SegmentList segments;

			#region Private class LineSpecs
			/// <summary>
			/// Pixel form of the line for one render: scaled points, an optional arrowhead
			/// triangle, and scaled bounds used by the EMF path records.
			/// </summary>
			private class LineSpecs
			{
				public PointList EndMarker;
				public PointList Points;
	            public Rectangle Bounds;

                public LineSpecs()
                {
                    EndMarker = new PointList();
                    Points = new PointList();
                }
                /// <summary>
                /// Builds a triangular arrowhead at Points[tipIndex], taking the direction from the
                /// point `direction` steps earlier. The head's sides are sqrt(5) times length long,
                /// at plus and minus 30° from the line. The tip vertex is then pulled back by half
                /// a side, so the stroke ends inside the triangle. Example: start (0,0), tip
                /// (100,0), length 10 gives sides of 22.36, marker points (100,0), (80,-11) and
                /// (80,11), and a line ending at (88,0).
                /// </summary>
                private void computeMarker(int tipIndex, int direction, double length, PointList marker)
                {
                    Point start = Points[tipIndex - direction];
                    Point tip = Points[tipIndex];

                    double angle = 30 * (Math.PI / 180.00);

                    double dist = Math.Sqrt(5 * Math.Pow(length, 2));
                    double radians = Math.Atan2(start.Y - tip.Y, start.X - tip.X);
                    Point p1, p2;

                    p1 = new Point((int)(Math.Cos(radians + angle) * dist + tip.X), (int)(Math.Sin(radians + angle) * dist + tip.Y));
                    p2 = new Point((int)(Math.Cos(radians - angle) * dist + tip.X), (int)(Math.Sin(radians - angle) * dist + tip.Y));
                    marker.Clear();
                    marker.Add(tip);
                    marker.Add(p1);
                    marker.Add(p2);
                    Points[tipIndex] = new Point((int)(Math.Cos(radians) * (dist / 2) + tip.X), (int)(Math.Sin(radians) * (dist / 2) + tip.Y));
                }

                /// <summary>
                /// Needs at least two points; a single-point line gets no arrowhead.
                /// </summary>
                public void AddEndMarker(double length)
                {
                    if (Points.Count >= 2)
                    {
                        computeMarker(Points.Count - 1, 1, length, EndMarker);
                    }
                }
            }
            #endregion
			
			/// <summary>
			/// Scales the segments to pixels and adds an arrowhead ArrowRatio times Scale pixels
			/// long. Because the arrowhead moves the last point, every output path uses the
			/// shortened line. Bounds come from the padded unit bounds.
			/// </summary>
			private LineSpecs getLineSpecs(int scale, int incPixelX, int incPixelY)
			{
				LineSpecs specs = new LineSpecs();
				
                specs.Bounds = scaleRectangle(segments.Rectangle, scale, incPixelX, incPixelY);

				for(int i = 0; i < segments.Count; i++) 
				{
                    Segment p = segments.Get(i);
                    specs.Points.Add(scalePoint(p.X, p.Y, scale, incPixelX, incPixelY));
				}
				if(Arrow) {
					specs.AddEndMarker(scale * ArrowRatio);
				}
				

				return specs;
			}
			
			#endregion
			
			#region Public sruff
			/// <summary>
			/// Lines report no overlap, so their stroke width does not enlarge the image margin.
			/// </summary>
			public override double OverlapUnits { get { return 0; } }
			
			#region public properties
			/// <summary>
			/// Line color.
			/// </summary>
			public Color Color;

            public LineStyle LineStyle;
			
			/// <summary>
			/// Indicates an arraw will paint at the end of the line.
			/// </summary>
			public bool Arrow;
			
		    
            /// <summary>
			/// Border width relative to the default scale.
			/// </summary>
			public double BorderRatio;

            /// <summary>
			/// Arrow size relative to the default scale.
			/// </summary>
			public double ArrowRatio;

            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }

            #endregion
			#region constructors
            /// <summary>
            /// Builds a two-point line with ArrowRatio 1. The color-and-ratio constructor instead
            /// sets ArrowRatio to twice the border ratio.
            /// </summary>
            public Line(int X1, int Y1, int X2, int Y2, Color color, double borderRatio)
            {
                segments = new SegmentList();
                Color = color;
                LineStyle = LineStyle.Solid;
                BorderRatio = borderRatio;
                ArrowRatio = 1;
                Arrow = false;
                Add(new Point(X1, Y1));
                Add(new Point(X2, Y2));
            }

            public Line()
            {
                segments = new SegmentList();
                Color = Color.Black;
                LineStyle = LineStyle.Solid;
                BorderRatio = .5;
                ArrowRatio = 1;
                Arrow = false;
            }

            public Line(Color color, double borderRatio)
            {
                segments = new SegmentList();
                Color = color;
                LineStyle = LineStyle.Solid;
                BorderRatio = borderRatio;
                ArrowRatio = borderRatio * 2;
                Arrow = false;
            }
			#endregion
			#region public methods
            /// <summary>
            /// clears all the segments of the line.
            /// </summary>
            public void Clear()
            {
                segments.Clear();
            }

            public void Add(Point point)
            {
                Add(point.X, point.Y);
            }

            /// <summary>
            /// If the new point has the same X as the previous one, the bounds are widened by one
            /// unit on each side at the new point; the same happens vertically for a matching Y.
            /// This gives vertical and horizontal lines a nonzero width or height. Example: (5,0)
            /// then (5,10) gives bounds spanning x 4 to 6 and y 0 to 10. Only the bounds change,
            /// not the drawn line.
            /// </summary>
            public void Add(int x, int y)
            {
                if (segments.Count >= 1)
                {
                    Segment lastPos = segments[segments.Count - 1];
                    if (lastPos.X == x)
                    {
                        segments.AddSpace(x - 1, y);
                        segments.AddSpace(x + 1, y);
                    }
                    if (lastPos.Y == y)
                    {
                        segments.AddSpace(x, y - 1);
                        segments.AddSpace(x, y + 1);
                    }
                }
                segments.Add(x, y);
            }

            /// <summary>
            /// Strokes the polyline with a pen in LineStyle, then fills the arrowhead as a closed
            /// triangle in the line color.
            /// </summary>
            public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
			{

                GraphicsPath shape = new GraphicsPath();
                GraphicsPath markerShape = new GraphicsPath();

                LineSpecs specs = getLineSpecs(drawing.Scale, incPixelX, incPixelY);

                Pen pen = getPen(Color, scaleWidth(BorderRatio, drawing.Scale), LineStyle);

                for (int i = 1; i < specs.Points.Count; i++)
                {
                    shape.AddLine(specs.Points[i - 1], specs.Points[i]);
                }
                drawing.Graphics.DrawPath(pen, shape);

                if (specs.EndMarker.Count > 0)
                {
                    for (int i = 1; i < specs.EndMarker.Count; i++)
                    {
                        markerShape.AddLine(specs.EndMarker[i - 1], specs.EndMarker[i]);
                    }
                    markerShape.CloseFigure();
                    drawing.Graphics.FillPath(new SolidBrush(Color), markerShape);
                }
			}
			#endregion

            #region implement ToSVG
            /// <summary>
            /// Writes the line as an unfilled polyline carrying its dash pattern. If there is an
            /// arrow, it adds a filled polygon with no stroke.
            /// </summary>
            public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
            {
                int borderWidth;
                string svg = "";
                string points = "";

                LineSpecs specs = getLineSpecs(drawing.Scale, incPixelX, incPixelY);

                borderWidth = scaleWidth(BorderRatio, drawing.Scale);

                points = "";
                for (int i = 0; i < specs.Points.Count; i++) 
                {
                    points += specs.Points[i].X.ToString() + "," + specs.Points[i].Y.ToString() + " ";
                }
        
                svg += tab(level) + toQuotes("<polyline fill={0} stroke={1} stroke-width={2} stroke-dasharray={3} points={4}/>\n",
                    new object[] {
                    "none",
                    toHexCode(Color),
                    borderWidth,
                    getDashArray(borderWidth, LineStyle),
                    points.Trim()
                    }
                );

                if (specs.EndMarker.Count > 0)
                {
                    points = "";
                    for (int i = 0; i < specs.EndMarker.Count; i++)
                    {
                        points += specs.EndMarker[i].X.ToString() + "," + specs.EndMarker[i].Y.ToString() + " ";
                    }
                    svg += tab(level) + toQuotes("<polygon fill={0} stroke={1} points={2}/>\n",
                    new object[] {
                    toHexCode(Color),
					"none",
                    points.Trim()
                    }
                    );
                }
              	      
                return svg;
            }
			#endregion

			#region implement ToEMF
            /// <summary>
            /// Creates brush 1 in the line color for the arrowhead and pen 2 for the stroke. It
            /// strokes the line path, fills the arrow path, then selects stock objects so both
            /// handles are no longer selected when they are deleted. A line with no points writes
            /// nothing.
            /// </summary>
            internal override void ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{
				int borderWidth;
				LineSpecs specs = getLineSpecs(drawing.Scale, incPixelX, incPixelY);
				
				borderWidth = scaleWidth(BorderRatio, drawing.Scale);
			
                if(specs.Points.Count >= 1)
                {
                    file.Add(EMR.CreateBrushIndirect, 1, 0, Color, 0); // build a filling brush
                    file.Add(EMR.SelectObject, 1); 			// select the brush (Id 1)
                    file.Add(EMR.SetPolyFillMode, 2);
                    file.Add(EMR.CreatePen, 2, getEMFLineStyle(LineStyle), borderWidth, 0, Color); // create a border pen
                    file.Add(EMR.SelectObject, 2);			// select the pen (Id 2)

                    file.Add(EMR.BeginPath);
                    file.Add(EMR.MoveToEx,specs.Points[0].X, specs.Points[0].Y);
                    for(int i = 1; i < specs.Points.Count; i++)
                    {
                        file.Add(EMR.LineTo,specs.Points[i].X, specs.Points[i].Y);
                    }
                    file.Add(EMR.EndPath);

                    file.Add(EMR.StrokePath,specs.Bounds.Left, specs.Bounds.Top, specs.Bounds.Right, specs.Bounds.Bottom);

                    if (specs.EndMarker.Count > 0)
                    {
                        file.Add(EMR.BeginPath);
                        file.Add(EMR.MoveToEx, specs.EndMarker[0].X, specs.EndMarker[0].Y);
                        for (int i = 1; i < specs.EndMarker.Count; i++)
                        {
                            file.Add(EMR.LineTo, specs.EndMarker[i].X, specs.EndMarker[i].Y);
                        }
                        file.Add(EMR.EndPath);
                        file.Add(EMR.FillPath, specs.Bounds.Left, specs.Bounds.Top, specs.Bounds.Right, specs.Bounds.Bottom);

                    }

                    file.Add(EMR.SelectObject, 0x80000000); // backgrouune brush
                    file.Add(EMR.DeleteObject, 1); // destroy brush after use (Id 1)

                    file.Add(EMR.SelectObject, 0x80000007); // back ground pen
                    file.Add(EMR.DeleteObject, 2); // destroy pen after use (Id 2)
                }

			}
			#endregion
			
			#endregion
		}
		#endregion
        #region Caption

        /// <summary>
        /// Captions are a textual items draw on the vector drawing
        /// </summary>
        public class Caption : VectorItem
        {
            /// <summary>
            /// Two points, the corners of the text area in units.
            /// </summary>
            private SegmentList segments;
			
			#region implement Draw()
            /// <summary>
            /// Paints only when the bounds overlap the clip area. Text is laid out inside the
            /// scaled area with the drawing's font as is and flags taken from Format.
            /// </summary>
            public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
			{
                try
                {
                    if (segments.InsideGraphic(drawing.Graphics))
                    {
                        Rectangle bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
                        TextRenderer.DrawText(drawing.Graphics, Text, drawing.Font, bounds, ForeColor, BackColor, toTextRendererFlags(Format));
                    }
                }
                catch
                {
                    // User might be changing color or text field while the graphic is redrawing
                }
			}
			#endregion
			
			private StringFormat toDrawStringFlags(TextFormat format)
			{
				StringFormat flag = new StringFormat(StringFormatFlags.LineLimit);
				if(format.CenterHorizontal) flag.Alignment = StringAlignment.Center;
				if(format.CenterVertical) flag.LineAlignment = StringAlignment.Center;
                flag.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
                if (format.RightToLeft) flag.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                return flag;
			}
			
			/// <summary>
			/// Always turns off '&amp;' prefix handling, keeps the existing clip and removes
			/// padding. Centering, ellipsis and direction are added from the format.
			/// </summary>
			private TextFormatFlags toTextRendererFlags(TextFormat format)
			{
				TextFormatFlags flags;
                // PreserveGraphicsClipping - prevent GDI from overwriting alreay drawn images outside the bounding rectangle
                flags = TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsClipping | TextFormatFlags.NoPadding;
				if(format.CenterHorizontal) flags = flags | TextFormatFlags.HorizontalCenter;
				if(format.CenterVertical) flags = flags | TextFormatFlags.VerticalCenter;
				if(format.Ellipsis) flags = flags | TextFormatFlags.EndEllipsis;
                if (format.RightToLeft) flags = flags | TextFormatFlags.RightToLeft;
                return flags;
			}
			
			/// <summary>
			/// Writes a text element anchored at the box's horizontal center, with one tspan per
			/// '\n'-separated line, each moving down one line height. The start is raised by the
			/// part of a line below the ascent, so the first baseline falls one ascent below the
			/// box top. Example: with a line height of 20 and a ratio of 0.75, y starts at top - 5
			/// and the first baseline is top + 15.
			/// </summary>
			public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
			{
                Rectangle box;
				string svg;
                string direction = Format.RightToLeft ? "rtl" : "ltr";
                double ratioWidthToHeight;

                ratioWidthToHeight = (double)drawing.Font.FontFamily.GetCellAscent(FontStyle.Regular) / (double)drawing.Font.FontFamily.GetLineSpacing(FontStyle.Regular);

                int i;
                int incX;
                int incY;
                // Despite its name, this local holds the pixel height of one text line: Scale
                // times UnitsPerChar.
                int unitsPerChar = drawing.Scale * drawing.UnitsPerChar;
                string[] lines = Text.Split('\n');
                
                box = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);

                incY = box.Top -  toInt(unitsPerChar * (1 - ratioWidthToHeight));
                incX = box.Left + box.Width / 2;
					
				svg = tab(level);

                svg += toQuotes("<text x={0} y={1} fill={2} font-family={3} font-size={4} text-anchor={5} direction={6}>\n",
								new Object[] {
									incX,
									incY,
                                    toHexCode(ForeColor),
                                    drawing.Font.Name,
                                    drawing.Font.SizeInPoints.ToString() + "pt",
                                    "middle",
                                    direction
								}
							);
				
				for(i = 0; i < lines.Length; i++)
				{
					svg += tab(level+1) + 
                        toQuotes("<tspan x={0} dy={1} unicode-bidi={2}>", new object[]{
                                         incX,
                                         unitsPerChar,
                                         "embed" }
                                         ) +
                        encodeXML(lines[i],true)+"</tspan>\n";
					
				}
				
				svg += tab(level) + "</text>\n";
				
				return svg;
			}
			
			/// <summary>
			/// Adds Center (6) when CenterHorizontal is set and RTL (256) when RightToLeft is set,
			/// giving 0, 6, 256 or 262. Adding NoUpdateCP, which is 0, changes nothing.
			/// </summary>
			private int getEMFFlags()
			{
				int flags = 0;
                flags |= Format.CenterHorizontal ? (int)TA.Center + (int)TA.NoUpdateCP : 0;
                if (Format.RightToLeft) flags |= (int)TA.RTL;
				return flags;
			}
			
            /// <summary>
            /// Writes one ExtTextOutW record per line, with per-character advances measured with
            /// useFont. Background mode, text color and alignment are set once for all lines. x is
            /// the box center when centered and the left edge otherwise. y starts at the box top
            /// and moves down one line height per line.
            /// </summary>
            internal override void ToEMF(Drawing drawing, EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{				
                Rectangle box;
				int i,incX,incY,unitsPerChar,tabSize;
				string[] lines = Text.Split('\n');

                box = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
					
				unitsPerChar = drawing.Scale * drawing.UnitsPerChar;
                incX = Format.CenterHorizontal ? box.Left + box.Width / 2 : box.Left;

                file.Add(EMR.SetBkMode, 1);
                file.Add(EMR.SetTextColor, ForeColor);
                file.Add(EMR.SetTextAlign, getEMFFlags()); // horizontal alignment and reading direction
                incY = box.Top;
				
				for(i = 0; i < lines.Length; i++)
				{
					string line = lines[i];
					int[] spaces = new int[line.Length];
					Size lastSize;
					
					// Every measured string ends in "*", so the difference between consecutive
					// suffix widths is the advance of the character added in front. Example for
					// "ab": "*" is 7 wide, "b*" 15 and "ab*" 24, giving advances of 9 for 'a' and
					// 8 for 'b'.
					Size unitSize = Vector.MeasurePixels(drawing.Graphics, useFont, "*");
					lastSize = unitSize;
					for(int n = line.Length-1; n >= 0; n--)
					{
						// get the width of the added character
						Size currSize = Vector.MeasurePixels(drawing.Graphics, useFont, line.Substring(n) + "*");
						spaces[n] = currSize.Width - lastSize.Width;
						lastSize = currSize;
					}
					
					for(int n = 0; n < line.Length; n++)
					{
						// Advances are shrunk by SpacingFactor and truncated: at 0.95, 9 becomes 8
						// and 8 becomes 7.
						spaces[n] = (int)(spaces[n] * SpacingFactor);
					}
					
					// Forces the value to a multiple of four. 76 plus twice the length is even, so
					// adding its remainder mod 4 (0 or 2) rounds it up: a length of 3 gives 82,
					// then 84.
					tabSize = 76 + (line.Length*2);
					tabSize = tabSize + (tabSize % 4);
					
                    // EMFRecord.Add packs the line two characters per value and adds one value per
                    // character for the advance widths, in that order after the fixed fields.
                    file.Add(EMR.ExtTextOutW, box.Left, incY, box.Right, incY+unitsPerChar, 2, 0, 0, incX, incY, line.Length, 0x4C, 0, 0, 0, 0xFFFFFFF, 0xFFFFFFF, tabSize, line, spaces);
                    incY = incY + unitsPerChar;
				}
			}
			
			#region public stuff
            #region public properties

			public string Text;

            
			public Color ForeColor;

			public Color BackColor;

            public TextFormat Format;

            /// <summary>
            /// Applied only to the advances written in ToEMF.
            /// </summary>
            private double SpacingFactor = .95;
			
            public override double OverlapUnits
            {
                get{ return 0;}
            }

            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }
			#endregion
			#region constructors
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="text"></param>
			/// <param name="area">Size measured in drawing units</param>
			/// <param name="foreColor"></param>
			/// <param name="backColor"></param>
			/// <param name="format"></param>
            public Caption(string text, Rectangle area, Color foreColor, Color backColor, TextFormat format)
			{
                // The area's two corners seed the bounds; the area is in units.
                segments = new SegmentList();
				Text = text;
				ForeColor = foreColor;
				BackColor = backColor;
                Format = format;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
			}
			#endregion
			
			#endregion
        }
		
		#endregion
        #region Oval
		public class Oval : VectorItem
		{
			#region private stuff

            private SegmentList segments;
			#endregion
            #region Public methods
			/// <summary>
			/// Half the border width, since the stroke straddles the outline: BorderRatio 0.25
			/// overlaps 0.125 units.
			/// </summary>
			public override double OverlapUnits { get { return BorderRatio / 2.0; } }

			/// <summary>
			/// Fills first, then strokes over the fill's edge, always with a solid pen.
			/// </summary>
			public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
			{
				if(segments.InsideGraphic(drawing.Graphics))
                {
                    Rectangle bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
                    Pen borderPen = new Pen(BorderColor, (float)scaleWidth(BorderRatio, drawing.Scale));
                    drawing.Graphics.FillEllipse(new SolidBrush(BackColor), bounds);
                    drawing.Graphics.DrawEllipse(borderPen, bounds);
                }
			}
            #endregion
			
			#region implement ToSVG()
			public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
			{
                Rectangle bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
				int borderWidth = scaleWidth(BorderRatio, drawing.Scale);
				
				// The radii are half the pixel bounds and the center is the corner plus the radii.
				// Values may be fractional: a width of 25 gives an rx of 12.5.
				double rx = bounds.Width/2.0;
				double ry = bounds.Height/2.0;
								
				string svg = tab(level) + 
	    			toQuotes("<ellipse cx={0} cy={1} rx={2} ry={3} fill={4} stroke={5} stroke-width={6}/>\n",
	    				new object[] {
	    					bounds.X + rx,
	    					bounds.Y + ry,
	    					rx,
				    		ry,
				    		Vector.toHexCode(BackColor),
				    		Vector.toHexCode(BorderColor),
				    		borderWidth
				    	}
				   );
				    			
				return svg;
			}
			#endregion
			
			#region implement ToEMF() 
			/// <summary>
			/// Writes an Ellipse record framed by creating, selecting and releasing brush 1 and pen
			/// 2. The border pen is always solid here.
			/// </summary>
			internal override void  ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{
                Rectangle bounds;

				int borderWidth = scaleWidth(BorderRatio, drawing.Scale);

                bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
			
				file.Add(EMR.CreateBrushIndirect, 1, 0, BackColor, 0); // build a filling brush
				file.Add(EMR.SelectObject, 1);  					// select the brush (Id 1)
				file.Add(EMR.SetPolyFillMode, 2); 					// WINDING FILL instead of ALTERNATE Fill
				file.Add(EMR.CreatePen, 2, getEMFLineStyle(LineStyle.Solid),borderWidth, 0, BorderColor); // create a border pen
				file.Add(EMR.SelectObject, 2);						// select the pen (Id 2)
	
			    file.Add(EMR.Ellipse, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);
            
                file.Add(EMR.SelectObject, 0x80000000); // backgrouune brush
                file.Add(EMR.DeleteObject, 1); // destroy brush after use (Id 1)
                
                file.Add(EMR.SelectObject, 0x80000007); // back ground pen
                file.Add(EMR.DeleteObject, 2); // destroy pen after use (Id 2)
            }
			#endregion
			#region public stuff
            #region public properties

			public Color BackColor;
			
			public Color BorderColor;
			
			public double BorderRatio;

            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }
			#endregion
			
			#region constructors

			public Oval(Rectangle area,
				        Color backColor,
				        Color borderColor,
				        double borderRatio
				       )
			{
				segments = new SegmentList();
				BackColor = backColor;
				BorderColor = borderColor;
				BorderRatio = borderRatio;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
			}
			#endregion
			#endregion
		}
		#endregion
        #region Box
		
		/// <summary>
		/// The class for drawing a rectangular shape.
		/// </summary>
		public class Box : VectorItem
		{
            #region private stuff

            private SegmentList segments;

            #endregion
            #region public methods

            #region implement Draw()
            /// <summary>
            /// Fills first, then strokes with a pen in LineStyle.
            /// </summary>
            public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
			{
                if (segments.InsideGraphic(drawing.Graphics))
                {
                    Rectangle bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
                    Pen borderPen = getPen(BorderColor, scaleWidth(BorderRatio, drawing.Scale), LineStyle);
                    drawing.Graphics.FillRectangle(new SolidBrush(BackColor), bounds);
                    drawing.Graphics.DrawRectangle(borderPen, bounds);
                    
                }
			}
            #endregion

            #region implement ToSVG()
            public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
			{
				string svg;
                Rectangle bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
                int borderWidth = scaleWidth(BorderRatio, drawing.Scale);


                svg = tab(level) + toQuotes("<rect x={0} y={1} width={2} height={3} fill={4} stroke={5} stroke-width={6}/>\n",
                                            new object[] {
                                                    bounds.X, bounds.Y,
                                                    bounds.Width, bounds.Height,
                                                    toHexCode(BackColor),
                                                    toHexCode(BorderColor),
                                                    borderWidth
                                                  }
                                            );


				return svg;
			}
			#endregion

			#region implement ToEMF()
			/// <summary>
			/// Writes a Rectangle record framed by creating, selecting and releasing brush 1 and
			/// pen 2.
			/// </summary>
			internal override void ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{				
				int borderWidth = scaleWidth(BorderRatio, drawing.Scale);

                Rectangle bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);
			
		    	file.Add(EMR.CreateBrushIndirect, 1, 0, BackColor, 0); // build a filling brush
		    	file.Add(EMR.SelectObject, 1);  			// select the brush (Id 1)
		    	file.Add(EMR.SetPolyFillMode, 2);
		    	file.Add(EMR.CreatePen, 2, getEMFLineStyle(LineStyle.Solid), borderWidth, 0, BorderColor); // create a border pen
		    	file.Add(EMR.SelectObject, 2);				// select the pen (Id 2)
	    	
                file.Add(EMR.Rectangle, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);


                file.Add(EMR.SelectObject, 0x80000000); // backgrouune brush
                file.Add(EMR.DeleteObject, 1); // destroy brush after use (Id 1)

                file.Add(EMR.SelectObject, 0x80000007); // back ground pen
                file.Add(EMR.DeleteObject, 2); // destroy pen after use (Id 2)

            }
			#endregion
            #endregion

			public Color BackColor;
			
			public Color BorderColor;
			
			public double BorderRatio;

            public LineStyle LineStyle;

			public override double OverlapUnits { get { return BorderRatio / 2; } }

            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }

			#region constructors
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="area"></param>
			/// <param name="backColor"></param>
			/// <param name="borderColor"></param>
			/// <param name="borderRatio"></param>
			public Box(Rectangle area,
				       Color backColor,
				       Color borderColor,
				       double borderRatio
				      )
			{
				segments = new SegmentList();
				BackColor = backColor;
				BorderColor = borderColor;
				BorderRatio = borderRatio;
                LineStyle = LineStyle.Solid;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
			}

            /// <summary>
            /// The two shorter constructors default BorderRatio to 0.125; the last one also takes
            /// the line style.
            /// </summary>
            public Box(Rectangle area,
                       Color backColor,
                       Color borderColor
                      )
            {
                segments = new SegmentList();
                BackColor = backColor;
                BorderColor = borderColor;
                BorderRatio = .125;
                LineStyle = LineStyle.Solid;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
            }

            public Box(Rectangle area,
                       Color backColor,
                       Color borderColor,
                       LineStyle lineStyle
                      )
            {
                segments = new SegmentList();
                BackColor = backColor;
                BorderColor = borderColor;
                BorderRatio = .125;
                LineStyle = lineStyle;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
            }
			#endregion
		}
		
		#endregion
        #region Spacer
		/// <summary>
		/// Defines a distance into vector drawing. It's a virtual object,
		/// only occupy a space into the vector drawing that user defined.
		/// User can use this objcet for adding border at four directions on
		/// a vector drawing.
		/// </summary>
        public class Spacer : VectorItem
		{
            /// <summary>
            /// Holds bounds only. Through Drawing.Add its corners extend the drawing's bounds,
            /// while every render method outputs nothing.
            /// </summary>
            private SegmentList segments;

            #region Publi methods
			/// <summary>
			/// Not used.
			/// </summary>
			/// <param name="drawing"></param>
			public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
			{
			}
			#endregion
			
			#region implement ToSVG() & ToEMF()
			public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
			{
				return "";
			}
			internal override void ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY) {}
			#endregion

			#region public stuff
            #region public properties
			public override double OverlapUnits { get { return 0; } }

            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }
			#endregion
			
			#region Constructor
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="area">Occupied area in drawing units.</param>
            public Spacer(Rectangle area)
            {
                segments = new SegmentList();
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
            }

            public Spacer(int left, int top, int right, int bottom)
			{
                segments = new SegmentList();
                segments.Add(left, top);
                segments.Add(right, bottom);
            }
			#endregion
			#endregion
        }
		#endregion
        #region Polygon
		/// <summary>
		/// Allows to create a polygon shape defined by a set of segments.
		/// </summary>
        public class Polygon : VectorItem
        {
            public Color BackColor;
            public Color BorderColor;
            public double BorderRatio;
            public LineStyle LineStyle;
            SegmentList segments;

            public Polygon(Color backColor, Color borderColor, double borderRatio, LineStyle lineStyle)
            {
                BackColor = backColor;
                BorderColor = borderColor;
                LineStyle = lineStyle;
                BorderRatio = borderRatio;
                segments = new SegmentList();

            }
            public Polygon(Color backcolor, Color borderColor, double borderRatio)
            {
                BackColor = backcolor;
                BorderColor = borderColor;
                LineStyle = LineStyle.Solid;
                BorderRatio = borderRatio;
                segments = new SegmentList();
            }

            public Polygon(Color backcolor, Color borderColor)
            {
                BackColor = backcolor;
                BorderColor = borderColor;
                LineStyle = LineStyle.Solid;
                BorderRatio = .125;
                segments = new SegmentList();
            }

            public Polygon(Color backcolor)
            {
                BackColor = backcolor;
                BorderColor = Color.Transparent;
                LineStyle = LineStyle.Solid;
                BorderRatio = .125;
                segments = new SegmentList();
            }

            public Polygon()
            {
                BackColor = Color.Gray;
                BorderColor = Color.Transparent;
                LineStyle = LineStyle.Solid;
                BorderRatio = .125;
                segments = new SegmentList();
            }

            /// <summary>
            /// Adds a straight vertex. The overload with an ArcType reaches the point along a
            /// half-circle of radius arcHeight units from the previous vertex, and that arc's
            /// extent counts in the bounds.
            /// </summary>
            public void Add(int x, int y)
            {
                segments.Add(new Segment(x, y));
            }

            public void Add(int x, int y, ArcType type, int arcHeight)
            {
                segments.Add(new Segment(x, y, type, arcHeight));
            }

            public override double OverlapUnits
            {
                get { return BorderRatio / 2; }
            }
            #region public methods
            /// <summary>
            /// Builds one GraphicsPath from the pixel segments. Straight segments become lines;
            /// arcs become 180° sweeps on CircleBounds starting at the previous point's angle,
            /// positive for Clockwise and negative for CounterClockwise. CloseFigure joins the last
            /// vertex back to the first before fill and stroke.
            /// </summary>
            public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
            {

                GraphicsPath shape = new GraphicsPath();
                ArcInfo arc;

                SegmentList scaledSegments = scaleSegments(segments, drawing.Scale, incPixelX, incPixelY);
                for (int i = 1; i < segments.Count; i++)
                {
                    switch (scaledSegments[i].Type)
                    {
                        case ArcType.Straight:
                            shape.AddLine(scaledSegments[i - 1].Point, scaledSegments[i].Point);
                            break;
                        case ArcType.Clockwise:
                            arc = getArcInfo(scaledSegments[i - 1].Point,
                                             scaledSegments[i].Point,
                                             ArcType.Clockwise,
                                             scaledSegments[i].ArcHeight);
                            shape.AddArc(arc.CircleBounds,
                                        (float)arc.StartDegrees,
                                        180.0F
                                       );
                            break;
                        case ArcType.CounterClockwise:
                            arc = getArcInfo(scaledSegments[i - 1].Point,
                                             scaledSegments[i].Point,
                                             ArcType.CounterClockwise,
                                             scaledSegments[i].ArcHeight);
                            shape.AddArc(arc.CircleBounds,
                                        (float)arc.StartDegrees,
                                        -180.0F
                                       );
                            break;
                    }
                }
                shape.CloseFigure();

                Pen pen =  getPen(BorderColor, scaleWidth(BorderRatio, drawing.Scale), LineStyle);
                drawing.Graphics.FillPath(new SolidBrush(BackColor), shape);
                drawing.Graphics.DrawPath(pen, shape);

            }
			#endregion

            #region implement ToSVG()
            /// <summary>
            /// Writes an SVG path: M for the first point, L for straight segments and A for arcs.
            /// Arc radii are half the CircleBounds size (integer division), with no rotation,
            /// large-arc flag 0, and sweep flag 1 for Clockwise or 0 for CounterClockwise. Z closes
            /// the path.
            /// </summary>
            public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
            {
                int borderWidth;
                string svg = "";
                ArcInfo arc;

                SegmentList scaledSegments = scaleSegments(segments, drawing.Scale, incPixelX, incPixelY);
                borderWidth = scaleWidth(BorderRatio, drawing.Scale);

                if (scaledSegments.Count >= 1)
                {
                    svg = "M " + scaledSegments[0].X.ToString() + "," + scaledSegments[0].Y.ToString();
                }
                for (int i = 1; i < scaledSegments.Count; i++)
                {
                    switch (scaledSegments[i].Type)
                    {
                        case ArcType.Straight:
                            svg += " L " + scaledSegments[i].X.ToString() + "," + scaledSegments[i].Y.ToString();
                            break;
                        case ArcType.CounterClockwise:
                            arc = getArcInfo(scaledSegments[i - 1].Point,
                                             scaledSegments[i].Point,
                                             ArcType.CounterClockwise,
                                             scaledSegments[i].ArcHeight);
                            svg += " A " + (arc.CircleBounds.Width / 2).ToString() +
                                " " + (arc.CircleBounds.Height / 2).ToString() +
                                ", 0, 0 0, " +
                                scaledSegments[i].X.ToString() + " " + 
                                scaledSegments[i].Y.ToString();
                            break;
                        case ArcType.Clockwise:
                            arc = getArcInfo(scaledSegments[i - 1].Point,
                                             scaledSegments[i].Point,
                                             ArcType.Clockwise,
                                             scaledSegments[i].ArcHeight);
                            svg += " A " + (arc.CircleBounds.Width / 2).ToString() +
                                " " + (arc.CircleBounds.Height / 2).ToString() +
                                ", 0, 0 1, " +
                                scaledSegments[i].X.ToString() + " " + 
                                scaledSegments[i].Y.ToString();
                            break;
                    }
                }
                svg += " Z";
                return tab(level) +
                    toQuotes("<path fill={0} stroke={1} stroke-width={2} stroke-dasharray={3} d={4}/>\n",
                    new object[] { 
                        toHexCode(BackColor),
                        toHexCode(BorderColor),
                        borderWidth,
                        getDashArray(borderWidth, LineStyle),
                        svg
                    }
                    );
            }
            #endregion
			
			#region implement ToEMF()
            /// <summary>
            /// Emits the path between BeginPath and EndPath, setting the arc direction before each
            /// ArcTo. It then closes the figure and strokes and fills it with brush 1 and pen 2.
            /// </summary>
            internal override void ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{
				int borderWidth;
                ArcInfo arc;

                SegmentList scaledSegments = scaleSegments(segments, drawing.Scale, incPixelX, incPixelY);
				
				borderWidth = scaleWidth(BorderRatio, drawing.Scale);
			
			    file.Add(EMR.CreateBrushIndirect, 1, 0, BackColor, 0); // build a filling brush
			    file.Add(EMR.SelectObject, 1);  				// select the brush (Id 1)
			    file.Add(EMR.SetPolyFillMode, 2); 				// WINDING FILL instead of ALTERNATE Fill
                file.Add(EMR.CreatePen, 2, getEMFLineStyle(LineStyle), borderWidth, 0, BorderColor); // create a border pen
			    file.Add(EMR.SelectObject, 2);					// select the pen (Id 2)

                file.Add(EMR.BeginPath);
                if (scaledSegments.Count >= 1)
                {
                    file.Add(EMR.MoveToEx, scaledSegments[0].X, scaledSegments[0].Y);
                    for (int i = 1; i < scaledSegments.Count; i++)
                    {
                        switch (scaledSegments[i].Type)
                        {
                            case ArcType.Straight:
                                file.Add(EMR.LineTo, scaledSegments[i].X, scaledSegments[i].Y);
                                break;
                            case ArcType.CounterClockwise:
                                arc = getArcInfo(scaledSegments[i - 1].Point,
                                                 scaledSegments[i].Point,
                                                 ArcType.CounterClockwise,
                                                 scaledSegments[i].ArcHeight);
                                file.Add(EMR.SetArcDirection, 1); // anti-clockwise
                                file.Add(EMR.ArcTo, arc.CircleBounds.Left, arc.CircleBounds.Top,
                                                     arc.CircleBounds.Right, arc.CircleBounds.Bottom,
                                                     scaledSegments[i - 1].X, scaledSegments[i - 1].Y,
                                                     scaledSegments[i].X, scaledSegments[i].Y
                                                   );
                                // ArcTo stops where the radial toward the end point meets the
                                // ellipse, which after integer rounding can miss the vertex; this
                                // LineTo carries the path to the exact vertex.
                                file.Add(EMR.LineTo, scaledSegments[i].X, scaledSegments[i].Y);
                                break;
                            case ArcType.Clockwise:
                                arc = getArcInfo(scaledSegments[i - 1].Point,
                                                 scaledSegments[i].Point,
                                                 ArcType.Clockwise,
                                                 scaledSegments[i].ArcHeight);
                                file.Add(EMR.SetArcDirection, 2); // clockwise
                                file.Add(EMR.ArcTo, arc.CircleBounds.Left, arc.CircleBounds.Top,
                                                    arc.CircleBounds.Right, arc.CircleBounds.Bottom,
                                                    scaledSegments[i - 1].X, scaledSegments[i - 1].Y,
                                                    scaledSegments[i].X, scaledSegments[i].Y
                                                   );
                                file.Add(EMR.LineTo, scaledSegments[i].X, scaledSegments[i].Y);
                                break;
                        }
                    }
                    file.Add(EMR.CloseFigure);
                    file.Add(EMR.EndPath);
                    // Bounds are taken from the scaled list, so they are in pixels like the path.
                    file.Add(EMR.StrokeAndFillPath,
                               scaledSegments.Left, scaledSegments.Top,
                               scaledSegments.Right, scaledSegments.Bottom
                               );

                    file.Add(EMR.SelectObject, 0x80000000); // background brush
                    file.Add(EMR.DeleteObject, 1); // destroy brush after use (Id 1)

                    file.Add(EMR.SelectObject, 0x80000007); // back ground pen
                    file.Add(EMR.DeleteObject, 2); // destroy pen after use (Id 2)
                }

            }
			#endregion
            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }
        }

		#endregion
        #region RegularPolygon
		/// <summary>
		/// Provides the drawing ability of a convex equilateral layout,
		/// i.e. all side are same length, such as equilateral triangle,
		/// square, rhombus, or regular hexagon, etc.
		/// </summary>
		public class RegularPolygon : VectorItem
		{
            public Color BackColor;
            public Color BorderColor;
            public double BorderRatio;
			public int Sides;
			/// <summary>
			/// Angle of the first vertex, in degrees.
			/// </summary>
			public double StartAngle;
			SegmentList segments;

			public RegularPolygon(Rectangle area,
			                      int sides,
			                      double startAngle,
			                      Color backColor,
			                      Color borderColor,
			                      double borderRatio)
			{
				segments = new SegmentList();
                BackColor = backColor;
                BorderColor = borderColor;
                BorderRatio = borderRatio;
				Sides = sides;
				StartAngle = startAngle;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
			}

            /// <summary>
            /// The default start angle is half a step, 45° for 4 sides and 30° for 6, so a square
            /// comes out with horizontal and vertical edges.
            /// </summary>
            public RegularPolygon(Rectangle area,
                                  int sides,
                                  Color backColor,
                                  Color borderColor,
                                  double borderRatio)
            {
                segments = new SegmentList();
                BackColor = backColor;
                BorderColor = borderColor;
                BorderRatio = borderRatio;
                Sides = sides;
                StartAngle = 360.0 / (double)sides / 2.0;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
            }

			public RegularPolygon(Rectangle area,
			                      int sides,
			                      Color backColor,
			                      Color borderColor)
			{
				segments = new SegmentList();
                BackColor = backColor;
                BorderColor = borderColor;
                BorderRatio = .125;
				Sides = sides;
				StartAngle = 360.0 / (double)sides / 2.0;
                segments.Add(area.Left, area.Top);
                segments.Add(area.Right, area.Bottom);
			}


			#region shared private stuff
            private double ToRadians(double degrees)
            {
                double pi = 3.14159265358979323846;
                return (pi / 180.0) * degrees;
            }

			/// <summary>
			/// Places Sides points on the ellipse inscribed in the scaled area, starting at
			/// StartAngle and stepping 360/Sides degrees. Angles grow clockwise on screen because y
			/// points down. Example: area (0,0)-(10,10), scale 10, no offset, 4 sides and 45° give
			/// (85,85), (14,85), (14,14) and (85,14).
			/// </summary>
			private PointList computePoints(int scale, int incPixelX, int incPixelY)
			{
				double u, da, ax, ay;
				int i;
                Point p;
				
				Point p1, p2;
                p1 = scalePoint(segments.Get(0).Point, scale, incPixelX, incPixelY);
                p2 = scalePoint(segments.Get(1).Point, scale, incPixelX, incPixelY);
				PointList result = new PointList();

                Point m = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);

                ax = Math.Abs(p2.X - p1.X) / 2.0;
				ay = Math.Abs(p2.Y - p1.Y) / 2.0;

                da = ToRadians(360.0 / Sides);
                u = ToRadians(StartAngle);
				for(i = 0; i < Sides; i++)
				{
                    p = new Point((int)(m.X + Math.Cos(u) * ax), (int)(m.Y + Math.Sin(u) * ay));
			    	result.Add(p);
				    u += da;
				}
				return result;

			}
			#endregion
            /// <summary>
            /// Lines join consecutive points, and CloseFigure adds the last edge back to point 0.
            /// </summary>
            public override void Draw(Drawing drawing, int incPixelX, int incPixelY)
			{
				int i;

                GraphicsPath shape = new GraphicsPath();
                if (segments.InsideGraphic(drawing.Graphics))
                {
                    PointList points = computePoints(drawing.Scale, incPixelX, incPixelY);
                    Pen borderPen = new Pen(BorderColor, (float)scaleWidth(BorderRatio, drawing.Scale));

                    for (i = 1; i < Sides; i++)
                    {
                        shape.AddLine(points[i - 1], points[i]);
                    }
                    shape.CloseFigure();
                    drawing.Graphics.FillPath(new SolidBrush(BackColor), shape);
                    drawing.Graphics.DrawPath(borderPen, shape);
                }
			}

			#region implement ToSVG()
			public override string ToSVG(Drawing drawing, int level, int incPixelX, int incPixelY)
			{
				string points;
				
				int i,borderWidth;
				
                PointList specPoints = computePoints(drawing.Scale, incPixelX, incPixelY);
				
				borderWidth = scaleWidth(BorderRatio, drawing.Scale);
				
				points = "";
				for(i = 0; i < specPoints.Count; i++)
				{
		        	points += specPoints[i].X.ToString() + ","+specPoints[i].Y.ToString() + " ";
				}	
				
				return tab(level) + toQuotes("<polygon fill={0} stroke={1} stroke-width={2} points={3}/>\n",
		        	new object[]
					{
		        		toHexCode(BackColor),
						toHexCode(BorderColor),
						borderWidth,
						points.Trim()
					}
		        );
			}
			#endregion
			#region implement ToEMF()
			/// <summary>
			/// Writes the computed points as a closed path, stroked and filled, with bounds taken
			/// from the scaled area.
			/// </summary>
			internal override void ToEMF(Vector.Drawing drawing, Vector.EMFFile file, Font useFont, int incPixelX, int incPixelY)
			{
                int borderWidth, i;
                Rectangle bounds;

                PointList specPoints = computePoints(drawing.Scale, incPixelX, incPixelY);
                borderWidth = scaleWidth(BorderRatio, drawing.Scale);
                bounds = scaleRectangle(segments.Rectangle, drawing.Scale, incPixelX, incPixelY);


                file.Add(EMR.CreateBrushIndirect, 1, 0, BackColor, 0); // build a filling brush
                file.Add(EMR.SelectObject, 1);  				// select the brush (Id 1)
                file.Add(EMR.SetPolyFillMode, 2); 				// WINDING FILL instead of ALTERNATE Fill
                file.Add(EMR.CreatePen, 2, getEMFLineStyle(LineStyle.Solid), borderWidth, 0, BorderColor); // create a border pen
                file.Add(EMR.SelectObject, 2);					// select the pen (Id 2)

                file.Add(EMR.BeginPath);
                if (specPoints.Count >= 1)
                {
                    file.Add(EMR.MoveToEx, specPoints[0].X, specPoints[0].Y);
                    for (i = 1; i < specPoints.Count; i++)
                    {
                        file.Add(EMR.LineTo, specPoints[i].X, specPoints[i].Y);
                    }
                }
                file.Add(EMR.CloseFigure);
                file.Add(EMR.EndPath);
                file.Add(EMR.StrokeAndFillPath, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);

                file.Add(EMR.SelectObject, 0x80000000); // backgrouune brush
                file.Add(EMR.DeleteObject, 1); // destroy brush after use (Id 1)

                file.Add(EMR.SelectObject, 0x80000007); // back ground pen
                file.Add(EMR.DeleteObject, 2); // destroy pen after use (Id 2)
            
            }
			#endregion

			#region public stuff
			#region public properties
			public override double OverlapUnits { get { return BorderRatio / 2.0; } }

            public override int Left
            {
                get { return segments.Left; }
                set { segments.Left = value; }
            }

            public override int Top
            {
                get { return segments.Top; }
                set { segments.Top = value; }
            }

            public override int Right
            {
                get { return segments.Right; }
                set { segments.Right = value; }
            }

            public override int Bottom
            {
                get { return segments.Bottom; }
                set { segments.Bottom = value; }
            }

            public override System.Drawing.Rectangle Rectangle
            {
                get { return segments.Rectangle; }
            }

			#endregion
			#endregion
        }
		#endregion
		
		#endregion
		
		#endregion
		#region Generic util stuff
		/// <summary>
		/// One tab per nesting level, used to indent SVG output.
		/// </summary>
		private static string tab(int level) { return new string('\t',level); }
		
		/// <summary>
		/// Writes #RRGGBB in uppercase hex. Alpha is dropped, so transparent colors appear as their
		/// RGB value.
		/// </summary>
		private static string toHexCode(Color color)
		{
			return "#"+color.R.ToString("X2")+color.G.ToString("X2")+color.B.ToString("X2");
		}
		
		/// <summary>
		/// Wraps each argument in double quotes before formatting, so the placeholders become
		/// attribute values: toQuotes("&lt;a x={0}/&gt;", 5) gives &lt;a x="5"/&gt;. Arguments are
		/// not escaped.
		/// </summary>
		private static string toQuotes(string format, params object[] args)
		{
			string[] list = new string[args.Length];
			for(int i = 0; i < args.Length; i++)
			{
				list[i] = "\"" + args[i].ToString() + "\"";
			}
			return string.Format(format, list);
		}
		
		/// <summary>
		/// Replaces &lt;, &gt;, &amp; and " with entities. Any other character outside printable
		/// ASCII 32 to 126 becomes a numeric reference to its UTF-16 code: 'é' gives &amp;#233; and
		/// a tab gives &amp;#9;.
		/// </summary>
		private static string encodeXML(string text, bool encodeSpace)
		{
			string result;
			result = "";
			encodeSpace = false;
			for (int i = 0; i < text.Length; i++)
			{
				switch (text[i]) {
					case '<':
						result += "&lt;";
						break;
					case '>':
						result += "&gt;";
						break;
					case '&':
						result += "&amp;";
						break;
					case '\"':
						result += "&quot;";
						break;
					case ' ':
						if (encodeSpace)
	                    	result += "&#160;";
						else
							result += text[i].ToString();
						break;
					default:
						int c;
						c = text[i];
						if (c >= 32 && c <= 126)
						{
							result += text[i].ToString();
						}
						else
							result = result + "&#" + c.ToString() + ";";
						break;
				}
			}
			return result;
		}
		#endregion
	}
	#endregion
}
