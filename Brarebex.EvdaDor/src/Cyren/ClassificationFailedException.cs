/*
 * Exception that carries only a caller-supplied message, adding nothing to Exception.
 */
using System;

namespace Brarebex.EvdaDor.Cyren
{
    public class ClassificationFailedException : Exception
    {
        public ClassificationFailedException(string message)
            : base(message)
        {
        }
    }
}
