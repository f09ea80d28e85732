/*
 * Names window placements numbered from one, so a default value of zero matches no name.
 */
namespace Flowgorithm
{
  public enum WindowPosition
  {
    LeftHalf = 1,
    RightHalf,
    RightTop,
    RightBottom,
    Standard,
		Right20,
		Left80,
		Subwindow
  }
}
