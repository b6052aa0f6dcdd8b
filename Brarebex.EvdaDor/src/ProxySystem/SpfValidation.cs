/*
 * Immutable pairing of an SPF validation status with its per-check results, which can be
 * deconstructed into a tuple.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.Net;

namespace Brarebex.EvdaDor.ProxySystem
{
	public readonly struct SpfValidation
	{
		public SpfValidationStatus Status { get; }
		public IReadOnlyCollection<SpfValidationResult> Result { get; }

		public SpfValidation(SpfValidationStatus status, IReadOnlyCollection<SpfValidationResult> result)
		{
			// Numbers cast to SpfValidationStatus that are not defined members are rejected here,
			// and a null result becomes an empty array; default(SpfValidation) skips this
			// constructor and leaves Result null.
			if (!Enum.IsDefined(typeof(SpfValidationStatus), status))
			{
				throw new InvalidEnumArgumentException(nameof(status), (int) status, typeof(SpfValidationStatus));
			}

			Status = status;
			Result = result ?? Array.Empty<SpfValidationResult>();
		}

		public void Deconstruct(out SpfValidationStatus status, out IReadOnlyCollection<SpfValidationResult> result)
		{
			status = Status;
			result = Result;
		}
	}
}
