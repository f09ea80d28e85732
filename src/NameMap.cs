/*
 * Holds what a code generator needs about one renamed identifier: its value type, whether it is an
 * array, the name to emit, where it was defined and two index strings.
 */
using System;

namespace Flowgorithm
{
  class NameMap
  {
    public Exp.BaseType Type;
    public bool IsArray;
    public string NewName;
    public NameSource Source;
    public string Index0;
    public string Index1;

    /// <summary>
    /// A null new name is stored as an empty string. Source defaults to Unknown and both indices to
    /// empty strings.
    /// </summary>
    public NameMap(Exp.BaseType type, bool isArray, string newName)
    {
      if (newName == null)
        newName = "";
      Type = type;
      IsArray = isArray;
      NewName = newName;
      Source = NameSource.Unknown;
      Index0 = "";
      Index1 = "";
    }
    public NameMap(Exp.BaseType type, bool isArray, string newName, NameSource source)
    {
      if (newName == null)
        newName = "";
      Type = type;
      IsArray = isArray;
      NewName = newName;
      Source = source;
      Index0 = "";
      Index1 = "";
    }
    /// <summary>
    /// Only this overload sets the index strings, and they are stored as given, null included.
    /// </summary>
    public NameMap(Exp.BaseType type, bool isArray, string newName, NameSource source, string index0, string index1)
    {
      if (newName == null)
        newName = "";
      Type = type;
      IsArray = isArray;
      NewName = newName;
      Source = source;
      Index0 = index0;
      Index1 = index1;
    }

    /// <summary>
    /// Gives a lowercase label for Source. Unknown, and any value not listed, give "unknown".
    /// </summary>
    public string SourceName
    {
      get
      {
        switch (Source)
        {
          case NameSource.Function:
            return "function";
          case NameSource.Parameter:
            return "parameter";
          case NameSource.Declare:
            return "declare";
          default:
            return "unknown";
        }
      }
    }
  }
}
