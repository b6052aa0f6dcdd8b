namespace Brarebex.EvdaDor.ProxySystem
{
    /// <summary>
    /// The behaviour of the SmartDSN feature.
    /// </summary>
    public enum SmartDsnHandling
    {
        Automatic
    }
}
