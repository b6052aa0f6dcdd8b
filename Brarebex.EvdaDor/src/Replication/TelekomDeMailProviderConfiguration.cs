/*
 * Holds one provider profile: a name, a target system, a serialized key entry, a PIN string and an
 * associated gateway role, all with public setters. The parameterless constructor lets serializers
 * create the object and set its properties afterwards. The type is marked obsolete as an error.
 */
using System;
using System.Runtime.Serialization;

using Brarebex.EvdaDor.MailRouting;
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [KnownType(typeof(TelekomDeMailTarget))]
    [Obsolete("Obsoleted in 15.0 after removing Telekom DeMail provider.", true)]
    public class TelekomDeMailProviderConfiguration
    {
        public TelekomDeMailProviderConfiguration()
        {
        }

        /// <summary>
        /// AssociatedGatewayRole is not a parameter here, so it stays null until it is set
        /// separately.
        /// </summary>
        public TelekomDeMailProviderConfiguration( string name, TelekomDeMailTarget targetSystem, SerializedKeyEntry certificate, string certificatePin)
        {
            Name = name;
            TargetSystem = targetSystem;
            Certificate = certificate;
            CertificatePin = certificatePin;
        }

        public string Name { get; set; }

        public TelekomDeMailTarget TargetSystem { get; set; }

        public SerializedKeyEntry Certificate { get; set; }

        public string CertificatePin { get; set; }

        public string AssociatedGatewayRole { get; set; }
    }
}
