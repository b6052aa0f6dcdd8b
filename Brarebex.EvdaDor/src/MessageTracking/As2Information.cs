/*
 * Captures the result of receiving an AS2 message as a cryptographic tracking entry. It holds the
 * receive status, the MIC algorithm and digest, and the sender and recipient identifiers.
 */
using System.ComponentModel;
using Brarebex.Security.Cryptography.Keys;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	public sealed class As2Information : CryptographicOperationResult
	{
		public As2ReceiveStatus Status { get; }
		public MessageIntegrityCheckAlgorithm SignatureAlgorithm { get; }
		public byte[] MessageDigest { get; }
		public string Recipient { get; }
		public string Sender { get; }

		/// <summary>
		/// A null sender or recipient becomes an empty string, so those two properties are never
		/// null. messageDigest is stored as given and may be null.
		/// </summary>
		[JsonConstructor]
		[Browsable(false)]
		public As2Information(string sender, string recipient, As2ReceiveStatus status, MessageIntegrityCheckAlgorithm signatureAlgorithm, byte[] messageDigest) : base()
		{
			Recipient = recipient ?? string.Empty;
			Status = status;
			SignatureAlgorithm = signatureAlgorithm;
			MessageDigest = messageDigest;
			Sender = sender ?? string.Empty;
		}

		protected override OperationType OperationType => OperationType.As2Info;
	}
}
