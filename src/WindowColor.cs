/*
 * Names window colour slots in three numbered blocks.
 */
namespace Flowgorithm
{
  public enum WindowColor
  {
    BodyBackground,
    BodyText,
    /// <summary>
    /// Starts the second block at 10, so HeadText is 11 and HeadBorder is 12.
    /// </summary>
    HeadBackground = 10,
    HeadText,
    HeadBorder,
    HoverBackground = 20,
    HoverText,
    HoverBorder,
  }
}
