using System;

namespace Brarebex.EvdaDor
{
	/// <summary>
	/// Describes an exception where the exception itself is not handed on, e.g. in a service response or a stored result.
	/// </summary>
	[Serializable]
	public class ExceptionDescription
	{
	}
}
