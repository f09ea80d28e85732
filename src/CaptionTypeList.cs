/*
 * Holds caption type strings by name and returns Default from its NotFound override; ChartConfig
 * fills the entries from the captions section and Default from the main section's default caption
 * key.
 */
namespace Flowgorithm
{
    public class CaptionTypeList : Flowchart.NamedList
    {
        public string Default;

        public override object NotFound(string name)
        {
            return Default;
        }

        public int Add(string name, string type)
        {
            return base.Add(name, type);
        }

        /// <summary>
        /// Reads cast the stored object with as, so an entry that is not a string reads as null.
        /// </summary>
        public new string this[int index]
        {
            get
            {
                return base[index] as string;
            }
            set
            {
                base[index] = value;
            }
        }

        public new string this[string name]
        {
            get
            {
                return base[name] as string;
            }
            set
            {
                base[name] = value;
            }
        }
    }
}
