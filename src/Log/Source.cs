/*
 * Marks who produced a log entry: the user, the running program or a breakpoint.
 */
namespace Flowgorithm.Log
{
    public enum Source
    {
        User = 0,
        Program = 1,
        Breakpoint = 2
    }
}
