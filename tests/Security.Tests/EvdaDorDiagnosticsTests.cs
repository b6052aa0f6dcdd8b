/*
 * Exercises diagnostic types through xUnit facts. It checks how issues and log entries split their
 * messages into text and value parts. It checks that stress-level models and replication artifacts
 * keep their values through a Newtonsoft.Json round trip, and which replication attributes those
 * artifacts carry. Each fact builds its own inputs, so the facts share no state.
 */
using System;
using System.Linq;
using Brarebex;
using Brarebex.EvdaDor.Data;
using Brarebex.EvdaDor.Diagnostics;
using Brarebex.EvdaDor.Replication;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorDiagnosticsTests
    {
        /// <summary>
        /// Fixed warning issue whose only behaviour is the format call, so the test sees exactly
        /// how Visualize handles a composite format string with arguments.
        /// </summary>
        private sealed class DiskIssue : IIssue
        {
            public Severity Severity => Severity.Warning;
            public string Id => "Disk";
            public string ClaimResource => "system";
            /// <summary>
            /// The callback receives a format string and its arguments; Visualize is expected to
            /// return literal runs as Text and each substituted argument as Value, with 512 under
            /// N0 rendered as "512".
            /// </summary>
            public void Format(FormatAction formatAction) => formatAction("Disk {0:N0} MB free on {1}", 512, "C:");
        }

        [Fact]
        public void IssuesAndLogEntriesFormatTheirPlaceholders()
        {
            Assert.Equal(new[] { ("Disk ", VisualType.Text), ("512", VisualType.Value), (" MB free on ", VisualType.Text), ("C:", VisualType.Value) },
                         new DiskIssue().Visualize().Select(v => (v.Text, v.Type)));
            // An issue without placeholders yields one Text part holding the whole sentence.
            Assert.Equal(("The configuration could not be saved.", VisualType.Text), new ConfigurationSaveIssue(false).Visualize().Select(v => (v.Text, v.Type)).Single());

            // The template mixes numeric format specifiers with a null-valued parameter and a
            // placeholder that no parameter supplies.
            var template = new LogEntryCollection(new Category("Smtp")).Add(7, "Queue {count:D4} of {max:X} for {host}, {missing}", LogEntryType.Warning);
            var entry = new LogEntry(template, new Parameter("count", 42), new Parameter("max", 255), new Parameter("host", null));
            // Traced: count 42 with D4 gives "0042", max 255 with X gives "FF", a null host prints
            // "(null)", and the unsupplied {missing} is replaced by a marker instead of throwing.
            Assert.Equal("Queue 0042 of FF for (null), (missing parameter: <missing>)", entry.FormattedMessage);
            // An exception argument is expected to format as its message, so the X specifier has
            // no effect on it.
            Assert.Equal("Failed: boom", new LogEntry(new LogEntryTemplate(8, "Failed: {error:X}", LogEntryType.Error, null), new Parameter("error", new InvalidOperationException("boom"))).FormattedMessage);
        }

        [Fact]
        public void StressLevelModelsAndArtifactsCarryTheirValues()
        {
            var disk = new LoggingDisabledHddStressLevelModel(EvdaDorRoles.Gateway, "C:", 1000, 250, StressLevel.Critical, DisabledLogTypes.DebugLog | DisabledLogTypes.SmtpLog);
            // The expected 0.75 equals 1 - 250/1000, computed from the third and fourth
            // constructor arguments.
            Assert.Equal(0.75, disk.DriveFillGrade);
            // After the JSON round trip the model must still carry the derived fill grade, even
            // though it was built from sizes.
            var model = JsonConvert.DeserializeObject<LoggingDisabledHddStressLevelModel>(JsonConvert.SerializeObject(disk));
            Assert.Equal((EvdaDorRoles.Gateway, "C:", 0.75, StressLevel.Critical, DisabledLogTypes.DebugLog | DisabledLogTypes.SmtpLog),
                         (model.Role, model.Drive, model.DriveFillGrade, model.StressLevel, model.DisabledLogTypes));

            var cpu = JsonConvert.DeserializeObject<StressLevelChangedReplicationArtifact>(JsonConvert.SerializeObject(
                new StressLevelChangedReplicationArtifact(EvdaDorRoles.Gateway, new CpuStressLevelChangedEventArgs(StressLevel.Normal, StressLevel.Warning))));
            Assert.Equal((EvdaDorRoles.Gateway, StressLevel.Normal, StressLevel.Warning), (cpu.Role, cpu.StressLevelInfo.OldStressLevel, cpu.StressLevelInfo.NewStressLevel));
            var logging = JsonConvert.DeserializeObject<LoggingDisabledHddStressLevelReplicationArtifact>(JsonConvert.SerializeObject(
                new LoggingDisabledHddStressLevelReplicationArtifact(EvdaDorRoles.Intranet, new LogDisabledEventArgs(DisabledLogTypes.SmtpLog, "D:", 100, 5, StressLevel.Critical))));
            Assert.Equal((EvdaDorRoles.Intranet, DisabledLogTypes.SmtpLog, "D:", 5L, StressLevel.Critical),
                         (logging.Role, logging.LogDisabledInfo.LogTypes, logging.LogDisabledInfo.Drive, logging.LogDisabledInfo.FreeBytesOnDrive, logging.LogDisabledInfo.StressLevel));

            // Both artifact types are expected to target the gateway role at normal priority and
            // to carry the bridgehead-only marker.
            foreach (ReplicationArtifact artifact in new ReplicationArtifact[] { cpu, logging })
            {
                Assert.True(ReplicationArtefactConfigurationAttribute.TryGetReplicationArtefactConfiguration(artifact, out var roles, out var priority));
                Assert.Equal((ReplicationTargetRoles.GatewayRole, ReplicationPriority.Normal), (roles, priority));
                Assert.True(ReplicateOnlyToBridgeheadGatewayRole.IsDefined(artifact));
            }
            // A null drive name is rejected in the constructor.
            Assert.Throws<ArgumentNullException>(() => new LogDisabledEventArgs(DisabledLogTypes.None, null, 0, 0, StressLevel.Normal));

            // Only the grade differs between the three models; the last two numbers act as the
            // lower and upper limits checked below.
            var fillGrades = new[] { 70, 80, 95 }.Select(grade => new DatabaseFillGradeModel(EvdaDorRoles.Gateway, "db", grade, 1, 70, 90));
            // Traced: 70 is neither information nor warning, 80 is information only, and 95 is
            // warning only, so reaching the upper limit replaces information instead of adding to
            // it.
            Assert.Equal(new[] { (false, false), (true, false), (false, true) }, fillGrades.Select(m => (m.IsInformation, m.IsWarning)));
        }
    }
}
