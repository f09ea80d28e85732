/*
 * Two item wrappers, each pairing a label with a value, a ColorScheme or a ChartStyle.
 */
namespace Flowgorithm {
    internal class ColorSchemeDropdownItem {
        public string Label;
        public ColorScheme Scheme;

        public ColorSchemeDropdownItem(string label, ColorScheme scheme) {
            Label = label;
            Scheme = scheme;
        }

        /// <summary>
        /// Only the label becomes the item's text, so the scheme rides along unseen for whoever
        /// reads the selected item.
        /// </summary>
        public override string ToString() {
            return Label;
        }
    }

    internal class ChartStyleDropdownItem {
        public string Label;
        public ChartStyle Config;

        public ChartStyleDropdownItem(string label, ChartStyle config) {
            Label = label;
            Config = config;
        }

        public override string ToString() {
            return Label;
        }
    }
}
