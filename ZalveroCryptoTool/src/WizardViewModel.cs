using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;

namespace Zalvero.CryptoTool
{
    /// <summary>
    /// The wizard of the main window: its pages in order (password, files, processing, done), the
    /// page shown, and what the pages hand on to the export. It is the pages' parent view model,
    /// so they reach it and the services attached to the main window through it, and it is their
    /// IWizardService.
    /// </summary>
    public class WizardViewModel : ISupportServices, IWizardService, INotifyPropertyChanged
    {
        private readonly List<WizardPageBase> _pages;
        private int _index;

        public WizardViewModel()
        {
            ServiceContainer = new ServiceContainer(this);
            ServiceContainer.RegisterService(this);

            _pages = new List<WizardPageBase>
            {
                new PasswordViewModel(),
                // The mapping file is offered unless App.config switches it off.
                new FileNamesPageViewModel { AllowMapping = bool.Parse(ConfigurationManager.AppSettings["AllowMapping"] ?? bool.TrueString) },
                new ProcessingViewModel(),
                new DoneViewModel()
            };
            foreach (ISupportParentViewModel page in _pages)
                page.ParentViewModel = this;

            BackCommand = new DelegateCommand(() => GoBack(), false);
            NextCommand = new DelegateCommand(Next, false);
            CloseCommand = new DelegateCommand(() => this.GetService<ICurrentWindowService>().Close(), false);
        }

        public string Password { get; set; }

        public KomplettKostenFileNames FileNames { get; set; }

        public bool Encrypt { get; set; }

        public PgpKey PgpKey { get; set; }

        public bool MitDrg { get; set; }

        public bool MitPsy { get; set; }

        public bool MitPia { get; set; }

        public IServiceContainer ServiceContainer { get; }

        public WizardPageBase CurrentPage => _pages[_index];

        public bool CanBack => _index > 0 && CurrentPage.CanBack;

        /// <summary>
        /// A page that checks its input on Next decides through CanGoForward.
        /// </summary>
        public bool CanNext => CurrentPage is ISupportWizardNextCommand page ? page.CanGoForward : CurrentPage.CanNext;

        public bool CanCancel => CurrentPage.CanCancel;

        public bool CanFinish => CurrentPage.CanFinish;

        public DelegateCommand BackCommand { get; }

        public DelegateCommand NextCommand { get; }

        /// <summary>
        /// Cancel and Finish: closes the main window.
        /// </summary>
        public DelegateCommand CloseCommand { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Moves on unless the page's OnGoForward cancels.
        /// </summary>
        private void Next()
        {
            if (CurrentPage is ISupportWizardNextCommand page)
            {
                var e = new CancelEventArgs();
                page.OnGoForward(e);
                if (e.Cancel)
                    return;
            }
            GoForward();
        }

        public void GoForward(object param = null)
        {
            Show(_index + 1);
        }

        public void GoBack(object param = null)
        {
            Show(_index - 1);
        }

        private void Show(int index)
        {
            _index = index;
            // An empty name: the page and all buttons have changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
