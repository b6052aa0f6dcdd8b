using System.Collections.Generic;
using Brarebex.EvdaDor.WebPortal;

namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// These settings mix the settings that are available in the c# server-sided context
    /// as well as the javascript client-sided context.
    /// </summary>
    public class UserSettings : EntitySettings
    {
        /// <summary>
        /// Gets or sets the owned domains.
        /// </summary>
        /// <value>
        /// The owned domains.
        /// </value>
        public IEnumerable<string> OwnedDomains { get; set; }

        /// <summary>
        /// Gets or sets the theme.
        /// </summary>
        /// <value>
        /// The theme.
        /// </value>
        public ThemeConfiguration Theme { get; set; }
    }
}
