/*
 * Pairs a display label with a loop direction; ToString returns only the label, so text rendering
 * shows it.
 */
namespace Flowgorithm {

    public class DirectionListItem {
        public string Label;
        public Stm.LoopDirection Direction;

        public DirectionListItem(string label, Stm.LoopDirection direction) {
            Label = label;
            Direction = direction;
        }

        public override string ToString() {
            return Label;
        }
    }
}
