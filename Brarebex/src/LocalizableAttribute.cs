namespace Brarebex;

using System;
using System.Reflection;
using System.Resources;

/// <summary>
/// Marks text that is translated; EnumHelper reads the text of an enum member under ResourceName,
/// or "TypeName_MemberName" without one.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public sealed class LocalizableAttribute : Attribute
{
    public LocalizableAttribute(bool isLocalizable)
    {
        IsLocalizable = isLocalizable;
    }

    public bool IsLocalizable { get; }

    public string ResourceName { get; set; }
}

/// <summary>
/// Names the resources of an assembly that hold its localized texts.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
public sealed class LocalizationBaseNameAttribute : Attribute
{
    public LocalizationBaseNameAttribute(string baseName)
    {
        BaseName = baseName;
    }

    public string BaseName { get; }

    /// <summary>
    /// The resources the assembly's attribute names, else "AssemblyName.Properties.Resources".
    /// </summary>
    public static ResourceManager GetResourceManager(Assembly assembly)
    {
        if (assembly == null) { throw new ArgumentNullException(nameof(assembly)); }

        var baseName = assembly.GetCustomAttribute<LocalizationBaseNameAttribute>()?.BaseName ?? assembly.GetName().Name + ".Properties.Resources";

        return new ResourceManager(baseName, assembly);
    }
}

public class ResourceNotFoundException : Exception
{
    public ResourceNotFoundException(string resourceName)
        : this(resourceName, $"The resource {resourceName} was not found.")
    {
    }

    public ResourceNotFoundException(string resourceName, string message)
        : base(message)
    {
        ResourceName = resourceName;
    }

    public string ResourceName { get; }
}
