/*
 * Names three horizontal alignments, valued zero (Left) through two (Right).
 */
namespace Flowgorithm
{
  public enum WindowAlignH
  {
    Left,
    Center,
    Right
  }
}
