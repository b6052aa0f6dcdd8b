/*
 * Reads the bundle name and log path from engine variables, and builds a lookup of package
 * metadata from the bundle data XML, keyed by package id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using Brarebex.EvdaDor.Setup.UI.Settings;

using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.Settings
{
    /// <summary>
    /// The bundle's name and log file from the engine's variables, and its packages from the bundle data
    /// the engine hands the bootstrapper application (one WixPackageProperties element per package).
    /// </summary>
    public class BootstrapperMetadata : IBootstrapperMetadata
    {
        private readonly Dictionary<string, Package> _Packages;

        public string Name { get; }

        public string LogFileName { get; }

        public BootstrapperMetadata(IEngine engine, string bundleDataPath)
        {
            Name = engine.ContainsVariable("WixBundleName") ? engine.GetVariableString("WixBundleName") : null;
            LogFileName = engine.ContainsVariable("WixBundleLog") ? engine.GetVariableString("WixBundleLog") : null;

            // A missing file gives no packages rather than an error, and elements match by local
            // name at any depth, whatever their namespace.
            var packages = File.Exists(bundleDataPath)
                ? XDocument.Load(bundleDataPath).Descendants().Where(e => e.Name.LocalName == "WixPackageProperties")
                : Enumerable.Empty<XElement>();
            // Absent attributes read as null. PackageType parses case-insensitively and falls back
            // to None, Version is null when missing or malformed, and Vital is true only for
            // exactly yes. A repeated or null id makes ToDictionary throw.
            _Packages = packages.Select(e => new Package((string)e.Attribute("Package"),
                                                         (string)e.Attribute("DisplayName"),
                                                         (string)e.Attribute("Description"),
                                                         Enum.TryParse((string)e.Attribute("PackageType"), true, out PackageType type) ? type : PackageType.None,
                                                         Version.TryParse((string)e.Attribute("Version"), out var version) ? version : null,
                                                         (string)e.Attribute("Vital") == "yes"))
                                .ToDictionary(e => e.Id);
        }

        public Package? GetPackageOrDefault(string id)
        {
            // A null id returns null instead of reaching TryGetValue, which would throw.
            return id != null && _Packages.TryGetValue(id, out var package) ? package : null;
        }
    }
}
