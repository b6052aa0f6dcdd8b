/*
 * Code-behind for a theme resource dictionary; its constructor does no work.
 */
using System.Windows;

namespace Brarebex.EvdaDor.UI.Themes
{
    public partial class Generic : ResourceDictionary
    {
        public Generic()
        {
        }
    }
}
