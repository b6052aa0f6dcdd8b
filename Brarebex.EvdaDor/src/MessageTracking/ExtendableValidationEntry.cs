using System;

using InfiniTec.Diagnostics;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Base of the activity records of a tracked mail. A record carries either its results or the
    /// error text of the operation that failed.
    /// </summary>
    [Serializable]
    public abstract class ExtendableValidationEntry
    {
        internal static readonly Trace Trace = new Trace();

        /// <summary>
        /// Null means the operation ran without error.
        /// </summary>
        protected ExtendableValidationEntry(string error)
        {
            Error = error;
        }

        public string Error { get; }

        /// <summary>
        /// The kind of activity this record describes.
        /// </summary>
        protected abstract OperationType OperationType { get; }

        /// <summary>
        /// Identifies the record within one mail; a later record with the same id replaces it. One
        /// record of each type unless a subclass adds its subject, such as the recipient.
        /// </summary>
        public virtual string Id => GetType().FullName;
    }
}
