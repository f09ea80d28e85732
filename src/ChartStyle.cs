/*
 * Chart styles map flowchart element names such as Start, If or Read to a shape type and a caption
 * mode, and are read from and written to INI text through SettingsManager. Loading first clears
 * the style, then reads metadata from the Main section and turns every other section into a shape
 * entry, and finally fills defaults for names the file left out. Saving writes the metadata and
 * one section per entry marked for saving. ChartStyleList keys styles by their Code and falls back
 * to the first style when a code is missing.
 */
using System;
using System.Text;
using System.IO;
using static Flowgorithm.Flowchart;

namespace Flowgorithm
{
	/// <summary>
	/// One element's appearance: the shape drawn and whether its caption is terse or verbose.
	/// </summary>
	class ChartShapeConfig
	{
		public ShapeType Type;
		public string Caption;
		/// <summary>
		/// copyTo skips entries where this is false, so they never reach the INI file.
		/// </summary>
		public bool SaveToFile;

		/// <summary>
		/// True only when Caption equals "verbose" ignoring case, so the default "Terse" or any
		/// other text counts as not descriptive.
		/// </summary>
		public bool IsDescriptive { get { return ASCII.EqualsNoCase(Caption, "verbose"); } }

		public ChartShapeConfig() { Type = ShapeType.Rectangle; Caption = "Terse"; SaveToFile=true; }
		public ChartShapeConfig(ShapeType type) { Type = type; Caption = "Terse"; SaveToFile=true; }
		/// <summary>
		/// ChartStyle.Copy uses this so the copy and the original do not share config objects.
		/// </summary>
		public ChartShapeConfig(ChartShapeConfig original) { Type = original.Type; Caption = original.Caption; SaveToFile = original.SaveToFile; }
		public ChartShapeConfig(ShapeType type, string caption) { Type = type; Caption = caption; SaveToFile=true; }
		/// <summary>
		/// The shape name is matched case-insensitively, and unknown text becomes Rectangle.
		/// </summary>
		public ChartShapeConfig(string name, string caption, bool save) { Type = nameToShapeType(name); Caption = caption; SaveToFile=save; }
		public ChartShapeConfig(string name, string caption) { Type = nameToShapeType(name); Caption = caption; SaveToFile=true; }

		/// <summary>
		/// Derived from Type, so saving writes the canonical spelling: "stop sign" read from a file
		/// becomes StopSign and is written back as "Stop Sign".
		/// </summary>
		public string Name { get { return shapeTypeToString(Type); } }

		/// <summary>
		/// Expects the lower-cased display names that shapeTypeToString produces, so the two
		/// switches must be kept in step when a shape is added.
		/// </summary>
		private ShapeType nameToShapeType(string name)
		{
			switch (ASCII.LCase(name))
			{
				case "stadium":			return ShapeType.Stadium;
				case "limit":			return ShapeType.Limit;
				case "limit flipped":	return ShapeType.LimitFlipped;
				case "hexagon":			return ShapeType.Hexagon;
				case "diamond":			return ShapeType.Diamond;
				case "call":			return ShapeType.Call;
				case "rectangle":		return ShapeType.Rectangle;
				case "storage":			return ShapeType.Storage;
				case "rhomboid":		return ShapeType.Rhomboid;
				case "rhomboid flipped":return ShapeType.RhomboidFlipped;
				case "sdl send":		return ShapeType.SDLSend;
				case "sdl receive":		return ShapeType.SDLReceive;
				case "sdl start":		return ShapeType.SDLStart;
				case "sdl request":		return ShapeType.SDLRequest;
				case "display":			return ShapeType.Display;
				case "keyboard":		return ShapeType.Keyboard;
				case "comment":			return ShapeType.Comment;
				case "trapezoid":		return ShapeType.Trapezoid;
				case "trapezoid flipped":return ShapeType.TrapezoidFlipped;
				case "delay":			return ShapeType.Delay;
				case "octagon":			return ShapeType.Octagon;
				case "card":			return ShapeType.Card;
				case "page":			return ShapeType.PageFold;
				case "page flipped":	return ShapeType.PageFoldFlipped;
				case "stop sign":		return ShapeType.StopSign;
				case "arrow duel":		return ShapeType.ArrowDuel;
				case "crayon":			return ShapeType.Crayon;
				case "forward":			return ShapeType.Forward;
				case "direct access":	return ShapeType.DirectAccess;
				case "stored data":		return ShapeType.StoredData;
				case "open":			return ShapeType.Open;
				case "close":			return ShapeType.Close;
				case "chat left":		return ShapeType.ChatLeft;
				case "chat right":		return ShapeType.ChatRight;
				case "home":			return ShapeType.Home;
				case "circle icon":		return ShapeType.CircleIcon;
				case "square icon":		return ShapeType.SquareIcon;
				case "folder" :			return ShapeType.Folder;
				// Unrecognized names fall back to Rectangle rather than failing the load.
				default:				return ShapeType.Rectangle;
			}
		}
		private string shapeTypeToString(ShapeType type)
		{
			switch (type)
			{
				case ShapeType.Stadium:			return "Stadium";
				case ShapeType.Limit:			return "Limit";
				case ShapeType.LimitFlipped:	return "Limit Flipped";
				case ShapeType.Hexagon:			return "Hexagon";
				case ShapeType.Diamond:			return "Diamond";
				case ShapeType.Call:			return "Call";
				case ShapeType.Rectangle:		return "Rectangle";
				case ShapeType.Storage:			return "Storage";
				case ShapeType.Rhomboid:		return "Rhomboid";
				case ShapeType.RhomboidFlipped:	return "Rhomboid Flipped";
				case ShapeType.SDLSend:			return "SDL Send";
				case ShapeType.SDLReceive:		return "SDL Receive";
				case ShapeType.SDLStart:		return "SDL Start";
				case ShapeType.SDLRequest:		return "SDL Request";
				case ShapeType.Display:			return "Display";
				case ShapeType.Keyboard:		return "Keyboard";
				case ShapeType.Comment:			return "Comment";
				case ShapeType.Trapezoid:		return "Trapezoid";
				case ShapeType.TrapezoidFlipped:return "Trapezoid Flipped";
				case ShapeType.Delay:			return "Delay";
				case ShapeType.Octagon:			return "Octagon";
				case ShapeType.Card:			return "Card";
				// PageFold uses the shorter name "Page", matching the "page" case in
				// nameToShapeType.
				case ShapeType.PageFold:		return "Page";
				case ShapeType.PageFoldFlipped:	return "Page Flipped";
				case ShapeType.StopSign:		return "Stop Sign";
				case ShapeType.ArrowDuel:		return "Arrow Duel";
				case ShapeType.Crayon:			return "Crayon";
				case ShapeType.Forward:			return "Forward";
				case ShapeType.DirectAccess:	return "Direct Access";
				case ShapeType.StoredData:		return "Stored Data";
				case ShapeType.Open:			return "Open";
				case ShapeType.Close:			return "Close";
				case ShapeType.ChatLeft:		return "Chat Left";
				case ShapeType.ChatRight:		return "Chat Right";
				case ShapeType.Home:			return "Home";
				case ShapeType.CircleIcon:		return "Circle Icon";
				case ShapeType.SquareIcon:		return "Square Icon";
				case ShapeType.Folder:			return "Folder";
				default:						return "Rectangle";
			}
		}
	}

	/// <summary>
	/// A named list of ChartShapeConfig entries, keyed by element name, plus descriptive metadata.
	/// </summary>
	class ChartStyle : NamedList
	{
		/// <summary>
		/// The key ChartStyleList.Add files this style under.
		/// </summary>
		public string Code;
		public string Name;
		public string About;
		public string Author;
		public string Date;

		public ChartStyle()											{ Clear(); }
		public ChartStyle(string iniText)							{ LoadINI(new StringReader(iniText)); }
		/// <summary>
		/// The bytes are decoded as UTF-8, and Code is assigned after loading, so it replaces any
		/// Code read from the file.
		/// </summary>
		public ChartStyle(string code, byte[] iniText)				{ LoadINI(new StringReader(System.Text.Encoding.UTF8.GetString(iniText))); this.Code = code; }
		public ChartStyle(byte[] iniText)							{ LoadINI(new StringReader(System.Text.Encoding.UTF8.GetString(iniText))); }
		/// <summary>
		/// The copy gets an empty Code and so has no list key until one is assigned.
		/// </summary>
		public ChartStyle(ChartStyle original)						{ Copy(original); Code = ""; }

		/// <summary>
		/// Appends entries with Add and does not clear first or copy Code.
		/// </summary>
		public void Copy(ChartStyle original)
		{
			Name = original.Name;
			Author = original.Author;
			About = original.About;
			Date = original.Date;
			for (int i=0; i<original.Count; i++) Add(original.NameAt(i), new ChartShapeConfig(original[i]));
		}

		/// <summary>
		/// A missing element name yields a fresh Rectangle/Terse config instead of null.
		/// </summary>
		public override object NotFound(string name) { return new ChartShapeConfig(); }
		public new ChartShapeConfig this[int index] { get { return base[index] as ChartShapeConfig; } set { base[index] = value; } }
		public new ChartShapeConfig this[string name] { get { return base[name] as ChartShapeConfig; } set { base[name] = value; } }

		/// <summary>
		/// Pairs each entry name with its shape type, in list order.
		/// </summary>
		public Page.ShapeTypeList GenerateShapeList()
		{
			Page.ShapeTypeList result = new Page.ShapeTypeList();
			for (int i=0; i<Count; i++) result.Add(NameAt(i), this[i].Type);
			return result;
		}

		public void LoadINI(string path) { SettingsManager ini = new SettingsManager(); ini.LoadINI(path, true); copyFrom(ini); }
		public void LoadINI(TextReader reader) { SettingsManager ini = new SettingsManager(); ini.LoadINI(reader, true); copyFrom(ini); }

		/// <summary>
		/// Clear runs first, so the eleven core elements exist as rectangles even when the file
		/// omits them.
		/// </summary>
		private void copyFrom(SettingsManager ini)
		{
			Clear();
			Code = ini.Get("Main", "Code", "");
			Name = ini.Get("Main", "Name", "");
			Author = ini.Get("Main", "Author", "");
			About = ini.Get("Main", "About", "");
			Date = ini.Get("Main", "Date", "");
			// Every section except Main, compared case-insensitively, becomes an entry, and a
			// section for a core name such as "If" replaces its default through the indexer
			// setter.
			for (int i=0; i<ini.Count; i++) if (ini[i].Name.ToLower() != "main") this[ini[i].Name] = new ChartShapeConfig(ini[i]["Shape"].Text, ini[i]["Caption"].Text);
			populateMissingShapes();
		}

		private void populateMissingShapes()
		{
			// Breakpoint is always reset to an unsaved terse Stop Sign, whatever the file said.
			this["Breakpoint"] = new ChartShapeConfig("Stop Sign", "Terse", false);
			// The remaining defaults are added only when absent, so file values win.
			addIfMissing("Comment",		"Comment",		"Terse",	true);
			addIfMissing("Forward",		"Forward",		"Verbose",	true);
			addIfMissing("Turn",		"Arrow Duel",	"Verbose",	true);
			addIfMissing("Home",		"Home",			"Terse",	true);
			addIfMissing("Open",		"Open",			"Verbose",	true);
			addIfMissing("Close",		"Close",		"Verbose",	true);
			addIfMissing("Read",		"Stored Data",	"Verbose",	true);
			addIfMissing("Write",		"Stored Data",	"Verbose",	true);
		}

		private void addIfMissing(string name, string shape, string caption, bool file) { if (!Contains(name)) this[name] = new ChartShapeConfig(shape, caption, file); }

		/// <summary>
		/// Main gets only Name, Author, About, Date and Version, and Date is replaced with the
		/// current time instead of the loaded value.
		/// </summary>
		private void copyTo(SettingsManager ini)
		{
			ini["Main"]["Name"].Text = Name;
			ini["Main"]["Author"].Text = Author;
			ini["Main"]["About"].Text = About;
			ini["Main"]["Date"].Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			ini["Main"]["Version"].Text = "2.18";
			// Each saved entry becomes a section named after the element, holding its canonical
			// shape name and its caption text as stored.
			for (int i=0; i<Count; i++) if (this[i].SaveToFile) { SettingsManager.Section s = new SettingsManager.Section(NameAt(i));
			s["Shape"].Text = this[i].Name; s["Caption"].Text = this[i].Caption; ini.Add(s); }
		}

		public void SaveINI(string path) { SettingsManager ini = new SettingsManager(); copyTo(ini); ini.SaveINI(path); }

		/// <summary>
		/// Resets the metadata to empty strings, seeds the eleven core elements as Rectangle/Terse,
		/// and then adds the optional defaults.
		/// </summary>
		public override void Clear()
		{
			base.Clear();
			Code = "";
			Name = "";
			About = "";
			Author = "";
			Date = "";
			this["Start"] = new ChartShapeConfig();
			this["End"] = new ChartShapeConfig();
			this["Input"] = new ChartShapeConfig();
			this["Output"] = new ChartShapeConfig();
			this["Declare"] = new ChartShapeConfig();
			this["Assign"] = new ChartShapeConfig();
			this["Call"] = new ChartShapeConfig();
			this["If"] = new ChartShapeConfig();
			this["While"] = new ChartShapeConfig();
			this["For"] = new ChartShapeConfig();
			this["Do"] = new ChartShapeConfig();
			populateMissingShapes();
		}
	}

	class ChartStyleList : NamedList
	{
		/// <summary>
		/// A missing code returns the first style, or a new default style when the list is empty.
		/// </summary>
		public override object NotFound(string name) { if (Count >= 1) return base[0]; return new ChartStyle(); }
		/// <summary>
		/// The style's Code is its key, so Code should be set before adding.
		/// </summary>
		public int Add(ChartStyle config) { return Add(config.Code, config); }
		/// <summary>
		/// The style is built from UTF-8 INI bytes and filed under whatever Code the file provides.
		/// </summary>
		public int Add(byte[] iniText) { return Add(new ChartStyle(iniText)); }
		public new ChartStyle this[int index] { get { return base[index] as ChartStyle; } set { base[index] = value; } }
		public new ChartStyle this[string name] { get { return base[name] as ChartStyle; } set { base[name] = value; } }
	}
}
