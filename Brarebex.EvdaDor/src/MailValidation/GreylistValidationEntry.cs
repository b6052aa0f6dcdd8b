using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The filter entry of the greylisting check.
    /// </summary>
    [DataContract]
    public class GreylistValidationEntry : FilterValidationEntry
    {
    }
}
