// Stand-in for DevExpress.Mvvm's ViewModelBase (design-mode flag) and DelegateCommand.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
	public static class ViewModelBase
	{
		/// <summary>True inside a XAML designer, which sets the designer flag's default.</summary>
		public static bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(new DependencyObject());
	}

	/// <summary>
	/// A command without a condition: it can always execute, so CanExecuteChanged never fires
	/// and useCommandManager changes nothing.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action _executeMethod;

		public DelegateCommand(Action executeMethod, bool useCommandManager)
		{
			_executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => true;

		public void Execute(object parameter) => _executeMethod();
	}
}
