namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// An owned domain found in the display name of the From header, with how it matched.
    /// </summary>
    public readonly struct DomainWithMatchType
    {
        public string Domain { get; }
        public HeaderFromExternalMatchType MatchType { get; }

        public DomainWithMatchType(string domain, HeaderFromExternalMatchType matchType)
        {
            Domain = domain;
            MatchType = matchType;
        }
    }
}
