/*
 * Event data for a detected major upgrade: the package id, the product code and the features that
 * are installed, all set once in the constructor.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public class MajorUpgradeDetectedEventArgs : EventArgs
    {
        public string PackageId { get; }
        public string ProductCode { get; }
        public IReadOnlyCollection<string> InstalledFeatures { get; }


        public MajorUpgradeDetectedEventArgs(string packageId, string productCode, IReadOnlyCollection<string> installedFeatures)
        {
            this.PackageId = packageId;
            this.ProductCode = productCode;
            this.InstalledFeatures = installedFeatures;
        }
    }
}
