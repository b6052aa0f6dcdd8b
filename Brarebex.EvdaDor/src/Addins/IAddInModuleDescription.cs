using System;

using Brarebex.Configuration;
using Brarebex.EvdaDor.MessageTracking;

namespace Brarebex.EvdaDor.Addins
{
    /// <summary>
    /// Describes an add-in module and activates it with its configuration.
    /// </summary>
    public interface IAddInModuleDescription
    {
        string Id { get; }

        string Title { get; }

        /// <summary>
        /// Gets the mail directions the add-in applies to; set by <see cref="Initialize"/>.
        /// </summary>
        MailDirections MailDirections { get; }

        Type PublishedInterface { get; }

        Type ConfigurationType { get; }

        bool IsEnabled(int tenantId);

        void Initialize();

        object Activate(SerializableConfigurationElement configuration);
    }
}
