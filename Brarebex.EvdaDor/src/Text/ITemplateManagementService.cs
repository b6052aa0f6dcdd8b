using System;
using System.Collections.Generic;
using System.IO;

using Brarebex.IO;

namespace Brarebex.EvdaDor.Text
{
    /// <summary>
    /// Manages Razor templates and per-tenant assets.
    /// </summary>
    public interface ITemplateManagementService
    {
        /// <summary>
        /// Get the names of all the razor templates, that can be used with this model type.
        /// </summary>
        /// <param name="modelType">The model type to get the templates for.</param>
        /// <returns>An Enumerable of template names, that can be used with the given model type.</returns>
        IEnumerable<string> GetRazorTemplates(Type modelType);

        /// <summary>
        /// Adds an asset into storage and returns the readable Stream to a new named asset.
        /// </summary>
        /// <param name="name">Name of the asset to add. Can contain the file extension.</param>
        /// <param name="tenantId">Id of the tenant the asset shall be added for.</param>
        /// <param name="addBehavior">Behavior to decide what to do, when the desired name is already used by another asset.</param>
        /// <returns></returns>
        INamedStream AddAsset(string name, int tenantId, AssetAddBehavior addBehavior);

        /// <summary>
        /// Adds an asset into storage and returns the readable Stream to a new named asset.
        /// </summary>
        /// <param name="name">Name of the asset to add. Can contain the file extension.</param>
        /// <param name="tenantId">Id of the tenant the asset shall be added for.</param>
        /// <param name="addBehavior">Behavior to decide what to do, when the desired name is already used by another asset.</param>
        /// <param name="maxNameLength">The maximum name (file name inclusive path) length of the underlying filesystem.</param>
        /// <returns></returns>
        INamedStream AddAsset(string name, int tenantId, AssetAddBehavior addBehavior, int maxNameLength);

        /// <summary>
        /// Gets the asset with a Stream that is already opened for reading.
        /// </summary>
        /// <param name="name">Name of the asset to get the Stream from.</param>
        /// <param name="tenantId">Id of the tenant the asset belongs to.</param>
        /// <returns>Readable Stream of the asset. Never returns null reference, but throws if asset does not exist.</returns>
        Stream GetAsset(string name, int tenantId);

        /// <summary>
        /// If an asset with the desired name exists, remove it.
        /// </summary>
        /// <param name="name">Name of the asset to remove.</param>
        /// <param name="tenantId">Id of the tenant the asset belongs to.</param>
        void RemoveAssetIfExists(string name, int tenantId);

        /// <summary>
        /// Renames an asset within the given tenant.
        /// </summary>
        void RenameAsset(string oldName, string newName, int tenantId);
    }
}
