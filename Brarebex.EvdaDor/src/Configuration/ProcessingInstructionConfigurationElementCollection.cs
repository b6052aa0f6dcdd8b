/*
 * A collection of processing instructions keyed by name. It also carries the separator character
 * type as its own attribute.
 */
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.ProxySystem;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(ProcessingInstructionConfigurationElement))]
    public sealed class ProcessingInstructionConfigurationElementCollection : ConfigurationElementCollection<ProcessingInstructionConfigurationElement, string>
    {
        protected override object GetElementKey(ProcessingInstructionConfigurationElement element) => element.Name;

        /// <summary>
        /// In files the attribute is spelled seperatorCharacter, unlike the property name. Square
        /// brackets apply when the attribute is absent.
        /// </summary>
        [ConfigurationProperty("seperatorCharacter", DefaultValue = ProcessingInstructionSeparationCharacterType.SquareBrackets)]
        public ProcessingInstructionSeparationCharacterType SeparatorCharacter
        {
            get => (ProcessingInstructionSeparationCharacterType)this["seperatorCharacter"];
            set => this["seperatorCharacter"] = value;
        }
    }
}
