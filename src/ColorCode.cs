using System.Collections;
using static Flowgorithm.Stm;

namespace Flowgorithm
{
  /// <summary>
  /// No one will ever write this either.  This is used in translations.  It's a list of
  /// of lines, that are indented and may have colorization.
  /// </summary>
  class ColorCode
  {
    ArrayList lines;

    #region Constructors

    public ColorCode()
    {
      lines = new ArrayList();
    }

    public ColorCode(Stm.IStyled source, int indent, string text)
    {
      lines = new ArrayList();
      // Starts the code with one line already in it.
      lines.Add(new ColorLine(source, indent, text));
    }

    #endregion

    #region Getters/Setters

    /// <summary>
    /// Gets the line at the indicated index
    /// </summary>
    public ColorLine this[int index]
    {
      get
      {
        // Returns null rather than throwing if the stored item is not a ColorLine; an out-of-range
        // index still throws.
        return lines[index] as ColorLine;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Add a single colorLine
    /// </summary>
    /// <param name="line"></param>
    public void Add(ColorLine line)
    {
      lines.Add(line);
    }

    /// <summary>
    /// Adds all the lines of the provided code to existing code.
    /// </summary>
    /// <param name="code"></param>
    public void Add(ColorCode code)
    {
      // Copies references, so both ColorCode objects share the same ColorLine instances, and a
      // change to one line shows in both.
      for (int i = 0; i < code.Count; i++)
        lines.Add(code[i]);
    }

    /// <summary>
    /// Adds a new line by given parameters.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="indent"></param>
    /// <param name="text"></param>
    public void Add(Stm.IStyled source, int indent, string text)
    {
      lines.Add(new ColorLine(source, indent, text));
    }

    /// <summary>
    /// Adds a new line by given parameters.
    /// </summary>
    /// <param name="indent"></param>
    /// <param name="text"></param>
    public void Add(int indent, string text)
    {
      // Lines with no source have no styling object; readers of Source must allow null.
      lines.Add(new ColorLine(null, indent, text));
    }

    /// <summary>
    /// Clears all entries.
    /// </summary>
    public void Clear()
    {
      lines.Clear();
    }
    #endregion

    #region Getters/Setters
    /// <summary>
    /// Gets the count of entries.
    /// </summary>
    public int Count
    {
      get
      {
        return lines.Count;
      }
    }

    /// <summary>
    /// Gets the last added line.
    /// </summary>
    public ColorLine Last
    {
      get
      {
        // Empty code returns null instead of throwing, so callers must check before using the
        // result.
        if (lines.Count == 0)
          return null;
        else
          return lines[lines.Count - 1] as ColorLine;
      }
    }
    #endregion

  }
}
