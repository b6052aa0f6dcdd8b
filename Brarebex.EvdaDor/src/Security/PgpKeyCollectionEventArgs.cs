/*
 * Event data pairing a tenant id with a set of PGP keys.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Security
{
	public class PgpKeyCollectionEventArgs : EventArgs
	{
		public int TenantId { get; }
		public IEnumerable<IPgpKey> PgpKeys { get; }

		public PgpKeyCollectionEventArgs(int tenantId, IEnumerable<IPgpKey> pgpKeys)
		{
			TenantId = tenantId;
			// A null key sequence is rejected at construction, so handlers never see a null
			// `PgpKeys`.
			PgpKeys = pgpKeys?.MaterializeIfRequired() ?? throw new ArgumentNullException(nameof(pgpKeys));
		}
	}
}
