using System;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// An error met on the entry or nested archive named by Key.
    /// </summary>
    public class ArchiveError
    {
        public string Key { get; }

        public Exception Error { get; }

        public ArchiveError(string key, Exception error)
        {
            Key = key;
            Error = error;
        }
    }
}
