/*
 * Code-behind of the main window, a DevExpress ThemedWindow; it does nothing but load its XAML.
 */
using DevExpress.Xpf.Core;

namespace Zalvero.CryptoTool
{
    public partial class MainWindow : ThemedWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
