using System;

namespace Brarebex.EvdaDor
{
    /// <summary>
    /// Describes an exception so that it can be transferred.
    /// </summary>
    [Serializable]
    public class ExceptionDescription
    {
    }
}
