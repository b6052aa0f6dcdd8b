using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents a class which allows to compare <see cref="X509Certificate2"/> using their thumbprints.
	/// </summary>
	public class X509Certificate2ThumbprintEqualityComparer : IEqualityComparer<X509Certificate2>
	{
		/// <summary>
		/// Determines whether the specified certificates are equal.
		/// </summary>
		/// <returns>
		/// true if the specified certificates are equal; otherwise, false.
		/// </returns>
		/// <param name="x">
		/// The first object to compare.
		/// </param>
		/// <param name="y">
		/// The second object to compare.
		/// </param>
		public bool Equals(X509Certificate2 x, X509Certificate2 y)
		{
			// Two nulls compare equal, and exactly one null compares unequal, so null entries
			// never reach the thumbprint comparison.
			if ((x == null) && (y == null))
				return true;
			if ((x == null) || (y == null))
				return false;

			// The comparison is ordinal and case-sensitive.
			return string.Equals(x.Thumbprint, y.Thumbprint);
		}

		/// <summary>
		/// Returns a hash code for the specified object.
		/// </summary>
		/// <returns>
		/// A hash code for the specified object.
		/// </returns>
		/// <param name="obj">
		/// The <see cref="X509Certificate2"/> for which a hash code is to be returned.
		/// </param>
		public int GetHashCode(X509Certificate2 obj)
		{
			// The hash comes from the certificate object, not from its thumbprint, so two
			// certificates that compare equal by thumbprint can still produce different hash
			// codes.
			return obj.GetHashCode();
		}
	}
}
