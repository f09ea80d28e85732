/*
 * Pairs a display label with a ChartConfig; ToString returns the label, so a combo box shows it
 * for the item.
 */
namespace Flowgorithm
{
    public class ChartConfigListItem
    {
        public string Label;
        public ChartConfig Config;

        public ChartConfigListItem(string label, ChartConfig config)
        {
            Label = label;
            Config = config;
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
