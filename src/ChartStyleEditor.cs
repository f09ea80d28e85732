/*
 * Edits a chart style. The left side shows each flowchart element drawn with its assigned shape
 * and its color-scheme colors. The right panel draws every available shape in the colors of the
 * selected element. Clicking an element changes the selection in _current, and clicking a shape
 * assigns that shape type to the selected element in ChartStyle. The text boxes, the descriptive
 * checkbox and the toolbar file actions all write into ChartStyle and update the two change flags
 * and the title. isWorking counts nested busy sections, so updates made by the code are not taken
 * as user edits. The caller must set ChartStyle and ColorScheme before the form loads, because
 * Load reads both.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// This editor window allows you to edit a chart style (fcht)
    /// </summary>
    internal partial class ChartStyleEditor : Form
    {
        /// <summary>
        /// Unit width given to CreateShape as both its minimum and maximum, and to the font search
        /// on Load, so every element and shape preview is drawn at the same size.
        /// </summary>
        private const int NeededUnits = 12;

        /// <summary>
        /// Returns if the style has changed or not
        /// </summary>
        public bool Changed;

        /// <summary>
        /// Current style that is being edited
        /// </summary>
        public ChartStyle ChartStyle;

        /// <summary>
        /// The color scheme to use for editor color
        /// </summary>
        public ColorScheme ColorScheme;

        /// <summary>
        /// The current file changed or not (asterisk, unsaved)
        /// </summary>
        private bool _changed;

        /// <summary>
        /// Name of the selected element, for example "Input" or "Home". It is the key into
        /// ChartStyle, into the translated labels and, in most cases, into ColorScheme.
        /// </summary>
        private string _current;

        /// <summary>
        /// An empty string means the style has not been saved to or opened from a file. In that
        /// case save() prompts for a path and the title shows the untitled label.
        /// </summary>
        private string _currentFilePath;

        /// <summary>
        /// Font used for every preview bitmap. It starts as the form's font and is replaced on Load
        /// by a font fitted to the picture box size.
        /// </summary>
        private Font _font;

        // Controls the workingLevel. The "isWorking" property can test for both working and not working
        private int _workingLevel;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ChartStyleEditor()
        {
            // InitProperties runs first because it reads the form's Font before the designer code
            // has run. ApplySettings runs last because it uses controls that only exist after
            // InitializeComponent.
            InitProperties();
            InitializeComponent();
            ApplySettings();
        }

        /// <summary>
        /// Returns if it is currently loading.
        /// </summary>
        private bool isWorking
        {
            // True whenever at least one busy section is still open, at any nesting depth.
            get => _workingLevel != 0;
            set
            {
                // We can call this more than once, but we want to keep track of how many times have been called
                // We call this function with TRUE and with FALSE when done, but it might be called subsequently
                // as well.
                _workingLevel += value ? 1 : -1;

                // The toolbar is enabled only when the count returns to zero. For example, open()
                // sets the count to 1, and the updatePreview call inside open(path) raises it to 2
                // and lowers it to 1. The toolbar therefore stays disabled until open() finishes.
                // Because the setter touches tsMain, it must not run before InitializeComponent.
                tsMain.Enabled = _workingLevel == 0;
            }
        }

        /// <summary>
        /// Sets the starting selection, font, file path and busy count. The busy count starts at
        /// zero, so the first isWorking toggle starts balanced.
        /// </summary>
        private void InitProperties()
        {
            _current = "Input";
            _font = Font;
            _currentFilePath = "";
            _workingLevel = 0;
        }

        /// <summary>
        /// Fills the three text boxes from ChartStyle. This method does not open a busy section
        /// itself. Callers that run outside one reset _changed afterwards, so any change handler
        /// fired by filling the boxes does not leave the style marked unsaved.
        /// </summary>
        private void setInitialValues()
        {
            txtName.Text = ChartStyle.Name;
            txtAbout.Text = ChartStyle.About;
            txtAuthor.Text = ChartStyle.Author;
        }

        #region apply and set up form

        /// <summary>
        /// Applies the settings (font, scale, colors) to the form
        /// </summary>
        private void ApplySettings()
        {
            // Font and scale are applied before the colors. The colors are applied before the
            // toolbar images and translated texts, which overwrite whatever the designer set.
            FormsApp.SetFontAndScale(this);
            FormsApp.SetColors(this, FormsApp.ApplySchemeToWindows, true);

            // The designer loads resource images into the toolbar buttons; here they are replaced
            // with images from the shared icon set.
            setupIcons();

            // Translate text
            Text = Main.Translation.Get("Chart Style Editor", "Title");

            btnNew.ToolTipText = Main.Translation.Get("Menu", "New");
            btnChooseStyle.ToolTipText = Main.Translation.Get("Menu", "Choose Style");
            btnOpen.ToolTipText = Main.Translation.Get("Menu", "Open");
            btnSave.ToolTipText = Main.Translation.Get("Menu", "Save");
            btnSaveAs.ToolTipText = Main.Translation.Get("Menu", "Save As");

            lblPreview.Text = Main.Translation.Get("Chart Style Editor", "Preview Label");
            lblName.Text = Main.Translation.Get("Chart Style Editor", "Name Label");
            lblAbout.Text = Main.Translation.Get("Chart Style Editor", "About Label");
            lblAuthor.Text = Main.Translation.Get("Chart Style Editor", "Authors Label");
            lblShapes.Text = Main.Translation.Get("Chart Style Editor", "Shapes Label");
            chkDescriptive.Text = Main.Translation.Get("Chart Style Editor", "Descriptive Label");
        }

        /// <summary>
        /// Looks up each toolbar image by key in FormsApp.Icons.
        /// </summary>
        private void setupIcons()
        {
            btnNew.Image = FormsApp.Icons["toolbar new"];
            btnOpen.Image = FormsApp.Icons["toolbar open"];
            btnSave.Image = FormsApp.Icons["toolbar save"];
            btnSaveAs.Image = FormsApp.Icons["toolbar save as"];
            btnChooseStyle.Image = FormsApp.Icons["toolbar chart style"];
        }

        private void ChartStyleEditor_Load(object sender, EventArgs e)
        {
            // Searches for a font that fits a diamond shape at NeededUnits inside the preview box
            // minus an 8-pixel margin. With the 96x48 picture boxes, the text must fit in 88x40
            // pixels.
            _font = MainGraphics.FindFontThatFitsShape(Flowchart.ShapeType.Diamond, NeededUnits, 20,
                picAssign.Width - 8,
                picAssign.Height - 8, Font);
            // The boxes are filled before both flags are cleared. If filling them fires the
            // text-change handlers, the form still opens showing no unsaved edits.
            setInitialValues();
            Changed = false;
            _changed = false;
            drawBackgrounds();
            updatePreview();
            updateTitle();
        }

        /// <summary>
        /// Draws the background colors
        /// </summary>
        private void drawBackgrounds()
        {
            // Both backgrounds are single boxes in the scheme's Page style, sized to their
            // controls, so the preview area and the shape panel share the page color.
            picPage.BackgroundImage = MainGraphics.CreateBox(picPage.Width, picPage.Height,
                ColorScheme["Page"]);
            pnlShapes.BackgroundImage = MainGraphics.CreateBox(pnlShapes.Width, pnlShapes.Height,
                ColorScheme["Page"]);

            // Moves the separator so it starts just below the toolbar, then draws a vertical line
            // image at its full size.
            picSeparator.Top = tsMain.Bottom;
            picSeparator.Image = FormsApp.CreateVerticalLine(picSeparator.Width, picSeparator.Height,
                Color.LightGray, BackColor);
        }

        /// <summary>
        /// Sets up the preview
        /// </summary>
        private void updatePreview()
        {
            // Runs as a busy section so that setting chkDescriptive at the end does not write back
            // into the style through its change handler.
            isWorking = true;
            var page = ColorScheme["Page"];
            var hover = ColorScheme["Hover"];

            Flowchart.Style preview;

            // Chooses the colors for the shape panel from the selected element. Turtle and file
            // elements borrow the colors of a related category. For example, "Read" lowercases to
            // "read" and uses the Input colors, "Forward" uses the Output colors, and "If" falls
            // to the default and uses ColorScheme["If"] directly.
            switch (_current.ToLower())
            {
                case "write":
                case "turn":
                case "home":
                case "forward":
                    preview = ColorScheme["Output"];
                    break;
                case "read":
                    preview = ColorScheme["Input"];
                    break;
                case "close":
                case "open":
                    preview = ColorScheme["Assign"];
                    break;
                case "while":
                case "for":
                case "do":
                    preview = ColorScheme["Loop"];
                    break;
                case "start":
                case "end":
                    preview = ColorScheme["terminator"];
                    break;
                default:
                    preview = ColorScheme[_current];
                    break;
            }

            // The actual shapes
            setImage(picAssign, "Assign", ColorScheme["Assign"], page, hover);
            setImage(picDeclare, "Declare", ColorScheme["Declare"], page, hover);
            setImage(picInput, "Input", ColorScheme["Input"], page, hover);
            setImage(picOutput, "Output", ColorScheme["Output"], page, hover);
            setImage(picCall, "Call", ColorScheme["Call"], page, hover);
            setImage(picStart, "Start", ColorScheme["Terminator"], page, hover);
            setImage(picEnd, "End", ColorScheme["Terminator"], page, hover);
            setImage(picIf, "If", ColorScheme["If"], page, hover);
            setImage(picWhile, "While", ColorScheme["Loop"], page, hover);
            setImage(picFor, "For", ColorScheme["Loop"], page, hover);
            setImage(picDo, "Do", ColorScheme["Loop"], page, hover);
            // The comment element is drawn in the page colors, so it has no fill color of its own.
            setImage(picComment, "Comment", ColorScheme["Page"], page, hover);
            setImage(picTurn, "Turn", ColorScheme["Output"], page, hover);
            setImage(picForward, "Forward", ColorScheme["Output"], page, hover);
            setImage(picOpen, "Open", ColorScheme["Assign"], page, hover);
            setImage(picClose, "Close", ColorScheme["Assign"], page, hover);
            setImage(picRead, "Read", ColorScheme["Input"], page, hover);
            setImage(picWrite, "Write", ColorScheme["Output"], page, hover);
            setImage(picGoHome, "Home", ColorScheme["Output"], page, hover);

            // Shapes
            drawShape(picShapeStadium, Flowchart.ShapeType.Stadium, preview, hover, page);
            // Every shape in the panel is drawn in the selected element's colors, so the user sees
            // how each candidate would look for that element. Only the shape currently assigned to
            // the element gets a highlighted background.
            drawShape(picShapeRectangle, Flowchart.ShapeType.Rectangle, preview, hover, page);
            drawShape(picShapeStorage, Flowchart.ShapeType.Storage, preview, hover, page);
            drawShape(picShapeDisplay, Flowchart.ShapeType.Display, preview, hover, page);
            drawShape(picShapeDiamond, Flowchart.ShapeType.Diamond, preview, hover, page);
            drawShape(picShapeHexagon, Flowchart.ShapeType.Hexagon, preview, hover, page);
            drawShape(picShapeCall, Flowchart.ShapeType.Call, preview, hover, page);
            drawShape(picShapeKeyboard, Flowchart.ShapeType.Keyboard, preview, hover, page);
            drawShape(picShapeRhomboid, Flowchart.ShapeType.Rhomboid, preview, hover, page);
            drawShape(picShapeRhomboidFlipped, Flowchart.ShapeType.RhomboidFlipped, preview,
                hover, page);
            drawShape(picShapeLimit, Flowchart.ShapeType.Limit, preview, hover, page);
            drawShape(picShapeLimitFlipped, Flowchart.ShapeType.LimitFlipped, preview, hover,
                page);
            drawShape(picShapeTrapezoid, Flowchart.ShapeType.Trapezoid, preview, hover, page);
            drawShape(picShapeTrapezoidFlipped, Flowchart.ShapeType.TrapezoidFlipped, preview,
                hover, page);
            drawShape(picShapeCard, Flowchart.ShapeType.Card, preview, hover, page);
            drawShape(picShapeDelay, Flowchart.ShapeType.Delay, preview, hover, page);
            drawShape(picShapeStored, Flowchart.ShapeType.StoredData, preview, hover, page);
            drawShape(picShapeOpen, Flowchart.ShapeType.Open, preview, hover, page);
            drawShape(picShapeClose, Flowchart.ShapeType.Close, preview, hover, page);
            drawShape(picShapeDirect, Flowchart.ShapeType.DirectAccess, preview, hover, page);
            drawShape(picShapeSDLReceive, Flowchart.ShapeType.SDLReceive, preview, hover, page);
            drawShape(picShapeSDLSend, Flowchart.ShapeType.SDLSend, preview, hover, page);
            drawShape(picShapeSDLStart, Flowchart.ShapeType.SDLStart, preview, hover, page);
            drawShape(picShapeSDLRequest, Flowchart.ShapeType.SDLRequest, preview, hover, page);
            drawShape(picShapeArrowDuel, Flowchart.ShapeType.ArrowDuel, preview, hover, page);
            drawShape(picShapeForward, Flowchart.ShapeType.Forward, preview, hover, page);
            drawShape(picShapeHome, Flowchart.ShapeType.Home, preview, hover, page);
            drawShape(picCrayon, Flowchart.ShapeType.Crayon, preview, hover, page);
            drawShape(picShapeChatLeft, Flowchart.ShapeType.ChatLeft, preview, hover, page);
            drawShape(picShapeChatRight, Flowchart.ShapeType.ChatRight, preview, hover, page);
            drawShape(picShapePage, Flowchart.ShapeType.PageFold, preview, hover, page);
            drawShape(picShapePageFlipped, Flowchart.ShapeType.PageFoldFlipped, preview, hover,
                page);
            drawShape(picShapeComment, Flowchart.ShapeType.Comment, preview, hover, page);
            drawShape(picShapeCircle, Flowchart.ShapeType.CircleIcon, preview, hover, page);
            drawShape(picShapeOctagon, Flowchart.ShapeType.Octagon, preview, hover, page);
            drawShape(picShapeFolder, Flowchart.ShapeType.Folder, preview, hover, page);

            // The checkbox shows the descriptive setting of the selected element only, so it
            // changes each time the selection changes.
            chkDescriptive.Checked = ChartStyle[_current].IsDescriptive;

            isWorking = false;
        }

        /// <summary>
        /// Sets the image of the picturebox
        /// </summary>
        /// <param name="pic">reference to the picture box</param>
        /// <param name="name">Type of shape</param>
        /// <param name="shape">Colors of this shape</param>
        /// <param name="minUnitWidth">Minimum unit width(font size)</param>
        /// <param name="maxUnitWidth">Maximum unit width (font size)</param>
        /// <param name="normal">Colors of normal page (background)</param>
        /// <param name="hover">Colors of page while hovering (background)</param>
        private void setImage(PictureBox pic, string name, Flowchart.Style shape, int minUnitWidth,
            int maxUnitWidth, Flowchart.Style normal, Flowchart.Style hover)
        {
            // The selected element's shape is drawn on the hover background; all other elements
            // are drawn on the normal page background.
            var SL = name == _current ? hover : normal;

            // The type comes from the style being edited, so once a new shape is assigned the
            // preview redraws that element with the new shape.
            var type = ChartStyle[name].Type;
            // The label drawn inside the shape is the translated name of the element from the
            // "Name" section, not the raw key.
            var bitmap = MainGraphics.CreateShape(Main.Translation.Get("Name", name), _font,
                minUnitWidth, maxUnitWidth, type, shape, SL);
            // The bitmap is then centered on a background that is highlighted or plain depending
            // on the selection.
            drawPreview(bitmap, pic, name, hover, normal);
        }

        /// <summary>
        /// Sets the image of the picturebox
        /// </summary>
        /// <param name="pic">reference to the picture box</param>
        /// <param name="name">Type of shape</param>
        /// <param name="shape">Colors of this shape</param>
        /// <param name="normal">Colors of normal page (background)</param>
        /// <param name="hover">Colors of page while hovering (background)</param>
        private void setImage(PictureBox pic, string name, Flowchart.Style shape,
            Flowchart.Style normal,
            Flowchart.Style hover)
        {
            // The short overload fixes both unit widths at NeededUnits, so every element preview
            // comes out the same size.
            setImage(pic, name, shape, NeededUnits, NeededUnits, normal, hover);
        }

        private void drawPreview(Bitmap bitmap, PictureBox pic, string name, Flowchart.Style hover,
            Flowchart.Style normal)
        {
            // The name is compared ignoring case. The selected element gets a box filled in the
            // hover style.
            if (ASCII.EqualsNoCase(name, _current))
            {
                pic.Image = MainGraphics.CreateBox(pic.Width, pic.Height, hover);
            }
            else
            {
                // Other elements get a blank bitmap, and the box's BackColor is set to the page
                // fill so that transparent pixels show the page color.
                pic.Image = new Bitmap(pic.Width, pic.Height);
                pic.BackColor = normal.FillColor;
            }

            var g = Graphics.FromImage(pic.Image);
            // Centers the shape bitmap in the box. For example, an 80x30 bitmap in a 96x48 box is
            // drawn at (8, 9).
            g.DrawImage(bitmap, (pic.Image.Width - bitmap.Width) / 2, (pic.Image.Height - bitmap.Height) / 2);
        }

        /// <summary>
        /// Draws only shapes
        /// </summary>
        private void drawShape(PictureBox pic, Flowchart.ShapeType type, Flowchart.Style style,
            Flowchart.Style selected,
            Flowchart.Style normal)
        {
            // The panel highlights the shape that matches the selected element's current type, not
            // the last shape clicked.
            if (ChartStyle[_current].Type == type)
            {
                pic.Image = MainGraphics.CreateBox(pic.Width, pic.Height, selected);
            }
            else
            {
                pic.Image = new Bitmap(pic.Width, pic.Height);
                pic.BackColor = normal.FillColor;
            }

            // Shapes are drawn without text at the fixed unit width, so all panel entries have
            // comparable sizes.
            var bitmap = MainGraphics.CreateShape("", _font, NeededUnits, NeededUnits, type, style,
                normal);

            var g = Graphics.FromImage(pic.Image);
            // Uses the same centering arithmetic as drawPreview.
            g.DrawImage(bitmap, (pic.Image.Width - bitmap.Width) / 2, (pic.Image.Height - bitmap.Height) / 2);
        }

        #endregion

        #region Mouse events

        /// <summary>
        /// Selecting an element only moves the highlight and recolors the shape panel. It does not
        /// edit the style, so neither change flag is set.
        /// </summary>
        private void handleMouseDown(string name)
        {
            _current = name;
            updatePreview();
        }

        /// <summary>
        /// Assigns the clicked shape type to the selected element.
        /// </summary>
        private void handleShapeMouseDown(Flowchart.ShapeType type)
        {
            // Clicking the shape already assigned does nothing, so it does not mark the style
            // changed or redraw.
            if (ChartStyle[_current].Type != type)
            {
                ChartStyle[_current].Type = type;
                // Every shape change also empties ChartStyle.Code, in the same step that marks the
                // style edited in both flags.
                ChartStyle.Code = "";
                _changed = true;
                Changed = true;
                updateTitle();
                updatePreview();
            }
        }

        /// <summary>
        /// Each element handler passes a fixed name, which must be a key that ChartStyle and the
        /// translations accept. picGoHome, for example, selects "Home".
        /// </summary>
        private void picStart_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Start");
        }

        private void picEnd_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("End");
        }

        private void picInput_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Input");
        }

        private void picDeclare_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Declare");
        }

        private void picCall_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Call");
        }

        private void picWhile_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("While");
        }

        private void picOutput_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Output");
        }

        private void picAssign_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Assign");
        }

        private void picIf_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("If");
        }

        private void picFor_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("For");
        }

        private void picDo_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Do");
        }

        private void picForward_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Forward");
        }

        private void picTurn_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Turn");
        }

        private void picWrite_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Write");
        }

        private void picClose_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Close");
        }

        private void picRead_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Read");
        }

        private void picOpen_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Open");
        }

        private void picComment_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Comment");
        }

        private void picBreakpoint_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Breakpoint");
        }

        private void picGoHome_MouseDown(object sender, MouseEventArgs e)
        {
            handleMouseDown("Home");
        }

        /// <summary>
        /// Each shape handler maps its picture box to one ShapeType. Some names differ from their
        /// type: picShapeDirect maps to DirectAccess, picShapeStored to StoredData, picShapePage to
        /// PageFold and picShapeCircle to CircleIcon.
        /// </summary>
        private void picShapeStadium_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Stadium);
        }

        private void picShapeRectangle_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Rectangle);
        }

        private void picShapeStorage_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Storage);
        }

        private void picShapeCall_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Call);
        }

        private void picShapeDiamond_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Diamond);
        }

        private void picShapeHexagon_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Hexagon);
        }

        private void picShapeRhomboid_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Rhomboid);
        }

        private void picShapeRhomboidFlipped_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.RhomboidFlipped);
        }

        private void picShapeTrapezoid_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Trapezoid);
        }

        private void picShapeTrapezoidFlipped_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.TrapezoidFlipped);
        }

        private void picShapeLimit_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Limit);
        }

        private void picShapeLimitFlipped_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.LimitFlipped);
        }

        private void picShapeDisplay_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Display);
        }

        private void picShapeKeyboard_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Keyboard);
        }

        private void picShapeDelay_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Delay);
        }

        private void picShapeSDLSend_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.SDLSend);
        }

        private void picShapeSDLReceive_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.SDLReceive);
        }

        private void picShapeSDLStart_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.SDLStart);
        }

        private void picShapeStopSign_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.StopSign);
        }

        private void picShapeCard_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Card);
        }

        private void picShapeDirect_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.DirectAccess);
        }

        private void picShapeOpen_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Open);
        }

        private void picShapeStored_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.StoredData);
        }

        private void picShapeClose_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Close);
        }

        private void picShapeArrowDuel_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.ArrowDuel);
        }

        private void picShapeForward_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Forward);
        }

        private void picShapeComment_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Comment);
        }

        private void picShapePageFlipped_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.PageFoldFlipped);
        }

        private void picShapeChatRight_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.ChatRight);
        }

        private void picShapeChatLeft_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.ChatLeft);
        }

        private void picShapeHome_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Home);
        }

        private void picShapeFolder_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Folder);
        }

        private void picShapeSquare_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.SquareIcon);
        }

        private void picShapeCircle_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.CircleIcon);
        }

        private void picShapeOctagon_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Octagon);
        }

        private void picShapeSDLRequest_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.SDLRequest);
        }

        private void picShapePage_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.PageFold);
        }

        private void picCrayon_MouseDown(object sender, MouseEventArgs e)
        {
            handleShapeMouseDown(Flowchart.ShapeType.Crayon);
        }

        #endregion

        #region File Actions

        // Create New
        private void btnNew_Click(object sender, EventArgs e)
        {
            // Replaces the style only if there are no unsaved edits or the user agrees to discard
            // them.
            if (askToProceedIfNeeded())
            {
                ChartStyle = new ChartStyle();
                setInitialValues();
                _currentFilePath = "";
                _changed = false;
                // The new style has nothing unsaved, so _changed is cleared. Changed is still set
                // because the style the caller supplied has been replaced.
                Changed = true;
                updatePreview();
                updateTitle();
            }
        }


        /// <summary>
        /// Returns true without asking when there are no unsaved edits. Otherwise it returns true
        /// only if the user answers OK; Cancel stops the action.
        /// </summary>
        private bool askToProceedIfNeeded()
        {
            var proceed = true;
            if (_changed)
            {
                var result = FormsApp.ShowMessage("Save Color Scheme Query",
                    MessageWindow.ButtonMode.OKCancel, MessageWindow.IconMode.Question);
                proceed = result == DialogResult.OK;
            }

            return proceed;
        }

        /// <summary>
        /// Save current file
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            save();
        }

        /// <summary>
        /// Saves to the remembered file. If no file is remembered, it falls back to the Save As
        /// prompt with no suggested name.
        /// </summary>
        private void save()
        {
            if (_currentFilePath == "")
            {
                saveAs("");
            }
            else
            {
                saveTo(_currentFilePath);
            }
        }

        /// <summary>
        /// Save as new path
        /// </summary>
        private void saveAs(string defaultFilePath)
        {
            // The busy section disables the toolbar while the dialog is open.
            isWorking = true;
            FormsApp.PromptFileResult result;
            // Builds a two-entry dialog filter in "label (pattern)|pattern" pairs: chart style
            // files (*.fcht) and all files.
            var filter = Main.Translation.Get("Dialog", "Chart Style Files") + " (*.fcht)|*.fcht|" +
                         Main.Translation.Get("Dialog", "All Files") + " (*.*)|*.*";
            // Only the file name part of the given path is offered as the default. An empty path
            // gives an empty suggestion.
            result = FormsApp.PromptFileSave(this, Main.Translation.Get("Dialog", "Save Chart Style"), filter,
                "fcht", Path.GetFileName(defaultFilePath));

            // If the dialog is cancelled, nothing is written and both flags stay as they were.
            if (result.OK)
            {
                saveTo(result.FileName);
            }

            isWorking = false;
        }

        /// <summary>
        /// Actually save the file to a path
        /// </summary>
        /// <param name="filePath">File path</param>
        private void saveTo(string filePath)
        {
            // On failure, the remembered path and the unsaved asterisk are left unchanged.
            isWorking = true;
            try
            {
                // The path is recorded only after SaveINI returns, so a failed write never makes a
                // later Save target the failed path.
                ChartStyle.SaveINI(filePath);
                _currentFilePath = filePath;
                // Only the unsaved marker is cleared. Changed stays set, so the caller still
                // learns that the style was altered.
                _changed = false;
                updateTitle();
            }
            catch (Exception exception)
            {
                // The exception text is shown to the user and not rethrown, so the editor stays
                // open with its edits.
                FormsApp.ShowMessage("Save Error", "Text", exception.Message,
                    MessageWindow.ButtonMode.OK,
                    MessageWindow.IconMode.Error);
            }

            isWorking = false;
        }

        // Save as prompt
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            // Save As suggests the name of the current file.
            saveAs(_currentFilePath);
        }

        // Open
        private void btnOpen_Click(object sender, EventArgs e)
        {
            open();
        }

        /// <summary>
        /// Asks about unsaved edits before the file dialog, so a refusal skips the dialog entirely.
        /// </summary>
        private void open()
        {
            // The whole open runs in one busy section. Filling the boxes and the checkbox inside
            // open(path) therefore does not count as user edits.
            isWorking = true;
            if (askToProceedIfNeeded())
            {
                FormsApp.PromptFileResult result;
                var filter = Main.Translation.Get("Dialog", "Chart Style Files") + " (*.fcht)|*.fcht|" +
                                Main.Translation.Get("Dialog", "All Files") + " (*.*)|*.*";
                result = FormsApp.PromptFileOpen(this, Main.Translation.Get("Dialog", "Open Chart Style"), filter, "fcht",
                    Path.GetFileName(_currentFilePath));

                if (result.OK)
                {
                    open(result.FileName);
                }
            }

            isWorking = false;
        }

        /// <summary>
        /// Loads a style from a path and makes it the current style, with no unsaved edits.
        /// </summary>
        private void open(string path)
        {
            try
            {
                // Loads into a fresh object first, so a file that fails to load leaves the current
                // ChartStyle and file path untouched.
                var loaded = new ChartStyle();
                loaded.LoadINI(path);
                ChartStyle = loaded;
                setInitialValues();
                _currentFilePath = path;
                // A freshly opened file has no unsaved edits. Changed is set because the caller's
                // style has been replaced.
                _changed = false;
                Changed = true;
                updatePreview();
                updateTitle();
            }
            catch (Exception exception)
            {
                FormsApp.ShowMessage("Open Error", "Text", exception.Message,
                    MessageWindow.ButtonMode.OK,
                    MessageWindow.IconMode.Error);
            }
        }

        #endregion

        #region Inputs

        // Name changed
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Typing writes straight into the style and marks it unsaved. Text set by the code
            // inside a busy section is ignored.
            if (!isWorking)
            {
                ChartStyle.Name = txtName.Text;
                _changed = true;
                Changed = true;
                updateTitle();
            }
        }

        /// <summary>
        /// Update title of the form based on name, unsaved or not
        /// </summary>
        private void updateTitle()
        {
            // For "Blocks.fcht" the title becomes the translated title, " - Blocks", and " *" if
            // there are unsaved edits.
            var filename = Path.GetFileNameWithoutExtension(_currentFilePath);
            // An empty path has no file name, so the translated untitled label is shown in
            // parentheses instead.
            if (filename == "")
            {
                filename = "(" + Main.Translation.Get("Name", "Untitled") + ")";
            }

            var asterisk = _changed ? " *" : "";

            Text = Main.Translation.Get("Chart Style Editor", "Title") + " - " + filename + asterisk;
        }

        private void txtAuthor_TextChanged(object sender, EventArgs e)
        {
            if (!isWorking)
            {
                ChartStyle.Author = txtAuthor.Text;
                _changed = true;
                Changed = true;
                updateTitle();
            }
        }

        private void txtAbout_TextChanged(object sender, EventArgs e)
        {
            if (!isWorking)
            {
                ChartStyle.About = txtAbout.Text;
                _changed = true;
                Changed = true;
                updateTitle();
            }
        }

        private void chkDescriptive_ValueChanged(object sender, EventArgs e)
        {
            // Ignored while updatePreview sets the checkbox from the selected element, so that
            // setting it does not write back into the style.
            if (!isWorking)
            {
                // Toggle the chart style mode
                ChartStyle[_current].Caption = chkDescriptive.Checked ? "Verbose" : "Terse";

                // Marks both flags and then redraws. updatePreview reads IsDescriptive back into
                // the checkbox inside a busy section.
                _changed = true;
                Changed = true;
                updateTitle();
                updatePreview();
            }
        }

        private void btnChooseStyle_Click(object sender, EventArgs e)
        {
            // The selection dialog gets the editor's colors and current style, and its result is
            // used only when it closes with OK.
            var window = new SelectChartStyle();
            window.ColorScheme = ColorScheme;
            window.ChartStyle = ChartStyle;
            window.ShowDialog(this);
            if (window.DialogResult == DialogResult.OK)
            {
                // Builds a new ChartStyle from the one picked. The file path is kept, so a later
                // Save writes the picked style to the file already open.
                ChartStyle = new ChartStyle(window.ChartStyle);
                Changed = true;
                setInitialValues();
                updatePreview();
            }
        }

        /// <summary>
        /// Unlike the TextChanged handlers, these ValueChanged handlers copy the text without
        /// checking isWorking and without marking the style changed or refreshing the title.
        /// </summary>
        private void txtAbout_ValueChanged(object sender, EventArgs e)
        {
            ChartStyle.About = txtAbout.Text;
        }

        private void txtAuthor_ValueChanged(object sender, EventArgs e)
        {
            ChartStyle.Author = txtAuthor.Text;
        }

        private void txtName_ValueChanged(object sender, EventArgs e)
        {
            ChartStyle.Name = txtName.Text;
        }

        #endregion
    }
}
