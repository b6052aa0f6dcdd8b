using System;
using Brarebex.Collections.Generic;
using JetBrains.Annotations;

namespace  Brarebex.EvdaDor.Theme
{
    /// <summary>
    /// An extension class to handle conversions from <see cref="TemplateThemeConfiguration"/> and <see cref="TemplateThemeConfigurationElement"/>.
    /// </summary>
    [Obsolete("Obsoleted in 14.0")]
    public static class TemplateThemeConfigurationExtension
    {
        /// <summary>
        /// Creates an instance of <see cref="TemplateThemeConfigurationElement"/> from this instance of <see cref="TemplateThemeConfiguration"/>.
        /// </summary>
        /// <param name="configuration">The object inside this object's namespace on which this extension method is called.</param>
        /// <param name="logoSaver">A function which will save the logo in the configuration to the server and return the path.</param>
        /// <returns>An instance of <see cref="TemplateThemeConfigurationElement"/>.</returns>
        public static TemplateThemeConfigurationElement ToConfigurationElement([NotNull] this TemplateThemeConfiguration configuration, [NotNull] Func<byte[], string> logoSaver)
        {
            // Both arguments are checked up front, so no element is created and the saver is never
            // called when either one is null.
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            if (logoSaver == null)
            {
                throw new ArgumentNullException("logoSaver");
            }

            // The logo saver is called only when a logo is present; otherwise LogoPath stays null,
            // so an empty logo writes no file.
            return new TemplateThemeConfigurationElement
            {
                BorderColor = configuration.BorderColor,
                ContentBackgroundColor = configuration.ContentBackgroundColor,
                LogoAlignment = configuration.LogoAlignment,
                LogoBackgroundColor = configuration.LogoBackgroundColor,
                TextColor = configuration.TextColor,
                FontFamily = configuration.FontFamily,
                FontSize = configuration.FontSize,
                SpotColor = configuration.SpotColor,
                LogoPath = configuration.Logo.IsNotNullOrEmpty() ? logoSaver(configuration.Logo) : null,
            };
        }

        /// <summary>
        /// Creates an instance of <see cref="TemplateThemeConfiguration"/> from this instance of <see cref="TemplateThemeConfigurationElement"/>.
        /// </summary>
        /// <param name="configuration">The object inside this object's namespace on which this extension method is called.</param>
        /// <param name="logoLoader">A function which will load the logo with a path and return the contents.</param>
        /// <returns>An instance of <see cref="TemplateThemeConfiguration"/>.</returns>
        public static TemplateThemeConfiguration ToConfiguration([NotNull] this TemplateThemeConfigurationElement configuration, [NotNull] Func<string, byte[]> logoLoader)
        {
            // Both arguments are checked before the loader is called, so a null loader fails with
            // an argument error and not in the initializer.
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            if (logoLoader == null)
            {
                throw new ArgumentNullException("logoLoader");
            }

            // The loader is always called, even when LogoPath is null or empty, so it must accept
            // a missing path and return an empty or null logo.
            return new TemplateThemeConfiguration
            {
                BorderColor = configuration.BorderColor,
                ContentBackgroundColor = configuration.ContentBackgroundColor,
                LogoAlignment = configuration.LogoAlignment,
                LogoBackgroundColor = configuration.LogoBackgroundColor,
                Logo = logoLoader(configuration.LogoPath),
                TextColor = configuration.TextColor,
                FontFamily = configuration.FontFamily,
                FontSize = configuration.FontSize,
                SpotColor = configuration.SpotColor
            };
        }
    }
}
