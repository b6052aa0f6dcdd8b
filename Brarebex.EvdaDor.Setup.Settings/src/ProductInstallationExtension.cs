using System;

using WixToolset.Dtf.WindowsInstaller;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public static class ProductInstallationExtension
    {
        /// <summary>
        /// Gives the key path of a component that the product installed locally, such as the file the
        /// component installs; false when the component is not installed locally.
        /// </summary>
        public static bool TryGetComponentPath(this ProductInstallation product, Guid componentId, out string path)
        {
            var component = new ComponentInstallation(componentId.ToString("B").ToUpperInvariant(), product.ProductCode);
            path = component.State == InstallState.Local ? component.Path : null;

            return !string.IsNullOrEmpty(path);
        }
    }
}
