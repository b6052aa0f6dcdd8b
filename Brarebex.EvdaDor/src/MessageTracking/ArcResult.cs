/*
 * Describes an ARC chain outcome: either a status with a failure reason and no intermediaries, or
 * a passing chain that carries a copied list of intermediaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class ArcResult
    {
        public ArcChainStatus Status { get; }
        public ArcFailureReason FailureReason { get; }
        public IEnumerable<ArcIntermediary> Intermediaries { get; }

        public ArcResult(ArcChainStatus status, ArcFailureReason failureReason)
        {
            Status = status;
            FailureReason = failureReason;
        }

        /// <summary>
        /// This form always sets Pass and leaves FailureReason at its default value.
        /// </summary>
        public ArcResult(IEnumerable<ArcIntermediary> intermediaries)
        {
            if (intermediaries == null) throw new ArgumentNullException(nameof(intermediaries));

            Status = ArcChainStatus.Pass;
            Intermediaries = intermediaries.ToList();
        }
    }
}
