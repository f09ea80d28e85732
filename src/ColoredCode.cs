/*
 * Keeps an ordered sequence of ColoredLine items in an untyped ArrayList; callers append with Add,
 * read them back by index, and empty the list with Clear.
 */
using System.Collections;

namespace Flowgorithm
{
    public class ColoredCode
    {
        private ArrayList lines;

        public ColoredCode()
        {
            lines = new ArrayList();
        }

        public ColoredLine this[int index]
        {
            get
            {
                // The cast holds because Add is the only way items enter the private list, so
                // every element is a ColoredLine.
                return (ColoredLine)lines[index];
            }
        }

        public int Count
        {
            get
            {
                return lines.Count;
            }
        }

        public ColoredLine Last
        {
            get
            {
                // An empty list gives null here instead of an index exception.
                if (lines.Count == 0)
                    return null;
                else
                    return (ColoredLine)lines[lines.Count - 1];
            }
        }

        public void Add(ColoredLine Line)
        {
            lines.Add(Line);
        }

        public void Clear()
        {
            lines.Clear();
        }
    }
}
