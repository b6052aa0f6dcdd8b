using System;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Information about a removed key.
    /// </summary>
    [Serializable]
    public abstract class KeyStoreKeyRemovedEventArgs : EventArgs
    {
    }
}
