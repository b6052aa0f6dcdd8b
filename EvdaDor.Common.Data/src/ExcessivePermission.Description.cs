using System;

namespace EvdaDor.Common.Data
{
    /// <summary>
    /// Represents an additional permission in the database that is not required during normal operation.
    /// </summary>
    public partial class ExcessivePermission
    {
        /// <summary>
        /// Gets or sets a human readable description of the permission.
        /// </summary>
        public string Description { get; set; }
    }
}
