using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Brarebex.EvdaDor.Serialization;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Escapsulates some details which are dependenly on the type a recipient.
    /// </summary>
    /// <remarks>
    /// These class does not count of the <see cref="ValidationEntry"/> to keep the base <see cref="TrackingEntry"/> as slim as possible.
    /// </remarks>
    [JsonTypeInformation]
    public abstract class RecipientInfo
    {
        /// <summary>
        /// The type of the connector
        /// </summary>
        internal abstract RecipientInfoType Type { get; }

        /// <summary>
        /// The description of the connector
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        public abstract string Description { get; }

        /// <summary>
        /// Returned by each concrete recipient kind; this base class adds nothing to it.
        /// </summary>
        internal abstract string Id { get; }

        /// <summary>
        /// The constructor is empty, so it calls no abstract member despite the suppression.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected RecipientInfo()
        {
        }
    }
}
