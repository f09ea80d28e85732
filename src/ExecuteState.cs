namespace Flowgorithm;

/// <summary>
/// What the run is doing, as the windows show it.
/// </summary>
public enum ExecuteState
{
    Stopped,
    Running,
    Step,
    Paused
}

/// <summary>
/// How fast a run goes; Full runs statements without pausing between them.
/// </summary>
public enum ExecuteSpeed
{
    Slow,
    Medium,
    Fast,
    Full
}
