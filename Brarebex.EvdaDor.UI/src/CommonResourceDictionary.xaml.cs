/*
 * Code-behind for a resource dictionary whose constructor loads its markup through
 * InitializeComponent.
 */
using System.Windows;

namespace Brarebex.EvdaDor.UI
{
    public partial class CommonResourceDictionary : ResourceDictionary
    {
        public CommonResourceDictionary()
        {
            InitializeComponent();
        }
    }
}
