using System;

namespace Brarebex.EvdaDor.MessageTracking
{
	/// <summary>
	///     Encapsulates information about validations performed by some anti spam provider like the EvdaDor build in
	///     heuristics or third-party engines.
	/// </summary>
	[Serializable]
	public abstract class AntiSpamValidationEntry : ExtendableValidationEntry
	{
		/// <summary>
		/// The error text is passed to the base entry; null means the validation itself ran without
		/// error.
		/// </summary>
		protected AntiSpamValidationEntry(string error = null) : base(error)
		{

		}
	}
}
