/*
 * Code-behind of a WPF user control; it does nothing but load its XAML.
 */
using System.Windows.Controls;

namespace Zalvero.CryptoTool
{
    public partial class FileNamesPageView : UserControl
    {
        public FileNamesPageView()
        {
            InitializeComponent();
        }
    }
}
