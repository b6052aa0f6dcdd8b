/*
 * Wraps the WiX bundle engine behind IBootstrapper: it reads and writes engine variables, starts
 * Detect, Plan and Apply, and re-exposes the engine's events to the setup UI. During detection it
 * records related bundles and major-upgrade MSI packages, and two later steps use those records.
 * InstallationType compares the installed version that was found with the bundle's own version,
 * and PlanRelatedBundle forces the scheduled bundles absent. Detect must therefore run before
 * Plan, and before InstallationType is read. Execute progress reaches a parent process only in
 * embedded display mode, and Stop ends the dispatcher loop once, keeping the first result code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;

using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;

using WixToolset.BootstrapperApplicationApi;
using WixToolset.Dtf.WindowsInstaller;

namespace Brarebex.EvdaDor.Setup.Settings
{
    internal class Bootstrapper : IBootstrapper
    {
        /// <summary>
        /// Product code of every related bundle reported during detection; because this is a set, a
        /// bundle reported twice appears once in RelatedBundles.
        /// </summary>
        private readonly HashSet<string> _RelatedBundles = new HashSet<string>();
        /// <summary>
        /// Bundle codes that PlanRelatedBundle forces absent; filled during related-bundle
        /// detection with same-version bundles and with bundles that have the Detect relation.
        /// </summary>
        private readonly ISet<string> _BundlesToRemove = new HashSet<string>();

        private readonly EvdaDorBootstrapper _Bootstrapper;
        private readonly ILogger                 _Logger;
        private readonly IBootstrapperMetadata   _BootstrapperMetadata;
        /// <summary>
        /// Highest version among major-upgrade MSI packages that still have at least one locally
        /// installed feature; stays null when none is found, and InstallationType falls back to it
        /// only when InstalledBundleVersion is null.
        /// </summary>
        private          Version?                _MaxVersionOfRelatedMsiPackage;

        /// <summary>
        /// Set by the first Stop call so later calls neither overwrite Result nor shut the
        /// dispatcher down again.
        /// </summary>
        private bool _Stopped;

        /// <summary>
        /// The engine reports WixBundleInstalled as a number; only the exact value 1 counts as
        /// installed.
        /// </summary>
        public bool IsInstalled => _Bootstrapper.Engine.GetVariableNumeric("WixBundleInstalled") == 1;

        /// <summary>
        /// Exit code stored by the first Stop call; stays 0 if Stop is never called.
        /// </summary>
        public int Result { get; private set; }

        public IReadOnlyCollection<string> RelatedBundles => _RelatedBundles;

        public Bootstrapper(EvdaDorBootstrapper bootstrapper, ILogger logger, IBootstrapperMetadata bootstrapperMetadata)
        {
            // Only the engine wrapper is checked for null; logger and metadata are stored as
            // given.
            _Bootstrapper = bootstrapper ?? throw new ArgumentNullException(nameof(bootstrapper));
            _Logger = logger;
            _BootstrapperMetadata = bootstrapperMetadata;

            // This handler is attached directly to the engine wrapper, so it runs in addition to
            // any handler added through the forwarded ApplyComplete event below; it reports a
            // final 100/100 so an embedding parent sees completion even if the last execute
            // progress was lower.
            _Bootstrapper.ApplyComplete += (_, _) =>
            {
                SendEmbeddedProgress(100, 100);
                // Do not automatically terminate MSI UI, as we have our own custom screens to handle bootstrapper flow:
                // After apply is complete, some scenarios expect the setup to show another view, not terminate the MSI UI.
            };
            _Bootstrapper.ExecuteProgress += (_, args) =>
            {
                SendEmbeddedProgress(args.ProgressPercentage, args.OverallPercentage);
            };

            // These handlers record detection results; PlanRelatedBundle reads the set that
            // DetectRelatedBundle fills, so removals only take effect when detection has run
            // before planning.
            _Bootstrapper.DetectRelatedMsiPackage += BootstrapperOnDetectRelatedMsiPackage;
            _Bootstrapper.DetectRelatedBundle += BootstrapperOnDetectRelatedBundle;
            _Bootstrapper.PlanRelatedBundle += BootstrapperOnPlanRelatedBundle;
        }

        /// <summary>
        /// Forwards both percentages to the engine only when the bundle runs in embedded display;
        /// in every other display mode the values are dropped.
        /// </summary>
        private void SendEmbeddedProgress(int progressPercentage, int overallPercentage)
        {
            if (Display == Display.Embedded)
            {
                _Bootstrapper.Engine.SendEmbeddedProgress(progressPercentage, overallPercentage);
            }
        }

        /// <summary>
        /// Called by the engine for each related bundle during planning; bundles not in the removal
        /// set keep the state the engine proposed.
        /// </summary>
        private void BootstrapperOnPlanRelatedBundle(object? sender, PlanRelatedBundleEventArgs e)
        {
            if (_BundlesToRemove.Contains(e.BundleCode))
            {
                e.State = RequestState.ForceAbsent;
            }
        }

        /// <summary>
        /// Worked example with bundle version 2.1: nothing installed gives New, installed 2.1 gives
        /// Modify, installed 2.0 gives Upgrade, and installed 3.0 gives New. The result is computed
        /// and logged afresh on every read.
        /// </summary>
        public InstallationType InstallationType
        {
            get
            {
                // A detected bundle version takes precedence over the MSI fallback; with neither
                // detected, installedVersion is null.
                var installedVersion = InstalledBundleVersion ?? _MaxVersionOfRelatedMsiPackage;
                InstallationType result;
                if (installedVersion == null)
                {
                    result = InstallationType.New;
                }
                else if (installedVersion == BundleVersion)
                {
                    result = InstallationType.Modify;
                }
                else if (installedVersion < BundleVersion)
                {
                    result = InstallationType.Upgrade;
                }
                else if (installedVersion > BundleVersion)
                {
                    result = InstallationType.New;
                }
                else
                {
                    result = InstallationType.Upgrade;
                }

                _Logger.Log($"Determining installation type. Installed bundle version: {installedVersion}; Current bundle version: {BundleVersion}. Result: {result}", nameof(InstallationType));

                return result;
            }
        }

        /// <summary>
        /// Each reported bundle is recorded, and every call overwrites InstalledBundleVersion, so
        /// when several related bundles are reported the last one defines the installed version.
        /// </summary>
        private void BootstrapperOnDetectRelatedBundle(object? sender, DetectRelatedBundleEventArgs e)
        {
            _Logger.Log($"Found related bundle {e.ProductCode}, version {e.Version}, tag {e.BundleTag}, relation type {e.RelationType}", nameof(BootstrapperOnDetectRelatedBundle));
            _RelatedBundles.Add(e.ProductCode);

            // Version.Parse throws on a string that is not a version, and the exception leaves
            // this handler after the bundle was added to RelatedBundles but before any version
            // field is set.
            var version = System.Version.Parse(e.Version);
            // A bundle with exactly the running bundle's version is scheduled for removal so this
            // bundle replaces it.
            if (version == BundleVersion)
            {
                _Logger.Log("Scheduling related bundle for uninstall because we're in a same-version-upgrade.", nameof(BootstrapperOnDetectRelatedBundle));

                _BundlesToRemove.Add(e.ProductCode); // schedule bundle for removal in favor of new bundle
            }

            // Bundles with the Detect relation are always scheduled for removal; major version 13
            // additionally marks the legacy Web Portal and raises MajorUpgradeDetected with an
            // empty feature list.
            if (e.RelationType == RelationType.Detect)
            {
                if (version.Major == 13)
                {
                    LegacyWebPortalBundleVersion = version;
                    _Logger.Log("Detected legacy Web Portal.", nameof(BootstrapperOnDetectRelatedBundle));

                    MajorUpgradeDetected?.Invoke(this, new MajorUpgradeDetectedEventArgs(SetupPackageIdentifier.WebPortal, e.ProductCode, Array.Empty<string>()));
                }

                _BundlesToRemove.Add(e.ProductCode);
            }

            InstalledBundleVersion = version;
        }

        public event EventHandler? DowngradeDetected;

        /// <summary>
        /// Points the engine at the bundle's original launch location for the given package or
        /// container payload; if WixBundleOriginalSource is not defined, the method only logs and
        /// leaves the engine's source unchanged.
        /// </summary>
        public void SetOriginalBundleSource(string packageOrContainerId, string payloadId)
        {
            if (!TryGetStringValue("WixBundleOriginalSource", out var originalSource))
            {
                _Logger.Log("Original source for the bundle was not found. Cannot properly resolve the source.", nameof(SetOriginalBundleSource));
                return;
            }

            _Logger.Log("Setting local source for bundle " + packageOrContainerId + " to '" + originalSource + "' (WixBundleOriginalSource)", nameof(SetOriginalBundleSource));
            _Bootstrapper.Engine.SetLocalSource(packageOrContainerId, payloadId, originalSource);
        }

        /// <summary>
        /// A dynamic major upgrade happens if a new version is installed too quickly while the existing one is not yet correctly recognized as existing.
        /// In this case we need to check the currently installed package version, migrate the features and then uninstall it. 
        /// </summary>
        private void BootstrapperOnDetectRelatedMsiPackage(object? sender, DetectRelatedMsiPackageEventArgs e)
        {
            // The metadata lookup can return null for an unknown package id; the result is used
            // only in the log line below.
            var package = _BootstrapperMetadata.GetPackageOrDefault(e.PackageId);
            var version = System.Version.Parse(e.Version);

            _Logger.Log($"{e.PackageId} (product code {e.ProductCode}), version found {version} (to be replaced with {package?.Version}): {e.Operation}", nameof(BootstrapperOnDetectRelatedMsiPackage));

            var features = new List<string>();
            // Only MajorUpgrade and Downgrade are acted on; any other related operation is logged
            // above and then ignored.
            switch (e.Operation)
            {
                case RelatedOperation.MajorUpgrade:
                    // Queries Windows Installer by product code; if that product is not actually
                    // installed, the handler returns without raising an event or touching any
                    // version field.
                    var product = new ProductInstallation(e.ProductCode);
                    if (!product.IsInstalled)
                    {
                        return;
                    }
                    _Logger.Log("Migrating features for MajorUpgrade of Package " + e.PackageId, nameof(BootstrapperOnDetectRelatedMsiPackage));

                    foreach (var feature in product.Features)
                    {
                        _Logger.Log($"Migrating feature {feature.FeatureName} of Package {e.PackageId}. Current state is {feature.State}", nameof(BootstrapperOnDetectRelatedMsiPackage));

                        // Only features installed locally are carried over, and features in any
                        // other state are logged and dropped. The maximum version rises only when
                        // a local feature exists, so a related package with no local features
                        // never affects InstallationType.
                        if (feature.State == InstallState.Local)
                        {
                            features.Add(feature.FeatureName);

                            if (_MaxVersionOfRelatedMsiPackage == null || _MaxVersionOfRelatedMsiPackage < version)
                            {
                                _MaxVersionOfRelatedMsiPackage = version;
                            }
                        }
                    }

                    // For the legacy core setup package, the MSI version also becomes the
                    // installed bundle version, which InstallationType prefers over
                    // _MaxVersionOfRelatedMsiPackage.
                    if (e.PackageId == SetupPackageIdentifier.LegacyCoreSetup)
                    {
                        InstalledBundleVersion = version;
                    }

                    // Raised even when no feature is local, in which case subscribers receive an
                    // empty feature list.
                    MajorUpgradeDetected?.Invoke(this,
                                                 new MajorUpgradeDetectedEventArgs(e.PackageId,
                                                                                   e.ProductCode,
                                                                                   features));
                    break;
                case RelatedOperation.Downgrade:
                    // Carries no version or package details, only the fact that a downgrade was
                    // detected.
                    DowngradeDetected?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Reports false with value 0 when the engine has no such variable, so callers can tell an
        /// undefined variable from one that holds 0.
        /// </summary>
        public bool TryGetNumericValue(string name, out long value)
        {
            if (_Bootstrapper.Engine.ContainsVariable(name))
            {
                value = _Bootstrapper.Engine.GetVariableNumeric(name);
                return true;
            }

            value = default;
            return false;
        }

        /// <summary>
        /// The write is skipped when the variable already holds the same value, so setting an
        /// unchanged value neither logs nor touches the engine.
        /// </summary>
        public void SetNumericValue(string name, long value, [CallerMemberName] string caller = "")
        {
            if (_Bootstrapper.Engine.ContainsVariable(name))
            {
                if (value == _Bootstrapper.Engine.GetVariableNumeric(name))
                {
                    return;
                }
            }

            _Logger.Log("Updating number variable.", caller);
            _Bootstrapper.Engine.SetVariableNumeric(name, value);
        }

        /// <summary>
        ///     Use this instead of <see cref="Engine.StringVariables" /> to avoid out of bounds memory access on x64 in .NET
        ///     versions newer than 4.6. see http://stackoverflow.com/a/20020438/1414881 for a discussion of this issue An issue for
        ///     this package type already exists <see>https://github.com/wixtoolset/issues/issues/5883</see>
        /// </summary>
        public bool TryGetStringValue(string name, out string? value)
        {
            // Returns false with a null value when the variable is not defined in the engine.
            if (_Bootstrapper.Engine.ContainsVariable(name))
            {
                value = _Bootstrapper.Engine.GetVariableString(name);
                return true;
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Same compare-before-write rule as SetNumericValue, using ordinal string equality. The
        /// compiler fills in caller; the LayoutDirectory setter, for example, logs under the name
        /// LayoutDirectory.
        /// </summary>
        public void SetStringValue(string name, string value, [CallerMemberName] string caller = "")
        {
            if (_Bootstrapper.Engine.ContainsVariable(name))
            {
                if (value == _Bootstrapper.Engine.GetVariableString(name))
                {
                    return;
                }
            }

            _Logger.Log($"Updating string variable {name}.", caller);
            // The false argument stores the value as a plain string rather than a formatted one.
            _Bootstrapper.Engine.SetVariableString(name, value, false);
        }

        /// <summary>
        /// Starts the engine's detect phase; the Detect events, including the handlers wired in the
        /// constructor, fire as it runs, so InstallationType and the removal set only have meaning
        /// once detection has finished.
        /// </summary>
        public void Detect()
        {
            _Bootstrapper.Engine.Detect();
        }

        public void CloseSplashScreen()
        {
            _Bootstrapper.Engine.CloseSplashScreen();
        }

        public event EventHandler<MajorUpgradeDetectedEventArgs>? MajorUpgradeDetected;

        public LaunchAction Action => _Bootstrapper.Command.Action;

        public Display Display => _Bootstrapper.Command.Display;

        /// <summary>
        /// The getter reads the directory given at launch, while the setter writes the
        /// WixBundleLayoutDirectory variable through SetStringValue, so a value set here is not
        /// read back by the getter.
        /// </summary>
        public string LayoutDirectory
        {
            get => _Bootstrapper.Command.LayoutDirectory;
            set => SetStringValue("WixBundleLayoutDirectory", value);
        }

        public ResumeType Resume => _Bootstrapper.Command.Resume;

        /// <summary>
        /// Parsed from the engine variable on every access instead of being cached.
        /// </summary>
        public Version BundleVersion => Version.Parse(_Bootstrapper.Engine.GetVariableVersion("WixBundleVersion"));

        /// <summary>
        /// Set during detection from a related bundle or from the legacy core setup package; null
        /// until one of them is found.
        /// </summary>
        public Version InstalledBundleVersion { get; private set; }

        /// <summary>
        /// Set only when a related bundle with the Detect relation has major version 13; null
        /// otherwise.
        /// </summary>
        public Version LegacyWebPortalBundleVersion { get; private set; }

        /// <summary>
        /// Apply needs a window handle. When none is given, a hidden off-screen window is created
        /// for the call and closed afterwards, even if Apply throws. Any exception, including one
        /// raised while creating the window, is logged and turned into a failure Stop, which ends
        /// the dispatcher loop.
        /// </summary>
        public void Apply(Window window)
        {
            try
            {
                IntPtr windowHandle;
                if (window != null)
                {
                    windowHandle = new WindowInteropHelper(window).Handle;

                    _Logger.Log($"Using provided window handle {windowHandle} for Apply operation.", nameof(Apply));
                    _Bootstrapper.Engine.Apply(windowHandle);
                }
                else
                {
                    var invisibleWindow = CreateDummyWindow();
                    windowHandle = new WindowInteropHelper(invisibleWindow).Handle;

                    _Logger.Log($"Created invisible dummy window with handle {windowHandle} for quiet mode Apply operation.", nameof(Apply));

                    try
                    {
                        _Bootstrapper.Engine.Apply(windowHandle);
                    }
                    finally
                    {
                        invisibleWindow.Close();
                    }
                }
            }
            catch (Exception e)
            {
                _Logger.Log("Failed to call Apply(). Error: " + e.Message, nameof(Apply));

                // Fail installation
                Stop(1603);
            }
        }

        /// <summary>
        ///  MSI API requires a window to exist for the UI part of the interaction.
        /// </summary>
        private static Window CreateDummyWindow()
        {
            // Zero size and a position far off screen keep the window out of the user's sight even
            // after it is shown.
            var window = new Window
            {
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                Visibility = Visibility.Hidden,
                Width = 0,
                Height = 0,
                Left = -10000,
                Top = -10000,
            };

            // Show creates the native window; WindowInteropHelper.Handle stays zero until that
            // happens.
            window.Show();

            return window;
        }

        public void Plan(LaunchAction action)
        {
            _Bootstrapper.Engine.Plan(action);
        }

        /// <summary>
        /// Only the first call counts: it stores the result code and shuts down the current
        /// thread's dispatcher, ending its WPF message loop. Every call, including ignored repeats,
        /// logs the stack trace to show who requested the stop.
        /// </summary>
        public void Stop(int result)
        {
            _Logger.Log($"Stop called. _Stopped = {_Stopped}. Stack track: {Environment.StackTrace}", nameof(Stop));

            if (_Stopped)
            {
                return;
            }

            _Stopped = true;
            Result = result;
            // We use a straight forward coding here
            // https://wixtoolset.org/documentation/manual/v4/bafunctions/dotnet-core/api-BootstrapperApplicationBase/ says:
            // Canceling the apply in OnPlanComplete, OnExecute* can cause the BA to hang and never return.Instead, primarily due to the BA not knowing when to call BootstrapperApplication.Quit.
            // https://wixtoolset.org/documentation/manual/v4/wixdotnet/wixs/ burn_areas_burn_customtheme_wpf describes a scheme where they also call shutdown:
            System.Windows.Threading.Dispatcher.CurrentDispatcher.InvokeShutdown();
        }

        #region Forwarded Events

        /// <summary>
        /// Each forwarded event adds and removes handlers directly on the engine wrapper, so this
        /// class keeps no handler list of its own and subscribers receive the engine's own event
        /// arguments.
        /// </summary>
        public event EventHandler<DetectBeginEventArgs> DetectBegin
        {
            add => _Bootstrapper.DetectBegin += value;
            remove => _Bootstrapper.DetectBegin -= value;
        }

        public event EventHandler<DetectMsiFeatureEventArgs> DetectMsiFeature
        {
            add => _Bootstrapper.DetectMsiFeature += value;
            remove => _Bootstrapper.DetectMsiFeature -= value;
        }

        public event EventHandler<DetectPackageCompleteEventArgs> DetectPackageComplete
        {
            add => _Bootstrapper.DetectPackageComplete += value;
            remove => _Bootstrapper.DetectPackageComplete -= value;
        }

        public event EventHandler<DetectCompleteEventArgs> DetectComplete
        {
            add => _Bootstrapper.DetectComplete += value;
            remove => _Bootstrapper.DetectComplete -= value;
        }

        public event EventHandler<PlanPackageBeginEventArgs> PlanPackageBegin
        {
            add => _Bootstrapper.PlanPackageBegin += value;
            remove => _Bootstrapper.PlanPackageBegin -= value;
        }

        public event EventHandler<PlanMsiFeatureEventArgs> PlanMsiFeature
        {
            add => _Bootstrapper.PlanMsiFeature += value;
            remove => _Bootstrapper.PlanMsiFeature -= value;
        }

        public event EventHandler<PlanCompleteEventArgs> PlanComplete
        {
            add => _Bootstrapper.PlanComplete += value;
            remove => _Bootstrapper.PlanComplete -= value;
        }

        public event EventHandler<ApplyBeginEventArgs> ApplyBegin
        {
            add => _Bootstrapper.ApplyBegin += value;
            remove => _Bootstrapper.ApplyBegin -= value;
        }

        public event EventHandler<CacheBeginEventArgs> CacheBegin
        {
            add => _Bootstrapper.CacheBegin += value;
            remove => _Bootstrapper.CacheBegin -= value;
        }

        public event EventHandler<CacheAcquireProgressEventArgs> CacheAcquireProgress
        {
            add => _Bootstrapper.CacheAcquireProgress += value;
            remove => _Bootstrapper.CacheAcquireProgress -= value;
        }

        public event EventHandler<CacheAcquireResolvingEventArgs> CacheAcquireResolving
        {
            add => _Bootstrapper.CacheAcquireResolving += value;
            remove => _Bootstrapper.CacheAcquireResolving -= value;
        }

        public event EventHandler<CacheAcquireCompleteEventArgs> CacheAcquireComplete
        {
            add => _Bootstrapper.CacheAcquireComplete += value;
            remove => _Bootstrapper.CacheAcquireComplete -= value;
        }

        public event EventHandler<CacheCompleteEventArgs> CacheComplete
        {
            add => _Bootstrapper.CacheComplete += value;
            remove => _Bootstrapper.CacheComplete -= value;
        }

        public event EventHandler<PlanMsiPackageEventArgs> PlanMsiPackage
        {
            add => _Bootstrapper.PlanMsiPackage += value;
            remove => _Bootstrapper.PlanMsiPackage -= value;
        }

        public event EventHandler<ErrorEventArgs> Error
        {
            add => _Bootstrapper.Error += value;
            remove => _Bootstrapper.Error -= value;
        }

        public event EventHandler<ApplyCompleteEventArgs> ApplyComplete
        {
            add => _Bootstrapper.ApplyComplete += value;
            remove => _Bootstrapper.ApplyComplete -= value;
        }

        public event EventHandler<ExecutePackageCompleteEventArgs> ExecutePackageComplete
        {
            add => _Bootstrapper.ExecutePackageComplete += value;
            remove => _Bootstrapper.ExecutePackageComplete -= value;
        }

        public event EventHandler<ExecuteProgressEventArgs> ExecuteProgress
        {
            add => _Bootstrapper.ExecuteProgress += value;
            remove => _Bootstrapper.ExecuteProgress -= value;
        }

        #endregion
    }
}
