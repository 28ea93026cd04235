/*
 * Holds one nine-field information line in the Version2023 format. The constructor reads fields 0
 * to 8 by position, and ToStringCore rejoins them with semicolons in that order.
 */
using System;

namespace Zalvero.Formate.Paragraph21
{
	sealed class InfoLine2023 : Paragraph21Line, IInfoLine
	{
		readonly string _IK;

		public InfoLine2023(string[] fields)
		{
			Guard.ThrowIfNull(fields, nameof(fields));

			_IK = GetField(fields, 0);
			Datenerhebung = GetField(fields, 1);
			DatumDerErstellung = GetField(fields, 2);
			EMailAdresse = GetField(fields, 3);
			DrgGrouper = GetField(fields, 4);
			Krankenhausinformationssystem = GetField(fields, 5);
			Softwarelösung = GetField(fields, 6);
			Versionskennung = GetField(fields, 7);
			EMailAdresse2 = GetField(fields, 8);
		}

		public override string IK => _IK;
		public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2023;

		public string Datenerhebung { get; }

		public string DatumDerErstellung { get; }

		public string EMailAdresse { get; }

		public string DrgGrouper { get; }

		public string Krankenhausinformationssystem { get; }

		/// <summary>
		/// KostendatenVon and KostendatenBis have no column in this format. They always return
		/// empty text and are not written by ToStringCore.
		/// </summary>
		public string KostendatenVon { get { return string.Empty; } }

		public string KostendatenBis { get { return string.Empty; } }

		public string Softwarelösung { get; }

		public string Versionskennung { get; }

		public string EMailAdresse2 { get; }

		/// <summary>
		/// Requesting UniqueKey throws NotSupportedException.
		/// </summary>
		public override string UniqueKey => throw new NotSupportedException();

		/// <summary>
		/// A null member concatenates as empty text, so the line keeps its nine slots.
		/// </summary>
		protected override string ToStringCore() => _IK + ";" + Datenerhebung + ";" + DatumDerErstellung + ";" + EMailAdresse + ";"
			+ DrgGrouper + ";" + Krankenhausinformationssystem + ";" + Softwarelösung + ";"
			+ Versionskennung + ";" + EMailAdresse2;
	}
}
