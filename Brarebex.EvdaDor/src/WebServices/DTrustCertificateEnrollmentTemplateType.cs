namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Kind of D-Trust certificate template, inferred from the product name.
    /// </summary>
    public enum DTrustCertificateEnrollmentTemplateType
    {
        Unknown,
        AdvancedPersonalId,
        AdvancedEnterpriseId,
        AdvancedTeamId
    }
}
