using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;

using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Enthält die Informationen, die EvdaDor über ein erfolgreich zugestelltes bzw. abgelehntes Mail gesammelt hat.
    /// </summary>
    [Localizable(false)]
    [KnownType(typeof(EmailAddress))]
    [KnownType(typeof(List<EmailAddress>))]
    [KnownType(typeof(MessageTrackDetails))]
    [KnownType(typeof(DeliveryStatus))]
    [KnownType(typeof(MessageTrackType))]
    [Obsolete("Obsoleted in 12.0")]
    [Serializable]
    public class GatewayRoleMessageTrack : ISerializable
    {
        /// <summary>
        /// Ruft die Zeit ab, an dem der Eintrag angelegt wurde.
        /// </summary>
        /// <value>
        /// Die Zeit, an dem der Eintrag angelegt wurde.
        /// </value>
        public DateTime Created { get; set; }
        
        /// <summary>
        /// Ruft den Typ des Eintrages ab.
        /// </summary>
        /// <value>
        /// Der Typ des Eintrages.
        /// </value>
        public MessageTrackType Type { get; set; }

        /// <summary>
        /// Ruft die Zeit ab, die EvdaDor für die Zustellung des Mails an den empfangenden Mailserver gebraucht hat.
        /// </summary>
        /// <value>
        /// Die Zeit, die EvdaDor für die Zustellung des Mails an den empfangenden Mailserver gebraucht hat.
        /// </value>
        public TimeSpan DeliveryDuration { get; set; }

        /// <summary>
        /// Ruft die Startzeit der Zustellung des Mails ab.
        /// </summary>
        /// <value>
        /// Die Startzeit der Zustellung des Mails.
        /// </value>
        public DateTime DeliveryStartTime { get; set; }

        /// <summary>
        /// Ruft den Betreff des Mails ab.
        /// </summary>
        /// <value>
        /// Der Betreff des Mails.
        /// </value>
        public string Subject { get; set; }

        /// <summary>
        /// Ruft den Absender des Mails ab.
        /// </summary>
        /// <value>
        /// Der Absender des Mails.
        /// </value>
        public EmailAddress Sender { get; set; }

        /// <summary>
        /// Ruft die ursprünglichen Empfänger des Mails ab.
        /// </summary>
        /// <value>
        /// Die ursprünglichen Empfänger des Mails.
        /// </value>
        public List<EmailAddress> Recipients { get; set; }

        /// <summary>
        /// Ruft die ID dieses Mails ab.
        /// </summary>
        /// <value>
        /// Die ID des Mails.
        /// </value>
        public string MessageId { get; set; }

        /// <summary>
        /// Ruft die interne ID des Mails ab.
        /// </summary>
        /// <value>
        /// Die interne ID des Mails.
        /// </value>
        public Guid MailId { get; set; }

        /// <summary>
        /// Ruft den Status der Zustellung des Mails ab.
        /// </summary>
        /// <value>
        /// Der Status der Zustellung des Mails.
        /// </value>
        public DeliveryStatus Status { get; set; }

        /// <summary>
        /// Ruft die weitere Mailverfolgungsdetails ab
        /// </summary>
        /// <value>
        /// Die weiteren Mailverfolgungsdetails.
        /// </value>
        public MessageTrackDetails Details { get; set; }

        /// <summary>
        /// Gibt an, ob das Mail von einem Relay-Server erhalten wurde.
        /// </summary>
        /// <value>
        /// <c>True</c>, wenn das Mail von einem Relay-Server erhalten wurde, sonst: <c>False</c>.
        /// </value>
        public bool WasReceivedFromRelayServer { get; set; }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GatewayRoleMessageTrack" />-Klasse.
        /// </summary>
        public GatewayRoleMessageTrack()
        {
            // Recipients and Details are created here so the binary constructor can add to them
            // and BinarySerialize never meets a null list.
            Recipients = new List<EmailAddress>();
            // Local time, not UTC; a loaded record overwrites this with the stored ticks.
            Created = DateTime.Now;
            Details = new MessageTrackDetails();
            // EmailAddress.Empty marks a missing sender; the binary form writes it as an empty
            // string and maps it back on read.
            Sender = EmailAddress.Empty;
        }

        /// <summary>
        /// Deserialisiert die Datei.
        /// </summary>
        /// <param name="stream">Der stream, der deserialisiert werden soll.</param>
        /// <param name="isbinarySerialized">True, wenn der <paramref name="stream"/> binär serialisiert ist, andernfalls: False.</param>
        /// <returns>
        /// Die deserialisierte Instanz der <see cref="GatewayRoleMessageTrack" />-Klasse.
        /// </returns>
        public static GatewayRoleMessageTrack Deserialize(Stream stream, bool isbinarySerialized)
        {
            // The caller must know the format; the stream carries no marker that tells binary from
            // XML.
            if (isbinarySerialized)
            {
                return new GatewayRoleMessageTrack(stream);
            }

            // The validation entry types must match the list passed when writing, or ReadObject
            // cannot resolve the polymorphic entries.
            DataContractSerializer serializer = new DataContractSerializer(
                typeof(GatewayRoleMessageTrack),
                new []
                {
                    typeof(FilterValidationEntry),
                    typeof(ActionValidationEntry)
                });

            return (GatewayRoleMessageTrack)serializer.ReadObject(stream);
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GatewayRoleMessageTrack"/>-Klasse.
        /// </summary>
        /// <param name="stream">Der stream, aus dem deserialisiert werden soll.</param>
        public GatewayRoleMessageTrack(Stream stream)
            : this()
        {
            // Disposing the reader also closes the caller's stream, unlike Serialize, which leaves
            // it open.
            using (BinaryReader reader = new BinaryReader(stream, Encoding.UTF8))
            {
                // Accepts versions up to 2; the field order below must match BinarySerialize
                // exactly.
                byte version = reader.EnsureVersion(2);
                Type = (MessageTrackType) reader.ReadInt32();
                Created = new DateTime(reader.ReadInt64());

                // Version 1 stored the relay flag as an int where 2 meant true; any other value
                // reads as false.
                if (version == 1)
                {
                    WasReceivedFromRelayServer = reader.ReadInt32() == 2;
                }
                else
                {
                    WasReceivedFromRelayServer = reader.ReadBoolean();
                }

                DeliveryDuration = new TimeSpan(reader.ReadInt64());
                DeliveryStartTime = new DateTime(reader.ReadInt64());
                Subject = reader.ReadString();
                var senderString = reader.ReadString();
                // An empty string stands for no sender and is not passed to EmailAddress.Parse.
                Sender = senderString != String.Empty ? EmailAddress.Parse(senderString) : EmailAddress.Empty;

                // A negative count reads no recipients; each address is parsed, so a bad entry
                // throws and aborts the whole load.
                int recipientsCount = reader.ReadInt32();

                for (int i = 0; i < recipientsCount; i++)
                {
                    Recipients.Add(EmailAddress.Parse(reader.ReadString()));
                }

                MessageId = reader.ReadString();
                // Exactly 16 bytes, as written by Guid.ToByteArray; a short stream makes the Guid
                // constructor throw.
                MailId = new Guid(reader.ReadBytes(16));
                Status = (DeliveryStatus) reader.ReadInt32();
                // Details reads to the end of its own block and must stay last, mirroring the
                // write order.
                Details = new MessageTrackDetails(reader);
            }
        }

        /// <summary>
        /// Serialisiert diese Instanz der <see cref="GatewayRoleMessageTrack"/>-Klasse.
        /// </summary>
        /// <param name="writer">Der Stream, in dem die Instanz dieser Klasse binär serialisiert werden soll.</param>
        private void BinarySerialize(BinaryWriter writer)
        {
            // Version 2
            writer.WriteVersion(2);
            
            // Enums are stored as their int value, so renumbering MessageTrackType or
            // DeliveryStatus changes the meaning of stored records.
            writer.Write((int)Type);
            // Raw ticks drop DateTimeKind; a loaded time comes back with Kind Unspecified.
            writer.Write(Created.Ticks);
            writer.Write(WasReceivedFromRelayServer);
            writer.Write(DeliveryDuration.Ticks);
            writer.Write(DeliveryStartTime.Ticks);
            // Null is written as an empty string, so a null Subject or MessageId loads back as
            // empty.
            writer.Write(Subject ?? String.Empty);
            writer.Write(Sender != EmailAddress.Empty ? Sender.Address : String.Empty);
            writer.Write(Recipients.Count);
            
            foreach (var recipient in Recipients)
            {
                // Recipient addresses are written without a null check.
                writer.Write(recipient.Address);
            }

            writer.Write(MessageId ?? String.Empty);
            writer.Write(MailId.ToByteArray());
            writer.Write((int)Status);
            Details.Serialize(writer);
        }

        /// <summary>
        /// Serialisiert die Daten in <see cref="GatewayRoleMessageTrack.Details"/>.
        /// </summary>
        /// <returns>
        /// Ein byte-Array mit den serialisierten Daten aus <see cref="GatewayRoleMessageTrack.Details"/>.
        /// </returns>
        public byte[] SerializeDetails()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // A leading byte 1 stays uncompressed in front of the GZip data, so readers must
                // skip it before decompressing.
                stream.WriteByte((byte)1);
                // leaveOpen is true so disposing the GZip stream flushes the compressed tail
                // without closing the MemoryStream that ToArray reads next.
                using (GZipStream deflateStream = new GZipStream(stream, CompressionMode.Compress, true))
                {
                    // The BinaryWriter is not disposed; the enclosing GZip using flushes and
                    // finishes the data.
                    BinaryWriter binaryWriter = new BinaryWriter(deflateStream);
                    Details.Serialize(binaryWriter);
                }
                // ToArray is taken only after the GZip stream is disposed, since data is
                // incomplete before then.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Serialisiert diese Instanz der <see cref="GatewayRoleMessageTrack"/>-Klasse.
        /// </summary>
        /// <param name="stream">Der Stream, in dem die Instanz dieser Klasse serialisiert werden soll.</param>
        /// <param name="useBinarySerialization">True, wenn der <paramref name="stream"/> binär serialisiert werden soll, andernfalls: False.</param>
        public void Serialize(Stream stream, bool useBinarySerialization)
        {
            if (useBinarySerialization)
            {
                // leaveOpen is true, so the caller keeps ownership of the stream.
                using (var binaryWriter = new BinaryWriter(stream, Encoding.UTF8, true))
                {
                    BinarySerialize(binaryWriter);
                }
            }
            else
            {
                // GetType() uses the runtime type, so a derived class is written under its own
                // contract.
                DataContractSerializer serializer = new DataContractSerializer(
                    GetType(),
                    new[]
                    {
                        typeof(FilterValidationEntry),
                        typeof(ActionValidationEntry)
                    });

                serializer.WriteObject(stream, this);
            }
        }

        #region Serialisierung und Versionierung
        #pragma warning disable SA1609
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="GatewayRoleMessageTrack"/>-Klasse.
        /// </summary>
        /// <param name="info">Die Serialisierungsinformationen.</param>
        /// <param name="context">Der Serialisierungskontext.</param>
        protected GatewayRoleMessageTrack(SerializationInfo info, StreamingContext context)
        {
            // The keys must match the names in GetObjectData; MessageTrackType is stored under a
            // key different from the property name.
            Type = (MessageTrackType) info.GetValue("MessageTrackType", typeof(MessageTrackType));
            DeliveryDuration = (TimeSpan) info.GetValue("DeliveryDuration", typeof(TimeSpan));
            DeliveryStartTime = info.GetDateTime("DeliveryStartTime");
            WasReceivedFromRelayServer = info.GetValue<bool>("WasReceivedFromRelayServer");
            Subject = info.GetString("Subject");
            // The key comes from the property name in the expression, which is Sender.
            Sender = info.GetValue(() => Sender);
            Created = info.GetDateTime("Created");
            Recipients = info.GetValue(() => Recipients);
            MessageId = info.GetString("MessageId");
            MailId = (Guid) info.GetValue("MailId", typeof(Guid));
            Status = info.GetValue<DeliveryStatus>("Status");
            Details = info.GetValue<MessageTrackDetails>("Details");
        }
        #pragma warning restore SA1609

        /// <summary>
        /// Liefert Informationen über diese Instanz der <see cref="GatewayRoleMessageTrack"/>-Klasse.
        /// </summary>
        /// <param name="info">Die Serialisierungsinformationen.</param>
        /// <param name="context">Der Serialisierungskontext.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Created", Created);
            info.AddValue("MessageTrackType", Type);
            info.AddValue("DeliveryDuration", DeliveryDuration);
            info.AddValue("DeliveryStartTime", DeliveryStartTime);
            info.AddValue("Subject", Subject);
            info.AddValue("Sender", Sender);
            info.AddValue("Recipients", Recipients);
            info.AddValue("MessageId", MessageId);
            info.AddValue("MailId", MailId);
            info.AddValue("Status", Status);
            info.AddValue("Details", Details);
            info.AddValue("WasReceivedFromRelayServer", WasReceivedFromRelayServer);
        }
        #endregion
    }
}
