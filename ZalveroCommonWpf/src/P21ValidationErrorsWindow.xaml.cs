using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Zalvero.Formate.Paragraph21;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// Zeigt die Fehler und Warnungen einer §21-Prüfung. ShowDialog() gibt true zurück, wenn der
	/// Benutzer sie ignoriert.
	/// </summary>
	public partial class P21ValidationErrorsWindow : Window
	{
		private readonly P21ValidationErrorsViewModel viewModel;

		public P21ValidationErrorsWindow(P21ValidationException ex, bool showFileNames)
		{
			InitializeComponent();
			viewModel = new P21ValidationErrorsViewModel(ex) { ShowFileNames = showFileNames };
			// Wie in der CSV-Datei: mit Dateinamen der Name, sonst die Datei.
			dateiColumn.Binding = new Binding(showFileNames ? nameof(P21ValidationError.Dateiname) : nameof(P21ValidationError.Datei));
			DataContext = viewModel;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Die Wahl des Benutzers (Ignorieren = true) wird zum Ergebnis von ShowDialog().
			DialogResult = viewModel.DialogResult;
			base.OnClosing(e);
		}
	}
}
