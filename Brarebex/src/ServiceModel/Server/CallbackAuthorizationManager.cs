/*
 * WCF authorization manager that matches each incoming message's action to a contract operation's
 * method and decides access from attributes on that method and its declaring type. Anonymous
 * operations pass, and operations with a required claim need a matching claim from the caller. For
 * the rest, the supplied callback decides for Windows or X509 identities. A static trace, set
 * through Initialize, logs claim denials.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.Web.Http;


namespace Brarebex.ServiceModel.Server
{
  public class CallbackAuthorizationManager : ServiceAuthorizationManager
  {
    private readonly Func<MessageCredentialType, IIdentity, bool> _AuthorizationCallback;
    /// <summary>
    /// Shared by every instance and null until Initialize is called; until then the
    /// null-conditional call skips logging.
    /// </summary>
    private static InfiniTec.Diagnostics.Trace _Trace;

    public static void Initialize(InfiniTec.Diagnostics.Trace trace)
    {
      _Trace = trace ?? throw new ArgumentNullException(nameof(trace));
    }

    public CallbackAuthorizationManager(Func<MessageCredentialType, IIdentity, bool> authorizationCallback)
    {
      _AuthorizationCallback = authorizationCallback ?? throw new ArgumentNullException(nameof(authorizationCallback));
    }

    protected override ReadOnlyCollection<IAuthorizationPolicy> GetAuthorizationPolicies(
      OperationContext operationContext)
    {
      // Keeps the policies produced by the base class and appends a ClaimsAuthorizationPolicy
      // after them.
      return new ReadOnlyCollection<IAuthorizationPolicy>(
        new List<IAuthorizationPolicy>(base.GetAuthorizationPolicies(operationContext))
        {
          new ClaimsAuthorizationPolicy()
        });
    }

    protected override bool CheckAccessCore(OperationContext operationContext)
    {
      base.CheckAccessCore(operationContext);

      var intendedAction = operationContext.RequestContext.RequestMessage.Headers.Action;
      // The action must equal the contract namespace, plus the contract name, plus "/", plus the
      // operation name. For namespace "urn:a:", contract "Svc" and operation "Get", that is
      // "urn:a:Svc/Get". The first match across all endpoints wins.
      var targetOperation = operationContext.Host.Description.Endpoints
        .Select(endpoint => new {endpoint, prefix = endpoint.Contract.Namespace + endpoint.Contract.Name + "/"})
        .SelectMany(a => a.endpoint.Contract.Operations, (a, operation) => new {a, operation})
        .Where(a => a.a.prefix + a.operation.Name == intendedAction)
        .Select(a => a.operation.SyncMethod)
        .FirstOrDefault();

      // An action that matches no operation is denied.
      if (targetOperation == null)
      {
        return false;
      }

      if (AllowsAnonymousAccess(targetOperation))
      {
        return true;
      }

      var requiredClaim = RequiredClaimAttribute.GetAttribute(targetOperation)
                          ?? RequiredClaimAttribute.GetAttribute(targetOperation.DeclaringType);

      // With no required claim on the method or its type, only WindowsIdentity instances and
      // identities whose AuthenticationType is "X509" reach the callback; any other identity is
      // denied.
      if (requiredClaim == null)
      {
        IIdentity identity = operationContext.ServiceSecurityContext.PrimaryIdentity;
        if (identity is WindowsIdentity)
        {
          return _AuthorizationCallback(MessageCredentialType.Windows, identity);
        }

        if (identity.AuthenticationType == "X509")
        {
          return _AuthorizationCallback(MessageCredentialType.Certificate, identity);
        }

        return false;
      }

      // Access is granted when some claim in some set has the PossessProperty right, a resource
      // equal to the attribute's Resource, and a claim type equal to its Action.
      var hasClaim = operationContext.ServiceSecurityContext.AuthorizationContext.ClaimSets
        .SelectMany(claimSet => claimSet, (claimSet, claim) => new { claimSet, claim })
        .Where(a => a.claim.Right == Rights.PossessProperty && a.claim.Resource.Equals(requiredClaim.Resource) &&
                    a.claim.ClaimType == requiredClaim.Action)
        .Select(a => true)
        .FirstOrDefault();

      if (!hasClaim)
      {
        _Trace?.Verbose("The user " + operationContext.ServiceSecurityContext.PrimaryIdentity.Name + " tried to access the service '" + intendedAction + "' requiring the action '" + requiredClaim.Action +
                        "' on '" + requiredClaim.Resource + "' which he lacks. Access was denied.");
      }

      return hasClaim;
    }

    /// <summary>
    /// Precedence: a method-level RequiredClaimAttribute overrides a method-level AllowAnonymous, a
    /// method-level AllowAnonymous overrides anything on the type, and a type-level
    /// RequiredClaimAttribute overrides a type-level AllowAnonymous. Inherited attributes are
    /// ignored.
    /// </summary>
    private static bool AllowsAnonymousAccess(MemberInfo method)
    {
      if (method.GetCustomAttribute<RequiredClaimAttribute>(false) != null)
      {
        return false;
      }

      if (method.GetCustomAttribute<AllowAnonymousAttribute>(false) != null)
      {
        return true;
      }

      var type = method.DeclaringType;

      if (type.GetCustomAttribute<RequiredClaimAttribute>(false) != null)
      {
        return false;
      }

      return type.GetCustomAttribute<AllowAnonymousAttribute>(false) != null;
    }
  }
}
