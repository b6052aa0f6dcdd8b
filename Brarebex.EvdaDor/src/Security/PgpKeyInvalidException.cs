/*
 * Serializable exception for a PGP key judged invalid, offering the three standard exception
 * constructors.
 */
using System;
using System.Security.Permissions;

namespace Brarebex.EvdaDor.Security
{
	[Serializable]
	public sealed class PgpKeyInvalidException : Exception
	{
		public PgpKeyInvalidException()
		{ }

		public PgpKeyInvalidException(string message)
			: base(message)
		{ }

		public PgpKeyInvalidException(string message, Exception innerException)
			: base(message, innerException)
		{ }



	}
}
