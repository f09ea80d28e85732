/*
 * Renders the text produced by a CodeGenerator for the Program into a cached bitmap, one row per
 * generated line with an optional line-number gutter, scrolled so that StartLine is the top row.
 * Setters only raise the mustRegenerate or redrawImage flags, and the real work happens lazily
 * when Image is read. Reading Image calls refresh, which regenerates if a flag is set or Program's
 * ChangeSeqNumber moved, and then runs drawSource. drawSource computes linesPerScreen, which
 * generate, MakeVisible and StartLine then use to clamp the scroll position. Right-to-left
 * generators are drawn mirrored, with the gutter on the right.
 */
using System;
using System.Drawing;
using static Flowgorithm.Stm;
using static Flowgorithm.Flowchart;
using static Flowgorithm.Vector;

namespace Flowgorithm {
	/// <summary>
	/// Utility for sychronizing a drawing canvas with a flowchart program.
	/// </summary>
	internal class CodeView {

		public Program Program;
		/// <summary>
		/// refresh and StartLine check this for null, but the drawing methods, Count and
		/// MakeVisible read it directly, so it must be set before Image is read.
		/// </summary>
		CodeGenerator generator;
		/// <summary>
		/// Passed unchanged to Generate, so changing it through Flags forces a regeneration.
		/// </summary>
		string flags;
		bool isColor;
		int linePadding;
		int lineSpacing;
		bool showLineNumbers;
		bool padCode;
		Font font;
		Size size;
		/// <summary>
		/// Index of the generated line shown in the top row.
		/// </summary>
		int startLine;
		/// <summary>
		/// Number of rows that fit in the view, computed by drawSource; it stays 0 until the first
		/// draw, so any clamping done before then treats the view as having no rows.
		/// </summary>
		int linesPerScreen;
		int lineHeight;
		TextFormat formatCode;
		TextFormat formatLineNumber;
		/// <summary>
		/// Each indent level is this many line heights wide; for example, a 17-pixel row gives
		/// ceil(25.5) = 26 pixels.
		/// </summary>
		const double INDENT_RATIO = 1.5;
		/// <summary>
		/// Serves as the top margin above the first row and the gap between gutter and code; it is
		/// also subtracted from the height when counting rows.
		/// </summary>
		const int PAD = 16;
		
		/// <summary>
		/// Holds Program.ChangeSeqNumber from the last generation, and is -1 until then.
		/// </summary>
		int generatedSeqNumber;
		bool redrawImage;
		bool mustRegenerate;
		/// <summary>
		/// Starts as a 1x1 bitmap so that Image returns an image even before a size is set.
		/// </summary>
		Image bufferImage;		

		public CodeView(Program program) {
			this.Program = program;
			font = new Font("Arial", 10);
			flags = "";
			isColor = true;
			showLineNumbers = true;
			padCode = true;
			linesPerScreen = 0;
			bufferImage = new Bitmap(1, 1);
			lineSpacing = 1;
			linePadding = 1;
			formatCode = new TextFormat(false, true, false, false);
			formatLineNumber = new TextFormat(true, true, false, false);
			generatedSeqNumber = -1;
			redrawImage = true;
			mustRegenerate = true;
		}

		public CodeGenerator Generator {
			get { return generator; }
			set {
				// Setting the same instance again skips regeneration; any other generator
				// replaces it, even one with the same Key (every template file is "custom").
				if (generator == null) {
					generator = value;
					mustRegenerate = true;
				} else if(generator != value) {
					generator = value;
					mustRegenerate = true;
				}
			}
		}

		public int LinesPerScreen {
			get { return linesPerScreen; }
		}

		public int Count {
			get { return generator.Count; }
		}

		public void SetDimensions(int width, int height) {
			//If dimensions is changed and greater than 0, go ahead and change it
			if (width >= 1 && height >= 1) {
				if (size.Width != width || size.Height != height) {
					size = new Size(width, height);
					redrawImage = true;
				}
			}
		}

		/// <summary>
		/// Renders one code line as a bitmap whose height is the measured text height plus
		/// totalVerticalPadding; the fill polygon runs one pixel past each side so adjacent
		/// backgrounds leave no gap.
		/// </summary>
		Bitmap createCodeLine(string text, Style style, int minPixelWidth, int totalVerticalPadding) {
			Drawing draw = new Drawing(font);
			Rectangle area;
			Size textArea = draw.MeasureUnitsLimitByPixel(text, minPixelWidth, 10000);
			Polygon poly = new Polygon(style.FillColor, style.BorderColor);

			area = new Rectangle(0, 0, textArea.Width, textArea.Height + totalVerticalPadding);
			poly.Add(-1, 0);
			poly.Add(-1, area.Bottom);
			poly.Add(area.Right + 1, area.Bottom);
			poly.Add(area.Right + 1, 0);
			draw.Add(poly);
			draw.Add(new Caption(text, area, style.TextColor, style.FillColor, getCodeTextFormat() ) );
			return draw.Create();
		}

		TextFormat getCodeTextFormat() {
			TextFormat txt = new TextFormat(false, true, false, false);
			txt.RightToLeft = generator.IsTextRightToLeft;
			return txt;
		}

		/// <summary>
		/// Width comes from a string of zeros as long as the digit count of generator.Count, so
		/// every number in the gutter has the same width; for example, 120 lines measures "000".
		/// </summary>
		Bitmap createLineNumber(int number, Style style, int totalVerticalPadding) {
			Drawing draw = new Drawing(font);
			Rectangle area;
			Size textArea;
			Polygon poly = new Polygon(style.FillColor, style.BorderColor);
			string maxDigits;
			int digitTotal = generator.Count.ToString().Length;

			maxDigits = new string('0', digitTotal);
			textArea = draw.MeasureUnits(maxDigits);

			//Make it fill the background at least (for highlighting effects)
			area = new Rectangle(0, 0, textArea.Width, textArea.Height + totalVerticalPadding);
			poly.Add(-1, 0);
			poly.Add(-1, area.Bottom);
			poly.Add(area.Right + 1, area.Bottom);
			poly.Add(area.Right + 1, 0);
			draw.Add(poly);
			draw.Add(new Caption(number.ToString(), area, style.TextColor, style.FillColor, formatLineNumber));
			return draw.Create();
		}

		void drawSource() {
			//Determine number of lines that can fit on a screen
			lineHeight = computeLineHeight(linePadding) + lineSpacing;
			// lineHeight already includes lineSpacing; for example, a 400-pixel view with PAD 16
			// and 20-pixel lines gives (400 - 16) / 20 = 19 rows. This is computed before the size
			// check, so it is updated even when no image is made.
			linesPerScreen = lineHeight == 0 ? 1 : (size.Height - PAD) / lineHeight;

			if (size.Width >= 1 && size.Height >= 1) {

				Graphics g;
				// The Page style supplies the background, and its text and fill colours with a
				// transparent border become the default for uncoloured lines; the Header style
				// colours the gutter.
				Style highlight = Program.Styles["Page"];
				Style warning = Program.Styles["Header"];
				Style outline = new Style(highlight.TextColor, highlight.FillColor, Color.Transparent);			

				//Create image
				bufferImage = new Bitmap(size.Width, size.Height);
				g = Graphics.FromImage(bufferImage);
				g.Clear(highlight.FillColor);

				if (generator.IsTextRightToLeft) {
					drawRightToLeft(g, outline, warning);
				} else {
					drawLeftToRight(g, outline, warning);
				}
			}
		}

		/// <summary>
		/// Measures the same line-number bitmap the draw methods use for row height, with a default
		/// style and the given padding; returns 1 when no generator is set.
		/// </summary>
		int computeLineHeight(int padding) {
			if (generator != null) {
				return createLineNumber(generator.Count, new Style(), padding).Height;
			} else {
				return 1;
			}
		}

		void drawLeftToRight(Graphics g, Style defaultStyle, Style highlight) {
			int line, y, xpos;
			int lineNumberWidth = 0;
			int indentWidth;
			Bitmap img;
			Bitmap lineNumber;
			Style style;
			Style lineNumberStyle = new Style(highlight.TextColor, highlight.FillColor, Color.Transparent);

			// Row height and gutter width both come from the widest line number, so every row
			// steps by the same amount.
			Size lineNumberSize = createLineNumber(generator.Count, lineNumberStyle, linePadding).Size;
			indentWidth = (int)System.Math.Ceiling(lineNumberSize.Height * INDENT_RATIO);

			//Draw Line Numbers
			if (showLineNumbers) {
				lineNumberWidth = lineNumberSize.Width;
				g.FillRectangle(highlight.FillBrush, 0, 0, lineNumberWidth, size.Height);
				g.DrawLine(new Pen(highlight.BorderColor), lineNumberWidth, 0, lineNumberWidth, size.Height);
				y = PAD;
				line = startLine;
				// The gutter and code loops walk the same rows from startLine with the same step,
				// so each number lines up with its code; both stop at the bottom edge or after the
				// last line.
				while (y < size.Height && line < generator.Count) {
					lineNumber = createLineNumber(line + 1, lineNumberStyle, linePadding);
					g.DrawImage(lineNumber, 0, y);
					y += lineNumberSize.Height + lineSpacing;
					line++;
				}
			}

			//Draw Code
			line = startLine;
			y = PAD;

			while (y < size.Height && line < generator.Count) {
				// A line keeps its statement's colours only when colour is on, the line comes from
				// a statement, and it has text; blank lines and lines with no statement use the
				// page style.
				style = isColor && generator[line].Source != null && generator[line].Text != "" ? generator[line].Source.Style : defaultStyle;
				img = createCodeLine(generator[line].Text, style, 0, linePadding);
				// For example, a 30-pixel gutter, indent 2 and a 26-pixel indent width place the
				// text at 30 + 16 + 52 = 98.
				xpos = lineNumberWidth + PAD + generator[line].Indent * indentWidth;
				g.DrawImage(img, xpos, y);
				y += lineNumberSize.Height + lineSpacing;
				line++;
			}
		}

		/// <summary>
		/// Mirrors drawLeftToRight: the gutter sits against the right edge and each line is
		/// right-aligned to its indent margin.
		/// </summary>
		void drawRightToLeft(Graphics g, Style defaultStyle, Style highlight) {
			int line, y, xpos;
			int lineNumberWidth = 0;
			int indentWidth;
			Bitmap img;
			Bitmap lineNumber;
			Style style;
			Style lineNumberStyle = new Style(highlight.TextColor, highlight.FillColor, Color.Transparent);

			Size lineNumberSize = createLineNumber(generator.Count, lineNumberStyle, linePadding).Size;
			indentWidth = (int)System.Math.Ceiling(lineNumberSize.Height * INDENT_RATIO);

			//Draw Line Numbers
			if (showLineNumbers) {
				lineNumberWidth = lineNumberSize.Width;
				g.FillRectangle(highlight.FillBrush, size.Width - lineNumberWidth, 0, lineNumberWidth, size.Height);
				g.DrawLine(new Pen(highlight.BorderColor), size.Width - lineNumberWidth, 0, size.Width - lineNumberWidth, size.Height);
				y = PAD;
				line = startLine;
				while (y < size.Height && line < generator.Count) {
					lineNumber = createLineNumber(line + 1, lineNumberStyle, linePadding);
					g.DrawImage(lineNumber, size.Width - lineNumberWidth, y);
					y += lineNumberSize.Height + lineSpacing;
					line++;
				}
			}

			//Draw Code
			line = startLine;
			y = PAD;

			while (y < size.Height && line < generator.Count) {
				style = isColor && generator[line].Source != null && generator[line].Text != "" ? generator[line].Source.Style : defaultStyle;
				img = createCodeLine(generator[line].Text, style, 0, linePadding);
				// Subtracting the image width makes the text end at the margin; for example, width
				// 500, gutter 30, indent 1 of 26 pixels and a 100-pixel line give 500 - (30 + 16 +
				// 26 + 100) = 328.
				xpos = size.Width - (lineNumberWidth + PAD + generator[line].Indent * indentWidth + img.Width);
				g.DrawImage(img, xpos, y);
				y += lineNumberSize.Height + lineSpacing;
				line++;
			}
		}

		/// <summary>
		/// Centers the code of the given statement by moving the start line
		/// if it is not visible.
		/// </summary>
		public void MakeVisible(Statement active) {
			try {
				//Figure out the max start point (so the page always stays relatively full)
				int maxStart = generator.Count - linesPerScreen + 1;

				int begIndex = -1;
				int endIndex = -1;
				// Records the first and last generated line that came from the statement, since
				// one statement may span several lines.
				for (int i = 0; i < generator.Count; i++) {
					if (generator[i].Source == active) {
						if (begIndex == -1) {
							begIndex = i;
							endIndex = i;
						} else {
							endIndex = i;
						}
					}
				}
				
				// For a Function the last of its lines is used; for any other statement the first
				// is used.
				int index = active is Function ? endIndex : begIndex;
				bool isVisible = index >= startLine && index <= startLine + linesPerScreen - 1;

				//If already on the screen, don't do anything
				if (index != -1 && !isVisible) {

					//Try to put in the middle of the screen
					int middlePos = index - linesPerScreen / 2;

					//Make sure it is not off the screen
					if (middlePos < 0) {
						startLine = 0;
					} else if (middlePos > maxStart) {
						startLine = maxStart;
					} else {
						startLine = middlePos;
					}
					redrawImage = true;
				}
			} catch { }
		}

		void generate() {
			generator.Generate(Program, Main.Translation, flags, padCode);
			// An empty result gets one blank line so there is always a row to draw and index.
			if (generator.Count == 0) {
				generator.Add(0, "");
			}
			// Clamps the scroll position using linesPerScreen from the last draw; for example, 30
			// lines, 20 rows and startLine 15 give 10.
			if (generator.Count < linesPerScreen) {
				startLine = 0;
			} else if(startLine > generator.Count - linesPerScreen) {
				startLine = generator.Count - linesPerScreen;
			}
		}

		void refresh() {

			//First, if any changes were made, regenerate the code
			if (generator != null) {
				// Regeneration happens once per change sequence number, and it always forces a
				// redraw because the text may differ.
				if (mustRegenerate || generatedSeqNumber != Program.ChangeSeqNumber) {
					generate();
					mustRegenerate = false;
					generatedSeqNumber = Program.ChangeSeqNumber;
					redrawImage = true;
				}
			}

			//Additional redrawing is needed
			if (redrawImage) {
				// Runs after generate so that drawSource sees the new line count.
				drawSource();
				redrawImage = false;
			}

		}

		public Image Image {
			get {
				refresh();
				return bufferImage;
			}
		}

		/// <summary>
		/// Only requests regeneration; refresh then redraws because regenerating sets redrawImage.
		/// </summary>
		public string Flags {
			set {
				if (flags != value) {
					flags = value;
					mustRegenerate = true;
				}
			}
		}

		public bool IsColor {
			set {
				if (isColor != value) {
					isColor = value;
					redrawImage = true;
				}
			}
		}

		public int LinePadding {
			set {
				if (linePadding != value) {
					linePadding = value;
					redrawImage = true;
				}
			}
		}

		public int LineSpacing {
			set {
				if (lineSpacing != value) {
					lineSpacing = value;
					redrawImage = true;
				}
			}
		}

		public bool ShowLineNumbers {
			set {
				if (showLineNumbers != value) {
					showLineNumbers = value;
					redrawImage = true;
				}
			}
		}

		public bool PadCode {
			set {
				if (padCode != value) {
					padCode = value;
					// Padding changes the generated text itself, so this regenerates as well as
					// redraws.
					redrawImage = true;
					mustRegenerate = true;
				}
			}
		}

		/// <summary>
		/// Makes the next read of Image regenerate even if the program's sequence number is
		/// unchanged.
		/// </summary>
		public void ForceRegenerate() {
			mustRegenerate = true;
		}

		public Font Font {
			set {
				if (!font.Equals(value)) {
					font = value;
					redrawImage = true;
				}
			}
		}

        public int StartLine {
            get {
                return startLine;
            }
            set {
                int newValue;
                // Clamps the value into 0 .. Count - linesPerScreen; for example, 100 lines, 20
                // rows and 95 give 80. A program shorter than one screen always starts at 0, and
                // only a real change sets redrawImage.
                if (value < 0 || generator == null) {
                    newValue = 0;
                } else if (generator.Count < linesPerScreen) {
                    newValue = 0;
                } else {
                    if (value > generator.Count - linesPerScreen) {
                        newValue = generator.Count - linesPerScreen;
                    } else {
                        newValue = value;
                    }
                }
                if (startLine != newValue) {
                    this.startLine = newValue;
                    this.redrawImage = true;
                }
            }
        }
	}
}
