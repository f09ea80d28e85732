/*
 * Generates C++ source text from a program model, overriding the base generator's block-producing
 * methods so that every brace sits on its own line at the indent of the statement that owns it.
 * Each override writes a header line and an opening brace, calls CreateBlock one level deeper for
 * the nested statements, then writes the closing line. Statements the model flags as incomplete
 * get the same shape with the surrounding lines prefixed by "//". Lines accumulate through the
 * inherited Add calls, so the call order is the output order, and CreateEnd appends helper
 * functions after the rest.
 */
using Stm;
using System;
using System.Windows.Forms;

namespace Flowgorithm {
    public class GeneratorCPPAligned : GeneratorCPP {
        public GeneratorCPPAligned(Stm.Program program) : base(program) { }

        /// <summary>
        /// The random seed is emitted only when GlobalUsage.Random is set, and before the body, so
        /// every rand call in main runs after seeding; localUsage is not consulted here.
        /// </summary>
        public override void CreateMain(NameMapList mapping, Function function, CodeUsage localUsage) {
            Add(function, 0, "int main()");
            Add(function, 0, "{");
            if (GlobalUsage.Random) {
                Add(1, "srand(time(0));   //Seed random number generator");
                Add(1, "");
            }
            CreateBlock(mapping, 1, function.Body);
            Add(function, 0, "}");
        }

        /// <summary>
        /// A returning function emits its body first and then returns the variable mapped from
        /// function.ReturnVariable. Its result is therefore whatever that variable holds when the
        /// body finishes. Void functions get no return line.
        /// </summary>
        public override void CreateFunction(NameMapList mapping, Function function, CodeUsage localUsage) {
            if (function.ReturnType == Exp.BaseType.None) {
                Add(function, 0, "void " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
                Add(function, 0, "{");
                CreateBlock(mapping, 1, function.Body);
                Add(function, 0, "}");
            } else {
                Add(function, 0, getTypeName(function.ReturnType) + " " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
                Add(function, 0, "{");
                CreateBlock(mapping, 1, function.Body);
                Add(1, "");
                Add(function, 1, "return " + mapping[function.ReturnVariable].NewName + ";");
                Add(function, 0, "}");
            }

        }

        /// <summary>
        /// For an incomplete loop, only the do, brace and while lines are commented out. The body
        /// still goes through CreateBlock, and the condition is still passed through GetExp.
        /// </summary>
        public override void CreateDo(NameMapList Mapping, int Indent, DoLoop item) {
            if (item.IsIncomplete()) {
                Add(item, Indent, "// do");
                Add(item, Indent, "// {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// } while (" + GetExp(Mapping, item.Condition).Text+ ");");
            } else {
                Add(item, Indent, "do");
                Add(item, Indent, "{");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "} while (" + GetExp(Mapping, item.Condition).Text + ");");
            }
        }
        public override void CreateFor(NameMapList Mapping, int Indent, ForLoop item) {
            // The loop variable is looked up before the incomplete check, so the mapping is
            // consulted even when no header uses it.
            NameMap variableName = Mapping[item.Variable];
            if (item.IsIncomplete()) {
                Add(item, Indent, "// for (;;)");
                Add(item, Indent, "// {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// }");
            } else {
                switch (item.Direction) {
                    // Increasing loops test with <= and add the step, so the end value is
                    // inclusive: start 1, end 5, step 2 runs with 1, 3, 5.
                    case LoopDirection.Increasing:
                        Add(item, Indent, "for (" + variableName.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; "
                                + variableName.NewName + " <= " + GetExp(Mapping, item.EndExpression).Text + " ; "
                                + variableName.NewName + " += " + GetExp(Mapping, item.StepExpression).Text + ")");
                        break;
                    // Decreasing loops test with >= and subtract the step, so the step is written
                    // as a positive amount: start 10, end 1, step 3 runs with 10, 7, 4, 1.
                    case LoopDirection.Decreasing:
                        Add(item, Indent, "for (" + variableName.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; "
                                + variableName.NewName + " >= " + GetExp(Mapping, item.EndExpression).Text + " ; "
                                + variableName.NewName + " -= " + GetExp(Mapping, item.StepExpression).Text + ")");
                        break;
                }
                Add(item, Indent, "{");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "}");
            }
        }

        public override void CreateIf(NameMapList Mapping, int Indent, IfBranch item) {
            if (item.IsIncomplete()) {
                // The incomplete form writes an empty condition and does not call GetExp.
                Add(item, Indent, "// if ()");
                Add(item, Indent, "// {");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                Add(item, Indent, "// }");
                // The else part appears only when FalseBlock holds at least one statement, so an
                // empty false branch produces no else.
                if (item.FalseBlock.Count >= 1) {
                    Add(item, Indent, "// else");
                    Add(item, Indent, "// {");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                    Add(item, Indent, "// }");
                }
            } else {
                Add(item, Indent, "if (" + GetExp(Mapping, item.Condition).Text + ")");
                Add(item, Indent, "{");
                CreateBlock(Mapping, Indent + 1, item.TrueBlock);
                Add(item, Indent, "}");
                if (item.FalseBlock.Count >= 1) {
                    Add(item, Indent, "else");
                    Add(item, Indent, "{");
                    CreateBlock(Mapping, Indent + 1, item.FalseBlock);
                    Add(item, Indent, "}");
                }
            }
        }
        public override void CreateWhile(NameMapList Mapping, int Indent, WhileLoop item) {
            if (item.IsIncomplete()) {
                // As with if, an incomplete while drops its condition and keeps only the commented
                // frame around the generated body.
                Add(item, Indent, "// while()");
                Add(item, Indent, "// {");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "// }");
            } else {
                Add(item, Indent, "while (" + GetExp(Mapping, item.Condition).Text + ")");
                Add(item, Indent, "{");
                CreateBlock(Mapping, Indent + 1, item.Body);
                Add(item, Indent, "}");
            }
        }

        public override void CreateEnd() {
            Add(0, "");
            Add(0, "// The following implements type conversion functions.");
            Add(0, "");
            Add(0, "string toString (double value)  //int also");
            Add(0, "{");
            Add(1, "stringstream temp;");
            Add(1, "temp << value;");
            Add(1, "return temp.str();");
            Add(0, "}");
            Add(0, "");
            Add(0, "int toInt (string text)");
            Add(0, "{");
            Add(1, "return atoi(text.c_str());");
            Add(0, "}");
            Add(0, "");
            Add(0, "double toDouble (string text)");
            Add(0, "{");
            Add(1, "return atof(text.c_str());");
            Add(0, "}");
        }
    }
}
