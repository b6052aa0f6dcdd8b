using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents a response to a scoped request.
	/// </summary>
	[Serializable]
	public class ScopedResponse<T>
	{
		/// <summary>
		/// Gets or sets the successful responses.
		/// </summary>
		public IList<ScopedResponseEntry<T>> Responses { get; set; }

		/// <summary>
		/// Gets or sets a list of errors.
		/// </summary>
		public IList<ScopedResponseEntry<ExceptionDescription>> Errors { get; set; }

		/// <summary>
		/// Creates a new instance of <see cref="ScopedResponse{T}"/>.
		/// </summary>
		public ScopedResponse()
		{
			// Both lists start empty, so a result with no responses or no errors iterates as an
			// empty list rather than null.
			Responses = new List<ScopedResponseEntry<T>>();
			Errors = new List<ScopedResponseEntry<ExceptionDescription>>();
		}
	}
}
