/*
 * Pairs a display label with a ColorScheme; ToString returns the label, so a combo box shows it
 * for the item.
 */
namespace Flowgorithm
{
    internal class ColorSchemeListItem
    {
        public string Label;
        public ColorScheme Scheme;

        public ColorSchemeListItem(string label, ColorScheme scheme)
        {
            Label = label;
            Scheme = scheme;
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
