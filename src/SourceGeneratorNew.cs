/*
 * Turns a program's statement and expression trees into lines of source text for a target
 * language. Helpers fix the case of a name's first letter, replace control characters and build
 * quoted literals. Virtual Format methods return default text templates with a precedence and
 * type, which a subclass can override per operator, function and statement. GetExp walks an
 * expression tree and hands each node to GetCall, GetBinary, GetUnary, GetFunction or GetVariable,
 * which resolve names through a NameMapList. Output goes through the Add overloads, which insert
 * blank lines between groups, and scanUsage records the features a program uses in a CodeUsage.
 */
namespace Flowgorithm {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    

    public abstract class SourceGeneratorNew : ColoredCode {
        public NameMapList GlobalMapping;

        public CodeUsage GlobalUsage;

        public Stm.Program program;
        
        /// <summary>
        /// Precedence given to variable reads, calls, argument lists and fully parenthesized binary
        /// results, so they outrank every operator or function level used here (at most 100).
        /// Because of this, GetUnary never wraps them: negating a call gives "-f(x)", not
        /// "-(f(x))".
        /// </summary>
        private const int MAX = 10000;

        /// <summary>
        /// Uppercases only the first character and keeps the rest, so "totalSum" becomes
        /// "TotalSum". The empty check is needed because text[0] would throw on ""; a null argument
        /// is not equal to "" and throws at the index.
        /// </summary>
        public string ToProperCase(string text) {
            if (text != "") {
                return char.ToUpper(text[0]) + text.Substring(1);
            } else {
                return "";
            }
        }

        /// <summary>
        /// Lowercases only the first character, so "TotalSum" becomes "totalSum"; an empty string
        /// returns "" for the same reason as ToProperCase.
        /// </summary>
        public string ToCamelCase(string text) {
            if (text != "") {
                return char.ToLower(text[0]) + text.Substring(1);
            } else {
                return "";
            }
        }

        /// <summary>
        /// Replaces each control character, such as a tab or newline, with a single space, so the
        /// result has the same length as the input: "a\tb" becomes "a b".
        /// </summary>
        public string CleanString(string text) {
            int i;
            string Out = "";
            
            for (i = 0; i < text.Length; i++) {
                if (char.IsControl(text[i])) {
                    Out += " ";
                } else {
                    Out += text[i];
                }
            }      
            return Out;
        }
        
        /// <summary>
        /// Double-quoted literal that escapes quotes and backslashes: the input a"b\c gives
        /// "a\"b\\c". Control characters become spaces inside ToStringLiteral.
        /// </summary>
        public string ToCStringLiteral(string text) {
            return ToStringLiteral(text, "\"", new ReplaceCh('"', "\\\""), new ReplaceCh('\\', "\\\\"));            
        }

        /// <summary>
        /// Single-quoted form of the same rule: a'b gives 'a\'b'. The length of the text is not
        /// checked, so several characters come back inside one pair of quotes.
        /// </summary>
        public string ToCCharLiteral(string text) {
            return ToStringLiteral(text, "\'", new ReplaceCh('\'', "\\\'"), new ReplaceCh('\\', "\\\\"));
        }

        /// <summary>
        /// For each character, control characters first become a space; then the replace rules are
        /// searched in order and the first whose Find equals the character wins. Replacement text
        /// is not scanned again, so the backslash added for a quote is not doubled. Empty text
        /// yields just two delimiters.
        /// </summary>
        public string ToStringLiteral(string text, string delimiter, params ReplaceCh[] replaces) {
            int i;
            string result = "";
            for (i = 0; i < text.Length; i++) {
                char ch = text[i];
                bool flag, done;
                int j;
                string newText;
                
                if (char.IsControl(ch)) {
                    newText = " ";
                } else {
                    newText = ch.ToString();
                }

                j = 0;
                // The loop ends either on the first matching rule or, through the break, once
                // every rule has been tried without a match.
                for (done = false; !done; ) {
                    if (j >= replaces.Length) {
                        break;
                    }
                    // The match is made against the original character, not newText, so a rule
                    // whose Find is a control character overrides the space chosen above.
                    if (replaces[j].Find == ch) {
                        done = true;
                        newText = replaces[j].ReplaceBy;
                    }
                    j++;
                }

                result += newText;
            }
            return delimiter + result + delimiter;

        }


        public virtual string FormatLiteralString() { return ""; }
        public virtual string IncompletePrefix() { return "... "; }
        public virtual void FormatHeader(NameMapList mapping, Stm.Function function) {}
        /// <summary>
        /// The default name formats return fixed text with a braced slot, and nothing in this class
        /// fills those slots in; subclasses return their own text.
        /// </summary>
        public virtual string FormatVariableName(string name) { return "{Name}"; }
        public virtual string FormatFunctionName(string name) { return "{Name}"; }

        public virtual string FormatFunction(NameMapList mapping, Stm.Function function) { return ""; }

        public virtual string FormatMain(NameMapList mapping, Stm.Function function) { return ""; }

        public virtual string FormatAssign(NameMapList Mapping, Stm.Assign item) { return "Assign {Variable} = {Expression}"; }

        public virtual string FormatCall(NameMapList Mapping, Stm.Call item) { return "Call {Name}({Arguments})"; }

        public virtual string FormatComment(Stm.Comment item) { return "... {Text}"; }

        public virtual string FormatDeclare(NameMapList Mapping, Stm.Declare item) { return "Declare {Name} As {Type}"; }

        public virtual string FormatDeclareArray(NameMapList Mapping, Stm.Declare item) { return "Declare {Name} As {Type}({Count})"; }

        /// <summary>
        /// The default text spans three lines joined by "\n", with the block marker on the middle
        /// line.
        /// </summary>
        public virtual string FormatDo(NameMapList Mapping, int Indent, Stm.DoLoop item) { return "Do\n#{Block}\nLoop While {Expression}"; }

        public virtual string FormatFor(NameMapList Mapping, int Indent, Stm.ForLoop item) { return ""; }
        
        public virtual string FormatIf(NameMapList Mapping, int Indent, Stm.IfBranch item) { return ""; }

        public virtual string FormatInput(NameMapList Mapping, int Indent, Stm.Input item) { return ""; }

        public virtual string FormatOutput(NameMapList Mapping, int Indent, Stm.Output item) { return ""; }

        public virtual string FormatWhile(NameMapList Mapping, int Indent, Stm.WhileLoop item) { return ""; }

        /// <summary>
        /// A parenthesized operand gets precedence 1000 and keeps its operand's type, so it
        /// outranks every level below and ParanLeft or ParanRight never wraps it a second time.
        /// </summary>
        public virtual ExpFormat FormatExpParan(ExpFormat operand) {
            return new ExpFormat("({Operand})", 1000, operand.Type);
        }

        /// <summary>
        /// Default precedence levels, from loosest to tightest: or 1, and 2, comparisons 3, concat
        /// 4, add and subtract 5, multiply and divide 6, power 7, unary 8, functions 100.
        /// Subclasses are expected to keep this ordering consistent with the target language.
        /// </summary>
        public virtual ExpFormat FormatExpOr(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} or {right}", 1, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpAnd(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} and {right}", 2, Exp.BaseType.Boolean);
        }

        /// <summary>
        /// All six comparisons share level 3. With ParanLeft and ParanRight, a comparison on the
        /// left of another comparison stays bare, while one on the right gets wrapped.
        /// </summary>
        public virtual ExpFormat FormatExpLessThan(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} < {right}", 3, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpLessThanEqual(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} <= {right}", 3, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpGreaterThan(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} > {right}", 3, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpGreaterThanEqual(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} >= {right}", 3, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpEqualTo(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} == {right}", 3, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpNotEqualTo(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} != {right}", 3, Exp.BaseType.Boolean);
        }

        public virtual ExpFormat FormatExpConcat(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} & {right}", 4, Exp.BaseType.Boolean);
        }
        
        public virtual ExpFormat FormatExpAdd(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} + {right}", 5, Exp.BaseType.Real);
        }

        /// <summary>
        /// Add and subtract share level 5. That is why the right-side rule matters: a - (b - c)
        /// keeps its parentheses, while (a - b) - c prints as a - b - c.
        /// </summary>
        public virtual ExpFormat FormatExpSubtract(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} - {right}", 5, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatExpMultiply(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} * {right}", 6, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatExpDivide(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} / {right}", 6, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatExpPower(ExpFormat left, ExpFormat right) {
            return new ExpFormat("{left} ^ {right}", 7, Exp.BaseType.Real);
        }
   
        /// <summary>
        /// Negate and not share level 8, above power at 7, so an operand built from a power or any
        /// binary operator is wrapped when placed under them.
        /// </summary>
        public virtual ExpFormat FormatExpNegate(ExpFormat operand) {
            return new ExpFormat("-{Operand}", 8, Exp.BaseType.Real);
        }
                
        public virtual ExpFormat FormatExpNot(ExpFormat operand) {
            return new ExpFormat("not {operand}", 8, Exp.BaseType.Boolean);           
        }

        /// <summary>
        /// Each built-in function uses level 100 and a fixed result type that does not depend on
        /// the operand: Len and ToCode give Integer, Char and ToString give String, and Abs gives
        /// Real.
        /// </summary>
        public virtual ExpFormat FormatFuncAbs(ExpFormat operand) {
            return new ExpFormat("Abs({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncArcCos(ExpFormat operand) {
            return new ExpFormat("ArcCos({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncArcSin(ExpFormat operand) {
            return new ExpFormat("ArcSin({1}", 100, Exp.BaseType.Real);
        }
        
        public virtual ExpFormat FormatFuncArcTan(ExpFormat operand) {
            return new ExpFormat("ArcTan({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncChar(ExpFormat operand) {
            return new ExpFormat("Char({1}, {1}", 100, Exp.BaseType.String);
        }
        
        public virtual ExpFormat FormatFuncCos(ExpFormat operand) {
            return new ExpFormat("Cos({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncToFixed(ExpFormat operand) {
            return new ExpFormat("ToFixed({1}, {1}", 100, Exp.BaseType.String);
        }
        
        public virtual ExpFormat FormatFuncInt(ExpFormat operand) {
            return new ExpFormat("Int({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncLen(ExpFormat operand) {
            return new ExpFormat("Len({1}", 100, Exp.BaseType.Integer);
        }
        
        public virtual ExpFormat FormatFuncLog(ExpFormat operand) {
            return new ExpFormat("Log({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncLog10(ExpFormat operand) {
            return new ExpFormat("Log10({1}", 100, Exp.BaseType.Real);
        }

        /// <summary>
        /// Pi takes no argument; the operand is ignored and the text has no slot.
        /// </summary>
        public virtual ExpFormat FormatFuncPi(ExpFormat operand) {
            return new ExpFormat("Pi", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncRandom(ExpFormat operand) {
            return new ExpFormat("Random({1}", 100, Exp.BaseType.Integer);
        }
        
        public virtual ExpFormat FormatFuncSgn(ExpFormat operand) {
            return new ExpFormat("Sgn({1}", 100, Exp.BaseType.Integer);
        }
        
        public virtual ExpFormat FormatFuncSin(ExpFormat operand) {
            return new ExpFormat("Sin({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncSize(ExpFormat operand) {
            return new ExpFormat("Size({1}", 100, Exp.BaseType.Integer);
        }

        public virtual ExpFormat FormatFuncSqrt(ExpFormat operand) {
            return new ExpFormat("Sqrt({1}", 100, Exp.BaseType.Real);
        }
        
        public virtual ExpFormat FormatFuncTan(ExpFormat operand) {
            return new ExpFormat("Tan({1}", 100, Exp.BaseType.Real);
        }

        public virtual ExpFormat FormatFuncToChar(ExpFormat operand) {
            return new ExpFormat("ToChar({1}", 100, Exp.BaseType.String);
        }
        
        public virtual ExpFormat FormatFuncToCode(ExpFormat operand) {
            return new ExpFormat("ToCode({1}", 100, Exp.BaseType.Integer);
        }
        
        public virtual ExpFormat FormatFuncToInteger(ExpFormat operand) {
            return new ExpFormat("ToInteger({1}", 100, Exp.BaseType.Integer);
        }
        
        public virtual ExpFormat FormatFuncToReal(ExpFormat operand) {
            return new ExpFormat("ToReal({1}", 100, Exp.BaseType.Real);
        }
        
        public virtual ExpFormat FormatFuncToString(ExpFormat operand) {
            return new ExpFormat("ToString({1}", 100, Exp.BaseType.String);
        }

        public virtual void Generate(Stm.Program sourceProgram) { }

        /// <summary>
        /// Picks a branch by the node's runtime type, and each branch returns text together with a
        /// precedence and type. A node type matched by no branch yields an empty default
        /// GenerateExp instead of throwing.
        /// </summary>
        public virtual GenerateExp GetExp(NameMapList mapping, Exp.IExpression expression) {
            GenerateExp result = new GenerateExp();
            if (expression is Exp.Get) {
                Exp.Get get = (Exp.Get) expression;
                NameMap nameMap = mapping[get.Name];
                // The result is rebuilt with MAX, so the precedence 0 that GetVariable reports is
                // seen only by callers that use GetVariable directly. The type comes from the map
                // entry for the name.
                return new GenerateExp(GetVariable(mapping, get.Name, get.Subscript).Text, MAX, nameMap.Type);                
            } else if (expression is Exp.Call) {
                return GetCall(mapping, (Exp.Call) expression);
            } else if (expression is Exp.BinaryOperator) {
                return GetBinary(mapping, (Exp.BinaryOperator) expression);
            } else if (expression is Exp.UnaryOperator) {
                return GetUnary(mapping, (Exp.UnaryOperator) expression);
            } else if (expression is Exp.Func) {
                return GetFunction(mapping, (Exp.Func) expression);
            } else if (expression is Exp.Instance) {
                // IsAtomic is set on the returned object after getInstance builds it.
                result = getInstance(mapping, (Exp.Instance) expression);
                result.IsAtomic = true;
                return result;
            } else if (expression is Exp.ExpressionList) {
                // Joins the items with ", ", so the items x and 2 give "x, 2" and an empty list
                // gives "". The same branch serves call arguments, function arguments and
                // subscripts.
                int i;
                string text2 = "";
                Exp.ExpressionList list = (Exp.ExpressionList) expression;
                for (i = 0; i < list.Count; i++) {
                    if (i > 0) {
                        text2 += ", ";
                    }
                    text2 = text2 + GetExp(mapping, list[i]).Text;
                }
                return new GenerateExp(text2, MAX, Exp.BaseType.None);
            } else {
                return new GenerateExp();
            }
        }

        /// <summary>
        /// Uses the mapped NewName in place of the source name, so a call whose name maps to addTwo
        /// with arguments a and b gives "addTwo(a, b)". The result type is the map entry's type.
        /// </summary>
        public virtual GenerateExp GetCall(NameMapList mapping, Exp.Call call) {
            NameMap nameMap = mapping[call.Name];
            return new GenerateExp(nameMap.NewName + "(" + GetExp(mapping, call.Arguments).Text + ")", MAX, nameMap.Type);
        }

        /// <summary>
        /// Both operands are generated first and then placed on either side of binary.ToString(),
        /// with no spaces added and parentheses around the whole. Because the result is always
        /// wrapped, operand precedence is not consulted and the result gets MAX.
        /// </summary>
        public virtual GenerateExp GetBinary(NameMapList mapping, Exp.BinaryOperator binary) {
            GenerateExp result = new GenerateExp();
            GenerateExp generateExp = GetExp(mapping, binary.Left);
            GenerateExp generateExp2 = GetExp(mapping, binary.Right);
            return new GenerateExp("(" + generateExp.Text + binary.ToString() + generateExp2.Text + ")", MAX, Exp.BaseType.None);
        }

        /// <summary>
        /// The operand is generated before the operator is chosen, and it is wrapped when its
        /// precedence is below 8. A call has MAX and stays bare, giving "-f(x)". A result taken
        /// straight from GetVariable has precedence 0 and would come out as "-(x)".
        /// </summary>
        public virtual GenerateExp GetUnary(NameMapList mapping, Exp.UnaryOperator unary) {
            int precedence = 0;
            GenerateExp result = new GenerateExp();
            string text;
            string text2 = "";
            GenerateExp generateExp;
            Exp.BaseType type = Exp.BaseType.None;
            generateExp = GetExp(mapping, unary.Operand);
            switch (unary.ID) {
                case Exp.OperID.Negative:
                    precedence = 8;
                    text2 = "-{0}";
                    // Negation keeps the operand's type, so negating an Integer stays Integer; not
                    // always yields Boolean.
                    type = generateExp.Type;
                    break;
                case Exp.OperID.Not:
                    precedence = 8;
                    text2 = "! {0}";
                    type = Exp.BaseType.Boolean;
                    break;
                // Operators other than negative and not throw, with the node's type name in the
                // message.
                default:
                    throw new Exception(unary.GetType().Name + " was not handled");            
            }
           if (generateExp.Precedence < precedence) {
               text = "(" + generateExp.Text + ")";
           } else {
               text = generateExp.Text;
           }
            // text2 is a string.Format pattern, and {0} receives the operand text chosen above.
            return new GenerateExp(string.Format(text2, text), precedence, type);
        }

        /// <summary>
        /// The function name is the name of the func.ID enum member, written before the argument
        /// list. The result type is None, so callers cannot tell a numeric result from a string one
        /// here.
        /// </summary>
        public virtual GenerateExp GetFunction(NameMapList mapping, Exp.Func func) {
            GenerateExp generateExp = GetExp(mapping, func.Arguments);
            return new GenerateExp(func.ID.ToString() + "(" + generateExp.Text + ")", MAX, Exp.BaseType.None);
        }

        /// <summary>
        /// Starts from the mapped name and appends one bracketed subscript only when there is
        /// exactly one. With one subscript, a variable mapped to scores and indexed by i gives
        /// "scores[i]"; with none, or with two or more, the bare name is returned.
        /// </summary>
        public virtual GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts) {
            string text = mapping[name].NewName;
            if (subscripts.Count == 1) {
                text += "[" + GetExp(mapping, subscripts).Text + "]";
            }
            return new GenerateExp(text, 0, mapping[name].Type);
        }

        private GenerateExp getInstance(NameMapList mapping, Exp.Instance instance) {
            return new GenerateExp();
        }

        public virtual void CreateBlock(NameMapList Mapping, int Indent, Stm.Block Block) {}

        /// <summary>
        /// Passing the source statement lets addWithBreaks see the statement kind, and so decide
        /// whether a blank line goes before this line.
        /// </summary>
        public void Add(Stm.IStyled source, int indent, string text) {            
            addWithBreaks(new ColoredLine(source, indent, text));
        }

        /// <summary>
        /// A line with no source never starts a break after itself. It still gets a blank line
        /// before it when it directly follows a declaration at the same indent.
        /// </summary>
        public void Add(int indent, string text) {
            addWithBreaks(new ColoredLine(null, indent, text));
        }

        /// <summary>
        /// Compares the new line with the last line already added; when there is none, an empty
        /// sourceless line stands in, so no blank line is added at the start.
        /// </summary>
        private void addWithBreaks(ColoredLine line) {
            Stm.StmID lastID = Stm.StmID.None;
            Stm.StmID thisID = Stm.StmID.None;
            ColoredLine previous = Last;
            if (previous == null) {
                previous = new ColoredLine(null, 0, "");
            }

            if (previous.Source is Stm.Statement) {
                lastID = ((Stm.Statement) previous.Source).ID;
            }

            if (line.Source is Stm.Statement) {
                thisID = ((Stm.Statement) line.Source).ID;
            }

            // A break needs the same indent and a previous line with a source. For Declare,
            // Declare, Assign at one indent, a blank line goes before Assign. For Assign then
            // Comment, a blank line goes before Comment, while Comment then Comment gets none.
            if (previous.Indent == line.Indent &&
                previous.Source != null) {
                if ((lastID == Stm.StmID.Declare && thisID != Stm.StmID.Declare) ||
                    ((lastID != Stm.StmID.Comment) && (thisID == Stm.StmID.Comment))) {
                    // The blank line goes to the single-argument Add rather than back through this
                    // method. Since the blank line has no source, the line after it cannot trigger
                    // a second break.
                    Add(new ColoredLine(null, line.Indent, ""));                    
                }
            }
            Add(line);
        }

        /// <summary>
        /// Walks SubExpressions depth first and then the bodies of loop and if statements, so
        /// nested blocks are scanned too. Flags are only ever set to true, which lets one CodeUsage
        /// gather results across several scans. A null scan, such as a missing FalseBlock, simply
        /// returns.
        /// </summary>
        private void scanUsage(Exp.IExpression scan, CodeUsage usage) {
            if (scan != null) {
                for (int i = 0; i < scan.SubExpressions.Count; i++) {
                    Exp.IExpression node = scan.SubExpressions[i];
                    if (node is Exp.Random) {
                        usage.Random = true;
                    } else if (node is Stm.Input) {
                        usage.Input = true;
                    } else if (node is Stm.Output) {
                        usage.Output = true;
                    } else if (node is Exp.Char) {
                        usage.Char = true;
                    } else if (node is Exp.Sgn) {
                        usage.Sign = true;
                    } else if (node is Exp.Pi) {
                        usage.Pi = true;
                    } else if (node is Exp.ArcCos) {
                        usage.ArcCos = true;
                    } else if (node is Exp.ArcSin) {
                        usage.ArcSin = true;
                    } else if (node is Exp.Log10) {
                        usage.Log10 = true;
                    } else if (node is Exp.Fixed) {
                        usage.ToFixed = true;
                    } else if (node is Exp.ToStringFn) {
                        usage.ToStringFn = true;
                    } else if (node is Stm.Declare) { 
                        if (((Stm.Declare) node).IsArray) {
                            usage.Array = true;
                        }
                        usage.Declares.Add(node);
                    }

                    // A null entry fails every type test above and is skipped here before the
                    // recursion.
                    if (node != null) {
                        scanUsage(node, usage);
                    }
                }

                if (scan is Stm.DoLoop) {
                    scanUsage(((Stm.DoLoop) scan).Body, usage);
                } else if (scan is Stm.ForLoop) {
                    scanUsage(((Stm.ForLoop) scan).Body, usage);
                } else if (scan is Stm.IfBranch) {
                    // Both branches of an if are scanned, so a feature used only in the false
                    // branch is still recorded.
                    scanUsage(((Stm.IfBranch) scan).TrueBlock, usage);
                    scanUsage(((Stm.IfBranch) scan).FalseBlock, usage);
                } else if (scan is Stm.WhileLoop) {
                    scanUsage(((Stm.WhileLoop) scan).Body, usage);
                }
            }
        }

        private NameMapList mapGlobalNames(Stm.Program program) {
            return new NameMapList();
        }

        /// <summary>
        /// An empty name becomes "MISSING" before the naming convention is applied. The result is
        /// compared with every keyword, ignoring case unless caseSensitive is set. For example,
        /// "print" under ForceProper becomes "Print", which matches the keyword "print"
        /// case-insensitively, so a conflictFormat of "{0}_" yields "Print_". With caseSensitive
        /// set there is no match, and "Print" is returned unchanged.
        /// </summary>
        private string makeIdentifier(string original, string[] keywords, bool caseSensitive, string conflictFormat, NamingConvention convention) {
            bool hasConflict = false;
            string text2;

            if (original == "") {
                original = "MISSING";
            }

            switch(convention) {
            case NamingConvention.ForceProper:
                text2 = ToProperCase(original);
                break;                
            case NamingConvention.ForceCamel:
                text2 = ToCamelCase(original);
                break;
            default:                
                text2 = original;
                break;
            }
            hasConflict = false;
            foreach (string text3 in keywords) {
                if (String.Compare(text3, text2, !caseSensitive) == 0) {
                    hasConflict = true;
                }
            }
            if (hasConflict) {
                return String.Format(conflictFormat, text2);
            } else {
                return text2;
            }
        }

        private NameMapList mapFunction(Stm.Function func) {
            return new NameMapList();
        }

        private void buildMapBlock(NameMapList Map, Stm.Block Block) {}

        /// <summary>
        /// Generated text together with its precedence (higher binds tighter) and result type. The
        /// Paran methods decide whether the text needs parentheses when it becomes an operand of an
        /// operator at a required level.
        /// </summary>
        public class ExpFormat {
            public string Text;
            public int Precedence;
            public Exp.BaseType Type;
            public bool IsAtomic;

            public ExpFormat() {
                Text = "";
                Precedence = 0;
                Type = Exp.BaseType.None;
                IsAtomic = false;                
            }

            public ExpFormat(string Text, int Precedence, Exp.BaseType Type) {
                this.Text = Text;
                this.Precedence = Precedence;
                this.Type = Type;
                this.IsAtomic = false;
            }

            /// <summary>
            /// A left operand stays bare at an equal level, because operators at the same level
            /// group left first: "a - b" at level 5 under subtract stays bare, giving a - b - c.
            /// </summary>
            public string ParanLeft(int requiredPrecedence) {
                if (Precedence >= requiredPrecedence) {
                    return Text;
                } else {
                    return "(" + Text + ")";
                }
            }

            /// <summary>
            /// A right operand must be strictly higher to stay bare. So "b - c" at level 5 under
            /// subtract becomes "(b - c)", and "a + b" under multiply at level 6 is wrapped as
            /// well.
            /// </summary>
            public string ParanRight(int requiredPrecedence) {
                if (Precedence > requiredPrecedence) {
                    return Text;
                } else {
                    return "(" + Text + ")";
                }
            }

            /// <summary>
            /// A unary operand follows the right-side rule, so an operand at the same level is
            /// wrapped: negating "-x" at level 8 gives "-(-x)".
            /// </summary>
            public string ParanUnary(int requiredPrecedence) {
                return ParanRight(requiredPrecedence);
            }

            public override string ToString() {
                return Text;
            }

            /// <summary>
            /// Characters count as strings here, so a Character operand passes the IsString test.
            /// </summary>
            public bool IsString {
                get {
                    return Type == Exp.BaseType.Character || Type == Exp.BaseType.String;                    
                }
            }

            public bool IsNumber {
                get {
                    return Type == Exp.BaseType.Integer || Type == Exp.BaseType.Real;
                }
            }

            public bool IsReal {
                get {
                    return Type == Exp.BaseType.Real;
                }
            }

            public bool IsInteger {
                get {
                    return Type == Exp.BaseType.Integer;
                }
            }
        }
        
        /// <summary>
        /// One character-to-text substitution for ToStringLiteral; ReplaceBy may be longer than one
        /// character, as with the two-character escapes.
        /// </summary>
        public struct ReplaceCh {
            public char Find;
            public string ReplaceBy;
            
            public ReplaceCh(char find, string replaceBy) {
                this.Find = find;
                this.ReplaceBy = replaceBy;
            }
        }
    }
}
