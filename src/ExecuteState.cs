namespace Flowgorithm
{
    /// <summary>
    /// State of a program run, as GUI keeps it in CurrentState.
    /// </summary>
    internal enum ExecuteState
    {
        Stopped,
        Running,
        Step,
        Paused,
    }

    /// <summary>
    /// Run speed. Below Full, each GUI.Continue runs one statement and the editor's timer paces
    /// the run.
    /// </summary>
    internal enum ExecuteSpeed
    {
        Slow,
        Medium,
        Fast,
        Full,
    }
}
