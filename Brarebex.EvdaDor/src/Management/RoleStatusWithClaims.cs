using System.Collections.Generic;
using System.IdentityModel.Claims;

namespace Brarebex.EvdaDor.Management
{
	/// <summary>
	///   Container class containing the <see cref="RoleStatus"/> and all available claims for the client.
	/// </summary>
	public class RoleStatusWithClaims
	{
		/// <summary>
		///   Gets or sets the state of the role.
		/// </summary>
		/// <value>
		///   The state of the role.
		/// </value>
		public RoleStatus Status { get; set; }

		/// <summary>
		///   Gets or sets list of claims for that service and client.
		/// </summary>
		/// <value>
		///   The list of claims for that service and client.
		/// </value>
		public IList<Claim> Claims { get; set; }
	}
}
