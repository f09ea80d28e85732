/*
 * Names three vertical alignments, valued zero (Top) through two (Bottom).
 */
namespace Flowgorithm
{
  public enum WindowAlignV
  {
    Top,
    Middle,
    Bottom
  }
}
