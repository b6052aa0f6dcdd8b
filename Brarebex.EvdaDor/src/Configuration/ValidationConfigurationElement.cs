using System.Configuration;

using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.MailValidation.Extensibility;

namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// Contains the mail validation configuration section.
	/// </summary>
	public sealed class ValidationConfigurationElement : ConfigurationElement
	{
		/// <summary>
		/// Gets or sets the validation mode.
		/// </summary>
		[ConfigurationProperty("mode")]
		public ValidationMode Mode
		{
			get
			{
				return (ValidationMode)this["mode"];
			}
			set
			{
				this["mode"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the spam confidence level rejection threshold.
		/// </summary>
		[ConfigurationProperty("sclRejectionTreshold")]
		public int SclRejectionTreshold
		{
			get
			{
				// The attribute name keeps the "Treshold" spelling; it has to match the files
				// already written.
				return (int)this["sclRejectionTreshold"];
			}
			set
			{
				this["sclRejectionTreshold"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the filtes that are included in the mail validation.
		/// </summary>
		[ConfigurationProperty("filters")]
		public FilterReferenceCollection Filters
		{
			get
			{
				// Filters and actions are read-only collections that are edited in place.
				return (FilterReferenceCollection)this["filters"];
			}
		}

		/// <summary>
		/// Gets or sets the actions that are included in the mail validation.
		/// </summary>
		[ConfigurationProperty("actions")]
		public ActionReferenceCollection Actions
		{
			get
			{
				return (ActionReferenceCollection)this["actions"];
			}
		}
	}
}
