namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The scores of a level of trust validation that <see cref="LevelOfTrustValidationEntry.Update"/> takes over.
    /// </summary>
    public interface ILevelOfTrustValidationResult
    {
        float AddressPairingBonus { get; }
        float DomainBonus { get; }
        float SubjectBonus { get; }
        float DsnPoints { get; }
        float MessageIdBonus { get; }
        float Scl { get; }
        bool SenderDomainIsFreeMailer { get; }
        bool IsSenderAuthenticated { get; }
        bool AddressPairingIsWildcardEntry { get; }
        bool WasHeaderFromAddressUsedForValidation { get; }
        bool MailIsTrusted { get; }
    }
}
