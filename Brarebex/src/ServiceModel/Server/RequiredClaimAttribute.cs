using System;
using System.IdentityModel.Claims;
using System.Linq;
using System.Reflection;

namespace Brarebex.ServiceModel.Server
{
	/// <summary>
	/// This atribute marks WCF services/operations for required claims. The claim SHOULD correspond to
	/// a resource defined in Brarebex.EvdaDor.Security.Claims, the resource name is handed over
	/// together with the required action.
	/// </summary>
	[AttributeUsage(
		AttributeTargets.Class |
		AttributeTargets.Method |
		AttributeTargets.Interface,
		Inherited = false,
		AllowMultiple = false)]
	public sealed class RequiredClaimAttribute : Attribute
	{
		public string Resource { get; private set; }

		public string Action { get; private set; }

		/// <summary>
		/// The order is action, then resource, which is the reverse of
		/// ClaimsAuthorizationPolicy.CreateClaimSet.
		/// </summary>
		public RequiredClaimAttribute(string action, string resource)
		{
			// Resource string
			Resource = resource;
			Action = action;
		}

		/// <summary>
		/// Return RequiredClaimAttribute from a MethodInfo, or null if it isn't tagged with the attribute.
		/// </summary>
		/// <param name="method"></param>
		/// <returns>RequiredClaimAttribute or null</returns>
		public static RequiredClaimAttribute GetAttribute(MethodInfo method)
		{
			// Inherited attributes are not considered. Since AllowMultiple is false, at most one
			// instance can be found.
			return method.GetCustomAttributes(typeof(RequiredClaimAttribute), false).OfType<RequiredClaimAttribute>().FirstOrDefault();
		}

		/// <summary>
		/// Return RequiredClaimAttribute from a Type, or null if it isn't tagged with the attribute.
		/// </summary>
		/// <param name="type"></param>
		/// <returns>RequiredClaimAttribute or null</returns>
		public static RequiredClaimAttribute GetAttribute(Type type)
		{
			// The same lookup for a service class or interface. A method-level attribute is not
			// merged in here.
			return type.GetCustomAttributes(typeof(RequiredClaimAttribute), false).OfType<RequiredClaimAttribute>().FirstOrDefault();
		}
	}

}
