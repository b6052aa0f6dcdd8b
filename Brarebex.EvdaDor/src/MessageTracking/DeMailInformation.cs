/*
 * Holds the identifying data of a De-Mail as a read-only record that a subclass builds once,
 * either from the full set of values or from an error text alone.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Base of the records of a De-Mail: its ids, sender, recipients, provider and signature
    /// certificate. The certificate is kept in its DER form.
    /// </summary>
    [Serializable]
    public abstract class DeMailInformation : CryptographicOperationResult
    {
        /// <summary>
        /// This form passes null as the error and stores each value as given, without null checks;
        /// only the certificate is changed, turned into a byte array before it is kept.
        /// </summary>
        protected DeMailInformation(
            string messageId,
            EmailAddress sender,
            ChosenRecipients chosenRecipients,
            ChosenRecipients actualRecipients,
            string privateId,
            string originatorProvider,
            X509Certificate2 signatureCertificate,
            string deMailVersion) : base(null)
        {
            MessageId = messageId;
            Sender = sender;
            ChosenRecipients = chosenRecipients;
            ActualRecipients = actualRecipients;
            PrivateId = privateId;
            OriginatorProvider = originatorProvider;
            SignatureCertificate = SerializeCertificate(signatureCertificate);
            DeMailVersion = deMailVersion;
        }

        /// <summary>
        /// The error form sets no property, so every value here stays null and only the error text
        /// is kept.
        /// </summary>
        protected DeMailInformation(string error) : base(error)
        {
        }

        public string MessageId { get; }
        public EmailAddress Sender { get; }
        public ChosenRecipients ChosenRecipients { get; }
        public ChosenRecipients ActualRecipients { get; }
        public string PrivateId { get; }
        public string OriginatorProvider { get; }
        public byte[] SignatureCertificate { get; }
        public string DeMailVersion { get; }
    }
}
