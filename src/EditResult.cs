/*
 * Wraps the outcome of editing a statement. A null statement means nothing changed, with an Ok
 * status and not incomplete; otherwise the syntax status and incompleteness are read from the
 * statement.
 */
using static Flowgorithm.Exp;
using static Flowgorithm.Stm;

namespace Flowgorithm {

    public class EditResult {
        public bool Changed;
        public Status.Data Status;
        public bool IsIncomplete;
        public Statement Result;

        public EditResult(Statement result) {
            Result = result;
            if (result == null) {
                Changed = false;
                Status = new Status.Data(Exp.Status.Code.Ok);
                IsIncomplete = false;
            } else {
                Changed = true;
                Status = result.SyntaxStatus;
                IsIncomplete = result.IsIncomplete;
            }
        }
    }
}
