/*
 * Drives the installer's plan, cache and apply phases from a WPF view model: Install, Uninstall or
 * Layout ask the bootstrapper engine to plan, and the engine then calls back into the handlers
 * wired in the constructor. Install first stores the chosen configuration and writes paths,
 * database servers and credentials into engine string variables, because the planning handlers
 * read that configuration to pick each package and MSI feature state. When planning succeeds
 * OnPlanComplete starts Apply. Cache and execute events feed the progress properties and the
 * FailedPackages list, and OnApplyComplete turns the collected outcome into the final
 * ApplyingState and, outside full UI, an exit code. Messages from the remote installer message
 * handler raise the sign-out flag and time database updates, showing a hint once an update runs
 * for over a minute.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.ViewModels;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
	public class ProgressAndResultViewModel : MailGatewayViewModelBase
	{
		/// <summary>
		/// Legacy packages and the legacy cleanup are planned only when the installed bundle is
		/// older than this, e.g. installed 13.5 gives Present, while 14.0 or no installed bundle
		/// gives Absent.
		/// </summary>
		private static readonly Version Version14 = new Version(14, 0);
		private readonly IBootstrapperMetadata _BootstrapperMetadata;
		private readonly Func<Window> _WindowProvider;
		private readonly Func<bool> _IsExpertModeEnabled;
		private readonly IBootstrapper _Bootstrapper;
		private readonly ILogger _Logger;
		private readonly IExistingInstallationService _ExistingInstallationService;
		/// <summary>
		/// Set only by SaveConfigurationToProperties; while it is null, both planning handlers mark
		/// every package and feature Absent.
		/// </summary>
		private IInstallConfiguration _InstallConfiguration;
		/// <summary>
		/// Non-null while the one-minute database update timer runs; the first progress message
		/// starts it and the completion message clears it, so the next update starts a new timer.
		/// </summary>
		private Task _LongDatabaseUpdateTimerTask;
		private CancellationTokenSource _LongDatabaseUpdateCancellationTokenSource;
		/// <summary>
		/// Same bits as WindowsErrorRebootRequired but typed as a signed int so it can be compared
		/// with the int Status values; the high bit makes it negative, so IsHResultSuccess counts
		/// it as a failure.
		/// </summary>
		private const int ErrorRebootRequired = unchecked((int) 0x8007015E);
		private const uint WindowsErrorRebootRequired = 0x8007015E;

		public string TemplatesBackupFolder
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public bool IsWebsiteMissingSslBinding
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Raised only by a USER_SIGNOUT_REQUIRED message; nothing in this class clears it.
		/// </summary>
		public bool IsSignOutRequired
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Set during planning when the gateway is local and the intranet role absent, and cleared
		/// again only if the gateway package fails to execute.
		/// </summary>
		public bool IsGatewayRoleWithoutIntranetRoleInstalled
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Shown one minute into a database update and hidden when the completion message arrives.
		/// </summary>
		public bool DisplayDatabaseUpdateTakesLongerHint
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// This setter and the three below call InvalidateRequerySuggested so WPF commands re-check
		/// their CanExecute whenever the setup state changes.
		/// </summary>
		public ApplyingState ApplyingState
		{
			get => GetValue<ApplyingState>();
			set
			{
				SetValue(value);
				CommandManager.InvalidateRequerySuggested();
			}
		}

		public bool ErrorsOccurredDuringSetup
		{
			get => GetValue<bool>();
			set
			{
				SetValue(value);
				CommandManager.InvalidateRequerySuggested();
			}
		}

		/// <summary>
		/// Set only by acquire failures of packages whose bundle metadata marks them vital.
		/// </summary>
		public bool VitalPackageFailed
		{
			get => GetValue<bool>();
			set
			{
				SetValue(value);
				CommandManager.InvalidateRequerySuggested();
			}
		}

		public bool AdditionalStepsAreRequired
		{
			get => GetValue<bool>();
			set
			{
				SetValue(value);
				CommandManager.InvalidateRequerySuggested();
			}
		}

		public ICommand StartIisManagerCommand { get; }

		public ICommand OpenMainLogCommand { get; }

		public ProgressAndResultViewModel(IBootstrapperMetadata bootstrapperMetadata, IBootstrapper bootstrapper, ILogger logger, IExistingInstallationService existingInstallationService, IRemoteInstallerMessageHandler remoteInstallerMessageHandler, Func<Window> windowProvider, Func<bool> isExpertModeEnabled)
		{
			if (windowProvider == null)
				throw new ArgumentNullException(nameof(windowProvider));

			_BootstrapperMetadata = bootstrapperMetadata ?? throw new ArgumentNullException(nameof(bootstrapperMetadata));
			_WindowProvider = windowProvider ?? throw new ArgumentNullException(nameof(windowProvider));
			_IsExpertModeEnabled = isExpertModeEnabled;

			// Opens the main log file named in the bundle metadata.
			OpenMainLogCommand = new DelegateCommand(OpenMainLog);
			StartIisManagerCommand = new DelegateCommand(() => { });

			_Bootstrapper = bootstrapper ?? throw new ArgumentNullException(nameof(bootstrapper));
			_Logger = logger ?? throw new ArgumentNullException(nameof(logger));
			_ExistingInstallationService = existingInstallationService ?? throw new ArgumentNullException(nameof(existingInstallationService));

			// The handlers subscribed here are never removed in this class, so the engine's event
			// source keeps this view model alive.
			_Bootstrapper.PlanPackageBegin += OnPlanPackageBegin;
			_Bootstrapper.PlanMsiFeature += OnPlanMsiFeature;
			_Bootstrapper.PlanComplete += OnPlanComplete;
			_Bootstrapper.ApplyBegin += OnApplyBegin;
			_Bootstrapper.ApplyComplete += OnApplyComplete;
			_Bootstrapper.ExecuteProgress += OnApplyExecuteProgress;
			_Bootstrapper.CacheBegin += BootstrapperOnCacheBegin;
			_Bootstrapper.CacheAcquireProgress += BootstrapperOnCacheAcquireProgress;
			_Bootstrapper.CacheComplete += BootstrapperOnCacheComplete;
			_Bootstrapper.CacheAcquireComplete += OnCacheAcquireComplete;
			_Bootstrapper.ExecutePackageComplete += BootstrapperOnExecutePackageComplete;
			_Bootstrapper.PlanMsiPackage += BootstrapperOnPlanMsiPackage;
			_Bootstrapper.Error += OnExecuteError;
			_Bootstrapper.CacheAcquireResolving += OnCacheAcquireResolving;
			remoteInstallerMessageHandler.NewMessage += RemoteInstallerMessageHandlerOnNewMessage;
			// Stores the message handler's Id in the engine string variable
			// IntranetRoleNamedPipeID before any plan starts.
			_Bootstrapper.SetStringValue("IntranetRoleNamedPipeID", remoteInstallerMessageHandler.Id.ToString(), ".ctor");

			// Starts true so the UI shows the acquiring state until CacheComplete clears it.
			AcquiringInProgress = true;
		}

		/// <summary>
		/// Every MSI package the engine plans gets the Equal file-versioning mode in place of the
		/// engine's default.
		/// </summary>
		private void BootstrapperOnPlanMsiPackage(object sender, PlanMsiPackageEventArgs e)
		{
			e.FileVersioning = BOOTSTRAPPER_MSI_FILE_VERSIONING.Equal;
		}

		/// <summary>
		/// Routes messages by Action; any action not listed below is only traced.
		/// </summary>
		private void RemoteInstallerMessageHandlerOnNewMessage(object sender, RemoteInstallerMessage e)
		{
			Trace.WriteLine(e);
			switch (e.Action)
			{
				case "USER_SIGNOUT_REQUIRED":
					{
						Trace.WriteLine("Got Sign-out signal.");
						IsSignOutRequired = true;
						break;
					}
				case "SQLDATABASEUPDATE":
					{
						// The payload is "role;step;count", e.g. "GatewayRole;2;7" becomes
						// ProcessDatabaseProgress("GatewayRole", 2, 7); any other part count or a
						// non-numeric step or count drops the message silently.
						var split = e.ActionDataFormat.Split(new[] { ';' });
						if (split.Length == 3)
						{
							if (int.TryParse(split[1], out var step) && int.TryParse(split[2], out var numberOfSteps))
							{
								ProcessDatabaseProgress(split[0], step, numberOfSteps);
							}
						}

						break;
					}
				case "SQLDATABASEUPDATECOMPLETED":
					{
						ProcessDatabaseUpdateCompleted(e.ActionDataFormat);
						break;
					}
			}
		}

		/// <summary>
		/// Non-vital packages are recognised by having no display name in the bundle metadata, so
		/// GetDisplayName falls back to the raw id. Their failures are never added to
		/// FailedPackages and the engine is asked for no action, so it goes on past them.
		/// </summary>
		private void BootstrapperOnExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
		{
			SynchronizedInvoke(() =>
			{
				if (GetDisplayName(e.PackageId) == e.PackageId)
				{
					_Logger.Log($"Package {e.PackageId} is non-vital to this installation. Ignoring response code {e.Recommendation}.", nameof(BootstrapperOnExecutePackageComplete));
					e.Action = BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION.None;

					return;
				}

				// Status is compared as an int: 0 is success and ErrorRebootRequired is only
				// logged, while any other code counts as a failure unless the id is a related
				// bundle or the engine reports a pending restart.
				switch (e.Status)
				{
					case ErrorRebootRequired:
						{
							_Logger.Log($"Package {e.PackageId} requires are restart (restart type {e.Restart} but completed successfully otherwise.", nameof(BootstrapperOnExecutePackageComplete));
							break;
						}
					case 0:
						{
							_Logger.Log("Package " + e.PackageId + " installed successfully.", nameof(BootstrapperOnExecutePackageComplete));
							break;
						}
					default:
						{
							// Related bundle ids come from the engine; their failures are only
							// logged and never shown in FailedPackages.
							if (_Bootstrapper.RelatedBundles.Contains(e.PackageId))
							{
								_Logger.Log("The package is a related packages. Ignoring the failure.", nameof(BootstrapperOnExecutePackageComplete));
							}
							else if (e.Restart != ApplyRestart.None)
							{
								_Logger.Log($"Package {e.PackageId} requires are restart (restart type {e.Restart}.", nameof(BootstrapperOnExecutePackageComplete));
							}
							else
							{
								_Logger.Log($"Package {e.PackageId} failed with status {e.Status}", nameof(BootstrapperOnExecutePackageComplete));
								string logPath = GetPackageLog(e.PackageId);
								// The package-log action is null when the engine has no log
								// variable for the package, so the UI can tell whether a
								// per-package log exists; the main-log action is always supplied.
								FailedPackages.Add(new FailedPackage(GetDisplayName(e.PackageId), PackageFailureType.ApplyFailed, e.Status, string.IsNullOrEmpty(logPath) ? (Action)null : () => { OpenPackageLog(logPath); }, OpenMainLog));

								ErrorsOccurredDuringSetup = true;
								// A failed gateway package clears the flag that planning set, so
								// the result page does not report a gateway role as installed.
								if (e.PackageId == SetupPackageIdentifier.GatewayRole)
								{
									IsGatewayRoleWithoutIntranetRoleInstalled = false;
								}
							}

							break;
						}
				}


			});
		}

		private string GetPackageLog(string packageId)
		{
			// Reads the engine variable WixBundleLog_ followed by the package id, e.g.
			// WixBundleLog_GatewayRole; a missing variable yields null, and callers treat an empty
			// value the same way.
			bool gotValue = _Bootstrapper.TryGetStringValue("WixBundleLog_" + packageId, out var value);

			return gotValue == false ? null : value;
		}

		/// <summary>
		/// Any exception from starting the viewer is swallowed and replaced by an error window that
		/// names the path.
		/// </summary>
		private static void OpenPackageLog(string path)
		{
			try
			{
				Process.Start(path);
			}
			catch
			{
				ShowErrorWindow(Resources.ProgressAndResultViewModel_OpenPackageLogFailed_Headline, string.Format(Resources.ProgressAndResultViewModel_OpenPackageLogFailed_Text, path), true);
			}
		}

		/// <summary>
		/// Filled by both the acquire and the execute handlers; OnApplyComplete reads it to log the
		/// failures and to choose the exit code.
		/// </summary>
		private ObservableCollection<FailedPackage> _FailedPackages = new ObservableCollection<FailedPackage>();

		public ObservableCollection<FailedPackage> FailedPackages
		{
			get => _FailedPackages;
		}

		/// <summary>
		/// Unlike the completion handlers this runs without SynchronizedInvoke; OverallPercentage
		/// is copied straight to AcquiringProgress.
		/// </summary>
		private void BootstrapperOnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
		{
			AcquiringProgress = e.OverallPercentage;
			AcquiringPackage = GetDisplayName(e.PackageOrContainerId);
		}

		private void BootstrapperOnCacheComplete(object sender, CacheCompleteEventArgs e)
		{
			SynchronizedInvoke(() =>
			{
				_Logger.Log($"Caching completed. Status: {e.Status:X}", nameof(BootstrapperOnCacheComplete));

				// Cleared only here; the constructor and CacheBegin set it.
				AcquiringInProgress = false;
			});
		}

		private void BootstrapperOnCacheBegin(object sender, CacheBeginEventArgs e)
		{
			// Set again for each cache phase, so a repeated cache phase shows the acquiring state
			// again.
			SynchronizedInvoke(() => { AcquiringInProgress = true; });
		}

		public string AcquiringPackage { get => GetValue<string>(); private set => SetValue(value); }

		public int AcquiringProgress { get => GetValue<int>(); set => SetValue(value); }

		public string ApplyingPackage { get => GetValue<string>(); private set => SetValue(value); }

		/// <summary>
		/// Set to true once an applying package's display name parses as a GUID; nothing in this
		/// class resets it.
		/// </summary>
		public bool CleaningUp { get => GetValue<bool>(); private set => SetValue(value); }

		public int ApplyingProgress { get => GetValue<int>(); set => SetValue(value); }

		public bool AcquiringInProgress { get => GetValue<bool>(); set => SetValue(value); }

		/// <summary>
		/// Counts resolve attempts per "package/payload" key for the whole session; entries are
		/// never removed, so a second plan in the same session keeps the earlier counts.
		/// </summary>
		private readonly Dictionary<string, int> _DownloadRetries = new Dictionary<string, int>();

		private void OnApplyBegin(object sender, ApplyBeginEventArgs e)
		{
			_Logger.Log("Starting apply phase.", nameof(OnApplyBegin));
		}

		private void OnPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
		{
			// Without a configuration, e.g. Uninstall called without an earlier Install, every
			// feature is removed.
			if (_InstallConfiguration == null)
			{
				e.State = FeatureState.Absent;
				_Logger.Log($"PlanMsiFeature called for {e.PackageId}/{e.FeatureId}. Decision in absence of installation configuration: {e.State}", nameof(OnPlanMsiFeature));
				return;
			}

			// For the legacy core package only the gateway role feature follows the configuration;
			// the intranet role and management console features are always removed, and any other
			// feature keeps the state the engine proposed.
			if (e.PackageId == SetupPackageIdentifier.LegacyCoreSetup)
			{
				if (e.FeatureId == CoreServiceFeatureId.IntranetRole)
				{
					e.State = FeatureState.Absent;
				}
				else if (e.FeatureId == CoreServiceFeatureId.GatewayRole)
				{
					e.State = _InstallConfiguration.GatewayRole.DesiredState;
				}
				else if (e.FeatureId == CoreServiceFeatureId.ManagementConsole)
				{
					e.State = FeatureState.Absent;
				}
				else
				{
					e.State = e.State;
				}
			}
			else if (e.PackageId == SetupPackageIdentifier.ExternalProcessManager)
			{
				// In the external process manager package, MIME detection is needed by the
				// gateway, web portal or web portal v2, PDF tooling only by the gateway or web
				// portal v2, and the DNS client copies the gateway state; e.g. only WebPortal
				// local gives MimeDetection Local and PdfTool Absent. Other features of this
				// package are left as proposed.
				if (e.FeatureId == ExternalProcessManagerFeatureId.MimeDetection)
				{
					e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortal.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? FeatureState.Local : FeatureState.Absent;
				}
				else if (e.FeatureId == ExternalProcessManagerFeatureId.PdfTool)
				{
					e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? FeatureState.Local : FeatureState.Absent;
				}
				else if (e.FeatureId == ExternalProcessManagerFeatureId.DnsClient)
				{
					e.State = _InstallConfiguration.GatewayRole.DesiredState;
				}
			}

			_Logger.Log($"PlanMsiFeature called for {e.PackageId}/{e.FeatureId}. Decision: {e.State}", nameof(OnPlanMsiFeature));
		}

		private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
		{
			if (_InstallConfiguration == null)
			{
				e.State = RequestState.Absent;
				_Logger.Log($"PlanPackageBegin called for {e.PackageId}. Decision in absence of installation configuration: {e.State}", nameof(OnPlanPackageBegin));
				return;
			}

			_IsExpertModeEnabled();

			// Computed once per callback and shared by the PowerShell and IntranetRole branches.
			var intranetRoleRequestState = _InstallConfiguration.IntranetRole.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			// Packages matched by no branch keep the state the engine proposed. The legacy core
			// package and the cleanup package need an installed bundle older than Version14, so a
			// fresh install with no installed version never plans them.
			if (e.PackageId == SetupPackageIdentifier.LegacyCoreSetup)
			{
				e.State = _Bootstrapper.InstalledBundleVersion != null && _Bootstrapper.InstalledBundleVersion < Version14 ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.LegacyWebPortalSetup)
			{
				e.State = _Bootstrapper.LegacyWebPortalBundleVersion != null && _Bootstrapper.InstalledBundleVersion < Version14 ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.CyrenCleanup)
			{
				e.State = _Bootstrapper.InstalledBundleVersion != null && _Bootstrapper.InstalledBundleVersion < Version14 ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.IntranetRoleWebAppContent || e.PackageId == SetupPackageIdentifier.IntranetRoleWebAppHost)
			{
				// Most branches map one configured component to Present when its DesiredState is
				// Local and to Absent otherwise.
				e.State = _InstallConfiguration.WebApp.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.IdentityService)
			{
				e.State = _InstallConfiguration.IdentityService.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.MessageTrackingService)
			{
				e.State = _InstallConfiguration.MessageTrackingService.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.WebPortal)
			{
				e.State = _InstallConfiguration.WebPortal.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.WebPortalV2)
			{
				e.State = _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.CommandCenter)
			{
				e.State = _InstallConfiguration.CommandCenter.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.CoreAntispamService)
			{
				// Shared runtime packages are present when any of gateway, web portal or web
				// portal v2 is local; e.g. only WebPortalV2 local makes the antispam service,
				// process manager and VC redistributable Present, but
				// MessageTrackingTransportService Absent.
				e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortal.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.ExternalProcessManager)
			{
				e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortal.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.VcRedistX64)
			{
				e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortal.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.MessageTrackingTransportService)
			{
				e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.ManagementServices)
			{
				// Management services also count the intranet role, so any one of the four local
				// components plans them.
				e.State = _InstallConfiguration.IntranetRole.DesiredState == FeatureState.Local || _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortal.DesiredState == FeatureState.Local || _InstallConfiguration.WebPortalV2.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.PowerShell)
			{
				e.State = intranetRoleRequestState;
			}
			else if (e.PackageId == SetupPackageIdentifier.IntranetRole)
			{
				e.State = intranetRoleRequestState;
			}
			else if (e.PackageId == SetupPackageIdentifier.GatewayRole)
			{
				e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.EdiAtEnergy)
			{
				// This package needs both the gateway and its own component set to Local.
				e.State = _InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local && _InstallConfiguration.EdiAtEnergy.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.KeyManagement)
			{
				e.State = _InstallConfiguration.KeyManagement.DesiredState == FeatureState.Local ? RequestState.Present : RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.RecallService)
			{
				// The recall and Exchange connector packages are always removed by this plan.
				e.State = RequestState.Absent;
			}
			else if (e.PackageId == SetupPackageIdentifier.ExchangeConnectorService)
			{
				e.State = RequestState.Absent;
			}

			_Logger.Log($"PlanPackageBegin called for {e.PackageId}. Decision: {e.State}", nameof(OnPlanPackageBegin));

			// Checked again on every package callback but only ever sets the flag to true.
			if (_InstallConfiguration.GatewayRole.DesiredState == FeatureState.Local && _InstallConfiguration.IntranetRole.DesiredState == FeatureState.Absent)
			{
				IsGatewayRoleWithoutIntranetRoleInstalled = true;
			}
		}

		private void OnCacheAcquireComplete(object sender, CacheAcquireCompleteEventArgs e)
		{
			SynchronizedInvoke(() =>
			{
				_Logger.Log($"Acquire completed for {e.PackageOrContainerId}/{e.PayloadId}. Status: {e.Status:X}.", nameof(OnCacheAcquireComplete));

				// Status 0 is success; any other value records an acquire failure.
				if (e.Status == 0)
					return;

				_Logger.Log("Adding package to the list of failed packages.", nameof(OnCacheAcquireComplete));

				// A package with no metadata entry is still recorded as failed but never sets
				// VitalPackageFailed.
				var package = _BootstrapperMetadata.GetPackageOrDefault(e.PackageOrContainerId);
				if (package != null)
				{
					if (package.Value.IsVital)
						VitalPackageFailed = true;
				}

				string logPath = GetPackageLog(e.PackageOrContainerId);
				FailedPackages.Add(new FailedPackage(GetDisplayName(e.PackageOrContainerId), PackageFailureType.AcquireFailed, e.Status, string.IsNullOrEmpty(logPath) ? (Action)null : () => { OpenPackageLog(logPath); }, OpenMainLog));
				ErrorsOccurredDuringSetup = true;
			});
		}

		private void OnCacheAcquireResolving(object sender, CacheAcquireResolvingEventArgs e)
		{
			_Logger.Log("ResolveSource called for " + e.PackageOrContainerId + " - " + e.PayloadId + ". Download source: " + e.DownloadUrl + "; Local source: " + e.SearchPaths.Join(";"), nameof(OnCacheAcquireResolving));

			// The payload with this id is always taken from the bundle container, skipping the
			// local and download checks below.
			if (e.PackageOrContainerId == "ProductVersion")
			{
				_Logger.Log("Package ", nameof(OnCacheAcquireResolving));
				e.Action = CacheResolveOperation.Container;

				return;
			}

			// A copy found in a search path is used as is and does not count as a download
			// attempt.
			if (e.FoundLocal)
			{
				e.Action = CacheResolveOperation.Local;
				return;
			}

			_Logger.Log("File not found in any of the search paths.", nameof(OnCacheAcquireResolving));

			var id = e.PackageOrContainerId + "/" + e.PayloadId;
			if (!_DownloadRetries.TryGetValue(id, out var retries))
				retries = 0;

			int newRetries = retries + 1;
			_DownloadRetries[id] = newRetries;

			// Trace for one payload: calls one to three raise the count to 1, 2 and 3 and choose
			// Download; the fourth call reaches 4 and hands None back to the engine.
			CacheResolveOperation action = newRetries <= 3 ? CacheResolveOperation.Download : CacheResolveOperation.None;
			_Logger.Log($"Setting action to {action} for {e.PackageOrContainerId}/{e.PayloadId}. Download attempt {newRetries}.", nameof(OnCacheAcquireResolving));
			e.Action = action;
		}

		private void OnExecuteError(object sender, ErrorEventArgs e)
		{
			_Logger.Log($"An unexpected error occurred: Type {e.ErrorType}, code {e.ErrorCode} - {e.ErrorMessage}, affected package {GetDisplayName(e.PackageId)}.", nameof(OnExecuteError));

			// Only a full UI asks the user; passive and quiet displays answer every error with
			// Cancel.
			if (_Bootstrapper.Display == Display.Full)
			{
				switch (e.ErrorType)
				{
					// Proxy and server authentication errors are answered with TryAgain at once,
					// without showing a box.
					case ErrorType.HttpServerAuthentication:
					case ErrorType.HttpProxyAuthentication:
						{
							e.Result = Result.TryAgain;

							return;
						}
				}

				MessageBoxButton messageBoxButtonResult;
				// The low four bits of UIHint hold the Win32 message box button set (MB_OK 0,
				// MB_OKCANCEL 1, MB_YESNOCANCEL 3, MB_YESNO 4); other sets such as 2 or 5 fall
				// back to a plain OK box.
				switch (e.UIHint & 0xF)
				{
					case 0: messageBoxButtonResult = MessageBoxButton.OK; break;
					case 1: messageBoxButtonResult = MessageBoxButton.OKCancel; break;
					case 3: messageBoxButtonResult = MessageBoxButton.YesNoCancel; break;
					case 4: messageBoxButtonResult = MessageBoxButton.YesNo; break;
					default: messageBoxButtonResult = MessageBoxButton.OK; break;
				}

				MessageBoxResult result = System.Windows.MessageBox.Show(_WindowProvider(), e.ErrorMessage, @"EvdaDor", messageBoxButtonResult, MessageBoxImage.Error);
				// MessageBoxButton values equal those codes, so the answer is handed back only
				// when the requested set was shown; for a fallback box, e.g. hint 5 shown as OK
				// (0), e.Result stays untouched. The MessageBoxResult is cast numerically to
				// Result.
				if ((e.UIHint & 0xF) == (int) messageBoxButtonResult)
				{
					e.Result = (Result) result;
				}
			}
			else
			{
				e.Result = Result.Cancel;
			}
		}

		private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
		{
			SynchronizedInvoke(() =>
			{
				_Logger.Log($"ApplyComplete called. Status: {e.Status:X}. Proposed result: {e.Recommendation}", nameof(OnApplyComplete));
				// Completed is set first and may be narrowed to ApplyFailedRebootRequired below;
				// the final value is what the exit-code check reads.
				ApplyingState = ApplyingState.Completed;

				// With a pending restart the engine is asked for no follow-up action; only a
				// Status equal to ErrorRebootRequired also marks the apply as failed.
				if (e.Restart == ApplyRestart.RestartRequired || e.Restart == ApplyRestart.RestartInitiated)
				{
					if (e.Status == ErrorRebootRequired)
					{
						_Logger.Log("Setting ApplyingState to ApplyFailedRebootRequired.", "OnApplyComplete");
						ApplyingState = ApplyingState.ApplyFailedRebootRequired;
					}

					_Logger.Log($"Restart was requested: {e.Restart}.", nameof(OnApplyComplete));
					e.Action = BOOTSTRAPPER_APPLYCOMPLETE_ACTION.None;
				}

				if (FailedPackages.Any())
				{
					_Logger.Log("The following packages failed:", "OnApplyComplete");
					foreach (var package in FailedPackages)
					{
						_Logger.Log($"\t{package.Type} {package.DisplayName}: {package.ErrorMessage}", nameof(OnApplyComplete));
					}
				}

				// Outside full UI the outcome becomes the exit code: any failed package, a
				// negative Status, a planning failure or the reboot-required state stops with an
				// error, otherwise with 0.
				if (_Bootstrapper.Display != Display.Full)
				{
					if (FailedPackages.Any() || !IsHResultSuccess(e.Status) || ApplyingState == ApplyingState.PlanningFailed || ApplyingState == ApplyingState.ApplyFailedRebootRequired)
					{
						// A negative HResult is passed through; a non-negative one is replaced by
						// 1603, so the exit code is nonzero even when HResult alone shows no
						// failure.
						_Bootstrapper.Stop(IsHResultSuccess(e.HResult) ? 1603 : e.HResult);
					}
					else
					{
						_Logger.Log("The installation completed successfully.", "OnApplyComplete");
						_Bootstrapper.Stop(0);
					}

					if (_Bootstrapper.Display == Display.Passive)
					{
						_Logger.Log("Automatically closing the window for non-interactive install", nameof(OnApplyComplete));
						// The exit code is reported first: closing the window stops the engine too,
						// and only the first stop counts. Quiet mode stops without the close.
						_WindowProvider().Close();
					}
				}

				_Logger.Log($"Final apply result is {ApplyingState}", nameof(OnApplyComplete));
			});
		}

		private string GetDisplayName(string packageId)
		{
			// Falls back to the raw id when the metadata has no entry or no display name;
			// BootstrapperOnExecutePackageComplete relies on that fallback to spot non-vital
			// packages.
			string candidate = _BootstrapperMetadata.GetPackageOrDefault(packageId)?.DisplayName;
			if (candidate == null)
				candidate = packageId;

			return candidate;
		}

		private void OnApplyExecuteProgress(object sender, ExecuteProgressEventArgs e)
		{
			ApplyingPackage = GetDisplayName(e.PackageId);
			// When the display name parses as a GUID, for instance an id with no metadata entry,
			// CleaningUp is set and stays set.
			if (Guid.TryParse(ApplyingPackage, out var guid))
			{
				CleaningUp = true;
			}

			ApplyingProgress = e.OverallPercentage;
		}

		private void CountDownExpired()
		{
			DisplayDatabaseUpdateTakesLongerHint = true;
		}

		private void ProcessDatabaseProgress(string roleName, int index, int count)
		{
			_Logger.Log($"Installing database update {index} of {count} for role {roleName}.", nameof(ProcessDatabaseProgress));
			// Only the first progress message of an update starts the timer; later steps leave it
			// running, so the hint appears one minute after the update began, not after its latest
			// step.
			if (_LongDatabaseUpdateTimerTask == null)
			{
				_LongDatabaseUpdateCancellationTokenSource = new CancellationTokenSource();
				_LongDatabaseUpdateTimerTask = StartLongDatabaseUpdateTimer();
			}
		}

		private async Task StartLongDatabaseUpdateTimer()
		{
			// Cancelling the token makes Delay throw, so CountDownExpired is skipped; the
			// exception stays on the task, which nothing awaits.
			await Task.Delay(TimeSpan.FromMinutes(1), _LongDatabaseUpdateCancellationTokenSource.Token);
			SynchronizedInvoke(CountDownExpired);
		}

		private void ProcessDatabaseUpdateCompleted(string roleName)
		{
			_Logger.Log("Database update completed for " + roleName + ".", nameof(ProcessDatabaseUpdateCompleted));
			// Cancel first, then clear the task so the next SQLDATABASEUPDATE starts a fresh
			// timer; the hint is hidden even if it was already shown.
			_LongDatabaseUpdateCancellationTokenSource?.Cancel();
			_LongDatabaseUpdateTimerTask = null;
			DisplayDatabaseUpdateTakesLongerHint = false;
		}

		/// <summary>
		/// HRESULT sign rule: 0 and positive values pass, and any value with the high bit set, such
		/// as ErrorRebootRequired, fails.
		/// </summary>
		private static bool IsHResultSuccess(int value)
		{
			return value >= 0;
		}

		private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
		{
			// Only successful planning leads to Apply; exceptions from Apply or Stop are logged
			// and swallowed so the callback returns normally.
			SynchronizedInvoke(() =>
			{
				try
				{
					if (IsHResultSuccess(e.Status))
					{
						_Logger.Log("Plan completed successfully. Starting Apply phase.", nameof(OnPlanComplete));
						ApplyingState = ApplyingState.InProgress;
						_Bootstrapper.Apply(_WindowProvider());
					}
					else
					{
						_Logger.Log("Plan failed. Exiting.", nameof(OnPlanComplete));
						// Stop receives the planning status as the exit code before the state is
						// marked PlanningFailed.
						_Bootstrapper.Stop(e.Status);
						ApplyingState = ApplyingState.PlanningFailed;
						ErrorsOccurredDuringSetup = true;
					}
				}
				catch (Exception ex)
				{
					_Logger.Log(ex.ToString(), nameof(OnPlanComplete));
				}
			});
		}

		/// <summary>
		/// The configuration must be saved before Plan because the planning callbacks read it.
		/// Upgrade plans as Install, and an unknown InstallationType throws after the configuration
		/// is saved but before any plan starts.
		/// </summary>
		public void Install(InstallationType action, IInstallConfiguration configuration)
		{
			SaveConfigurationToProperties(configuration);

			ApplyingState = (ApplyingState.InProgress);

			_Bootstrapper.Plan(action switch
			{
				InstallationType.New => LaunchAction.Install,
				InstallationType.Modify => LaunchAction.Modify,
				InstallationType.Upgrade => LaunchAction.Install,
				_ => throw new ArgumentOutOfRangeException(nameof(action), action, null),
			});
		}

		private void SaveConfigurationToProperties(IInstallConfiguration configuration)
		{
			_InstallConfiguration = configuration ?? throw new ArgumentNullException(nameof(configuration));

			_Bootstrapper.SetStringValue("InstallationPath", configuration.InstallationPath, nameof(SaveConfigurationToProperties));
			// A known legacy web portal path wins; otherwise "Web Portal" is appended under the
			// install path, e.g. C:\Apps becomes C:\Apps\Web Portal.
			_Bootstrapper.SetStringValue("WebPortalInstallationPath", _ExistingInstallationService.LegacyWebPortalInstallationPath ?? configuration.InstallationPath + "\\Web Portal", nameof(SaveConfigurationToProperties));

			// Only these three roles write database variables, each under its own prefix, such as
			// IntranetRoleDatabaseName.
			SaveDatabaseConfiguration(configuration.IntranetRole, "IntranetRole");
			SaveDatabaseConfiguration(configuration.GatewayRole, "GatewayRole");
			SaveDatabaseConfiguration(configuration.WebPortal, "WebPortal");
		}

		private void SaveDatabaseConfiguration(IDatabaseFeature feature, string variableNamePrefix)
		{
			// A feature that is not installed locally writes nothing and needs no server.
			if (feature.DesiredState != FeatureState.Local)
				return;

			if (string.IsNullOrEmpty(feature.SqlServerWithInstance))
				throw new InvalidOperationException($"The database server was not specified for the component {variableNamePrefix}.");

			_Bootstrapper.SetStringValue(variableNamePrefix + "DatabaseName", feature.DatabaseName, nameof(SaveDatabaseConfiguration));
			_Logger.Log("Saving configuration data for database " + feature.DatabaseName + ".", nameof(SaveDatabaseConfiguration));

			_Logger.Log("Using custom database", nameof(SaveDatabaseConfiguration));
			
			// A backslash separates server and instance: "host\inst" sets SqlServer to host and
			// SqlServerInstance to inst, and "host" sets only SqlServer. Empty parts are dropped,
			// so a leading double backslash still counts as one part, while three parts such as
			// "a\b\c" throw.
			string[] serverAndInstance = feature.SqlServerWithInstance.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			switch (serverAndInstance.Length)
			{
				case 1:
					_Bootstrapper.SetStringValue(variableNamePrefix + "SqlServer", serverAndInstance[0], nameof(SaveDatabaseConfiguration));
					break;
				case 2:
					_Bootstrapper.SetStringValue(variableNamePrefix + "SqlServer", serverAndInstance[0], nameof(SaveDatabaseConfiguration));
					_Bootstrapper.SetStringValue(variableNamePrefix + "SqlServerInstance", serverAndInstance[1], nameof(SaveDatabaseConfiguration));
					break;
				default:
					throw new ArgumentException("The SQL server host name property is malformed.", nameof(feature));
			}

			// Credentials use the prefixes role + DatabaseSetup and role + DatabaseRuntime, giving
			// names like GatewayRoleDatabaseRuntimeUsername.
			SaveDatabaseCredential(feature.SetupCredential, variableNamePrefix + "DatabaseSetup");
			SaveDatabaseCredential(feature.RuntimeCredential, variableNamePrefix + "DatabaseRuntime");
		}

		private void SaveDatabaseCredential(Credential credential, string variableNamePrefix)
		{
			// A null credential or an empty username writes neither name nor password, leaving any
			// earlier values in place.
			if (credential == null || credential.Username.IsNullOrEmpty())
				return;

			_Bootstrapper.SetStringValue(variableNamePrefix + "Username", credential.Username, nameof(SaveDatabaseCredential));
			_Bootstrapper.SetStringValue(variableNamePrefix + "Password", credential.Password, nameof(SaveDatabaseCredential));
		}

		/// <summary>
		/// No configuration is stored, so unless Install ran earlier the planning callbacks see a
		/// null configuration and plan every package Absent.
		/// </summary>
		public void Uninstall()
		{
			ApplyingState = ApplyingState.InProgress;
			_Bootstrapper.Plan(LaunchAction.Uninstall);
		}

		private void OpenMainLog()
		{
			Process.Start(new ProcessStartInfo(_BootstrapperMetadata.LogFileName));
		}

		/// <summary>
		/// Sets the engine's layout directory before planning the Layout action; no configuration
		/// is stored here.
		/// </summary>
		public void Layout(string layoutPath)
		{
			ApplyingState = ApplyingState.InProgress;
			_Bootstrapper.LayoutDirectory = layoutPath;
			_Bootstrapper.Plan(LaunchAction.Layout);
		}
	}
}
