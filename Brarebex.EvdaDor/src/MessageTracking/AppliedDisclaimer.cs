/*
 * Records the disclaimer rules applied to a message as a validation entry with no error, reported
 * as OperationType.AppliedDisclaimer.
 */
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	public class AppliedDisclaimer : ExtendableValidationEntry
	{
		public IEnumerable<string> Rules { get; }

		[JsonConstructor]
		public AppliedDisclaimer(IEnumerable<string> rules) : base(null)
		{
			Rules = rules.MaterializeIfRequired();
		}

		protected override OperationType OperationType => OperationType.AppliedDisclaimer;
	}
}
