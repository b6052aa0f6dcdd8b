using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.TimerSystem.Extensibility
{
	/// <summary>
	/// Represents a reference from a timer to a function.
	/// </summary>
	public abstract class TimerReference : SerializableConfigurationElement
	{
		/// <summary>
		/// Gets or sets the absolute point in time to that the execution of the function is based.
		/// </summary>
		[ConfigurationProperty(name: "absoluteStartTime")]
		public TimeSpan? AbsoluteStartTime
		{
			// Stays null when the attribute is absent from the configuration.
			get => (TimeSpan?) this["absoluteStartTime"];
			set => this["absoluteStartTime"] = value;
		}

		/// <summary>
		/// Gets or sets the interval to perform the function.
		/// </summary>
		[ConfigurationProperty(name: "interval")]
		public TimeSpan? Interval
		{
			// Stays null when the attribute is absent from the configuration.
			get => (TimeSpan?) this["interval"];
			set => this["interval"] = value;
		}

		/// <summary>
		/// At which time the timer entry has been executed last.
		/// </summary>
		[ConfigurationProperty("lastRun")]
		public DateTime? LastRun
		{
			// Stays null until a run has been stored.
			get => (DateTime?) this["lastRun"];
			set => this["lastRun"] = value;
		}
	}
}
