/*
 * Turns a flowchart program into readable pseudocode in the current interface language rather than
 * in a programming language. Almost every line comes from a "Shape Verbose" translation template
 * fetched by caption. Its named placeholders are filled through a SmartString and rendered in the
 * text direction fixed once in the constructor. CreateProgram emits main and then the other
 * functions. Nested bodies are passed to CreateBlock with the indent raised by one, and
 * expressions are copied from the statements' own text through clean rather than rebuilt.
 */
using System;

namespace Flowgorithm
{
  class GeneratorAuto : CodeGenerator
  {
    static readonly string[] AutoKeywords = new string[] { };

    /// <summary>
    /// Chosen once from the translation's right-to-left flag and passed to SmartString.ToString
    /// when whole lines are rendered.
    /// </summary>
    private Stm.TextDirection direction;

    public override string[] Keywords
    {
      get
      {
        return AutoKeywords;
      }
    }
    public override string Key
    {
      get
      {
        return "auto";
      }
    }
    public override string Name
    {
      get
      {
        return "Auto pseudocode";
      }
    }
    public override string Extension
    {
      get
      {
        return "txt";
      }
    }
    public override bool IsTextRightToLeft
    {
      get
      {
        return translation.IsTextRightToLeft;
      }
    }
    public override string Options
    {
      get
      {
        return "";
      }
    }

    public GeneratorAuto(Translation trans)
    {
      translation = trans;
      if (trans.IsTextRightToLeft)
        direction = Stm.TextDirection.RightToLeft;
      else
        direction = Stm.TextDirection.LeftToRight;
    }

    public override bool CaseSensitive
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Returns an empty block, so this output has no separate function headers. CreateFunction
    /// writes each header itself.
    /// </summary>
    public override ColorCode CreateFunctionHeader(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
    {
      return new ColorCode();
    }
    /// <summary>
    /// Main uses the plain Function template with its translated name and an empty parameter list,
    /// puts its body at indent 1 and closes with End Block. The indent argument is not read, so
    /// main starts at indent 0.
    /// </summary>
    public override ColorCode CreateMain(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
    {
      Stm.SmartString text = new Stm.SmartString();
      ColorCode code = new ColorCode();

      text.Text = caption("Function");
      text["Name"] = translation.Get("Name", "Main");
      text["Parameters"] = "";
      code.Add(function, 0, text.ToString(direction));
      code.Add(CreateBlock(mapping, flags, 1, function.Body));
      code.Add(function, 0, caption("End Block"));
      return code;
    }
    /// <summary>
    /// Looks up a verbose shape caption and turns each {nl} marker into a space, so a caption laid
    /// out on several lines fits one output line; for example, "A{nl}B" becomes "A B".
    /// </summary>
    private string caption(string key)
    {
      return translation.Get("Shape Verbose", key).Replace("{nl}", " ");
    }
    /// <summary>
    /// Main comes first, then the remaining functions, both at indent 0. The parameter is not read.
    /// </summary>
    public override ColorCode CreateProgram(CodeFlags mapping)
    {
      ColorCode code = new ColorCode();

      code.Add(CreateMain(0));
      code.Add(CreateFunctions(0));
      return code;
    }
    /// <summary>
    /// Picks the Function Params template when there is at least one parameter and plain Function
    /// otherwise, then fills in the mapped name. A blank line goes first to separate functions.
    /// When the return type is not None, a Return Value line with the type name and the mapped
    /// return variable is placed at indent 1 after the body, just before End Block. The header and
    /// End Block are written at indent 0 whatever indent is passed.
    /// </summary>
    public override ColorCode CreateFunction(NameMapList mapping, CodeFlags flags, int indent, Stm.Function function)
    {
      Stm.SmartString text = new Stm.SmartString();
      Stm.SmartString paramTemplate = new Stm.SmartString();
      ColorCode code = new ColorCode();

      if (function.Parameters.Count >= 1)
      {
        paramTemplate.Text = caption("Function Params");
        paramTemplate["Parameters"] = getParameters(mapping, function.Parameters);
      }
      else
      {
        paramTemplate.Text = caption("Function");
      }

      paramTemplate["Name"] = mapping[function.Name].NewName;

      code.Add(0, "");
      code.Add(function, 0, paramTemplate.ToString(direction));
      code.Add(CreateBlock(mapping, flags, 1, function.Body));

      if (function.ReturnType != Exp.BaseType.None)
      {
        text.Text = caption("Return Value");
        text["Type"] = getTypeName(function.ReturnType);
        text["Variable"] = mapping[function.ReturnVariable].NewName;
        code.Add(function, 1, text.ToString(direction));
      }

      code.Add(function, 0, caption("End Block"));
      return code;
    }

    /// <summary>
    /// Maps the four value types to their translated names. Any other value, None included, yields
    /// an empty string.
    /// </summary>
    private string getTypeName(Exp.BaseType Type)
    {
      string typeName;
      switch (Type)
      {
        case Exp.BaseType.Boolean:
          typeName = translation.Get("Name", "Boolean");
          break;
        case Exp.BaseType.Integer:
          typeName = translation.Get("Name", "Integer");
          break;
        case Exp.BaseType.Real:
          typeName = translation.Get("Name", "Real");
          break;
        case Exp.BaseType.String:
          typeName = translation.Get("Name", "String");
          break;
        default:
          typeName = "";
          break;
      }
      return typeName;
    }
    /// <summary>
    /// Looks up the renamed variable and, with exactly one subscript, appends that subscript in
    /// brackets; for example, a mapped name score with a subscript rendering as i gives score[i].
    /// With no subscripts, or with two or more, the bare name is returned. The result carries the
    /// variable's mapped type.
    /// </summary>
    public override GenerateExp GetVariable(NameMapList mapping, string name, Exp.ExpressionList subscripts)
    {
      string newName;

      newName = mapping[name].NewName;
      if (subscripts.Count == 1)
      {
        newName += "[" + GetExp(mapping, subscripts).Text + "]";
      }
      return new GenerateExp(newName, 0, mapping[name].Type);
    }

    /// <summary>
    /// Renders each parameter with the Parameter or Parameter Array template, using its mapped name
    /// and type, and joins the results with ", ". Two parameters give "first, second" in their
    /// template form, and an empty list gives an empty string.
    /// </summary>
    private string getParameters(NameMapList mapping, Exp.ParameterList parameters)
    {
      int i;
      string param = "";
      NameMap map;
      Stm.SmartString text = new Stm.SmartString();

      for (i = 0; i < parameters.Count; i++)
      {
        map = mapping[parameters[i].Name];
        if (parameters[i].IsArray)
        {
          text.Text = (caption("Parameter Array"));
        }
        else
        {
          text.Text = (caption("Parameter"));
        }
        text["Name"] = map.NewName;
        text["type"] = getTypeName(map.Type);
        if (i > 0)
        {
          param += ", ";
        }
        param += text.ToString();
      }
      return param;
    }
    /// <summary>
    /// The variable and expression are the statement's own text passed through clean, not names
    /// renamed through mapping. The other statement methods below fill their slots the same way.
    /// </summary>
    public override ColorCode CreateAssign(NameMapList mapping, CodeFlags flags, int indent, Stm.Assign item)
    {
      Stm.SmartString text = new Stm.SmartString();

      text.Text = caption("Assign");
      text["variable"] = clean(item.VariableText);
      text["expression"] = clean(item.ExpressionText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    public override ColorCode CreateCall(NameMapList mapping, CodeFlags flags, int indent, Stm.Call item, NameMapList callMapping)
    {
      Stm.SmartString text = new Stm.SmartString();
      ColorCode code = new ColorCode();

      text.Text = caption("Call");
      text["call"] = clean(item.CallText);
      code.Add(item, indent, text.ToString(direction));
      return code;
    }
    /// <summary>
    /// Each line of the comment becomes its own output line prefixed with "... ", so a two-line
    /// comment gives two lines at the same indent.
    /// </summary>
    public override ColorCode CreateComment(NameMapList mapping, CodeFlags flags, int indent, Stm.Comment item)
    {
      string[] list = item.Text.Split('\n');
      ColorCode code = new ColorCode();
      int i;
      for (i = 0; i < list.Length; i++)
      {
        code.Add(item, indent, "... " + clean(list[i]));
      }
      return code;
    }
    /// <summary>
    /// Arrays use a template that also takes a size. Both the mapped name list and the statement's
    /// DeclareList are supplied, and the chosen template decides which of them appears.
    /// </summary>
    public override ColorCode CreateDeclare(NameMapList mapping, CodeFlags flags, int indent, Stm.Declare item)
    {
      Stm.SmartString text = new Stm.SmartString();
      if (item.IsArray)
      {
        text.Text = caption("Declare Array");
        text["size"] = clean(item.SizeText);
      }
      else
      {
        text.Text = caption("Declare");
      }
      text["type"] = getTypeName(item.Type);
      text["name"] = mapping.ToList(item.Names);
      text["variable"] = item.DeclareList();
      return new ColorCode(item, indent, text.ToString(direction));
    }
    /// <summary>
    /// Uses the translated Do and loop words directly rather than Shape Verbose captions. The
    /// condition is printed on the closing line, after the body.
    /// </summary>
    public override ColorCode CreateDo(NameMapList mapping, CodeFlags flags, int indent, Stm.DoLoop item)
    {
      Stm.SmartString text = new Stm.SmartString();
      ColorCode code = new ColorCode();

      text.Text = (clean(item.ExpressionText));
      code.Add(item, indent, translation.Get("Name", "Do"));
      code.Add(CreateBlock(mapping, flags, indent + 1, item.Body));
      code.Add(item, indent, translation.Get("Name", "loop") + " " + text.ToString(direction));
      return code;
    }
    /// <summary>
    /// A step of exactly "1", compared as text, picks the shorter For Inc or For Dec template.
    /// Anything else, such as "2" or even "1.0", picks the Step form. The loop variable is written
    /// as named in the statement, not as mapped.
    /// </summary>
    public override ColorCode CreateFor(NameMapList mapping, CodeFlags flags, int indent, Stm.ForLoop item)
    {
      NameMap map = mapping[item.Variable];
      Stm.SmartString text = new Stm.SmartString();
      ColorCode code = new ColorCode();
      string step = item.StepExpressionText;
      switch (item.Direction)
      {
        case Stm.LoopDirection.Increasing:
          if (step == "1")
            text.Text = caption("For Inc");
          else
            text.Text = caption("For Inc Step");
          break;
        case Stm.LoopDirection.Decreasing:
          if (step == "1")
            text.Text = caption("For Dec");
          else
            text.Text = caption("For Dec Step");
          break;
      }
      text["variable"] = item.Variable;
      text["Start"] = clean(item.StartExpressionText);
      text["End"] = clean(item.EndExpressionText);
      text["Step"] = clean(step);
      code.Add(item, indent, text.ToString(direction));
      code.Add(CreateBlock(mapping, flags, indent + 1, item.Body));
      code.Add(item, indent, caption("End Block"));
      return code;
    }
    /// <summary>
    /// The Else line and its second block appear only when the false branch holds at least one
    /// statement; otherwise the true block is closed directly with End Block.
    /// </summary>
    public override ColorCode CreateIf(NameMapList mapping, CodeFlags flags, int indent, Stm.IfBranch item)
    {
      Stm.SmartString text = new Stm.SmartString();
      ColorCode code = new ColorCode();

      text.Text = caption("If");
      text["Expression"] = clean(item.ExpressionText);
      if (item.FalseBlock.Count >= 1)
      {
        code.Add(item, indent, text.ToString(direction));
        code.Add(CreateBlock(mapping, flags, indent + 1, item.TrueBlock));
        code.Add(item, indent, caption("Else"));
        code.Add(CreateBlock(mapping, flags, indent + 1, item.FalseBlock));
        code.Add(item, indent, caption("End Block"));
      }
      else
      {
        code.Add(item, indent, text.ToString(direction));
        code.Add(CreateBlock(mapping, flags, indent + 1, item.TrueBlock));
        code.Add(item, indent, caption("End Block"));
      }
      return code;
    }
    public override ColorCode CreateInput(NameMapList mapping, CodeFlags flags, int indent, Stm.Input item)
    {
      Stm.SmartString text = new Stm.SmartString();

      text.Text = caption("Input");
      text["Variable"] = clean(item.VariableText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    public override ColorCode CreateOutput(NameMapList mapping, CodeFlags flags, int indent, Stm.Output item)
    {
      Stm.SmartString text = new Stm.SmartString();

      text.Text = caption("Output");
      text["Expression"] = clean(item.ExpressionText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    public override ColorCode CreateWhile(NameMapList mapping, CodeFlags flags, int indent, Stm.WhileLoop item)
    {
      Stm.SmartString text = new Stm.SmartString();
      ColorCode code = new ColorCode();

      text.Text = caption("While");
      text["Expression"] = clean(item.ExpressionText);
      code.Add(item, indent, text.ToString(direction));
      code.Add(CreateBlock(mapping, flags, indent + 1, item.Body));
      code.Add(item, indent, caption("End Block"));
      return code;
    }

    /// <summary>
    /// The turn direction picks the caption, and the expression fills the same slot in both cases.
    /// </summary>
    public override ColorCode CreateTurn(NameMapList mapping, CodeFlags flags, int indent, Stm.Turn item)
    {
      Stm.SmartString text = new Stm.SmartString();

      switch (item.Rotate)
      {
        case Stm.Turn.Direction.Left:
          text.Text = caption("Turn Left");
          break;
        case Stm.Turn.Direction.Right:
          text.Text = caption("Turn Right");
          break;
      }
      text["Expression"] = clean(item.ExpressionText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    /// <summary>
    /// The pen mode picks the caption, and the expression fills the same slot in both cases.
    /// </summary>
    public override ColorCode CreateForward(NameMapList mapping, CodeFlags flags, int indent, Stm.Forward item)
    {
      Stm.SmartString text = new Stm.SmartString();

      switch (item.Pen)
      {
        case Stm.Forward.PenMode.Down:
          text.Text = caption("Forward Pen Down");
          break;
        case Stm.Forward.PenMode.Up:
          text.Text = caption("Forward Pen Up ");
          break;
      }
      text["Expression"] = clean(item.ExpressionText);
      return new ColorCode(item, indent, text.ToString(direction));
    }

    /// <summary>
    /// Read or write access picks the template, and the expression fills the same slot in both
    /// cases.
    /// </summary>
    public override ColorCode CreateOpen(NameMapList mapping, CodeFlags flags, int indent, Stm.Open item)
    {
      Stm.SmartString text = new Stm.SmartString();

      switch (item.Mode)
      {
        case Exp.Stream.AccessMode.Read:
          text.Text = caption("Open Read");
          break;
        case Exp.Stream.AccessMode.Write:
          text.Text = caption("Open Write");
          break;
      }
      text["Expression"] = clean(item.ExpressionText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    /// <summary>
    /// Close takes no argument, so its caption is used as it is.
    /// </summary>
    public override ColorCode CreateClose(NameMapList mapping, CodeFlags flags, int indent, Stm.Close item)
    {
      return new ColorCode(item, indent, caption("Close"));
    }
    public override ColorCode CreateRead(NameMapList mapping, CodeFlags flags, int indent, Stm.Read item)
    {
      Stm.SmartString text = new Stm.SmartString();

      text.Text = caption("Read");
      text["Variable"] = clean(item.VariableText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    public override ColorCode CreateWrite(NameMapList mapping, CodeFlags flags, int indent, Stm.Write item)
    {
      Stm.SmartString text = new Stm.SmartString();

      text.Text = caption("Write");
      text["Expression"] = clean(item.ExpressionText);
      return new ColorCode(item, indent, text.ToString(direction));
    }
    /// <summary>
    /// Home likewise takes no argument and emits its caption unchanged.
    /// </summary>
    public override ColorCode CreateHome(NameMapList mapping, CodeFlags flags, int indent, Stm.Home item)
    {
      return new ColorCode(item, indent, caption("Home"));
    }
  }
}
