/*
 * Exception with a fixed message and no details of the archive or its depth.
 */
using System;

namespace Brarebex.EvdaDor.Archives.Exceptions
{
    public class ArchiveNestedTooDeeplyException : Exception
    {
        public ArchiveNestedTooDeeplyException()
            : base("The archive is nested too deeply.")
        {
        }
    }
}
