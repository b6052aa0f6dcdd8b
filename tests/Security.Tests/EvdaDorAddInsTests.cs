/*
 * Checks that AddInModuleDescription, after Unity's BuildUp, activates its implementation type
 * with the given configuration instance. It also exposes the title, interface and configuration
 * types, the tenant predicate, and the MailDirections read from the implementation's attribute,
 * with MailDirections.All when the attribute is absent.
 */
using Brarebex.Configuration;
using Brarebex.EvdaDor.Addins;
using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.ProxySystem;
using Unity;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorAddInsTests
    {
        public sealed class GreeterConfiguration : SerializableConfigurationElement
        {
            public override string ConfigurationElementName => "greeter";
        }

        public interface IGreeter
        {
        }

        /// <summary>
        /// These flags become the description's MailDirections. UntaggedGreeter below has no
        /// attribute and gets All.
        /// </summary>
        [MailDirections(MailDirections.Inbound | MailDirections.Internal)]
        public sealed class Greeter : IGreeter
        {
            public Greeter(GreeterConfiguration configuration) => Configuration = configuration;

            public GreeterConfiguration Configuration { get; }
        }

        public sealed class UntaggedGreeter : IGreeter
        {
            public UntaggedGreeter(GreeterConfiguration configuration)
            {
            }
        }

        /// <summary>
        /// An empty IAddIn, used only as the module instance the description takes.
        /// </summary>
        private sealed class Module : IAddIn
        {
        }

        [Fact]
        public void AddInIsActivatedThroughUnityWithItsConfigurationAndDirections()
        {
            var container = new UnityContainer();
            // The tenant predicate enables tenant 1 only, and the title comes from the delegate,
            // so IsEnabled and Title below reflect these arguments.
            var description = container.BuildUp(new AddInModuleDescription<GreeterConfiguration, Greeter, IGreeter>("greeter", () => "Greeter", new Module(), tenant => tenant == 1));
            var configuration = new GreeterConfiguration();

            var greeter = Assert.IsType<Greeter>(description.Activate(configuration));
            Assert.Same(configuration, greeter.Configuration);
            Assert.Equal(MailDirections.Inbound | MailDirections.Internal, description.MailDirections);
            // IsDirectionMatching is true when the requested direction is among the flags:
            // Internal is, Outbound is not.
            Assert.True(description.MailDirections.IsDirectionMatching(MailDirections.Internal));
            Assert.False(description.MailDirections.IsDirectionMatching(MailDirections.Outbound));
            Assert.Equal((typeof(IGreeter), typeof(GreeterConfiguration), "Greeter"), (description.PublishedInterface, description.ConfigurationType, description.Title));
            Assert.True(description.IsEnabled(1));
            Assert.False(description.IsEnabled(2));

            var untagged = container.BuildUp(new AddInModuleDescription<GreeterConfiguration, UntaggedGreeter, IGreeter>("untagged", () => "Untagged", new Module(), _ => true));
            Assert.IsType<UntaggedGreeter>(untagged.Activate(configuration));
            Assert.Equal(MailDirections.All, untagged.MailDirections);
        }
    }
}
