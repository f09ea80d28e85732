/*
 * Stores ChartConfig objects keyed by their Code, can build one straight from INI text, and casts
 * stored entries back through typed indexers.
 */
using Flowchart;
using Flowchart.Page;

namespace Flowgorithm
{
    public class ChartConfigList : NamedList
    {
        /// <summary>
        /// A name that is not found yields the entry at index 0, so the first config added serves
        /// as the fallback style.
        /// </summary>
        public override object NotFound(string name)
        {
            return base[0];
        }

        public int Add(ChartConfig config)
        {
            return Add(config.Code, config);
        }

        public int Add(string iniText)
        {
            return Add(new ChartConfig(iniText));
        }

        public new ChartConfig this[int index]
        {
            get
            {
                return base[index] as ChartConfig;
            }
            set
            {
                base[index] = value;
            }
        }

        public new ChartConfig this[string name]
        {
            get
            {
                return base[name] as ChartConfig;
            }
            set
            {
                base[name] = value;
            }
        }
    }
}
