using Brarebex.EvdaDor.Data;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Send all management console user a notification email about a low free space on the database.
    /// </summary>
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole)]
    public class SendDatabaseFillGradeNotificationReplicationArtifact : ReplicationArtifact.Global
    {
        /// <summary>
        /// The fill-grade model is stored as given, with no null check.
        /// </summary>
        public SendDatabaseFillGradeNotificationReplicationArtifact(DatabaseFillGradeModel databaseFillGrade)
        {
            DatabaseFillGrade = databaseFillGrade;
        }

        public DatabaseFillGradeModel DatabaseFillGrade { get; }
    }
}
