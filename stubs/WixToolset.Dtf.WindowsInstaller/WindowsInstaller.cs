// Plain stand-in for the WiX DTF Windows Installer library, which reads the products, features and components
// that the Windows Installer service has registered on the machine. There is no Windows Installer here, so the
// machine has none registered: every query finds nothing, and the setup's own detection runs against that.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WixToolset.Dtf.WindowsInstaller
{
    /// <summary>
    /// Installation state of a product, feature or component.
    /// </summary>
    public enum InstallState
    {
        Unknown = -1,
        Absent = 2,
        Local = 3
    }

    /// <summary>
    /// The installation contexts a product query covers.
    /// </summary>
    [Flags]
    public enum UserContexts
    {
        None = 0,
        Machine = 4
    }

    /// <summary>
    /// Result code of an installer action.
    /// </summary>
    public enum ActionResult
    {
        Success = 0
    }

    /// <summary>
    /// A product as the Windows Installer knows it under its product code.
    /// </summary>
    public class ProductInstallation
    {
        public ProductInstallation(string productCode)
        {
            ProductCode = productCode;
        }

        public string ProductCode { get; }

        /// <summary>
        /// False: no product is registered here.
        /// </summary>
        public bool IsInstalled => false;

        public string ProductName => null;

        public Version ProductVersion => null;

        public string InstallLocation => null;

        public IEnumerable<FeatureInstallation> Features => Enumerable.Empty<FeatureInstallation>();

        /// <summary>
        /// The installed products that share the upgrade code; none here.
        /// </summary>
        public static IEnumerable<ProductInstallation> GetRelatedProducts(string upgradeCode) => Enumerable.Empty<ProductInstallation>();

        /// <summary>
        /// The installed products with the product code in the given contexts; none here.
        /// </summary>
        public static IEnumerable<ProductInstallation> GetProducts(string productCode, string userSid, UserContexts context) => Enumerable.Empty<ProductInstallation>();
    }

    /// <summary>
    /// A feature of an installed product.
    /// </summary>
    public class FeatureInstallation
    {
        public FeatureInstallation(string featureName, InstallState state)
        {
            FeatureName = featureName;
            State = state;
        }

        public string FeatureName { get; }

        public InstallState State { get; }
    }

    /// <summary>
    /// A component as a product installed it.
    /// </summary>
    public class ComponentInstallation
    {
        public ComponentInstallation(string componentCode, string productCode)
        {
            ComponentCode = componentCode;
            Product = productCode == null ? null : new ProductInstallation(productCode);
        }

        public string ComponentCode { get; }

        public ProductInstallation Product { get; }

        /// <summary>
        /// Unknown: no component is registered here.
        /// </summary>
        public InstallState State => InstallState.Unknown;

        public string Path => null;

        /// <summary>
        /// Every component registered on the machine; none here.
        /// </summary>
        public static IEnumerable<ComponentInstallation> AllComponents => Enumerable.Empty<ComponentInstallation>();
    }
}
