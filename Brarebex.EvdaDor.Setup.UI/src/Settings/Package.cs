/*
 * An immutable value describing one setup package: its id, display name, description, type,
 * version and whether it is vital. All fields are set by the single constructor.
 */
using System;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public readonly struct Package
    {
        public string Id { get; }
        public string DisplayName { get; }
        public string Description { get; }
        public PackageType Type { get; }
        public Version Version { get; }
        public bool IsVital { get; }


        public Package(string id, string displayName, string description, PackageType type, Version version, bool isVital)
        {
            this.Id = id;
            this.DisplayName = displayName;
            this.Description = description;
            this.Type = type;
            this.Version = version;
            this.IsVital = isVital;
        }
    }
}
