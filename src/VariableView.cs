/*
 * Builds an image of the variables in the running program's call stack, laid out as a grid of
 * fixed-height boxes in one or more columns. generateNewGrid walks the top frames of the virtual
 * call stack. For each frame it appends full-width header rows, then places each parameter and
 * local variable into whichever column is currently shortest. refresh compares the new grid with
 * the last one drawn and repaints only when they differ or a setting changed; setters record
 * changes in mustRedraw, so painting waits until Image is read. createDrawing clamps the scroll
 * row, then paints each cell as a small bitmap stacked downward by boxHeight.
 */
namespace Flowgorithm
{
	using System;
	using System.Drawing;
	using static Exp;
	using static Vector;
	using Size = System.Drawing.Size;
	
	internal class VariableView
	{
		/// <summary>
		/// Only the base styles are set through properties; the per-type Value and Subscript styles
		/// and styleSection are rebuilt from them by setupGeneratedStyles on every redraw, so
		/// values put in them directly are overwritten.
		/// </summary>
		Flowchart.Style stylePage;
		Flowchart.Style styleHeader;
		Flowchart.Style styleString;
		Flowchart.Style styleInteger;
		Flowchart.Style styleReal;
		Flowchart.Style styleBoolean;
		Flowchart.Style styleSubscript;
		Flowchart.Style styleValue;
		Flowchart.Style styleInactive;
		Flowchart.Style styleStringValue;
		Flowchart.Style styleStringSubscript;
		Flowchart.Style styleRealValue;
		Flowchart.Style styleRealSubscript;
		Flowchart.Style styleIntegerValue;
		Flowchart.Style styleIntegerSubscript;
		Flowchart.Style styleBooleanValue;
		Flowchart.Style styleBooleanSubscript;
		Flowchart.Style styleSection;

		/// <summary>
		/// Vertical pixel step between rows: a rendered box's height less the overlap Drawing
		/// reports. It is also the divisor in RowsPerScreen and the basis of the column minimum
		/// width.
		/// </summary>
		int  boxHeight;
		Font font;
		/// <summary>
		/// Index of the first grid row drawn at the top of the image; createDrawing clamps it to
		/// the grid's row range.
		/// </summary>
		int  startRow;
		/// <summary>
		/// Set by any setting change and cleared by refresh, forcing a repaint even when the grid
		/// is unchanged.
		/// </summary>
		bool mustRedraw;
		/// <summary>
		/// The grid last painted; it starts as an empty single-column grid, so MaxRow is 0 before
		/// the first refresh.
		/// </summary>
		GridColumnList rendered;
		/// <summary>
		/// Stays zero until SetDimensions is called; createDrawing paints nothing while either
		/// dimension is below 1.
		/// </summary>
		Size size;
		
		bool   useColumns;
		bool   showLabels;
		int    maxStackDisplay;
		Image  image;
		string uninitText;
		string localText;
		string parameterText;

		public  Stm.Program Program;

		/// <summary>
		/// The 1x1 bitmap lets Image return an image before valid dimensions are set. boxHeight
		/// stays 0 until Font is set or a drawing is made, and RowsPerScreen returns 1 meanwhile.
		/// </summary>
		public VariableView(Stm.Program program)
		{
			Program   = program;
			image     = new Bitmap(1, 1);
			font      = new Font("Arial", 10.0f);
			useColumns      = true;
			showLabels      = false;
			maxStackDisplay = 1;
			uninitText      = "?";
			localText       = "Local Variables";
			parameterText   = "Parameters";

			stylePage    = new Flowchart.Style();
			styleHeader  = new Flowchart.Style();
			styleInteger = new Flowchart.Style();
			styleReal    = new Flowchart.Style();
			styleString  = new Flowchart.Style();
			styleBoolean = new Flowchart.Style();
			styleValue   = new Flowchart.Style();
			styleSubscript = new Flowchart.Style();
			styleInactive = new Flowchart.Style();
			styleSection  = new Flowchart.Style();
			rendered  = new GridColumnList(1);
		}

		/// <summary>
		/// Only the first flag varies: true centres the caption (names, subscripts), false is used
		/// for values; the other three flags are always the same.
		/// </summary>
		public TextFormat getFormat(bool center)
		{
			return new TextFormat(center, true, true, false);
			}
		public Font Font
		{
			get
			{
				return font;
			}
			set
			{
				// A sample box is rendered with the new font to recompute the row step at the
				// current width; the result is kept at 1 or more so RowsPerScreen never divides by
				// zero.
				if(!font.Equals(value))
				{
					font = value;
					RenderResult result = renderName("Test", styleBoolean, size.Width);
					boxHeight          = result.Height - result.Overlap;
					if(boxHeight < 1)
					{
						boxHeight = 1;
					}
					mustRedraw = true;
				}
			}
		}
		public bool UseColumns
		{
			get
			{
				return useColumns;
			}
			set
			{
				// Like the other setters, this marks a redraw only when the value actually
				// changes, so reassigning the same value does not force a new bitmap.
				if(useColumns != value)
				{
					useColumns = value;
					mustRedraw = true;
				}
			}
		}
		public bool ShowLabels
		{
			get
			{
				return showLabels;
			}
			set
			{
				if(showLabels != value)
				{
					showLabels = value;
					mustRedraw = true;
				}
			}
		}
		public string UninitializedText
		{
			get
			{
				return uninitText;
			}
			set
			{
				if(uninitText != value)
				{
					uninitText = value;
					mustRedraw = true;
				}
			}
		}
		public string LocalVariablesText
		{
			get
			{
				return localText;
			}
			set
			{
				if(localText != value)
				{
					localText = value;
					mustRedraw = true;
				}
			}
		}
		public string ParametersText
		{
			get
			{
				return parameterText;
			}
			set
			{
				if(parameterText != value)
				{
					parameterText = value;
					mustRedraw    = true;
				}
			}
		}
		public void SetDimensions(int width, int height)
		{
			// Sizes below 1 in either direction are ignored and the previous size is kept.
			if(width >= 1 && height >= 1)
			{
				size       = new Size(width, height);
				mustRedraw = true;
			}
		}
		public Flowchart.Style PageStyle
		{
			get
			{
				return stylePage;
			}
			set
			{
				// The change test relies on Style.Equals, and the stored style is a new Style
				// built from value rather than value itself.
				if(!stylePage.Equals(value))
				{
					stylePage     = new Flowchart.Style(value);
					mustRedraw = true;
				}
			}
		}
		public Flowchart.Style HeaderStyle
		{
			get
			{
				return styleHeader;
			}
			set
			{
				if(!styleHeader.Equals(value))
				{
					styleHeader   = new Flowchart.Style(value);
					mustRedraw = true;
				}
			}
		}
		public Flowchart.Style IntegerStyle
		{
			get
			{
				return styleInteger;
			}
			set
			{
				if(!styleInteger.Equals(value))
				{
					styleInteger  = new Flowchart.Style(value);
					mustRedraw = true;
				}
			}
		}
		public Flowchart.Style RealStyle
		{
			get
			{
				return styleReal;
			}
			set
			{
				if(!styleReal.Equals(value))
				{
					styleReal     = new Flowchart.Style(value);
					mustRedraw = true;
				}
			}
		}
		public Flowchart.Style StringStyle
		{
			get
			{
				return styleString;
			}
			set
			{
				if(!styleString.Equals(value))
				{
					styleString   = new Flowchart.Style(value);
					mustRedraw = true;
				}
			}
		}
		public Flowchart.Style BooleanStyle
		{
			get
			{
				return styleBoolean;
			}
			set
			{
				if(!styleBoolean.Equals(value))
				{
					styleBoolean  = new Flowchart.Style(value);
					mustRedraw = true;
				}
			}
		}
		public Flowchart.Style SubscriptStyle
		{
			get
			{
				return styleSubscript;
			}
			set
			{
				if(!styleSubscript.Equals(value))
				{
					styleSubscript = new Flowchart.Style(value);
					mustRedraw     = true;
				}
			}
		}
		public Flowchart.Style ValueStyle
		{
			get
			{
				return styleValue;
			}
			set
			{
				if(!styleValue.Equals(value))
				{
					styleValue     = new Flowchart.Style(value);
					mustRedraw     = true;
				}
			}
		}
		public Flowchart.Style InactiveStyle
		{
			get
			{
				return styleInactive;
			}
			set
			{
				if(!styleInactive.Equals(value))
				{
					styleInactive     = new Flowchart.Style(value);
					mustRedraw        = true;
				}
			}
		}
		/// <summary>
		/// Value and subscript boxes take text and fill colours from ValueStyle or SubscriptStyle
		/// but the border from the variable's type style, so the type shows only as the border
		/// colour. Sections use the page fill as both fill and border, so their box blends into the
		/// page.
		/// </summary>
		void setupGeneratedStyles()
		{
			styleIntegerValue = new Flowchart.Style(styleValue.TextColor,
			                                        styleValue.FillColor,
			                                        styleInteger.BorderColor);
			styleRealValue = new Flowchart.Style(   styleValue.TextColor,
			                                     styleValue.FillColor,
			                                     styleReal.BorderColor);
			styleStringValue = new Flowchart.Style( styleValue.TextColor,
			                                       styleValue.FillColor,
			                                       styleString.BorderColor);
			styleBooleanValue = new Flowchart.Style(styleValue.TextColor,
			                                        styleValue.FillColor,
			                                        styleBoolean.BorderColor);

			styleIntegerSubscript = new Flowchart.Style(styleSubscript.TextColor,
			                                            styleSubscript.FillColor,
			                                            styleInteger.BorderColor);
			styleRealSubscript = new Flowchart.Style(   styleSubscript.TextColor,
			                                         styleSubscript.FillColor,
			                                         styleReal.BorderColor);
			styleStringSubscript = new Flowchart.Style( styleSubscript.TextColor,
			                                           styleSubscript.FillColor,
			                                           styleString.BorderColor);
			styleBooleanSubscript = new Flowchart.Style(styleSubscript.TextColor,
			                                            styleSubscript.FillColor,
			                                            styleBoolean.BorderColor);

			styleSection = new Flowchart.Style(stylePage.TextColor,
			                                   stylePage.FillColor,
			                                   stylePage.FillColor);
		}
		/// <summary>
		/// Blank cells are spacers; they advance a row without drawing anything.
		/// </summary>
		enum Content
		{
			Blank   = 0,
			VariableName,
			VariableValue,
			FunctionName,
			Section
		}
		class GridCell
		{
			public string     Text;
			public BaseType   Type;
			public int        Subscript;
			public Content    Contents;
			public bool       Active;
			
			/// <summary>
			/// A subscript of 0 or more marks an array element, while the other constructors store
			/// -1; createDrawing uses this to choose between drawArray and drawValue. A null
			/// instance shows uninitText instead of its value.
			/// </summary>
			public GridCell(Content contents, bool active, Instance instance, string uninitText, int subscript)
			{
				Contents  = contents;
				Type      = instance.Type;
				Text      = instance.IsNull?uninitText:instance.ToString();
				Subscript = subscript;
				Active    = active;
			}
			public GridCell(Content contents, bool active, BaseType type, string text)
			{
				Contents  = contents;
				Type      = type;
				Text      = text;
				Subscript = -1;
				Active    = active;
			}
			public GridCell(Content contents, bool active, Instance instance, string uninitText)
			{
				Contents  = contents;
				Type      = instance.Type;
				Text      = instance.IsNull?uninitText:instance.ToString();
				Subscript = -1;
				Active    = active;
			}
			public GridCell(Content contents)
			{
				Contents  = contents;
				Type      = BaseType.None;
				Text      = "";
				Subscript = -1;
				Active    = true;
			}
			/// <summary>
			/// Two blank cells are equal whatever their other fields hold. Active is never
			/// compared, so a change in activity alone does not make grids differ.
			/// </summary>
			public bool Equals(GridCell other)
			{
				if(Contents == Content.Blank && other.Contents == Content.Blank)
				{
					return true;
				}
				return (Contents == other.Contents &&
				        Type     == other.Type     &&
				        Text     == other.Text     &&
				        Subscript == other.Subscript);
			}
		}
		/// <summary>
		/// One vertical strip of cells at a fixed pixel Left and Width; the cell index is the grid
		/// row.
		/// </summary>
		class GridColumn
		{
			public  int Left;
			public  int Width;
			private System.Collections.ArrayList list;
			
	        public  GridColumn(int left, int width)
	        {
	        	list  = new System.Collections.ArrayList();
				Left  = left;
				Width = width;
			}
			public GridCell this[int index]
			{
				get
				{
					return list[index] as GridCell;
				}
				set
				{
					list[index] = value;
				}
			}
			public void Add(GridCell cell)
			{
				list.Add(cell);
			}
			public int Count
			{
				get
				{
					return list.Count;
				}
			}
			/// <summary>
			/// Columns match only with equal cell counts and pairwise equal cells.
			/// </summary>
			public bool Equals(GridColumn other)
			{
				bool ret = true;
				
				if(list.Count != other.Count)
				{
					ret = false;
				}
				else
				{
					for(int i = 0; i < Count && ret; i++)
					{
						if(!this[i].Equals(other[i]))
						{
							ret = false;
						}
					}
				}
				return ret;
			}
		}
		class GridColumnList
		{
			public  int   ColumnPad;
			public  int   Margin;
			private System.Collections.ArrayList list;
			
			public GridColumnList(int totalWidth, int columnMinWidth)
			{
				list = new System.Collections.ArrayList();
				ColumnPad = 16;
				Margin = 24;
				setupColumns(totalWidth, columnMinWidth);
			}
			/// <summary>
			/// A single column spanning the whole width minus a Margin on each side.
			/// </summary>
			public GridColumnList(int totalWidth)
			{
				list = new System.Collections.ArrayList();
				ColumnPad = 16; 
				Margin = 24;
				list.Add(new GridColumn(Margin, totalWidth-2*Margin));
			}
			/// <summary>
			/// Fits as many columns of at least columnMinWidth as possible, with ColumnPad between
			/// them, then widens them evenly. For example, width 500 and minimum 160 give a working
			/// width of 452, (452+16)/(160+16)=2 columns, each (452-16)/2=218 wide, at lefts 24 and
			/// 258. Too narrow a width still yields one column.
			/// </summary>
			private void setupColumns(int totalWidth, int columnMinWidth)
			{
				int workingWidth = totalWidth - 2*Margin;
				int i;
				int columns  = (workingWidth+ColumnPad)/(columnMinWidth+ColumnPad);
				if(columns < 1)
				{
					columns = 1;
				}
				int width    = (workingWidth - ((columns-1)*ColumnPad))/columns;
				int left     = Margin;
				list.Clear();
				for(i = 0; i < columns; i++)
				{
					list.Add(new GridColumn(left, width));
					left += width + ColumnPad;
				}
			}
			
			public GridColumn this[int index]
			{
				get
				{
					return list[index] as GridColumn;
				}
				set
				{
					list[index] = value;
				}
			}
			public void Add(GridColumn column)
			{
				list.Add(column);
			}
			public int Count
			{
				get
				{
					return list.Count;
				}
			}
			/// <summary>
			/// Ties go to the lowest index because the comparison is strict. Index 0 is read
			/// unconditionally; both constructors create at least one column.
			/// </summary>
			public int ShortestColumnIndex()
			{
				int ret = 0;
				for(int i = 1; i < Count; i++)
				{
					if(this[i].Count < this[ret].Count)
					{
						ret = i;
					}
				}
				return ret;
			}
			public int TallestColumnIndex()
			{
				int ret = 0;
				for(int i = 1; i < Count; i++)
				{
					if(this[i].Count > this[ret].Count)
					{
						ret = i;
					}
				}
				return ret;
			}
			public GridColumn ShortestColumn()
			{
				return this[ShortestColumnIndex()];
			}
			public GridColumn TallestColumn()
			{
				return this[TallestColumnIndex()];
			}
			/// <summary>
			/// The row count of the tallest column, i.e. the number of rows the grid needs.
			/// </summary>
			public int MaxRow
			{
				get
				{
					return this[TallestColumnIndex()].Count;
				}
			}
			public bool Equals(GridColumnList other)
			{
				bool ret = true;
				
				if(list.Count != other.Count)
				{
					ret = false;
				}
				else
				{
					for(int i = 0; i < Count && ret; i++)
					{
						if(!this[i].Equals(other[i]))
						{
							ret = false;
						}
					}
				}
				return ret;
			}
			/// <summary>
			/// Pads every column with blank cells up to the tallest one, so the next appended row
			/// has the same index in all columns. For example, columns of 5 and 3 cells become 5
			/// and 5.
			/// </summary>
			public void appendTakeColumnsEven()
			{
				int i, j;
				int tallest = 0;
				for(i = 0; i < Count; i++)
				{
					if(this[i].Count > tallest)
					{
						tallest = this[i].Count;
					}
				}
				for(i = 0; i < Count; i++)
				{
					{
						int pad = tallest - this[i].Count;
						for(j = 0; j < pad; j++)
						{
							this[i].Add(new GridCell(Content.Blank));
						}
					}
				}
			}
			/// <summary>
			/// The text cell goes only into column 0, with blanks in the other columns at the same
			/// row. createDrawing draws FunctionName and Section cells across the full width, so
			/// nothing else may occupy that row.
			/// </summary>
			public void AppendFullRow(Content content, bool active, string text)
			{
				appendTakeColumnsEven();
				this[0].Add(new GridCell(content, active, BaseType.None, text));
				for(int i = 1; i < Count; i++)
				{
					this[i].Add(new GridCell(Content.Blank));
				}
			}
			/// <summary>
			/// A whole variable goes into the shortest column, which keeps columns balanced. It
			/// takes a name row, then one value row per array element (with subscript j) or a
			/// single value row, then a blank spacer. For example, a three-element array uses 5
			/// rows.
			/// </summary>
			public void AppendVariable(Variable variable, bool active, string uninitText)
			{
				int        j;
				GridColumn column = ShortestColumn();
				
				column.Add(new GridCell(Content.VariableName, active, variable.Instance.Type, variable.Name));
				if(variable.Instance.IsArray)
				{
					for(j = 0; j < variable.Instance.Count; j++)
					{
						column.Add(new GridCell(Content.VariableValue, active, variable.Instance[j], uninitText, j));
					}
				}
				else
				{
					column.Add(new GridCell(Content.VariableValue, active, variable.Instance, uninitText));
				}
				column.Add(new GridCell(Content.Blank));
			}
		}
		/// <summary>
		/// At most max frames are shown, starting from stack[0]; only frame 0 is marked active, and
		/// later frames are drawn in inactive styles. In column mode, the minimum column width is
		/// eight row heights. Variables whose category is neither Parameter nor Local are skipped.
		/// </summary>
		GridColumnList generateNewGrid(int max)
		{
			int i, j;
			System.Collections.ArrayList parameterList = new System.Collections.ArrayList();
			System.Collections.ArrayList localList     = new System.Collections.ArrayList();
			GridColumnList grid;
			if(useColumns)
			{
				int height = boxHeight * 8;
				grid = new GridColumnList(size.Width, height);
			}
			else
			{
				grid = new GridColumnList(size.Width);
			}
			if(Main.Program != null)
			{
				VirtualCallStack stack = Main.Program.VirtualCallStack;
				
				for(j = 0; j < stack.Count && j < max; j++)
				{
					parameterList.Clear();
					localList.Clear();
					for(i = 0; i < stack[j].Variables.Count; i++)
					{
						switch(stack[j].Variables[i].Category)
						{
							case VariableCategory.Parameter:
								parameterList.Add(stack[j].Variables[i]);
								break;
							case VariableCategory.Local:
								localList.Add(stack[j].Variables[i]);
								break;
						}
					}
					// Each frame opens with a blank row, its name and another blank row; the
					// section label rows appear only when labels are on and that list is
					// non-empty.
					grid.AppendFullRow(Content.Blank, false, "");
					grid.AppendFullRow(Content.FunctionName, j==0, stack[j].Name);
					grid.AppendFullRow(Content.Blank, false, "");
					if(parameterList.Count >= 1 && showLabels)
					{
						grid.AppendFullRow(Content.Section, j==0, parameterText);
						grid.AppendFullRow(Content.Blank, false, "");
					}
					for(i = 0; i < parameterList.Count; i++)
					{
						grid.AppendVariable(parameterList[i] as Variable, j==0, uninitText);
					}
					if(localList.Count >= 1 && showLabels)
					{
						grid.AppendFullRow(Content.Section, j==0, localText);
						grid.AppendFullRow(Content.Blank, false, "");
					}
					for(i = 0; i < localList.Count; i++)
					{
						grid.AppendVariable(localList[i] as Variable, j==0, uninitText);
					}
				}
			}
			return grid;
		}
		/// <summary>
		/// Height is the bitmap's total pixel height and Overlap the pixels that Drawing reports as
		/// overlap; their difference gives the row step.
		/// </summary>
		class RenderResult
		{
			public Bitmap Bitmap;
			public int Height;
			public int Overlap;
			
			public RenderResult(Bitmap bitmap, int height, int overlap)
			{
				Bitmap  = bitmap;
				Height  = height;
				Overlap = overlap;
			}
		}
		/// <summary>
		/// Draws a box 3 units tall across maxWidth (converted to drawing units), with a centred
		/// caption inset one unit on each side. The caller owns the returned bitmap.
		/// </summary>
		RenderResult renderName(string text, Flowchart.Style style, int maxWidth)
		{
			Rectangle box;
			Rectangle rect;
			int width;
			
			Drawing drawing  = new Drawing(font);
			drawing.UnitsPerChar = 2;
			drawing.Smoothing    = false;
			width = drawing.PixelsToUnits(maxWidth);
			box = new Rectangle(0, 0, width, 3);
			rect = new Rectangle(1, 0, width-2, 3);
			drawing.Add(new Box(box, style.FillColor, style.BorderColor));
			drawing.Add(new Caption(text, rect, style.TextColor, style.FillColor, getFormat(true)));
			return new RenderResult(drawing.Create(), drawing.PixelTotalSize.Height, drawing.OverlapPixels);
		}
		/// <summary>
		/// Identical to renderName except the caption uses the non-centred format.
		/// </summary>
		RenderResult renderValue(string text, Flowchart.Style style, int maxWidth)
		{
			Rectangle box;
			Rectangle rect;
			int width;
			
			Drawing drawing  = new Drawing(font);
			drawing.UnitsPerChar = 2;
			drawing.Smoothing    = false;
			width = drawing.PixelsToUnits(maxWidth);
			box = new Rectangle(0, 0, width, 3);
			rect = new Rectangle(1, 0, width-2, 3);
			drawing.Add(new Box(box, style.FillColor, style.BorderColor));
			drawing.Add(new Caption(text, rect, style.TextColor, style.FillColor, getFormat(false)));
			return new RenderResult(drawing.Create(), drawing.PixelTotalSize.Height, drawing.OverlapPixels);
		}
		/// <summary>
		/// A fresh bitmap is rendered for each cell, drawn at x,y, then disposed.
		/// </summary>
		void drawName(string text, Flowchart.Style style, int x, int y, int width, Graphics g)
		{
			using(Bitmap bitmap = renderName(text, style, width).Bitmap)
			{
				g.DrawImage(bitmap, x, y);
			}
		}
		void drawValue(string text, Flowchart.Style style, int x, int y, int width, Graphics g)
		{
			using(Bitmap bitmap = renderValue(text, style, width).Bitmap)
			{
				g.DrawImage(bitmap, x, y);
			}
		}
		void drawArray(int subscript, string text, Flowchart.Style subscriptStyle, Flowchart.Style valueStyle, int x, int y, int width, Graphics g)
		{
			using(Bitmap bitmap = renderArray(subscript,
			                                  text, subscriptStyle,
			                                  valueStyle, width).Bitmap)
			{
				g.DrawImage(bitmap, x, y);
			}
		}
		/// <summary>
		/// The subscript box width is the measured width of the index digits plus 2 units. The
		/// full-width value box is added first, so the subscript box is drawn over its left end,
		/// and the value caption starts just right of the subscript box.
		/// </summary>
		RenderResult renderArray(int subscript, string text, Flowchart.Style subscriptStyle, Flowchart.Style valueStyle, int maxWidth)
		{
			Rectangle box;
			Rectangle subscriptBox;
			Rectangle rect;
			Rectangle subscriptRect;
			int       width;
			int       subscriptWidth;
			
			Drawing drawing  = new Drawing(font);
			drawing.UnitsPerChar = 2;
			drawing.Smoothing    = false;
			subscriptWidth = drawing.MeasureUnits(subscript.ToString(), 4, 100).Width + 2;
			width          = drawing.PixelsToUnits(maxWidth);
			subscriptBox   = new Rectangle(0, 0, subscriptWidth, 3);
			subscriptRect  = new Rectangle(1, 0, subscriptWidth-2, 3);
			box            = new Rectangle(0, 0, width, 3);
			rect           = new Rectangle(subscriptWidth+1, 0, width-subscriptWidth-1, 3);
			drawing.Add(new Box(box, valueStyle.FillColor, valueStyle.BorderColor));
			drawing.Add(new Box(subscriptBox, subscriptStyle.FillColor, subscriptStyle.BorderColor));
			drawing.Add(new Caption(text, rect, valueStyle.TextColor, valueStyle.FillColor, getFormat(false)));
			drawing.Add(new Caption(subscript.ToString(), subscriptRect, subscriptStyle.TextColor, subscriptStyle.FillColor, getFormat(true)));
			return new RenderResult(drawing.Create(), drawing.PixelTotalSize.Height, drawing.OverlapPixels);
		}
		/// <summary>
		/// The grid is rebuilt on every call, but repainting happens only when a setting changed or
		/// the grid differs from the last one drawn. mustRedraw is cleared in both cases.
		/// </summary>
		void refresh()
		{
			GridColumnList grid = generateNewGrid(maxStackDisplay);
			if(mustRedraw || !grid.Equals(rendered))
			{
				rendered = grid;

				setupGeneratedStyles();
				createDrawing();
			}
			mustRedraw = false;
		}
		/// <summary>
		/// Reading this property is what triggers regeneration and any repaint.
		/// </summary>
		public Image Image
		{
			get
			{
				refresh();
				return image;
			}
		}
		/// <summary>
		/// Each repaint creates a new bitmap of the current size. Rows are painted from startRow
		/// downward until the image height is passed or the column runs out. i is the pixel y and k
		/// the grid row.
		/// </summary>
		void createDrawing()
		{
			if(size.Width >= 1 && size.Height >= 1)
			{
				image     = new Bitmap(size.Width, size.Height);
				int  i, j, k;
				Flowchart.Style style, subStyle;
				RenderResult result;
				GridCell      cell;
				Graphics g = Graphics.FromImage(image);
				g.Clear(stylePage.FillColor);
				// Clamp example: with MaxRow 40 and RowsPerScreen 15, a startRow of 30 becomes 25.
				// If all rows fit on screen, or startRow is negative, it becomes 0.
				if(MaxRow < RowsPerScreen || startRow < 0)
				{
					startRow = 0;
				}
				else if(startRow + RowsPerScreen > MaxRow)
				{
					startRow = MaxRow - RowsPerScreen;
				}
				// The row step is recomputed at the current font and width before painting,
				// because generateNewGrid may have run while it was still 0.
				result   = renderName("Test", styleBoolean, size.Width);
				result.Bitmap.Dispose();
				boxHeight = result.Height - result.Overlap;
				for(j = 0; j < rendered.Count; j++)
				{
					for(i = 0, k = startRow; i < size.Height && k < rendered[j].Count; k++)
					{
						cell  = rendered[j][k];
						switch(cell.Contents)
						{
							case Content.FunctionName:
								style = cell.Active?styleHeader:styleInactive;
								// Full-width rows ignore the column position and span from
								// Margin/2 to the width less Margin/2.
								drawName(cell.Text, style, rendered.Margin/2, i, size.Width-rendered.Margin, g);
								break;
							case Content.Section:
								drawName(cell.Text, styleSection, rendered.Margin/2, i, size.Width-rendered.Margin, g);
								break;
							case Content.VariableName:
								// Variables of inactive frames use the page style, so they blend
								// into the background.
								style = cell.Active?getNameStyle(cell.Type):stylePage;
								drawName(cell.Text, style, rendered[j].Left, i, rendered[j].Width, g);
								break;
							case Content.VariableValue:
								style    = cell.Active?getValueStyle(cell.Type):stylePage;
								subStyle = cell.Active?getSubscriptStyle(cell.Type):stylePage;
								if(cell.Subscript < 0)
								{
									drawValue(cell.Text, style, rendered[j].Left, i, rendered[j].Width, g);
								}
								else
								{
									drawArray(cell.Subscript, cell.Text, subStyle, style, rendered[j].Left, i, rendered[j].Width, g);
								}
								break;
						}
						i += boxHeight;
					}
				}
				g.Dispose();
			}
		}
		/// <summary>
		/// Any type other than Real, Boolean or String, including None, falls through to the
		/// integer style; the two methods below follow the same rule.
		/// </summary>
		Flowchart.Style getNameStyle(BaseType type)
		{
			switch(type)
			{
				case BaseType.Real:
					return styleReal;
				case BaseType.Boolean:
					return styleBoolean;
				case BaseType.String:
					return styleString;
			}
			return styleInteger;
		}
		Flowchart.Style getValueStyle(BaseType type)
		{
			switch(type)
			{
				case BaseType.Real:
					return styleRealValue;
				case BaseType.Boolean:
					return styleBooleanValue;
				case BaseType.String:
					return styleStringValue;
			}
			return styleIntegerValue;
		}
		Flowchart.Style getSubscriptStyle(BaseType type)
		{
			switch(type)
			{
				case BaseType.Real:
					return styleRealSubscript;
				case BaseType.Boolean:
					return styleBooleanSubscript;
				case BaseType.String:
					return styleStringSubscript;
			}
			return styleIntegerSubscript;
		}
		/// <summary>
		/// Values below 1 are ignored, so at least one frame is always shown.
		/// </summary>
		public  int MaxStackDisplay
		{
			get
			{
				return maxStackDisplay;
			}
			set
			{
				if(value >= 1 && maxStackDisplay != value)
				{
					maxStackDisplay = value;
					mustRedraw = true;
				}
			}
		}
		/// <summary>
		/// Negative values are stored as 0; the upper bound is applied only when createDrawing
		/// clamps against the grid.
		/// </summary>
		public  int StartRow
		{
			get
			{
				return startRow;
			}
			set
			{
				if(value < 0)
				{
					value = 0;
				}
				if(startRow != value)
				{
					startRow = value;
					mustRedraw = true;
				}
			}
		}
		/// <summary>
		/// Reflects the grid from the last refresh, not the current call stack.
		/// </summary>
		public int MaxRow
		{
			get
			{
				return rendered.MaxRow;
			}
		}
		/// <summary>
		/// Whole rows only: a height of 300 with a row step of 20 gives 15, and a partial row is
		/// dropped.
		/// </summary>
		public int RowsPerScreen
		{
			get
			{
				if(boxHeight >= 1)
				{
					return size.Height/boxHeight;
				}
				return 1;
			}
		}
	}
}
