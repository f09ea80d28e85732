/*
 * Holds a named set of drawing styles, each with a text, fill and border color and keyed by a name
 * such as Page, Line or Integer, plus Name, Author, About and Date metadata. A scheme is built
 * from UTF-8 INI bytes, INI text, another scheme, or the built-in defaults. Loading runs in a
 * fixed order: wipe, seed shape styles, overlay each INI section, then derive still-missing
 * data-type and control styles from the loaded Page and Header styles. Saving writes the metadata
 * to a Main section and one section per style.
 */
using static Flowgorithm.Flowchart;
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace Flowgorithm
{
    class ColorScheme : Flowchart.Page.StyleList
    {
        public string Code;
        public bool BuiltIn;
        public string Name;
        public string About;
        public string Author;
        public string Date;
        
        public ColorScheme(string code, byte[] iniText)
        {
            // Code is set after LoadINI, so it replaces any Code value read from the INI's Main
            // section.
            LoadINI(new StringReader(Encoding.UTF8.GetString(iniText)));
            BuiltIn = false;
            Code = code;
        }
        public ColorScheme(bool builtIn, string code, byte[] iniText)
        {
            LoadINI(new StringReader(Encoding.UTF8.GetString(iniText)));
            BuiltIn = builtIn;
            Code = code;
        }
        public ColorScheme(string iniText)
        {
            // Code is blanked after loading, so a Code key in the text is discarded.
            LoadINI(new StringReader(iniText));
            BuiltIn = false;
            Code = "";
        }
        public ColorScheme ()
        {
            // Calls the overridden Clear, which leaves the full default scheme rather than an
            // empty list.
            Clear();
            Code = "";
        }
        public ColorScheme(string code, ColorScheme original)
        {
            Copy(original);
            Code = code;
        }
        public ColorScheme(ColorScheme original)
        {
            Copy(original);
            Code = "";
        }

        /// <summary>
        /// Adds to whatever styles are already present without wiping them first. Code and BuiltIn
        /// are not copied, and each style is added as a new Style built from the original's entry.
        /// </summary>
        public void Copy(ColorScheme original)
        {
            Name = original.Name;
            Author = original.Author;
            About = original.About;
            Date = original.Date;
            for(int i=0; i<original.Count; ++i)
            {
                Add(original.NameAt(i), new Style(original[i]));
            }
        }

        /// <summary>
        /// Compares only the styles, matching this scheme's entries to the other's by name and
        /// stopping at the first mismatch. Metadata is ignored, and styles that exist only in the
        /// other scheme are never checked.
        /// </summary>
        public bool Equals(ColorScheme compare)
        {
            bool unequal = false;
            for (int i = 0; i < Count && !unequal; ++i)
            {
                Style s1 = this[i];
                Style s2 = compare[NameAt(i)];
                if (!s1.Equals(s2))
                    unequal = true;
            }
            return !unequal;
        }

        public void LoadINI(string path)
        {
            SettingsManager ini = new SettingsManager();
            ini.LoadINI(path, true);
            // Order matters: seeding shape defaults guarantees Page and Header exist before
            // populateMissingColors reads them. Deriving only after copyFrom makes derived colors
            // follow the loaded Page border rather than the default.
            wipe();
            SetShapeDefaults();
            copyFrom(ini);
            populateMissingColors();
        }
        public void LoadINI(TextReader reader)
        {
            SettingsManager ini = new SettingsManager();
            ini.LoadINI(reader, true);
            wipe();
            SetShapeDefaults();
            copyFrom(ini);
            populateMissingColors();
        }
        private void copyFrom(SettingsManager ini)
        {
            Code = ini.Get("Main", "Code", "");
            Name = ini.Get("Main", "Name", "");
            Author = ini.Get("Main", "Author", "");
            About = ini.Get("Main", "About", "");
            Date = ini.Get("Main", "Date", "");
            for (int i = 0; i < ini.Count; ++i)
            {
                // Every section except Main (matched without regard to case) becomes a style under
                // its own section name. Absent keys fall back to black text, white fill and black
                // border.
                if (ini[i].Name.ToLower() != "main")
                    this[ini[i].Name] = new Style(ini[i].Get("Text", Color.Black), ini[i].Get("Fill", Color.White), ini[i].Get("Border", Color.Black));
            }
        }
        public void SaveINI(string path)
        {
            SettingsManager ini = new SettingsManager();
            copyTo(ini);
            ini.SaveINI(path);
        }
        private void copyTo(SettingsManager ini)
        {
            ini["Main"]["Name"].Text = Name;
            ini["Main"]["Author"].Text = Author;
            ini["Main"]["About"].Text = About;
            // Date is stamped with the save time, not taken from the Date field. Code and BuiltIn
            // are not written.
            ini["Main"]["Date"].Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            ini["Main"]["Version"].Text = "2.22";
            for (int i = 0; i < Count; ++i)
            {
                SettingsManager.Section s = new SettingsManager.Section(NameAt(i));
                // Value and Subscript save no Border key, and Line saves no Text key. On reload,
                // copyFrom gives those missing keys its black or white fallbacks.
                switch (s.Name.ToLower())
                {
                    case "value":
                    case "subscript":
                        s["Fill"].Color = this[i].FillColor;
                        s["Text"].Color = this[i].TextColor;
                        break;
                    case "line":
                        s["Fill"].Color = this[i].FillColor;
                        s["Border"].Color = this[i].BorderColor;
                        break;
                    default:
                        s["Fill"].Color = this[i].FillColor;
                        s["Border"].Color = this[i].BorderColor;
                        s["Text"].Color = this[i].TextColor;
                        break;
                }
                ini.Add(s);
            }
        }

        public void     SetShapeDefaults()
        {
            // Each entry gets its own new Style, so changing one shape's colors does not change
            // another's. Line differs from the rest only by its orange fill.
            Style defaultStyle=new Style(Color.Black, Color.White, Color.Black); 
            this["Line"]        = new Style (Color.Black, Color.Orange,Color.Black);
            this["Page"]        = new Style (defaultStyle);
            this["Breakpoint"]  = new Style (defaultStyle);
            this["Comment"]     = new Style (defaultStyle);
            this["Input"]       = new Style (defaultStyle);
            this["Output"]      = new Style (defaultStyle);
            this["Declare"]     = new Style (defaultStyle);
            this["Assign"]      = new Style (defaultStyle);
            this["Terminator"]  = new Style (defaultStyle);
            this["Call"]        = new Style (defaultStyle);
            this["If"]          = new Style (defaultStyle);
            this["Loop"]        = new Style (defaultStyle);
            this["Incomplete"]  = new Style (defaultStyle);
            this["Error"]       = new Style (defaultStyle);
            this["Selected"]    = new Style (defaultStyle);
            this["Executing"]   = new Style (defaultStyle);
            this["Window"]      = new Style (defaultStyle);
            this["Header"]      = new Style (defaultStyle);
            this["Hover"]       = new Style (defaultStyle);
        }
        public void     SetAllDefaults()
        {
            SetShapeDefaults();
            // Hex strings follow the same text, fill, border order as the color constructor used
            // in copyFrom. Incomplete, Error, Selected and Executing overwrite the shape defaults
            // just set.
            this["Integer"]     = new Style ("FFFFFF", "4060C0", "002060");
            this["Real"]        = new Style ("FFFFFF", "804080", "402040");	
            this["String"]      = new Style ("FFFFFF", "A04040", "600000");
            this["Boolean"]     = new Style ("FFFFFF", "408080", "004040");
            this["Value"]       = new Style ("000000", "FFFFFF", "000000");
            this["Subscript"]   = new Style ("000000", "E0E0E0", "000000");
            this["Incomplete"]  = new Style ("000000", "E0E0E0", "505050");
            this["Error"]       = new Style ("FFFFFF", "C04040", "602020");
            this["Selected"]    = new Style ("FFFFFF", "2080D0", "104070");
            this["Executing"]   = new Style ("FFFFFF", "00A080", "005040");
            this["Control"]     = new Style ("000000", "F4F2F0", "A4A2A0");
            this["Active"]      = new Style ("000000", "C0E0FF", "60A0E0");
            this["Field"]       = new Style ("000000", "FFFFFF", "808080");
        }

        public override void Clear()
        {
            wipe();
            SetAllDefaults();
        }

        public void wipe()
        {
            // Calls the base Clear directly, because the override would reseed the defaults.
            base.Clear();
            Code = "";
            Name = "";
            About = "";
            Author = "";
            Date = "";
        }

        private void populateMissingColors()
        {
            Style pageStyle = this["Page"];
            Style headerStyle = this["Header"];
            Style outputStyle = this["Output"];
            // The data-type styles take the scheme's Page border. For example, a Page border of
            // 333333 and no Integer section gives Integer FFFFFF text, 4060C0 fill and a 333333
            // border.
            string BorderCode = pageStyle.BorderCode;
            addIfMissing("Integer", new Style("FFFFFF", "4060C0", BorderCode));
            addIfMissing("Real", new Style("FFFFFF", "804080", BorderCode));
            addIfMissing("String", new Style("FFFFFF", "A04040", BorderCode));
            addIfMissing("Boolean", new Style("FFFFFF", "408080", BorderCode));
            addIfMissing("Value", new Style(pageStyle));
            addIfMissing("Subscript", new Style(headerStyle.TextColor, headerStyle.FillColor,pageStyle.BorderColor));
            Style valueStyle = this["value"];
            // Control is added with the Header style object itself rather than a copy.
            addIfMissing("Control", headerStyle);
            // Value was added just above if it was absent, so Field takes its text and fill from
            // either the loaded Value or the Page copy.
            addIfMissing("Field", new Style(valueStyle.TextColor, valueStyle.FillColor, pageStyle.BorderColor));
            addIfMissing("Active", new Style("000000", "C0E0FF", "60A0E0"));
        }
        private void addIfMissing(string name, Style style)
        {
            // Styles that already exist, whether loaded from the INI or seeded, are never
            // replaced.
            if (!Contains(name))
                Add(name, style);
        }
    }
}
