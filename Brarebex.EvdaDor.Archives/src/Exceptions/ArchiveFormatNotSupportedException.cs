using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archives.Exceptions
{
    /// <summary>
    /// No format could open the stream; Errors tells why each attempt failed.
    /// </summary>
    public class ArchiveFormatNotSupportedException : Exception
    {
        public IReadOnlyCollection<ArchiveError> Errors { get; }

        public ArchiveFormatNotSupportedException(IReadOnlyCollection<ArchiveError> errors)
            : base("The archive format is not supported.")
        {
            Errors = errors;
        }
    }
}
