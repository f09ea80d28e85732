/*
 * Typed ArrayList wrapper, so callers read and add GenerateExp items without casting.
 */
namespace Flowgorithm
{
    class GenerateExpList : System.Collections.ArrayList
    {
        public new GenerateExp this[int index]
        {
            // Items that are not GenerateExp, added through base methods, read back as null.
            get { return base[index] as GenerateExp; }
            set { base[index] = value; }
        }

        public int Add(GenerateExp item)
        {
            return base.Add(item);
        }
    }
}
