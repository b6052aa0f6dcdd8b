using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents options for exporting a PGP key. This includes the key fingerprints,
	/// if the user can see all subkeys and if the password can be used.
	/// </summary>
	[Serializable]
	public sealed class KeyExportInfo
	{
		public KeyExportInfo(IEnumerable<string> keyIds, KeyMergeOption mergeOption, KeyExportOption keyExportOption, string password)
		{
			// ToList takes a snapshot, so later changes to the caller's sequence do not affect
			// KeyIds. A null sequence yields null here and is rejected. An empty sequence is
			// accepted.
			var nullsafeIds = keyIds?.ToList();
			if (nullsafeIds == null)
				throw new ArgumentNullException(nameof(keyIds));

			KeyIds = nullsafeIds;
			MergeOption = mergeOption;
			KeyExportOption = keyExportOption;
			Password = password;
		}

		public IList<string> KeyIds { get; }

		public KeyMergeOption MergeOption { get; }

		public KeyExportOption KeyExportOption { get; }

		public string Password { get; }
	}
}
