using static Flowgorithm.Flowchart;
using System;

namespace Flowgorithm
{
  /// <summary>
  /// No one in their right mind would write this.  However, this was still in the orginal
  /// version of Flowgorithm.  This was an awkward way to handle 2-type permuations of
  /// flags.  It is basically a paramter list with a parent so the translator whether a paramter
  /// is defined (and whether it's true or false).  This let us track types of expressions and left/right
  /// types of operators.
  /// </summary>
  class CodeFlags : Flowchart.NamedList
  {
    public Stm.StatementList Declares;
    public CodeFlags Parent;

    #region Constructors

    public CodeFlags() : base()
    {
      Declares = new Stm.StatementList();
      Parent = null;
    }

    public CodeFlags(CodeFlags parent) : base()
    {
      Declares = new Stm.StatementList();
      Parent = parent;
    }

    #endregion

    #region Overrides

    /// <summary>
    /// A flag that was never set reads as false, matching the indexer's fallback below.
    /// </summary>
    public override object NotFound(string name)
    {
      return false;
    }

    #endregion

    #region Private Functions

    private string fixName(string name)
    {
      // Flag names are trimmed and lowercased in HasFlags and Add, but the indexer and
      // SetTypeFlags use names as given, so only lowercase names match both ways.
      return ASCII.LCase(name.Trim());
    }

    private string getFlagTypeName(Exp.BaseType type)
    {
      string T;

      switch (type)
      {
        case Exp.BaseType.Boolean:
          T = "boolean";
          break;
        case Exp.BaseType.Integer:
          T = "integer";
          break;
        case Exp.BaseType.Real:
          T = "real";
          break;
        case Exp.BaseType.String:
          T = "string";
          break;
        default:
          // Any other type sets a "none" flag, which the clear methods never reset.
          T = "none";
          break;
      }
      return T;
    }

    private void clearTypeFlags(string suffix)
    {
      this["integer" + suffix] = false;
      this["real" + suffix] = false;
      this["boolean" + suffix] = false;
      this["string" + suffix] = false;
    }

    private void clearTypeFlags(string suffix1, string suffix2, string sep)
    {
      this["integer" + suffix1] = false;
      this["real" + suffix1] = false;
      this["boolean" + suffix1] = false;
      this["string" + suffix1] = false;

      this["integer" + suffix2] = false;
      this["real" + suffix2] = false;
      this["boolean" + suffix2] = false;
      this["string" + suffix2] = false;

      // All sixteen type pairs are reset so that only the pair set afterwards reads true in this
      // scope, hiding any pair set true in a parent.
      this["integer" + sep + "integer"] = false;
      this["integer" + sep + "real"] = false;
      this["integer" + sep + "boolean"] = false;
      this["integer" + sep + "string"] = false;

      this["real" + sep + "integer"] = false;
      this["real" + sep + "real"] = false;
      this["real" + sep + "boolean"] = false;
      this["real" + sep + "string"] = false;

      this["boolean" + sep + "integer"] = false;
      this["boolean" + sep + "real"] = false;
      this["boolean" + sep + "boolean"] = false;
      this["boolean" + sep + "string"] = false;

      this["string" + sep + "integer"] = false;
      this["string" + sep + "real"] = false;
      this["string" + sep + "boolean"] = false;
      this["string" + sep + "string"] = false;
    }

    #endregion

    #region Public Functions

    public void SetTypeFlags(Exp.BaseType type1, Exp.BaseType type2)
    {
      // For Integer and Real this sets "integer-1", "real-2" and "integer-real", and clears every
      // other one-sided and paired flag.
      SetTypeFlags(type1, "-1", type2, "-2", "-");
    }

    public void SetTypeFlags(Exp.BaseType type1, string suffix1, Exp.BaseType type2, string suffix2)
    {
      SetTypeFlags(type1, suffix1, type2, suffix2, "-");
    }

    public void SetTypeFlags(Exp.BaseType type1, string suffix1, Exp.BaseType type2, string suffix2, string betweenBoth)
    {
      // Clearing must come first; the set steps only turn flags on and would otherwise leave the
      // previous types on.
      clearTypeFlags(suffix1, suffix2, betweenBoth);

      // set each side independently 
      this[getFlagTypeName(type1) + suffix1] = true;
      this[getFlagTypeName(type2) + suffix2] = true;

      // set  both sides
      this[getFlagTypeName(type1) + betweenBoth + getFlagTypeName(type2)] = true;

    }

    public void SetTypeFlags(Exp.BaseType type)
    {
      clearTypeFlags("");
      this[getFlagTypeName(type)] = true;
    }

    public void SetTypeFlags(Exp.BaseType type, string suffix)
    {
      clearTypeFlags(suffix);
      this[getFlagTypeName(type) + suffix] = true;
    }

    /// <summary>
    /// Returns true if all of the provided paramters exist has been set true;
    /// </summary>
    /// <param name="names"></param>
    /// <returns></returns>
    public bool HasFlags(string names)
    {
      string[] name = getFlagNameList(names);

      bool B = true;
      // Stops at the first false entry, so the result is true only if every listed flag holds; an
      // empty string is true.
      for (int i = 0; B && i < name.Length; i++)
      {
        // Empty entries from doubled or trailing commas are skipped rather than failing the test.
        if (name[i] != "")
        {
          // A leading "~" requires the flag to be false, e.g. "integer-1,~string-2".
          if (name[i].StartsWith("~"))
          {
            string name2 = name[i].Substring(1);
            B = !this[name2];
          }
          else
            B = this[name[i]];
        }
      }

      return B;
    }

    /// <summary>
    /// Turns on all the provided parameters.
    /// </summary>
    /// <param name="names"></param>
    public void Add(string names)
    {
      // A blank list adds nothing; otherwise "~name" writes false into this scope, which hides a
      // true value in a parent.
      if (names.Trim() != "")
      {
        int i;
        string[] name = getFlagNameList(names);
        for (i = 0; i < name.Length; i++)
        {
          if (name[i].StartsWith("~"))
            this[name[i].Substring(1)] = false;
          else
            this[name[i]] = true;
        }
      }
    }

    #endregion

    #region Additional Getters/Settters

    private string[] getFlagNameList(string names)
    {
      string[] name = names.Split(',');
      for (int i = 0; i < name.Length; i++)
        name[i] = fixName(name[i]);
      return name;
    }

    /// <summary>
    /// Gets/sets paramter named 'name' to true or false.  If a flag is not found the 
    /// parent, if there is one, is checked, otherwise false is regurned.
    /// </summary>
    public bool this[string name]
    {
      get
      {
        // Values set in this scope shadow the parent chain, so a child can turn an inherited flag
        // off by storing false.
        if (Contains(name))
          return (bool)base[name];
        else if (Parent != null)
          return Parent[name];
        else
          return false;
      }
      set
      {
        // Writes only to this scope, never to Parent.
        base[name] = value;
      }
    }

    #endregion

    #region Additional Functions

    public override string ToString()
    {
      int i;
      string S, S2 = "";
      for (i = 0; i < this.Count; i++)
      {
        // Flags that are true are written with "~", the reverse of the prefix meaning used by
        // HasFlags and Add.
        if ((bool)this[i])
          S = "~" + NameAt(i);
        else
          S = NameAt(i);

        if (i != 0)
          S2 += ", ";
        S2 += S;
      }
      return S2;
    }

    #endregion

  }
}
