using System;

namespace Brarebex.EvdaDor.Data
{
    /// <summary>
    /// Represents an additional permission in the database that is not required during normal operation.
    /// </summary>
    public class ExcessivePermission
    {
        /// <summary>
        /// Gets or sets the name of the database where this permission applies.
        /// </summary>
        /// <remarks>
        /// If this property is <see langword="null"/>, this permission applies on server level.
        /// </remarks>
        public string DatabaseName { get; set; }
        /// <summary>
        /// Gets or sets a human readable description of the permission.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets a new <see cref="ExcessivePermission"/> that describes server-level roles.
        /// </summary>
        public static ExcessivePermission ServerRoles { get; } = new ExcessivePermission()
        {
            DatabaseName = null,
            Description = "assigned to server-level roles"
        };

        /// <summary>
        /// Returns a new <see cref="ExcessivePermission"/> that describes database-level roles.
        /// </summary>
        /// <param name="databaseName">The name of the database where the permission exists.</param>
        public static ExcessivePermission ForDatabase(string databaseName)
        {
            // A null name is reserved for server-level permissions, so per-database entries must
            // name their database.
            if (string.IsNullOrEmpty(databaseName))
                throw new ArgumentException("Value cannot be null or empty.", nameof(databaseName));

            return new ExcessivePermission()
            {
                DatabaseName = databaseName,
                Description = "assigned to database-level roles"
            };
        }
    }
}
