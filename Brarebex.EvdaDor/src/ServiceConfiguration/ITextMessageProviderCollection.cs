/*
 * Enumerable set of text message providers, added or updated by id and removed several ids at a
 * time.
 */
using System.Collections.Generic;

using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public interface ITextMessageProviderCollection : IEnumerable<TextMessageProviderConfigurationElement>
    {
        void AddOrUpdate(string id, TextMessageProviderConfigurationElement provider);

        void Remove(IEnumerable<string> ids);
    }
}
