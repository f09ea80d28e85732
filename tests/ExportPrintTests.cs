/*
 * Tests that a three-statement sample program's Main chart comes out of the program as a PNG file,
 * an SVG file and a printed page. Each test runs its Windows Forms work inside sta on a fresh STA
 * thread, builds the program with sampleProgram, and drives the export or print dialog through its
 * private fields and methods by reflection. Image results are judged by changedPixels, which
 * counts sampled pixels unlike the area's top-left corner.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Flowgorithm.Tests
{
    /// <summary>
    /// The chart leaves the program: as a PNG (ExportBitmap), as SVG (Page.ExportSVG) and as a
    /// printed page (PrintFlowchart).
    /// </summary>
    public class ExportPrintTests
    {
        /// <summary>
        /// A GUID in "N" format gives every test run its own folder, which the PNG and SVG tests
        /// both write into.
        /// </summary>
        static readonly string folder = Path.Combine(Path.GetTempPath(), "export-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>Runs the body on an STA thread, as the windows need, and rethrows its failure.</summary>
        static void sta(Action body)
        {
            // An exception on the worker thread does not reach Join, so it is captured here and
            // rethrown on the test thread, with the original kept as the inner exception.
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            // The apartment state must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception("On the STA thread: " + failure.Message, failure);
        }

        /// <summary>The program starts as Program.Main starts it; its Main holds declare, assign, output.</summary>
        static void sampleProgram()
        {
            // Main.Program is static, so Main.Setup runs only the first time, and each later test
            // calls Reset on the same program before adding its statements.
            if (Main.Program == null) Main.Setup();
            Main.Program.Reset();
            FormsApp.Setup("");
            Stm.Block body = Main.Program.Function(0).Body;
            body.Add(new Stm.Declare { NameText = "x", Type = Exp.BaseType.Integer });
            // Only the text is used here; the chart and the SVG show "x = 6 * 7", not a computed
            // value.
            body.Add(new Stm.Assign { VariableText = "x", ExpressionText = "6 * 7" });
            body.Add(new Stm.Output { ExpressionText = "x" });
        }

        /// <summary>
        /// Type.GetField with these flags finds private fields declared on the owner's own runtime
        /// type, not those of a base class.
        /// </summary>
        static T field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// The overload is chosen from the arguments' runtime types, so every argument must be
        /// non-null.
        /// </summary>
        static object call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(owner, args);
        }

        /// <summary>Closes the next message window (the export's "Exported") once its modal loop runs.</summary>
        static void closeNextMessage()
        {
            // A Forms timer ticks on the UI thread's message loop, so it keeps firing inside the
            // modal loop that the message window runs while export is still blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // It polls every 50 ms until a visible MessageWindow appears, then stops, so each
                // export arms its own timer.
                MessageWindow window = Application.OpenForms.OfType<MessageWindow>().FirstOrDefault(f => f.Visible);
                if (window != null)
                {
                    timer.Stop();
                    window.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Samples every second pixel in both directions, so a quarter of the area is read. For
        /// example, the 850 by 75 strip gives 425 columns times 38 rows.
        /// </summary>
        static int changedPixels(Bitmap image, Rectangle area)
        {
            Color back = image.GetPixel(area.Left, area.Top);
            int count = 0;
            for (int y = area.Top; y < area.Bottom; y += 2)
                for (int x = area.Left; x < area.Right; x += 2)
                    if (image.GetPixel(x, y) != back)
                        count++;
            return count;
        }

        [Fact]
        public void PngExportHoldsTheChartSizedByFontAndMargin()
        {
            Directory.CreateDirectory(folder);
            sta(() =>
            {
                sampleProgram();
                var dialog = new ExportBitmap { FileName = "", ColorScheme = Main.ColorScheme, ChartStyle = Main.ChartStyle };
                dialog.Show();
                Application.DoEvents();

                // The timer is armed before the export call because the "Exported" message would
                // otherwise block the thread. The Bitmap holds its file open until it is disposed,
                // so it is read inside using.
                Func<string, string, Size> export = (fontSize, margin) =>
                {
                    string path = Path.Combine(folder, "chart" + fontSize + "-" + margin + ".png");
                    field<CustomTextBox>(dialog, "txtFontSize").Text = fontSize;
                    field<CustomTextBox>(dialog, "txtMargin").Text = margin;
                    closeNextMessage();
                    call(dialog, "export", "Main", path);
                    using (var image = new Bitmap(path))
                    {
                        Assert.True(changedPixels(image, new Rectangle(0, 0, image.Width, image.Height)) > 50, path);
                        return image.Size;
                    }
                };

                Size small = export("12", "0");
                Size large = export("24", "0");
                Size framed = export("12", "30");
                // Doubling the font from 12 to 24 must grow both sides by more than half. For
                // example, a 200-pixel-wide chart must become wider than 300.
                Assert.True(large.Width > small.Width * 3 / 2 && large.Height > small.Height * 3 / 2);
                // A margin of 30 on every side adds exactly 60 to both the width and the height of
                // the margin-0 image.
                Assert.Equal(new Size(small.Width + 60, small.Height + 60), framed);

                // A blank or too small font size is taken as the smallest, 4.
                Size smallest = export("4", "0");
                Assert.Equal(smallest, export("", "0"));
                Assert.Equal(smallest, export("2", "0"));
                dialog.Dispose();
                FormsApp.EditorWindow.Dispose();
            });
        }

        [Fact]
        public void SvgHoldsEveryShapesCaption()
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "chart.svg");
            sta(() =>
            {
                sampleProgram();
                Main.Program.ExportSVG(path, "tests", true);
                FormsApp.EditorWindow.Dispose();
            });
            // The file is read after Join has returned, once the STA thread is done with it.
            string svg = File.ReadAllText(path);
            foreach (string caption in new[] { "Main", "Declare Integer x", "x = 6 * 7", "Output x", "End" })
                Assert.Contains(">" + caption + "</tspan>", svg);
        }

        [Fact]
        public void PrintedPageShowsTheChartInsideTheMargins()
        {
            sta(() =>
            {
                sampleProgram();
                var dialog = new PrintFlowchart { Program = Main.Program, DocumentName = "Sample", ColorScheme = Main.ColorScheme, ChartStyle = Main.ChartStyle };
                // Only Main is placed in the print list, so one page is expected and HasMorePages
                // must stay false.
                dialog.GetType().GetField("printList", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(dialog, new ArrayList { Main.Program.Function(0) });
                // Each orientation's picture sits beside its own option.
                foreach (string orientation in new[] { "Landscape", "Portrait" })
                {
                    Control picture = field<Label>(dialog, "lbl" + orientation), option = field<CustomOption>(dialog, "opt" + orientation);
                    // The option's vertical midpoint must fall between the label's top and bottom.
                    Assert.InRange(option.Top + option.Height / 2, picture.Top, picture.Bottom);
                }

                // A letter page at 100 dots per inch with 0.75 inch margins.
                using (var page = new Bitmap(850, 1100))
                using (var graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    // A margin of 0.75 inch at 100 dpi is 75 pixels. The printable area is
                    // therefore 850 − 150 = 700 wide and 1100 − 150 = 950 high.
                    Rectangle margins = new Rectangle(75, 75, 700, 950);
                    var e = new PrintPageEventArgs(graphics, margins, new Rectangle(0, 0, 850, 1100), new PageSettings());
                    // The PrintPage handler is invoked directly with hand-made event args, so no
                    // printer is needed.
                    call(dialog, "printer_PrintPage", dialog, e);
                    Assert.False(e.HasMorePages);

                    // The chart's shapes, not only the background fill, lie inside the margins.
                    Assert.True(changedPixels(page, margins) > 200);
                    // The page was cleared to white, so the 75-pixel top strip must keep its
                    // corner color throughout.
                    Assert.Equal(0, changedPixels(page, new Rectangle(0, 0, 850, 75)));
                }
                dialog.Dispose();
                FormsApp.EditorWindow.Dispose();
            });
        }
    }
}
