/*
 * Key metadata exposing a nullable ValidTo date.
 */
using System;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public interface ICrypgographicKeyMetadata
    {
        DateTime? ValidTo { get; }
    }
}
