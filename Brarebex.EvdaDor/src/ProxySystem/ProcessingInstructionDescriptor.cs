using System;

namespace Brarebex.EvdaDor.ProxySystem
{
    /// <summary>
    /// Describes one processing instruction that senders can put into a mail.
    /// </summary>
    [Serializable]
    public class ProcessingInstructionDescriptor
    {
    }
}
