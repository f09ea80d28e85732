/*
 * Holds one log entry: where it came from, its text, and whether a line break follows it; ToString
 * returns the text alone.
 */
namespace Flowgorithm.Log
{
    public class Item
    {
        public Source Source;
        public string Text;
        public bool Newline;

        public Item(Source source, string text)
        {
            Source = source;
            Text = text;
            // This constructor always ends the entry with a line break.
            Newline = true;
        }

        public Item(Source source, string text, bool newline )
        {
            Source = source;
            Text = text;
            Newline = newline;
        }


        public override string ToString()
        {
            return Text;
        }
    }
}
