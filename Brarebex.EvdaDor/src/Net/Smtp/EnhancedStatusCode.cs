using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// Contains the status of a message in accordance with RFC 3463.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StatusCodeSeverity))]
    [KnownType(typeof(SubjectStatusCode))]
    public readonly struct EnhancedStatusCode : IEquatable<EnhancedStatusCode>
    {
        /// <summary>
        /// Kept as three separate fields so the struct stays a small immutable value; all three
        /// take part in equality and hashing.
        /// </summary>
        private readonly int _DetailSubCode;
        private readonly StatusCodeSeverity _Severity;
        private readonly SubjectStatusCode _Subject;

        /// <summary>
        /// Defines a status code with no defined meaning.
        /// </summary>
        public static readonly EnhancedStatusCodeTemplate Undefined = new EnhancedStatusCodeTemplate(SubjectStatusCode.Unknown, 0);

        /// <summary>
        /// Constructs a new instance from the predefined templates.
        /// </summary>
        /// <param name="severity"></param>
        /// <param name="template"></param>
        public EnhancedStatusCode(StatusCodeSeverity severity, EnhancedStatusCodeTemplate template)
            : this(severity, template.SubjectCode, template.DetailSubCode)
        {
        }

        /// <summary>
        /// Newtonsoft.Json builds instances through this constructor, so deserialized values get
        /// the same severity check as values built in code.
        /// </summary>
        [JsonConstructor]
        public EnhancedStatusCode(StatusCodeSeverity severity, SubjectStatusCode subject, int detailSubCode)
        {
            // Only the three named severities are accepted; any other numeric value cast to
            // StatusCodeSeverity is rejected here. Note that default(EnhancedStatusCode) bypasses
            // this constructor and carries severity value 0.
            if (severity != StatusCodeSeverity.PermanentError &&
                severity != StatusCodeSeverity.Success &&
                severity != StatusCodeSeverity.TransientError)
            {
                // Reports the rejected raw numeric value together with the enum type, so a bad
                // value from serialized data can be traced.
                throw new InvalidEnumArgumentException(nameof(severity), (int) severity, typeof(StatusCodeSeverity));
            }

            // The subject and the detail subcode are stored without any range check; any integer
            // is accepted as a detail subcode.
            _Severity = severity;
            _Subject = subject;
            _DetailSubCode = detailSubCode;
        }

        /// <summary>
        /// The severity of the status code.
        /// </summary>
        public StatusCodeSeverity Severity => _Severity;

        /// <summary>
        /// The subject category of the status code.
        /// </summary>
        public SubjectStatusCode Subject => _Subject;

        /// <summary>
        /// The detail subcode for the status code. The meaning of the status code is depending
        /// by the other two supplied data.
        /// </summary>
        public int DetailSubCode => _DetailSubCode;

        /// <inheritdoc />
        public bool Equals(EnhancedStatusCode obj)
        {
            // The detail subcode is compared first because it is a cheap int comparison; the enum
            // comparisons go through the static object Equals and therefore box both values.
            return obj._DetailSubCode == _DetailSubCode &&
                   // ReSharper disable once PossibleNullReferenceException
                   Equals(obj._Severity, _Severity) &&
                   // ReSharper disable once PossibleNullReferenceException
                   Equals(obj._Subject, _Subject);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Renders the numeric dotted form of the code. For example, severity value 5, subject
            // value 1 and detail 1 give "5.1.1".
            return $"{(int) Severity}.{(int) Subject}.{DetailSubCode}";
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null || obj.GetType() != typeof(EnhancedStatusCode))
            {
                // Null and boxed values of any other type are never equal to a status code, even
                // when the other type holds the same three numbers.
                return false;
            }

            // Unboxes the value and defers to the typed comparison, so both Equals overloads
            // always agree.
            return Equals((EnhancedStatusCode) obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The multiplications may overflow int; unchecked keeps the wrap-around so hashing
            // never throws even in checked builds.
            unchecked
            {
                // Mixes all three fields that Equals compares, so codes that are equal always hash
                // the same. Multiplying by 397 spreads small subcodes such as 0..11 across the
                // hash range.
                return ((_DetailSubCode * 397) ^ _Severity.GetHashCode()) * 397 ^ _Subject.GetHashCode();
            }
        }

        /// <summary>
        /// Routes through object.Equals, which boxes both operands and ends in the typed Equals
        /// above.
        /// </summary>
        public static bool operator ==(EnhancedStatusCode left, EnhancedStatusCode right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of ==, so the two operators can never disagree.
        /// </summary>
        public static bool operator !=(EnhancedStatusCode left, EnhancedStatusCode right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Contains status codes for mailbox addresses.
        /// </summary>
        public static class AddressStatus
        {
            /// <summary>
            /// Other or undefined mailbox address status.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherAddressStatus = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 0);

            /// <summary>
            /// Bad destination mailbox address.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate BadDestinationMailboxAddress = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 1);

            /// <summary>
            /// Bad destination system address.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate BadDestinationSystemAddress = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 2);

            /// <summary>
            /// Bad destination mailbox address syntax.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate BadDestinationMailboxAddressSyntax = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 3);

            /// <summary>
            /// Destination mailbox address ambiguous.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate DestinationMailboxAddressAmbiguous = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 4);

            /// <summary>
            /// Destination address is valid.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate DestinationAddressValid = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 5);

            /// <summary>
            /// Destination mailbox has moved, no forwarding address.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate DestinationMailboxHasMovedNoForwardingAddress = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 6);

            /// <summary>
            /// Bad sender's mailbox address syntax.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate BadSendersMailboxAddressSyntax = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 7);

            /// <summary>
            /// Bad sender's system address.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate BadSendersSystemAddress = new EnhancedStatusCodeTemplate(SubjectStatusCode.Address, 8);
        }

        /// <summary>
        /// Contains status codes for mailboxes.
        /// </summary>
        public static class MailboxStatus
        {
            /// <summary>
            /// Other or undefined mailbox status.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherOrUndefinedMailboxStatus = new EnhancedStatusCodeTemplate(SubjectStatusCode.Mailbox, 0);

            /// <summary>
            /// Mailbox disabled, not accepting messages.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MailboxDisabledNotAcceptingMessages = new EnhancedStatusCodeTemplate(SubjectStatusCode.Mailbox, 1);

            /// <summary>
            /// Mailbox full.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MailboxFull = new EnhancedStatusCodeTemplate(SubjectStatusCode.Mailbox, 2);

            /// <summary>
            /// Message length exceeds administrative limit.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MessageLengthExceedsAdministrativeLimit = new EnhancedStatusCodeTemplate(SubjectStatusCode.Mailbox, 3);

            /// <summary>
            /// Mailing list expansion problem.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MailingListExpansionProblem = new EnhancedStatusCodeTemplate(SubjectStatusCode.Mailbox, 4);
        }

        /// <summary>
        /// Contains status codes for the mail delivery protocol.
        /// </summary>
        public static class MailDeliveryProtocolStatus
        {
            /// <summary>
            /// Other or undefined protocol status.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherOrUndefinedProtocolStatus = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailDeliveryProtocol, 0);

            /// <summary>
            /// Invalid command.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate InvalidCommand = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailDeliveryProtocol, 1);

            /// <summary>
            /// Syntax error.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate SyntaxError = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailDeliveryProtocol, 2);

            /// <summary>
            /// Too many recipients.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate TooManyRecipients = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailDeliveryProtocol, 3);

            /// <summary>
            /// Invalid command arguments.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate InvalidCommandArguments = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailDeliveryProtocol, 4);

            /// <summary>
            /// Wrong protocol version.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate WrongProtocolVersion = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailDeliveryProtocol, 5);
        }

        /// <summary>
        /// Contains status codes for the mail system.
        /// </summary>
        public static class MailSystemStatus
        {
            /// <summary>
            /// Other or undefined mail system status.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherOrUndefinedMailSystemStatus = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailSystem, 0);

            /// <summary>
            /// Mail system full.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MailSystemFull = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailSystem, 1);

            /// <summary>
            /// System not accepting network messages.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate SystemNotAcceptingNetworkMessages = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailSystem, 2);

            /// <summary>
            /// System not capable of selected features.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate SystemNotCapableOfSelectedFeatures = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailSystem, 3);

            /// <summary>
            /// Message too big for system.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MessageTooBigForSystem = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailSystem, 4);

            /// <summary>
            /// System incorrectly configured.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate SystemIncorrectlyConfigured = new EnhancedStatusCodeTemplate(SubjectStatusCode.MailSystem, 5);
        }

        /// <summary>
        /// Contains status codes for the message content and media.
        /// </summary>
        public static class MessageContentOrMessageMediaStatus
        {
            /// <summary>
            /// Other or undefined media error.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherOrUndefinedMediaError = new EnhancedStatusCodeTemplate(SubjectStatusCode.MessageContentOrMessageMedia, 0);

            /// <summary>
            /// Media no supported.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MediaNotSupported = new EnhancedStatusCodeTemplate(SubjectStatusCode.MessageContentOrMessageMedia, 1);

            /// <summary>
            /// Conversion required and prohibited.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate ConversionRequiredAndProhibited = new EnhancedStatusCodeTemplate(SubjectStatusCode.MessageContentOrMessageMedia, 2);

            /// <summary>
            /// Conversion required but not supported.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate ConversionRequiredButNotSupported = new EnhancedStatusCodeTemplate(SubjectStatusCode.MessageContentOrMessageMedia, 3);

            /// <summary>
            /// Conversion with loss performed.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate ConversionWithLossPerformed = new EnhancedStatusCodeTemplate(SubjectStatusCode.MessageContentOrMessageMedia, 4);

            /// <summary>
            /// Conversion failed.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate ConversionFailed = new EnhancedStatusCodeTemplate(SubjectStatusCode.MessageContentOrMessageMedia, 5);
        }

        /// <summary>
        /// Contains status codes for the network and routing.
        /// </summary>
        public static class NetworkAndRoutingStatus
        {
            /// <summary>
            /// Other or undefined network or routing status.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherOrUndefinedNetworkOrRoutingStatus = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 0);

            /// <summary>
            /// No answer from host.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate NoAnswerFromHost = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 1);

            /// <summary>
            /// Bad connection.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate BadConnection = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 2);

            /// <summary>
            /// Directory server failure.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate DirectoryServerFailure = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 3);

            /// <summary>
            /// Unable to route.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate UnableToRoute = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 4);

            /// <summary>
            /// Mail system congestion.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MailSystemCongestion = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 5);

            /// <summary>
            /// Routing loop detected.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate RoutingLoopDetected = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 6);

            /// <summary>
            /// Delivery time expired.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate DeliveryTimeExpired = new EnhancedStatusCodeTemplate(SubjectStatusCode.NetworkAndRoutingStatus, 7);
        }

        /// <summary>
        /// Contains status codes for the security and policy.
        /// </summary>
        public static class SecurityOrPolicyStatus
        {
            /// <summary>
            /// Other or undefined security status.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate OtherOrUndefinedSecurityStatus = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 0);

            /// <summary>
            /// Delivery not authorized, message refused.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate DeliveryNotAuthorizedMessageRefused = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 1);

            /// <summary>
            /// Mailing list expansion prohibited.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MailingListExpansionProhibited = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 2);

            /// <summary>
            /// Security conversion required but not possible.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate SecurityConversionRequiredButNotPossible = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 3);

            /// <summary>
            /// Security features not supported.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate SecurityFeaturesNotSupported = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 4);

            /// <summary>
            /// Cryptographic failure.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate CryptographicFailure = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 5);

            /// <summary>
            /// Cryptographic algorithm not supported.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate CryptographicAlgorithmNotSupported = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 6);

            /// <summary>
            /// Message integrity failure.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate MessageIntegrityFailure = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 7);

            /// <summary>
            /// Authentication credentials invalid.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate AuthenticationCredentialsInvalid = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 8);

            /// <summary>
            /// Authentication succeeded.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate AuthenticationSucceeded = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 0);

            // https://support.google.com/a/answer/3226727?hl=en-AU
            /// <summary>
            /// An encrypted connection is required for authentication.
            /// </summary>
            public static readonly EnhancedStatusCodeTemplate EncryptionRequiredForAuth = new EnhancedStatusCodeTemplate(SubjectStatusCode.SecurityOrPolicyStatus, 11);
        }
    }
}
