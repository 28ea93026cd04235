/*
 * Wizard page that runs the pseudomize task list against the parent wizard's state. On success it
 * advances; on failure it logs the exception, shows its message and steps back.
 */
using System;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using Zalvero.Common.Wpf;

namespace Zalvero.CryptoTool
{
    public class ProcessingViewModel : WizardPageBase
    {
        public ProcessingViewModel()
        {
            // All navigation buttons are disabled, so the user cannot leave the page while
            // processing runs.
            CanBack = false;
            CanFinish = false;
            CanCancel = false;
            CanNext = false;
        }
        public WizardViewModel ParentViewModel { get { return this.GetParentViewModel<WizardViewModel>(); } }

        [Command(Name = "PseudomizeCommand")]
        public void Pseudomize()
        {
            var msgSvc = this.GetService<IMessageBoxService>();

            try
            {
                // The task list is disposed before the wizard moves forward, and also when
                // execution throws.
                using (var taskList = new PseudomizeTaskList(ParentViewModel))
                {
                    this.GetService<ITaskListService>().Execute(taskList);
                }
                this.GetService<IWizardService>().GoForward();
            }
            catch (Exception exc)
            {
                App.ErrorLog.LogError(exc);
                msgSvc.ShowMessage("Fehler: " + exc.Message, "Fehler", MessageButton.OK, MessageIcon.Warning);
                this.GetService<IWizardService>().GoBack();
            }
        }
    }
}
