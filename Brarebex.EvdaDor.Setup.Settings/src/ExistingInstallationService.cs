/*
 * Detects a previous installation when setup starts and exposes the results as read-only
 * properties. These cover database settings for the Gateway, Intranet and Web Portal roles, the
 * core services' path and version, the Web Portal's path and version, and the service-contract
 * expiry from the license. All detection runs once in the constructor, in a fixed order. The three
 * database configurations are read first, because the Web Portal version search depends on the
 * WebPortal result. Installed products are then queried through Windows Installer by upgrade code,
 * and the license is read last. Missing files, entries or products leave the matching properties
 * null, and paths fall back to string variables cached by the bootstrapper.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;

using Microsoft.Data.SqlClient;

using Brarebex.EvdaDor.Licensing;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.Settings;

using WixToolset.Dtf.WindowsInstaller;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public class ExistingInstallationService : IExistingInstallationService
    {
        /// <summary>
        /// Upgrade codes select related products in Windows Installer. The Web Portal is searched
        /// under the current code before the legacy one, while the core services try the legacy
        /// setup before the management-service setup.
        /// </summary>
        private static readonly Guid LegacyWebPortalUpgradeCode = new("72c6c4e3-c701-4e7c-b03b-0f2bde0bb0e9");
        private static readonly Guid WebPortalUpgradeCode = new("F099226F-08C4-48EB-9F25-4C87047A0A93");
        private static readonly Guid LegacySetupUpgradeCode = new("B9F251C5-50B0-4f84-BE4A-90370DCC506D");
        private static readonly Guid ManagementServiceSetupUpgradeCode = new("F4F03F77-B4EA-42BF-B45C-47A1C4A8D609");

        /// <summary>
        /// Component whose path is the Web Portal's configuration file itself; its folder is also
        /// the second place searched for license.xml.
        /// </summary>
        private static readonly Guid WebPortalConfigFileComponentId = new("CFB331E3-92C9-451E-A3EA-8E31101B1FEC");
        /// <summary>
        /// Shared configuration folder under the common application data folder that holds both
        /// role config files and license.xml.
        /// </summary>
        private static readonly string ConfigurationFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Net at Work Mail Gateway", "Configuration");
        /// <summary>
        /// Executable components used to locate the core services when the product's install
        /// location folder is missing; the path is taken two folder levels above the component
        /// path.
        /// </summary>
        private static readonly Guid LegacyManagementServiceExecutableComponent = new("48EA95C1-C81A-4060-BEDE-F23AEE6B4D6B");
        private static readonly Guid ManagementServiceExecutableComponent = new("331A1B99-B0A8-4941-90BF-D11F1041899C");
        /// <summary>
        /// Component whose path gives the Web Portal root folder, possibly with a trailing
        /// backslash.
        /// </summary>
        private static readonly Guid WebPortalRootPermissionComponentId = new("A0987114-2642-4848-84BE-3F58A17C4702");
        private readonly ILogger _Logger;

        /// <summary>
        /// Each database configuration stays null when its config file, connection string or
        /// product could not be found or parsed.
        /// </summary>
        public ExistingDatabaseConfiguration IntranetRole { get; private set; }

        public ExistingDatabaseConfiguration GatewayRole { get; private set; }

        public ExistingDatabaseConfiguration WebPortal { get; private set; }

        /// <summary>
        /// Null when neither Windows Installer nor the bootstrapper's cached InstallationPath
        /// variable yields a path.
        /// </summary>
        public string InstallationPath { get; private set; }

        /// <summary>
        /// Set for current and legacy Web Portal products alike, from the root component path or
        /// the cached WebPortalInstallationPath variable.
        /// </summary>
        public string LegacyWebPortalInstallationPath { get; private set; }

        public Version Version { get; private set; }

        /// <summary>
        /// Stays null when no Web Portal product is installed under either upgrade code.
        /// </summary>
        public Version LegacyWebPortalVersion { get; private set; }

        /// <summary>
        /// Stays null when license.xml is found in neither the shared folder nor beside the legacy
        /// Web Portal's config file.
        /// </summary>
        public DateTime? ServiceContractExpiresOn { get; private set; }

        public ExistingInstallationService(ILogger logger, IBootstrapper bootstrapper)
        {
            // The bootstrapper is checked before the logger, so with both null the bootstrapper
            // argument is reported.
            if (bootstrapper == null)
            {
                throw new ArgumentNullException(nameof(bootstrapper));
            }

            _Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            // Detection happens here, so constructing the service synchronously queries Windows
            // Installer and reads files.
            LoadExistingConfiguration(bootstrapper);
        }

        private void LoadExistingConfiguration(IBootstrapper bootstrapper)
        {
            // The Gateway role reads the connection string named "EvdaDor" and the Intranet
            // role reads the one named "Database"; each property is null when its file or entry is
            // missing or cannot be parsed.
            GatewayRole = GetExistingDatabaseConfiguration(Path.Combine(ConfigurationFolderPath, "Gateway Role.config"), "EvdaDor");
            IntranetRole = GetExistingDatabaseConfiguration(Path.Combine(ConfigurationFolderPath, "Intranet Role.config"), "Database");
            // The Web Portal config file is located through its installed product rather than a
            // fixed path.
            WebPortal = GetExistingDatabaseConfigurationForWebPortal();
            FindExistingVersionOfCoreServices(bootstrapper);
            // Runs after WebPortal is set, because it skips the search entirely when no Web Portal
            // configuration was found.
            FindExistingVersionOfWebPortal(bootstrapper);
            ReadLicenseInformation();
        }

        /// <summary>
        /// Fills LegacyWebPortalInstallationPath and LegacyWebPortalVersion. The path comes from
        /// the product's root component, else from the cached WebPortalInstallationPath variable,
        /// else null. When no product is installed under either upgrade code, only the cached path
        /// is tried and the version stays null.
        /// </summary>
        private void FindExistingVersionOfWebPortal(IBootstrapper bootstrapper)
        {
            if (WebPortal == null)
            {
                _Logger.Log("Did not find an existing configuration file. Assuming the Web Portal ist not installed.", nameof(FindExistingVersionOfWebPortal));
                return;
            }

            // FirstOrDefault keeps only the first related product if several share the upgrade
            // code.
            var webPortalInstallation = ProductInstallation.GetRelatedProducts(WebPortalUpgradeCode.ToString("B")).FirstOrDefault();

            if (webPortalInstallation == null)
            {
                // See if it's a legacy installation
                webPortalInstallation = ProductInstallation.GetRelatedProducts(LegacyWebPortalUpgradeCode.ToString("B")).FirstOrDefault();
            }

            _Logger.Log("Searching for existing Web Portal", nameof(FindExistingVersionOfWebPortal));
            if (webPortalInstallation != null)
            {
                if (!webPortalInstallation.TryGetComponentPath(WebPortalRootPermissionComponentId, out var path))
                {
                    if (bootstrapper.TryGetStringValue("WebPortalInstallationPath", out var cachedPath))
                    {
                        LegacyWebPortalInstallationPath = cachedPath;
                    }
                    else
                    {
                        LegacyWebPortalInstallationPath = null;
                    }

                    _Logger.Log("Found legacy path for the Web Portal: " + LegacyWebPortalInstallationPath + ".", nameof(FindExistingVersionOfWebPortal));
                }
                else
                {
                    // Only one trailing backslash is removed: C:\Web\ becomes C:\Web.
                    if (path.EndsWith("\\"))
                    {
                        path = path.Substring(0, path.Length - 1);
                    }

                    LegacyWebPortalInstallationPath = path;

                    _Logger.Log("Found legacy path for the Web Portal: " + LegacyWebPortalInstallationPath + ".", nameof(FindExistingVersionOfWebPortal));
                }

                // The product version is recorded even when the path came from the cached
                // variable.
                LegacyWebPortalVersion = webPortalInstallation.ProductVersion;
                _Logger.Log($"Found Web Portal version: {LegacyWebPortalVersion}.", nameof(FindExistingVersionOfWebPortal));
            }
            else
            {
                if (bootstrapper.TryGetStringValue("WebPortalInstallationPath", out var cachedPath))
                {
                    LegacyWebPortalInstallationPath = cachedPath;
                }
                else
                {
                    LegacyWebPortalInstallationPath = null;
                }

                _Logger.Log(
                    string.IsNullOrEmpty(LegacyWebPortalInstallationPath) ? "The Web Portal is no longer installed and no legacy path for the Web Portal was found."
                            : "The Web Portal is no longer installed. But found legacy path for the Web Portal: " + LegacyWebPortalInstallationPath + @".", nameof(FindExistingVersionOfWebPortal));
            }
        }

        /// <summary>
        /// The first source that succeeds sets InstallationPath and Version and returns. The order
        /// is the legacy setup, then the management-service setup, then any locally installed
        /// component of that product, then the cached InstallationPath variable. In the cached-only
        /// branches Version is not assigned, so it stays null.
        /// </summary>
        private void FindExistingVersionOfCoreServices(IBootstrapper bootstrapper)
        {
            var legacySetup = ProductInstallation.GetRelatedProducts(LegacySetupUpgradeCode.ToString("B")).FirstOrDefault();
            var managementServiceSetup = ProductInstallation.GetRelatedProducts(ManagementServiceSetupUpgradeCode.ToString("B")).FirstOrDefault();

            _Logger.Log("Trying to find the previous EvdaDor path using the legacy setup component.", nameof(FindExistingVersionOfCoreServices));
            // Related products that are not installed are skipped.
            if (legacySetup != null && legacySetup.IsInstalled && TryReadVersionAndPathFromComponent(bootstrapper, legacySetup, LegacyManagementServiceExecutableComponent, out var path, out var version))
            {
                InstallationPath = path;
                Version = version;
                return;
            }

            _Logger.Log("Trying to find the previous EvdaDor path using the current setup component.", nameof(FindExistingVersionOfCoreServices));
            if (managementServiceSetup?.IsInstalled == true)
            {
                // Reuses the out variables declared in the legacy test.
                // TryReadVersionAndPathFromComponent always sets version to the product version,
                // even when it returns false, so the component fallback below still records that
                // version.
                if (TryReadVersionAndPathFromComponent(bootstrapper, managementServiceSetup, ManagementServiceExecutableComponent, out path, out version))
                {
                    InstallationPath = path;
                    Version = version;
                    return;
                }

                // Only components of the same product code that are installed locally qualify.
                var installedComponent = ComponentInstallation.AllComponents.FirstOrDefault(e => e.Product?.ProductCode == managementServiceSetup.ProductCode && e.State == InstallState.Local);

                if (installedComponent != null)
                {
                    // The component path is a file, so two levels up: C:\App\bin\Service.exe gives
                    // C:\App.
                    var installationPath = Path.GetDirectoryName(Path.GetDirectoryName(installedComponent.Path));

                    if (Directory.Exists(installationPath))
                    {
                        InstallationPath = installationPath;
                        Version = version;
                        _Logger.Log($"Found installation path {InstallationPath} for {managementServiceSetup.ProductName} {managementServiceSetup.ProductVersion}", nameof(FindExistingVersionOfCoreServices));
                        return;
                    }

                    // The derived folder no longer exists, so the cached bootstrapper value is
                    // used; Version is not set on this path.
                    if (bootstrapper.TryGetStringValue("InstallationPath", out var cachedPath))
                    {
                        InstallationPath = cachedPath;
                    }
                    else
                    {
                        InstallationPath = null;
                    }

                    _Logger.Log(string.IsNullOrEmpty(InstallationPath) ? "EvdaDor is no longer installed and no legacy installation path was found."
                                    : "EvdaDor is no longer installed. But found legacy path " + InstallationPath + @".", nameof(FindExistingVersionOfCoreServices));
                }
            }
            else
            {
                if (bootstrapper.TryGetStringValue("InstallationPath", out var cachedPath))
                {
                    InstallationPath = cachedPath;
                }
                else
                {
                    InstallationPath = null;
                }

                _Logger.Log(string.IsNullOrEmpty(InstallationPath) ? "EvdaDor is no longer installed and no legacy installation path was found."
                                : "EvdaDor is no longer installed. But found legacy path " + InstallationPath + @".", nameof(FindExistingVersionOfCoreServices));
            }
        }

        /// <summary>
        /// Always sets version to the product version. Path sources, in order: the product's
        /// InstallLocation when that folder exists, taken two levels up; then the given component's
        /// path, two levels up; then the cached InstallationPath variable. Returns true for the
        /// first two, and for the third whenever the cached value is non-null, even if it is empty.
        /// </summary>
        private bool TryReadVersionAndPathFromComponent(IBootstrapper bootstrapper, ProductInstallation installation, Guid component, out string path, out Version version)
        {
            version = installation.ProductVersion;
            _Logger.Log($"Product {installation.ProductName} {installation.ProductVersion} was installed in {installation.InstallLocation}.", nameof(TryReadVersionAndPathFromComponent));
            if (Directory.Exists(installation.InstallLocation))
            {
                // With a trailing backslash the first call only strips it: C:\App\Core\ gives
                // C:\App\Core, then C:\App.
                path = Path.GetDirectoryName(Path.GetDirectoryName(installation.InstallLocation));
                _Logger.Log("Installation path found under " + path + " using the install location of the old setup.", nameof(TryReadVersionAndPathFromComponent));
                return true;
            }

            if (installation.TryGetComponentPath(component, out path))
            {
                // For example, C:\App\bin\x.exe gives C:\App.
                path = Path.GetDirectoryName(Path.GetDirectoryName(path));
                _Logger.Log("Installation path found under " + path, nameof(TryReadVersionAndPathFromComponent));
                return true;
            }

            if (bootstrapper.TryGetStringValue("InstallationPath", out var cachedPath))
            {
                path = cachedPath;
            }
            else
            {
                path = null;
            }

            _Logger.Log(string.IsNullOrEmpty(path) ? "Did not find a legacy path for EvdaDor" : "Found legacy path for EvdaDor: " + path + @".", nameof(TryReadVersionAndPathFromComponent));
            return path != null;
        }

        /// <summary>
        /// Tries the current upgrade code, then the legacy one, returning the first non-null
        /// configuration, so a current product without a readable config falls through to the
        /// legacy search.
        /// </summary>
        private ExistingDatabaseConfiguration GetExistingDatabaseConfigurationForWebPortal()
        {
            ExistingDatabaseConfiguration ExistingDatabaseConfigurationWithUpgradeCode(Guid upgradeCode)
            {
                var installedWebPortal = ProductInstallation.GetRelatedProducts(upgradeCode.ToString("B")).FirstOrDefault();
                if (installedWebPortal != null)
                {
                    // A related product whose name contains Cleanup, in any case, counts as no Web
                    // Portal, and its configuration is not read.
                    if (installedWebPortal.ProductName.Contains("Cleanup", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return null;
                    }

                    _Logger.Log($"Web Portal found: {installedWebPortal.ProductName} {installedWebPortal.ProductVersion}, product code {installedWebPortal.ProductCode}.", nameof(GetExistingDatabaseConfigurationForWebPortal));

                    if (installedWebPortal.TryGetComponentPath(WebPortalConfigFileComponentId, out var configFile))
                    {
                        _Logger.Log("Found existing config file for the Web Portal: " + configFile, nameof(GetExistingDatabaseConfigurationForWebPortal));
                        // The component path is the config file itself, read for the connection
                        // string named Database.
                        return GetExistingDatabaseConfiguration(configFile, "Database");
                    }

                    _Logger.Log("Existing configuration not found using the component id.", nameof(GetExistingDatabaseConfigurationForWebPortal));
                    return null;
                }

                _Logger.Log($"Web Portal with upgrade code {upgradeCode} was not found.", nameof(GetExistingDatabaseConfigurationForWebPortal));
                return null;
            }

            return ExistingDatabaseConfigurationWithUpgradeCode(WebPortalUpgradeCode) ?? ExistingDatabaseConfigurationWithUpgradeCode(LegacyWebPortalUpgradeCode);
        }

        /// <summary>
        /// Returns null when the connection string is missing or unparsable. Integrated security
        /// yields the shared integrated credential; otherwise user id and password are copied from
        /// the string.
        /// </summary>
        private ExistingDatabaseConfiguration GetExistingDatabaseConfiguration(string fileName, string connectionStringName)
        {
            if (!TryReadConnectionString(fileName, connectionStringName, out var connectionString))
            {
                return null;
            }

            return new ExistingDatabaseConfiguration(connectionString.DataSource, connectionString.InitialCatalog, connectionString.IntegratedSecurity ? Credential.IntegratedAuthentication : new Credential(connectionString.UserID, connectionString.Password));
        }

        /// <summary>
        /// Opens the file as a mapped exe configuration and looks up the named connection string;
        /// connectionString is null whenever false is returned. Only ArgumentException from parsing
        /// is caught; errors raised while opening or reading the configuration propagate to the
        /// caller.
        /// </summary>
        private bool TryReadConnectionString(string fileName, string connectionStringName, out SqlConnectionStringBuilder connectionString)
        {
            _Logger.Log("Reading connection string " + connectionStringName + " from " + fileName + ".", nameof(TryReadConnectionString));

            var map = new ExeConfigurationFileMap
            {
                ExeConfigFilename = fileName
            };

            var configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            var connectionStringSettings = configuration.ConnectionStrings.ConnectionStrings[connectionStringName];
            connectionString = null;

            if (connectionStringSettings != null)
            {
                try
                {
                    // Example: "Data Source=db1;Initial Catalog=Main;Integrated Security=true"
                    // gives DataSource db1, InitialCatalog Main and IntegratedSecurity true.
                    connectionString = new SqlConnectionStringBuilder(connectionStringSettings.ConnectionString);
                }
                catch (ArgumentException e)
                {
                    _Logger.Log($@"Could not parse ConnectionString {connectionStringName} into SqlConnectionStringBuilder. Error: {e.Message}", nameof(TryReadConnectionString));
                    return false;
                }

                // The log includes the user name but not the password.
                _Logger.Log("Database server is " + connectionString.DataSource + ", database name is " + connectionString.InitialCatalog + ", user name is " + connectionString.UserID + @".", nameof(TryReadConnectionString));
                return true;
            }

            _Logger.Log("The connection string " + connectionStringName + @" was not found.", nameof(TryReadConnectionString));
            return false;
        }

        /// <summary>
        /// Looks for license.xml in the shared configuration folder first, then beside the config
        /// file of a product under the legacy Web Portal upgrade code. It returns quietly if
        /// neither exists, leaving ServiceContractExpiresOn null.
        /// </summary>
        private void ReadLicenseInformation()
        {
            var licenseFile = Path.Combine(ConfigurationFolderPath, "license.xml");
            if (!File.Exists(licenseFile))
            {
                var product = ProductInstallation.GetRelatedProducts(LegacyWebPortalUpgradeCode.ToString("B")).FirstOrDefault();
                if (product == null || !product.TryGetComponentPath(WebPortalConfigFileComponentId, out var configFile))
                {
                    return;
                }

                // For a config file at C:\Portal\web.config this checks C:\Portal\license.xml.
                licenseFile = Path.Combine(Path.GetDirectoryName(configFile), "license.xml");
                if (!File.Exists(licenseFile))
                {
                    return;
                }
            }

            ReadLicenseInformation(File.ReadAllText(licenseFile));
        }

        private void ReadLicenseInformation(string licenseContent)
        {
            // Parsing is left to Licence; any exception it throws is not caught here.
            var license = new Licence(licenseContent);

            ServiceContractExpiresOn = license.ServiceContractExpiresOn;
        }
    }
}
