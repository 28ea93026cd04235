/*
 * Holds the texts shown in the tooltip for a procedure code: the catalog name, the formatted code
 * and its plain text from the catalog. Every property raises a change notification only when its
 * value actually changes. The constructor fills only the first three, and the remaining properties
 * stay at their defaults until a caller sets them.
 */
using Zalvero.Common.Kataloge;

namespace Zalvero.Common.Wpf
{
	public class ProzedurCodeToolTipViewModel : ViewModelBase
	{
		#region Private Membervariablen

		private string _FormattedCode;
		private string _KatalogName;
		private string _OpsBezeichnung;
		private bool _HatTagesentgelt;
		private string _PeppVersion;
		private string _Tagesentgelt;
		private string _TagesentgeltBezeichnung;
		private int _AnzahlTagesentgelte;
		private decimal _Effektivgewicht;

		#endregion

		public ProzedurCodeToolTipViewModel(IProzedurenKatalog katalog, ProzedurCode prozedur)
		{
			// The catalog name is set before the null check, so it appears even when no procedure
			// is given. katalog itself must not be null.
			KatalogName = katalog.Name;

			// Without a procedure the code and description become empty strings rather than null,
			// so bindings show nothing.
			if (prozedur == null)
			{
				FormattedCode = string.Empty;
				OpsBezeichnung = string.Empty;
				return;
			}

			FormattedCode = prozedur.CodeFormatiert;
			// The description text comes from the catalog, not from the code object.
			OpsBezeichnung = katalog.Klartext(prozedur);
		}

		public string FormattedCode
		{
			get { return _FormattedCode; }
			set
			{
				if (_FormattedCode == value)
					return;
				_FormattedCode = value;
				OnPropertyChanged(nameof(FormattedCode));
			}
		}

		public string KatalogName
		{
			get { return _KatalogName; }
			set
			{
				if (_KatalogName == value)
					return;
				_KatalogName = value;
				OnPropertyChanged(nameof(KatalogName));
			}
		}

		public string OpsBezeichnung
		{
			get { return _OpsBezeichnung; }
			set
			{
				if (_OpsBezeichnung == value)
					return;
				_OpsBezeichnung = value;
				OnPropertyChanged(nameof(OpsBezeichnung));
			}
		}

		public bool HatTagesentgelt
		{
			get { return _HatTagesentgelt; }
			set
			{
				if (_HatTagesentgelt == value)
					return;
				_HatTagesentgelt = value;
				OnPropertyChanged(nameof(HatTagesentgelt));
			}
		}

		public string PeppVersion
		{
			get { return _PeppVersion; }
			set
			{
				if (_PeppVersion == value)
					return;
				_PeppVersion = value;
				OnPropertyChanged(nameof(PeppVersion));
			}
		}

		public string Tagesentgelt
		{
			get { return _Tagesentgelt; }
			set
			{
				if (_Tagesentgelt == value)
					return;
				_Tagesentgelt = value;
				OnPropertyChanged(nameof(Tagesentgelt));
			}
		}

		public string TagesentgeltBezeichnung
		{
			get { return _TagesentgeltBezeichnung; }
			set
			{
				if (_TagesentgeltBezeichnung == value)
					return;
				_TagesentgeltBezeichnung = value;
				OnPropertyChanged(nameof(TagesentgeltBezeichnung));
			}
		}

		public int AnzahlTagesentgelte
		{
			get { return _AnzahlTagesentgelte; }
			set
			{
				if (_AnzahlTagesentgelte == value)
					return;
				_AnzahlTagesentgelte = value;
				OnPropertyChanged(nameof(AnzahlTagesentgelte));
			}
		}

		public decimal Effektivgewicht
		{
			get { return _Effektivgewicht; }
			set
			{
				// Decimal comparison ignores trailing zeros, so 1.50 and 1.5 count as equal and
				// raise no notification.
				if (_Effektivgewicht == value)
					return;
				_Effektivgewicht = value;
				OnPropertyChanged(nameof(Effektivgewicht));
			}
		}
	}
}
