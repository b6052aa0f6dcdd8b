/*
 * Reads the caller's tenant id as an integer from the first PossessProperty claim of type
 * "tenantId" in the current security context, and falls back to 0 when there is no context or no
 * such claim.
 */
using System;
using System.IdentityModel.Claims;
using System.Linq;
using System.ServiceModel;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
	public static class OperationContextExtension
	{
		private const int OperatorTenantId = 0;

		public static int GetTenantId(this OperationContext operationContext)
		{
			if (operationContext != null)
			{
				return (
					from claimSet in operationContext.ServiceSecurityContext.AuthorizationContext.ClaimSets
					from claim in claimSet
					where claim.Right == Rights.PossessProperty && claim.ClaimType == "tenantId"
					select Convert.ToInt32(claim.Resource)
				).DefaultIfEmpty(OperatorTenantId).First();
			}
			return OperatorTenantId;
		}
	}
}
