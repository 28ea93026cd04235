/*
 * Validates that a text value names an existing file and returns FileNotFoundMessage when it does
 * not.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;

namespace Zalvero.Common.Wpf
{
	/// <summary>
	/// WPF ValidationRule: 
	/// <br/>- existiert die als Text angegebene Datei wirklich?
	/// </summary>
	public sealed class FileExistsRule : ValidationRule
	{
		public string FileNotFoundMessage { get; set; } = "Datei nicht vorhanden";

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			string path = value?.ToString();
			// A null or empty value passes, so an empty field is not reported as an error here.
			if (string.IsNullOrEmpty(path))
				return ValidationResult.ValidResult;
			if (!File.Exists(path))
				return new ValidationResult(false, FileNotFoundMessage);
			return ValidationResult.ValidResult;
		}
	}
}
