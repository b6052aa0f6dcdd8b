/*
 * Enumerable set of processing instruction elements. It can override one entry's subject flag and
 * extra header by name, and it holds a settable separation character.
 */
using System.Collections.Generic;

using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.ProxySystem;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// Managees definitions of local addresses.
    /// </summary>
    public interface IProcessingInstructionCollection : IEnumerable<ProcessingInstructionConfigurationElement>
    {
        void SetOverride(string name, string newSubjectFlag, string additionalHeader);

        ProcessingInstructionSeparationCharacterType SeparationCharacter { get; set; }
    }
}
