using static Flowgorithm.Flowchart;
using System;

namespace Flowgorithm
{
  /// <summary>
  /// This class was added to make translation easier.
  /// The import problem is that each variable or routine in all Flowcharts is its own entity.
  /// Because of this, we used to have a bunch of versions of printf (printf1, printf2, etc) and it was 
  /// very difficult to generate clean output (it would look like:
  /// privateStaticVoid printf1(String value) sout(value) endMethod
  ///   
  /// Now that we have a mapping,  we can now map different routines to the same name so, they can be redefined easily.  For example, input_YNC could map to printf1 if that's the only place the routine is used, or it
  /// could map to pritnf2 and printf2 could contain a completely separate section.
  /// </summary>
  class NameMapList : Flowchart.NamedList
  {
    public NameMapList Parent;

    public int Add(string Name, NameMap Value)
    {
      return base.Add(Name, Value);
    }

    /// <summary>
    /// Get a Namemap at a specific index.
    /// </summary>
    public new NameMap this[int Index]
    {
      get
      {
        return (NameMap)base[Index];
      }
      set
      {
        base[Index] = value;
      }
    }

    /// <summary>
    /// Gets/sets a NameMap give its Name.
    /// </summary>
    public new NameMap this[string Name]
    {
      get
      {
        if (Contains(Name))
          return (NameMap)base[Name];
        else
          if (Parent != null)
          return Parent[Name];
        else
        {
          // Only the outermost list with no parent creates missing entries, so an unknown name
          // looked up from a child list is added to the root and shared by every scope below it.
          NameMap NM = new NameMap(Exp.BaseType.None, false, Name);
          // Storing the new map means later lookups of the same name return this same object, so
          // changes to its NewName persist.
          Add(Name, NM);
          return NM;
        }
      }
      set
      {
        base[Name] = value;
      }
    }

    /// <summary>
    /// Creates and empty NameMapList to maps names.
    /// </summary>
    public NameMapList() : base()
    {
    }

    /// <summary>
    /// Creates an empty NameMapList to map names, with a parent list.
    /// </summary>
    /// <param name="parent"></param>
    public NameMapList(NameMapList parent) : base()
    {
      Parent = parent;
    }

    /// <summary>
    /// Called when a name is not found in the list.  Returns a new, empty NameMap.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public override object NotFound(string name)
    {
      // Gives lookups that bypass the indexer above an empty map with no type, not an exception.
      return new NameMap(Exp.BaseType.None, false, "");
    }

    /// <summary>
    /// Writes a list of the mapped names that match the names given. For example, if we want
    /// to write out formatting output for printf, we need to know what name printf actually maps to 
    /// in this Flowchart.
    /// </summary>
    /// <param name="names"></param>
    /// <returns></returns>
    public string ToList(Stm.StringList names)
    {
      return ToList(names, "", "");
    }

    /// <summary>
    /// Writes a list of the mapped names that match the names given. For example, if we want
    /// to write out formatting output for printf, we need to know what name printf actually maps to 
    /// in this Flowchart.
    /// </summary>
    /// <param name="names"></param>
    /// <param name="prefix">A string that prefixes each name written to the list</param>
    /// <param name="postfix">A string that postfixes each name written to the list</param>
    /// <returns></returns>
    public string ToList(Stm.StringList names, string prefix, string postfix)
    {
      // Each name goes through the indexer, so a name not found in any scope is added to the root
      // list as a side effect.
      int i;
      string S = "";
      for (i = 0; i < names.Count; i++)
      {
        // Separator before every item but the first; for names a, b with prefix "&" the result is
        // "&A, &B" using each mapped NewName.
        if (i != 0)
          S += ", ";
        S += prefix + this[names[i]].NewName + postfix;
      }
      return S;
    }
  }
}
