/*
 * Keeps color schemes in a list keyed by each scheme's Code, with typed indexers, the first entry
 * as the fallback for unknown names, and trimming of surplus entries from the front.
 */
using static Flowgorithm.Flowchart;

namespace Flowgorithm
{
    class ColorSchemeList : NamedList
    {
        public override object NotFound(string name)
        {
            return base[0];
        }
        public int Add(ColorScheme scheme)
        {
            return Add(scheme.Code, scheme);
        }
        public void RemoveFromTopIfOver(int limit)
        {
            // Removes the surplus from index 0 onward. For example, with 12 entries and a limit of
            // 10, indexes 0 and 1 go. A limit at or above Count leaves the list unchanged.
            if (limit < Count)
                RemoveRange(0, Count - limit);
        }
        public new ColorScheme this[int index]
        {
            get
            {
                // The as cast yields null when the stored entry is not a ColorScheme.
                return base[index] as ColorScheme;
            }
            set
            {
                base[index] = value;
            }
        }
        public new ColorScheme this[string name]
        {
            get
            {
                return base[name] as ColorScheme;
            }
            set
            {
                base[name] = value;
            }
        }
    }
}
