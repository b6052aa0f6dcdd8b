/*
 * Tests replication artifacts. It checks the target roles and priority their attributes declare,
 * and that artifacts read back as their own type from the JSON that SerializedArtefact writes. It
 * also checks two delivery paths: ReplicationData forwards to every host except the sending one,
 * and DeferredReplication queues artifacts until ExecuteReplication runs. ReplicationService
 * records each artifact with the host it was told to exclude instead of sending anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Brarebex.EvdaDor.Replication;
using Brarebex.EvdaDor.Serialization;
using Brarebex.Net;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorReplicationTests
    {
        private sealed class ReplicationService : IHostRestrictedReplicationService
        {
            /// <summary>
            /// Each call appends to this list, so a test can check both the artifact and the
            /// excluded host.
            /// </summary>
            public List<(ReplicationArtifact Artifact, string ExcludedHost)> Sent { get; } = new List<(ReplicationArtifact, string)>();

            public void ReplicateExcludeHost<T>(IEnumerable<T> artifacts, string hostToExclude) where T : ReplicationArtifact
                => Sent.AddRange(artifacts.Select(a => ((ReplicationArtifact)a, hostToExclude)));
        }

        [Fact]
        public void ArtifactsCarryTheirRoutingMetadata()
        {
            var dns = new DnsConfigurationReplicationArtefact(IPAddress.Parse("192.0.2.53"), null, true);
            Assert.True(ReplicationArtefactConfigurationAttribute.TryGetReplicationArtefactConfiguration(dns, out var roles, out var priority));
            Assert.Equal((ReplicationTargetRoles.GatewayRole, ReplicationPriority.High), (roles, priority));
            // DNS configuration replicates at high priority to every gateway, not only the
            // bridgehead.
            Assert.False(ReplicateOnlyToBridgeheadGatewayRole.IsDefined(dns));

            var reset = new RequestPasswordResetArtifact(EmailAddress.Parse("bob@example.com"), 7);
            Assert.True(ReplicationArtefactConfigurationAttribute.TryGetReplicationArtefactConfiguration(reset, out roles, out priority));
            Assert.Equal((ReplicationTargetRoles.GatewayRole, ReplicationPriority.Normal), (roles, priority));
            // Password reset requests are normal priority and go only to the bridgehead gateway.
            Assert.True(ReplicateOnlyToBridgeheadGatewayRole.IsDefined(reset));

            // ReplicationArtifact.Invalid has no configuration, so the lookup fails and both out
            // values fall back to None.
            Assert.False(ReplicationArtefactConfigurationAttribute.TryGetReplicationArtefactConfiguration(ReplicationArtifact.Invalid, out roles, out priority));
            Assert.Equal((ReplicationTargetRoles.None, ReplicationPriority.None), (roles, priority));
        }

        [Fact]
        public void SerializedArtifactsReadBackAsTheirType()
        {
            // The $type checks below depend on this serializer writing type names.
            var serializer = JsonSerialize.CreateSerializer(true);
            // Serializes to bytes with a host list, then deserializes as the base type, so the
            // concrete type must come from the JSON.
            ReplicationArtifact RoundTrip(ReplicationArtifact artifact)
            {
                var serialized = new SerializedArtefact(artifact, new[] { "gw1" }, serializer);
                Assert.Equal(new[] { "gw1" }, serialized.HostNames);
                using var reader = new JsonTextReader(new StreamReader(new MemoryStream(serialized.Artefact)));
                return serializer.Deserialize<ReplicationArtifact>(reader);
            }

            var dns = Assert.IsType<DnsConfigurationReplicationArtefact>(RoundTrip(new DnsConfigurationReplicationArtefact(IPAddress.Parse("192.0.2.53"), IPAddress.IPv6Loopback, true)));
            // Both addresses, including IPv6, and the DNSSEC flag survive the round trip.
            Assert.Equal((IPAddress.Parse("192.0.2.53"), IPAddress.IPv6Loopback, true), (dns.PrimaryServer, dns.SecondaryServer, dns.IsDnsSecEnabled));

            var reset = Assert.IsType<RequestPasswordResetArtifact>(RoundTrip(new RequestPasswordResetArtifact(EmailAddress.Parse("bob@example.com"), 7)));
            Assert.Equal(("bob@example.com", 7), (reset.Address.Address, reset.TenantId));

            var json = Encoding.UTF8.GetString(new SerializedArtefact(new ResynchronizeServerArtifact(), new string[0], serializer).Artefact);
            // The type name is written without namespace or assembly, and an artifact with no data
            // writes only $type.
            Assert.Equal("{\"$type\":\"ResynchronizeServerArtifact\"}", json);
            // A converter that throws for every type makes serialization fail, and
            // SerializedArtefact is expected to report this as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new SerializedArtefact(new DnsConfigurationReplicationArtefact(null, null, false), new string[0], JsonSerializer.Create(new JsonSerializerSettings { Converters = { new ThrowingConverter() } })));
        }

        /// <summary>
        /// Claims every type so that serialization fails as soon as it starts.
        /// </summary>
        private sealed class ThrowingConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) => true;
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
        }

        [Fact]
        public void ReplicatesDeferredAndToAllButTheSendingHost()
        {
            var service = new ReplicationService();
            var incoming = new ResynchronizeServerArtifact();
            // The incoming artifact is wrapped together with its sending host "gw1", which becomes
            // the host to exclude.
            var data = new ReplicationData<ResynchronizeServerArtifact>(new[] { new ArtifactInfo<ResynchronizeServerArtifact>(Guid.NewGuid(), incoming) }, service, "gw1");
            Assert.Same(incoming, data.Artefacts.Single().Artifact);

            var reply = new SmtpHostNameReplicationArtifact("mx.example.com");
            // A reply sent through the data object goes to every host except gw1, the host it came
            // from.
            data.Replicate(reply);
            Assert.Equal(((ReplicationArtifact)reply, "gw1"), service.Sent.Single());

            var sent = new List<(SmtpHostNameReplicationArtifact, IEnumerable<string>)>();
            // The callback stands in for the real sender and records what was delivered.
            var deferred = new DeferredReplication<SmtpHostNameReplicationArtifact>((artifact, hosts) => sent.Add((artifact, hosts)));
            deferred.Replicate(reply, new[] { "gw2" });
            // Replicate only queues; nothing is sent yet.
            Assert.Empty(sent);
            deferred.ExecuteReplication();
            // The second call sends nothing, so executing empties the queue.
            deferred.ExecuteReplication();
            Assert.Equal(reply, sent.Single().Item1);
            Assert.Equal(new[] { "gw2" }, sent.Single().Item2);
            // A null artifact is rejected when it is queued.
            Assert.Throws<ArgumentNullException>(() => deferred.Replicate(null, null));
        }
    }
}
