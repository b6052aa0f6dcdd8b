/*
 * Abstracts the setup bundle engine for the UI. It exposes launch and install state, the engine's
 * detect, plan, cache and apply events, and typed access to named engine variables. Detect, Plan
 * and Apply are separate calls whose outcomes arrive through the matching events. Components
 * subscribe to the detection events in their constructors, so they must exist before Detect runs
 * in order to see its results.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    public interface IBootstrapper
    {
        #region Properties

        /// <summary>
        /// Carries PackageId, ProductCode and InstalledFeatures; component view models act only
        /// when PackageId is their own.
        /// </summary>
        event EventHandler<MajorUpgradeDetectedEventArgs> MajorUpgradeDetected;

        LaunchAction Action { get; }
        Display Display { get; }
        string LayoutDirectory { get; set; }
        Version BundleVersion { get; }
        Version InstalledBundleVersion { get; }
        Installer.InstallationType InstallationType { get; }
        bool IsInstalled { get; }
        IReadOnlyCollection<string> RelatedBundles { get; }
        Version LegacyWebPortalBundleVersion { get; }

        #endregion

        #region Events

        event EventHandler<CacheBeginEventArgs> CacheBegin;

        #endregion

        #region Methods

        void Apply(Window window);

        void Plan(LaunchAction action);
        void Stop(int result);

        #endregion

        event EventHandler<DetectBeginEventArgs> DetectBegin;
        /// <summary>
        /// Feature-level state; a Local state for a matching feature marks a component installed
        /// and selected.
        /// </summary>
        event EventHandler<DetectMsiFeatureEventArgs> DetectMsiFeature;
        event EventHandler<DetectPackageCompleteEventArgs> DetectPackageComplete;
        event EventHandler<DetectCompleteEventArgs> DetectComplete;
        event EventHandler<PlanPackageBeginEventArgs> PlanPackageBegin;
        event EventHandler<PlanMsiFeatureEventArgs> PlanMsiFeature;
        event EventHandler<PlanCompleteEventArgs> PlanComplete;
        event EventHandler<ApplyBeginEventArgs> ApplyBegin;
        event EventHandler<CacheAcquireProgressEventArgs> CacheAcquireProgress;
        event EventHandler<CacheAcquireResolvingEventArgs> CacheAcquireResolving;
        event EventHandler<CacheAcquireCompleteEventArgs> CacheAcquireComplete;
        event EventHandler<CacheCompleteEventArgs> CacheComplete;
        event EventHandler<ErrorEventArgs> Error;
        event EventHandler<ApplyCompleteEventArgs> ApplyComplete;
        event EventHandler<ExecuteProgressEventArgs> ExecuteProgress;
        event EventHandler<ExecutePackageCompleteEventArgs> ExecutePackageComplete;

        event EventHandler<PlanMsiPackageEventArgs> PlanMsiPackage;
        /// <summary>
        /// Returns false when the variable is absent; LoadFromCommandLine treats that as not given
        /// and tries a fallback name.
        /// </summary>
        bool TryGetNumericValue(string name, out long value);
        /// <summary>
        /// The compiler fills caller with the calling member's name unless one is passed
        /// explicitly.
        /// </summary>
        void SetNumericValue(string name, long value, [CallerMemberName] string caller = "");
        bool TryGetStringValue(string name, out string value);
        void SetStringValue(string name, string value, [CallerMemberName] string caller = "");
        void Detect();
        void CloseSplashScreen();
        event EventHandler DowngradeDetected;

        void SetOriginalBundleSource(string packageOrContainerId, string payloadId);
    }
}
