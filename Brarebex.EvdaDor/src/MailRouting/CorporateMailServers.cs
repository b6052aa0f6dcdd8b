/*
 * Defines serializable models for corporate mail sender entries and converts them to and from the
 * configuration elements that store them. ConvertToWebServiceInstance tests the element against
 * each known element type in a fixed order and builds the matching model. It then copies Comment
 * and Id and, for models that carry associated domains, the owned domain names.
 * ConvertToConfigurationElement goes the other way with a type switch and checks the required
 * fields of DNS host and IP entries. A single-address entry is stored as a subnet with mask length
 * 32 and is read back as a plain IP address model.
 */
using System;
using System.Collections.Generic;
using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.MailRouting;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.WebServices;
using System.Net;
using System.Runtime.Serialization;
using System.Linq;
using Brarebex.Collections.Generic;
using JetBrains.Annotations;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// The KnownType list lets a data contract serializer handle each concrete subtype through a
    /// CorporateMailServer reference, so a new subclass sent this way needs its own entry here.
    /// </summary>
    [Serializable]
    [KnownType(typeof(CorporateMailDnsHost))]
    [KnownType(typeof(CorporateMailIPAddress))]
    [KnownType(typeof(CorporateMailSubnet))]
    [KnownType(typeof(CorporateMailCertificate))]
    [KnownType(typeof(CorporateMailOffice365Tenant))]
    [KnownType(typeof(CorporateMailAddress))]
    [KnownType(typeof(CorporateSpfProtectedAddress))]
    [KnownType(typeof(CorporateUsernamePasswordServer))]
    public abstract class CorporateMailServer
    {
        /// <summary>
        /// Gets or sets a description for this entry.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// ConvertToWebServiceInstance copies this from the element, but
        /// ConvertToConfigurationElement passes no Id to any element it builds.
        /// </summary>
        public string Id { get; set; }

        protected CorporateMailServer()
        {
        }
    }

    [Serializable]
    public class CorporateUsernamePasswordServer : CorporateMailServerWithAssociatedDomains
    {
        public string Username { get; set; }
        /// <summary>
        /// Both conversions carry this value exactly as stored, and neither of them hashes or
        /// checks it.
        /// </summary>
        public string PasswordHash { get; set; }
    }

    /// <summary>
    /// Has no fields of its own, so both conversions carry only the comment and the associated
    /// domains, and ConvertToWebServiceInstance also sets the id.
    /// </summary>
    [Serializable]
    public class CorporateSpfProtectedAddress : CorporateMailServerWithAssociatedDomains
    {
    }

    [Serializable]
    public class CorporateMailAddress : CorporateMailServer
    {
        /// <summary>
        /// This type has no associated domains, so ConvertToWebServiceInstance returns before its
        /// domain copy step.
        /// </summary>
        public ICollection<string> AddressPatterns { get; set; }
    }

    [Serializable]
    public class CorporateMailServerWithAssociatedDomains : CorporateMailServer
    {
        public IList<string> AssociatedDomains { get; set; }

        protected CorporateMailServerWithAssociatedDomains()
        {
            // Starts as an empty list so ConvertToWebServiceInstance can append the configured
            // domains without a null check.
            AssociatedDomains = new List<string>();
        }
    }

    /// <summary>
    /// CorporateMailSubnet derives from this type, so every subnet is also a
    /// CorporateMailIPAddress, which decides the case order in ConvertToConfigurationElement.
    /// </summary>
    [Serializable]
    public class CorporateMailIPAddress : CorporateMailServerWithAssociatedDomains
    {
        public IPAddress IPAddress { get; set; }
    }

    [Serializable]
    public class CorporateMailCertificate : CorporateMailServerWithAssociatedDomains
    {
        /// <summary>
        /// Built from the configured thumbprint through the certificate service, and converting
        /// back keeps only its Thumbprint.
        /// </summary>
        public SerializedKeyEntry Certificate { get; set; }
    }

    [Serializable]
    public class CorporateMailOffice365Tenant : CorporateMailServerWithAssociatedDomains
    {
        /// <summary>
        /// Neither conversion sets or reads this, so it keeps its default value after
        /// ConvertToWebServiceInstance and is not stored by ConvertToConfigurationElement.
        /// </summary>
        public Office365EndpointType EndpointType { get; set; }

        public string TenantName { get; set; }

        public X509RevocationMode CertificateRevocationCheck { get; set; }
        public X509RevocationFlag CertificateRevocationScope { get; set; }
        public bool IsLegacyGermanCloudTenant { get; set; }
    }

    [Serializable]
    public class CorporateMailDnsHost : CorporateMailServerWithAssociatedDomains
    {
        public string DnsName { get; set; }
    }

    public static class AllowedRelayServerConfigurationElementExtension
    {
        /// <summary>
        /// The first matching branch wins, in the order DNS host, subnet, certificate, tenant,
        /// address, SPF address, username/password; any other element type throws
        /// ArgumentException, and a null sender fails at sender.GetType().
        /// </summary>
        public static CorporateMailServer ConvertToWebServiceInstance(this CorporateMailServerConfigurationElement sender, ICertificateService certificateService)
        {
            CorporateMailServer result;

            // Each as-cast yields null unless the element is of that type or derives from it.
            var dnsHost = sender as CorporateMailDnsHostConfigurationElement;
            var subnet = sender as CorporateMailSubnetConfigurationElement;
            var cert = sender as CorporateMailCertificateConfigurationElement;
            var officeTenant = sender as CorporateMailOffice365TenantConfigurationElement;
            var address = sender as CorporateMailAddressConfigurationElement;
            var spfSender = sender as CorporateSpfProtectedAddressConfigurationElement;
            var usernamePassword = sender as CorporateUsernamePasswordConfigurationElement;

            if (dnsHost != null)
            {
                result = new CorporateMailDnsHost {DnsName = dnsHost.DnsName};
            }
            else if (subnet != null && subnet.SubnetMaskLength == 32)
            {
                result = new CorporateMailIPAddress {IPAddress = subnet.NetworkAddress};
            }
            else if (subnet != null)
            {
                result = new CorporateMailSubnet {IPAddress = subnet.NetworkAddress, SubnetSize = subnet.SubnetMaskLength};
            }
            else if (cert != null)
            {
                // The lambda receives a string s and looks up a certificate by it across all store
                // ids in the Windows and Service store locations.
                result = new CorporateMailCertificate {Certificate = cert.Thumbprint.ConvertToCertificateEntry(s => certificateService.FindX509CertificateByThumbprint(s, CertificateStoreId.All, null, CertificateStoreLocations.Windows | CertificateStoreLocations.Service))};
            }
            else if (officeTenant != null)
            {
                result = new CorporateMailOffice365Tenant
                {
                    TenantName = officeTenant.TenantName,
                    CertificateRevocationCheck = officeTenant.CertificateRevocationCheck,
                    CertificateRevocationScope = officeTenant.CertificateRevocationScope,
                    IsLegacyGermanCloudTenant = officeTenant.IsLegacyGermanCloudTenant
                };
            }
            else if (address != null)
            {
                // Takes the AddressPattern of each configured address and collects them into a new
                // list with ToList.
                result = new CorporateMailAddress { AddressPatterns = address.Addresses.Select(e => e.AddressPattern).ToList() };
            }
            else if (spfSender != null)
            {
                result = new CorporateSpfProtectedAddress();
            }
            else if (usernamePassword != null)
            {
                result = new CorporateUsernamePasswordServer { Username = usernamePassword.Username, PasswordHash = usernamePassword.PasswordHash };
            }
            else
            {
                throw new ArgumentException(string.Format("The type {0} is not expected.", sender.GetType()), "sender");
            }
            // The shared fields are copied after the branches, so every model type gets them.
            result.Comment = sender.Comment;
            result.Id = sender.Id;
            // Only CorporateMailAddress among these models lacks associated domains, so it returns
            // here.
            if (!(result is CorporateMailServerWithAssociatedDomains corporateMailServer))
            {
                return result;
            }
            
            // The cast expects every element that maps to a domain-carrying model to be a
            // CorporateMailServerWithAssociatedDomainsConfigurationElement; any other element
            // throws InvalidCastException, and only each owned domain's Name is kept.
            corporateMailServer.AssociatedDomains.AddRange(((CorporateMailServerWithAssociatedDomainsConfigurationElement)sender).AssociatedOwnedDomains.Select(e => e.Name), false);

            return result;
        }

        /// <summary>
        /// A null sender throws ArgumentNullException, and a subtype that no case handles throws
        /// InvalidOperationException.
        /// </summary>
        public static CorporateMailServerConfigurationElement ConvertToConfigurationElement([NotNull] this CorporateMailServer sender)
        {
            if (sender == null)
            {
                throw new ArgumentNullException("sender");
            }

            // The subnet case must come before the IP address case, or every CorporateMailSubnet
            // would match CorporateMailIPAddress and be stored with mask 32.
            switch (sender)
            {
                case CorporateMailDnsHost dnsHost:

                    if (!dnsHost.DnsName.IsNotNullOrWhiteSpace())
                    {
                        throw new ArgumentException("DnsName must not be null or empty.", "sender");
                    }

                    return new CorporateMailDnsHostConfigurationElement(dnsHost.DnsName, dnsHost.Comment, dnsHost.AssociatedDomains);
                case CorporateMailSubnet subnet:
                    if (subnet.IPAddress == null)
                    {
                        throw new ArgumentException("IPAddress must not be null.", "sender");
                    }

                    return new CorporateMailSubnetConfigurationElement(subnet.IPAddress, subnet.SubnetSize, subnet.Comment, subnet.AssociatedDomains);
                case CorporateMailIPAddress address:
                    if (address.IPAddress == null)
                    {
                        throw new ArgumentException("IPAddress must not be null.", "sender");
                    }

                    // A plain IP address is stored as a 32-bit subnet, which
                    // ConvertToWebServiceInstance turns back into a CorporateMailIPAddress.
                    return new CorporateMailSubnetConfigurationElement(address.IPAddress, 32, address.Comment, address.AssociatedDomains);
                case CorporateMailCertificate cert:
                    return new CorporateMailCertificateConfigurationElement(cert.Certificate.Thumbprint, cert.Comment, cert.AssociatedDomains);
                case CorporateMailOffice365Tenant officeTenant:
                    // The revocation settings and the legacy flag are set through the initializer
                    // after construction, and EndpointType is not carried.
                    return new CorporateMailOffice365TenantConfigurationElement(officeTenant.TenantName, officeTenant.Comment, officeTenant.AssociatedDomains)
                    {
                        CertificateRevocationCheck = officeTenant.CertificateRevocationCheck,
                        CertificateRevocationScope = officeTenant.CertificateRevocationScope,
                        IsLegacyGermanCloudTenant = officeTenant.IsLegacyGermanCloudTenant
                    };
                case CorporateUsernamePasswordServer usernamePassword:
                    return new CorporateUsernamePasswordConfigurationElement(usernamePassword.Username, usernamePassword.PasswordHash, usernamePassword.Comment, usernamePassword.AssociatedDomains);
                case CorporateMailAddress address:
                    // Takes no associated domains, which matches the model.
                    return new CorporateMailAddressConfigurationElement(address.AddressPatterns, address.Comment);
                case CorporateSpfProtectedAddress spf:
                    return new CorporateSpfProtectedAddressConfigurationElement(spf.Comment, spf.AssociatedDomains);
                default:
                    throw new InvalidOperationException("The type " + sender.GetType().FullName + " is not expected.");
            }
        }
    }
}
