/*
 * Builds flowchart diagrams as a tree of ChartItem nodes on top of Vector.Drawing and renders them
 * into a bitmap. Page is the host: it owns the root Chart, the pixel buffer, the window rectangle,
 * the named styles, shape types and captions, and the mouse-driven selection. Page.Refresh runs
 * Update down the tree (Prepare, then children, then Arrange and bounds) and asks NeedsRedraw.
 * When a repaint is due it paints layer 1 (Line connectors), then layer 2 (Shape boxes), then the
 * dashed selection box. Each Line and Shape caches its own bitmap and rebuilds it only when its
 * current settings differ from those saved at the last render. Mouse input is converted from
 * window pixels to absolute pixels, then to chart units by dividing by the scale, before Find,
 * Select and MouseOver recurse through children with coordinates shifted by each child's Left and
 * Top.
 */
namespace Flowgorithm;
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections;

public static class Flowchart {
	/****************************
	 * Flowcharts
	 ****************************/
	private static Vector.LineStyle toVectorLineStyle(LineStyle line) {
		switch (line) {
			case LineStyle.Solid: return Vector.LineStyle.Solid;
			case LineStyle.Dotted: return Vector.LineStyle.Dotted;
			case LineStyle.Dashed: return Vector.LineStyle.Dashed;
			default: return Vector.LineStyle.Solid;
		}
	}

	/// <summary>
	/// Holds the three colors used to draw an item: text, fill and border. Line, Shape and the
	/// page's StyleList all share this type, and each constructor sets all three fields.
	/// </summary>
	public class Style {
		public Color BorderColor;
		public Color FillColor;
		public Color TextColor;

		/// <summary>
		/// Defaults are black text on a light blue fill with a gray border. Line.setDefaults relies
		/// on these differing from its own starting colors so that its first HasChanged reports a
		/// change.
		/// </summary>
		public Style() {
			TextColor = Color.Black;
			FillColor = Color.LightBlue;
			BorderColor = Color.Gray;
		}

		public Style(Color text, Color fill, Color border) {
			TextColor = text;
			FillColor = fill;
			BorderColor = border;
		}

		/// <summary>
		/// Uses one color for text, fill and border alike.
		/// </summary>
		public Style(Color color) {
			TextColor = color;
			FillColor = color;
			BorderColor = color;
		}

		/// <summary>
		/// Color is a value type, so the copy keeps its own colors and later edits to either Style
		/// do not reach the other. Page.SetStyles uses this constructor to detach the page's list
		/// from the caller's list.
		/// </summary>
		public Style(Style copy) {
			TextColor = copy.TextColor;
			FillColor = copy.FillColor;
			BorderColor = copy.BorderColor;
		}

		/// <summary>
		/// Each code is parsed by ToRGB. An invalid text or border code falls back to black, and an
		/// invalid fill code falls back to white.
		/// </summary>
		public Style(string textHexCode, string fillHexCode, string borderHexCode) {
			TextColor = ToRGB(textHexCode, Color.Black);
			FillColor = ToRGB(fillHexCode, Color.White);
			BorderColor = ToRGB(borderHexCode, Color.Black);
		}

		/// <summary>
		/// Compares the three colors by value and returns false for null. The parameter is a Style
		/// rather than object, so this is an overload: object.Equals and the == operator still
		/// compare references.
		/// </summary>
		public bool Equals(Flowchart.Style b) {
			if (b == null) return false;
			return TextColor.Equals(b.TextColor) && FillColor.Equals(b.FillColor) && BorderColor.Equals(b.BorderColor);
		}

		/// <summary>
		/// Parses a six-digit hexadecimal RGB code such as "FF8000" into an opaque color, here R
		/// 255, G 128, B 0. A code whose trimmed length is not six, or that has non-hex digits,
		/// yields defaultColor. Only the conversion is guarded by the catch.
		/// </summary>
		public static Color ToRGB(string hexCode, Color defaultColor) {
			int R;
			int G;
			int B;
			Color outValue;
			// Trim runs before the length check, so surrounding spaces are allowed. A null code
			// throws here, because this call is outside the try.
			hexCode = hexCode.Trim();
			if (hexCode.Length == 6) {
				try {
					R = Convert.ToInt32((hexCode.Substring(0, 2)), 16);
					G = Convert.ToInt32((hexCode.Substring(2, 2)), 16);
					B = Convert.ToInt32((hexCode.Substring(4, 2)), 16);
					// Alpha is always 255, so a parsed code can never produce a transparent color.
					outValue = Color.FromArgb(255, R, G, B);
				}
				catch {
					outValue = defaultColor;
				}
			}
			else {
				outValue = defaultColor;
			}
			return outValue;
		}

		/// <summary>
		/// Writes each channel as two uppercase hex digits and drops alpha. A color made by ToRGB
		/// therefore turns back into the same six-character code.
		/// </summary>
		private string toHex(Color color) {
			return (color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"));
		}

		/// <summary>
		/// Each read allocates a new SolidBrush that this class does not keep. The caller owns it
		/// and is responsible for disposing it.
		/// </summary>
		public Brush BorderBrush {
			get {
				return new SolidBrush(BorderColor);
			}
		}

		public Brush FillBrush {
			get {
				return new SolidBrush(FillColor);
			}
		}

		public Brush TextBrush {
			get {
				return new SolidBrush(TextColor);
			}
		}

		/// <summary>
		/// Reading gives the six-digit hex form of the color. Writing parses the value with the
		/// current color as the fallback.
		/// </summary>
		public string BorderCode {
			get {
				return (toHex(BorderColor));
			}
			set {
				// An unparsable code leaves BorderColor unchanged, because the existing color is
				// passed as the default. FillCode and TextCode behave the same way.
				BorderColor = ToRGB(value, BorderColor);
			}
		}

		public string FillCode {
			get {
				return (toHex(FillColor));
			}
			set {
				FillColor = ToRGB(value, FillColor);
			}
		}

		public string TextCode {
			get {
				return (toHex(TextColor));
			}
			set {
				TextColor = ToRGB(value, TextColor);
			}
		}
	}

	/// <summary>
	/// An ordered list of name and value pairs that can be reached by position or by name. Derived
	/// lists choose what a lookup of a missing name returns by overriding NotFound. Entries keep
	/// their insertion order, and names are not forced to be unique.
	/// </summary>
	public abstract class NamedList {
		private class ListItem {
			public string Name;
			public object Value;
		}

		/// <summary>
		/// Holds ListItem entries only. An entry's index is its position, so RemoveAt and
		/// RemoveRange shift every later index down.
		/// </summary>
		ArrayList items = new ArrayList();

		/// <summary>
		/// Called by the string getter when no entry matches. The returned object becomes the
		/// lookup result, and StyleList also adds it to the list.
		/// </summary>
		public abstract object NotFound(string name);

		/// <summary>
		/// Substituted when a stored value is null. The base returns null, so a null stays null
		/// unless a derived class overrides this.
		/// </summary>
		public virtual object NullValue { get { return null; } }

		/// <summary>
		/// Appends without checking for an existing name. A duplicate name is stored, but FindIndex
		/// only ever reaches the first entry with that name. Returns the new entry's index from
		/// ArrayList.Add.
		/// </summary>
		public int Add(string name, object value) {
			ListItem item = new ListItem();
			item.Name = name;
			item.Value = value;
			return items.Add(item);
		}

		/// <summary>
		/// The getter replaces a stored null with NullValue. The setter overwrites the value in
		/// place and leaves the name unchanged. Indexes outside 0 to Count-1 throw from ArrayList.
		/// </summary>
		public object this[int index] {
			get {
				object obj = (items[index] as ListItem).Value;
				if (obj == null) return NullValue;
				return obj;
			}
			set {
				(items[index] as ListItem).Value = value;
			}
		}

		/// <summary>
		/// Lookup by name through FindIndex. A hit returns through the int getter, so the NullValue
		/// substitution applies; a miss returns whatever NotFound produces.
		/// </summary>
		public object this[string name] {
			get {
				int index = FindIndex(name);
				if (index != -1) return this[index];
				return NotFound(name);
			}
			set {
				int index = FindIndex(name);
				// Setting a name that is not present appends it, so assigning through this indexer
				// never fails because a name is missing.
				if (index != -1) (items[index] as ListItem).Value = value;
				else Add(name, value);
			}
		}

		/// <summary>
		/// Returns the stored name exactly as it was given to Add, before any comparison logic is
		/// applied.
		/// </summary>
		public string NameAt(int Index) {
			return (items[Index] as ListItem).Name;
		}

		/// <summary>
		/// Removes one entry. Every entry after it moves down one index.
		/// </summary>
		public void RemoveAt(int index) {
			items.RemoveAt(index);
		}

		public void RemoveRange(int index, int count) {
			items.RemoveRange(index, count);
		}

		public bool Contains(string name) {
			return (FindIndex(name) != -1);
		}

		/// <summary>
		/// Scans in insertion order and stops at the first entry whose name matches through
		/// ASCII.TrimEquals. Returns -1 when nothing matches, which the indexers and Contains treat
		/// as absent. The cost grows linearly with Count.
		/// </summary>
		public int FindIndex(string name) {
			int found =  -1;
			for (int i = 0; (i < items.Count) && (found == -1); i++) {
				if (ASCII.TrimEquals(((ListItem)items[i]).Name, name)) {
					found = i;
				}
			}
			return found;
		}

		/// <summary>
		/// Virtual so derived lists can extend clearing. Page.SetStyles and SetShapes call it
		/// before copying in new entries.
		/// </summary>
		public virtual void Clear() {
			items.Clear();
		}

		public int Count { get { return items.Count;} }
	}

	/// <summary>
	/// Result of a hit test or a hover pass. Item is the item that was hit. Parent is filled in by
	/// the nearest ancestor with HandlesSelection set. Changed reports that hover state moved and a
	/// repaint is needed.
	/// </summary>
	public class FindResult {
		public Flowchart.ChartItem Item;
		public bool Found;
		public bool Changed;
		public Flowchart.ChartItem Parent;

		/// <summary>
		/// Builds a hit on Source. Parent is left null for ChartItem.Find to fill in.
		/// </summary>
		public FindResult(Flowchart.ChartItem Source) {
			Item = Source;
			Found = true;
			Changed = false;
		}

		/// <summary>
		/// Builds a miss, with no item and Found false.
		/// </summary>
		public FindResult() {
			Item = null;
			Found = false;
			Changed = false;
		}

		/// <summary>
		/// False when nothing was hit. Page.HandleMouseDown uses this to decide whether a click
		/// keeps the current selection.
		/// </summary>
		public bool IsSelected {
			get {
				if (Item == null) return false;
				return Item.IsSelected;
			}
		}
	}

	/// <summary>
	/// The items chosen by a click or a drag box, along with the container whose HandlesSelection
	/// grouped them. Parent stays null when no such container took part.
	/// </summary>
	public class SelectResult {
		public Flowchart.ChartItem Parent;
		public Flowchart.ChartItemList Items;

		public SelectResult() {
			Parent = null;
			Items = new Flowchart.ChartItemList();
		}

		public SelectResult(Flowchart.ChartItem Parent) {
			this.Parent = Parent;
			this.Items = new Flowchart.ChartItemList();
		}
	}

	/// <summary>
	/// Bundles the unit width and height, a top offset and a rendered bitmap into one value.
	/// </summary>
	public class DrawShapeResult {
		public int UnitWidth;
		public int UnitHeight;
		public int OffsetTop;
		public Bitmap Bitmap;
		public DrawShapeResult(int unitWidth, int unitHeight, int offsetTop, Bitmap bitmap) {
			this.UnitWidth = unitWidth;
			this.UnitHeight = unitHeight;
			this.OffsetTop = offsetTop;
			this.Bitmap = bitmap;
		}
	}

	/// <summary>
	/// Dash pattern for connector lines. toVectorLineStyle translates it to the vector library's
	/// equivalent.
	/// </summary>
	public enum LineStyle {
		Solid,
		Dotted,
		Dashed
	}

	/******************************************* Scalable Flowchart Items ********************************************/

	/* Chart Item */
	public class Line : Flowchart.ChartItem {
		////////////////////////////// Rendering configuration ////////////////////////////////
		public Bitmap Image;
		/// <summary>
		/// Read by setupUsing each time the line is rebuilt.
		/// </summary>
		public LineStyle LineStyle;
		/// <summary>
		/// When true, setupUsing turns on an arrowhead on the vector line.
		/// </summary>
		public bool Arrow;
		/// <summary>
		/// BorderColor is the normal stroke color. FillColor replaces it while the line is hovered,
		/// which by default is black normally and red on hover.
		/// </summary>
		public Style Style;

		/// <summary>
		/// An ArrayList whose indexer is typed to Point. The cast in the getter throws if anything
		/// other than a Point was added.
		/// </summary>
		private class PointList : ArrayList {
			new public Point this[int n] {
				get {
					return (Point)base[n];
				}
				set {
					base[n] = value;
				}
			}
		}

		/// <summary>
		/// points and lineVector hold the same coordinates in the same order. AddPoint, Clear and
		/// the indexer setter update both, so they have to be changed together.
		/// </summary>
		private PointList points;
		/// <summary>
		/// True while the pointer is over the line. MouseOver sets it, and only for lines whose Tag
		/// is not null.
		/// </summary>
		private bool isHovering;

		////////////////// Rendering configuration used last time /////////////////////////
		private PointList renderedPoints;
		/// <summary>
		/// Snapshot of the settings used for the last rendered Image. HasChanged compares against
		/// it to decide whether the cached bitmap can be reused.
		/// </summary>
		private Style renderedStyle;
		private int renderedScale;
		private bool renderedHovering;
		Vector.Line lineVector;

		/// <summary>
		/// Lines cannot be picked by clicking. Page.autoSelect only selects an item that reports
		/// true here.
		/// </summary>
		public override bool CanClickSelect { get { return false; } }

		/// <summary>
		/// Tag acts as the hover switch: MouseOver only tracks hovering for a line whose Tag is not
		/// null, so lines made without a target never change color under the pointer.
		/// </summary>
		public Line() {
			setDefaults();
			points = new PointList();
			Arrow = false;
			Tag = null;
		}

		public Line(bool arrow) {
			setDefaults();
			points = new PointList();
			Arrow = arrow;
			Tag = null;
		}

		public Line(bool arrow, object target) {
			setDefaults();
			points = new PointList();
			Arrow = arrow;
			Tag = target;
		}

		/// <summary>
		/// Adds the single vector line as this item's only drawing element and places the line on
		/// layer 1 so it paints beneath shapes. The rendered style starts as a default Style whose
		/// colors differ from Style, so the first HasChanged reports a change.
		/// </summary>
		private void setDefaults() {
			lineVector = new Vector.Line();
			base.Add(lineVector);
			Style = new Style(Color.Black, Color.Red, Color.Black);
			Layer = 1; // Line layer
			renderedStyle = new Style();
			renderedHovering = false;
			renderedScale = 0;
			renderedPoints = new PointList();
		}

		/// <summary>
		/// Invisible lines never report a change. Otherwise the line has changed when the style
		/// colors, page scale or hover state differ from the saved ones, when the point count
		/// differs, or when any point moved. isSame becomes true at the first point that differs,
		/// and that value is what gets returned.
		/// </summary>
		public override bool HasChanged(Flowchart.Page page) {
			bool isSame = false;
			if (!Visible) {
				return false;
			}
			if (!this.Style.Equals(renderedStyle) || page.Scale != renderedScale || isHovering != renderedHovering) {
				return true;
			}
			if (renderedPoints.Count != points.Count) {
				return true;
			}
			for (int i = 0; (!isSame) && (i < points.Count); i++) {
				if ((points[i].X != renderedPoints[i].X) || (points[i].Y != renderedPoints[i].Y)) {
					isSame = true;
				}
			}
			return isSame;
		}

		/// <summary>
		/// Copies each Point into renderedPoints. Point is a struct, so later edits to points do
		/// not alter this snapshot and HasChanged can detect them.
		/// </summary>
		private void saveRenderConfig(Flowchart.Page page) {
			renderedPoints.Clear();
			for (int i = 0; i < points.Count; i++) {
				renderedPoints.Add(points[i]);
			}
			renderedStyle = this.Style;
			renderedScale = page.Scale;
			renderedHovering = isHovering;
		}

		/// <summary>
		/// Records the absolute position on every call, even for other layers, because
		/// Page.GetPixelRegion reads it. On its own layer the line rebuilds and replaces its cached
		/// bitmap only when HasChanged is true; otherwise it redraws the cached one.
		/// </summary>
		public override void Paint(Flowchart.Page page, int layer, int absoluteX, int absoluteY) {
			AbsoluteLeft = absoluteX;
			AbsoluteTop = absoluteY;
			if (Visible && (layer == Layer)) {
				if (HasChanged(page)) {
					// Must run before Create so the vector line picks up the current arrow, dash,
					// thickness and hover color. The old bitmap is disposed before it is replaced.
					setupUsing(page);
					if (Image != null) Image.Dispose();
					Image = Create(page.Scale, false, Color.Transparent);
					saveRenderConfig(page);
				}
				page.Draw(this, Image, absoluteX, absoluteY);
			}
		}

		/// <summary>
		/// Reports a hit on this line itself, with no recursion into children.
		/// </summary>
		public override Flowchart.FindResult Find(int X, int Y) {
			if (Visible && SelectionPoint(X, Y)) {
				return new Flowchart.FindResult(this);
			} else {
				return new Flowchart.FindResult();
			}
		}

		/// <summary>
		/// Shifts the query by Left and Top so it is tested in the same space as the stored points.
		/// A point hits when it falls inside the bounding box of any segment, widened by one unit
		/// on the low side. For a segment from (0,5) to (10,5), X from -1 to 10 and Y from 4 to 5
		/// count as a hit. Fewer than two points never hit.
		/// </summary>
		public override bool SelectionPoint(int X, int Y) {
			X += Left;
			Y += Top;
			bool found = false;
			int count, n;
			Point lastPoint = new Point();
			Point point;
			count = points.Count;
			if (count >= 1) {
				lastPoint = ((Point)points[0]);
				for (n = 1; n < count && found == false; n++) {
					point = (Point)points[n];
					if ((X >= Math.Min(point.X, lastPoint.X) -1) && (X <= Math.Max(point.X, lastPoint.X)) &&
						(Y >= Math.Min(point.Y, lastPoint.Y) -1) && (Y <= Math.Max(point.Y, lastPoint.Y))
						) {
						found = true;
					}
					lastPoint = point;
				}
			}
			return found;
		}

		/// <summary>
		/// Always returns this line as Item, with Found telling whether the point is on it. Changed
		/// is set only when the hover state flips, which lets Page.Refresh skip repainting while
		/// the pointer stays on one side. Lines with a null Tag always report not found and never
		/// change state.
		/// </summary>
		public override Flowchart.FindResult MouseOver(int X, int Y) {
			bool found = false;
			FindResult outResult = new FindResult();
			if (Tag != null) {
				found = SelectionPoint(X, Y);
				if (found != isHovering) outResult.Changed = true;
				isHovering = found;
			}
			outResult.Found = found;
			outResult.Item = this;
			return outResult;
		}

		/// <summary>
		/// Thickness and arrow size scale with the page's BorderRatio. With the default 0.125, the
		/// stroke ratio is 0.25 and the arrow ratio is 0.5.
		/// </summary>
		private void setupUsing(Flowchart.Page page) {
			AnchorOffsetTop = 0;
			Font = page.Font;
			lineVector.Arrow = Arrow;
			lineVector.LineStyle = toVectorLineStyle(LineStyle);
			lineVector.BorderRatio = page.BorderRatio * 2.0;
			lineVector.ArrowRatio = page.BorderRatio * 4.0;
			lineVector.Color = isHovering ? Style.FillColor : Style.BorderColor;
		}

		/// <summary>
		/// Both do nothing: a line's geometry comes only from the points its owner supplies, so
		/// there is nothing to lay out.
		/// </summary>
		public override void Arrange(Flowchart.Page page) { }

		public override void Prepare(Flowchart.Page page) { }

		/* Properties and methods */

		public Point this[int index] {
			get { return points[index]; }
			// Assigning an equal point does nothing. Any other value rebuilds the vector line from
			// every point and refreshes the bounds.
			set {
				if (!points[index].Equals(value)) {
					points[index] = value;
					lineVector.Clear();
					for (int i = 0; i < points.Count; i++) lineVector.Add(points[i]);
					RefreshBounds();
				}
			}
		}

		/// <summary>
		/// Number of points added so far.
		/// </summary>
		public int Count { get { return points.Count; } }

		/// <summary>
		/// Empties both point stores together so they stay aligned.
		/// </summary>
		public void Clear() {
			points.Clear();
			lineVector.Clear();
		}

		/// <summary>
		/// Appends to both stores and grows the bounds so hit tests and painting cover the new
		/// point.
		/// </summary>
		public void AddPoint(int X, int Y) {
			points.Add(new Point(X, Y));
			lineVector.Add(new Point(X, Y));
			RefreshBounds();
		}
	}

	/// <summary>
	/// Hosts one chart: it converts between window pixels and chart units, owns the back buffer and
	/// the Graphics that draws into it, and tracks mouse and selection state. Chart items read
	/// their rendering settings (font, scale, BorderRatio, Format, named styles) from it during
	/// Update and Paint.
	/// </summary>
	public class Page {
		////////////////////////////// Rendering configuration ////////////////////////////////
		public int MinShapeWidth;
		public int MaxTextWidthRatio;
		public int MaxCommentWidthRatio;
		public int Margin;
		/// <summary>
		/// Stroke thickness ratio handed to shapes. Lines use twice this value for the stroke and
		/// four times it for arrows.
		/// </summary>
		public double BorderRatio;
		private Font globalFont;
		public Vector.TextFormat Format;
		public bool Smoothing;
		/// <summary>
		/// Back buffer that Refresh paints into. Its size is either the whole chart plus margins or
		/// the current window.
		/// </summary>
		public Bitmap Image;
		public Color BackColor;
		public Color SelectionColor;

		////////////////// Rendering specific data //////////////////////////////////////
		private Graphics graphics;
		/// <summary>
		/// Drag box corners in absolute pixels, normalized so left is at most right and top is at
		/// most bottom.
		/// </summary>
		private int selectLeft;
		private int selectTop;
		private int selectRight;
		private int selectBottom;
		/// <summary>
		/// Absolute pixel where the drag began. updateSelect measures the box from this point.
		/// </summary>
		private int mouseDownX;
		private int mouseDownY;
		private bool isMouseDown;

		/// <summary>
		/// Visible region in absolute pixels. A width or height below 1 means no window, and
		/// Refresh then sizes the buffer to the whole chart.
		/// </summary>
		private int windowLeft;
		private int windowTop;
		private int windowWidth;
		private int windowHeight;
		/// <summary>
		/// Forces the next Refresh to repaint even when no item reports a change. It is set by
		/// window changes and cleared after a repaint.
		/// </summary>
		private bool mustRedraw;

		////////////////////////// State information /////////////////////////////////////
		public ChartItem Chart;
		/// <summary>
		/// When false, clicks neither clear nor change the selection, and dragging hovers instead
		/// of drawing a box.
		/// </summary>
		public bool CanSelectBox;
		/// <summary>
		/// Current selection. It is replaced with a new SelectResult, not emptied, whenever the
		/// selection changes.
		/// </summary>
		public SelectResult Selection;
		public StyleList Styles;
		public ShapeTypeList Shapes;
		public CaptionList Captions;

		/// <summary>
		/// Re-entry guard for Refresh.
		/// </summary>
		private bool updating;

		////////////////////////// functions /////////////////////////////////////////////
		public Page() {
			// Gives every setting a default so Refresh can run right after construction.
			BackColor = Color.White;
			SelectionColor = Color.Black;
			Format = new Vector.TextFormat(true, true);
			textDirection = Stm.TextDirection.LeftToRight;
			// With 2 units per character this gives 2 / 16, that is 0.125, the same value Shape
			// uses as its own default.
			BorderRatio = UnitsPerChar / 16.0;
			Smoothing = true;
			CanSelectBox = true;
			// A 1 by 1 placeholder ensures graphics exists before the first Refresh sizes the real
			// buffer.
			Image = new Bitmap(1, 1);
			graphics = Graphics.FromImage(Image);
			Chart = new Stm.Function("Startup");
			Chart.Font = new Font(FontFamily.GenericSansSerif,9);
			MinShapeWidth = 12;
			MaxTextWidthRatio = 12;
			MaxCommentWidthRatio = 16;
			Margin = 0;
			mouseDownX = 0;
			mouseDownY = 0;
			Selection = new SelectResult();
			windowLeft = 0;
			windowTop = 0;
			// -1 marks no window, so the first Refresh sizes the buffer to the whole chart.
			windowWidth = -1;
			windowHeight = -1;
			mustRedraw = true;
			Styles = new StyleList();
			Shapes = new ShapeTypeList();
			Captions = new CaptionList();
			updating = false;
		}

		private Stm.TextDirection textDirection;

		/// <summary>
		/// Keeps Format.RightToLeft in step with the direction. Shapes receive Format through
		/// setupUsingPage, so they pick up the new direction the next time their geometry is
		/// rebuilt.
		/// </summary>
		public Stm.TextDirection TextDirection {
			get { return textDirection; }
			set {
				textDirection = value;
				if (textDirection == Stm.TextDirection.RightToLeft)
					Format.RightToLeft = true;
				else
					Format.RightToLeft = false;
			}
		}

		private class TextMeasurements {
			public int BiggestElement;
			public Size Original;

			public TextMeasurements() {
				BiggestElement = 0;
				Original = new Size();
			}
		}

		/// <summary>
		/// Layout unit count per character. Spacing, BorderRatio and the label minimum width are
		/// all derived from it.
		/// </summary>
		public int UnitsPerChar {
			get {
				return 2;
			}
		}

		/// <summary>
		/// 2 * 1.5 gives 3 units.
		/// </summary>
		public int SpacingVertical {
			get { return (int)(UnitsPerChar * 1.5); }
		}

		public int SpacingLoopHorizontal {
			get { return UnitsPerChar * 2; }
		}

		/// <summary>
		/// Pixel width of the full chart at the current scale, including a margin on both sides.
		/// </summary>
		public int TotalWidth {
			get {
				return Chart.Width * Chart.Scale + (Margin * 2);
			}
		}

		public int TotalHeight {
			get {
				return Chart.Height * Chart.Scale + (Margin * 2);
			}
		}

		/// <summary>
		/// The chart root owns the scale; the page only reads it back.
		/// </summary>
		public int Scale {
			get {
				return Chart.Scale;
			}
		}

		/// <summary>
		/// Setting the font also pushes it to the chart root. Refresh pushes it again each time
		/// before Update.
		/// </summary>
		public Font Font {
			get {
				return globalFont;
			}
			set {
				globalFont = value;
				if (Chart != null) Chart.Font = globalFont;
			}
		}

		///////////////////////////// Image buffer ////////////////////////////////////
		public Rectangle GetPixelRegion(ChartItem item) {
			// Pixel rectangle of an item in the full-chart image. It depends on AbsoluteLeft and
			// AbsoluteTop, which are set during Paint, so it is only current after a paint.
			return new Rectangle(((item.AbsoluteLeft * Chart.Scale) + Margin), (item.AbsoluteTop * Chart.Scale) + Margin, item.Width * Chart.Scale, item.Height * Chart.Scale);
		}

		/// <summary>
		/// Copies an item's cached bitmap into the back buffer at its scaled position, shifted by
		/// the window origin and pulled back by the item's overlap. For example, with Margin 10,
		/// Scale 4, scaleLeft 20, windowLeft 50 and an overlap of 2, the image lands at x 38.
		/// </summary>
		public void Draw(ChartItem item, Image image, int scaleLeft, int scaleTop) {
			if (image != null) {
				int x1, y1, x2, y2;
				// Converts the overlap from units to pixels, rounding up so that part of a unit
				// still moves the image a whole pixel.
				int overlap = (int)Math.Ceiling(Chart.Scale * item.OverlapUnits);
				x1 = Margin + Chart.Scale * scaleLeft - windowLeft - overlap;
				y1 = Margin + Chart.Scale * scaleTop - windowTop - overlap;
				x2 = x1 + image.Width + Margin;
				y2 = y1 + image.Height + Margin;
				// Skips the draw when the image lies entirely outside the buffer on either axis.
				if (x1 < Image.Width && x2 > 0 && y1 < Image.Height && y2 > 0)
					graphics.DrawImage(image, x1, y1);
			}
		}

		/// <summary>
		/// Stores the new visible region and returns whether it differs from the old one.
		/// mustRedraw is set to that same result.
		/// </summary>
		public bool SetWindow(int left, int top, int width, int height) {
			bool hasChanged = (windowLeft != left) || (windowTop != top) || (windowWidth != width) || (windowHeight != height);
			mustRedraw = hasChanged;
			windowLeft = left;
			windowTop = top;
			windowWidth = width;
			windowHeight = height;
			return hasChanged;
		}

		/// <summary>
		/// Width and height are -1 while no window is set.
		/// </summary>
		public Rectangle Window {
			get {
				return new Rectangle(windowLeft, windowTop, windowWidth, windowHeight);
			}
		}

		/// <summary>
		/// Returns to whole-chart mode and forces the next Refresh to repaint.
		/// </summary>
		public void ClearWindow() {
			windowLeft = 0;
			windowTop = 0;
			windowWidth = -1;
			windowHeight = -1;
			mustRedraw = true; 
		}

		/// <summary>
		/// Pixel bitmap for a size given in units, one pixel larger on each axis than size times
		/// scale. Sizes below 1 unit give a 1 by 1 bitmap.
		/// </summary>
		public Bitmap ScaleImage(int ScaleWidth, int ScaleHeight) {
			if (ScaleWidth < 1 || ScaleHeight < 1) return new Bitmap(1, 1);
			return new Bitmap((ScaleWidth * Chart.Scale) + 1, (ScaleHeight * Chart.Scale) + 1);
		}

		/// <summary>
		/// Starts a drag: the box collapses to the pressed point. Clicking an item that is already
		/// selected keeps the whole selection so it can be acted on together. Otherwise the
		/// selection is cleared and the item under the pointer, if any, is selected.
		/// </summary>
		public bool HandleMouseDown(int windowX, int windowY) {
			isMouseDown = true;
			int pixelX, pixelY;
			pixelX = pixelWindowToAbsoluteX(windowX);
			pixelY = pixelWindowToAbsoluteY(windowY);
			mouseDownX = pixelX;
			mouseDownY = pixelY;
			selectLeft = pixelX;
			selectRight = pixelX;
			selectTop = pixelY;
			selectBottom = pixelY;

			// Re-select only if the item under the cursor is not already selected
			if (CanSelectBox && (!Chart.Find(pixelToScale(pixelX), pixelToScale(pixelY)).IsSelected)) {
				// Runs only when box selection is allowed and the item under the pointer is not
				// already selected.
				ClearSelection();
				autoSelect(pixelX, pixelY);
			}
			return Refresh(false);
		}

		/// <summary>
		/// Selects only items whose CanClickSelect is true, so lines are skipped. The new selection
		/// holds just that item, with the Parent reported by Find.
		/// </summary>
		private void autoSelect(int x, int y) {
			FindResult found = Chart.Find(pixelToScale(x), pixelToScale(y));
			if (found.Found && found.Item.CanClickSelect) {
				found.Item.IsSelected = true;
				Selection = new SelectResult();
				Selection.Items.Add(found.Item);
				Selection.Parent = found.Parent;
			}
		}

		/// <summary>
		/// Ends the drag. isMouseDown is cleared before the forced repaint, so the repaint leaves
		/// out the dashed box.
		/// </summary>
		public bool HandleMouseUp(int windowX, int windowY) {
			isMouseDown = false;
			return Refresh(true);
		}

		/// <summary>
		/// Sends an off-chart point so every hovered line turns its hover state off, then repaints
		/// whatever changed.
		/// </summary>
		public void ClearMouseOver() {
			isMouseDown = false;
			Chart.MouseOver(-100, -100);
			Refresh(false);
		}

		/// <summary>
		/// While dragging with box selection on, the box grows from the press point. An unchanged
		/// box returns false without repainting. Otherwise the selection is recomputed and the
		/// display forced to repaint. Without a drag, the pointer position drives hover state, and
		/// the return value tells the caller whether anything was redrawn.
		/// </summary>
		public bool HandleMouseMove(int windowX, int windowY) {
			int pixelX, pixelY;
			pixelX = pixelWindowToAbsoluteX(windowX);
			pixelY = pixelWindowToAbsoluteY(windowY);
			bool hasChanged;
			if (isMouseDown && CanSelectBox) {
				if (updateSelect(pixelX, pixelY)) {
					ClearSelection();
					// Box selection uses layer 2, so only shapes can be caught by the box and
					// connectors are left out.
					Selection = Chart.Select(2, pixelToScale(selectLeft), pixelToScale(selectTop), pixelToScale(selectRight), pixelToScale(selectBottom));
					hasChanged = Refresh(true);
				}
				else {
					return false;
				}
			}
			else {
				// Converts to units before the hover pass, the same way Find and Select receive
				// their coordinates.
				Chart.MouseOver(pixelToScale(pixelX), pixelToScale(pixelY));
				hasChanged = Refresh(false);
			}
			return hasChanged;
		}

		/// <summary>
		/// Clears the flag on every item in the tree before replacing Selection, so no stale
		/// IsSelected values remain.
		/// </summary>
		public void ClearSelection() {
			Chart.SetSelection(false);
			Selection = new SelectResult();
		}

		/// <summary>
		/// Hit test from a window pixel, using the same conversion as the mouse handlers.
		/// </summary>
		public FindResult Find(int windowX, int windowY) {
			int pixelX, pixelY;
			pixelX = pixelWindowToAbsoluteX(windowX);
			pixelY = pixelWindowToAbsoluteY(windowY);
			return Chart.Find(pixelToScale(pixelX), pixelToScale(pixelY));
		}

		/// <summary>
		/// The repaint pipeline. It updates layout, decides whether a repaint is due, resizes the
		/// buffer if needed, paints both layers, then overlays the drag box. It returns true if
		/// anything was drawn. forceIt repaints even when no item reports a change.
		/// </summary>
		public virtual bool Refresh(bool forceIt) {
			bool isChanged = false;
			bool size = false;
			// Ignores nested calls made while a refresh is already running. Such a call returns
			// false and does nothing.
			if (!updating) {
				updating = true;
				// Items read the unit size and font during Update, so these must be set first.
				Chart.UnitsPerChar = this.UnitsPerChar;
				Chart.Font = globalFont;
				Chart.Update(this);
				if (Chart.NeedsRedraw(this) || forceIt || mustRedraw) {
					int newWidth, newHeight;
					// Without a window the buffer covers the whole chart plus a pixel and both
					// margins. A 100 by 60 unit chart at scale 4 with Margin 10 gives 421 by 261
					// pixels.
					if (windowWidth < 1 || windowHeight < 1) {
						newWidth = Chart.Width * Chart.Scale + 1 + Margin * 2;
						newHeight = Chart.Height * Chart.Scale + 1 + Margin * 2;
					}
					else {
						newWidth = windowWidth;
						newHeight = windowHeight;
					}
					// Recreate the image buffer if its size has changed
					if ((Image.Width != newWidth) || (Image.Height != newHeight)) {
						Image = new Bitmap(newWidth, newHeight);
					}
					// The Graphics is recreated on every repaint because Image may have just been
					// replaced. The old one is disposed first.
					graphics.Dispose();
					graphics = Graphics.FromImage(Image);
					graphics.Clear(BackColor);
					// Layer 1 holds lines and layer 2 holds shapes, so shapes are painted over the
					// connectors that meet them.
					Chart.Paint(this, 1, 0, 0);
					Chart.Paint(this, 2, 0, 0);
					mustRedraw = false;
					size = true;
				}
				updating = false;
				// Runs whether or not the chart repainted, so a drag box is drawn on every refresh
				// while the mouse is down.
				isChanged = drawSelectionBox();
			}
			// True if the chart repainted or a drag box was drawn.
			return size || isChanged;
		}

		/// <summary>
		/// Rounds up to the next whole number and casts to int.
		/// </summary>
		private int Ceil(double number) {
			return (int)Math.Ceiling(number);
		}

		/// <summary>
		/// Window pixel to absolute pixel: add the window origin and remove the margin. With
		/// windowLeft 100 and Margin 10, window x 50 becomes 140.
		/// </summary>
		private int pixelWindowToAbsoluteX(int pixelX) {
			return pixelX + windowLeft - Margin;
		}

		private int pixelWindowToAbsoluteY(int pixelY) {
			return pixelY + windowTop - Margin;
		}

		/// <summary>
		/// Inverse of the window-to-absolute conversion, used to place the drag box in the buffer.
		/// </summary>
		private int pixelAbsoluteToWindowX(int absoluteX) {
			return absoluteX - windowLeft + Margin;
		}

		private int pixelAbsoluteToWindowY(int absoluteY) {
			return absoluteY - windowTop + Margin;
		}

		/// <summary>
		/// Integer division truncates toward zero. At scale 4, pixels 140 to 143 all map to unit
		/// 35, and pixels -3 to -1 map to 0.
		/// </summary>
		private int pixelToScale(int pixel) {
			return pixel / Chart.Scale;
		}

		/// <summary>
		/// Rebuilds the box from the press point to the current point, swapping ends as needed so
		/// left is at most right and top is at most bottom. Returns whether any edge moved, which
		/// lets HandleMouseMove skip selection and repaint work.
		/// </summary>
		private bool updateSelect(int PixelX, int PixelY) {
			int tempLeft = Math.Min(mouseDownX, PixelX);
			int tempRight = Math.Max(mouseDownX, PixelX);
			int tempTop = Math.Min(mouseDownY, PixelY);
			int tempBottom = Math.Max(mouseDownY, PixelY);
			bool isChanged = (tempLeft != selectLeft || tempRight != selectRight || tempTop != selectTop || tempBottom != selectBottom);
			selectLeft = tempLeft;
			selectRight = tempRight;
			selectTop = tempTop;
			selectBottom = tempBottom;
			return isChanged;
		}

		/// <summary>
		/// A box counts as drawn only when it is at least 10 pixels wide and 10 pixels tall.
		/// Smaller drags read as clicks.
		/// </summary>
		public bool HasDrawnSelectionBox {
			get {
				if ((selectRight - selectLeft) < 10) return false;
				if ((selectBottom - selectTop) < 10) return false;
				return true;
			}
		}

		/// <summary>
		/// True when at least one item is selected.
		/// </summary>
		public bool HasSelection {
			get {
				return Selection.Items.Count >= 1;
			}
		}

		/// <summary>
		/// Converts the drag box to window pixels and draws it dashed while the mouse is held down.
		/// It reports true only when it drew something.
		/// </summary>
		private bool drawSelectionBox() {
			bool hasChanged = false;
			int absoluteLeft, absoluteTop, absoluteRight, absoluteBottom;
			int windowLeft, windowTop, windowRight, windowBottom;
			absoluteLeft = pixelAbsoluteToWindowX(selectLeft);
			absoluteRight = pixelAbsoluteToWindowX(selectRight);
			absoluteTop = pixelAbsoluteToWindowY(selectTop);
			absoluteBottom = pixelAbsoluteToWindowY(selectBottom);
			windowLeft = absoluteLeft;
			windowRight = absoluteRight;
			windowTop = absoluteTop;
			windowBottom = absoluteBottom;
			if (isMouseDown) {
				// Dash of 4 then gap of 2, measured in pen widths. With a 1-pixel pen that is 4
				// pixels on and 2 off.
				float[] pattern = new float[] {4, 2};
				Pen pen = new Pen(SelectionColor, 1);
				pen.DashPattern = pattern;
				graphics.DrawRectangle(pen, windowLeft, windowTop, windowRight - windowLeft, windowBottom - windowTop);
				hasChanged = true;
			}
			return hasChanged;
		}

		/// <summary>
		/// Maps names to shape types. An unknown name yields Label, which draws only the caption
		/// text.
		/// </summary>
		public class ShapeTypeList : NamedList {
			public override object NotFound(string name) {
				return ShapeType.Label;
			}

			/// <summary>
			/// Boxes the enum value and stores it through the base Add, so duplicate names are
			/// appended as well.
			/// </summary>
			public int Add(string Name, ShapeType Value) {
				return Add(Name, (object)Value);
			}

			/// <summary>
			/// Casts the stored object back to ShapeType. The typed getters hide the base indexers.
			/// </summary>
			new public ShapeType this[int Index] {
				get {
					return (Flowchart.ShapeType)base[Index];
				}
				set {
					base[Index] = value;
				}
			}
			
			new public ShapeType this[string Name] {
				get {
					return (Flowchart.ShapeType)base[Name];
				}
				set {
					base[Name] = value;
				}
			}
		}

		/// <summary>
		/// Maps names to styles. Looking up an unknown name creates and stores a default Style
		/// under that name, so every name read once stays in the list afterwards.
		/// </summary>
		public class StyleList : NamedList {
			/// <summary>
			/// Adds the new style to the list before returning it, so later lookups of the same
			/// name return this same instance.
			/// </summary>
			public override object NotFound(string name) {
				Style style = new Style();
				Add(name, style);
				return style;
			}

			/// <summary>
			/// Replaces the style when the name already exists and returns that entry's index, so
			/// this list never holds two entries with the same name.
			/// </summary>
			public int Add(string name, Style style) {
				int index = FindIndex(name);
				if (index != -1) {
					base[name] = style;
					return index;
				}
				return base.Add(name, style);
			}

			/// <summary>
			/// Returns null through the as cast if a stored value is not a Style.
			/// </summary>
			new public Style this[int Index] {
				get {
					return base[Index] as Style;
				}
				set {
					base[Index] = value;
				}
			}
			
			new public Style this[string Name] {
				get {
					return base[Name] as Style;
				}
				set {
					base[Name] = value;
				}
			}
		}

		/// <summary>
		/// Maps names to caption strings. An unknown name yields an empty string rather than null.
		/// </summary>
		public class CaptionList : NamedList {
			public override object NotFound(string name) {
				return "";
			}

			public int Add(string Name, string Value) {
				return base.Add(Name, Value);
			}

			/// <summary>
			/// A stored null, or a value that is not a string, comes back as null through the as
			/// cast.
			/// </summary>
			new public string this[int Index] {
				get {
					return base[Index] as String;
				}
				set {
					base[Index] = value;
				}
			}
			
			new public string this[string Name] {
				get {
					return  base[Name] as String;
				}
				set {
					base[Name] = value;
				}
			}
		}

		/// <summary>
		/// Rebuilds the page's styles as copies, so later edits to newStyles do not reach the page.
		/// It repaints afterwards, although shapes only rebuild when their own HasChanged is true.
		/// </summary>
		public void SetStyles(StyleList newStyles) {
			Styles.Clear();
			for (int i = 0; i < newStyles.Count; i++) {
				Styles.Add(newStyles.NameAt(i), new Style(newStyles[i]));
			}
			Refresh(false);
		}

		/// <summary>
		/// Copies each name and type. ShapeType is an enum value, so nothing is shared with
		/// newShapes. No repaint follows.
		/// </summary>
		public void SetShapes(ShapeTypeList newShapes) {
			Shapes.Clear();
			for (int i = 0; i < newShapes.Count; i++) {
				Shapes.Add(newShapes.NameAt(i), newShapes[i]);
			}
		}

		/// <summary>
		/// Refreshes with a forced repaint so layout and font match the page, then writes the
		/// chart's SVG text, overwriting any existing file. The background is transparent unless
		/// showBackground is true.
		/// </summary>
		public void ExportSVG(string filePath, string creator, bool showBackground) {
			Color exportColor;
			if (showBackground) exportColor = BackColor;
			else exportColor = Color.Transparent;
			Chart.Font = Font;
			Refresh(true);
			StreamWriter file = new StreamWriter(filePath, false);
			file.Write(Chart.CreateSVG(creator, exportColor, Margin));
			file.Close();
		}

		/// <summary>
		/// The same steps as ExportSVG, but the chart writes EMF data to a binary stream.
		/// FileMode.Create creates the file or truncates an existing one.
		/// </summary>
		public void ExportEMF(string filePath, string creator, bool showBackground) {
			Color exportColor;
			if (showBackground) exportColor = BackColor;
			else exportColor = Color.Transparent;
			Chart.Font = Font;
			Refresh(true);
			BinaryWriter file = new BinaryWriter(File.Open(filePath, FileMode.Create));
			Chart.CreateEMF(file, creator, exportColor, Margin);
			file.Close();
		}
	}

	/// <summary>
	/// Every outline Shape.setupShape can build. Members without an explicit value take the
	/// previous one plus 1, so SDLReceive is 31, Octagon is 48, Forward is 63 and Close is 72.
	/// Inserting a member inside a run renumbers the ones after it.
	/// </summary>
	public enum ShapeType {
		Unset = -1,
		Label = 0,
		Stadium = 1,
		Limit = 2,
		LimitFlipped = 3,
		Hexagon = 4,
		Diamond = 5,
		Call = 6,
		Rectangle = 7,
		Storage = 8,
		Connector = 9,
		Rhomboid = 10,
		RhomboidFlipped = 11,
		Display = 12,
		Keyboard = 13,
		Trapezoid = 14,
		TrapezoidFlipped = 15,
		Delay = 16,
		Card = 17,
		DirectAccess = 18,
		StoredData = 19,
		SDLSend = 30,
		/// <summary>
		/// Numbered 31, following SDLSend.
		/// </summary>
		SDLReceive,
		SDLStart,
		SDLRequest,
		SquareIcon = 40,
		CircleIcon,
		StopSign,
		Comment,
		PageFold,
		PageFoldFlipped,
		ChatLeft,
		ChatRight,
		Octagon,
		Crayon = 60,
		ArrowDuel,
		Home,
		Forward,
		Folder = 70,
		Open,
		Close
	}

	/// <summary>
	/// A single flowchart box: setupShape turns Caption and Type into vector outlines plus a
	/// caption, sized around the measured text in layout units. It paints on layer 2 and caches its
	/// bitmap until caption, type, scale, style or font change.
	/// </summary>
	public sealed class Shape : Flowchart.ChartItem {
		////////////////////////////// Rendering specific data ////////////////////////////////
		public Bitmap Image;
		
		/// <summary>
		/// Limits on the total width of a shape in units, applied by calcTextBox. setupUsingPage
		/// resets the minimum from the page, or to UnitsPerChar for labels.
		/// </summary>
		public int MinUnitWidth;
		public int MaxUnitWidth;
		/// <summary>
		/// Stroke thickness ratio passed to every outline and line this shape adds. setupUsingPage
		/// overwrites it from the page.
		/// </summary>
		public double BorderRatio;
		public Vector.TextFormat Format;

		public Style Style;
		/// <summary>
		/// Colors for a caption drawn beside an icon rather than inside an outline. setupUsingPage
		/// takes them from the page's "Page" style.
		/// </summary>
		public Style Background;
		
		public string Caption;
		public ShapeType Type;

		////////////////// Rendering specific data used last time /////////////////////////
		private Style renderedStyle;
		/// <summary>
		/// Settings used for the current cached Image. All of them start unset, so the first
		/// HasChanged returns true.
		/// </summary>
		private string renderedCaption;
		private ShapeType renderedType;
		private int renderedScale;
		private Font renderedFont;

		/// <summary>
		/// The caption defaults to an empty string, so the Trim calls in setupShape never see null.
		/// </summary>
		public Shape(ShapeType type) {
			setDefaults();
			Type = type;
			Caption = "";
		}

		public Shape(ShapeType type, string caption) {
			setDefaults();
			Type = type;
			Caption = caption;  
		} 

		/// <summary>
		/// Layer 2 is the shape layer that Page paints after lines. The minimum width of 12 units
		/// applies until a page supplies its own.
		/// </summary>
		private void setDefaults() {
			Style = new Style(Color.Black, Color.Gray, Color.Black);
			Background = new Style(Color.Black, Color.White, Color.Gray);
			Tag = null;
			IsSelected = false;
			Layer = 2; // Shape layer
			MinUnitWidth = 12;
			MaxUnitWidth = 1000000;
			BorderRatio = 0.125;
			Format = new Vector.TextFormat(true, true);
			renderedFont = Font;
		}

		/// <summary>
		/// Rounds up to the next even number for non-negative input: 3 becomes 4 and 4 stays 4.
		/// </summary>
		private static int makeEven(int value) { return value + value % 2; }

		/// <summary>
		/// Rounds up to the next odd number for non-negative input: 4 becomes 5 and 3 stays 3.
		/// </summary>
		private static int makeOdd(int value) { return value + (1 - value % 2); }

		/* Overridable functions */
		// external function
		public void Setup() {
			// Builds the geometry from the shape's own fields without a page, for callers that lay
			// out a shape outside Page.Refresh.
			setupShape();
		}

		/// <summary>
		/// Sets the absolute position on every call so GetPixelRegion works, then on its own layer
		/// reuses the cached bitmap unless HasChanged is true.
		/// </summary>
		public override void Paint(Flowchart.Page page, int layer, int absoluteX, int absoluteY) {
			AbsoluteLeft = absoluteX;
			AbsoluteTop = absoluteY;
			if (Visible && (layer == Layer)) {
				if (HasChanged(page)) {
					if (Image != null) Image.Dispose();
					// Unlike lines, shapes honor the page's Smoothing setting. The old bitmap is
					// disposed before it is replaced.
					Image = Create(page.Scale, page.Smoothing, Color.Transparent);
					saveRenderConfig(page);
				}
				page.Draw(this, Image, absoluteX, absoluteY);
			}
		}

		public override Flowchart.FindResult Find(int X, int Y) {
			if (Visible && SelectionPoint(X, Y)) {
				return new Flowchart.FindResult(this);
			}
			else {
				return new Flowchart.FindResult();
			}
		}

		/// <summary>
		/// Shapes have no hover state, so this always returns a miss with Changed false.
		/// </summary>
		public override Flowchart.FindResult MouseOver(int X, int Y) {
			return new Flowchart.FindResult();
		}

		/// <summary>
		/// Compares against the settings saved by saveRenderConfig. Style.Equals returns false
		/// while renderedStyle is still null, so the first call reports a change.
		/// </summary>
		public override bool HasChanged(Flowchart.Page page) {
			return ((Caption != renderedCaption) || (Type != renderedType) || (page.Scale != renderedScale) || !Style.Equals(renderedStyle) || !(page.Font.Equals(renderedFont)));
		}

		/// <summary>
		/// Stores the caption, type, style, scale and font used for the current bitmap. Paint calls
		/// this right after it rebuilds Image.
		/// </summary>
		private void saveRenderConfig(Flowchart.Page page) {
			renderedCaption = Caption;
			renderedType = Type;
			renderedStyle = Style;
			renderedScale = page.Scale;
			renderedFont = page.Font;
		}

		/// <summary>
		/// Hides the base Create so the geometry is rebuilt from the current fields before the
		/// bitmap is produced.
		/// </summary>
		public new Bitmap Create() {
			setupShape();
			return base.Create();
		}

		/// <summary>
		/// Rebuilds geometry during Page.Refresh's Update pass, but only when the shape reports a
		/// change, so unchanged shapes keep their elements.
		/// </summary>
		public override void Prepare(Flowchart.Page page) {
			if (HasChanged(page)) setupUsingPage(page);
		}

		/* Helper functions */
		private Rectangle calcTextBox_old(Size size, int widthExtra) {
			int width;
			if ((size.Width + widthExtra) < MinUnitWidth)
				width = MinUnitWidth - widthExtra;
			else if ((size.Width + widthExtra) > MaxUnitWidth)
				width = MaxUnitWidth - widthExtra;
			else
				width = size.Width;
			if ((widthExtra % 2) == 0)
				return new Rectangle( 0, 0, makeEven(width), makeEven(size.Height));
			else
				return new Rectangle(0, 0, makeOdd(width), makeEven(size.Height));
		}

		/// <summary>
		/// Fits the text box inside a shape whose outline adds widthExtra units. The total width is
		/// clamped to MinUnitWidth to MaxUnitWidth, then the text width is bumped so width plus
		/// extra is even, and the height is rounded up to even. Text 7 by 3 with extra 2 and
		/// minimum 12 gives 10 by 4; text 15 by 5 gives 16 by 6.
		/// </summary>
		private Rectangle calcTextBox(Size size, int widthExtra) {
			int width;
			if ((size.Width + widthExtra) < MinUnitWidth)
				width = MinUnitWidth - widthExtra;
			else if ((size.Width + widthExtra) > MaxUnitWidth)
				width = MaxUnitWidth - widthExtra;
			else
				width = size.Width;
			// make so odd/even don't overlap
			if ((width + widthExtra) % 2 != 0) width++;
			return new Rectangle(0, 0, width, makeEven(size.Height));
		}

		/// <summary>
		/// Builds the drawing for the current Type: the text box sits at the origin, and the
		/// outline is placed around it at negative and beyond-Right coordinates. The caption is
		/// added after the outline. Anchor offsets are reset here and set again by the shapes that
		/// need them.
		/// </summary>
		private void setupShape() {
			int tempYOffset;
			int tempOffsetLeft;
			int tmpWidth;

			// -100 means no icon set the anchor. The end of the method then centers the anchor on
			// the shape's width.
			int anchorOffsetX = -100;
			// Removes the elements from the previous build so outlines do not pile up across
			// rebuilds.
			Clear();
			AnchorOffsetTop = 0;
			AnchorOffsetBottom = 0;
			Vector.Polygon polygon;
			Vector.RegularPolygon regpolygon;
			Vector.Line line;
			Vector.Oval oval;
			Vector.Box square;
			Rectangle textBox;
			Size size;
			// Caption size in layout units. Every case derives its text box and outline offsets
			// from this.
			size = MeasureUnits(Caption);

			switch (Type) {
				// A box one unit outside the text on every side, which is why the extra width is
				// 2.
				case ShapeType.Rectangle:
					textBox = calcTextBox(size, 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The outer box sits two units out horizontally, and two vertical lines one unit
				// in form the inner side bars, giving an extra width of 4.
				case ShapeType.Call:
					textBox = calcTextBox(size, 4);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-2, -1);
					polygon.Add(-2, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 2, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 2, -1);
					base.Add(polygon);
					base.Add(new Vector.Line(-1, -1, -1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Line(textBox.Right + 1, -1, textBox.Right + 1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The same box as Rectangle, but with a dashed border.
				case ShapeType.Comment:
					textBox = calcTextBox(size, 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio, Vector.LineStyle.Dashed);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The side points sit one text height beyond the text box, and the vertical tips
				// are placed so the edges stay at a fixed slope from the text corners. For text 20
				// by 4, the offset is 4, the box is 20 by 4 and the vertical offset is 8 - 2 = 6,
				// so the points are (10,-6), (-5,2), (10,10) and (25,2).
				case ShapeType.Diamond:
					tempOffsetLeft = (int)Math.Ceiling(size.Height / 0.5 / 2.0);
					textBox = calcTextBox(size, tempOffsetLeft * 2 + 2);
					tempYOffset = (int)Math.Ceiling(0.5 * ((textBox.Width / 2) + tempOffsetLeft + 1));
					tempYOffset = tempYOffset - (textBox.Height / 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(textBox.Width / 2, -tempYOffset);
					polygon.Add(-tempOffsetLeft - 1, textBox.Height / 2);
					polygon.Add(textBox.Width / 2, textBox.Bottom + tempYOffset);
					polygon.Add(textBox.Right + tempOffsetLeft + 1, textBox.Height / 2);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A fixed 2 by 2 oval with no caption, whatever the text.
				case ShapeType.Connector:
					base.Add(new Vector.Oval(new Rectangle(0, 0, 2, 2), Style.FillColor, Style.BorderColor, BorderRatio));
					break;
				// Adds a top line and a left line one unit inside the outer box, which is pushed
				// out to -2 on those sides. The extra width is therefore 3.
				case ShapeType.Storage:
					textBox = calcTextBox(size, 3);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-2, -2);
					polygon.Add(-2, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -2);
					base.Add(polygon);
					base.Add(new Vector.Line(-2, -1, textBox.Right + 1, -1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Line(-1, -2, -1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A point on the left and a curved right side. The offset is half of the text
				// height plus 2, so text 4 high gives 3.
				case ShapeType.Display:
					tempOffsetLeft = ((size.Height + 2) / 2);
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1, Vector.ArcType.CounterClockwise, tempOffsetLeft);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Slanted sides, offset by half the text height plus 2. With text 10 by 4 the
				// offset is 3, giving corners (-1,-1), (-4,5), (11,5) and (14,-1).
				case ShapeType.Rhomboid:
					tempOffsetLeft = ((size.Height + 2) / 2);
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.RhomboidFlipped:
					tempOffsetLeft = ((size.Height + 2) / 2);
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1 - tempOffsetLeft, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The slanted top grows with width: a twelfth of the box width, made even, but at
				// least 2. A 48 wide box slants 4 units and sets AnchorOffsetTop to 2, so
				// connectors meet the middle of the slant.
				case ShapeType.Keyboard:
					textBox = calcTextBox(size, 2);
					tempOffsetLeft = makeEven(textBox.Width / 12);
					if (tempOffsetLeft < 2) tempOffsetLeft = 2;
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1 - tempOffsetLeft);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					AnchorOffsetTop = tempOffsetLeft / 2;
					break;
				// Text only, with no outline and no width clamping. The box is exactly the
				// measured caption size.
				case ShapeType.Label:
					textBox = new Rectangle(0, 0, size.Width, size.Height);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Corners cut on the top left and top right, each by half the text height plus 2.
				case ShapeType.Limit:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					polygon.Add(-1 - tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.LimitFlipped:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1 - tempOffsetLeft, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Wide at the top and narrow at the bottom, with both sides sloping by the same
				// offset.
				case ShapeType.Trapezoid:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1 - tempOffsetLeft, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.TrapezoidFlipped:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.Hexagon:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Only the right side has a point, so the extra width counts the offset once.
				case ShapeType.SDLSend:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Curved ends on both sides, plus straight vertical lines at the text edges drawn
				// over them.
				case ShapeType.SDLStart:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1, Vector.ArcType.CounterClockwise, tempOffsetLeft);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1, Vector.ArcType.CounterClockwise, tempOffsetLeft);
					base.Add(polygon);
					base.Add(new Vector.Line(-1, -1, -1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Line(textBox.Right + 1, -1, textBox.Right + 1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.SDLReceive:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, (tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Height / 2);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A box that extends two units above and below the text, with lines one unit in
				// across the top and bottom.
				case ShapeType.SDLRequest:
					textBox = calcTextBox(size, 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -2);
					polygon.Add(-1, textBox.Bottom + 2);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 2);
					polygon.Add(textBox.Right + 1, -2);
					base.Add(polygon);
					base.Add(new Vector.Line(-1, -1, textBox.Right + 1, -1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Line(-1, textBox.Bottom + 1, textBox.Right + 1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Rounded ends that begin at x 0 and at the text box's right edge. The extra width
				// is the two offsets with no extra units for borders.
				case ShapeType.Stadium:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, tempOffsetLeft * 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(0, -1);
					polygon.Add(0, textBox.Bottom + 1, Vector.ArcType.CounterClockwise, tempOffsetLeft);
					polygon.Add(textBox.Right, textBox.Bottom + 1);
					polygon.Add(textBox.Right, -1, Vector.ArcType.CounterClockwise, tempOffsetLeft);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Flat on the left and curved on the right, so only one offset and one border unit
				// are counted.
				case ShapeType.Delay:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, tempOffsetLeft + 1);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right, textBox.Bottom + 1);
					polygon.Add(textBox.Right, -1, Vector.ArcType.CounterClockwise, tempOffsetLeft);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// An octagon one text height plus 2 across, rounded up to even, drawn to the left
				// of the text. The caption is optional and uses the page's background colors
				// because it sits outside the icon. When a caption is present the anchor is set to
				// half the icon size.
				case ShapeType.StopSign:
					tempYOffset = makeEven(size.Height + 2);
					regpolygon = new Vector.RegularPolygon(new Rectangle(-tempYOffset - 1, -1, tempYOffset, tempYOffset), 8, Style.FillColor, Style.BorderColor, BorderRatio);
					// An invisible element one unit larger above and below the octagon, so the
					// shape's bounds cover its stroke.
					base.Add(new Vector.Spacer(regpolygon.Left, regpolygon.Top - 1, regpolygon.Right, regpolygon.Bottom + 1));
					base.Add(regpolygon);
					// Icon types draw their caption only when the trimmed text is not empty.
					// Otherwise the shape is just the icon, centered by the default anchor.
					if (Caption.Trim() != "") {
						textBox = calcTextBox(size, tempYOffset + 1);
						base.Add(new Vector.Caption(Caption, textBox, Background.TextColor, Background.FillColor, Format));
						anchorOffsetX = tempYOffset / 2;
					}
					break;
				case ShapeType.CircleIcon:
					tempYOffset = makeEven(size.Height + 2);
					oval = new Vector.Oval(new Rectangle(-tempYOffset - 1, -1, tempYOffset, tempYOffset), Style.FillColor, Style.BorderColor, BorderRatio);
					base.Add(oval);
					if (Caption.Trim() != "") {
						textBox = calcTextBox(size, tempYOffset + 1);
						base.Add(new Vector.Caption(Caption, textBox, Background.TextColor, Background.FillColor, Format));
						anchorOffsetX = tempYOffset / 2;
					}
					break;
				case ShapeType.SquareIcon:
					tempYOffset = makeEven(size.Height + 2);
					square = new Vector.Box(new Rectangle(-tempYOffset - 1, -1, tempYOffset, tempYOffset), Style.FillColor, Style.BorderColor, BorderRatio);
					base.Add(square);
					if (Caption.Trim() != "") {
						textBox = calcTextBox(size, tempYOffset + 1);
						base.Add(new Vector.Caption(Caption, textBox, Background.TextColor, Background.FillColor, Format));
						anchorOffsetX = tempYOffset / 2;
					}
					break;
				// A box with each corner clipped by one unit.
				case ShapeType.Octagon:
					textBox = calcTextBox(size, 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(0, -1);
					polygon.Add(-1, 0);
					polygon.Add(-1, textBox.Bottom);
					polygon.Add(0, textBox.Bottom + 1);
					polygon.Add(textBox.Right, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom);
					polygon.Add(textBox.Right + 1, 0);
					polygon.Add(textBox.Right, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The top left corner is cut diagonally by the offset.
				case ShapeType.Card:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, tempOffsetLeft + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					polygon.Add(-1 - tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The Card outline plus a line forming the folded corner on the left.
				case ShapeType.PageFold:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, tempOffsetLeft + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					polygon.Add(-1 - tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					line = new Vector.Line(Style.BorderColor, BorderRatio);
					line.Add(-1, -1);
					line.Add(-1, textBox.Height / 2);
					line.Add(-1 - tempOffsetLeft, textBox.Height / 2);
					base.Add(polygon);
					base.Add(line);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.PageFoldFlipped:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, tempOffsetLeft + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1, -1);
					line = new Vector.Line(Style.BorderColor, BorderRatio);
					line.Add(textBox.Right + 1, -1);
					line.Add(textBox.Right + 1, textBox.Height / 2);
					line.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					base.Add(polygon);
					base.Add(line);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A small one-unit notch on the left edge near the top, like a speech bubble tail.
				case ShapeType.ChatLeft:
					textBox = calcTextBox(size, 3);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, 0);
					polygon.Add(-2, 0);
					polygon.Add(-1, 1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				case ShapeType.ChatRight:
					textBox = calcTextBox(size, 3);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, 1);
					polygon.Add(textBox.Right + 2, 1);
					polygon.Add(textBox.Right + 1, 0);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A box with a point on the right and side bars one unit in from each end.
				case ShapeType.Crayon:
					tempOffsetLeft = (size.Height + 2) / 2;
					textBox = calcTextBox(size, tempOffsetLeft + 3);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-2, -1);
					polygon.Add(-2, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Line(-1, -1, -1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Line(textBox.Right + 1, -1, textBox.Right + 1, textBox.Bottom + 1, Style.BorderColor, BorderRatio));
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Uses a quarter of the text height plus 2 as the offset, so its points are
				// shallower than those of Hexagon.
				case ShapeType.Forward:
					tempOffsetLeft = (size.Height + 2) / 4;
					textBox = calcTextBox(size, (2 * tempOffsetLeft) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1 - tempOffsetLeft, -1);
					polygon.Add(-1, textBox.Height / 2);
					polygon.Add(-1 - tempOffsetLeft, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Points on both ends. The top and bottom of the tips reach -2 and Bottom+2, one
				// unit past the body edges at -1 and Bottom+1.
				case ShapeType.ArrowDuel:
					tempOffsetLeft = (size.Height + 4) / 2;
					textBox = calcTextBox(size, tempOffsetLeft * 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(0, -1);
					polygon.Add(0, -2);
					polygon.Add(-tempOffsetLeft, textBox.Height / 2);
					polygon.Add(0, textBox.Bottom + 2);
					polygon.Add(0, textBox.Bottom + 1);
					polygon.Add(textBox.Right, textBox.Bottom + 1);
					polygon.Add(textBox.Right, textBox.Bottom + 2);
					polygon.Add(textBox.Right + tempOffsetLeft, textBox.Height / 2);
					polygon.Add(textBox.Right, -2);
					polygon.Add(textBox.Right, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					// Moves the connector anchors in one unit so lines meet the body edges rather
					// than the tips.
					AnchorOffsetTop = 1;
					AnchorOffsetBottom = 1;
					break;
				// The curve depth is a quarter of the text height plus 2, rounded up and at least
				// 1. Text 4 high gives 1.5, rounded to 2.
				case ShapeType.StoredData:
					tempYOffset = roundUp((size.Height + 2) / 4.0, 1);
					textBox = calcTextBox(size, (2 * tempYOffset) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1, Vector.ArcType.CounterClockwise, tempYOffset);
					polygon.Add(textBox.Right + 1 + tempYOffset, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempYOffset, -1, Vector.ArcType.Clockwise, tempYOffset);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A cylinder on its side: a curved left end, and an oval over the right end drawn
				// after the caption.
				case ShapeType.DirectAccess:
					tempYOffset = roundUp((size.Height + 2) / 4.0, 1);
					textBox = calcTextBox(size, (2 * tempYOffset) + 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(0, -1);
					polygon.Add(0, textBox.Bottom + 1, Vector.ArcType.CounterClockwise, tempYOffset);
					polygon.Add(textBox.Right + 1 + tempYOffset, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempYOffset, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					base.Add(new Vector.Oval(new Rectangle(textBox.Right + 1, -1, 2 * tempYOffset, size.Height + 2), Style.FillColor, Style.BorderColor, BorderRatio));
					break;
				// The top left corner has a small fold, drawn as a line over the filled outline,
				// and the right side is curved.
				case ShapeType.Open:
					tempYOffset = roundUp((size.Height + 2) / 4.0, 1);
					textBox = calcTextBox(size, tempYOffset + 3);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-2, 0);
					polygon.Add(-2, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempYOffset, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1 + tempYOffset, -1, Vector.ArcType.Clockwise, tempYOffset);
					line = new Vector.Line(Style.BorderColor, BorderRatio);
					line.Add(-1, -1);
					line.Add(-1, 0);
					line.Add(-2, 0);
					base.Add(polygon);
					base.Add(line);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// The mirror of Open: a curved left side and the fold on the top right.
				case ShapeType.Close:
					tempYOffset = roundUp((size.Height + 2) / 4.0, 1);
					textBox = calcTextBox(size, tempYOffset + 3);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1, Vector.ArcType.CounterClockwise, tempYOffset);
					polygon.Add(textBox.Right + 2, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 2, 0);
					polygon.Add(textBox.Right + 1, -1);
					line = new Vector.Line(Style.BorderColor, BorderRatio);
					line.Add(textBox.Right + 1, -1);
					line.Add(textBox.Right + 1, 0);
					line.Add(textBox.Right + 2, 0);
					base.Add(polygon);
					base.Add(line);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// A tab on the top left reaching up to -2. AnchorOffsetTop of 1 makes connectors
				// meet the body edge at -1.
				case ShapeType.Folder:
					textBox = calcTextBox(size, 2);
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(4, -1);
					polygon.Add(3, -2);
					polygon.Add(0, -2);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					AnchorOffsetTop = 1;
					break;
				// A peaked roof whose height follows the same rule as the Keyboard slant: a
				// twelfth of the width, made even, at least 2.
				case ShapeType.Home:
					textBox = calcTextBox(size, 2);
					tempOffsetLeft = makeEven(textBox.Width / 12);
					if (tempOffsetLeft < 2) tempOffsetLeft = 2;
					polygon = new Vector.Polygon(Style.FillColor, Style.BorderColor, BorderRatio);
					polygon.Add(textBox.Width / 2, -tempOffsetLeft);
					polygon.Add(-1, -1);
					polygon.Add(-1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, textBox.Bottom + 1);
					polygon.Add(textBox.Right + 1, -1);
					base.Add(polygon);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
				// Any type without a case is drawn as plain text, the same as Label.
				default:
					textBox = new Rectangle(0, 0, size.Width, size.Height);
					base.Add(new Vector.Caption(Caption, textBox, Style.TextColor, Style.FillColor, Format));
					break;
			}

			// Centers the anchor on the shape's width unless an icon case supplied its own offset.
			if (anchorOffsetX == -100)
				AnchorOffsetX = Width / 2;
			else
				AnchorOffsetX = anchorOffsetX;
		}

		/// <summary>
		/// Rounds up and enforces a lower bound, so depths derived from the text never reach 0.
		/// </summary>
		private int roundUp(double value, int minimum) {
			int outValue = (int)Math.Ceiling(value);
			if (outValue < minimum) outValue = minimum;
			return outValue;
		}

		/// <summary>
		/// Copies the page's rendering settings into the shape, then rebuilds its geometry. Labels
		/// use UnitsPerChar as their minimum width, so short labels stay narrow while other shapes
		/// keep the page minimum.
		/// </summary>
		private void setupUsingPage(Flowchart.Page page) {
			MinUnitWidth = page.MinShapeWidth;
			Format = page.Format;
			// If the page has no style named "Page", the StyleList lookup adds a default one.
			Background = page.Styles["Page"];
			BorderRatio = page.BorderRatio;
			Font = page.Font;
			UnitsPerChar = page.UnitsPerChar;
			if (Type == ShapeType.Label) {
				MinUnitWidth = UnitsPerChar;
				MaxUnitWidth = 1000000;
			}
			else {
				MinUnitWidth = page.MinShapeWidth;
				MaxUnitWidth = 1000000;
			}
			setupShape();
		}
	}

	/// <summary>
	/// Base of every node in the chart tree. Children are stored as Vector.Drawing elements, and
	/// GetChartItems picks out the ones that are ChartItems. Update, NeedsRedraw, Select, Find,
	/// MouseOver and Paint all recurse through those children, passing coordinates relative to each
	/// child's Left and Top.
	/// </summary>
	public abstract class ChartItem : Vector.Drawing {
		/// <summary>
		/// For lines, a non-null Tag enables hover tracking.
		/// </summary>
		public object Tag;
		/// <summary>
		/// Where connectors attach: AnchorOffsetX is measured from the left edge, and
		/// AnchorOffsetTop and AnchorOffsetBottom are measured inward from the top and bottom
		/// edges.
		/// </summary>
		public int AnchorOffsetX;
		public int AnchorOffsetBottom;
		public int AnchorOffsetTop;
		/// <summary>
		/// Set when a child's MouseOver reports Changed, and returned in the result of MouseOver.
		/// </summary>
		private bool changed;
		/// <summary>
		/// Marks this node as the container that groups selections. Select picks whole children of
		/// it, and Find reports it as Parent.
		/// </summary>
		public bool HandlesSelection;
		public bool IsSelected;

		/// <summary>
		/// Position in chart units from the chart origin, set by Paint.
		/// </summary>
		public int AbsoluteLeft;
		public int AbsoluteTop;

		/// <summary>
		/// Returns null through the as cast for elements that are plain vector primitives rather
		/// than ChartItems.
		/// </summary>
		new public ChartItem this[int index] { get { return base[index] as ChartItem; } }
		new public void Add(ChartItem item) { base.Add(item); }

		/// <summary>
		/// Width and height come from the drawing bounds and can include outline parts at negative
		/// coordinates.
		/// </summary>
		public int Width { get { return Right - Left; } }

		public int Height { get { return Bottom - Top; } }

		/// <summary>
		/// Order matters: Prepare this node first, then update each child, then Arrange, which can
		/// rely on the children's fresh sizes, and finally refresh the bounds to cover the arranged
		/// children.
		/// </summary>
		public void Update(Flowchart.Page page) {
			int count, n;
			ChartItemList items;
			Prepare(page);
			items = GetChartItems();
			count = items.Count;
			for (n = 0; n < count; n++) {
				items[n].Update(page);
			}
			Arrange(page);
			RefreshBounds();
		}

		/// <summary>
		/// True if this node or any descendant reports a change. It stops at the first change
		/// found.
		/// </summary>
		public bool NeedsRedraw(Flowchart.Page page) {
			int i;
			ChartItemList items;
			bool changed = HasChanged(page);
			items = GetChartItems();
			for (i = 0; i < items.Count && !changed; i++)
				if (items[i].NeedsRedraw(page)) changed = true;
			return changed;
		}

		/// <summary>
		/// Containers have no bitmap of their own, so by default only their descendants can change.
		/// </summary>
		public virtual bool HasChanged(Flowchart.Page page) { return false; }

		/// <summary>
		/// Passes the page font to the node. Shape overrides this to rebuild its geometry instead.
		/// </summary>
		public virtual void Prepare(Flowchart.Page page) {
			Font = page.Font;
		}

		/// <summary>
		/// The default layout handles a single child only: it moves the child to the origin and
		/// takes over its anchors, so the wrapper attaches exactly where the child does. With zero
		/// or several children nothing moves.
		/// </summary>
		public virtual void Arrange(Flowchart.Page page) {
			ChartItemList items = GetChartItems();
			if (items.Count == 1) {
				items[0].Top = 0;
				items[0].Left = 0;
				AnchorOffsetX = items[0].AnchorOffsetX;
				AnchorOffsetTop = items[0].AnchorOffsetTop;
				AnchorOffsetBottom = items[0].AnchorOffsetBottom;
			}
		}

		/// <summary>
		/// Hit test in local units, inclusive at 0 and exclusive at Width and Height.
		/// </summary>
		public virtual bool SelectionPoint(int X, int Y) {
			return (X >= 0 && X < Width && Y >= 0 && Y < Height);
		}

		/// <summary>
		/// Whether a click can select this item. Line returns false.
		/// </summary>
		public virtual bool CanClickSelect { get { return true;} }

		public ChartItem() {
			Left = 0;
			Top = 0;
			AnchorOffsetX = 0;
			AnchorOffsetTop = 0;
			AnchorOffsetBottom = 0;
			HandlesSelection = false;
			IsSelected = false;
			Visible = true;
		}

		/// <summary>
		/// Absolute anchor position within the parent. Setting it stores the difference from Left,
		/// so moving the item later keeps the anchor at the same place relative to the item.
		/// </summary>
		public int AnchorX {
			get {
				return Left + AnchorOffsetX;
			}
			set {
				AnchorOffsetX = value - Left;
			}
		}

		public int AnchorTop {
			get {
				return Top + AnchorOffsetTop;
			}
		}

		/// <summary>
		/// The bottom anchor is measured upward from the bottom edge.
		/// </summary>
		public int AnchorBottom {
			get {
				return Bottom - AnchorOffsetBottom;
			}
		}

		public int AnchorOffsetLeft {
			get { return AnchorOffsetX; }
		}

		/// <summary>
		/// Distance from the anchor to the right edge.
		/// </summary>
		public int AnchorOffsetRight {
			get { return Width - AnchorOffsetX; }
		}

		/// <summary>
		/// Vertical midpoint, using integer division, so odd heights round down.
		/// </summary>
		public int Middle {
			get {
				return Top + Height / 2;
			}
		}

		/// <summary>
		/// True only when the item is on the given layer and lies fully inside the box. Box and
		/// item bounds are in the same parent coordinates.
		/// </summary>
		public bool IsInside(int Layer, int BoxLeft, int BoxTop, int BoxRight, int BoxBottom) {
			return (
				(this.Layer == Layer) &&
				(BoxLeft <= Left) &&
				(BoxRight >= Right) &&
				(BoxTop <= Top) &&
				(BoxBottom >= Bottom));
		}

		/// <summary>
		/// Returns the larger value. The three- and four-argument forms return the largest.
		/// </summary>
		protected int Max(int a, int b) {
			if (a > b)
				return a;
			else
				return b;
		}
		
		protected int Max(int a, int b, int c) {
			int out1 = a;
			if (b > out1) out1 = b;
			if (c > out1) out1 = c;
			return out1;
		}
		
		protected int Max(int a, int b, int c, int d) {
			int out1 = a;
			if (b > out1) out1 = b;
			if (c > out1) out1 = c;
			if (d > out1) out1 = d;
			return out1;
		}

		/// <summary>
		/// Builds a new list on each call with only the ChartItem children, skipping vector
		/// primitives such as polygons and captions.
		/// </summary>
		protected ChartItemList GetChartItems() {
			ChartItemList list = new ChartItemList();
			for (int i = 0; i < Count; i++) {
				if (base[i] is ChartItem)
					list.Add(base[i] as ChartItem);
			}
			return list;
		}

		/// <summary>
		/// Sets the flag on this node and on every ChartItem descendant.
		/// </summary>
		public void SetSelection(bool Value) {
			int i;
			ChartItemList items;
			IsSelected = Value;
			items = GetChartItems();
			for (i = 0; i < items.Count; i++)
				items[i].SetSelection(Value);
		}

		/// <summary>
		/// If this node handles selection and any direct child lies fully inside the box on the
		/// given layer, every such child is selected and this node becomes Parent. Otherwise the
		/// box is passed down to each child in its own coordinates, and the first child that
		/// returns items wins. When nothing matches, the result is an empty SelectResult.
		/// </summary>
		public virtual SelectResult Select(int Layer, int BoxLeft, int BoxTop, int BoxRight, int BoxBottom) {
			bool found = false;
			SelectResult results = new Flowchart.SelectResult();
			int i = 0;
			ChartItem item;
			ChartItemList items;
			items = GetChartItems();
			if (HandlesSelection) {
				i = 0;
				for (; i < items.Count; i++) {
					if (items[i].IsInside(Layer, BoxLeft, BoxTop, BoxRight, BoxBottom))
						found = true;
				}
			}
			if (found) {
				results.Parent = this;
				i = 0;
				for (; i < items.Count; i++) {
					if (items[i].IsInside(Layer, BoxLeft, BoxTop, BoxRight, BoxBottom)) {
						items[i].SetSelection(true);
						results.Items.Add(items[i]);
					}
				}
			}
			else for (i = 0; i < items.Count && !found; i++) {
				item = items[i];
				// Shifts the box into the child's coordinates. A box from 10 to 50 checked against
				// a child at Left 20 becomes -10 to 30.
				results = item.Select(Layer, BoxLeft - item.Left, BoxTop - item.Top, BoxRight - item.Left, BoxBottom - item.Top);
				if (results.Items.Count != 0)
					found = true;
			}
			return results;
		}

		/// <summary>
		/// Tests this node first and then its children in order, translating the point into each
		/// child's coordinates. The first hit wins.
		/// </summary>
		public virtual FindResult Find(int X, int Y) {
			FindResult out1 = new FindResult();
			bool found = false;
			if (Visible && SelectionPoint(X, Y)) {
				out1 = new FindResult(this);
				found = true;
			}
			if (!found) { 
				int i = 0;
				ChartItemList items = 	GetChartItems();
				for (; !found && i < items.Count; i++) {
					out1 = items[i].Find(X - items[i].Left, Y - items[i].Top);
					found = out1.Found;
				}
			}
			// A nested container that handles selection sets Parent before this one runs, so
			// Parent names the nearest such ancestor of the hit.
			if (HandlesSelection && out1.Parent == null) {
				out1.Parent = this;
			}
			return out1;
		}

		/// <summary>
		/// Visits every child even after a hit, so each one can update its hover state. Once a
		/// child reports Found, the remaining children are tested against -100,-100, so at most one
		/// item ends up hovered.
		/// </summary>
		public virtual FindResult MouseOver(int X, int Y) {
			int i;
			FindResult results;
			bool found = false;
			ChartItem foundItem = null;
			ChartItemList items = GetChartItems();
			i = 0;
			for (i = 0; i < items.Count; i++) {
				results = items[i].MouseOver(X - items[i].Left, Y - items[i].Top);
				if (results.Found) {
					// Later siblings are still called, but with a point that keeps them from also
					// claiming the pointer.
					X = -100; Y = -100; // only one item can be found
					found = true;
					foundItem = results.Item;
				}
				if (results.Changed)
					changed = true;
			}
			return new FindResult() {Found = found, Item = foundItem, Changed = changed};
		}

		/// <summary>
		/// Containers draw nothing themselves. They pass the paint down with each child's absolute
		/// position, so nested offsets add up down the tree.
		/// </summary>
		public virtual void Paint(Flowchart.Page page, int layer, int absoluteX, int absoluteY) {
			int i;
			ChartItemList items = GetChartItems();
			AbsoluteLeft = absoluteX;
			AbsoluteTop = absoluteY;
			for (i = 0; i < items.Count; i++) {
				items[i].Paint(page, layer, absoluteX + items[i].Left, absoluteY + items[i].Top);
			}
		}
	}

	/***************************
	 * Item list
	 * *************************/
	public class ChartItemList
	{		
		/// <summary>
		/// A typed wrapper over ArrayList for ChartItems, filled by GetChartItems and used in
		/// SelectResult.
		/// </summary>
		private ArrayList items = new ArrayList();

		/// <summary>
		/// Returns null through the as cast for non-ChartItem entries, although Add only accepts
		/// ChartItems.
		/// </summary>
		public ChartItem this[int Index] {
			get {
				return (items[Index] as ChartItem);
			}
			set {
				items[Index] = value;
			}
		}
		
		public int Count {
			get {
				return items.Count;
			}
		}

	
		public void Clear() {
			items.Clear();
		}

		/// <summary>
		/// Returns the index of the new item, as ArrayList.Add does.
		/// </summary>
		public int Add(ChartItem item) {
			return items.Add(item);
		}
	}
}
