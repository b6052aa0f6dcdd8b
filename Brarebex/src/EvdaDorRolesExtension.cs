namespace Brarebex;

using System;
using System.IO;

public static class EvdaDorRolesExtension
{
    /// <summary>
    /// A role is installed on this machine when its configuration file, e.g. "Intranet Role.config"
    /// as setup writes it, stands in the folder of this program's own configuration file.
    /// </summary>
    public static bool IsRoleInstalled(this EvdaDorRoles role)
    {
        var configurationFile = AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE") as string;
        var folder = configurationFile != null ? Path.GetDirectoryName(configurationFile) : AppContext.BaseDirectory;

        return File.Exists(Path.Combine(folder, role + " Role.config"));
    }
}
