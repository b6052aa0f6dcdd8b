using System;

namespace Brarebex.EvdaDor.TextMessaging
{
    /// <summary>
    /// The settings of one text message provider.
    /// </summary>
    [Serializable]
    public class TextMessageProviderConfiguration
    {
    }
}
