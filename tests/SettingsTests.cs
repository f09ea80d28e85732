/*
 * Checks where the editor's looks and texts come from: captions and colours that setup gives
 * prepared shapes, that every built-in colour scheme and chart style differs from the others,
 * translation lookup, INI parsing and saving, chart style files, and settings read back after
 * saving. Shape tests set the looks with Main.Setup or Main.SetupProgram, call Prepare on a new
 * statement, and read the first Shape among its children. These calls change Main's shared
 * program, so each shape test sets it up first.
 */
using System.Drawing;
using System.IO;
using Flowgorithm;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// The INI container, the language file, the built-in colour schemes and chart styles, and settings kept in the registry.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// A statement's children are indexed like a list; the first Shape is taken as its head,
        /// and null is returned when there is none.
        /// </summary>
        static Flowchart.Shape Head(Stm.Statement statement)
        {
            for (int i = 0; i < statement.Count; i++)
                if (statement[i] is Flowchart.Shape shape) return shape;
            return null;
        }

        /// <summary>
        /// Prepare applies Main.Program's current looks; returning the statement lets a test
        /// create, prepare and inspect it in one expression.
        /// </summary>
        static Stm.Statement Prepared(Stm.Statement statement)
        {
            statement.Prepare(Main.Program);
            return statement;
        }

        [Fact]
        public void SetupGivesShapesTheEnglishCaptionsAndTheSchemeColours()
        {
            // With the defaults a declare's caption is its type then its names with a white fill,
            // and a declare with no name falls back to the word Declare.
            Main.Setup();
            var declare = Prepared(new Stm.Declare { NameText = "count", Type = Exp.BaseType.Integer });
            Assert.Equal("Integer count", Head(declare).Caption);
            Assert.Equal(Color.White, declare.Style.FillColor);
            Assert.Equal("Declare", Head(Prepared(new Stm.Declare())).Caption);

            // Choosing the verbose chart and pastel scheme by name changes both the caption, which
            // gains the word Output, and the fill, while Main's caption stays "Main".
            Main.SetupProgram(Main.Program, Main.ChartConfigs["verbose"], Main.ColorSchemes["pastel"], Main.Translation);
            var output = Prepared(new Stm.Output { ExpressionText = "\"Hi\"" });
            Assert.Equal("Output \"Hi\"", Head(output).Caption);
            Assert.Equal(Color.FromArgb(0xD0, 0xE8, 0xD0), output.Style.FillColor);
            Assert.Equal("Main", Main.Program.Captions["Main"]);
        }

        [Fact]
        public void EveryBuiltInSchemeAndStyleChangesThePreparedShapes()
        {
            Main.Setup();
            var looks = new System.Collections.Generic.HashSet<string>();
            // HashSet.Add returns false on a repeat, so each scheme must differ from all earlier
            // ones in input fill, input border, loop head fill or page fill; the failure message
            // names the scheme.
            for (int i = 0; i < Main.ColorSchemes.Count; i++)
            {
                Main.SetupProgram(Main.Program, Main.ChartStyle, Main.ColorSchemes[i], Main.Translation);
                var input = Prepared(new Stm.Input { VariableText = "x" });
                var loop = Prepared(new Stm.ForLoop { Variable = "i", StartExpressionText = "1", EndExpressionText = "3" });
                Assert.True(looks.Add(input.Style.FillCode + input.Style.BorderCode + Head(loop).Style.FillCode + Main.Program.Styles["Page"].FillCode), Main.ColorSchemes.NameAt(i));
            }
            // Every Add succeeded, so thirteen entries means thirteen schemes.
            Assert.Equal(13, looks.Count);

            looks.Clear();
            // Chart styles are compared the same way by shape type and caption of the input and
            // loop heads, nine in all.
            for (int i = 0; i < Main.ChartConfigs.Count; i++)
            {
                Main.SetupProgram(Main.Program, Main.ChartConfigs[i], Main.ColorScheme, Main.Translation);
                var input = Head(Prepared(new Stm.Input { VariableText = "x" }));
                var loop = Head(Prepared(new Stm.ForLoop { Variable = "i", StartExpressionText = "1", EndExpressionText = "3" }));
                Assert.True(looks.Add(input.Type + input.Caption + loop.Type + loop.Caption), Main.ChartConfigs.NameAt(i));
            }
            Assert.Equal(9, looks.Count);
        }

        [Fact]
        public void MissingTranslationKeyShowsTheKeyInQuestionMarks()
        {
            // A missing key or section returns the key wrapped in question marks instead of
            // failing, and Code gives each language's tag.
            var english = new Translation(Properties.Resources.Language_English);
            Assert.Equal("Undo", english.Get("Menu", "Undo"));
            Assert.Equal("?No Such Key?", english.Get("Menu", "No Such Key"));
            Assert.Equal("?Undo?", english.Get("No Such Section", "Undo"));
            Assert.False(english.Contains("No Such Section"));
            Assert.Equal("en", english.Code);
            Assert.Equal("en-gb", new Translation(Properties.Resources.Language_English_GB).Code);
        }

        [Fact]
        public void RepeatedSectionsStaySeparateUnlessMerged()
        {
            // With false each [Scheme] stays its own section, three in all; lookup by position
            // reaches the second, and lookup by name ignores case and finds the first.
            const string catalog = "[Main]\nFolder=x\n[Scheme]\nfile=a.fclr\n[Scheme]\nfile=b.fclr\n";
            var list = new SettingsManager();
            list.ParseINI(catalog, false);
            Assert.Equal(3, list.Count);
            Assert.Equal("b.fclr", list[2]["File"].Text);
            Assert.Equal("a.fclr", list["scheme"]["file"].Text);

            // This constructor merges: the byte-order mark is skipped, a key before any header
            // goes to Main, a ';' line is a comment, [Menu] and [menu] become one section, and a
            // value is everything after the first '=' with spaces trimmed.
            var merged = new SettingsManager("\uFEFFkey=1\n; comment\n[Menu]\nA=x\n[menu]\nB = y = z\n");
            Assert.Equal(2, merged.Count);
            Assert.Equal("1", merged.Get("Main", "Key", ""));
            Assert.Equal("y = z", merged.Get("MENU", "b", ""));
        }

        [Fact]
        public void SavedIniReadsBackWithMultiLineValues()
        {
            string path = Path.GetTempFileName();
            var ini = new SettingsManager();
            // A value with CR LF and a colour set through the Color property both go through
            // SaveINI and LoadINI.
            ini["Main"]["About"].Text = "two\r\nlines";
            ini["Page"]["Fill"].Color = Color.FromArgb(0x12, 0xAB, 0xEF);
            ini.SaveINI(path);

            var back = new SettingsManager();
            back.LoadINI(path, true);
            File.Delete(path);
            Assert.Equal("two\r\nlines", back.Get("Main", "About", ""));
            // A colour is written as six hex digits, red, green, blue; Get with a Color default
            // turns them back, or returns the default when the key is absent.
            Assert.Equal("12ABEF", back.Get("Page", "Fill", ""));
            Assert.Equal(Color.FromArgb(0x12, 0xAB, 0xEF), back["Page"].Get("Fill", Color.Black));
            Assert.Equal(Color.Black, back["Page"].Get("Text", Color.Black));
        }

        [Fact]
        public void ChartStyleCopyKeepsBreakpointOutOfItsFile()
        {
            // The copy is made from a style loaded from the default resource; a ChartStyle made
            // with no arguments still maps Forward to its shape type.
            var style = new ChartStyle(new ChartStyle("default", Properties.Resources.Chart_Default));
            Assert.Equal(Flowchart.ShapeType.Forward, new ChartStyle()["Forward"].Type);

            string path = Path.GetTempFileName();
            style.SaveINI(path);
            var saved = new SettingsManager();
            saved.LoadINI(path, true);
            File.Delete(path);
            // The saved copy has no Breakpoint section but keeps entries such as Start's Stadium
            // shape.
            Assert.False(saved.Contains("Breakpoint"));
            Assert.Equal("Stadium", saved.Get("Start", "Shape", ""));
        }

        [Fact]
        public void SettingSavedIsReadBack()
        {
            // The folder is switched to a test-only name and restored in finally, so these saves
            // go under a separate folder.
            string folder = Settings.RegistryFolder;
            Settings.RegistryFolder = "FlowchartEditor Tests";
            try
            {
                Settings.Save("Colors", "Page", new Flowchart.Style("102030", "405060", "708090"), false);
                Settings.Save("Shapes", "Input", new ChartShapeConfig("Trapezoid", "Verbose"), false);
                Settings.Save("Language", "de", true);

                // The default passed to Load sets the type read back: the Style's second code
                // returns as FillCode, and the shape name as a ShapeType value.
                var page = Settings.Load("Colors", "Page", new Flowchart.Style(), false);
                Assert.Equal("405060", page.FillCode);
                var input = Settings.Load("Shapes", "Input", new ChartShapeConfig(), false);
                Assert.Equal(Flowchart.ShapeType.Trapezoid, input.Type);
                Assert.Equal("Verbose", input.Caption);
                Assert.Equal("de", Settings.Load("Language", "en", true));
                // A name never saved returns the default passed in.
                Assert.Equal("en", Settings.Load("Never Saved", "en", true));
            }
            finally
            {
                Settings.RegistryFolder = folder;
                Ui.RemoveSettings("FlowchartEditor Tests");
            }
        }
    }
}
