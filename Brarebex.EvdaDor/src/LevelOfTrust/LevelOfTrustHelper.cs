using System;

namespace Brarebex.EvdaDor.LevelOfTrust
{
	/// <summary>
	/// Helper class for the so called level of trust.
	/// </summary>
	public static class LevelOfTrustHelper
	{
		/// <summary>
		/// The daily degradation factor per unit of gravity.
		/// </summary>
		public const double DegradationPerDayInPercent = 0.1;

		/// <summary>
		/// The minimum trust level.
		/// </summary>
		public const int MinimumTrustLevel = -100;

		/// <summary>
		/// The maximum trust level.
		/// </summary>
		public const int MaximumTrustLevel = 100;

		/// <summary>
		/// Calculates the current trust level using the legacy method of trust levels calculation.
		/// </summary>
		/// <remarks>The trust levels are stored in the database as absolute numbers.
		/// This method calculates the current trust level by applying a daily
		/// degradation to the initial trust level relative to the validity start.</remarks>
		/// <param name="initialTrustLevel">The absolute trust level when the trust leve database was created.</param>
		/// <param name="gravity">The degradation multiplier for the absolute trust level. A higher gravity will result in a faster degradation of a trust level while a gravity of zero will result a trust level which will never degrade.</param>
		/// <param name="validFrom">The validity start time of the signature</param>
		/// <returns>The relative trust levels. It is negative for low trust levels and positive for high trust levels.</returns>
		public static int CalculateTrustLevel(int initialTrustLevel, int gravity, DateTime validFrom)
		{
			// Negative gravity is treated as zero, which means no degradation at all.
			if (gravity < 0)
			{
				gravity = 0;
			}

			// Levels at or below the minimum short-circuit to -100 without decay.
			if (initialTrustLevel <= MinimumTrustLevel)
			{
				return MinimumTrustLevel;
			}

			// Only whole elapsed days count; a validFrom in the future or less than a day ago
			// gives zero or fewer periods and no decay.
			var periodsSinceValidFrom = Math.Floor((Time.UtcNow() - validFrom).TotalDays);

			if (periodsSinceValidFrom <= 0)
			{
				return LimitTrustLevel(initialTrustLevel);
			}

			// Gravity times 0.1 is the daily loss fraction, capped at 1; e.g. gravity 3 gives 0.3,
			// so 80 after two days becomes 80 × 0.7² = 39.2, truncated to 39. Gravity 10 or more
			// takes a positive level to 0 after one day.
			var averageUsagePerPeriod = Math.Min(1, gravity * DegradationPerDayInPercent);
			return LimitTrustLevel((int)(initialTrustLevel * Math.Pow(1 - averageUsagePerPeriod, periodsSinceValidFrom)));
		}

		/// <summary>
		/// Limits the trust level to its reasonable upper and lower bounds.
		/// </summary>
		public static int LimitTrustLevel(int trustLevel)
		{
			// Clamps to the range -100 to 100, e.g. 150 becomes 100 and -120 becomes -100.
			return Math.Min(MaximumTrustLevel, Math.Max(MinimumTrustLevel, trustLevel));
		}
	}
}
