namespace Brarebex.EvdaDor.Management
{
    /// <summary>
    /// The state of a service, as the service control manager reports it.
    /// </summary>
    public enum ServiceStatus
    {
        Unknown = 0,
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }
}
