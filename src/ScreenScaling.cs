/*
 * Rescales a Windows Forms form and its whole control tree to a chosen scale factor and
 * right-to-left setting, and gives its controls scaled sans and monospace fonts. SetFontAndScale
 * is the entry point. It compares the request with the scale and direction recorded on the form,
 * then walks every control, tool strip and menu item, and finally resizes the form itself. Each
 * element's unscaled location, size, padding and margin are captured into a Metrics object in its
 * Tag the first time it is seen. Every later rescale starts from those originals, so rounding
 * never compounds. The form's Tag holds a FormMetrics that also records the last rendered scale
 * and direction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Flowgorithm
{
    static class ScreenScaling
    {
        /// <summary>
        /// Rounds up, so a scaled size never falls below the exact product; 75 x 23 at 1.25 gives
        /// 93.75 x 28.75, stored as 94 x 29.
        /// </summary>
        public static Size ScaleSize(Size size, double scale)
        {
            return new Size((int)Math.Ceiling(size.Width * scale), (int)Math.Ceiling(size.Height * scale));
        }

        /// <summary>
        /// Truncates rather than rounding up as ScaleSize does, so (10, 75) at 1.25 becomes (12,
        /// 93).
        /// </summary>
        public static Point ScalePoint(Point point, double scale)
        {
            return new Point((int)(point.X * scale), (int)(point.Y * scale));
        }

        /// <summary>
        /// Each side is truncated on its own; a padding of 3 at 1.5 becomes 4.
        /// </summary>
        public static Padding ScalePadding(Padding padding, double scale)
        {
            return new Padding((int)(padding.Left * scale), (int)(padding.Top * scale), (int)(padding.Right * scale), (int)(padding.Bottom * scale));
        }

        /// <summary>
        /// Multiplies by 96 over the form's vertical DPI, so the resulting point size renders at
        /// the pixel size it would have at 96 DPI times scale; 12 points at 144 DPI and scale 1.5
        /// stays 12.
        /// </summary>
        public static double ScaleFontSize(double points, double scale, Form form)
        {
            return (points * scaleFontOriginalDPI(form)) * scale;
        }

        /// <summary>
        /// Same arithmetic as ScaleFontSize, applied to the font's SizeInPoints; family and style
        /// are kept and a new Font is returned.
        /// </summary>
        public static Font ScaleFont(Font font, double scale, Form form)
        {
            return new Font(font.FontFamily, (float)(font.SizeInPoints * scaleFontOriginalDPI(form) * scale), font.Style);
        }

        /// <summary>
        /// The image is taken to be at originalScale already, so the factor is newScale divided by
        /// originalScale; a 32 x 32 image at 1.0 rescaled to 2.0 yields a 64 x 64 bitmap.
        /// </summary>
        public static Image ScaleImage(Image image, double originalScale, double newScale)
        {
            Size size = ScaleSize(image.Size, (1.0 / originalScale) * newScale);
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // The destination width and height are each one less than the bitmap, so a 64 x 64
            // bitmap gets the image drawn over 63 x 63.
            g.DrawImage(image, 0, 0, size.Width - 1, size.Height - 1);
            return bitmap;
        }

        /// <summary>
        /// Ratio of the 96 DPI baseline to the form's actual vertical DPI, read from a Graphics
        /// created on the form: 1.0 at 96 DPI, 0.5 at 192.
        /// </summary>
        private static double scaleFontOriginalDPI(Form form)
        {
            return 96.0 / form.CreateGraphics().DpiY;
        }

        /// <summary>
        /// Scale last applied by SetFontAndScale, read from the FormMetrics that setupForm leaves
        /// in the Tag; a form never scaled reports 1.0, so a first request for 1.0 left-to-right
        /// changes nothing.
        /// </summary>
        private static double getRenderedScale(Form form)
        {
            if (form.Tag is FormMetrics)
            {
                return (form.Tag as FormMetrics).RenderedScale;
            }

            return 1.0;
        }

        /// <summary>
        /// Same fallback as getRenderedScale: false until setupForm has stored a FormMetrics.
        /// </summary>
        private static bool getRenderedIsRightToLeft(Form form)
        {
            if (form.Tag is FormMetrics)
            {
                return (form.Tag as FormMetrics).IsRightToLeft;
            }

            return false;
        }

        /// <summary>
        /// The two unscaled fonts are scaled here once and the resulting fonts are shared by every
        /// control in the tree.
        /// </summary>
        public static void SetFontAndScale(Form form, double scale, Font unscaledSansFont, Font unscaledMonoFont, bool rightToLeft)
        {
            // Skips all work when neither scale nor direction differs from what is recorded, so
            // repeated calls with the same settings cost little.
            if (scale != getRenderedScale(form) || rightToLeft != getRenderedIsRightToLeft(form))
            {
                RightToLeft dir = rightToLeft ? RightToLeft.Yes : RightToLeft.No;
                Font sansFont = ScaleFont(unscaledSansFont, scale, form);
                Font monoFont = ScaleFont(unscaledMonoFont, scale, form);

                // Turns off WinForms automatic scaling so it does not apply its own factor on top
                // of the one set here.
                form.AutoScaleMode = AutoScaleMode.None;
                // Layout is suspended so the many bounds and font changes below are laid out once,
                // at ResumeLayout.
                form.SuspendLayout();
                form.RightToLeft = dir;
                form.Font = sansFont;
                form.RightToLeftLayout = rightToLeft;
                // Top-level controls get mirror false; their placement under right-to-left is left
                // to the form's RightToLeftLayout set just above.
                for (int i = 0; i < form.Controls.Count; i++)
                {
                    setScaleAndFontRecurse(form.Controls[i], scale, sansFont, monoFont, dir, form, false);
                }
                // Runs after the controls, so the form's size is set last and the rendered scale
                // and direction are recorded only once the tree is updated.
                setupForm(form, scale, rightToLeft);
                form.ResumeLayout();
            }
        }

        /// <summary>
        /// When mirror is true, the parent's Width sets this control's mirrored X. A container is
        /// set up before its children are visited, so that width is already scaled. mirror comes
        /// from the parent's branch, not from this control's type.
        /// </summary>
        private static void setScaleAndFontRecurse(Control control, double scale, Font sansFont, Font monoFont, RightToLeft dir, Control parent, bool mirror)
        {
            bool mirrorChildren = false;
            // The TabControl gets direction but does not set mirrorChildren; mirroring begins one
            // level down, in the TabPage branch.
            if (control is TabControl)
            {
                // note the tab control is an unusal control
                setupControl(control, sansFont, scale, parent, mirror);
                control.RightToLeft = dir;
            }
            else if (control is TabPage || control is Panel || control is GroupBox)
            {
                setupControl(control, sansFont, scale, parent, mirror);
                control.RightToLeft = dir;
                // Only TabPage, Panel and GroupBox mirror their children's X positions under
                // right-to-left.
                if (dir == RightToLeft.Yes)
                {
                    mirrorChildren = true;
                }
            }
            else if (control is HScrollBar)
            {
                // hscrollbar does not follow standards for right to left
                setupControl(control, sansFont, scale, parent, mirror);
                control.RightToLeft = RightToLeft.No;
            }
            else if (control is TreeView)
            {
                setupControl(control, sansFont, scale, parent, mirror);
                control.RightToLeft = dir;
                (control as TreeView).RightToLeftLayout = dir == RightToLeft.Yes;
            }
            else if (control is ListView)
            {
                setupControl(control, sansFont, scale, parent, mirror);
                control.RightToLeft = dir;
            }
            else if (control is TextBox)
            {
                // Text boxes take the monospace font and stay left-to-right whatever dir is.
                setupControl(control, monoFont, scale, parent, mirror);
                control.RightToLeft = RightToLeft.No;
            }
            else if (control is MenuStrip)
            {
                // MenuStrip derives from ToolStrip, so this test has to come before the ToolStrip
                // one, or menus would take the tool strip path, which also turns AutoSize off.
                setupMenuStrip(control as MenuStrip, sansFont, scale);
                control.RightToLeft = dir;
            }
            else if (control is ToolStrip)
            {
                setupToolStrip(control as ToolStrip, sansFont, scale);
                control.RightToLeft = dir;
            }
            else
            {
                // Every other control type takes the sans font and the requested direction.
                setupControl(control, sansFont, scale, parent, mirror);
                control.RightToLeft = dir;
                control.Font = sansFont;
            }


            // Recursion goes into the children of every control whatever its type, passing this
            // control as parent along with its mirrorChildren flag.
            for (int i = 0; i < control.Controls.Count; i++)
            {
                setScaleAndFontRecurse(control.Controls[i], scale, sansFont, monoFont, dir, control, mirrorChildren);
            }
        }

        /// <summary>
        /// True for null and for any tag that is not a Metrics (a FormMetrics counts as one);
        /// callers then overwrite such a tag with captured originals.
        /// </summary>
        private static bool isScaleTagEmpty(object tag)
        {
            return !(tag is Metrics);
        }

        private static void setupToolStrip(ToolStrip strip, Font font, double scale)
        {
            // Items are set up before the strip's own metrics.
            for (int i = 0; i < strip.Items.Count; i++)
            {
                setupToolStripItem(strip.Items[i], font, scale);
            }

            // The strip's size, padding and margin are captured only on the first visit; location
            // is stored as zero and never applied.
            if (isScaleTagEmpty(strip.Tag))
            {
                strip.Tag = new Metrics(new Point(), strip.Size, strip.Padding, strip.Margin);
            }

            Metrics orig = (Metrics)strip.Tag;
            Metrics scaled = orig.ScaleBy(scale);

            // AutoSize is turned off so the strip keeps the scaled Size set below instead of
            // sizing itself to its items.
            strip.AutoSize = false;
            strip.Font = font;
            strip.Size = scaled.Size;
            strip.Padding = scaled.Padding;
            strip.Margin = scaled.Margin;
        }

        /// <summary>
        /// Same steps as setupToolStrip, except that AutoSize is left unchanged.
        /// </summary>
        private static void setupMenuStrip(MenuStrip strip, Font font, double scale)
        {
            for (int i = 0; i < strip.Items.Count; i++)
            {
                setupToolStripItem(strip.Items[i], font, scale);
            }

            if (isScaleTagEmpty(strip.Tag))
            {
                strip.Tag = new Metrics(new Point(), strip.Size, strip.Padding, strip.Margin);
            }

            Metrics orig = (Metrics)strip.Tag;
            Metrics scaled = orig.ScaleBy(scale);

            strip.Font = font;
            strip.Size = scaled.Size;
            strip.Padding = scaled.Padding;
            strip.Margin = scaled.Margin;
        }

        /// <summary>
        /// Recurses through drop-down submenus, so nested items at any depth get the same font and
        /// scaled metrics.
        /// </summary>
        private static void setupToolStripItem(ToolStripItem item, Font font, double scale)
        {
            if (isScaleTagEmpty(item.Tag))
            {
                item.Tag = new Metrics(new Point(), item.Size, item.Padding, item.Margin);
            }

            // A null tooltip is replaced with an empty string.
            if (item.ToolTipText == null)
            {
                item.ToolTipText = "";
            }

            if (item is ToolStripMenuItem)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                {
                    setupToolStripItem(menuItem.DropDownItems[i], font, scale);
                }
            }
            else if (item is ToolStripDropDownButton)
            {
                ToolStripDropDownButton dropdownItem = item as ToolStripDropDownButton;
                for (int i = 0; i < dropdownItem.DropDownItems.Count; i++)
                {
                    setupToolStripItem(dropdownItem.DropDownItems[i], font, scale);
                }
            }

            // Scales from the size captured on the first visit, not from the current size.
            var orig = (Metrics)item.Tag;
            var scaled = orig.ScaleBy(scale);

            item.Font = font;
            item.Size = scaled.Size;
            item.Padding = scaled.Padding;
            item.Margin = scaled.Margin;
        }

        /// <summary>
        /// Stores the control's first-seen bounds in its Tag, then applies font, padding, margin
        /// and bounds scaled from those originals.
        /// </summary>
        private static void setupControl(Control item, Font font, double scale, Control preScaledParent, bool mirrored)
        {
            if (isScaleTagEmpty(item.Tag))
            {
                item.Tag = new Metrics(item.Location, item.Size, item.Padding, item.Margin);
            }

            Metrics orig = (Metrics)item.Tag;
            Metrics scaled = orig.ScaleBy(scale);

            item.Font = font;
            item.Padding = scaled.Padding;
            item.Margin = scaled.Margin;
            // Mirrored X is measured from the parent's right edge: with a parent 400 wide and a
            // child scaled to X 10 and width 100, the child is placed at X 290.
            if (mirrored)
            {
                item.SetBounds(preScaledParent.Width - scaled.Location.X - scaled.Size.Width, scaled.Location.Y, scaled.Size.Width, scaled.Size.Height);
            }
            else
            {
                item.SetBounds(scaled.Location.X, scaled.Location.Y, scaled.Size.Width, scaled.Size.Height);
            }
        }

        /// <summary>
        /// Resizable forms get their MinimumSize scaled and keep whatever size they have; other
        /// forms get their ClientSize scaled. Which size is captured depends on the branch taken on
        /// the first visit.
        /// </summary>
        private static void setupForm(Form form, double scale, bool rightToLeft)
        {
            // MinimumSize ClientSize
            if (form.FormBorderStyle == FormBorderStyle.Sizable ||
                form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                if (isScaleTagEmpty(form.Tag))
                {
                    form.Tag = new FormMetrics(form.MinimumSize, form.Padding);
                }

                var orig = (FormMetrics)form.Tag;
                var scaled = orig.ScaleBy(scale);

                form.MinimumSize = new Size(scaled.Size.Width, scaled.Size.Height);
            }
            else
            {
                if (isScaleTagEmpty(form.Tag))
                {
                    form.Tag = new FormMetrics(form.ClientSize, form.Padding);
                }

                var orig = (FormMetrics)form.Tag;
                var scaled = orig.ScaleBy(scale);

                form.ClientSize = new Size(scaled.Size.Width, scaled.Size.Height);
            }

            (form.Tag as FormMetrics).RenderedScale = scale;
            (form.Tag as FormMetrics).IsRightToLeft = rightToLeft;
        }

        /// <summary>
        /// Snapshot of an element's unscaled geometry, kept in its Tag; the constructors copy each
        /// value into new structs.
        /// </summary>
        public class Metrics
        {
            public Point Location;
            public Size Size;
            public Padding Padding;
            public Padding Margin;

            /// <summary>
            /// The three-argument form leaves Margin at zero.
            /// </summary>
            public Metrics(Point location, Size size, Padding padding)
            {
                Location = new Point(location.X, location.Y);
                Size = new Size(size.Width, size.Height);
                Padding = new Padding(padding.Left, padding.Top, padding.Right, padding.Bottom);
                Margin = new Padding();
            }

            public Metrics(Point location, Size size, Padding padding, Padding margin)
            {
                Location = new Point(location.X, location.Y);
                Size = new Size(size.Width, size.Height);
                Padding = new Padding(padding.Left, padding.Top, padding.Right, padding.Bottom);
                Margin = new Padding(margin.Left, margin.Top, margin.Right, margin.Bottom);
            }

            public Metrics()
            {
                Location = new Point();
                Size = new Size();
                Padding = new Padding();
                Margin = new Padding();
            }

            /// <summary>
            /// Returns a new Metrics and leaves this one untouched, so the originals survive any
            /// number of rescales; location and padding are truncated while size is rounded up.
            /// </summary>
            public Metrics ScaleBy(double scale)
            {
                return new Metrics() 
                {
                    Location = ScalePoint(Location, scale),
                    Size = ScaleSize(Size, scale),
                    Padding = ScalePadding(Padding, scale),
                    Margin = ScalePadding(Margin, scale)
                };
            }
        }

        /// <summary>
        /// Form-level metrics: Size holds either MinimumSize or ClientSize, and the two extra
        /// fields record what SetFontAndScale last applied.
        /// </summary>
        public class FormMetrics : Metrics
        {
            public double RenderedScale;
            public bool IsRightToLeft;

            /// <summary>
            /// RenderedScale starts at 1.0 to match the unscaled form; setupForm overwrites it and
            /// IsRightToLeft right after creating the object.
            /// </summary>
            public FormMetrics(Size size, Padding padding)
            {
                RenderedScale = 1.0;
                IsRightToLeft = false;
                Location = new Point();
                Size = new Size(size.Width, size.Height);
                Padding = new Padding(padding.Left, padding.Top, padding.Right, padding.Bottom);
                Margin = new Padding();
            }
        }
    }
}
