/*
 * Immutable result of an IP reputation query. The three-argument constructor sets only the
 * reference id, risk level and action. It leaves range, class, volume and spam ratio null and the
 * bulk ratio zero. The eight-argument constructor chains to it and fills in the rest.
 */
using System;

using Brarebex.EvdaDor.MessageTracking;

namespace Brarebex.EvdaDor.Cyren
{
    public class IpReputationResult
    {
        /// <summary>
        /// Builds a new instance on each access, with an empty reference id, risk level 0 and no
        /// action.
        /// </summary>
        public static IpReputationResult Default => new IpReputationResult(string.Empty, 0, IpReputationAction.None);

        public string ReferenceId { get; }

        public int RiskLevel { get; }

        /// <summary>
        /// Gets an optional recommended action regarding the query result. The default is <see cref="IpReputationAction.None"/>.
        /// </summary>
        public IpReputationAction RecommendedAction { get; }

        public string IpRange { get; }

        public string IpClass { get; }

        public Tuple<int, int, int> Volume { get; }

        public Tuple<int, int> SpamRatio { get; }

        public int ValidBulkRatio { get; }

        public IpReputationResult(string referenceId, int riskLevel, IpReputationAction recommendedAction)
        {
            RecommendedAction = recommendedAction;
            ReferenceId = referenceId;
            RiskLevel = riskLevel;
        }

        /// <summary>
        /// Chains to the short constructor first, so the three shared values are set in one place.
        /// </summary>
        public IpReputationResult(string referenceId, int riskLevel, IpReputationAction recommendedAction, string ipRange, string ipClass, Tuple<int, int, int> volume, Tuple<int, int> spamRatio, int validBulkRatio)
            : this(referenceId, riskLevel, recommendedAction)
        {
            IpRange = ipRange;
            IpClass = ipClass;
            Volume = volume;
            SpamRatio = spamRatio;
            ValidBulkRatio = validBulkRatio;
        }
    }
}
