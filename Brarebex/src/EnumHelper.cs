/*
 * Finds a localized description for an enum value in the resources of the enum's own assembly. One
 * ResourceManager is cached for each assembly.
 */
namespace Brarebex;

using Brarebex.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;

public static class EnumHelper
{
    private static readonly Dictionary<Assembly, ResourceManager> _ResourceManagerCache = new();

    public static string GetLocalizedDescription(object value)
    {
        if (value == null) { throw new ArgumentNullException(nameof(value)); }

        string resourceName;

        var type = value.GetType();
        var name = Enum.GetName(type, value);

        var field = type.GetField(name);
        var attributes = (LocalizableAttribute[])field.GetCustomAttributes(typeof(LocalizableAttribute), false);

        // A field without the attribute has no description and returns null instead of throwing.
        if (attributes.Length == 0) { return null; }

        resourceName = attributes[0].ResourceName;
        // Without an explicit resource name, the key is built from the type and field names, so
        // Color.Red looks up "Color_Red".
        if (string.IsNullOrEmpty(resourceName)) { resourceName = type.Name + "_" + field.Name; }

        try
        {
            var text = GetResourceManager(type).GetString(resourceName);
            // An empty or missing string for the current culture is reported the same way as a
            // missing resource file.
            if (string.IsNullOrEmpty(text)) { throw new ResourceNotFoundException(resourceName, "Resource not found for current localization."); }

            return text;
        }
        catch (MissingManifestResourceException)
        {
            throw new ResourceNotFoundException(resourceName);
        }
    }

    private static ResourceManager GetResourceManager(Type type)
    {
        var assembly = type.Assembly;

        // Access to the dictionary is serialized by locking on it.
        lock (_ResourceManagerCache)
        {
            if (_ResourceManagerCache.TryGetValue(assembly, out var resourceManager)) { return resourceManager; }

            // The manager is created inside the lock, so each assembly gets only one instance even
            // when calls run at the same time.
            resourceManager = LocalizationBaseNameAttribute.GetResourceManager(assembly);
            _ResourceManagerCache[assembly] = resourceManager;

            return resourceManager;
        }
    }
}
