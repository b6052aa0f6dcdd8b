/*
 * Tracking entry that records only whether the connection the mail arrived on was secured. It
 * never carries an error, because null is passed to the base.
 */
using System;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	public class ConnectionValidationEntry : ExtendableValidationEntry
	{
		protected override OperationType OperationType => OperationType.ConnectionValidation;

		public bool IsConnectionSecured { get; }

		[JsonConstructor]
		public ConnectionValidationEntry(bool isConnectionSecured) : base(null)
		{
			IsConnectionSecured = isConnectionSecured;
		}
	}
}
