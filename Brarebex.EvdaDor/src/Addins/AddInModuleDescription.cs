using System;
using System.Collections.Concurrent;

using Brarebex.Configuration;
using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.ProxySystem;

using Unity;
using Unity.Injection;
using Unity.Resolution;

namespace Brarebex.EvdaDor.Addins
{
    /// <summary>
    /// Contains all needed information to activate an add-in module.
    /// </summary>
    public class AddInModuleDescription<TConfig, TInstance, TInterface> : IAddInModuleDescription
        where TConfig : SerializableConfigurationElement, new()
        where TInstance : TInterface
    {
        /// <summary>
        /// This title provider is called on every read of Title, so the title is never cached.
        /// </summary>
        private readonly Func<string> _TitleProvider;
        private readonly Func<int, bool> _IsEnabledPredicate;

        private IUnityContainer _UnityContainer;

        /// <summary>
        /// The cache is static and keyed by instance type, so it is shared by every description of
        /// the same add-in type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, MailDirections> _MailDirectionsCache
            = new ConcurrentDictionary<Type, MailDirections>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInModuleDescription{TConfig,TInstance,TInterface}"/> class.
        /// </summary>
        /// <param name="id">
        /// The ID of the add-in.
        /// </param>
        /// <param name="titleProvider">
        /// The delegate that explicitly provides the title of this add-in.
        /// </param>
        /// <param name="addIn">
        /// The add-in instance.
        /// </param>
        /// <param name="isEnabledPredicate">
        /// The predicate function if this add-in is enabled.
        /// </param>
        public AddInModuleDescription(string id, Func<string> titleProvider, IAddIn addIn, Func<int, bool> isEnabledPredicate)
        {
            // isEnabledPredicate is stored before it is checked for null; when null, the
            // constructor throws and the instance is never used. addIn is only checked for null
            // and is not kept.
            _TitleProvider = titleProvider ?? throw new ArgumentNullException(nameof(titleProvider));
            _IsEnabledPredicate = isEnabledPredicate;
            if (addIn == null)
            {
                throw new ArgumentNullException(nameof(addIn));
            }
            if (isEnabledPredicate == null)
            {
                throw new ArgumentNullException(nameof(isEnabledPredicate));
            }

            // id is not checked, so it may be null.
            Id = id;
        }

        /// <summary>
        /// Gets the <see cref="MailDirections"/> of the underlying add-in that the current add-in applies to.
        /// </summary>
        public MailDirections MailDirections { get; private set; }

        /// <summary>
        /// Determines if the underlying add-in is enabled for a spcfic configuration tenant.
        /// </summary>
        /// <param name="tenantId">
        /// The configuration tenant to check.
        /// </param>
        /// <returns>
        /// A value indicating whether this add-in is enabled in the given configuration 
        /// tenant.
        /// </returns>
        public bool IsEnabled(int tenantId)
        {
            return _IsEnabledPredicate(tenantId);
        }

        /// <summary>
        /// Gets the type of the add-in published by this addin instance.
        /// </summary>
        public Type PublishedInterface => typeof(TInterface);

        /// <summary>
        /// Initializes the add-in description by calling any static initializer.
        /// </summary>
        public void Initialize()
        {
            // The first call for a type reads MailDirectionsAttribute; later calls keep the cached
            // value, so a changed attribute is only seen after a process restart.
            MailDirections = _MailDirectionsCache.AddOrUpdate(typeof(TInstance),
                addValueFactory: MailDirectionsAttribute.Get,
                updateValueFactory: (_, mailDirections) => mailDirections);
        }

        /// <summary>
        /// Gets the plugins config element type.
        /// </summary>
        public Type ConfigurationType => typeof(TConfig);

        /// <summary>
        /// Activates the add-in described by this instance. 
        /// The add-in must implement <see cref="IAddIn{TConfig}"/>.
        /// </summary>
        /// <param name="configuration">
        /// The configuration to activate the add-in with.
        /// </param>
        /// <returns>
        /// The newly activated instance.
        /// </returns>
        public object Activate(SerializableConfigurationElement configuration)
        {
            // Activate calls Initialize every time, so MailDirections is set even if Initialize
            // was never called separately.
            Initialize();

            // Unity's InjectionMethod must have supplied the container first, or this throws a
            // NullReferenceException. The override passes the given configuration wherever TConfig
            // is needed, so an element of the wrong type fails inside Unity.
            return _UnityContainer.Resolve<TInstance>(new DependencyOverride<TConfig>(configuration));
        }

        /// <summary>
        /// Gets the ID of the add-in.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the title of the add-in.
        /// </summary>
        public string Title => _TitleProvider();

        /// <summary>
        /// Initializes the add-in description with the Unity container.
        /// </summary>
        [InjectionMethod]
        public void Initialize(IUnityContainer unityContainer)
        {
            // Unity calls this overload while building the description; Activate relies on it.
            _UnityContainer = unityContainer ?? throw new ArgumentNullException(nameof(unityContainer));
        }
    }
}
