/*
 * Keeps the console transcript as Message entries in a FiniteBuffer and draws the messages ending
 * at LastLine into a cached bitmap, either as chat bubbles or as plain text. Add appends output,
 * merging consecutive program fragments into one entry until a newline ends it. Drawing starts at
 * the bottom with the message at LastLine and walks back through older messages, moving up by each
 * rendered height until the top edge is passed. Setters only raise redrawImage, and the bitmap is
 * rebuilt when Image is read, using the current size, fonts and styles.
 */
using System;
using System.Drawing;
using static Flowgorithm.Flowchart;
using static Flowgorithm.Vector;

namespace Flowgorithm
{
    internal class ConsoleView {
        private Flowchart.Style styleProgram;
        private Flowchart.Style styleUser;
        private Flowchart.Style styleBreakpoint;
        private Flowchart.Style styleBackground;
		private TextFormat formatChatProgram;
		private TextFormat formatChatUser;
		private TextFormat formatTextOnly;
        /// <summary>
        /// Space left beside a chat bubble on its far side; together with MessagePad, this limits
        /// bubble width to the view width minus 40, for example 360 for a 400-pixel view.
        /// </summary>
        const int FarMargin = 32;
        /// <summary>
        /// Bottom margin under the newest line in plain text mode.
        /// </summary>
        const int NearMargin = 8;
        /// <summary>
        /// Gap between chat bubbles, and between bubbles and the side edges.
        /// </summary>
        const int MessagePad = 8;
        Size size;
        /// <summary>
        /// Buffer index of the newest message drawn at the bottom; Add does not move it, so the
        /// caller sets it through LastLine, and it must be a valid index whenever the buffer is not
        /// empty.
        /// </summary>
        int lastLine;
        /// <summary>
        /// Created with 1000; the draw loops read it by index and cast each item to Message.
        /// </summary>
        private FiniteBuffer buffer;
        /// <summary>
        /// Text drawn for breakpoint entries in place of the entry's own text.
        /// </summary>
        string messageBreakPoint;
        private Font fontChatBubble;
        private Font fontTextOnly;

        bool redrawImage;
        /// <summary>
        /// Null until the first draw with a positive size, so Image returns null before
        /// SetDimensions has been called.
        /// </summary>
        Image bufferImage;

        bool chatBubbles;
        bool showBreakpoints;

        /// <summary>
        /// Starts in chat bubble mode with breakpoints shown, drawing white-on-black messages over
        /// a white background.
        /// </summary>
        public ConsoleView(Stm.Program program) {
            this.buffer = new FiniteBuffer(1000);
            formatChatUser = new TextFormat(true, true);
            formatChatProgram = new TextFormat(true, true);
            formatTextOnly = new TextFormat(false, true);
            chatBubbles = true;
            this.showBreakpoints = true;
            messageBreakPoint = "Breakpoint";
            styleProgram = new Flowchart.Style(Color.White, Color.Black, Color.Black);
            styleUser = new Flowchart.Style(Color.White, Color.Black, Color.Black);
            styleBreakpoint = new Flowchart.Style(Color.White, Color.Black, Color.Black);
            styleBackground = new Flowchart.Style(Color.Black, Color.White, Color.Black);
            redrawImage = true;

            fontChatBubble = new Font(FontFamily.GenericSansSerif, 10);
            fontTextOnly = new Font(FontFamily.GenericMonospace, 10);
        }

        /// <summary>
        /// Assigning an equal font keeps the cached image, while any other font forces a redraw on
        /// the next Image read.
        /// </summary>
        public Font ChatBubbleFont {
            get { return fontChatBubble; }
            set {
                if (!fontChatBubble.Equals(value)) {
                    fontChatBubble = value;
                    redrawImage = true;
                }
            }
        }

        public Font TextOnlyFont {
            get { return fontTextOnly; }
            set {
                if (!fontTextOnly.Equals(value)) {
                    fontTextOnly = value;
                    redrawImage = true;
                }
            }
        }

        /// <summary>
        /// For example, program "Hello" without a newline followed by program " world" with a
        /// newline becomes one entry "Hello world" whose Newline is true; user and breakpoint
        /// entries are never merged and end any merge in progress.
        /// </summary>
        public void Add(Source source, string text, bool newline) {

            Message current = new Message(source, text, newline);
            if (this.buffer.Count == 0) {
                this.buffer.Add(current);
            } else {
                Message old = this.buffer[buffer.Count - 1] as Message;

                //If old item is not a newline and both the current item and the old item are from the program, combine them
                if (!old.Newline && old.Source == Source.Program && current.Source == Source.Program) {
                    // old is the object stored in the buffer, so editing it changes the stored
                    // entry in place and the entry count stays the same.
                    old.Text += current.Text;
                    // The merged entry takes the newest fragment's Newline, so later fragments can
                    // keep joining it only until a newline arrives.
                    old.Newline = current.Newline;
                } else {
                    this.buffer.Add(current);
                }
            }
            redrawImage = true;
        }

        public void Clear() {
            this.buffer.Clear();
            redrawImage = true;
        }

        /// <summary>
        /// Represents a message that will be delivered to the console. It has a source which
        /// represents the location from which the item originated (Program, User or Breakpoint).
        /// </summary>
        public class Message {
            public Source Source;
            public string Text;
            public bool Newline;

            /// <summary>
            /// The two-argument form always marks the message as ending with a newline.
            /// </summary>
            public Message(Source source, string text) {
                this.Source = source;
                this.Text = text;
                this.Newline = true;
            }
            public Message(Source source, string text, bool newline) {
                this.Source = source;
                this.Text = text;
                this.Newline = newline;
            }
            public override string ToString() {
                return Text;
            }
        }

        /// <summary>
        /// Indicates the source of the message
        /// </summary>
        public enum Source {
            User,
            Program,
            Breakpoint
        }

        /// <summary>
        /// Allows user to reference a message item through a numerical index
        /// </summary>
        public Message this[int index] {
            // The as cast yields null for any stored item that is not a Message.
            get {
                return this.buffer[index] as Message;
            }
        }

        //Some getters
        public int Count {
            get { return this.buffer.Count; }
        }

        /// <summary>
        /// In plain text mode, user and program messages look the same, left-aligned 8 pixels in
        /// with fontTextOnly, and breakpoints are centred.
        /// </summary>
        void drawTextMessages() {
            
            //If nonzero dimensions, then proceed to draw
            if (size.Width >= 1 && size.Height >= 1) {
                bufferImage = new Bitmap(size.Width, size.Height);
                int y;
                int timeline;
                Message msg;
                Bitmap txt;
                Graphics g = Graphics.FromImage(bufferImage);
                g.Clear(styleBackground.FillColor);

                if (buffer.Count >= 1) {

                    //Work from last to first
                    timeline = this.lastLine;
                    // Each message moves y up by its own height before it is drawn, so its bottom
                    // sits on the top of the newer message below it.
                    y = size.Height - NearMargin;

                    bool done = false;
                    while (!done && timeline >= 0) {
                        msg = this.buffer[timeline] as Message;
                        switch (msg.Source) {
                            case Source.User:
                                txt = renderText(msg.Text);
                                y -= txt.Height;
                                g.DrawImage(txt, 8, y);
                                txt.Dispose();
                                break;
                            case Source.Program:
                                txt = renderText(msg.Text);
                                y -= txt.Height;
                                g.DrawImage(txt, 8, y);
                                txt.Dispose();
                                break;
                            case Source.Breakpoint:
                                // A hidden breakpoint takes no vertical space.
                                if (this.showBreakpoints) {
                                    txt = renderText(messageBreakPoint);
                                    y -= txt.Height;
                                    g.DrawImage(txt, (size.Width - txt.Width) / 2, y);
                                    txt.Dispose();
                                }
                                break;
                        }
                        // The loop ends after the first message whose top passes the top edge, so
                        // a partly visible message is still drawn and older ones are skipped; for
                        // example, a 300-pixel view with 292 usable pixels and every message 20
                        // pixels high draws 15 messages.
                        done = y < 0;
                        timeline--;
                    }
                }
                g.Dispose();
            }
        }

        /// <summary>
        /// In chat mode, user bubbles align right and program bubbles align left, each MessagePad
        /// from its edge with MessagePad between bubbles; breakpoints are centred across the width.
        /// </summary>
        void drawChatMessages() {
            
            //If nonzero dimensions, then proceed to draw
            if (size.Width >= 1 && size.Height >= 1) {
                bufferImage = new Bitmap(size.Width, size.Height);
                int y;
                int timeline;
                Message msg;
                Bitmap txt;
                Graphics g = Graphics.FromImage(bufferImage);
                g.Clear(styleBackground.FillColor);

                if (buffer.Count >= 1) {

                    //Work from last to first
                    timeline = this.lastLine;
                    // Starts at the full height; the first bubble's MessagePad supplies the bottom
                    // margin.
                    y = size.Height;

                    bool done = false;
                    while (!done && timeline >= 0) {
                        msg = this.buffer[timeline] as Message;
                        switch (msg.Source) {
                            case Source.User:
                                txt = renderUserChat(msg.Text);
                                y -= txt.Height + MessagePad;
                                // For example, a 120-pixel bubble in a 400-pixel view is drawn at
                                // x = 272.
                                g.DrawImage(txt, size.Width - txt.Width - MessagePad, y);
                                txt.Dispose();
                                break;
                            case Source.Program:
                                txt = renderProgramChat(msg.Text);
                                y -= txt.Height + MessagePad;
                                g.DrawImage(txt, MessagePad, y);
                                txt.Dispose();
                                break;
                            case Source.Breakpoint:
                                if (showBreakpoints) {
                                    txt = renderBreakpoint();
                                    y -= txt.Height + MessagePad;
                                    g.DrawImage(txt, (size.Width - txt.Width) / 2, y);
                                    txt.Dispose();
                                }
                                break;
                        }
                        done = y < 0;
                        timeline--;
                    }
                }
                g.Dispose();
            }
        }

        /// <summary>
        /// Bubble width is limited to the view width minus MessagePad and FarMargin, leaving room
        /// on the far side.
        /// </summary>
        Bitmap renderProgramChat(string text) {
            return MainGraphics.CreateChatBubbleLeft(text, Main.TextDirection, fontChatBubble, styleProgram, formatChatProgram, size.Width - MessagePad - FarMargin);
        }

        Bitmap renderUserChat(string text) {
			return MainGraphics.CreateChatBubbleRight(text, Main.TextDirection, fontChatBubble, styleUser, formatChatUser, size.Width - MessagePad - FarMargin);
		}

        /// <summary>
        /// Uses the chat font with the text-only format across the full width, and passes the
        /// background style as well as the breakpoint style.
        /// </summary>
        Bitmap renderBreakpoint() {
            return MainGraphics.CreateChatBreakpoint(messageBreakPoint, Main.TextDirection, fontChatBubble, styleBreakpoint, styleBackground, formatTextOnly, size.Width);
        }

        /// <summary>
        /// Drawn with the background's text and fill colours, so plain text blends into the cleared
        /// background.
        /// </summary>
        Bitmap renderText(string text) {
            return MainGraphics.CreateChatText(text, Main.TextDirection, fontTextOnly, styleBackground.TextColor, styleBackground.FillColor, formatTextOnly, size.Width);
        }

        /// <summary>
        /// Zero or negative sizes are ignored, which keeps the last valid size.
        /// </summary>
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
        /// Scrolling back only needs a new LastLine, because the redraw starts from that entry.
        /// </summary>
        public int LastLine {
            get {
                return lastLine;
            }
            set {
                if (lastLine != value) {
                    redrawImage = true;
                    lastLine = value;
                }
            }
        }

        public Flowchart.Style ProgramStyle {
            get {
                return styleProgram;
            }
            set {
                // Styles are compared with Equals, so assigning an equal style does not force a
                // redraw.
                if (!styleProgram.Equals(value)) {
                    styleProgram = value;
                    redrawImage = true;
                }
            }
        }

        public Flowchart.Style UserStyle {
            get {
                return styleUser;
            }
            set {
                if (!styleUser.Equals(value)) {
                    styleUser = value;
                    redrawImage = true;
                }
            }
        }

        public Flowchart.Style BreakpointStyle {
            get {
                return styleBreakpoint;
            }
            set {
                if (!styleBreakpoint.Equals(value)) {
                    styleBreakpoint = value;
                    redrawImage = true;
                }
            }
        }

        public Flowchart.Style BackgroundStyle {
            get {
                return styleBackground;
            }
            set {
                if (!styleBackground.Equals(value)) {
                    styleBackground = value;
                    redrawImage = true;
                }
            }
        }

        void refresh() {

            //Additional redrawing is needed
            if (redrawImage) {
                // The layout is chosen at draw time, so a ChatBubbles change takes effect on the
                // next Image read.
                if (chatBubbles) {
                    drawChatMessages();
                } else {
                    drawTextMessages();
                }
            }
            // Cleared even when nothing was drawn because the size is still zero.
            redrawImage = false;
        }

        public Image Image {
            get {
                refresh();
                return bufferImage;
            }
        }

        public bool ShowBreakpoints {
            get {
                return showBreakpoints;
            }
            set {
                if (showBreakpoints != value) {
                    showBreakpoints = value;
                    redrawImage = true;
                }
            }
        }

        public bool ChatBubbles {
            get {
                return chatBubbles;
            }
            set {
                if (chatBubbles != value) {
                    chatBubbles = value;
                    this.redrawImage = true;
                }
            }
        }

        /// <summary>
        /// Changes the label of every breakpoint entry at once, since breakpoint entries are drawn
        /// with this text rather than their own.
        /// </summary>
        public string BreakPointText {
            get {
                return this.messageBreakPoint;
            }
            set {
                if (messageBreakPoint != value) {
                    this.messageBreakPoint = value;
                    this.redrawImage = true;
                }
            }
        }

    }
}
