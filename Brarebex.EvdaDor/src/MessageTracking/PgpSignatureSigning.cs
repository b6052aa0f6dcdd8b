/*
 * Tracks a PGP signing attempt for one sender, with a fixed status, the sender and optionally the
 * hash algorithm used. The Id is keyed on the sender address.
 */
using System;
using System.ComponentModel;

using JetBrains.Annotations;

using Brarebex.Net;

using Newtonsoft.Json;

using Security_MessageIntegrityCheckAlgorithm = Brarebex.Security.Cryptography.Keys.MessageIntegrityCheckAlgorithm;

namespace Brarebex.EvdaDor.MessageTracking
{
    public sealed class PgpSignatureSigning : SignatureSigning
    {
        private readonly SigningStatus _Status;

        public override string Id => GetType().FullName + "." + Sender.Address;

        [JsonConstructor]
        [Browsable(false)]
        public PgpSignatureSigning([NotNull] EmailAddress sender, SigningStatus status, Security_MessageIntegrityCheckAlgorithm algorithm, string error = null)
            : base(error)
        {
            _Status = status;
            // A null sender throws even though _Status was already assigned.
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
            Algorithm = algorithm;
        }

        /// <summary>
        /// Algorithm is not set here, so it keeps the enum default.
        /// </summary>
        public PgpSignatureSigning([NotNull] EmailAddress sender, SigningStatus status, [CanBeNull] string error)
            : base(error)
        {
            _Status = status;
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public override SigningStatus Status => _Status;

        public override EmailAddress Sender { get; }

        public Security_MessageIntegrityCheckAlgorithm Algorithm { get; }

        protected override OperationType OperationType => OperationType.PgpSignatureSigning;
    }
}
