/*
 * Holds a cost matrix keyed by pairs of cost centre group and cost type group, with a nullable
 * cost value, an origin and a case count per module. Two structs define the valid group numbers
 * and codes, and a converter turns origin attribute text into a Kostenherkunft.
 * PeppKostenmodul.Kostenmodule builds the module list from the two group lists, and
 * PeppKostenmatrix uses that list for its bulk setters, divisions and sums, so editing a
 * valid-values list changes the matrix shape. The three dictionaries are filled independently.
 * DurchFallzahlTeilen needs a case count for every module that has a value. The matrix and struct
 * types carry the Obsolete error flag, so new code referencing them does not compile.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Kostenprojekt {

	[Obsolete("Use KostenmatrixReloaded", true)]
	public class PeppKostenmatrix : IPeppKostenmatrix {
		/// <summary>
		/// A module missing from this dictionary and one stored with null both read back as null
		/// through the indexer.
		/// </summary>
		private readonly Dictionary<PeppKostenmodul, decimal?> _values;
		/// <summary>
		/// Missing entries read as Kostenherkunft.Unbekannt through GetHerkunft.
		/// </summary>
		private readonly Dictionary<PeppKostenmodul, Kostenherkunft> _herkunft;
		/// <summary>
		/// Per-module case counts, kept apart from the Fallzahl property: SetFallzahl fills only
		/// this dictionary, and DurchFallzahlTeilen reads only from it.
		/// </summary>
		private readonly Dictionary<PeppKostenmodul, int?> _fallzahl;

		public PeppKostenmatrix() {
			_values = new Dictionary<PeppKostenmodul, decimal?>();
			_herkunft = new Dictionary<PeppKostenmodul, Kostenherkunft>();
			_fallzahl = new Dictionary<PeppKostenmodul, int?>();
		}
		/// <summary>
		/// Anzahl der vollstationären Fälle. Zwar nicht direkt zur Kostenmatrix gehörend, aber
		/// trotzdem hier gespeichert.
		/// </summary>
		public int Fallzahl {
			get;
			set;
		}
        /// <summary>
        /// Summe der VWD in Tagen, die im Jahr von allen vollstationären Fällen belegt wurden.
        /// </summary>
        public int SummeVWD { get; set; }
		/// <summary>
		/// True when no module has been set or every stored value is null; a matrix with origins or
		/// case counts but no values still counts as empty.
		/// </summary>
		public bool IsEmpty {
			get {
				if (_values.Count == 0) return true;
				return _values.All(x => x.Value == null);
			}
		}
		public decimal? this[PeppKostenmodul modul] {
			get {
				decimal? decVal;
				if (_values.TryGetValue(modul, out decVal)) {
					return decVal;
				}
				else {
					return null;
				}
			}
			// ValueChanged fires when a new key is added, even with a null value, or when an
			// existing value really changes; writing the same value again, including null over
			// null, raises nothing.
			set {
				decimal? oldValue;
				if (_values.TryGetValue(modul, out oldValue)) {
					if (oldValue != value) {
						_values[modul] = value;
						OnValueChanged(EventArgs.Empty);
					}
				}
				else {
					_values.Add(modul, value);
					OnValueChanged(EventArgs.Empty);
				}
			}
		}
		public event EventHandler ValueChanged;
		/// <summary>
		/// Handlers run synchronously inside the indexer setter, after the dictionary has been
		/// updated, so they already see the new value.
		/// </summary>
		protected virtual void OnValueChanged(EventArgs e) {
			if (ValueChanged != null) ValueChanged(this, e);
		}
		public Kostenherkunft GetHerkunft(PeppKostenmodul modul) {
			if (_herkunft.ContainsKey(modul))
				return _herkunft[modul];
			return Kostenherkunft.Unbekannt;
		}
		/// <summary>
		/// Overwrites the origin of every module from Kostenmodule, which with the listed groups is
		/// 12 × 15 = 180 pairs, including modules that hold no value.
		/// </summary>
		public void SetHerkunft(Kostenherkunft value) {
			foreach (PeppKostenmodul modul in PeppKostenmodul.Kostenmodule())
				SetHerkunft(modul, value);
		}
		public void SetHerkunft(PeppKostenmodul modul, Kostenherkunft value) {
			if (_herkunft.ContainsKey(modul))
				_herkunft[modul] = value;
			else _herkunft.Add(modul, value);
		}
		public int? GetFallzahl(PeppKostenmodul modul) {
			if (_fallzahl.ContainsKey(modul))
				return _fallzahl[modul];
			return null;
		}
		/// <summary>
		/// Gives every module the same count; the Fallzahl property stays unchanged, so callers who
		/// need both must set both.
		/// </summary>
		public void SetFallzahl(int value) {
			foreach (PeppKostenmodul modul in PeppKostenmodul.Kostenmodule())
				SetFallzahl(modul, value);
		}
		public void SetFallzahl(PeppKostenmodul modul, int value) {
			if (_fallzahl.ContainsKey(modul))
				_fallzahl[modul] = value;
			else _fallzahl.Add(modul, value);
		}
		/// <summary>
		/// Builds a new matrix holding value divided by case count for each module that has a
		/// value, and copies that module's origin. Modules without a value stay absent, and
		/// Fallzahl, SummeVWD and the per-module counts are not carried over. If any module with a
		/// value has no count, the method throws and the partly filled result is dropped. The
		/// division itself, including a count of 0, is left to MathHelper.QuotientExt.
		/// </summary>
		public IPeppKostenmatrix DurchFallzahlTeilen() {
			var result = new PeppKostenmatrix();
			foreach (PeppKostenmodul modul in PeppKostenmodul.Kostenmodule()) {
				if (this[modul].HasValue) {
					int? fallzahl = this.GetFallzahl(modul);
					if (!fallzahl.HasValue)
						throw new InvalidOperationException(string.Format("Modul {0} hat Kostenwert, aber keine Fallzahl", modul));
					result[modul] = Zalvero.Common.MathHelper.QuotientExt(this[modul].Value, fallzahl.Value);
					// Each module in the result keeps the origin recorded for that module.
					result.SetHerkunft(modul, this.GetHerkunft(modul));
				}
			}
			return result;
		}
		/// <summary>
		/// Works like DurchFallzahlTeilen but uses the single divisor v for every module, so no
		/// case counts are needed and a missing count raises nothing here.
		/// </summary>
		public IPeppKostenmatrix Teilen(int v) {
			var result = new PeppKostenmatrix();
			foreach (PeppKostenmodul modul in PeppKostenmodul.Kostenmodule()) {
				if (this[modul].HasValue) {
					result[modul] = Zalvero.Common.MathHelper.QuotientExt(this[modul].Value, v);
					result.SetHerkunft(modul, this.GetHerkunft(modul));
				}
			}
			return result;
		}
		/// <summary>
		/// Adds the values of all modules in the given column group and counts null or unset values
		/// as 0; a matrix with no values gives 0.
		/// </summary>
		public decimal SummeKostenartenGruppe(PeppKostenartenGruppe kostenartenGruppe) {
			decimal value = 0;
			foreach (PeppKostenmodul modul in this.Module()) {
				if (modul.KostenartenGruppe == kostenartenGruppe) {
					value += this[modul].GetValueOrDefault(0);
				}
			}
			return value;
		}
		/// <summary>
		/// The row counterpart of SummeKostenartenGruppe. The == compares numbers through the
		/// Kostenstellengruppe getter, so passing a default instance throws.
		/// </summary>
		public decimal SummeKostenstellenGruppe(PeppKostenstellenGruppe kostenstellenGruppe) {
			decimal value = 0;
			foreach (PeppKostenmodul modul in this.Module()) {
				if (modul.KostenstellenGruppe == kostenstellenGruppe) {
					value += this[modul].GetValueOrDefault(0);
				}
			}
			return value;
		}
		/// <summary>
		/// Module lists every valid pair once, so this total equals the sum of
		/// SummeKostenartenGruppe over all column groups, and likewise over all row groups.
		/// </summary>
		public decimal Summe() {
			decimal value = 0;
			foreach (PeppKostenmodul modul in this.Module()) {
				value += this[modul].GetValueOrDefault(0);
			}
			return value;
		}
		public IEnumerable<PeppKostenmodul> Module() {
			return PeppKostenmodul.Kostenmodule();
		}
	}

	/// <summary>
	/// Kostenartengruppen (Spalten in Kostenmatrix)
	/// </summary>
	[Obsolete("Use KostenmatrixReloaded", true)]
	public struct PeppKostenartenGruppe : IEquatable<PeppKostenartenGruppe> {
		/// <summary>
		/// Throws ArgumentException for any code outside the twelve listed; the match is exact and
		/// case-sensitive, so "3A" is rejected.
		/// </summary>
		public PeppKostenartenGruppe(string kostenartenGruppe) {
			ValidateArgument(kostenartenGruppe);
			this.Kostenartengruppe = kostenartenGruppe;
		}
		public string Kostenartengruppe { get; }
		/// <summary>
		/// Only instances built through the constructor hold a listed code; a default struct has a
		/// null code and ends in the throwing default branch.
		/// </summary>
		public string Name {
			get {
				switch (Kostenartengruppe) {
				case "1": return "Personalkosten des ärztlichen Dienstes";
				case "2": return "Personalkosten des Pflegedienstes";
				case "3": return "Personalkosten des med.-techn. Dienstes und des Funktionsdienstes";
				case "3a": return "Personalkosten Psychologen";
				case "3b": return "Personalkosten Sozialarbeiter, Sozial-/Heilpädagogen";
				case "3c": return "Personalkosten Spezialtherapeuten";
				case "4a": return "Sachkosten für Arzneimittel";
				case "4b": return "Einzelkosten für Arzneimittel";
				case "6a": return "Sachkosten medizinischer Bedarf";
				case "6b": return "Einzelkosten medizinischer Bedarf";
				case "7": return "Personal- und Sachkosten der medizinischen Infrastruktur";
				case "8": return "Personal- und Sachkosten der nicht-medizinischen Infrastruktur";
				default: throw new InvalidOperationException(Zalvero.Common.ExceptionMessages.ShouldntGetHere);
				}
			}
		}
		public string ShortName {
			get {
				switch (Kostenartengruppe) {
				case "1": return "ÄD";
				case "2": return "PD";
				case "3": return "MTD / FD";
				case "3a": return "Psychologen";
				case "3b": return "Sozialarbeiter";
				case "3c": return "Spezialtherapeuten";
				case "4a": return "Arzneimittel";
				case "4b": return "Arzneimittel Einzelk.";
				case "6a": return "Med. Bedarf";
				case "6b": return "Med. Bedarf Einzelk.";
				case "7": return "Med. Infrastruktur";
				case "8": return "Nicht-med. Infrastruktur";
				default: throw new InvalidOperationException(Zalvero.Common.ExceptionMessages.ShouldntGetHere);
				}
			}
		}

		/// <summary>
		/// This is the column list and order that Kostenartengruppen, CreateDictionary and, through
		/// them, the module list follow.
		/// </summary>
		static IEnumerable<string> GültigeKostenarten() {
			return new[] { "1", "2", "3", "3a", "3b", "3c", "4a", "4b", "6a", "6b", "7", "8" };
		}

		/// <summary>
		/// For example code "4b" gives "4b Arzneimittel Einzelk."; on a default instance ShortName
		/// throws.
		/// </summary>
		public override string ToString() {
			return this.Kostenartengruppe + " " + this.ShortName;
		}

		public static bool IsValid(string kostenartengruppe) {
			return GültigeKostenarten().Contains(kostenartengruppe);
		}
		public static void ValidateArgument(string kostenartengruppe) {
			if (!IsValid(kostenartengruppe)) throw new ArgumentException("kostenartengruppe");
		}

		public static IEnumerable<PeppKostenartenGruppe> Kostenartengruppen() {
			foreach (string x in GültigeKostenarten()) {
				yield return new PeppKostenartenGruppe(x);
			}
		}

		/// <summary>
		/// Adds one entry per valid group, each with its own new T, so with a reference type T no
		/// two entries share an instance.
		/// </summary>
		public static Dictionary<PeppKostenartenGruppe, T> CreateDictionary<T>() where T : new() {
			var dct = new Dictionary<PeppKostenartenGruppe, T>();
			foreach (PeppKostenartenGruppe modul in Kostenartengruppen()) {
				dct.Add(modul, new T());
			}
			return dct;
		}
		#region IEquatable<PeppKostenartenGruppe>-Members und Equals-/==-Behandlung
		/// <summary>
		/// Equality depends on the code string alone; two default instances compare equal because
		/// both codes are null.
		/// </summary>
		public bool Equals(PeppKostenartenGruppe other) {
			return (this.Kostenartengruppe == other.Kostenartengruppe);
		}
		public override bool Equals(object obj) {
			if (obj == null) return false;
			if (obj is PeppKostenartenGruppe) {
				PeppKostenartenGruppe value = (PeppKostenartenGruppe)obj;
				return (this.Kostenartengruppe == value.Kostenartengruppe);
			}
			return false;
		}
		public override int GetHashCode() {
			return this.Kostenartengruppe.GetHashCode();
		}

		public static bool operator ==(PeppKostenartenGruppe lhs, PeppKostenartenGruppe rhs) {
			return (lhs.Kostenartengruppe == rhs.Kostenartengruppe);
		}
		public static bool operator !=(PeppKostenartenGruppe lhs, PeppKostenartenGruppe rhs) {
			return (lhs.Kostenartengruppe != rhs.Kostenartengruppe);
		}

		#endregion
	}

	/// <summary>
	/// Kostenstellen (Zeilen in Kostenmatrix)
	/// </summary>
	[Obsolete("Use KostenmatrixReloaded", true)]
	public struct PeppKostenmodul : IEquatable<PeppKostenmodul>, IComparable<PeppKostenmodul> {

		/// <summary>
		/// GültigeKombination accepts every pair, so any two groups that passed their own
		/// validation form a module.
		/// </summary>
		public PeppKostenmodul(PeppKostenstellenGruppe kostenstellenGruppe, PeppKostenartenGruppe kostenartenGruppe) {
			if (!GültigeKombination(kostenstellenGruppe, kostenartenGruppe)) throw new ArgumentException("Ungültige Kombination von Kostenstelle/Kostenart");
			this.KostenartenGruppe = kostenartenGruppe;
			this.KostenstellenGruppe = kostenstellenGruppe;
		}
		public PeppKostenartenGruppe KostenartenGruppe { get; }
		public PeppKostenstellenGruppe KostenstellenGruppe { get; }

		/// <summary>
		/// Row first, then column: group 21 with code "3a" gives "21.3a", the same format TryParse
		/// reads.
		/// </summary>
		public override string ToString() {
			return string.Format("{0}.{1}", this.KostenstellenGruppe.Kostenstellengruppe, this.KostenartenGruppe.Kostenartengruppe);
		}

		/// <summary>
		/// Accepts exactly one dot, with a known row number before it and a known column code after
		/// it. Traced: "21.3a" succeeds; "2.1" fails because 2 is not a valid row; "21.3a.x" fails
		/// on the part count; "21.3A" fails because codes are case-sensitive. On every failure
		/// result is left at default.
		/// </summary>
		public static bool TryParse(string s, out PeppKostenmodul result) {
			result = default(PeppKostenmodul);
			if (s == null) return false;
			string[] parts = s.Split('.');
			if (parts == null) return false;
			if (parts.Length != 2) return false;
			int kostenstellenGruppe;
			string kostenArtenGruppe;
			// int.TryParse with default settings also accepts surrounding whitespace and a leading
			// sign, so " 21" or "+21" count as row 21.
			if (int.TryParse(parts[0], out kostenstellenGruppe)) {
				kostenArtenGruppe = parts[1];
			}
			else {
				return false;
			}
			// Checked before construction so that bad input returns false instead of letting the
			// struct constructors throw.
			if (!PeppKostenstellenGruppe.IsValid(kostenstellenGruppe)) return false;
			if (!PeppKostenartenGruppe.IsValid(kostenArtenGruppe)) return false;
			if (!GültigeKombination(new PeppKostenstellenGruppe(kostenstellenGruppe), new PeppKostenartenGruppe(kostenArtenGruppe))) return false;
			result = new PeppKostenmodul(new PeppKostenstellenGruppe(kostenstellenGruppe), new PeppKostenartenGruppe(kostenArtenGruppe));
			return true;
		}

		public static bool GültigeKombination(PeppKostenstellenGruppe kostenstellenGruppe, PeppKostenartenGruppe kostenartenGruppe) {
			// das sieht im Inek-Kostenmatrix-File einfach so aus, als ob sämtliche Kombinationen vorhanden wären,
			// ob das wirklich sinnvoll ist, wird einfach nicht überprüft ...
			return true;
		}

		/// <summary>
		/// Column groups form the outer loop and row groups the inner one, so the sequence is all
		/// 15 rows for code "1", then all rows for "2", and so on, 180 modules in total.
		/// </summary>
		public static IEnumerable<PeppKostenmodul> Kostenmodule() {
			foreach (PeppKostenartenGruppe kostenartenGruppe in PeppKostenartenGruppe.Kostenartengruppen()) {
				foreach (PeppKostenstellenGruppe kostenstellenGruppe in PeppKostenstellenGruppe.KostenstellenGruppen()) {
					if (PeppKostenmodul.GültigeKombination(kostenstellenGruppe, kostenartenGruppe))
						yield return new PeppKostenmodul(kostenstellenGruppe, kostenartenGruppe);
				}
			}
		}
		#region IEquatable<PeppKostenmodul>-Members und Equals-/==-Behandlung
		public bool Equals(PeppKostenmodul other) {
			return (this.KostenartenGruppe.Kostenartengruppe == other.KostenartenGruppe.Kostenartengruppe)
				&& (this.KostenstellenGruppe.Kostenstellengruppe == other.KostenstellenGruppe.Kostenstellengruppe);
		}
		// http://msdn.microsoft.com/en-us/library/ms173147(VS.100).aspx
		public override bool Equals(object obj) {
			if (obj == null) return false;
			if (obj is PeppKostenmodul) {
				PeppKostenmodul value = (PeppKostenmodul)obj;
				return (this.KostenartenGruppe.Kostenartengruppe == value.KostenartenGruppe.Kostenartengruppe)
					&& (this.KostenstellenGruppe.Kostenstellengruppe == value.KostenstellenGruppe.Kostenstellengruppe);
			}
			return false;
		}
		/// <summary>
		/// Hashes the column code joined with the row number, so "3a" and 21 give "3a21"; equal
		/// modules always produce the same text, which keeps dictionary lookups consistent with
		/// Equals.
		/// </summary>
		public override int GetHashCode() {
			return (this.KostenartenGruppe.Kostenartengruppe + this.KostenstellenGruppe.Kostenstellengruppe.ToString()).GetHashCode();
		}

		public static bool operator ==(PeppKostenmodul lhs, PeppKostenmodul rhs) {
			return (lhs.KostenartenGruppe.Kostenartengruppe == rhs.KostenartenGruppe.Kostenartengruppe)
				&& (lhs.KostenstellenGruppe.Kostenstellengruppe == rhs.KostenstellenGruppe.Kostenstellengruppe);
		}
		public static bool operator !=(PeppKostenmodul lhs, PeppKostenmodul rhs) {
			return (lhs.KostenartenGruppe.Kostenartengruppe != rhs.KostenartenGruppe.Kostenartengruppe)
				|| (lhs.KostenstellenGruppe.Kostenstellengruppe != rhs.KostenstellenGruppe.Kostenstellengruppe);
		}

		#endregion

		#region IComparable<PeppKostenmodul>-Members
		/// <summary>
		/// Orders by column code first, using string comparison, then by row number; module 21.1
		/// sorts before 3.2 because code "1" precedes "2", whatever the rows are.
		/// </summary>
		public int CompareTo(PeppKostenmodul other) {
			if (this.KostenartenGruppe.Kostenartengruppe == other.KostenartenGruppe.Kostenartengruppe) {
				return this.KostenstellenGruppe.Kostenstellengruppe.CompareTo(other.KostenstellenGruppe.Kostenstellengruppe);
			}
			else {
				return this.KostenartenGruppe.Kostenartengruppe.CompareTo(other.KostenartenGruppe.Kostenartengruppe);
			}
		}
		#endregion
	}

	/// <summary>
	/// Kostenstellengruppen (Zeilen in Kostenmatrix)
	/// </summary>
	[Obsolete("Use KostenmatrixReloaded", true)]
	public struct PeppKostenstellenGruppe : IEquatable<PeppKostenstellenGruppe> {
		public PeppKostenstellenGruppe(int kostenstellenGruppe) {
			ValidateArgument(kostenstellenGruppe);
			_nr = kostenstellenGruppe;
		}

		/// <summary>
		/// Zero only in a default instance, since the constructor rejects 0; the getter below
		/// relies on this to detect an unset struct.
		/// </summary>
		readonly int _nr;
		/// <summary> Gibt die Kostenstellengruppen-Nummer zurück.
		/// </summary>
		public int Kostenstellengruppe {
			get {
				if (_nr == 0) throw new InvalidOperationException("Struct not initialized");
				return _nr;
			}
		}

		/// <summary>
		/// Unlike the Kostenstellengruppe getter, Name and ShortName return "(undef)" for a default
		/// instance instead of throwing.
		/// </summary>
		public string Name {
			get {
				switch (_nr) {
				case 0: return "(undef)";
				case 3: return "Dialyseabteilung";
				case 4: return "OP-Bereich";
				case 5: return "Anästhesie";
				case 7: return "Kardio. Diagn./Therapie";
				case 8: return "Endosk. Diagn./Therapie";
				case 9: return "Radiologie";
				case 10: return "Laboratorium";
				case 11: return "Übrige Bereiche";
				case 12: return "Basiskosten";
				case 21: return "Station Regelbehandlung";
				case 22: return "Station Intensivbehandlung";
				case 23: return "Psychotherapie";
				case 24: return "Physikalische Therapie";
				case 25: return "Ergotherapie";
				case 26: return "Andere Therapie";
				default: throw new InvalidOperationException(Zalvero.Common.ExceptionMessages.ShouldntGetHere);
				}
			}
		}
		public string ShortName {
			get {
				switch (_nr) {
				case 0: return "(undef)";
				case 3: return "Dialyse";
				case 4: return "OP";
				case 5: return "Anästhesie";
				case 7: return "Kard. Diagn.";
				case 8: return "Endo. Diagn.";
				case 9: return "Radiologie";
				case 10: return "Labor";
				case 11: return "Übrige Ber.";
				case 12: return "Basis-KST";
				case 21: return "Regelbehandlung";
				case 22: return "Intensivbehandlung";
				case 23: return "Psychotherapie";
				case 24: return "Physikalische Therapie";
				case 25: return "Ergotherapie";
				case 26: return "Andere Therapie";
				default: throw new InvalidOperationException(Zalvero.Common.ExceptionMessages.ShouldntGetHere);
				}
			}
		}

		public override string ToString() {
			return string.Format("{0} {1}", _nr, ShortName);
		}

		/// <summary>
		/// Only 3, 4, 5, 7 to 12 and 21 to 26 pass; 6 and 13 to 20 are rejected.
		/// </summary>
		public static bool IsValid(int kostenstellenGruppe) {
			return GültigeKostenstellengruppen().Contains(kostenstellenGruppe);
		}
		public static void ValidateArgument(int kostenstellenGruppe) {
			if (!IsValid(kostenstellenGruppe)) throw new ArgumentOutOfRangeException("kostenstellenGruppe", kostenstellenGruppe, "KostenstellenGruppe muss ein Wert von 3-26 sein");
		}

		/// <summary>
		/// This is the row list and order that KostenstellenGruppen, CreateDictionary and the
		/// module list follow.
		/// </summary>
		static IEnumerable<int> GültigeKostenstellengruppen() {
			return new[] { 3, 4, 5, 7, 8, 9, 10, 11, 12, 21, 22, 23, 24, 25, 26 };
		}

		public static IEnumerable<PeppKostenstellenGruppe> KostenstellenGruppen() {
			foreach (int nummer in GültigeKostenstellengruppen()) {
				yield return new PeppKostenstellenGruppe(nummer);
			}
		}

		public static Dictionary<PeppKostenstellenGruppe, T> CreateDictionary<T>() where T : new() {
			var dct = new Dictionary<PeppKostenstellenGruppe, T>();
			foreach (PeppKostenstellenGruppe modul in KostenstellenGruppen()) {
				dct.Add(modul, new T());
			}
			return dct;
		}
		#region IEquatable<PeppKostenstellenGruppe>-Members und Equals-/==-Behandlung
		/// <summary>
		/// This goes through the Kostenstellengruppe getter, so Equals, GetHashCode and both
		/// operators throw InvalidOperationException when a default instance is involved.
		/// </summary>
		public bool Equals(PeppKostenstellenGruppe other) {
			return (this.Kostenstellengruppe == other.Kostenstellengruppe);
		}
		public override bool Equals(object obj) {
			if (obj == null) return false;
			if (obj is PeppKostenstellenGruppe) {
				PeppKostenstellenGruppe value = (PeppKostenstellenGruppe)obj;
				return (this.Kostenstellengruppe == value.Kostenstellengruppe);
			}
			return false;
		}
		public override int GetHashCode() {
			return this.Kostenstellengruppe.GetHashCode();
		}

		public static bool operator ==(PeppKostenstellenGruppe lhs, PeppKostenstellenGruppe rhs) {
			return (lhs.Kostenstellengruppe == rhs.Kostenstellengruppe);
		}
		public static bool operator !=(PeppKostenstellenGruppe lhs, PeppKostenstellenGruppe rhs) {
			return !(lhs.Kostenstellengruppe == rhs.Kostenstellengruppe);
		}

		#endregion

	}

	/// <summary>
	/// Konstanten für den XML-Attribut-Wert
	/// </summary>
	public static class KostenherkunftTypeConverter {
		private const string Verteilungsschluessel = "Haus Verteilungsschluessel";
		private const string ServiceWeight = "SW";
		/// <summary>
		/// Null and unrecognised text both map to Unbekannt, so parsing never throws; matching
		/// ignores case under ordinal rules, so "sw" gives ServiceWeight.
		/// </summary>
		public static Kostenherkunft Parse(string s) {
			if (s == null) return Kostenherkunft.Unbekannt;
			if (s.Equals(Verteilungsschluessel, StringComparison.OrdinalIgnoreCase)) {
				return Kostenherkunft.HausindividuellerVerteilungsschlüssel;
			}
			else if (s.Equals(ServiceWeight, StringComparison.OrdinalIgnoreCase)) {
				return Kostenherkunft.ServiceWeight;
			}
			else {
				return Kostenherkunft.Unbekannt;
			}
		}
	}
}
