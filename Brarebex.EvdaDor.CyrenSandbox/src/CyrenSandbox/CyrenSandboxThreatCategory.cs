using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.CyrenSandbox;

/// <summary>
/// Describes the categories of known files that the Cyren sandbox stores.
/// </summary>
public enum CyrenSandboxThreatCategory
{
    /// <summary>
    /// No definition given in Cyren documentation.
    /// </summary>
    None,

    /// <summary>
    /// https://www.clearswift.com/blog/2017/11/09/threat-101-pua-color-explained describes a PUA, potentially unwanted application as follows:
    /// "Files that are determined to be a PUA can still be modified or changed by the consumer in a way that would render the verdict obsolete.
    /// For example, a text document may be judged clean because it contains no malicious payload, but the same document may also be just one modification away from becoming a vehicle for malware used to exploit weaknesses in office solutions.
    /// Given the ease with which malicious payloads can be inserted, due care and attention may be required when informing users regarding blocked content."
    /// </summary>
    Pua,

    /// <summary>
    /// Files containing malware can be in a range of file formats that will attempt to exploit a security weakness.
    /// </summary>
    Malware,
    
    /// <summary>
    /// A virus is a file that can replicate and distribute itself, typically without user intervention.
    /// </summary>
    Virus,

    /// <summary>
    /// Confirmed clean as defined by Cyren means that the file has already been checked and no indications for malicious content have been found.
    /// </summary>
    [EnumMember(Value = "Confirmed clean")]
    ConfirmedClean
}
