using System;
using System.ComponentModel;

namespace Brarebex.EvdaDor.CyrenSandbox.CheckResult;

/// <summary>
/// Represents the result of a check if a hash is known to the Cyren sandbox.
/// </summary>
public class CyrenSandboxCheckResultKnown : CyrenSandboxCheckResult
{
    /// <summary>
    /// The category of threat found for that hash.
    ///  * Unknown hashes do not have a threat category.
    ///  * For known hashes, the categories "Pua" (Potentially Unwanted Application), "Malware", and "Virus" indicate a malicious file.
    ///  * The file is known not to be malicious for the category "Confirmed clean".
    /// </summary>
    public CyrenSandboxThreatCategory? ThreatCategory { get; }

    /// <summary>
    /// The name of the Threat Category.
    /// </summary>
    public string ThreatName { get; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxCheckResultKnown"/> class.
    /// </summary>
    /// <param name="hash">The hash of the file that was checked for.</param>
    /// <param name="status">The status of the hash.</param>
    /// <param name="threatCategory">The category of threat found for that hash.</param>
    /// <param name="threatName">The name of a threat found for that hash.</param>
    public CyrenSandboxCheckResultKnown(byte[] hash, CyrenSandboxCheckStatus status, 
        CyrenSandboxThreatCategory? threatCategory = null, string threatName = null)
        : base(status, hash)
    {
        // Rejects casts of out-of-range integers to the enum, so only named statuses reach the
        // base class.
        if (!Enum.IsDefined(typeof(CyrenSandboxCheckStatus), status))
            throw new InvalidEnumArgumentException(nameof(status), (int)status, typeof(CyrenSandboxCheckStatus));

        // Only Clean forbids a category and name; Infected, Timeout and the other statuses accept
        // null for either.
        if (status == CyrenSandboxCheckStatus.Clean)
        {
            if (threatCategory != null)
                throw new ArgumentOutOfRangeException(nameof(threatCategory), threatCategory,
                    "The parameter threatCategory has to be null if status is Clean.");
            if (threatName != null)
                throw new ArgumentOutOfRangeException(nameof(threatName), threatName,
                    "The parameter threatName has to be null if status is Clean.");
        }

        ThreatCategory = threatCategory;
        // No length or format rule; an empty string is stored as given.
        ThreatName = threatName;
    }
}
