using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Maps a gateway role property to a metadata property of the archive.
    /// </summary>
    public sealed class PropertyMapping
    {
        [JsonConstructor]
        public PropertyMapping(string gatewayRoleProperty, string archiveProperty)
        {
            GatewayRoleProperty = gatewayRoleProperty;
            ArchiveProperty = archiveProperty;
        }

        public string GatewayRoleProperty { get; }

        public string ArchiveProperty { get; }
    }
}
