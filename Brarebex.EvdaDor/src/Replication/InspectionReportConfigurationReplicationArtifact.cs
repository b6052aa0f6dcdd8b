/*
 * Carries the inspection report settings as a global artefact for the gateway and user management
 * roles: the report types, the HTML template file name, the certificate thumbprint and the attach
 * behaviour. One constructor copies them out of an InspectionReportConfigurationElement. A second
 * one is marked for Newtonsoft.Json and rebuilds the artefact from its four properties.
 * ToConfigurationElement turns the artefact back into a configuration element.
 */
using System; 
 
using Brarebex.EvdaDor.Configuration; 
using Brarebex.EvdaDor.MailValidation.Extensibility; 
using Newtonsoft.Json; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)] 
    public class InspectionReportConfigurationReplicationArtifact : ReplicationArtifact.Global 
    { 
        public InspectionReportConfigurationReplicationArtifact(InspectionReportConfigurationElement configuration) 
        { 
            // Only this constructor rejects a null source; the JSON constructor stores its
            // arguments without checks.
            if (configuration == null) throw new ArgumentNullException(nameof(configuration)); 
            
            AttachBehaviour = configuration.AttachBehaviour; 
            CertificateThumbprint = configuration.CertificateThumbprint; 
            HtmlReportTemplateFilename = configuration.HtmlReportTemplateFilename; 
            Types = configuration.Types; 
        } 
 
        [JsonConstructor] 
        public InspectionReportConfigurationReplicationArtifact(InspectionReportTypes types, string htmlReportTemplateFilename, string certificateThumbprint, InspectionReportAttachBehaviour attachBehaviour) 
        { 
            Types = types; 
            HtmlReportTemplateFilename = htmlReportTemplateFilename; 
            CertificateThumbprint = certificateThumbprint; 
            AttachBehaviour = attachBehaviour; 
        } 
 
        public InspectionReportTypes Types { get; } 
        public string HtmlReportTemplateFilename { get; } 
        public string CertificateThumbprint { get; } 
        public InspectionReportAttachBehaviour AttachBehaviour { get; } 

        /// <summary>
        /// Each call builds a fresh element, so changing it affects neither this artefact nor
        /// earlier returned elements.
        /// </summary>
        public InspectionReportConfigurationElement ToConfigurationElement() 
        { 
            return new InspectionReportConfigurationElement 
            { 
                Types = Types, 
                HtmlReportTemplateFilename = HtmlReportTemplateFilename, 
                CertificateThumbprint = CertificateThumbprint, 
                AttachBehaviour = AttachBehaviour 
            }; 
        } 
    } 
}
