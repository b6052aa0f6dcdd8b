using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents various configuration options for the EvdaDor ID identity provider.
	/// </summary>
	public class IdentityConfiguration
	{
		/// <summary>
		/// The only constructor is private, so code outside this class builds instances through
		/// CreateForOnPremise or CreateForCloud. Each factory sets Type together with the fields
		/// that Type makes meaningful.
		/// </summary>
		private IdentityConfiguration()
		{
		}

		/// <summary>
		/// Type of identity provider.
		/// </summary>
		public IdentityProviderType Type { get; set; }

		/// <summary>
		/// Root URL at which the EvdaDor ID stack is hosted.
		/// </summary>
		/// <remarks>
		/// This property is only meaningful when <see cref="Type"/> is <see cref="IdentityProviderType.OnPremise"/>.
		/// You may set it to <c>null</c> if <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>;
		/// use <see cref="LoginEndpoint"/> and <see cref="IdentityEndpoint"/>, respectively.
		/// </remarks>
		public Uri OnPremiseHostingUrl { get; set; }

		/// <summary>
		/// Gets or sets the URL at which the EvdaDor ID login server is hosted.
		/// </summary>
		/// <remarks>
		/// The login server is the entity that shows the login screen for EvdaDor ID.
		/// This property is only meaningful when <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>.
		/// You may set it to <c>null</c> if <see cref="Type"/> is <see cref="IdentityProviderType.OnPremise"/>;
		/// use <see cref="OnPremiseHostingUrl"/>.
		/// </remarks>
		public string LoginEndpoint { get; set; }

		/// <summary>
		/// Gets or sets the URL at which the EvdaDor ID identity server is hosted.
		/// </summary>
		/// <remarks>
		/// The identity server is the entity that provides file storage services for EvdaDor ID.
		/// This property is only meaningful when <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>.
		/// You may set it to <c>null</c> if <see cref="Type"/> is <see cref="IdentityProviderType.OnPremise"/>;
		/// use <see cref="OnPremiseHostingUrl"/>.
		/// </remarks>
		public string IdentityEndpoint { get; set; }

		/// <summary>
		/// Gets or sets the customer's stack Id.
		/// </summary>
		/// <remarks>
		/// Set to a positive, non-zero value if <see cref="Type"/> is <see cref="IdentityProviderType.Cloud"/>;
		/// set to <c>null</c> if <see cref="Type"/> is <see cref="IdentityProviderType.OnPremise"/>.
		/// </remarks>
		public int? StackId { get; set; }

		/// <summary>
		/// Creates a <see cref="IdentityConfiguration"/> instance for an "on premise"
		/// installation of the EvdaDor ID Identity Stack.
		/// </summary>
		/// <param name="hostingUrl">on premise EvdaDor ID hosting URL.</param>
		/// <returns>a new <see cref="IdentityConfiguration"/> instance.</returns>
		public static IdentityConfiguration CreateForOnPremise(Uri hostingUrl)
		{
			// hostingUrl is not checked and a null value is stored as it is. The cloud fields
			// LoginEndpoint, IdentityEndpoint and StackId stay null.
			return new IdentityConfiguration
			{
				Type = IdentityProviderType.OnPremise,
				OnPremiseHostingUrl = hostingUrl
			};
		}

		/// <summary>
		/// Creates a <see cref="IdentityConfiguration"/> instance for a connection
		/// to the EvdaDor ID Cloud.
		/// </summary>
		/// <param name="loginEndpoint">the cloud login endpoint</param>
		/// <param name="identityEndpoint">the cloud identity endpoint</param>
		/// <param name="stackId">ID of the customer's stack</param>
		/// <returns>a new <see cref="IdentityConfiguration"/> instance.</returns>
		public static IdentityConfiguration CreateForCloud(string loginEndpoint, string identityEndpoint, int? stackId)
		{
			// Only a missing or zero stack id is rejected here, and the endpoints are not checked
			// at all. For example, both CreateForCloud(login, identity, null) and
			// CreateForCloud(login, identity, 0) throw ArgumentException naming stackId.
			if (!stackId.HasValue || stackId.Value == 0)
			{
				throw new ArgumentException($"Invalid stackId for cloud; expected non-null, non-zero value, but got {stackId}.", nameof(stackId));
			}

			// Every cloud instance built here carries a non-zero StackId. OnPremiseHostingUrl is
			// left null.
			return new IdentityConfiguration
			{
				Type = IdentityProviderType.Cloud,
				LoginEndpoint = loginEndpoint,
				IdentityEndpoint = identityEndpoint,
				StackId = stackId
			};

		}
	}
}
