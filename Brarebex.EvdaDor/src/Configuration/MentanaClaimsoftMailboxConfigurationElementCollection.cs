/*
 * A collection of registered mailboxes, written as mailbox items and keyed by mailbox name.
 */
using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(MentanaClaimsoftMailboxConfigurationElement), AddItemName = "mailbox")]
    public class MentanaClaimsoftMailboxConfigurationElementCollection : ConfigurationElementCollection<MentanaClaimsoftMailboxConfigurationElement, string>
    {
        protected override object GetElementKey(MentanaClaimsoftMailboxConfigurationElement element)
        {
            // A null element throws ArgumentNullException instead of giving a key.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }
}
