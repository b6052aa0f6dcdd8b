// Plain stand-in for the WiX Burn engine's bootstrapper application API: the application base class with the
// events the engine raises on it, and the engine and command line as the application sees them (see Engine.cs).
using System;
using System.Collections.Generic;

namespace WixToolset.BootstrapperApplicationApi
{
    /// <summary>
    /// The engine as the bootstrapper application calls it.
    /// </summary>
    public interface IEngine
    {
        bool ContainsVariable(string name);
        long GetVariableNumeric(string name);
        string GetVariableString(string name);
        string GetVariableVersion(string name);
        void SetVariableNumeric(string name, long value);
        void SetVariableString(string name, string value, bool formatted);
        void SetLocalSource(string packageOrContainerId, string payloadId, string path);
        void SendEmbeddedProgress(int progressPercentage, int overallPercentage);
        void CloseSplashScreen();
        void Log(LogLevel level, string message);
        void Detect();
        void Plan(LaunchAction action);
        void Apply(IntPtr hwndParent);
        void Quit(int exitCode);
    }

    /// <summary>
    /// The command line the bundle was started with.
    /// </summary>
    public interface IBootstrapperCommand
    {
        LaunchAction Action { get; }
        Display Display { get; }
        ResumeType Resume { get; }
        string LayoutDirectory { get; }
        string BootstrapperApplicationDataPath { get; }
    }

    /// <summary>
    /// The bootstrapper application the engine starts: it receives the engine and the command, the engine's
    /// events, and runs until it quits.
    /// </summary>
    public abstract class BootstrapperApplication
    {
        private readonly Dictionary<Type, Delegate> _Handlers = new Dictionary<Type, Delegate>();

        public IEngine Engine { get; private set; }

        public IBootstrapperCommand Command { get; private set; }

        /// <summary>
        /// Runs the application; it calls <see cref="IEngine.Quit"/> with the bundle's exit code before it returns.
        /// </summary>
        protected internal abstract void Run();

        internal void Connect(IEngine engine, IBootstrapperCommand command)
        {
            Engine = engine;
            Command = command;
        }

        /// <summary>
        /// In WiX the base class raises each event through a protected virtual On method, such as
        /// OnDetectBegin, which a subclass can override; here only subscribed handlers run, and
        /// with none the arguments come back unchanged.
        /// </summary>
        internal T Raise<T>(T args) where T : EventArgs
        {
            (_Handlers.TryGetValue(typeof(T), out var handler) ? (EventHandler<T>)handler : null)?.Invoke(this, args);
            return args;
        }

        private void Add<T>(EventHandler<T> handler) => _Handlers[typeof(T)] = Delegate.Combine(_Handlers.TryGetValue(typeof(T), out var old) ? old : null, handler);

        private void Remove<T>(EventHandler<T> handler) => _Handlers[typeof(T)] = Delegate.Remove(_Handlers.TryGetValue(typeof(T), out var old) ? old : null, handler);

        public event EventHandler<DetectBeginEventArgs> DetectBegin { add => Add(value); remove => Remove(value); }
        public event EventHandler<DetectRelatedBundleEventArgs> DetectRelatedBundle { add => Add(value); remove => Remove(value); }
        public event EventHandler<DetectRelatedMsiPackageEventArgs> DetectRelatedMsiPackage { add => Add(value); remove => Remove(value); }
        public event EventHandler<DetectMsiFeatureEventArgs> DetectMsiFeature { add => Add(value); remove => Remove(value); }
        public event EventHandler<DetectPackageCompleteEventArgs> DetectPackageComplete { add => Add(value); remove => Remove(value); }
        public event EventHandler<DetectCompleteEventArgs> DetectComplete { add => Add(value); remove => Remove(value); }
        public event EventHandler<PlanRelatedBundleEventArgs> PlanRelatedBundle { add => Add(value); remove => Remove(value); }
        public event EventHandler<PlanPackageBeginEventArgs> PlanPackageBegin { add => Add(value); remove => Remove(value); }
        public event EventHandler<PlanMsiPackageEventArgs> PlanMsiPackage { add => Add(value); remove => Remove(value); }
        public event EventHandler<PlanMsiFeatureEventArgs> PlanMsiFeature { add => Add(value); remove => Remove(value); }
        public event EventHandler<PlanCompleteEventArgs> PlanComplete { add => Add(value); remove => Remove(value); }
        public event EventHandler<ApplyBeginEventArgs> ApplyBegin { add => Add(value); remove => Remove(value); }
        public event EventHandler<CacheBeginEventArgs> CacheBegin { add => Add(value); remove => Remove(value); }
        public event EventHandler<CacheAcquireResolvingEventArgs> CacheAcquireResolving { add => Add(value); remove => Remove(value); }
        public event EventHandler<CacheAcquireProgressEventArgs> CacheAcquireProgress { add => Add(value); remove => Remove(value); }
        public event EventHandler<CacheAcquireCompleteEventArgs> CacheAcquireComplete { add => Add(value); remove => Remove(value); }
        public event EventHandler<CacheCompleteEventArgs> CacheComplete { add => Add(value); remove => Remove(value); }
        public event EventHandler<ExecuteProgressEventArgs> ExecuteProgress { add => Add(value); remove => Remove(value); }
        public event EventHandler<ExecutePackageCompleteEventArgs> ExecutePackageComplete { add => Add(value); remove => Remove(value); }
        public event EventHandler<ErrorEventArgs> Error { add => Add(value); remove => Remove(value); }
        public event EventHandler<ApplyCompleteEventArgs> ApplyComplete { add => Add(value); remove => Remove(value); }
    }
}
