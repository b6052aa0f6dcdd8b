/*
 * An exception type that carries only a message.
 */
using System;

namespace Brarebex.Security.Cryptography.Keys
{
    public class MessageDigestTooWeakException : Exception
    {
        public MessageDigestTooWeakException(string message) : base(message)
        {
        }
    }
}
