/*
 * Backs the dialog that lists the errors and warnings of a P21ValidationException. Close and
 * Ignore set DialogResult to false or true and close the hosting window through the current-window
 * service. Save asks for a file name and writes every entry as semicolon-separated text, and
 * ShowFileNames chooses which file column is written. The services are looked up on each access,
 * preferring ones registered locally.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using DevExpress.Mvvm;
using Zalvero.Formate.Paragraph21;

namespace Zalvero.Common.Wpf
{
	internal class P21ValidationErrorsViewModel : ViewModelBase
	{
		bool _ShowFileNames;

		public P21ValidationErrorsViewModel(P21ValidationException ex)
		{
			CloseCommand = new DelegateCommand(ExecuteCloseCommand, false);
			IgnoreCommand = new DelegateCommand(ExecuteIgnoreCommand, false);
			SaveCommand = new DelegateCommand(ExecuteSaveCommand, false);
			Exception = ex;
		}

		protected ICurrentWindowService CurrentWindowService => ServiceContainer.GetService<ICurrentWindowService>(ServiceSearchMode.PreferLocal);
		protected ISaveFileDialogService SaveFileDialogService => ServiceContainer.GetService<ISaveFileDialogService>(ServiceSearchMode.PreferLocal);
		protected IMessageBoxService MessageBoxService => ServiceContainer.GetService<IMessageBoxService>(ServiceSearchMode.PreferLocal);

		public bool ShowFileNames
		{
			get => _ShowFileNames;
			set
			{
				if (_ShowFileNames == value)
					return;
				_ShowFileNames = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowFileNames)));
			}
		}

		public P21ValidationException Exception { get; }

		public bool DialogResult { get; private set; }

		public DelegateCommand CloseCommand { get; }
		void ExecuteCloseCommand()
		{
			DialogResult = false;
			CurrentWindowService.Close();
		}

		public DelegateCommand IgnoreCommand { get; }
		void ExecuteIgnoreCommand()
		{
			DialogResult = true;
			CurrentWindowService.Close();
		}

		public DelegateCommand SaveCommand { get; }
		void ExecuteSaveCommand()
		{
			SaveFileDialogService.Filter = "CSV-Dateien (*.csv)|*.csv|Alle Dateien (*.*)|*.*";
			if (SaveFileDialogService.ShowDialog())
			{
				// Failures while opening or writing the file are shown in a warning message box
				// instead of propagating.
				try
				{
					using (var stream = SaveFileDialogService.OpenFile())
					{
						WriteErrorsAndWarnings(stream);
					}
				}
				catch (Exception e)
				{
					MessageBoxService.Show(e.Message, "Fehler", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
				}
			}
		}

		void WriteErrorsAndWarnings(Stream stream)
		{
			// Encoding.Unicode writes UTF-16 little-endian with a byte-order mark.
			using (var writer = new StreamWriter(stream, Encoding.Unicode))
			{
				// Both layouts have seven columns. With ShowFileNames the first column holds
				// Dateiname in quotes, otherwise it holds Datei unquoted. Feldinhalt and
				// Fehlertext are quoted in both layouts.
				if (ShowFileNames)
				{
					writer.WriteLine("Dateiname;Fallnummer;Zeilennummer;Feld;Feldinhalt;Typ;Fehler");
					foreach (var error in Exception.ErrorsAndWarnings)
						writer.WriteLine(@"""{0}"";{1};{2};{3};""{4}"";{5};""{6}""",
							error.Dateiname, error.Fallnummer, error.Zeilennummer, error.Feld, error.Feldinhalt, error.Typ, error.Fehlertext);
				}
				else
				{
					writer.WriteLine("Datei;Fallnummer;Zeilennummer;Feld;Feldinhalt;Typ;Fehler");
					foreach (var error in Exception.ErrorsAndWarnings)
						writer.WriteLine(@"{0};{1};{2};{3};""{4}"";{5};""{6}""",
							error.Datei, error.Fallnummer, error.Zeilennummer, error.Feld, error.Feldinhalt, error.Typ, error.Fehlertext);
				}
			}
		}
	}
}
