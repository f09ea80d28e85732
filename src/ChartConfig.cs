/*
 * Parses INI-style text into chart settings: a Code string, a list of shapes by name, and caption
 * types with a default. The constructor starts with empty lists and runs Load over the text
 * through a StringReader. Load trims each line, tracks the current section from header lines, and
 * skips lines starting with ';'. It passes each key=value pair to setValue, which routes it by
 * section to Code, CaptionTypes or Shapes. Section names, keys and shape names are compared after
 * ASCII.LCase against lowercase literals.
 */
using System;
using System.IO;

using Flowchart;
using Flowchart.Page;

namespace Flowgorithm
{
    // Wrapper class for chart configuration data
    public class ChartConfig
    {
        /// <summary>
        /// Each entry maps a name from the shapes section to the ShapeType produced by
        /// getShapeType.
        /// </summary>
        public ShapeTypeList Shapes;
        public CaptionTypeList CaptionTypes;
        /// <summary>
        /// Set from the main section's code key; ChartConfigList files each config under this
        /// value.
        /// </summary>
        public string Code;

        public ChartConfig(string iniText)
        {
            Shapes = new ShapeTypeList();
            CaptionTypes = new CaptionTypeList();
            Code = "";
            Load(new StringReader(iniText));
        }

        // Load information from a standard INI file
        public void Load(TextReader reader)
        {
            string line, name, val;
            // Lines before any section header count as main, so a file without headers can still
            // set code and default caption.
            string section = "main";
            // Only the two lists are cleared, so a second Load replaces their entries but keeps
            // Code and Default unless the new text sets them again.
            Shapes.Clear();
            CaptionTypes.Clear();

            line = reader.ReadLine();
            while (line != null)
            {
                line = line.Trim();
                if (line.StartsWith("["))
                {
                    // set the group name
                    section = line.Substring(1, line.Length - 2);
                }
                else if (line.StartsWith(";"))
                {
                    // ignore, this is a comment
                }
                else
                {
                    // process
                    int pos = line.IndexOf('=');
                    // pos >= 1 needs non-empty text before the first '=': lines without '=' (pos
                    // -1), blank lines, and lines starting with '=' (pos 0) are skipped.
                    if (pos >= 1)
                    {
                        name = line.Substring(0, pos).Trim();
                        // Only the first '=' splits, so "a = b=c" gives key "a" and value "b=c".
                        val = line.Substring(pos + 1).Trim();
                        setValue(section, name, val);
                    }
                }
                line = reader.ReadLine();
            }
        }

        // Determines where a specific variable goes
        private void setValue(string name, string key, string val)
        {
            // Unknown sections, and keys in main other than code and default caption, are ignored
            // without error.
            switch (ASCII.LCase(name))
            {
                case "main":
                    switch (ASCII.LCase(key))
                    {
                        case "code":
                            Code = val;
                            break;
                        case "default caption":
                            CaptionTypes.Default = val;
                            break;
                    }
                    break;
                case "shapes":
                    // In shapes the value text is turned into a ShapeType, while in captions it is
                    // stored as given.
                    Shapes.Add(key, getShapeType(val));
                    break;
                case "captions":
                    CaptionTypes.Add(key, val);
                    break;
            }
        }

        // The ShapeType must have name that exactly
        // matches that Shape Type Name
        private ShapeType getShapeType(string name)
        {
            ShapeType newShape;
            switch (ASCII.LCase(name))
            {
                case "label":
                    newShape = ShapeType.Label;
                    break;
                case "terminator":
                    newShape = ShapeType.Terminator;
                    break;
                case "loop limit":
                    newShape = ShapeType.LoopLimit;
                    break;
                case "preparation":
                    newShape = ShapeType.Preparation;
                    break;
                case "decision":
                    newShape = ShapeType.Decision;
                    break;
                case "call":
                    newShape = ShapeType.Call;
                    break;
                case "calculation":
                    newShape = ShapeType.Calculation;
                    break;
                case "internal storage":
                    newShape = ShapeType.InternalStorage;
                    break;
                case "connector":
                    newShape = ShapeType.Connector;
                    break;
                case "io":
                    newShape = ShapeType.IO;
                    break;
                case "io flipped":
                    newShape = ShapeType.IOFlipped;
                    break;
                case "sdl send":
                    newShape = ShapeType.SDLSend;
                    break;
                case "sdl receive":
                    newShape = ShapeType.SDLReceive;
                    break;
                case "sdl start":
                    newShape = ShapeType.SDLStart;
                    break;
                case "display":
                    newShape = ShapeType.Display;
                    break;
                case "keyboard":
                    newShape = ShapeType.Keyboard;
                    break;
                case "comment":
                    newShape = ShapeType.Comment;
                    break;
                case "manual":
                    newShape = ShapeType.Manual;
                    break;
                case "manual flipped":
                    newShape = ShapeType.ManualFlipped;
                    break;
                case "two lines":
                    newShape = ShapeType.TwoLines;
                    break;
                case "delay":
                    newShape = ShapeType.Delay;
                    break;
                case "stop sign":
                    newShape = ShapeType.StopSign;
                    break;
                case "octagon":
                    newShape = ShapeType.Octagon;
                    break;
                // Any unrecognized name, such as a misspelling, becomes Label, the same as "label"
                // itself, so a bad value never raises an error here.
                default:
                    newShape = ShapeType.Label;
                    break;
            }
            return newShape;
        }
    }
}
