/*
 * Enumerable set of scoped receive connectors. Connectors are added, updated by id, or removed
 * several ids at a time, and the set can also hand out the default SMTP receive connector.
 */
using System.Collections.Generic;

using Brarebex.EvdaDor.MailRouting;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public interface IReceiveConnectorCollection : IEnumerable<ScopedConnector<ReceiveConnectorConfigurationElement>>
    {
        void Add(ScopedConnector<ReceiveConnectorConfigurationElement> connector);

        void Remove(IEnumerable<string> ids);

        void Update(string id, ScopedConnector<ReceiveConnectorConfigurationElement> connector);

        bool TryGetDefaultSmtpReceiveConnector(out SmtpReceiveConnectorConfigurationElement result);

        int DeMailDomains { get; }
    }
}
