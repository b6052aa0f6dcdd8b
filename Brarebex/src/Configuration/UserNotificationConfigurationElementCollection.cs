using System;
using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A configuration element collection containing <see cref="UserNotificationConfigurationElement"/> objects.
    /// </summary>
    [ConfigurationCollection(typeof(UserNotificationConfigurationElement))]
    public class UserNotificationConfigurationElementCollection : ConfigurationElementCollection<UserNotificationConfigurationElement, String>
    {
        /// <summary>
        /// Gets the element key for a specified configuration element when overridden in a derived class.
        /// </summary>
        /// <param name="element">The <see cref="T:System.Configuration.ConfigurationElement" /> to return the key for.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> that acts as the key for the specified <see cref="T:System.Configuration.ConfigurationElement" />.
        /// </returns>
        protected override object GetElementKey(UserNotificationConfigurationElement element)
        {
            // A null element has no Id to key on, so it is rejected here instead of being given a
            // null key.
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            // Elements are keyed by Id, so two notifications with the same Id are treated as one
            // entry.
            return element.Id;
        }
    }
}
