using System;
using System.IO;

namespace Brarebex.IO
{
    /// <summary>
    /// A stream with the file name it is attached or stored under.
    /// </summary>
    public interface INamedStream : IDisposable
    {
        string Name { get; }

        Stream Stream { get; }
    }

    public sealed class NamedStream : INamedStream
    {
        public NamedStream(string name, Stream stream)
        {
            Name = name;
            Stream = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        public string Name { get; }

        public Stream Stream { get; }

        public void Dispose()
        {
            Stream.Dispose();
        }
    }
}
