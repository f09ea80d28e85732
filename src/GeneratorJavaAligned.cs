/*
 * Produces Java output with each opening brace on its own line, aligned under its header, by
 * overriding the class start, main, functions and the four block statements of GeneratorJava. All
 * other statements come from the base generator. CreateStart opens a JavaApplication class, and
 * every method is written at indent 1 with its body at indent 2. Incomplete statements keep their
 * frames as commented lines so their bodies still appear.
 */
using System;

using Stm = Flowgorithm.Statement;
using Exp = Flowgorithm.Expression;

namespace Flowgorithm {
	public class GeneratorJavaAligned : GeneratorJava {
		public GeneratorJavaAligned(Stm.Program program) : base(program) {
		}

		public override void CreateStart() {
			Add(0, "import java.util.*;");
			Add(0, "import java.lang.Math;");
			// The Scanner import and the shared input and random fields are written only when the
			// program's global usage flags call for them.
			if(GlobalUsage.Input)
				Add(0, "import java.util.Scanner;");
			Add(0, "");

			Add(0, "class JavaApplication");
			Add(0, "{");
			if(GlobalUsage.Random)
				Add(1, "private static Random random = new Random();");
			if(GlobalUsage.Input)
				Add(1, "private static Scanner input = new Scanner(System.in);");
			// A separating blank line follows the fields only when at least one of them was
			// written.
			if(GlobalUsage.Input || GlobalUsage.Random) Add(1, "");
		}

		public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage) {
			Add(function, 1, "public static void main(String[] args)");
			Add(function, 1, "{");
			CreateBlock(mapping, 2, function.Body);
			Add(function, 1, "}");
		}

		/// <summary>
		/// Methods without a return type are void; typed ones end with a blank line and a return of
		/// the mapped return variable.
		/// </summary>
		public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage) {
			if(function.ReturnType == Exp.BaseType.None) {
				Add(function, 1, "private static void " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
				Add(function, 1, "{");
				CreateBlock(mapping, 2, function.Body);
				Add(function, 1, "}");
			}
			else {
				Add(function, 1, "private static " + getTypeName(function.ReturnType) + " " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
				Add(function, 1, "{");
				CreateBlock(mapping, 2, function.Body);
				Add(2, "");
				Add(function, 2, "return " + mapping[function.ReturnVariable].NewName + ";");
				Add(function, 1, "}");
			}
		}

		public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item) {
			if(item.IsIncomplete()) {
				Add(item, Indent, "// do");
				Add(item, Indent, "// {");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "// } while ();");
				return;
			}
			Add(item, Indent, "do");
			Add(item, Indent, "{");
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "} while (" + GetExp(Mapping, item.Condition).Text + ");");
		}

		public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item) {
			NameMap nameMap = Mapping[item.Variable];
			if(item.IsIncomplete()) {
				Add(item, Indent, "// for (;;)");
				Add(item, Indent, "// {");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "// }");
				return;
			}
			// Increasing loops test <= and add the step, and decreasing loops test >= and subtract
			// it; a loop from 10 down to 1 by 2 gives "for (i = 10 ; i >= 1 ; i -= 2)".
			switch(item.Direction) {
			case Stm.LoopDirection.Increasing:
				Add(item, Indent, "for (" + nameMap.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; " + nameMap.NewName + " <= " + GetExp(Mapping, item.EndExpression).Text + " ; " + nameMap.NewName + " += " + GetExp(Mapping, item.StepExpression).Text + ")");
				break;
			case Stm.LoopDirection.Decreasing:
				Add(item, Indent, "for (" + nameMap.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " ; " + nameMap.NewName + " >= " + GetExp(Mapping, item.EndExpression).Text + " ; " + nameMap.NewName + " -= " + GetExp(Mapping, item.StepExpression).Text + ")");
				break;
			}
			Add(item, Indent, "{");
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "}");
		}

		public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item) {
			// The incomplete form comments out each header and brace line but still generates both
			// branch bodies.
			if(item.IsIncomplete()) {
				Add(item, Indent, "// if ()");
				Add(item, Indent, "// {");
				CreateBlock(Mapping, Indent + 1, item.TrueBlock);
				Add(item, Indent, "// }");
				if(item.FalseBlock.Count >= 1) {
					Add(item, Indent, "// else");
					Add(item, Indent, "// {");
					CreateBlock(Mapping, Indent + 1, item.FalseBlock);
					Add(item, Indent, "// }");
				}
			}
			else {
				Add(item, Indent, "if (" + GetExp(Mapping, item.Condition).Text + ")");
				Add(item, Indent, "{");
				CreateBlock(Mapping, Indent + 1, item.TrueBlock);
				Add(item, Indent, "}");
				if(item.FalseBlock.Count >= 1) {
					Add(item, Indent, "else");
					Add(item, Indent, "{");
					CreateBlock(Mapping, Indent + 1, item.FalseBlock);
					Add(item, Indent, "}");
				}
			}
		}

		public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item) {
			if(item.IsIncomplete()) {
				Add(item, Indent, "// while()");
				Add(item, Indent, "// {");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "// }");
				return;
			}
			Add(item, Indent, "while (" + GetExp(Mapping, item.Condition).Text + ")");
			Add(item, Indent, "{");
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "}");
		}
	}
}
