/*
 * Gives NamedList an Image-typed face, adding and fetching images by index or by name.
 */
using System.Drawing;
using static Flowgorithm.Flowchart;

namespace Flowgorithm {

    public class ImageList : NamedList {
        public int Add(string name, Image value) {
            return base.Add(name, value);
        }

        public Image this[int index] {
            get {
                // The cast throws if a stored value is not an Image; Add here accepts only Images.
                return (Image)base[index];
            }
            set {
                base[index] = value;
            }
        }
        public Image this[string name] {
            get {
                return (Image)base[name];
            }
            set {
                base[name] = value;
            }
        }
        /// <summary>
        /// A new Bitmap is created on every call; nothing is cached.
        /// </summary>
        public override object NotFound(string name) {
            return new Bitmap(1, 1);			// return a dummy bitmap if a name is not found
        }
    }
}
