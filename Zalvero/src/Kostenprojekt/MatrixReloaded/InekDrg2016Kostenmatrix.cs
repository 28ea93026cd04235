/*
 * Fills in the abstract members of KostenmatrixBase for one concrete matrix type, with 11 cost
 * types as columns and 13 cost centres as rows. GültigeKostenarten and GültigeKostenstellen are
 * iterators that build new descriptor objects on every enumeration. GültigeModule returns every
 * row.column pair as text, and BelegModule picks a fixed subset of those keys from a department
 * type number. A module key joins a Kostenstelle Nummer, a dot and a Kostenart Nummer, so the
 * three lists must be changed together to stay consistent.
 */
using System;
using System.Linq;
namespace Zalvero.Kostenprojekt.MatrixReloaded {
	/// <summary>
	/// Kostenmatrix nach InEK-Spezifikation mit 11 Spalten (für Kostenarten) und 13 Zeilen (für Kostenstellen)
	/// </summary>
	public class InekDrg2016Kostenmatrix : KostenmatrixBase {

		/// <summary>
		/// The constructor is internal, so code outside this assembly cannot create an instance
		/// directly; it passes the matrix type up to the base class.
		/// </summary>
		internal InekDrg2016Kostenmatrix() : base(KostenmatrixTyp.InekDrg2016) { }

		/// <summary>
		/// Because the error flag is set, any call bound to this override fails at compile time;
		/// CreateEmpty builds the same kind of instance instead.
		/// </summary>
		[Obsolete("Renamed to CreateEmpty", true)]
		public override IKostenmatrix New() {
			return new InekDrg2016Kostenmatrix();
		}

		/// <summary>
		/// Returns a new instance on each call; nothing from the current instance is passed to it.
		/// </summary>
		public override IKostenmatrix CreateEmpty() {
			return new InekDrg2016Kostenmatrix();
		}

		#region implemented abstract members of KostenmatrixBase
		/// <summary>
		/// The body runs lazily, and each enumeration builds new Kostenart objects, so changes a
		/// caller makes to one object are not seen by the next enumeration. The order here is the
		/// column order: 1 to 8 with the lettered sub-columns 4a/4b and 6a/6b/6c, 11 in total.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Kostenart> GültigeKostenarten() {
			yield return new Kostenart {
				Nummer = "1",
				BezeichnungKurz = "ÄD",
				BezeichnungLang = "Personalkosten des ärztlichen Dienstes",
			};
			yield return new Kostenart {
				Nummer = "2",
				BezeichnungKurz = "PD",
				BezeichnungLang = "Personalkosten des Pflegedienstes",
			};
			yield return new Kostenart {
				Nummer = "3",
				BezeichnungKurz = "MTD / FD",
				BezeichnungLang = "Personalkosten des med.-techn. Dienstes und des Funktionsdienstes",
			};
			yield return new Kostenart {
				Nummer = "4a",
				BezeichnungKurz = "Arzneimittel",
				BezeichnungLang = "Sachkosten für Arzneimittel",
			};
			yield return new Kostenart {
				Nummer = "4b",
				BezeichnungKurz = "Arzn. Einzelk.",
				BezeichnungLang = "Einzelkosten für Arzneimittel",
			};
			yield return new Kostenart {
				Nummer = "5",
				BezeichnungKurz = "Implantate",
				BezeichnungLang = "Sachkosten für Implantate und Transplantate",
			};
			yield return new Kostenart {
				Nummer = "6a",
				BezeichnungKurz = "med. Bedarf",
				BezeichnungLang = "Sachkosten medizinischer Bedarf",
			};
			yield return new Kostenart {
				Nummer = "6b",
				BezeichnungKurz = "med.B. Einzelk.",
				BezeichnungLang = "Einzelkosten medizinischer Bedarf",
			};
			yield return new Kostenart {
				Nummer = "6c",
				BezeichnungKurz = "med. Leist. von 3.",
				BezeichnungLang = "Sachkosten für von Dritten bezogene medizinische Behandlungsleistungen",
			};
			yield return new Kostenart {
				Nummer = "7",
				BezeichnungKurz = "med. Infrastr.",
				BezeichnungLang = "Personal- und Sachkosten der medizinischen Infrastruktur",
			};
			yield return new Kostenart {
				Nummer = "8",
				BezeichnungKurz = "nicht med. Infrastr.",
				BezeichnungLang = "Personal- und Sachkosten der nicht-medizinischen Infrastruktur",
			};

		}
		/// <summary>
		/// Yields the 13 rows in order, Nummer 1 to 13; IsAlternatingRow is set only on the even
		/// numbers 2, 4, 6, 8, 10 and 12 and stays at its default on the others.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Kostenstelle> GültigeKostenstellen() {
			yield return new Kostenstelle {
				Nummer = "1",
				BezeichnungKurz = "Station",
				BezeichnungLang = "Normalstation",
			};
			yield return new Kostenstelle {
				Nummer = "2",
				BezeichnungKurz = "Intensiv",
				BezeichnungLang = "Intensivstation",
				IsAlternatingRow = true,
			};
			yield return new Kostenstelle {
				Nummer = "3",
				BezeichnungKurz = "Dialyse",
				BezeichnungLang = "Dialyseabteilung",
			};
			yield return new Kostenstelle {
				Nummer = "4",
				BezeichnungKurz = "OP",
				BezeichnungLang = "OP-Bereich",
				IsAlternatingRow = true,
			};
			yield return new Kostenstelle {
				Nummer = "5",
				BezeichnungKurz = "Anästhesie",
				BezeichnungLang = "Anästhesie",
			};
			yield return new Kostenstelle {
				Nummer = "6",
				BezeichnungKurz = "Kreißsaal",
				BezeichnungLang = "Kreißsaal",
				IsAlternatingRow = true,
			};
			yield return new Kostenstelle {
				Nummer = "7",
				BezeichnungKurz = "Kard. Diagn.",
				BezeichnungLang = "Kardio. Diagn./Therapie",
			};
			yield return new Kostenstelle {
				Nummer = "8",
				BezeichnungKurz = "Endo. Diagn.",
				BezeichnungLang = "Endosk. Diagn./Therapie",
				IsAlternatingRow = true,
			};
			yield return new Kostenstelle {
				Nummer = "9",
				BezeichnungKurz = "Radiologie",
				BezeichnungLang = "Radiologie",
			};
			yield return new Kostenstelle {
				Nummer = "10",
				BezeichnungKurz = "Labor",
				BezeichnungLang = "Laboratorium",
				IsAlternatingRow = true,
			};
			yield return new Kostenstelle {
				Nummer = "11",
				BezeichnungKurz = "Diagnostik",
				BezeichnungLang = "Diagnostische Bereiche",
			};
			yield return new Kostenstelle {
				Nummer = "12",
				BezeichnungKurz = "Therapie",
				BezeichnungLang = "Therapeutische Bereiche",
				IsAlternatingRow = true,
			};
			yield return new Kostenstelle {
				Nummer = "13",
				BezeichnungKurz = "Aufnahme",
				BezeichnungLang = "Patientenaufnahme",
			};

		}

		/// <summary>
		/// Returns 143 keys, 13 rows times 11 columns, each written as Kostenstelle Nummer, dot,
		/// Kostenart Nummer; for example row 10 with column 6c gives "10.6c". Within each row the
		/// columns follow the order of GültigeKostenarten.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<string> GültigeModule() {
			#region module generieren
			return new[]{
				"1.1",
				"1.2",
				"1.3",
				"1.4a",
				"1.4b",
				"1.5",
				"1.6a",
				"1.6b",
				"1.6c",
				"1.7",
				"1.8",
				"2.1",
				"2.2",
				"2.3",
				"2.4a",
				"2.4b",
				"2.5",
				"2.6a",
				"2.6b",
				"2.6c",
				"2.7",
				"2.8",
				"3.1",
				"3.2",
				"3.3",
				"3.4a",
				"3.4b",
				"3.5",
				"3.6a",
				"3.6b",
				"3.6c",
				"3.7",
				"3.8",
				"4.1",
				"4.2",
				"4.3",
				"4.4a",
				"4.4b",
				"4.5",
				"4.6a",
				"4.6b",
				"4.6c",
				"4.7",
				"4.8",
				"5.1",
				"5.2",
				"5.3",
				"5.4a",
				"5.4b",
				"5.5",
				"5.6a",
				"5.6b",
				"5.6c",
				"5.7",
				"5.8",
				"6.1",
				"6.2",
				"6.3",
				"6.4a",
				"6.4b",
				"6.5",
				"6.6a",
				"6.6b",
				"6.6c",
				"6.7",
				"6.8",
				"7.1",
				"7.2",
				"7.3",
				"7.4a",
				"7.4b",
				"7.5",
				"7.6a",
				"7.6b",
				"7.6c",
				"7.7",
				"7.8",
				"8.1",
				"8.2",
				"8.3",
				"8.4a",
				"8.4b",
				"8.5",
				"8.6a",
				"8.6b",
				"8.6c",
				"8.7",
				"8.8",
				"9.1",
				"9.2",
				"9.3",
				"9.4a",
				"9.4b",
				"9.5",
				"9.6a",
				"9.6b",
				"9.6c",
				"9.7",
				"9.8",
				"10.1",
				"10.2",
				"10.3",
				"10.4a",
				"10.4b",
				"10.5",
				"10.6a",
				"10.6b",
				"10.6c",
				"10.7",
				"10.8",
				"11.1",
				"11.2",
				"11.3",
				"11.4a",
				"11.4b",
				"11.5",
				"11.6a",
				"11.6b",
				"11.6c",
				"11.7",
				"11.8",
				"12.1",
				"12.2",
				"12.3",
				"12.4a",
				"12.4b",
				"12.5",
				"12.6a",
				"12.6b",
				"12.6c",
				"12.7",
				"12.8",
				"13.1",
				"13.2",
				"13.3",
				"13.4a",
				"13.4b",
				"13.5",
				"13.6a",
				"13.6b",
				"13.6c",
				"13.7",
				"13.8"
			};
			#endregion
		}

		/// <summary>
		/// The arrays are rebuilt on every call and the Concat results are lazy sequences over
		/// them.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<string> BelegModule(Common.Abteilungstyp abteilungstyp) {
			// In the module format this key is row 6 with column 3; it is returned alone for type
			// 2 and appended for types 5 and 6.
			string[] intensiv = new string[] { "6.3" };
			string[] station = new[]{
				"1.1",
				"4.1",
				"6.1",
			};

			string[] opZusatz = new string[] {
				"5.1"
			};

			// Traced: Nummer 4 yields 1.1, 4.1, 6.1, 5.1; Nummer 6 yields 1.1, 4.1, 6.1, 5.1, 6.3;
			// any number other than 2 to 6 yields an empty sequence, not null.
			switch (abteilungstyp.Nummer) {
			case 2:
				return intensiv;
			case 3:
				return station;
			case 4:
				return station.Concat(opZusatz);
			case 5:
				return station.Concat(intensiv);
			case 6:
				return station.Concat(opZusatz).Concat(intensiv);
			default:
				return Enumerable.Empty<string>();
			}
		}
		#endregion



	}
}
