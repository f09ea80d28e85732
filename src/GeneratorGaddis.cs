/*
 * Turns a parsed flowchart program, made of Statement and Expression trees, into Gaddis-style
 * pseudocode text. The constructor hands the program to Generate, and the overrides below supply
 * the syntax for main, other functions, each statement kind and each expression node. Statements
 * write lines through Add at a given indent, and nested bodies recurse through CreateBlock one
 * level deeper. Expressions are built bottom-up into GenerateExp values that carry text, a
 * precedence level and a result type, which parent nodes use for parentheses and string
 * conversion. A statement marked incomplete writes a commented template instead of code.
 */
using System;

using Stm = Flowgorithm.Statement;
using Exp = Flowgorithm.Expression;

namespace Flowgorithm {
	public class GeneratorGaddis : CodeGenerator {
		#region Main
		/// <summary>
		/// Generation runs inside the constructor, so every override below is invoked before the
		/// constructor returns.
		/// </summary>
		public GeneratorGaddis(Stm.Program program) {
			Generate(program);
		}

		/// <summary>
		/// Lowercase reserved words of the output language, returned through Keywords.
		/// </summary>
		private static readonly string[] GaddisKeywords = new string[] {
			"string", "real", "integer", "boolean", "set", "declare", "display", "input", 
			"call", "if", "then", "else", "while", "do", "until", "for", "to", "each", "end",
			"function", "module", "return", "and", "or", "not", "mod"
			, "select", "case", "default"
			, "open", "close", "write", "read", "delete", "rename"
			, "class", "new"
		};
		public override string[] Keywords {
			get {
				return GaddisKeywords;
			}
		}

		/// <summary>
		/// Reports the output language as not case sensitive.
		/// </summary>
		public override bool CaseSensitive {
			get {
				return false;
			}
		}
		public override bool IsMainLast {
			get {
				return false;
			}
		}
		#endregion
		#region Create Main / Functions

		/// <summary>
		/// A program with one function prints main's body bare at indent 0, with no Module wrapper;
		/// otherwise main becomes a Module like the others.
		/// </summary>
		public override void CreateMain(NameMapList mapping, Stm.Function function, CodeUsage localUsage) {
			if(program.FunctionCount == 1) {
				CreateBlock(mapping, 0, function.Body);
			}
			else {
				Add(function, 0, "Module main()");
				CreateBlock(mapping, 1, function.Body);
				Add(function, 0, "End Module");
			}
		}

		/// <summary>
		/// A function with a return type becomes a Function that ends with a blank line and a
		/// Return of its mapped return variable; a function without one becomes a Module.
		/// </summary>
		public override void CreateFunction(NameMapList mapping, Stm.Function function, CodeUsage localUsage) {
			if(function.ReturnType != Exp.BaseType.None) {
				Add(function, 0, "Function " + getTypeName(function.ReturnType) + " " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
				CreateBlock(mapping, 1, function.Body);
				Add(1, "");
				Add(function, 1, "Return " + mapping[function.ReturnVariable].NewName);
				Add(function, 0, "End Function");
			}
			else {
				Add(function, 0, "Module " + mapping[function.Name].NewName + "(" + getParameters(mapping, function.Parameters) + ")");
				CreateBlock(mapping, 1, function.Body);
				Add(function, 0, "End Module");
			}
		}

		/// <summary>
		/// Any type outside the four listed maps to an empty string, so the declaration or
		/// parameter text then has no type word.
		/// </summary>
		private string getTypeName(Exp.BaseType Type) {
			string type;
			switch(Type) {
			case Exp.BaseType.Boolean: type = "Boolean"; break;
			case Exp.BaseType.Integer: type = "Integer"; break;
			case Exp.BaseType.Real: type = "Real"; break;
			case Exp.BaseType.String: type = "String"; break;
			default: type = ""; break;
			}
			return type;
		}

		/// <summary>
		/// Joins parameters with ", " before every one but the first, and gives array parameters a
		/// trailing "[]" after the name; for example an Integer n and a Real array v give "Integer
		/// n, Real v[]".
		/// </summary>
		private string getParameters(NameMapList mapping, Exp.ParameterList parameters) {
			string text = "";
			for(int i = 0; i < parameters.Count; i++) {
				NameMap nameMap = mapping[parameters[i].Name];
				if(i > 0)  text += ", ";
				if(parameters[i].IsArray) {
					text += getTypeName(nameMap.Type) + " " + nameMap.NewName + "[]";
				}
				else {
					text += getTypeName(nameMap.Type) + " " + nameMap.NewName;
				}
			}
			return text;
		}
		#endregion
		#region Statements

		public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item) {
			NameMap nameMap = Mapping[item.VariableName];
			GenerateExp exp = GetExp(Mapping, item.Expression);
			// An incomplete assignment writes only a placeholder comment.
			if(item.IsIncomplete()) {
				Add(item, Indent, "// Set variable = expression");
				return;
			}
			Add(item, Indent, "Set " + GetVariable(Mapping, item.VariableName, item.VariableSubscript) + " = " + exp.Text);
		}

		public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item) {
			if(item.IsIncomplete()) {
				Add(item, Indent, "// Call module()");
				return;
			}
			Add(item, Indent, "Call " + Mapping[item.CallName].NewName + "(" + GetExp(Mapping, item.Arguments).Text + ")");
		}

		/// <summary>
		/// Splits on '\n' so that each line of a multi-line comment gets its own "// " prefix after
		/// passing through cleanString.
		/// </summary>
		public override void CreateComment(int indent, Stm.Comment item) {
			string[] lines = item.Text.Split(new char[] { '\n' });
			for(int i = 0; i < lines.Length; i++)
				Add(item, indent, "// " + cleanString(lines[i]));
		}

		public override void CreateDeclare(NameMapList Mapping, int Indent, Stm.Declare item) {
			string text;
			// An incomplete declaration still takes the statement's place as a commented template.
			if(item.IsIncomplete())
				text = "// Declare type variable";
			else
				text = "Declare " + getTypeName(item.Type) + " " + GetVariable(Mapping, item.VariableName, item.ArraySize);
			Add(item, Indent, text);
		}

		public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item) {
			// When incomplete, the loop frame is commented out but the body is still generated, so
			// nested statements are not lost.
			if(item.IsIncomplete()) {
				Add(item, Indent, "// Do");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "// While expression");
				return;
			}
			Add(item, Indent, "Do");
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "While " + GetExp(Mapping, item.Condition).Text);
		}

		public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item) {
			NameMap nameMap = Mapping[item.Variable];
			// When incomplete, only the frame is commented; the body is still generated one level
			// deeper.
			if(item.IsIncomplete()) {
				Add(item, Indent, "// For variable = start To end");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "// End For");
				return;
			}
			string text = "For " + nameMap.NewName + " = " + GetExp(Mapping, item.StartExpression).Text + " To " + GetExp(Mapping, item.EndExpression).Text;
			string step = GetExp(Mapping, item.StepExpression).Text;
			// An increasing loop omits Step only when the step text is exactly "1"; a decreasing
			// loop always writes " Step -" before the step, so a loop from 10 to 1 by 2 downward
			// prints "For i = 10 To 1 Step -2".
			switch(item.Direction) {
			case Stm.LoopDirection.Increasing: 
				if(step != "1") 
					text += " Step " + step; 
				break;
			case Stm.LoopDirection.Decreasing: 
				text += " Step -" + step; 
				break;
			}
			Add(item, Indent, text);
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "End For");
		}

		public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item) {
			// The incomplete form mirrors the complete form line for line, with the If, Else and
			// End If lines commented out.
			if(item.IsIncomplete()) {
				Add(item, Indent, "// If expression Then");
				CreateBlock(Mapping, Indent + 1, item.TrueBlock);
				if(item.FalseBlock.Count >= 1) {
					Add(item, Indent, "// Else");
					CreateBlock(Mapping, Indent + 1, item.FalseBlock);
				}
				Add(item, Indent, "// End If");
			}
			else {
				Add(item, Indent, "If " + GetExp(Mapping, item.Condition).Text + " Then");
				CreateBlock(Mapping, Indent + 1, item.TrueBlock);
				// Else is written only when the false branch holds at least one statement.
				if(item.FalseBlock.Count >= 1) {
					Add(item, Indent, "Else");
					CreateBlock(Mapping, Indent + 1, item.FalseBlock);
				}
				Add(item, Indent, "End If");
			}
		}

		public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item) {
			NameMap nameMap = Mapping[item.VariableName];
			string text;
			if(item.IsIncomplete()) {
				text = "// Input variable";
			}
			else {
				string var = GetVariable(Mapping, item.VariableName, item.VariableSubscript).Text;
				text = "Input " + var;
			}
			Add(item, Indent, text);
		}

		public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item) {
			// The complete form renders its expression through getCout rather than GetExp, so
			// concatenations turn into a Display list.
			if(item.IsIncomplete()) {
				Add(item, Indent, "// Display expression");
				return;
			}
			Add(item, Indent, "Display " + getCout(Mapping, item.Expression).Text);
		}

		public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item) {
			if(item.IsIncomplete()) {
				Add(item, Indent, "// While expression");
				CreateBlock(Mapping, Indent + 1, item.Body);
				Add(item, Indent, "// End While");
				return;
			}
			Add(item, Indent, "While " + GetExp(Mapping, item.Condition).Text);
			CreateBlock(Mapping, Indent + 1, item.Body);
			Add(item, Indent, "End While");
		}
		#endregion
		#region Expressions

		/// <summary>
		/// Walks Concatenate nodes recursively and joins their sides with ", ", so
		/// Concatenate(Concatenate(x, y), z) becomes "x, y, z". The joined result has level 0 and
		/// type None; any other node goes through GetExp unchanged.
		/// </summary>
		protected GenerateExp getCout(NameMapList Mapping, Exp.IExpression Expression) {
			GenerateExp outputExp = new GenerateExp();
			if(Expression is Exp.Concatenate) {
				Exp.Concatenate concExp = Expression as Exp.Concatenate;
				GenerateExp left = getCout(Mapping, concExp.Left);
				GenerateExp right = getCout(Mapping, concExp.Right);
				outputExp = new GenerateExp(left.Text + ", " + right.Text, 0, Exp.BaseType.None);
			}
			else {
				outputExp = GetExp(Mapping, Expression);
			}
			return outputExp;
		}

		/// <summary>
		/// Renders the first two arguments, if present, before choosing a format; missing ones stay
		/// as empty GenerateExp values, and formats that need fewer placeholders, such as Pi,
		/// ignore the extra text. An ID outside this list throws.
		/// </summary>
		public override GenerateExp GetFunction(NameMapList Mapping, Exp.Func Func) {
			string fmt = "";
			Exp.BaseType type = Exp.BaseType.None;
			Exp.ExpressionList args;
			GenerateExp arg0 = new GenerateExp(), arg1 = new GenerateExp();
			args = Func.Arguments;
			if(args.Count >= 1) arg0 = GetExp(Mapping, args[0]);
			if(args.Count >= 2) arg1 = GetExp(Mapping, args[1]);
			switch(Func.ID) {
			case Exp.ExpID.Abs: fmt = "abs({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.ArcCos: fmt = "acos({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.ArcSin: fmt = "asin({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.ArcTan: fmt = "atan({0})"; type = Exp.BaseType.Real; break;
			// Char becomes a one-character substring of the string argument, starting at the index
			// argument.
			case Exp.ExpID.Char: fmt = "substring({0}, {1}, 1)"; type = Exp.BaseType.String; break;
			case Exp.ExpID.Cos: fmt = "cos({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.ToFixed: fmt = "toFixed({0}, {1})"; type = Exp.BaseType.String; break;
			case Exp.ExpID.Int: fmt = "int({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.Len: fmt = "len({0})"; type = Exp.BaseType.Integer; break;
			case Exp.ExpID.Log: fmt = "log({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.Log10: fmt = "log10({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.Pi: fmt = "Pi"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.Random: fmt = "random({0})"; type = Exp.BaseType.Integer; break;
			case Exp.ExpID.Sgn: fmt = "sgn({0})"; type = Exp.BaseType.Integer; break;
			case Exp.ExpID.Sin: fmt = "sin({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.Size: fmt = "size({0})"; type = Exp.BaseType.Integer; break;
			case Exp.ExpID.Sqrt: fmt = "sqrt({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.Tan: fmt = "tan({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.ToChar: fmt = "toChar({0})"; type = Exp.BaseType.String; break;
			case Exp.ExpID.ToCode: fmt = "toCode({0})"; type = Exp.BaseType.Integer; break;
			case Exp.ExpID.ToInteger: fmt = "toInteger({0})"; type = Exp.BaseType.Integer; break;
			case Exp.ExpID.ToReal: fmt = "toReal({0})"; type = Exp.BaseType.Real; break;
			case Exp.ExpID.ToString: fmt = "toString({0})"; type = Exp.BaseType.String; break;
			default: throw new Exception(Func.ID + " was not handled");
			}
			// Every call result is tagged with level MAX and the type chosen in the switch above.
			return new GenerateExp(String.Format(fmt, arg0.Text, arg1.Text), MAX, type);
		}

		/// <summary>
		/// The paran value is a precedence level: Or 1, And 2, comparisons 4, addition and
		/// concatenation 5, multiplication 6, power 8. Each child's ParanLeft or ParanRight gets
		/// this level and decides from it whether to wrap itself.
		/// </summary>
		public override GenerateExp GetBinary(NameMapList Mapping, Exp.BinaryOperator Binary) {
			int paran = 0;
			GenerateExp exp = new GenerateExp();
			string fmt = "";
			GenerateExp left, right;
			Exp.BaseType type = Exp.BaseType.None;
			left = GetExp(Mapping, Binary.Left);
			right = GetExp(Mapping, Binary.Right);
			switch(Binary.ID) {
			case Exp.OperID.Or: paran = 1; fmt = "{0} OR {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.And: paran = 2; fmt = "{0} AND {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.Equal: paran = 4; fmt = "{0} == {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.NotEqual: paran = 4; fmt = "{0} != {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.LessThan: paran = 4; fmt = "{0} < {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.LessEqualThan: paran = 4; fmt = "{0} <= {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.GreaterThan: paran = 4; fmt = "{0} > {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.GreaterEqualThan: paran = 4; fmt = "{0} >= {1}"; type = Exp.BaseType.Boolean; break;
			case Exp.OperID.Concatenate: paran = 5;
				// When neither side is already a String, both are wrapped in toString, so 1 & 2
				// becomes "toString(1) + toString(2)", while "a" & 1 stays "a" + 1.
				if(left.Type != Exp.BaseType.String && right.Type != Exp.BaseType.String) fmt = "toString({0}) + toString({1})"; else fmt = "{0} + {1}";
				type = Exp.BaseType.String; break;
			case Exp.OperID.Add: paran = 5; fmt = "{0} + {1}"; type = Exp.BaseType.Real; break;
			case Exp.OperID.Substract: paran = 5; fmt = "{0} - {1}"; type = Exp.BaseType.Real; break;
			case Exp.OperID.Multiply: paran = 6; fmt = "{0} * {1}"; type = Exp.BaseType.Real; break;
			case Exp.OperID.Divide: paran = 6; fmt = "{0} / {1}"; type = Exp.BaseType.Real; break;
			case Exp.OperID.Mod: paran = 6; fmt = "{0} MOD {1}"; type = Exp.BaseType.Real; break;
			case Exp.OperID.Power: paran = 8; fmt = "{0} ^ {1}"; type = Exp.BaseType.Real; break;
			default: throw new Exception(Binary.GetType().Name + " was not handled");
			}
			return new GenerateExp(String.Format(fmt, left.ParanLeft(paran), right.ParanRight(paran)), paran, type);
		}

		/// <summary>
		/// Negation has level 7 and keeps the operand's type, while Not has level 3 and always
		/// yields Boolean; ParanUnary on the operand decides whether it needs parentheses.
		/// </summary>
		public override GenerateExp GetUnary(NameMapList Mapping, Exp.UnaryOperator Operator) {
			int paran = 0;
			GenerateExp exp = new GenerateExp();
			string fmt = "";
			GenerateExp child;
			Exp.BaseType type = Exp.BaseType.None;
			child = GetExp(Mapping, Operator.Operand);
			switch(Operator.ID) {
			case Exp.OperID.Negative: paran = 7; fmt = "-{0}"; type = child.Type; break;
			case Exp.OperID.Not: paran = 3; fmt = "Not {0}"; type = Exp.BaseType.Boolean; break;
			default: throw new Exception(Operator.GetType().Name + " was not handled");
			}
			return new GenerateExp(String.Format(fmt, child.ParanUnary(paran)), paran, type);
		}
		#endregion
	}
}
