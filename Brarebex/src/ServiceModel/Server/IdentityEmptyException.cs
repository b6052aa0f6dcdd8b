/*
 * Thrown by ClaimsAuthorizationPolicy.Evaluate when the Identities property is not a
 * List<IIdentity>; the constructors forward to Exception, the protected one for deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Brarebex.ServiceModel.Server
{
	[Serializable]
	public class IdentityEmptyException : Exception
	{
	    public IdentityEmptyException()
        {
        }

        public IdentityEmptyException(string message): base(message)
        {
        }

        public IdentityEmptyException(string message, Exception inner): base(message, inner)
        {
        }

        protected IdentityEmptyException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
	}
}
