/*
 * Converts a list of mail validation entries to and from a versioned binary block, beside the
 * data-contract form the list also carries. Serialize writes version 1 and then each entry through
 * WriteEntry; the reading constructor checks that version and rebuilds each entry through
 * ReadEntry. The two helpers mirror each other field for field, so a field added, removed or moved
 * in one must change the same way in the other, or every later entry is read from the wrong bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

using Brarebex.EvdaDor.MailValidation;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The validation entries of an old gateway message track. In the binary form each entry is
    /// written as its <see cref="ValidationEntryType"/> followed by its fields; it reads back as
    /// the filter, action, policy, level-of-trust or content-filter entry that the type names.
    /// </summary>
    [DataContract]
    public sealed class MessageTrackDetails
    {
        /// <summary>
        /// Starts empty, so the reading constructor appends to a fresh list and a new instance has
        /// no entries to write.
        /// </summary>
        [DataMember]
        public List<ValidationEntry> ValidationEntries { get; private set; } = new List<ValidationEntry>();

        public MessageTrackDetails()
        {
        }

        /// <summary>
        /// Reads the block that <see cref="Serialize"/> wrote.
        /// </summary>
        public MessageTrackDetails(BinaryReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            reader.EnsureVersion(1);
            ValidationEntries.AddRange(reader.ReadArray(ReadEntry));
        }

        public void Serialize(BinaryWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            writer.WriteVersion(1);
            writer.WriteArray(ValidationEntries, WriteEntry);
        }

        private static void WriteEntry(BinaryWriter writer, ValidationEntry entry)
        {
            // The type number comes first because ReadEntry needs it to choose the class before
            // reading any field; a filter entry writes 0, a content-filter entry 4.
            writer.Write((int)entry.Type);
            // Null strings are written as empty, so they read back as empty strings rather than
            // null.
            writer.Write(entry.Name ?? string.Empty);
            writer.Write(entry.Id ?? string.Empty);
            writer.Write(entry.Message ?? string.Empty);
            writer.Write(entry.ExecutionTime);
            writer.Write(entry.TimedOut);
            // Only whether an error exists is kept; ReadEntry restores it as a new, empty
            // ExceptionDescription, so the error details do not survive the round trip.
            writer.Write(entry.Error != null);

            // The class fields sit in two separate switches so that an entry matching a case in
            // each, such as a type derived from a filter entry, writes both groups in this order.
            switch (entry)
            {
                case FilterValidationEntry filter:
                    // ReadEntry reads this back with ReadSingle, so Scl must stay a float for the
                    // later bytes to line up.
                    writer.Write(filter.Scl);
                    break;
                case ActionValidationEntry action:
                    writer.Write((int)action.Decision);
                    writer.Write((int)action.RejectReason);
                    break;
            }

            switch (entry)
            {
                case LevelOfTrustValidationEntry levelOfTrust:
                    writer.Write(levelOfTrust.DomainBonus);
                    writer.Write(levelOfTrust.AddressPairingBonus);
                    writer.Write(levelOfTrust.SubjectBonus);
                    writer.Write(levelOfTrust.MessageIdBonus);
                    writer.Write(levelOfTrust.DsnPoints);
                    writer.Write(levelOfTrust.MailIsTrusted);
                    writer.Write(levelOfTrust.HasLevelOfTrustValidationBeenPerformed);
                    writer.Write(levelOfTrust.SenderDomainIsFreeMailer);
                    writer.Write(levelOfTrust.IsSenderAuthenticated);
                    writer.Write(levelOfTrust.AddressPairingIsWildcardEntry);
                    writer.Write(levelOfTrust.WasHeaderFromAddressUsedForValidation);
                    break;
                case ContentFilterValidationEntry contentFilter:
                    writer.Write(contentFilter.WasEmailModified);
                    break;
            }
        }

        private static ValidationEntry ReadEntry(BinaryReader reader)
        {
            // The number is cast without a range check; the default arm below rejects anything
            // outside the five known kinds with InvalidDataException.
            var type = (ValidationEntryType)reader.ReadInt32();
            // Only these five classes are ever created, so a GreylistValidationEntry, for
            // instance, reads back as whichever of the five its written Type named.
            ValidationEntry entry = type switch
            {
                ValidationEntryType.FilterValidationEntry => new FilterValidationEntry(),
                ValidationEntryType.ActionValidationEntry => new ActionValidationEntry(),
                ValidationEntryType.PolicyValidationEntry => new PolicyValidationEntry(),
                ValidationEntryType.LevelOfTrustValidationEntry => new LevelOfTrustValidationEntry(),
                ValidationEntryType.ContentFilterValidationEntry => new ContentFilterValidationEntry(),
                _ => throw new InvalidDataException($"The validation entry type {type} is invalid.")
            };

            entry.Name = reader.ReadString();
            entry.Id = reader.ReadString();
            entry.Message = reader.ReadString();
            entry.ExecutionTime = reader.ReadTimeSpan();
            entry.TimedOut = reader.ReadBoolean();
            entry.Error = reader.ReadBoolean() ? new ExceptionDescription() : null;

            switch (entry)
            {
                case FilterValidationEntry filter:
                    filter.Scl = reader.ReadSingle();
                    break;
                case ActionValidationEntry action:
                    // Both values are cast from plain integers, so a number with no named member
                    // is kept as an unnamed enum value rather than rejected.
                    action.Decision = (MailAction)reader.ReadInt32();
                    action.RejectReason = (RejectReason)reader.ReadInt32();
                    break;
            }

            switch (entry)
            {
                case LevelOfTrustValidationEntry levelOfTrust:
                    levelOfTrust.DomainBonus = reader.ReadSingle();
                    levelOfTrust.AddressPairingBonus = reader.ReadSingle();
                    levelOfTrust.SubjectBonus = reader.ReadSingle();
                    levelOfTrust.MessageIdBonus = reader.ReadSingle();
                    levelOfTrust.DsnPoints = reader.ReadSingle();
                    levelOfTrust.MailIsTrusted = reader.ReadBoolean();
                    levelOfTrust.HasLevelOfTrustValidationBeenPerformed = reader.ReadBoolean();
                    levelOfTrust.SenderDomainIsFreeMailer = reader.ReadBoolean();
                    levelOfTrust.IsSenderAuthenticated = reader.ReadBoolean();
                    levelOfTrust.AddressPairingIsWildcardEntry = reader.ReadBoolean();
                    levelOfTrust.WasHeaderFromAddressUsedForValidation = reader.ReadBoolean();
                    break;
                case ContentFilterValidationEntry contentFilter:
                    contentFilter.WasEmailModified = reader.ReadBoolean();
                    break;
            }

            return entry;
        }
    }
}
