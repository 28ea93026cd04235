/*
 * Validates the password typed on a wizard page when the user moves forward, and only on success
 * copies it to the parent wizard view model. OnGoForward checks in order that the password is not
 * blank, that it matches the repeated entry, and that IsComplex accepts it. Any failure shows a
 * warning through the message box service and cancels the navigation. IsComplex is a public static
 * rule that other code can reuse.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace Zalvero.CryptoTool
{
    public class PasswordViewModel : WizardPageBase, ISupportWizardNextCommand
    {
        public virtual string Password { get; set; }
        public virtual string RepeatPassword { get; set; }
        public WizardPageBase SimplePage { get; set; }
        public WizardPageBase KomplettPage { get; set; }
        public WizardPageBase KomplettKostenPage { get; set; }
        public WizardViewModel ParentViewModel { get { return this.GetParentViewModel<WizardViewModel>(); } }
        /// <summary>
        /// Forward is always enabled. Validation happens in OnGoForward, which cancels the move
        /// instead.
        /// </summary>
        bool ISupportWizardNextCommand.CanGoForward { get { return true; } }
        void ISupportWizardNextCommand.OnGoForward(CancelEventArgs e)
        {
            // The blank check runs first, so IsComplex is never handed a null string from here.
            if (string.IsNullOrWhiteSpace(Password))
            {
                this.GetService<IMessageBoxService>().ShowMessage("Bitte geben Sie ein Kennwort ein.", "Ungültige Eingabe", MessageButton.OK, MessageIcon.Warning);
                e.Cancel = true;
                return;
            }
            if (Password != RepeatPassword)
            {
                this.GetService<IMessageBoxService>().ShowMessage("Die eingegebenen Kennwörter stimmen nicht überein.", "Ungültige Eingabe", MessageButton.OK, MessageIcon.Warning);
                e.Cancel = true;
                return;
            }
            if (!IsComplex(Password))
            {
                this.GetService<IMessageBoxService>().ShowMessage("Das eingegebene Kennwort entspricht nicht den Anforderungen.", "Ungültige Eingabe", MessageButton.OK, MessageIcon.Warning);
                e.Cancel = true;
                return;
            }
            ParentViewModel.Password = Password;
        }
        /// <summary>
        /// Requires at least 8 characters plus a digit, a lowercase letter, an uppercase letter and
        /// a special character. "Abcdefg1" fails for lack of the last one, while "Abcdefg1!"
        /// passes. Callers must pass a non-null string.
        /// </summary>
        public static bool IsComplex(string password)
        {
            if (password.Length < 8)
            {
                return false;
            }
            return ContainsNumber(password) && ContainsLowercase(password) && ContainsUppercase(password) && ContainsSpecialCharacter(password);
        }
        private static bool ContainsNumber(string password)
        {
            return password.Any(c => char.IsDigit(c));
        }
        private static bool ContainsLowercase(string password)
        {
            return password.Any(c => char.IsLower(c));
        }
        private static bool ContainsUppercase(string password)
        {
            return password.Any(c => char.IsUpper(c));
        }
        private static bool ContainsSpecialCharacter(string password)
        {
            // Any character that is not a letter or digit counts, including spaces and
            // punctuation.
            return password.Any(c => !char.IsLetterOrDigit(c));
        }
    }
}
