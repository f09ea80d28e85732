/*
 * Keeps a bounded list of console output lines and serves as the program's input/output channel
 * onto the editor's console screen. Write splits text into lines and appends them, joining a
 * fragment that has no newline to the next write from the same source. Reads and read-readiness go
 * straight to Editor.ConsoleScreen, after setupWindow has shown it and pointed its Channel here.
 */
using System.Collections;
using Exp;

namespace Flowgorithm {

    public class ScreenItem {
        public WriteSource Source;
        public string Text;
        /// <summary>
        /// False means the line had no newline yet, so the next Write from the same source appends
        /// to Text.
        /// </summary>
        public bool Ended;

        public ScreenItem(WriteSource source, string text) {
            Source = source;
            Text = text;
            Ended = true;
        }

        public ScreenItem(WriteSource source, string text, bool ended) {
            Source = source;
            Text = text;
            Ended = ended;
        }

        public override string ToString() {
            return Text;
        }
    }

    public class ScreenItemList {
        private ArrayList items;
        public int BufferMax;

        public ScreenItemList() {
            items = new ArrayList();
            BufferMax = 1000;
        }

        /// <summary>
        /// Appends, drops the oldest items beyond BufferMax, then returns the new item's index
        /// after trimming: with BufferMax 1000, the 1001st add removes item 0 and returns 999.
        /// </summary>
        public int Add(ScreenItem Item) {
            items.Add(Item);
            if (items.Count > BufferMax)
                items.RemoveRange(0, items.Count - BufferMax);
            return items.Count - 1;
        }

        public int Count {
            get {
                return items.Count;
            }
        }

        public void Clear() {
            items.Clear();
        }

        public ScreenItem this[int index] {
            get {
                return items[index] as ScreenItem;
            }
            set {
                items[index] = value;
            }
        }
    }

    public class ScreenChannel : ScreenItemList, IChannel {
        /// <summary>
        /// Must be set before any channel member runs, since each one dereferences it; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public Editor Editor;

        // Constructor
        public ScreenChannel() {
        }

        public ScreenChannel(Editor Editor) {
            this.Editor = Editor;
        }

        // IChannel Members
        public void Close() {
            // Close and Open act only on a screen that is already open, unlike the read and write
            // members, which call setupWindow first.
            if (Editor.IsConsoleScreenOpen()) {
                Editor.ConsoleScreen.ProgramEnded();
            }
        }

        public void Open() {
            Clear();
            if (Editor.IsConsoleScreenOpen()) {
                Editor.ConsoleScreen.Redraw();
            }
        }

        public bool IsReadReady() {
            setupWindow();
            return Editor.ConsoleScreen.IsReadReady();
        }

        private void addLine(string line, WriteSource source, bool ended) {
            ScreenItem item;
            bool joinToLast = false;

            // Does last add end with a Write?
            if (Count >= 1) {
                item = this[Count - 1];
                // Only an unended line from the same source is continued; output from another
                // source starts a new item, even mid-line.
                joinToLast = (!item.Ended && (item.Source == source));
            }
            if (joinToLast) {
                item = this[Count - 1];
                item.Text += line;
                item.Ended = ended;
            } else {
                Add(new ScreenItem(source, line, ended));
            }
        }

        public void Write(string text, WriteSource source) {
            // Text is split into lines.  Trailing text without a newline is
            // added as an unended item, which the next Write from the same
            // source continues.

            string line = "";
            // Only '\n' splits; '\r' stays in the text. For example, "ab\ncd" adds "ab" ended and
            // "cd" unended, and a later "e\n" from the same source makes "cde" ended.
            for (int i = 0; i < text.Length; i++) {
                if (text[i] == '\n') {
                    addLine(line, source, true);
                    line = "";
                } else {
                    line += text[i].ToString();
                }
            }
            // Text that is empty or ends in a newline leaves no unended piece, but ShowLast is
            // still called.
            if (line.Length >= 1) {
                addLine(line, source, false);
            }

            setupWindow();
            Editor.ConsoleScreen.ShowLast();
        }

        public void StartRead(string Name, BaseType Required) {
            setupWindow();
            Editor.ConsoleScreen.StartRead(Name, Required);
        }

        public Instance Read() {
            setupWindow();
            return Editor.ConsoleScreen.Read();
        }

        public void Continue() {
            Editor.Continue();
        }

        /// <summary>
        /// Runs before every ConsoleScreen access in the read and write members, so the screen
        /// points back at this channel.
        /// </summary>
        private void setupWindow() {
            Editor.ShowConsoleScreen(false);
            Editor.ConsoleScreen.Channel = this;
        }
    }
}
