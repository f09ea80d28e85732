/*
 * Describes one output line: its text, an indent level, and the Stm.IStyled item it came from,
 * which is null for lines made with the parameterless constructor.
 */
using System;

namespace Flowgorithm
{
    public class ColoredLine
    {
        public Stm.IStyled Source;

        public string text;
        public string Text
        {
            get
            {
                return text;
            }

            set
            {
                // Removes line feeds, so a value set through Text holds no line feed; carriage
                // returns are kept.
                text = value.Replace("\n", "");
            }
        }

        public int Indent;

        public ColoredLine()
        {
            Source = null;
            Text = "";
            Indent = 0;
        }

        public ColoredLine(Stm.IStyled Source, int Indent, string Text)
        {
            this.Source = Source;
            this.Text = Text;
            this.Indent = Indent;
        }
    }
}
