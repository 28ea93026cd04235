using DevExpress.Mvvm;

namespace Zalvero.CryptoTool
{
    /// <summary>
    /// A page of the wizard: the buttons it allows, its services and its wizard (the parent view
    /// model), as a DevExpress view model has them. Services not registered for the page itself
    /// are looked up in the wizard's container.
    /// </summary>
    public class WizardPageBase : ISupportServices, ISupportParentViewModel
    {
        public WizardPageBase()
        {
            ServiceContainer = new ServiceContainer(this);
        }

        public bool CanBack { get; set; } = true;

        public bool CanNext { get; set; } = true;

        public bool CanFinish { get; set; }

        public bool CanCancel { get; set; } = true;

        public IServiceContainer ServiceContainer { get; }

        // Explicit, so the pages' own typed ParentViewModel (WizardViewModel) does not hide it.
        object ISupportParentViewModel.ParentViewModel { get; set; }
    }
}
