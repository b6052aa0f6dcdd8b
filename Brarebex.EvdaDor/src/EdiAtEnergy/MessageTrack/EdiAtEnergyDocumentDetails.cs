/*
 * Records the EDIFACT document that an EDI@Energy message carried; each value is set only in an
 * object initializer and stays fixed after that.
 */
using System;

namespace Brarebex.EvdaDor.EdiAtEnergy.MessageTrack
{
    /// <summary>
    /// The EDIFACT document an EDI@Energy message carried.
    /// </summary>
    public class EdiAtEnergyDocumentDetails
    {
        public string DocumentType { get; init; }

        public string DocumentNumber { get; init; }

        public DateTimeOffset? DocumentDate { get; init; }

        public string SenderMpId { get; init; }

        public string RecipientMpId { get; init; }

        public string Process { get; init; }

        public long DocumentSize { get; init; }

        /// <summary>
        /// Only the raw hash bytes are kept; no algorithm is recorded with them.
        /// </summary>
        public byte[] DocumentHash { get; init; }

        public bool WasDeliveredViaAs4 { get; init; }
    }
}
