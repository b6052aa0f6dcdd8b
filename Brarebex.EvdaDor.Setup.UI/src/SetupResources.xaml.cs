/*
 * Code-behind for the setup's shared WPF resource dictionary.
 */
using System.Windows;

namespace Brarebex.EvdaDor.Setup.UI
{
    public partial class SetupResources : ResourceDictionary
    {
        public SetupResources()
        {
        }
    }
}
