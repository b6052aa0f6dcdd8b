/*
 * Holds three email address settings on an abstract configuration element, read and written
 * through the configuration indexer under their attribute names. The named type converters turn
 * configuration text into address objects. Both sender addresses carry a display name, while the
 * recipient address is a plain address. The error flag on the Obsolete attribute makes any code
 * that references the class fail to compile.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using Brarebex.Net;

namespace Brarebex.Configuration
  {

    [Obsolete ("Obsoleted in 14.0", true)]
    public abstract class
              AdministrativeAddressConfigurationElement
            : ExportableConfigurationElement
      {

        [ConfigurationProperty ("senderAddressForInternalNotifications")]
        [TypeConverter (typeof (EmailAddressWithDisplayNameTypeConverter))]
        public EmailAddressWithDisplayName
               SenderAddressForInternalNotifications
          {
            // The indexer returns object, so this cast depends on the stored value already being
            // converted to the display-name address type.
            get => (EmailAddressWithDisplayName)
                   (this ["senderAddressForInternalNotifications"]);
            // The indexer key must match the ConfigurationProperty name exactly, or reads and
            // writes miss the declared property.
            set => this ["senderAddressForInternalNotifications"]
                   = value;
          }


        [ConfigurationProperty ("senderAddressForExternalNotifications")]
        [TypeConverter (typeof (EmailAddressWithDisplayNameTypeConverter))]
        public EmailAddressWithDisplayName
               SenderAddressForExternalNotifications
          {
            get => (EmailAddressWithDisplayName)
                   (this ["senderAddressForExternalNotifications"]);
            set => this ["senderAddressForExternalNotifications"]
                   = value;
          }


        [ConfigurationProperty ("administrativeNotificationRecipientAddress")]
        [TypeConverter (typeof (EmailAddressTypeConverter))]
        public EmailAddress
               AdministrativeNotificationRecipientAddress
          {
            // Unlike the sender properties, this casts to the plain address type, matching its
            // converter.
            get => (EmailAddress) (this["administrativeNotificationRecipientAddress"]);
            set => this["administrativeNotificationRecipientAddress"] = value;
          }
      }

  }
