using System.Windows;
using System.Windows.Controls;

namespace Zalvero.CryptoTool
{
    /// <summary>
    /// A PasswordBox cannot be bound: its text is handed to the page as it changes.
    /// </summary>
    public partial class PasswordView : UserControl
    {
        public PasswordView()
        {
            InitializeComponent();
        }

        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((PasswordViewModel)DataContext).Password = password.Password;
        }

        private void RepeatPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((PasswordViewModel)DataContext).RepeatPassword = repeatPassword.Password;
        }
    }
}
