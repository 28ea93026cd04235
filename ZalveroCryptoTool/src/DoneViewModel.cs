using DevExpress.Mvvm.POCO;

namespace Zalvero.CryptoTool
{
    /// <summary>
    /// The last page: says where the result was written. Only Finish is left.
    /// </summary>
    public class DoneViewModel : WizardPageBase
    {
        public DoneViewModel()
        {
            CanBack = false;
            CanNext = false;
            CanCancel = false;
            CanFinish = true;
        }

        public WizardViewModel ParentViewModel { get { return this.GetParentViewModel<WizardViewModel>(); } }

        /// <summary>
        /// The zip, or when it was encrypted the ".gpg" file next to it.
        /// </summary>
        public string OutputFileName => ParentViewModel.FileNames.OutputZipFileName + (ParentViewModel.Encrypt ? ".gpg" : string.Empty);
    }
}
