/*
 * Identifies one of three core service features by name, as a value type that compares, hashes and
 * converts to string through Name alone. The private constructor rejects null or empty names and
 * keeps new values to the three static fields, apart from the default struct value.
 */
using System;
using System.Diagnostics;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    [DebuggerDisplay("Core Feature {Name}")]
    public readonly struct CoreServiceFeatureId
    {
        public static readonly CoreServiceFeatureId GatewayRole = new CoreServiceFeatureId(nameof(GatewayRole));
        public static readonly CoreServiceFeatureId IntranetRole = new CoreServiceFeatureId(nameof(IntranetRole));
        public static readonly CoreServiceFeatureId ManagementConsole = new CoreServiceFeatureId(nameof(ManagementConsole));

        public string Name { get; }

        private CoreServiceFeatureId(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Value cannot be null or empty.", nameof(name));

            Name = name;
        }

        /// <summary>
        /// Compares the Name strings, so any two copies of GatewayRole are equal whatever their
        /// origin.
        /// </summary>
        public bool Equals(CoreServiceFeatureId other)
        {
            return Name == other.Name;
        }

        public override bool Equals(object obj)
        {
            return obj is CoreServiceFeatureId other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public static bool operator ==(CoreServiceFeatureId left, CoreServiceFeatureId right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CoreServiceFeatureId left, CoreServiceFeatureId right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Lets a feature id be passed wherever a string is expected, yielding for example
        /// "IntranetRole".
        /// </summary>
        public static implicit operator string(CoreServiceFeatureId i)
        {
            return i.Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
