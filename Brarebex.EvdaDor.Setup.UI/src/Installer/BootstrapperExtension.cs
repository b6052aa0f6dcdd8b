/*
 * Reports expert mode from two numeric bundle variables, "EDI@Energy" and "Expert": a non-zero
 * value in either turns it on, while a missing or zero variable leaves it off.
 */
using System.Windows;
using System.Windows.Controls;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public static class BootstrapperExtension
    {
        public static bool IsExpertModeEnabled(this IBootstrapper bootstrapper)
        {
            if (bootstrapper.TryGetNumericValue("EDI@Energy", out long edi) && edi != 0)
                return true;

            if (bootstrapper.TryGetNumericValue("Expert", out long expertMode) && expertMode != 0)
                return true;

            return false;
        }
    }
}
