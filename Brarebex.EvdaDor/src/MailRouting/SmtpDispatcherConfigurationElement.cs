using System;

using Brarebex.Configuration;
using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
	/// <summary>
	/// Represents the base configuration for dispatchers.
	/// </summary>
	[Serializable]
	public abstract class SmtpDispatcherConfigurationElement : SerializableConfigurationElement
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SmtpDispatcherConfigurationElement"/> class.
		/// </summary>
		protected SmtpDispatcherConfigurationElement()
		{
		}
	}
}
