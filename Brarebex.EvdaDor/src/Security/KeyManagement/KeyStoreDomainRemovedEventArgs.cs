namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Infromation about a removed domain.
    /// </summary>
    public class KeyStoreDomainRemovedEventArgs : KeyStoreKeyRemovedEventArgs
    {
        /// <summary>
        /// Domain for which the keys have been removed.
        /// </summary>
        public string Domain { get; private set; }

        /// <summary>
        /// Creates an instance of <see cref="KeyStoreDomainRemovedEventArgs"/>
        /// </summary>
        /// <param name="domain"></param>
        public KeyStoreDomainRemovedEventArgs(string domain)
        {
            // The domain is stored unchecked, so handlers should allow for null or empty values
            // when matching removed keys.
            Domain = domain;
        }
    }
}
