// Plain stand-in for the WiX Burn engine, the host program that starts a bundle's bootstrapper application and
// detects, plans and applies the bundle's packages on the application's answers. Burn and the Windows Installer
// can't run here: this engine keeps the bundle's variables, knows the related bundles and packages it is told of,
// raises the application's events for detect, plan and apply as Burn would, and installs nothing when it applies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace WixToolset.BootstrapperApplicationApi
{
    public sealed class Engine : IEngine
    {
        private readonly BootstrapperApplication _Application;
        private readonly Dictionary<string, object> _Variables = new Dictionary<string, object>();
        private readonly Dictionary<string, RequestState> _Plan = new Dictionary<string, RequestState>();

        /// <summary>
        /// Connects the application to this engine with the bundle's command line: -uninstall, -modify, -layout
        /// [folder], -help, -quiet, -passive, -embedded, and Name=Value to set a variable. The bundle's version
        /// (WixBundleVersion) is the application's assembly version unless the command line sets it.
        /// </summary>
        public Engine(BootstrapperApplication application, params string[] args)
        {
            _Application = application ?? throw new ArgumentNullException(nameof(application));
            var command = new Command { Action = LaunchAction.Install, Display = Display.Full };
            var applicationFile = application.GetType().Assembly.Location;
            command.BootstrapperApplicationDataPath = Path.Combine(Path.GetDirectoryName(applicationFile), "BootstrapperApplicationData.xml");
            _Variables["WixBundleVersion"] = application.GetType().Assembly.GetName().Version.ToString();
            _Variables["WixBundleInstalled"] = 0L;
            _Variables["WixBundleLog"] = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(applicationFile) + ".log");

            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i].ToLowerInvariant())
                {
                    case "-uninstall": command.Action = LaunchAction.Uninstall; break;
                    case "-modify": command.Action = LaunchAction.Modify; break;
                    case "-help": command.Action = LaunchAction.Help; break;
                    case "-layout":
                        command.Action = LaunchAction.Layout;
                        command.LayoutDirectory = i + 1 < args.Length && !args[i + 1].StartsWith("-") ? args[++i] : null;
                        break;
                    case "-quiet": command.Display = Display.Quiet; break;
                    case "-passive": command.Display = Display.Passive; break;
                    case "-embedded": command.Display = Display.Embedded; break;
                    default:
                        var separator = args[i].IndexOf('=');
                        if (separator <= 0)
                        {
                            throw new ArgumentException($"Unknown command line argument '{args[i]}'.", nameof(args));
                        }

                        _Variables[args[i].Substring(0, separator)] = args[i].Substring(separator + 1);
                        break;
                }
            }

            application.Connect(this, command);
        }

        /// <summary>
        /// The bundles related to this one that are installed on the machine.
        /// </summary>
        public IList<(string BundleCode, string Version, RelationType Relation)> RelatedBundles { get; } = new List<(string, string, RelationType)>();

        /// <summary>
        /// The bundle's packages and their state on the machine; applying a plan updates it.
        /// </summary>
        public IDictionary<string, PackageState> Packages { get; } = new Dictionary<string, PackageState>();

        /// <summary>
        /// The state the last plan requests for each related bundle and package.
        /// </summary>
        public IReadOnlyDictionary<string, RequestState> PlannedStates => _Plan;

        /// <summary>
        /// The exit code the application quit with; null until it quits.
        /// </summary>
        public int? ExitCode { get; private set; }

        /// <summary>
        /// Runs the application and returns the exit code it quit with.
        /// </summary>
        public int Run()
        {
            _Application.Run();
            return ExitCode ?? 0;
        }

        public bool ContainsVariable(string name) => _Variables.ContainsKey(name);

        public long GetVariableNumeric(string name) => Convert.ToInt64(GetVariable(name), CultureInfo.InvariantCulture);

        public string GetVariableString(string name) => Convert.ToString(GetVariable(name), CultureInfo.InvariantCulture);

        public string GetVariableVersion(string name) => Version.Parse(GetVariableString(name)).ToString();

        private object GetVariable(string name) => _Variables.TryGetValue(name, out var value) ? value : throw new KeyNotFoundException($"The variable '{name}' is not set.");

        public void SetVariableNumeric(string name, long value) => _Variables[name] = value;

        /// <summary>
        /// A formatted value would have its [Variable] references replaced when it is read; this engine keeps
        /// every value as it is given.
        /// </summary>
        public void SetVariableString(string name, string value, bool formatted) => _Variables[name] = value;

        /// <summary>
        /// This engine acquires no payloads, so a local source has nothing to serve.
        /// </summary>
        public void SetLocalSource(string packageOrContainerId, string payloadId, string path)
        {
        }

        /// <summary>
        /// There is no parent setup to report progress to.
        /// </summary>
        public void SendEmbeddedProgress(int progressPercentage, int overallPercentage)
        {
        }

        /// <summary>
        /// This engine shows no splash screen.
        /// </summary>
        public void CloseSplashScreen()
        {
        }

        public void Log(LogLevel level, string message)
        {
            File.AppendAllText(GetVariableString("WixBundleLog"), $"{DateTime.Now:s} {level}: {message}{Environment.NewLine}");
        }

        public void Detect()
        {
            _Application.Raise(new DetectBeginEventArgs());
            foreach (var bundle in RelatedBundles)
            {
                _Application.Raise(new DetectRelatedBundleEventArgs(bundle.BundleCode, string.Empty, bundle.Relation, bundle.Version));
            }

            foreach (var package in Packages)
            {
                _Application.Raise(new DetectPackageCompleteEventArgs(package.Key, package.Value));
            }

            _Application.Raise(new DetectCompleteEventArgs(0));
        }

        /// <summary>
        /// Proposes to remove related bundles that this bundle upgrades, and every package on uninstall; each
        /// other package is proposed present. The application's answers make the plan.
        /// </summary>
        public void Plan(LaunchAction action)
        {
            _Plan.Clear();
            foreach (var bundle in RelatedBundles)
            {
                var proposed = bundle.Relation == RelationType.Upgrade && action != LaunchAction.Layout ? RequestState.Absent : RequestState.None;
                _Plan[bundle.BundleCode] = _Application.Raise(new PlanRelatedBundleEventArgs(bundle.BundleCode, proposed)).State;
            }

            foreach (var package in Packages)
            {
                var proposed = action == LaunchAction.Uninstall ? RequestState.Absent : RequestState.Present;
                _Plan[package.Key] = _Application.Raise(new PlanPackageBeginEventArgs(package.Key, proposed)).State;
            }

            _Application.Raise(new PlanCompleteEventArgs(0));
        }

        /// <summary>
        /// Takes each planned package to its requested state without installing anything.
        /// </summary>
        public void Apply(IntPtr hwndParent)
        {
            _Application.Raise(new ApplyBeginEventArgs());
            foreach (var planned in _Plan)
            {
                if (!Packages.ContainsKey(planned.Key) || planned.Value == RequestState.None)
                {
                    continue;
                }

                Packages[planned.Key] = planned.Value == RequestState.Present ? PackageState.Present : PackageState.Absent;
                _Application.Raise(new ExecuteProgressEventArgs(planned.Key, 100, 100));
                _Application.Raise(new ExecutePackageCompleteEventArgs(planned.Key, 0, ApplyRestart.None));
            }

            _Application.Raise(new ApplyCompleteEventArgs(0, ApplyRestart.None));
        }

        public void Quit(int exitCode)
        {
            ExitCode = exitCode;
        }

        private sealed class Command : IBootstrapperCommand
        {
            public LaunchAction Action { get; set; }
            public Display Display { get; set; }
            public ResumeType Resume => ResumeType.None;
            public string LayoutDirectory { get; set; }
            public string BootstrapperApplicationDataPath { get; set; }
        }
    }
}
