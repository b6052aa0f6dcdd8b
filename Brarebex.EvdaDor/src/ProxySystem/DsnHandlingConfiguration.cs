using System;

namespace Brarebex.EvdaDor.ProxySystem
{
    /// <summary>
    /// How delivery status notifications change the level of trust (the replicated form of
    /// DsnHandlingConfigurationElement).
    /// </summary>
    [Serializable]
    public class DsnHandlingConfiguration
    {
        public SmartDsnHandling SmartDsnHandling { get; set; }

        public int InvalidDsnDetentionPoints { get; set; }

        public int ValidDsnBonusPoints { get; set; }
    }
}
