/*
 * Turns the caller of a WCF request into claims and a ClaimsPrincipal during authorization. When
 * the policy is built with a principal, Evaluate republishes that principal and copies its claims.
 * Otherwise Evaluate takes the first identity from the Identities property and maps it by runtime
 * class to a fixed set of "manage"/"read" claims issued by Issuer. It then stores a principal that
 * wraps that identity. CreateClaimSet builds one checked claim of the same shape, with a fresh
 * issuer set.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Linq;
using System.Security;
using System.Security.Principal;
using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.Security.Claims;
using ClaimsIdentity = System.Security.Claims.ClaimsIdentity;
using ClaimsPrincipal = System.Security.Claims.ClaimsPrincipal;

namespace Brarebex.ServiceModel.Server
{
	public sealed class ClaimsAuthorizationPolicy : IAuthorizationPolicy
	{
		private static readonly List<string> SupportedClaimTypes = Brarebex.EvdaDor.Security.Claims.ClaimTypes.GetAllTypes().ToList();
		private const string IssuerName = "Brarebex/EvdaDor";
		private const string IssuerUri = "http://issuer.example/mailgateway/issuer/";
		private Guid _Id;

		public ClaimsAuthorizationPolicy()
		{
			// Each policy built this way gets its own Id and an issuer set that names this service
			// by URI, DNS and name claims.
			_Id = Guid.NewGuid();
			Issuer = CreateIssuerClaimSet();
		}

		public ClaimsAuthorizationPolicy(ClaimsPrincipal principal)
		{
			Principal = principal;
		}

		public ClaimsPrincipal Principal { get; }

		public bool Evaluate(EvaluationContext evaluationContext, ref object state)
		{
			if (Principal != null)
			{
				evaluationContext.Properties["PrimaryIdentity"] = Principal.Identity;
				evaluationContext.Properties["Principal"] = Principal;
				// The preset principal's claims keep only type and value, and each gets
				// PossessProperty rights.
				evaluationContext.AddClaimSet(this, new DefaultClaimSet(Principal.Claims.Select(x => new Claim(x.Type, x.Value, Rights.PossessProperty)).ToList()));
				return true;
			}
			else
			{
				// With no Identities entry there is nothing to map yet, so an empty principal is
				// stored. Returning false asks the framework to call Evaluate again if other
				// policies add claims.
				if (!evaluationContext.Properties.ContainsKey("Identities"))
				{
					evaluationContext.Properties["Principal"] = new ClaimsPrincipal();
					return false;
				}

				var identities = evaluationContext.Properties["Identities"] as List<IIdentity>;

				if (identities == null)
				{
					throw new IdentityEmptyException("Identity must not be empty.");
				}

				// Only the first identity is mapped; any others are ignored.
				var identity = identities[0];

				var claims = MapClaims(identity);
				if (claims == null)
				{
					throw new ClaimSetNullException("Claim set must not be null (but it can be empty).");
				}

				// add our claim sets to the evaluation context
				evaluationContext.Properties["Principal"] = new ClaimsPrincipal(new ClaimsIdentity(identity));
				evaluationContext.AddClaimSet(this, claims);

				return true;
			}
		}

		public ClaimSet Issuer { get; private set; }

		public string Id
		{
			get { return _Id.ToString(); }
		}

		private ClaimSet MapClaims(IIdentity identity)
		{
			var claims = new List<Claim>();

			// The switch matches the simple class name, not the type, so a class with one of these
			// names from any namespace is accepted and any other name throws
			// UnknownIdentityException.
			switch (identity.GetType().Name)
			{
				case "X509Identity":
					// An unauthenticated certificate identity gets an empty claim set, not null,
					// so Evaluate still returns true with no rights.
					if (identity.IsAuthenticated)
					{
						// Full rights
						claims.Add(new Claim("manage", "configuration", Rights.PossessProperty));
						claims.Add(new Claim("manage", "inboundSendConnectors", Rights.PossessProperty));
						claims.Add(new Claim("manage", "outboundSendConnectors", Rights.PossessProperty));
						claims.Add(new Claim("manage", "inboundSendConnectorAssociations", Rights.PossessProperty));
						claims.Add(new Claim("manage", "outboundSendConnectorAssociations", Rights.PossessProperty));
						claims.Add(new Claim("manage", "monitoring", Rights.PossessProperty));
						claims.Add(new Claim("manage", "peopleAndIdentities", Rights.PossessProperty));
						claims.TryAdd(new Claim("read", "environment", Rights.PossessProperty));
						claims.TryAdd(new Claim("manage", "services", Rights.PossessProperty));
						claims.TryAdd(new Claim("read", "issues", Rights.PossessProperty));
						claims.TryAdd(new Claim("read", "serverPerformance", Rights.PossessProperty));
						claims.TryAdd(new Claim("read", "messageTracking", Rights.PossessProperty));
						claims.TryAdd(new Claim("read", "eventLog", Rights.PossessProperty));
						claims.TryAdd(new Claim("manage", "logging", Rights.PossessProperty));
						claims.TryAdd(new Claim("manage", "blockedIPAddresses", Rights.PossessProperty));
					}

					break;

				case "WindowsIdentity":
					// Windows users get access if the Intranet role is installed or they are administrators
					var windowsIdentity = identity as WindowsIdentity;
					// Groups must be present before a WindowsPrincipal is built for the
					// administrator check; otherwise the set stays empty.
					if (windowsIdentity != null && windowsIdentity.IsAuthenticated && windowsIdentity.Groups != null)
					{
						var windowsPrincipal = new WindowsPrincipal(windowsIdentity);
						if (EvdaDorRolesExtension.IsRoleInstalled(EvdaDorRoles.Intranet) || windowsPrincipal.IsInRole(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null)))
						{
							claims.Add(new Claim("manage", "trustManagement", Rights.PossessProperty));
							claims.TryAdd(new Claim("read", "environment", Rights.PossessProperty));
						}
					}
					break;
				// A GenericIdentity receives the same two claims as a qualifying Windows user,
				// without an authentication check.
				case "GenericIdentity":
					claims.Add(new Claim("manage", "trustManagement", Rights.PossessProperty));
					claims.TryAdd(new Claim("read", "environment", Rights.PossessProperty));
					break;
				default:
					throw new UnknownIdentityException();
			}

			return new DefaultClaimSet(Issuer, claims);

		}

		private static bool IsValidClaimType(string claimTypeName)
		{
			return SupportedClaimTypes.Contains(claimTypeName);
		}

		private static bool IsValidResource(string claimResourceName)
		{
			return Brarebex.EvdaDor.Security.Claims.ClaimResources.AllResources.Contains(claimResourceName);
		}

		private static ClaimSet CreateIssuerClaimSet()
		{
			return new DefaultClaimSet(new Claim[]
				{
					Claim.CreateUriClaim(new Uri(IssuerUri)),
					Claim.CreateDnsClaim(IssuerName),
					Claim.CreateNameClaim(IssuerName)
				});
		}

		public static ClaimSet CreateClaimSet(string resource, string claimType)
		{
			var claims = new List<Claim>();
			// The resource is checked first, so when both are invalid the message names the
			// resource.
			if (!IsValidResource(resource))
			{
				throw new SecurityException("Resource not supported by ClaimsAuthorizationPolicy: " + resource);
			}

			if (!IsValidClaimType(claimType))
			{
				throw new SecurityException("Claim type not supported by ClaimsAuthorizationPolicy: " + claimType);
			}

			// For ("monitoring", "manage"), if both pass, the result is one claim of type "manage"
			// on resource "monitoring", the same shape MapClaims produces.
			claims.Add(new Claim(claimType, resource, Rights.PossessProperty));

			return new DefaultClaimSet(CreateIssuerClaimSet(), claims);
		}
	}
}
