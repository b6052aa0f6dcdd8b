using System.Windows.Controls;

namespace Brarebex.EvdaDor.UI.Controls
{
    /// <summary>
    /// Interaction logic for WaitDonut.xaml
    /// </summary>
    public sealed partial class WaitDonut : UserControl
    {
        public WaitDonut()
        {
            // Builds the visual tree declared in WaitDonut.xaml; there is no other logic here.
            InitializeComponent();
        }
    }

}
