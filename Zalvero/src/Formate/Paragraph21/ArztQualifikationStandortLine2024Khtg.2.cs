/*
 * Wraps one record of ten fields, read by position. The constructor reads fields 0 to 9 into
 * read-only members, and ToStringCore writes them back with semicolons in the same order, so
 * reading and writing stay aligned by position. The record reports the Version2024Khtg format and
 * has no usable unique key.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
	public class ArztQualifikationStandortLine2024Khtg : Paragraph21Line, IArztQualifikationStandortLine, IParagraph21Line
	{
		readonly string _IK;

		public ArztQualifikationStandortLine2024Khtg(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_IK = GetField(fields, 0);

			Erfassungszeitraum = GetField(fields, 1);
			Standortnummer = GetField(fields, 2);
			MerkmalBeschäftigungsverhältnis = GetField(fields, 3);
			Entgeltbereich = GetField(fields, 4);
			MerkmalFacharztWeiterbildung = GetField(fields, 5);
			Fachexpertise = GetField(fields, 6);
			ÄrztlichesPersonalInsgesamt = GetField(fields, 7);
			ÄrztlichesPersonalUnmittelbarePatientenversorgung = GetField(fields, 8);
			Belegärzte = GetField(fields, 9);
		}

		/// <summary>
		/// Liefert die Formatversionsnummer der Datei.
		/// </summary>
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2024Khtg;

		/// <summary>
		/// Any caller that asks this record for UniqueKey gets a NotSupportedException, so it
		/// cannot be used where lines are keyed by that property.
		/// </summary>
		public override string UniqueKey => throw new NotSupportedException();

		public override string IK => _IK;

		public string Erfassungszeitraum { get; }

		public string Standortnummer { get; }

		public string MerkmalBeschäftigungsverhältnis { get; }

		public string Entgeltbereich { get; }

		public string MerkmalFacharztWeiterbildung { get; }

		public string Fachexpertise { get; }

		public string ÄrztlichesPersonalInsgesamt { get; }

		public string ÄrztlichesPersonalUnmittelbarePatientenversorgung { get; }

		public string Belegärzte { get; }

		protected override string ToStringCore()
		{
			// The order here must match the indexes in the constructor. Swapping two entries would
			// write a line that reads back with those two columns exchanged.
			var fields = new[]
			{
				_IK,
				Erfassungszeitraum,
				Standortnummer,
				MerkmalBeschäftigungsverhältnis,
				Entgeltbereich,
				MerkmalFacharztWeiterbildung,
				Fachexpertise,
				ÄrztlichesPersonalInsgesamt,
				ÄrztlichesPersonalUnmittelbarePatientenversorgung,
				Belegärzte,
			};
			// string.Join writes a null element as empty text, so the output always keeps ten
			// slots separated by nine semicolons.
			return string.Join(";", fields);
		}
	}
}
