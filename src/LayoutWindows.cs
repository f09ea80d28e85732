/*
 * Names layout choices, with Cancel first so its value is zero.
 */
using System;

namespace Flowgorithm
{
  public enum LayoutWindows
  {
    Cancel,
    ChartOnly,
    Console,
    Variables,
    VariablesConsole,
    Code,
    CodeConsole
  }
}
