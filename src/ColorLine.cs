namespace Flowgorithm
{
  /// <summary>
  /// No one will ever write this either.  This was a hack to cause indenting and coloring of
  /// the code output.
  /// </summary>
  class ColorLine
  {
    public Stm.IStyled Source;
    /// <summary>
    /// Newlines are stripped so each ColorLine stays one output line; a null value would throw
    /// here.
    /// </summary>
    public string Text { get { return text; } set { text = value.Replace("\n", ""); } }
    public string text;
    public int Indent;

    public ColorLine()
    {
      Source = null;
      Text = "";
      Indent = 0;
    }

    public ColorLine(Stm.IStyled source, int indent, string text)
    {
      // Negative indents are clamped to zero, so callers may subtract from an indent without
      // checking.
      if (indent < 0) indent = 0;
      this.Source = source;
      this.Text = text;
      this.Indent = indent;
    }
  }
}
