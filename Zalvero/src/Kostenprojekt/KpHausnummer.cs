using System;

namespace Zalvero.Kostenprojekt {
	/// <summary>
	/// Die Hausnummer eines <see cref="KpWohnobjekt"/> oder <see cref="KpInfrastruktur"/>.<br />
	/// Verwenden Sie immer <see cref="Hausnummer"/> um die
	/// eigentliche Hausnummer als Zahl zu erhalten.
	/// </summary>
	[System.ComponentModel.ImmutableObject(true)]
	public sealed class KpHausnummer : IComparable<KpHausnummer>, IEquatable<KpHausnummer>, IEquatable<int> {
		
		public KpHausnummer(int hausNummer) {
			Hausnummer = hausNummer;
		}

		/// <summary>
		/// Hausnummer als Zahl.
		/// </summary>
		public int Hausnummer { get; }

		/// <summary>
		/// Gibt die Hausnummer in der Form "1234" zurück.
		/// </summary>
		/// <returns>Die Hausnummer in der Form "1234".</returns>
		public override string ToString() {
			// Pads to at least four digits: 7 prints "0007", while 12345 stays "12345".
			return Hausnummer.ToString("0000");
		}

		public int CompareTo(KpHausnummer other) {
			if (other == null) {
				// Null sorts before every house number.
				return 1;
			}
			return Hausnummer.CompareTo(other.Hausnummer);
		}

		public bool Equals(int hausnummer) {
			return Hausnummer == hausnummer;
		}
		public override bool Equals(object obj) {
			// A boxed int yields false here; only Equals(int) compares against plain integers.
			return Equals(obj as KpHausnummer);
		}
		public bool Equals(KpHausnummer other) {
			if (other == null) {
				return false;
			}
			return Hausnummer == other.Hausnummer;
		}
		public override int GetHashCode() {
			// Equal numbers hash alike, consistent with Equals(KpHausnummer).
			return Hausnummer.GetHashCode();
		}
	}
}
