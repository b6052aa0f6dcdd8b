/*
 * Pairs an ARC intermediary's name with the authentication results it recorded; both are required,
 * and a null for either throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class ArcIntermediary
    {
        public string Name { get; }
        public IReadOnlyList<ArcAuthenticationResult> AuthenticationResults { get; }

        public ArcIntermediary(string name, IReadOnlyList<ArcAuthenticationResult> authenticationResults)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
            AuthenticationResults = authenticationResults ?? throw new ArgumentNullException(nameof(authenticationResults));
        }
    }
}
