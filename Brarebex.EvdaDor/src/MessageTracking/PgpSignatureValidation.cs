/*
 * Tracks PGP signature checks over all signer infos of a message, plus the required and actual
 * signer address matching. The reported hash algorithm comes from one signer chosen by Selector's
 * ranking. Authenticated domains come only from signers whose result is Valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using InfiniTec.Collection.Generic;

using JetBrains.Annotations;

using Brarebex.Net;
using Brarebex.EvdaDor.Security;

using Newtonsoft.Json;

using Security_MessageIntegrityCheckAlgorithm = Brarebex.Security.Cryptography.Keys.MessageIntegrityCheckAlgorithm;

namespace Brarebex.EvdaDor.MessageTracking
{
    public sealed class PgpSignatureValidation : SignatureValidation
    {
        public IEnumerable<PgpSignerInfo> SignerInfos { get; }

        [JsonConstructor]
        [Browsable(false)]
        public PgpSignatureValidation([NotNull] IEnumerable<PgpSignerInfo> signerInfos,
            PgpSignerAddressMatching requiredSignerAddressMatching, PgpSignerAddressMatching actualSignerAddressMatching, SignatureStatus signatureStatus)
            : base(null)
        {
            SignerInfos = signerInfos ?? throw new ArgumentNullException(nameof(signerInfos));
            RequiredSignerAddressMatching = requiredSignerAddressMatching;
            ActualSignerAddressMatching = actualSignerAddressMatching;
            SignatureStatus = signatureStatus;
        }

        /// <summary>
        /// Key ids joined with ":"; an empty list gives the type name followed by a bare dot.
        /// </summary>
        public override string Id => GetType().FullName + "." + SignerInfos.Select(i => i.KeyId).Join(":");

        protected override OperationType OperationType => OperationType.PgpSignatureVerification;

        public override SignatureStatus SignatureStatus { get; }

        /// <summary>
        /// Ranks signers by Selector, highest first, so Invalid (3) outranks Valid (0): with a
        /// Valid SHA-256 and an Invalid SHA-1 signer, SHA-1 is reported. An empty list gives None.
        /// A status Selector does not know makes this getter throw.
        /// </summary>
        public override Security_MessageIntegrityCheckAlgorithm SignatureAlgorithm => 
            SignerInfos.OrderByDescending(Selector).FirstOrDefault()?.Hashalgorithm ?? Security_MessageIntegrityCheckAlgorithm.None;

        public PgpSignerAddressMatching RequiredSignerAddressMatching { get; }

        public PgpSignerAddressMatching ActualSignerAddressMatching { get; }

        public override IEnumerable<string> AuthenticatedDomains =>
            SignerInfos.Where(info => info.ValidationResult == MessageTracking.SignatureStatus.Valid).Select(e => GetDomain(e.Identity)).NotNull();

        private static string GetDomain(string identity)
        {
            var address = EmailAddressWithDisplayName.Parse(identity);
            // Identities that parse to Empty, or to an address without MailAddress, yield null
            // instead of a domain.
            return !Equals(address, EmailAddressWithDisplayName.Empty) ? address.MailAddress?.Domain : null;
        }

        private static int Selector(PgpSignerInfo signerInfo)
        {
            // Any status outside these four throws InvalidEnumArgumentException, which propagates
            // out of SignatureAlgorithm.
            switch (signerInfo.ValidationResult)
            {
                case MessageTracking.SignatureStatus.Valid:
                    return 0;
                case MessageTracking.SignatureStatus.SignatureKeyMissing:
                    return 1;
                case MessageTracking.SignatureStatus.UnsupportedSignatureAlgorithm:
                    return 2;
                case MessageTracking.SignatureStatus.Invalid:
                    return 3;
                default:
                    throw new InvalidEnumArgumentException(nameof(signerInfo), (int)signerInfo.ValidationResult, typeof(SignatureStatus));
            }
        }
    }
}
