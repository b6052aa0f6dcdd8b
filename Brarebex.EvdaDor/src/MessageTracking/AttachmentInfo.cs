using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	public sealed class AttachmentInfo : IEquatable<AttachmentInfo>
	{
		public string Name { get; }
		public long Size { get; }
		public string MimeType { get; }

		/// <summary>
		/// optional Sha256 hash of the raw attachment content. Not set for archive-children, but for archive roots which act like a file.
		/// </summary>
		public byte[] Sha256Hash { get; }

		/// <summary>
		/// optional Tlsh hash of the raw attachment content. Not set for archive-children, but for archive roots which act like a file.
		/// </summary>
		public byte[] TlshHash { get; }

		/// <summary>
		/// optional md5 hash of the raw attachment content. Not set for archive-children, but for archive roots which act like a file.
		/// </summary>
		public byte[] Md5Hash { get; }

		/// <summary>
		/// optional folderId of the attachment. Mimicks folders in the eml format.
		/// </summary>
		public string FolderId { get; }

		/// <summary>
		/// indicates it is an archive or part of it, e.g. a zip or rar file or a file from within such an archive.
		/// </summary>
		public bool IsArchive { get; }

		public IReadOnlyCollection<AttachmentInfo> Children { get; }

		/// <summary>
		/// Name and mime type are required; mime type may not be empty either. Null children become
		/// an empty array.
		/// </summary>
		[JsonConstructor]
		public AttachmentInfo(string name,
				       long size,
				       string mimeType,
				       byte[] sha256Hash,
				       byte[] tlshHash,
				       byte[] md5Hash,
				       string folderId,
				       bool isArchive,
				       IReadOnlyCollection<AttachmentInfo> children)
		{
			if (mimeType.IsNullOrEmpty())
			{
				throw new ArgumentNullException(nameof(mimeType));
			}

			Name = name ?? throw new ArgumentNullException(nameof(name));
			Size = size;
			MimeType = mimeType;
			Sha256Hash = sha256Hash;
			TlshHash = tlshHash;
			Md5Hash = md5Hash;
			FolderId = folderId;
			IsArchive = isArchive;
			Children = children ?? Array.Empty<AttachmentInfo>();
		}

		public bool Equals(AttachmentInfo other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Children, TlshHash and Md5Hash take no part in equality. Sha256Hash is compared by
			// array reference, so two equal hashes in separate arrays count as different.
			return string.Equals(Name, other.Name) &&
				Size == other.Size &&
				string.Equals(MimeType, other.MimeType) &&
				Equals(Sha256Hash, other.Sha256Hash) &&
				string.Equals(FolderId, other.FolderId) &&
				IsArchive == other.IsArchive;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			return obj is AttachmentInfo other && Equals(other);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = Name != null ? Name.GetHashCode() : 0;
				hashCode = (hashCode * 397) ^ Size.GetHashCode();
				hashCode = (hashCode * 397) ^ (MimeType != null ? MimeType.GetHashCode() : 0);
				// Array hash codes are reference based, matching the reference comparison in
				// Equals.
				hashCode = (hashCode * 397) ^ (Sha256Hash != null ? Sha256Hash.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (FolderId != null ? FolderId.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ IsArchive.GetHashCode();
				return hashCode;
			}
		}

		public static bool operator ==(AttachmentInfo left, AttachmentInfo right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(AttachmentInfo left, AttachmentInfo right)
		{
			return !Equals(left, right);
		}
	}
}
