using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// This class is used as a return value for the token requesting service.
	/// </summary>
	[DataContract]
	public class CorrelationToken
	{
		/// <summary>
		/// Creates a new CorrelationToken.
		/// </summary>
		/// <param name="correlationToken">The token</param>
		public CorrelationToken(string correlationToken)
		{
			// The token is stored unchecked and is serialized under the name correlationToken.
			// Outside this class it cannot change after construction.
			Token = correlationToken;
		}

		/// <summary>
		/// This is the token.
		/// </summary>
		[DataMember(Name = "correlationToken")]
		public string Token { get; private set; }
	}
}
