using System;
using System.Windows;
using System.Windows.Controls;

namespace Zalvero.CryptoTool
{
    public partial class ProcessingView : UserControl
    {
        public ProcessingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page starts its work as soon as it is shown, after the Loaded event is through.
        /// </summary>
        private void ProcessingView_Loaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(((ProcessingViewModel)DataContext).Pseudomize));
        }
    }
}
