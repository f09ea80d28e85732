/*
 * Records turtle-graphics commands, renders them to bitmaps, and exports the same commands as Logo
 * text or SVG. Add normalizes each command and widens the world bounds if a Draw or Move would
 * leave them. It then rebuilds the stroke bitmap if a flag marks it stale, draws the new step
 * incrementally, and appends or merges the step into a bounded command list. When the list is
 * full, its oldest command is folded into the start position and angle, and its slot is replaced
 * by a Nothing command that replay skips. The Image getters rebuild lazily: first the stroke-only
 * bitmap, by replaying the list, then a copy with the turtle shape drawn on top.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Flowgorithm
{
    /// <summary>
    /// World coordinates have y growing downward, so angle 90 points up on screen and a positive
    /// Turn turns the turtle left (counterclockwise).
    /// </summary>
    class TurtleGraphicsView
    {
      ////////////////////////////////////////////////////////////
      /// Different Actions that can be sent to Turle Graphics ///
      ////////////////////////////////////////////////////////////      

      public enum ActionCode
      {
        /// <summary>
        /// Marks a slot whose command has been absorbed into the start state; run has no case for
        /// it, so it neither draws nor moves when replayed.
        /// </summary>
        Nothing = -1,
        Draw = 1,
        Move = 2,
        Turn = 3,
        Angle = 4,
        Home = 5 
      };

      /// <summary>
      /// Value is a distance for Draw and Move, degrees for Turn and Angle, and unused for Home. A
      /// Command stored in the list can later have its Value changed in place when a following
      /// command is merged into it.
      /// </summary>
      public class Command
      {
        public ActionCode Action;
        public double Value;
        
        public Command(ActionCode action, double value)
        {
          Action = action;
          Value = value;
        }
        /// <summary>
        /// Maps the name case-insensitively and accepts "head" as an alias for Angle. Any
        /// unrecognized name becomes Draw, and a null name throws when ToLower is called.
        /// </summary>
        public Command(string action, double value)
        {
          switch (action.ToLower())
          {
            case "turn":
              Action = ActionCode.Turn;
              break;
            case "angle":
            case "head":
              Action = ActionCode.Angle;
              break;
            case "home":
              Action = ActionCode.Home;
              break;
            case "move":
              Action = ActionCode.Move;
              break;
            case "draw":
              Action = ActionCode.Draw;
              break;
            default:
              Action = ActionCode.Draw;
              break;
          }
          Value = value;
        }

        public override string ToString()
        {
          return Action.ToString() + " " + Value.ToString();
        }
      }

        /////////////////////////
        /// Private variables ///
        /////////////////////////
        
        // Turtle Current angle and position
        private double angle;
        /// <summary>
        /// Every run call moves these, including full replays and the turtle-shape drawing, so code
        /// that draws temporarily must save and restore them.
        /// </summary>
        private Coordinates position;
        
        // Turtle start angle and positon
        // as sent to list may be changed
        // so keeping track of original
        // values is required
        private Coordinates startPosition;
        /// <summary>
        /// Absorbed commands update these, and every full replay and the SVG export start from
        /// them.
        /// </summary>
        private double startAngle;
        
        // Saving images
        private double left;
        /// <summary>
        /// Together with left, top and bottom, this is the world-space bounding box plus margin;
        /// top holds the smallest y because y grows downward. Only updateMaxMin widens it, and
        /// Clear resets it.
        /// </summary>
        private double right;
        private double top;
        private double bottom;
        private int imgOffsetX;
        private int imgOffsetY;
        /// <summary>
        /// scale and the two offsets map world units to pixels; setScaleValues recomputes them from
        /// the bounds and the image size.
        /// </summary>
        private double scale;
        private int turtleSize;

        /// <summary>
        /// imgWithTurtle is a clone of imgBlank with the turtle drawn on it, so it must be
        /// regenerated whenever imgBlank changes.
        /// </summary>
        private Bitmap imgWithTurtle;
        private Bitmap imgBlank;

        // list of actions
        private FiniteBuffer list;

        // The size of the image
        private Size size;
        private Color lineColor;
        private Color turtleColor;
        private Color backColor;
        private double penWidth;
        private Pen linePen;
        private Pen turtlePen;

        // Refresh image
        private bool redrawBlankImage;
        /// <summary>
        /// Anything that changes colours, size or bounds sets both flags, because the turtle image
        /// is derived from the blank one.
        /// </summary>
        private bool redrawTurtleImage;

      ///////////////////////
      /// Public Interace ///
      ///////////////////////         

        // Constants for image fence
        private const int FenceMin = -1000000;
        /// <summary>
        /// calcForward clamps each coordinate to this range, so a very long Draw or Move ends at
        /// the edge of this square instead of beyond it.
        /// </summary>
        private const int FenceMax =  1000000;

        public TurtleGraphicsView()
        {
          list = new FiniteBuffer(1000);
          size = new Size(320,240);
          imgWithTurtle = new Bitmap(1,1);
          imgBlank =  new Bitmap(1,1);
          lineColor = Color.White;
          turtleColor = Color.LightGreen;
          backColor = Color.DarkBlue;
          penWidth = 2;
          linePen = new Pen(lineColor, (float)penWidth);
          turtlePen = new Pen(turtleColor, (float)penWidth);
          turtleSize = 20;
          // Clear must run after list is created, because it clears the list; it also sets the
          // initial bounds, scale and start state.
          Clear();
        }

        /// <summary>
        /// Set the buffer size. 
        /// </summary>
        /// <param name="size">Must be between 10 and 100000. Otherwise, a value of 8000 is used.</param>
        public void SetBufferSize(int size)
        {
          if (size < 10 || size > 100000)
          {
            size = 8000;
          }
          // A new empty buffer replaces the old one, so stored commands are dropped, while bounds,
          // position and images are left as they are.
          list = new FiniteBuffer(size);
        }

        /// <summary>
        /// Resets the bounds to x -160..160 and y -120..120, puts the turtle at the origin facing
        /// 90, and empties the list. The images are rebuilt on next access because both flags are
        /// set.
        /// </summary>
        public void Clear()
        {
          left = -160;
          right =  160;
          top  = -120;
          bottom = 120;
          imgOffsetX = 0;
          imgOffsetY = 0;
          scale = 1;
          setScaleValues();
          startAngle = 90;
          startPosition = new Coordinates(0,0);
          angle = 90;
          position = new Coordinates(0, 0);
          redrawBlankImage = true;
          redrawTurtleImage = true;
          list.Clear();
        }

        public double CurrentX 
        { 
          get { return position.X; }
        }

        public double CurrentY 
        { 
          get { return position.Y; }
        }

        public Color LineColor
        {
          set 
          { 
            if (lineColor != value)
            {
              lineColor = value;
              // The pen is replaced rather than modified; strokes already drawn keep the old
              // colour until the flagged replay redraws them all.
              linePen = new Pen(lineColor, (float)penWidth);
              redrawBlankImage = true;
              redrawTurtleImage = true;
            }
          }
          get { return lineColor; }
        }

        public Color TurtleColor
        {
          set 
          { 
            if (turtleColor != value)
            {
              turtleColor = value;
              turtlePen = new Pen(turtleColor, (int)(penWidth * 1.5));
              redrawBlankImage = true;
              redrawTurtleImage = true;
            }
          }
          get { return turtleColor; }
        }

        public double PenSize
        {
          set 
          { 
              // Unlike the colour setters, this marks both images stale even if the width is
              // unchanged; the turtle pen is 1.5 times the line width.
              penWidth = value;
              linePen = new Pen(lineColor, (float)penWidth);
              turtlePen = new Pen(turtleColor, (float)(penWidth * 1.5));
              redrawBlankImage = true;
              redrawTurtleImage = true;
          }
          get { return penWidth; }
        }

        public Color BackColor
        {
          set
          { 
            if (backColor != value)
            {
              backColor = value;
              redrawBlankImage = true;
              redrawTurtleImage = true;
            }
          }
          get { return backColor; }
        }

        private Graphics getGraphics(Image image)
        {
          Graphics g = Graphics.FromImage(image);
          // Every drawing goes through this, so both replayed strokes and the turtle outline are
          // anti-aliased.
          g.SmoothingMode = SmoothingMode.AntiAlias;
          return g;
        }

        private double calcTurn(double angle, double delta)
        {
          double newAngle;
          // C# % keeps the sign of the dividend, so negative results are shifted up by 360. For
          // example, 90 + -150 = -60 becomes 300, and 350 + 20 = 370 becomes 10.
          newAngle = (angle + delta) % 360;
          if (newAngle < 0) newAngle += 360;
          return newAngle;
        }

        private Coordinates calcForward(Coordinates current, double degrees, double distance)
        {
          double x, y;
          double radians = degrees*Math.PI / 180.0; 
          x = current.X + Math.Cos(radians) * distance;
          // y is subtracted because image y grows downward; from (0,0) at 90 degrees, a distance
          // of 10 gives (0, -10), straight up on screen.
          y = current.Y - Math.Sin(radians) * distance;

          // enforce image fence
          if (x > FenceMax)
          {
            x = FenceMax;
          }
          else if (x < FenceMin)
          {
            x = FenceMin;
          }
          if (y > FenceMax)
          {
            y = FenceMax;
          }
          else if (y < FenceMin)
          {
            y = FenceMin;
          }
          
          return new Coordinates(x, y);
        }

        private void refreshBlankImage()
        {
          if (redrawBlankImage)
          {
            // draw replays the whole list, which resets position and angle to the start and walks
            // them back to the current state.
            draw();
            redrawBlankImage = false;
          }
        }

        private void refreshTurtleImage()
        {
          // Requires imgBlank to be current, because the turtle image starts as its clone.
          if (redrawTurtleImage)
          {
            generateTurtleImage();
            redrawTurtleImage = false;
          }
        }

        /// <param name="width">Value must be at least 1. If less than 1, it is ignored.</param>
        /// <param name="height">Value must be at least 1. If less than 1, it is ignored.</param>
        public void SetDimensions(int width, int height)
        {
          // Only a real size change triggers a rescale and rebuild; the world bounds stay the
          // same, so the drawing is refitted to the new pixel size.
          if (width >= 1 && height >= 1)
          {
            if (size.Width != width || size.Height != height)
            {
              redrawBlankImage = true;
              redrawTurtleImage = true;
              size = new Size(width, height);
              setScaleValues();
            }
          }
        }

        // Procedure for redefinging scale, also taking into account of borders
        private void setScaleValues()
        {
          const int Border = 16;
          // The smaller axis scale is used so the bounds fit with a 16-pixel border, and the
          // offsets centre the result. For 320x240 with default bounds, the ranges are 321 and
          // 241, so xScale = 288/321 ≈ 0.897 and yScale = 208/241 ≈ 0.863. That gives scale ≈
          // 0.863, imgOffsetX = (320 - 277.05)/2 → 21 and imgOffsetY = 16.
          double xRange = (right - left + 1);
          double yRange = (bottom - top + 1);
          double xScale = (size.Width - 2*Border) / xRange;
          double yScale = (size.Height - 2*Border) / yRange;
          if (xScale < yScale)
          {
            scale = xScale;
          }
          else
          {
            scale = yScale;
          }
          // calculate offsets
          imgOffsetX = (int)((size.Width - xRange * scale) / 2);
          imgOffsetY = (int)((size.Height - yRange * scale) / 2);
        }

        private void drawLineToScale(Graphics g, Pen pen, Coordinates unscaledFrom, Coordinates unscaledDest)
        {
          Coordinates pointFrom = CoordToScale(unscaledFrom);
          Coordinates pointDest = CoordToScale(unscaledDest);
          g.DrawLine(pen,(float)pointFrom.X,(float)pointFrom.Y,(float)pointDest.X,(float)pointDest.Y);
        }

        private Coordinates CoordToScale(Coordinates unscaled)
        {
          double ux, uy, sx, sy;
          // Shifts by the top-left world bound, scales, then adds the centring offset; with the
          // defaults above, the origin maps to about (159.1, 119.6).
          ux = (unscaled.X - left) * scale;
          uy = (unscaled.Y - top) * scale;
          sx = (double)imgOffsetX + ux;
          sy = (double)imgOffsetY + uy;
          return new Coordinates(sx,sy);
        }

        public void Add(string action, double value)
        {
          // Names are mapped by the Command string constructor, so unknown names are treated as
          // Draw.
          Add(new Command(action, value));
        }

        public void Add(Command cmd)
        {
          Coordinates point;
          // Order matters. Bounds are widened first, so that after a change refreshBlankImage
          // replays the list at the new scale before the new step is drawn. The step is drawn with
          // run before it is stored, so that replay never draws it twice.
          switch (cmd.Action)
          {
            case ActionCode.Draw:
            case ActionCode.Move:
              // This endpoint is only used to test the bounds; run computes it again when drawing.
              point = calcForward(position, angle, cmd.Value);
              updateMaxMin(point);
              break;
            default:
              break;
          }
          // When the list is full, the oldest command is folded into the start state before the
          // new one is stored or merged.
          if (list.Count == list.Capacity) absorbFirst();
          refreshBlankImage();
          run(cmd);
          // The caller's Command object may be kept in the list and changed by later merges.
          addOrMerge(cmd);
          redrawTurtleImage = true;
        }

        private void absorbFirst()
        {
          // Applies the oldest command to startPosition and startAngle with the same geometry that
          // run uses, so replaying from the new start still reaches the same state. A Nothing
          // command matches no case and leaves the start unchanged.
          Command first = list[0] as Command;
          switch (first.Action)
          {
            case ActionCode.Turn:
              startAngle = calcTurn(startAngle, first.Value);
              break;
            case ActionCode.Angle:
              startAngle = first.Value;
              break;
            case ActionCode.Draw:
            case ActionCode.Move:
              startPosition = calcForward(startPosition, startAngle, first.Value);
              break;
            case ActionCode.Home:
              startPosition = new Coordinates(0,0);
              startAngle = 90;
              break;
          }
          // The slot is overwritten with a Nothing command rather than removed here.
          list[0] = new Command(ActionCode.Nothing, 0);
        }

        private void addOrMerge(Command cmd)
        {
          if (list.Count == 0)
          {
            list.Add(cmd);
            return;
          }
          Command last = list[list.Count - 1] as Command;

          // Consecutive commands of the same kind are combined to save list slots.
          if (last.Action == cmd.Action)
          {
            switch (cmd.Action)
            {
              case ActionCode.Draw:
                // Draws merge only when their signs match: 10 then 5 becomes 15, but 10 then -5
                // stays as two commands, since a merged 5 would lose the part drawn back over.
                // Math.Sign(0) is 0, so a zero draw never merges with a nonzero one.
                if (Math.Sign(last.Value) == Math.Sign(cmd.Value))
                {
                  last.Value = last.Value + cmd.Value;
                  return;
                }
                else
                {
                  list.Add(cmd);
                  return;
                }
              case ActionCode.Move:
              // Moves draw nothing and turns add up, so summing keeps the same final state; the
              // summed turn is not normalized, so 200 + 200 is stored as 400.
              case ActionCode.Turn:
                last.Value = last.Value + cmd.Value;
                return;
              case ActionCode.Angle:
                // Only the last absolute heading matters.
                last.Value = cmd.Value;
                return;
              case ActionCode.Home:
                // A repeated Home changes nothing, so it is dropped.
                return;
            }
          }
          else
          {
            list.Add(cmd);
            return;
          }
        }

        private void updateMaxMin(Coordinates point)
        {
          // Each bound the point passes is pushed 32 units beyond it; for example, x = 200 with
          // right = 160 gives right = 232. Any change rescales and marks both images stale.
          bool changed = false;
          if (point.X < left)
          {
            left = point.X - 32;
            changed = true;
          }
          if (point.X > right)
          {
            right = point.X + 32;
            changed = true;
          }
          if (point.Y < top)
          {
            top = point.Y - 32;
            changed = true;
          }
          if (point.Y > bottom)
          {
            bottom = point.Y + 32;
            changed = true;
          }
          if (changed)
          {
            redrawBlankImage = true;
            redrawTurtleImage = true;
            setScaleValues();
          }
        }

        public Image Image
        {
          get
          {
            // Figure out if refresh is needed.
            refreshBlankImage();
            // Must follow refreshBlankImage, because the turtle image is cloned from the blank
            // image.
            refreshTurtleImage();
            return imgWithTurtle;
          }
        }

        public Image ImageNoTurtle
        {
          get
          {
            refreshBlankImage();
            return imgBlank;
          }
        }

        private void generateTurtleImage()
        {          
          // The outline is drawn with the same run used for strokes, which moves position and
          // angle, so both are saved here and restored at the end.
          Coordinates storedPosition;
          double storedAngle;
          storedAngle = angle;
          storedPosition = position;
          imgWithTurtle = (Bitmap)imgBlank.Clone();
          Graphics g = getGraphics(imgWithTurtle);

          // define turtle size

          double  srt2over4 = Math.Sqrt(5) / 4;
          // wsize is 20 × √5 / 4 ≈ 11.18 world units; because the shape is in world units, the
          // turtle scales with the drawing.
          double wsize = (double)turtleSize * srt2over4;
          double fsize = (double)turtleSize;

          // From heading h, the four segments run along h+120, h-30, h-150 and h+60 (mod 360).
          // This traces an arrow-like outline whose tip lies along h, and the extra unit on the
          // last segment brings it back near the start.
          run(g, turtlePen, ActionCode.Turn, 120);
          run(g, turtlePen, ActionCode.Draw, wsize);
          run(g, turtlePen, ActionCode.Turn, -150);
          run(g, turtlePen, ActionCode.Draw, fsize);
          run(g, turtlePen, ActionCode.Turn, -120);
          run(g, turtlePen, ActionCode.Draw, fsize);
          run(g, turtlePen, ActionCode.Turn, -150);
          run(g, turtlePen, ActionCode.Draw, wsize+1);
          position = storedPosition;
          angle = storedAngle;
        }

        private void draw()
        {
          // A fresh bitmap at the current size is created on every rebuild, so a size change needs
          // no separate resize step.
          imgBlank = new System.Drawing.Bitmap(size.Width, size.Height);
          Graphics g = getGraphics(imgBlank);
          draw(g);
        }

        private void draw(Graphics g)
        {
          g.Clear(backColor);          
          // Replay starts from the start state, not the current one, and ends with position and
          // angle where the turtle currently is.
          angle = startAngle;
          position = startPosition;
          int i;
          for (i = 0; i < list.Count; i++)
          {
            run(g, list[i] as Command);
          }
          // The turtle copy is now out of date.
          redrawTurtleImage = true;
        }

        private void run(Graphics g, Command command)
        {
          run(g, linePen, command.Action, command.Value);
        }

        private void run(Command command)
        {
          // Draws straight onto the existing blank bitmap, so the step appears without a full
          // replay; Add refreshes imgBlank first so this bitmap is current.
          Graphics g = getGraphics(imgBlank);
          run(g, linePen, command.Action, command.Value);
        }

        private void run(Graphics g, Pen pen, ActionCode action, double value)
        {
          Coordinates next;
          switch (action)
          {
            case ActionCode.Draw:
              next = calcForward(position, angle, value);
              drawLineToScale(g, pen, position, next);
              position = next;
              break;
            case ActionCode.Move:
              position = calcForward(position, angle, value);
              break;
            case ActionCode.Turn:
              angle = calcTurn(angle, value);
              break;
            case ActionCode.Angle:
              // Angle is absolute; calcTurn with a zero delta only normalizes it, so -90 becomes
              // 270 and 450 becomes 90.
              angle = calcTurn(value, 0);
              break;
            case ActionCode.Home:
              position = new Coordinates(0, 0);
              angle = 90;
              break;
          }

        }

        public void Refresh()
        {
          // Rebuilds the blank image unconditionally; draw flags the turtle image for rebuilding.
          draw();
        }

        // generate Logo-code:
        public string GenerateLogo()
        {
          StringBuilder code = new StringBuilder();
          Command cmd;
          // Tracks the pen so that "pd" or "pu" is written only when it changes between Draw and
          // Move.
          bool PenDown = true;

          for (int i = 0; i < list.Count; i++)
            {
              cmd = list[i] as Command;
              switch (cmd.Action)
              {
              case ActionCode.Draw:
                if (!PenDown)
                {              
                  code.Append("pd ");
                  PenDown = true;
                }
                // Values are written with plain ToString, unlike the SVG export, which uses num.
                code.Append("fd "+cmd.Value.ToString());
                  break;
                case ActionCode.Move:
                if (PenDown)
                {              
                  code.Append("pu ");
                  PenDown = false;
                }
                code.Append("fd "+cmd.Value.ToString());
                  break;
                // A turn of exactly 0 is written as "rt 0".
                case ActionCode.Turn:
                  // A positive turn raises the angle, which turns left on screen, so it becomes
                  // "lt".
                  if (cmd.Value > 0)
                  {
                  code.Append("lt " + cmd.Value.ToString());
                  }
                  else
                  {
                  code.Append("rt " + Math.Abs(cmd.Value).ToString());
                  }                  
                  break;
                case ActionCode.Angle:
                  code.Append("seth " + cmd.Value.ToString());
                  break;
                case ActionCode.Home:
                  code.Append("home");
                  break;
              }
              // Commands are separated by spaces, with a newline after every tenth one; an empty
              // list gives an empty string.
              if (i%10==9)
              {
                code.Append("\n");
              }
              else
              {
                code.Append(" ");
              }
            }
          
          return code.ToString();            
        }

        private string num(double value)
        {
          // Uses en-US formatting so the decimal point is a period, with at most three decimals
          // and no trailing zeros: 12.34567 gives "12.346" and 5.0 gives "5".
          System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
          return value.ToString("0.###",ci);
        }

        private string toHex(Color color)
        {
          // Writes #RRGGBB in upper-case hex and drops alpha; Color.White gives "#FFFFFF".
          return "#"+color.R.ToString("X2")+color.G.ToString("X2")+color.B.ToString("X2");
        }

        // generate SVG
        public string GenerateSVG(Color line,Color background)
        {
          StringBuilder code = new StringBuilder();

          StringBuilder script = new StringBuilder();

          bool penDown;
          Command cmd;
          Coordinates pos;
          // Replays the list from the start state on local copies, so the turtle's own position
          // and angle are untouched; coordinates are world units, not pixels.
          double ang = startAngle;
          pos = new Coordinates(startPosition.X, startPosition.Y);
          double minx = pos.X;
          double maxx = pos.X;
          double miny = pos.Y;
          double maxy = pos.Y;
          // penDown true here means the next Draw must first start a new subpath with M. It starts
          // true and is set again by Move and Home, while turns keep the current polyline going.
          penDown = true;

          for (int i = 0; i < list.Count; i++)
          {
            cmd = list[i] as Command;
            switch (cmd.Action)
            {
              case ActionCode.Draw:
                if (penDown)
                {
                  script.Append(" M " + num(pos.X) + " " + num(pos.Y));
                  penDown = false;
                }
                pos = calcForward(pos, ang, cmd.Value);
                script.Append(" L " + num(pos.X) + " " + num(pos.Y));
                break;
              case ActionCode.Move:
                pos = calcForward(pos, ang, cmd.Value);
                penDown = true;
                break;
              case ActionCode.Turn:
                ang = calcTurn(ang, cmd.Value);
                break;
              case ActionCode.Angle:
                ang = calcTurn(cmd.Value, 0);
                break;
              case ActionCode.Home:
                pos = new Coordinates(0, 0);
                ang = 90;
                penDown = true;
                break;
            }
            // Positions after a Move count too, so pen-up travel also enlarges the picture.
            if (pos.X < minx) minx = pos.X;
            if (pos.X > maxx) maxx = pos.X;
            if (pos.Y < miny) miny = pos.Y;
            if (pos.Y > maxy) maxy = pos.Y;
          }

          // calculate total size
          double width = maxx - minx + 20;
          double height = maxy - miny + 20;

          code.Append("<svg width=\""+num(width)+"\" height=\""+num(height)+"\" xmlns=\"http://www.w3.org/2000/svg\">\n");
          code.Append("   <rect\n");
          code.Append("      x = \"0\"\n");
          code.Append("      y = \"0\"\n");
          code.Append("      width = \""+num(width)+"\"\n");
          code.Append("      height = \""+num(height)+"\"\n");
          code.Append("      fill = \""+toHex(background)+"\"/>\n");
          code.Append("   <path\n");
          code.Append("      stroke = \""+toHex(line)+"\"\n");
          // The stroke width is fixed at 1 regardless of PenSize.
          code.Append("      stroke-width = \"1\"\n");
          code.Append("      fill = \"none\"\n");
          code.Append("      transform = \"translate(" + num(-minx + 10) + " " + num(-miny + 10) + ")\"\n");
          code.Append("      d = \""+script.ToString().Trim()+"\"/>\n");
          code.Append("</svg>\n");

          return code.ToString();
        }


      /////////////////////
      /// Private types ///
      /////////////////////

      private class Coordinates
      {
        /// <summary>
        /// No shown method changes X or Y after construction; positions are replaced by new
        /// instances rather than modified.
        /// </summary>
        public double X;
        public double Y;
        public Coordinates(double x, double y)
        {
          X = x;
          Y = y;
        }
      }

    }

}
