using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// WPF ValidationRule für Datei-Eingaben:
	/// <br/> - Fehler, wenn keine Datei angegeben ist
	/// <br/> - Fehler, wenn eine vorhandene Datei angegeben ist
	/// </summary>
	public sealed class FileDoesNotExistRule : ValidationRule
	{
		public string FileNameEmptyMessage { get; set; } = "Geben Sie einen Dateinamen ein.";

		public string FileExistsMessage { get; set; } = "Datei existiert bereits";

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			// Empty input is checked before existence. A path to an existing file fails. A missing
			// or malformed path passes, because File.Exists returns false for it.
			string path = value?.ToString();
			if (string.IsNullOrEmpty(path))
				return new ValidationResult(false, FileNameEmptyMessage);
			if (File.Exists(path))
				return new ValidationResult(false, FileExistsMessage);
			return ValidationResult.ValidResult;
		}
	}
}
