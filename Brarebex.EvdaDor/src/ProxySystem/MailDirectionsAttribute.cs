using System;
using System.Reflection;

using Brarebex.EvdaDor.MessageTracking;

namespace Brarebex.EvdaDor.ProxySystem
{
	/// <summary>
	/// Inherited is false, so a derived model does not pick up its base class's directions and
	/// falls back to All.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class MailDirectionsAttribute : Attribute
	{
		public MailDirections MailDirections { get; }

		/// <summary>
		///     Creates a new attribute that can be attached to models used by rules.
		/// </summary>
		/// <param name="mailDirections">The mail directions in which a rule that uses a model tagged with this attribute can be applied</param>
		public MailDirectionsAttribute(MailDirections mailDirections)
		{
			MailDirections = mailDirections;
		}

		/// <summary>
		///     Gets the MailDirections type that is tagged to the given type.
		/// </summary>
		/// <typeparam name="T">The type to retrieve information about</typeparam>
		/// <returns>The mail directions of a model</returns>
		public static MailDirections Get<T>()
		{
			// Returns All when the type carries no attribute, so untagged models are allowed in
			// every direction.
			var attribute = (MailDirectionsAttribute) Attribute.GetCustomAttribute(typeof(T), typeof(MailDirectionsAttribute));

			return attribute?.MailDirections ?? MailDirections.All;
		}


		/// <summary>
		///     Gets the MailDirections type that is tagged to the given type.
		/// </summary>
		/// <param name="t">The type to retrieve information about</param>
		/// <returns>The mail directions of a model</returns>
		public static MailDirections Get(Type t)
		{
			// Same lookup as the generic overload, for callers that only hold a Type at runtime.
			var attribute = (MailDirectionsAttribute) Attribute.GetCustomAttribute(t, typeof(MailDirectionsAttribute));

			return attribute?.MailDirections ?? MailDirections.All;
		}
	}
}
