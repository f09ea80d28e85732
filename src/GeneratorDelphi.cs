/*
 * Turns a Flowgorithm program tree into Delphi (Object Pascal) source by overriding the
 * CodeGenerator hooks, and the constructor runs the inherited Generate on the program straight
 * away. The start hook emits the program line, the uses clause and an optional ToFixed helper.
 * Headers become forward declarations, and each function and the main block get a var section
 * followed by a begin/end body. Statement hooks emit one Pascal construct each, or a brace comment
 * when the statement is incomplete. Expression hooks return GenerateExp values that carry text,
 * precedence and type, which binary and unary operators use to decide how to wrap their operands.
 */
using System;

namespace Flowgorithm
{
	public class GeneratorDelphi : CodeGenerator
	{
		public GeneratorDelphi(Flowgorithm.Stm.Program program)
		{
			Generate(program);
		}

		/// <summary>
		/// Exposed through Keywords; because CaseSensitive is false, these words must be matched
		/// regardless of case.
		/// </summary>
		private static readonly string[] DelphKeywords={
						"and","array","as","asm","begin","case","class","const","constructor","destructor","dispinterface",
						"div","do","downto","else","end","except","exports","file","finalization","finally","for","function",
						"goto","if","implementation","in","inherited","initialization","interface","in","is","library","nil","not",
						"object","of","or","out","packed","procedure","program","property","raise","record","repeat",
						"resourcestring","set","string","then","to","try","type","unit","until","uses","var","while","with"
					};

		public override string[] Keywords
		{
			get{return(DelphKeywords);}
		}

		/// <summary>
		/// Pascal identifiers are case-insensitive, so names differing only in case collide in the
		/// output.
		/// </summary>
		public override bool CaseSensitive
		{
			get{return(false);}
		}

		/// <summary>
		/// Math supplies Power, Log10, ArcCos and ArcSin, and SysUtils supplies FormatFloat,
		/// StrToInt, StrToFloat and FloatToStr.
		/// </summary>
		public override void CreateStart()
		{
			Add(0,"program MyProgram;");
			Add(0,"uses Math, SysUtils;");
			Add(0,"");
			// The helper is emitted only when the program-wide usage asks for it. For example,
			// with digits 2 the format is '0.00', so 3.14159 becomes '3.14'.
			if(GlobalUsage.ToFixed)
			{
				Add(0,"function ToFixed(value : real ; digits : integer) : string;");
				Add(0,"begin");
				Add(1,"ToFixed := FormatFloat('0.' + StringOfChar('0', digits), value);");
				Add(0,"end;");
				Add(0,"");
			}
		}

		public override void CreateHeaderStart()
		{
			Add(0,"{ Headers }");
		}

		public override void CreateHeaderEnd()
		{
			Add(0,"");
		}

		/// <summary>
		/// Forward declarations let a routine be called before its body appears. A None return type
		/// selects procedure, and any other return type selects function.
		/// </summary>
		public override void CreateHeader(Flowgorithm.NameMapList mapping, Flowgorithm.Stm.Function function)
		{
			if(function.ReturnType!=Exp.BaseType.None)
				Add(0,"function "+mapping[function.Name].NewName+"("+getParameters(mapping,function.Parameters)+") : "+ getTypeName(function.ReturnType) +"; forward;");
			else
				Add(0,"procedure "+mapping[function.Name].NewName+"("+getParameters(mapping,function.Parameters)+"); forward;");
		}

		/// <summary>
		/// Writes nothing at all for an empty list, so no bare var keyword appears. Entries that
		/// are not Declare statements are skipped.
		/// </summary>
		protected void addDeclareList(NameMapList mapping, Flowgorithm.Stm.Function function, int indent, Stm.StatementList declares)
		{
			if(declares.Count!=0)
			{
				Add(function,indent,"var");
				for(int j=0;j<declares.Count;j++)
				{
					if(declares[j] is Stm.Declare)
					{
						Stm.Declare item=declares[j] as Stm.Declare;
						// Arrays are declared as dynamic arrays with no size; CreateDeclare sizes
						// them later with SetLength when the declaration is reached in the body.
						if(item.IsArray)
							Add(item,indent+1,mapping[item.VariableName].NewName+" : array of "+getTypeName(item.Type)+";");
						else
							Add(item,indent+1,mapping[item.VariableName].NewName+" : "+getTypeName(item.Type)+";");
					}
				}
				// Adds a blank line after the var block to separate it from begin.
				Add(indent,"");
			}
		}

		/// <summary>
		/// The main block closes with "end." because a Pascal program must end with a period, so
		/// this has to be the last routine written.
		/// </summary>
		public override void CreateMain(Flowgorithm.NameMapList mapping, Flowgorithm.Stm.Function function, CodeUsage localUsage)
		{
			Add(0,"{ Main }");
			addDeclareList(mapping, function, 0, localUsage.Declares);
			Add(function,0,"begin");
			CreateBlock(mapping,1,function.Body);
			Add(function,0,"end.");
		}

		/// <summary>
		/// Pascal returns a value by assigning to the function name. After the body, the mapped
		/// return variable is copied into it, e.g. "Total := sum;".
		/// </summary>
		public override void CreateFunction(Flowgorithm.NameMapList mapping, Flowgorithm.Stm.Function function, CodeUsage localUsage)
		{
			if(function.ReturnType!=Exp.BaseType.None)
			{
				Add(function,0,"function "+mapping[function.Name].NewName+"("+getParameters(mapping,function.Parameters)+") : "+ getTypeName(function.ReturnType) +";");
				addDeclareList(mapping, function, 0, localUsage.Declares);
				Add(function,0,"begin");
				CreateBlock(mapping,1,function.Body);
				Add(1,"");
				Add(function,1,mapping[function.Name].NewName+" := "+mapping[function.ReturnVariable].NewName+";");
				Add(function,0,"end;");
			}
			else
			{
				// A routine with no return type becomes a procedure and has no result assignment.
				Add(function,0,"procedure "+mapping[function.Name].NewName+"("+getParameters(mapping,function.Parameters)+");");
				addDeclareList(mapping, function, 0, localUsage.Declares);		
				Add(function,0,"begin");
				CreateBlock(mapping,1,function.Body);
				Add(function,0,"end;");
			}
		}

		/// <summary>
		/// Only these four types have a Pascal name; any other type, such as Character or None,
		/// yields an empty string.
		/// </summary>
		private string getTypeName(Exp.BaseType Type)
		{
			switch(Type)
			{
				case Exp.BaseType.Boolean:return("boolean");
				case Exp.BaseType.Integer:return("integer");
				case Exp.BaseType.Real:return("real");
				case Exp.BaseType.String:return("string");
			}
			return("");
		}

		/// <summary>
		/// With exactly one subscript, the text GetExp produces for the subscript list is appended
		/// in brackets. With none, the bare name is returned, so whole arrays can be passed as
		/// arguments.
		/// </summary>
		public override GenerateExp GetVariable(Flowgorithm.NameMapList mapping, string name,Exp.ExpressionList subscripts)
		{
			string code=mapping[name].NewName;
			if(subscripts.Count==1)
				code+="["+GetExp(mapping,subscripts).Text+"]";
			return(new GenerateExp(code,0,mapping[name].Type));
		}

		/// <summary>
		/// Parameters are joined with " ; ", as Pascal requires. Array parameters are var open
		/// arrays, so the callee works on the caller's array. For example, integer n and integer
		/// array list give "n : integer ; var list : array of integer".
		/// </summary>
		private string getParameters(Flowgorithm.NameMapList mapping, Exp.ParameterList parameters)
		{
			int i;
			string code="";
			for(i=0;i<parameters.Count;i++)
			{
				NameMap name=mapping[parameters[i].Name];
				if(i>0)
					code+=" ; ";
				if(parameters[i].IsArray)
					code+="var "+name.NewName+" : array of "+getTypeName(name.Type);
				else
					code+=name.NewName+" : "+getTypeName(name.Type);
			}
			return(code);
		}

		public override void CreateAssign(NameMapList Mapping, int Indent, Stm.Assign item)
		{
			NameMap mapItem=Mapping[item.VariableName];
			GenerateExp exp=GetExp(Mapping,item.Expression);
			// An incomplete assignment is emitted as a placeholder comment, so the output still
			// shows the statement without holding invalid code.
			if(item.IsIncomplete())
				Add(item,Indent,"{ variable := expression; }");
			else
				Add(item,Indent,GetVariable(Mapping,item.VariableName,item.VariableSubscript)+" := "+exp.Text+";");
		}

		public override void CreateCall(NameMapList Mapping, int Indent, Stm.Call item)
		{
			if(item.IsIncomplete())
				Add(item,Indent,"{ call(); }");
			else
				Add(item,Indent,Mapping[item.CallName].NewName+"("+GetExp(Mapping,item.Arguments).Text+");");
		}

		/// <summary>
		/// Each line of a multi-line comment is emitted on its own, with "{ " before the first and
		/// " }" after the last. For example, "a\nb" gives "{ a" and "  b }", and a single line
		/// gives "{ a }".
		/// </summary>
		public override void CreateComment(int indent, Stm.Comment item)
		{
			string[] lines=item.Text.Split('\n');
			string space="";
			string end="";
			for(int i=0;i<lines.Length;i++)
			{
				// Continuation lines get two spaces so they line up under the text that follows
				// the opening brace.
				space=(i==0) ? "{ " : "  ";
				end=(i==lines.Length-1) ? " }" : "";
				Add(item,indent,space+cleanString(lines[i])+end);
			}
		}

		/// <summary>
		/// Only arrays need a statement here, because scalar variables are fully declared in the
		/// var section.
		/// </summary>
		public override void CreateDeclare(NameMapList mapping, int indent, Stm.Declare item)
		{
			if(item.IsArray)
				Add(item,indent,"SetLength("+mapping[item.VariableName].NewName+", "+GetExp(mapping,item.ArraySize)+");");
		}

		/// <summary>
		/// Pascal's repeat/until stops when its condition is true, so the condition is negated; the
		/// body runs at least once and keeps running while the condition holds.
		/// </summary>
		public override void CreateDo(NameMapList Mapping, int Indent, Stm.DoLoop item)
		{
			if(item.IsIncomplete())
			{
				Add(item,Indent,"{ repeat }");
				Add(item,Indent,"{ begin }");
				CreateBlock(Mapping,(int)(Indent+1),item.Body);
				Add(item,Indent,"{ end }");
				Add(item,Indent,"{ until not (expression); }");
			}
			else
			{
				Add(item,Indent,"repeat");
				Add(item,Indent,"begin");
				CreateBlock(Mapping,(int)(Indent+1),item.Body);
				Add(item,Indent,"end");
				Add(item,Indent,"until not ("+GetExp(Mapping,item.Condition).Text+");");
			}
		}

		public override void CreateFor(NameMapList Mapping, int Indent, Stm.ForLoop item)
		{
			NameMap mapItem=Mapping[item.Variable];
			if(item.IsIncomplete())
			{
				Add(item,Indent,"{ for variable = start To end do }");
				Add(item,Indent,"{ begin }");
				CreateBlock(Mapping,(int)(Indent+1),item.Body);
				Add(item,Indent,"{ end; }");
			}
			else
			{
				// The step is tested as text, so only a step that prints exactly as "1" can use a
				// native for loop, since Pascal's for loop steps by one only.
				string line,Step=GetExp(Mapping,item.StepExpression).Text;
				switch(item.Direction)
				{
					case Stm.LoopDirection.Increasing:if(Step=="1")
													  {
														  line="for "+mapItem.NewName+" := "+GetExp(Mapping,item.StartExpression).Text+" to "+GetExp(Mapping,item.EndExpression).Text+" do";
														  Add(item,Indent,line);
														  Add(item,Indent,"begin");
														  CreateBlock(Mapping,(int)(Indent+1),item.Body);
														  Add(item,Indent,"end;");
													  }
													  else
													  {
														  // Any other step becomes a while loop with an
														  // explicit update. For example, step 2 from 1 to 9
														  // gives "i := 1;", "while i <= 9 do", and "i := i +
														  // 2;" at the end of the body.
														  Add(item,Indent,mapItem.NewName+" := "+GetExp(Mapping,item.StartExpression).Text+";  {Initialize}");
														  Add(item,Indent,"while "+mapItem.NewName+" <= "+GetExp(Mapping,item.EndExpression).Text+" do");
														  Add(item,Indent,"begin");
														  CreateBlock(Mapping,(int)(Indent+1),item.Body);
														  Add(item,(int)(Indent+1),mapItem.NewName+" := "+mapItem.NewName+" + "+Step+";  {Increment}");
														  Add(item,Indent,"end;");
													  }
													  break;
					case Stm.LoopDirection.Decreasing:if(Step=="1")
													  {
														  line="for "+mapItem.NewName+" := "+GetExp(Mapping,item.StartExpression).Text+" downto "+GetExp(Mapping,item.EndExpression).Text+" do";
														  Add(item,Indent,line);
														  Add(item,Indent,"begin");
														  CreateBlock(Mapping,(int)(Indent+1),item.Body);
														  Add(item,Indent,"end;");
													  }
													  else
													  {
														  // This is the descending form, which tests >= and
														  // subtracts the step each time through.
														  Add(item,Indent,mapItem.NewName+" := "+GetExp(Mapping,item.StartExpression).Text+";  {Initialize}");
														  Add(item,Indent,"while "+mapItem.NewName+" >= "+GetExp(Mapping,item.EndExpression).Text+" do");
														  Add(item,Indent,"begin");
														  CreateBlock(Mapping,(int)(Indent+1),item.Body);
														  Add(item,(int)(Indent+1),mapItem.NewName+" := "+mapItem.NewName+" - "+Step+";  {Decrement}");
														  Add(item,Indent,"end;");
													  }
													  break;
				}
			}
		}

		public override void CreateIf(NameMapList Mapping, int Indent, Stm.IfBranch item)
		{
			if(item.IsIncomplete())
			{
				Add(item,Indent,"{ if expression then }");
				Add(item,Indent,"{ begin }");
				CreateBlock(Mapping,(int)(Indent+1),item.TrueBlock);
				// The else branch is written only when the false block has statements.
				if(item.FalseBlock.Count>=1)
				{
					Add(item,Indent,"{ end }");
					Add(item,Indent,"{ else }");
					Add(item,Indent,"{ begin }");
					CreateBlock(Mapping,(int)(Indent+1),item.FalseBlock);
				}
				Add(item,Indent,"{ end; }");
			}
			else
			{
				Add(item,Indent,"if "+GetExp(Mapping,item.Condition).Text+" then");
				Add(item,Indent,"begin");
				CreateBlock(Mapping,(int)(Indent+1),item.TrueBlock);
				if(item.FalseBlock.Count>=1)
				{
					// This "end" has no semicolon because Pascal does not allow a semicolon
					// directly before else.
					Add(item,Indent,"end");
					Add(item,Indent,"else");
					Add(item,Indent,"begin");
					CreateBlock(Mapping,(int)(Indent+1),item.FalseBlock);
				}
				Add(item,Indent,"end;");
			}
		}

		public override void CreateInput(NameMapList Mapping, int Indent, Stm.Input item)
		{
			NameMap mapItem=Mapping[item.VariableName];
			string inputl;
			// ReadLn reads the whole line into the variable, or into the indexed element when
			// there is a subscript.
			if(item.IsIncomplete())
				inputl="{ ReadLn(variable); }";
			else
				inputl="ReadLn("+GetVariable(Mapping,item.VariableName,item.VariableSubscript).Text+");";
			Add(item,Indent,inputl);
		}

		public override void CreateOutput(NameMapList Mapping, int Indent, Stm.Output item)
		{
			if(item.IsIncomplete())
				Add(item,Indent,"{ WriteLn(expression); }");
			else
				Add(item,Indent,"WriteLn("+GetExp(Mapping,item.Expression).Text+");");
		}

		public override void CreateWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item)
		{
			// An incomplete loop still emits its body between commented keywords, so nested
			// statements are not lost.
			if(item.IsIncomplete())
			{
				Add(item,Indent,"{ while expression do }");
				Add(item,Indent,"{ begin }");
				CreateBlock(Mapping,(int)(Indent+1),item.Body);
				Add(item,Indent,"{ end; }");
			}
			else
			{
				Add(item,Indent,"while "+GetExp(Mapping,item.Condition).Text+" do");
				Add(item,Indent,"begin");
				CreateBlock(Mapping,(int)(Indent+1),item.Body);
				Add(item,Indent,"end;");
			}
		}

		/// <summary>
		/// The first two arguments are turned into text up front; a missing argument stays an empty
		/// GenerateExp, whose text fills the unused placeholder. Each case picks a String.Format
		/// template and a result type.
		/// </summary>
		public override GenerateExp GetFunction(Flowgorithm.NameMapList mapping, Flowgorithm.Exp.Func func)
		{
			string code="";
			Exp.BaseType functionType=Exp.BaseType.None;
			Exp.ExpressionList arguments;
			GenerateExp left=new GenerateExp();
			GenerateExp right=new GenerateExp();

			arguments=func.Arguments;
			if(arguments.Count>=1)
				left=GetExp(mapping,arguments[0]);

			if(arguments.Count>=2)
				right=GetExp(mapping,arguments[1]);

			switch(func.ID)
			{
				case Exp.ExpID.Abs:
					code="Abs({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.ArcCos:
					code="ArcCos({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.ArcSin:
					code="ArcSin({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.ArcTan:
					code="ArcTan({0})";
					functionType=Exp.BaseType.Real;
					break;
				// For example, arguments s and i give "s[(i) + 1]". The parentheses keep an
				// expression such as j - 1 intact.
				case Exp.ExpID.Char:
					// Character access is written as string indexing with the second argument plus
					// one as the index, since Pascal strings start at 1.
					code="{0}[({1}) + 1]";
					functionType=Exp.BaseType.String;
					break;
				case Exp.ExpID.Cos:
					code="Cos({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.ToFixed:
					code="ToFixed({0}, {1})";
					functionType=Exp.BaseType.String;
					break;
				case Exp.ExpID.Int:
					code="Int({0})";
					functionType=Exp.BaseType.Integer;
					break;
				case Exp.ExpID.Len:
					code="Length({0})";
					functionType=Exp.BaseType.Integer;
					break;
				case Exp.ExpID.Log:
					code="Log({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.Log10:
					code="Log10({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.Pi:
					code="Pi";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.Random:
					code="Random({0})";
					functionType=Exp.BaseType.Integer;
					break;
				case Exp.ExpID.Sgn:
					code="Sgn({0})";
					functionType=Exp.BaseType.Integer;
					break;
				// Array size and string length both map to Length, since it works on dynamic
				// arrays as well as strings.
				case Exp.ExpID.Size:
					code="Length({0})";
					functionType=Exp.BaseType.Integer;
					break;
				case Exp.ExpID.Sin:
					code="Sin({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.Sqrt:
					code="Sqrt({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.Tan:
					code="Tan({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.ToChar:
					code="Chr({0})";
					functionType=Exp.BaseType.String;
					break;
				case Exp.ExpID.ToCode:
					code="Ord({0})";
					functionType=Exp.BaseType.Integer;
					break;
				case Exp.ExpID.ToInteger:
					code="StrToInt({0})";
					functionType=Exp.BaseType.Integer;
					break;
				case Exp.ExpID.ToReal:
					code="StrToFloat({0})";
					functionType=Exp.BaseType.Real;
					break;
				case Exp.ExpID.ToString:
					code="FloatToStr({0})";
					functionType=Exp.BaseType.String;
					break;
				default:
					// An ID with no case here stops generation with an exception instead of
					// emitting wrong text.
					throw(new Exception(func.ID+" was not handled"));
			}
			
			// Every call is returned with precedence MAX, so it is treated as binding tightest and
			// left unwrapped inside larger expressions.
			return(new GenerateExp(String.Format(code,left.Text,right.Text),MAX,functionType));
		}

		public override GenerateExp GetInstance(Flowgorithm.NameMapList mapping, Exp.Instance instance)
		{
			// Pascal quotes strings and characters with single quotes and escapes an embedded
			// quote by doubling it. So it's becomes it''s inside the literal.
			if(instance.Type==Exp.BaseType.String || instance.Type==Exp.BaseType.Character)
				return(new GenerateExp(toStringLiteral(instance.ToString(),"'",new Replace('\'',"''")),MAX,instance.Type));
			else
			{
				// Booleans are written as the Pascal keywords true and false; other literals use
				// their own ToString text.
				if(instance.Type==Exp.BaseType.Boolean)
					return(new GenerateExp(instance.ToBoolean() ? "true":"false",MAX,instance.Type));
				else
					return(new GenerateExp(instance.ToString(),MAX,instance.Type));
			}
		}

		/// <summary>
		/// Each operator gets a precedence where a higher number binds tighter: relational 1, or
		/// and additive 2, and and multiplicative 3. This follows Pascal, where and binds like
		/// multiplication, so a comparison used as an operand of and or or must end up in
		/// parentheses.
		/// </summary>
		public override GenerateExp GetBinary(Flowgorithm.NameMapList mapping, Flowgorithm.Exp.BinaryOperator binary)
		{
			int precedence=0;
			GenerateExp code=new GenerateExp();
			string text="";
			GenerateExp left,right;
			Exp.BaseType exType=Exp.BaseType.None;


			left=GetExp(mapping,binary.Left);
			right=GetExp(mapping,binary.Right);

			switch(binary.ID)
			{
				case Exp.OperID.Or:precedence=2;
													text="{0} or {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.And:precedence=3;
													text="{0} and {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.Equal:precedence=1;
													text="{0} = {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.NotEqual:precedence=1;
													text="{0} <> {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.LessThan:precedence=1;
													text="{0} < {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.LessEqualThan:precedence=1;
													text="{0} <= {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.GreaterThan:precedence=1;
													text="{0} > {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.GreaterEqualThan:precedence=1;
													text="{0} >= {1}";
													exType=Exp.BaseType.Boolean;
													break;
				case Exp.OperID.Concatenate:precedence=2;
													// For concatenation the template is built from
													// coerce, so a side that is not a string is wrapped
													// in FloatToStr. For example, 'Total: ' joined with
													// an integer n gives "'Total: ' + FloatToStr(n)".
													text=coerce(0,left.Type,Exp.BaseType.String)+" + "+coerce(1,right.Type,Exp.BaseType.String);
													exType=Exp.BaseType.String;
													break;
				case Exp.OperID.Add:precedence=2;
													text="{0} + {1}";
													exType=Exp.BaseType.Real;
													break;
				case Exp.OperID.Substract:precedence=2;
													text="{0} - {1}";
													exType=Exp.BaseType.Real;
													break;
				case Exp.OperID.Multiply:precedence=3;
													text="{0} * {1}";
													exType=Exp.BaseType.Real;
													break;
				case Exp.OperID.Divide:precedence=3;
													text="{0} / {1}";
													exType=Exp.BaseType.Real;
													break;
				case Exp.OperID.Mod:precedence=3;
													text="{0} mod {1}";
													exType=Exp.BaseType.Real;
													break;
				// Power is emitted as a function call, yet it gets precedence 0, the lowest value,
				// rather than MAX.
				case Exp.OperID.Power:precedence=0;
													text="Power({0},{1})";
													exType=Exp.BaseType.Real;
													break;
				default:throw(new Exception(binary.GetType().Name+" was not handled"));
			}
			// ParanLeft and ParanRight receive this operator's precedence to decide whether each
			// operand needs wrapping before it is placed into the template.
			return(new GenerateExp(String.Format(text,left.ParanLeft(precedence),right.ParanRight(precedence)),precedence,exType));
		}

		/// <summary>
		/// Returns a String.Format placeholder such as "{1}", unchanged when no type is required or
		/// the types already match. Otherwise it is wrapped in a conversion: numeric and Boolean
		/// targets use StrToFloat, and a String target uses FloatToStr.
		/// </summary>
		private string coerce(int placeHolder,Exp.BaseType current, Exp.BaseType required)
		{
			string result="{"+placeHolder+"}";
			if(required!=Exp.BaseType.None)
			{
				if(current!=required)
					switch(required)
					{
						case Exp.BaseType.Integer:
						case Exp.BaseType.Real:
						case Exp.BaseType.Boolean:result="StrToFloat({"+placeHolder+"})";
													break;
						case Exp.BaseType.String:result="FloatToStr({"+placeHolder+"})";
													break;
					}
			}
			return(result);
		}

		/// <summary>
		/// Both unary operators use precedence 4, above every binary operator. Negation keeps its
		/// operand's type, and not always yields Boolean.
		/// </summary>
		public override GenerateExp GetUnary(Flowgorithm.NameMapList Mapping, Flowgorithm.Exp.UnaryOperator Operator)
		{
			int precedence=0;
			GenerateExp code=new GenerateExp();
			string text="";
			GenerateExp exp;
			Exp.BaseType expType=Exp.BaseType.None;

			exp=GetExp(Mapping,Operator.Operand);
			switch(Operator.ID)
			{
				case Exp.OperID.Negative:
					precedence=4;
					text="-{0}";
					expType=exp.Type;
					break;
				case Exp.OperID.Not:
					precedence=4;
					text="not {0}";
					expType=Exp.BaseType.Boolean;
					break;
				default:throw(new Exception(Operator.GetType().Name+" was not handled"));
			}
			// ParanUnary is given precedence 4, so an operand such as a + b can be wrapped before
			// the prefix is attached.
			return(new GenerateExp(String.Format(text,exp.ParanUnary(precedence)),precedence,expType));
		}
	}
}
