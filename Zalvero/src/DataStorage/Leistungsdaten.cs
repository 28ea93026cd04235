/*
 * Holds the §21 performance data in a DataSet with sixteen typed tables: thirteen carry HausNr and
 * DlNr, while GültigeFälle and the two Fallgewichte tables do not. Each table builds its columns
 * by reflection from its row class. Each row property reads and writes the column of its own name
 * through Get and Set, and nameof ties each table name to its DataSet property. Missing values are
 * stored as DBNull and read back as the type's default. Code that must tell 0, false or a default
 * date from a missing value checks IsNull with the column name.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Zalvero.Common;
using Zalvero.Common.Kataloge;
using Zalvero.Formate.Paragraph21;

namespace Zalvero.DataStorage
{
    /// <summary>
    /// Typisiertes DataSet der Leistungsdaten (§21-Dateien), in das die ImportFramework-Quellen importieren.
    /// Jede Tabelle heißt wie ihre Eigenschaft; HausNr und DlNr kennzeichnen Haus und Datenlieferung.
    /// </summary>
    public class Leistungsdaten : DataSet
    {
        /// <summary>
        /// Each table is created, stored in its get-only property and added in one step. The order
        /// here becomes the order of Tables. DataSet rejects a second table with a name it already
        /// holds, so each new table needs its own property name.
        /// </summary>
        public Leistungsdaten()
        {
            // The DataSet name is the root element name when the set is written as XML.
            DataSetName = nameof(Leistungsdaten);
            Tables.Add(Abrechnung = new AbrechnungDataTable());
            Tables.Add(Ausbildung = new AusbildungDataTable());
            Tables.Add(Ausbildungskosten = new AusbildungskostenDataTable());
            Tables.Add(Entgelte = new EntgelteDataTable());
            Tables.Add(FAB = new FABDataTable());
            Tables.Add(Fall = new FallDataTable());
            Tables.Add(Fusionen = new FusionenDataTable());
            Tables.Add(ICD = new ICDDataTable());
            Tables.Add(Info = new InfoDataTable());
            Tables.Add(Kosten = new KostenDataTable());
            Tables.Add(Kostenmodul = new KostenmodulDataTable());
            Tables.Add(Krankenhaus = new KrankenhausDataTable());
            Tables.Add(OPS = new OPSDataTable());
            Tables.Add(GültigeFälle = new GültigeFälleDataTable());
            Tables.Add(FallgewichteGS = new FallgewichteGSDataTable());
            Tables.Add(FallgewichteZalveroUeberlieger = new FallgewichteZalveroUeberliegerDataTable());
        }

        /// <summary>
        /// These references are the same objects held in Tables, so Tables["Abrechnung"] and
        /// Abrechnung return one table.
        /// </summary>
        public AbrechnungDataTable Abrechnung { get; }

        public AusbildungDataTable Ausbildung { get; }

        public AusbildungskostenDataTable Ausbildungskosten { get; }

        public EntgelteDataTable Entgelte { get; }

        public FABDataTable FAB { get; }

        public FallDataTable Fall { get; }

        public FusionenDataTable Fusionen { get; }

        public ICDDataTable ICD { get; }

        public InfoDataTable Info { get; }

        public KostenDataTable Kosten { get; }

        public KostenmodulDataTable Kostenmodul { get; }

        public KrankenhausDataTable Krankenhaus { get; }

        public OPSDataTable OPS { get; }

        /// <summary>
        /// This table and the two Fallgewichte tables after it have no HausNr or DlNr columns.
        /// </summary>
        public GültigeFälleDataTable GültigeFälle { get; }

        public FallgewichteGSDataTable FallgewichteGS { get; }

        public FallgewichteZalveroUeberliegerDataTable FallgewichteZalveroUeberlieger { get; }

        /// <summary>
        /// Tabelle, deren Spalten die Eigenschaften von <typeparamref name="TRow"/> sind (Name und Typ) und deren
        /// Zeilen vom Typ <typeparamref name="TRow"/> sind, auch nach <see cref="DataTable.ImportRow"/>.
        /// </summary>
        public abstract class LeistungsdatenTable<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// Factory for the concrete row class. DataTable can't build these rows itself, since
            /// their constructors are internal and take a DataRowBuilder.
            /// </summary>
            private readonly Func<DataRowBuilder, TRow> _newRow;

            protected LeistungsdatenTable(string tableName, Func<DataRowBuilder, TRow> newRow)
                : base(tableName)
            {
                // This is set before any column is added and before any row can exist, because
                // NewRowFromBuilder calls it for every row.
                _newRow = newRow;
                // DeclaredOnly keeps DataRow's own public properties, such as RowState and
                // ItemArray, out of the columns. Every public property later added to a row class
                // becomes a column, too. Column order follows the order reflection returns, so
                // address columns by name, not by position.
                foreach (var property in typeof(TRow).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    Columns.Add(property.Name, property.PropertyType);
            }

            /// <summary>
            /// Reports the same row type that NewRowFromBuilder creates, so DataTable treats both
            /// consistently.
            /// </summary>
            protected override Type GetRowType() => typeof(TRow);

            /// <summary>
            /// DataTable calls this for each new row, including rows from NewRow and ImportRow.
            /// Every row in the table is therefore a TRow, and the casts in the NewXRow methods
            /// succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => _newRow(builder);
        }

        /// <summary>
        /// Zeile mit typisiertem Zugriff über den Spaltennamen; DBNull wird als Standardwert gelesen.
        /// </summary>
        public abstract class LeistungsdatenRow : DataRow
        {
            protected LeistungsdatenRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// The calling property's name becomes the column name, so the IK property reads the
            /// column "IK". A DBNull cell yields default(T): null for string and FachId, 0 for
            /// numbers, false for bool and DateTime.MinValue for dates. The cast unboxes, so T must
            /// be exactly the column type, and the reflected columns make it so for the row's own
            /// properties.
            /// </summary>
            protected T Get<T>([CallerMemberName] string spalte = null)
            {
                return IsNull(spalte) ? default(T) : (T)this[spalte];
            }

            /// <summary>
            /// A value-type setter never passes null, because its boxed value is never null. DBNull
            /// is stored only by string or FachId setters given null, or by the SetXNull helpers.
            /// </summary>
            protected void Set(object value, [CallerMemberName] string spalte = null)
            {
                this[spalte] = value ?? DBNull.Value;
            }
        }

        public class AbrechnungDataTable : LeistungsdatenTable<AbrechnungRow>
        {
            /// <summary>
            /// The table name comes from nameof of the DataSet property. Renaming that property
            /// renames the table, and any lookup of the table by string must follow.
            /// </summary>
            public AbrechnungDataTable()
                : base(nameof(Leistungsdaten.Abrechnung), builder => new AbrechnungRow(builder))
            {
            }

            /// <summary>
            /// NewRow returns a detached row of this type. It becomes part of the table only
            /// through Rows.Add.
            /// </summary>
            public AbrechnungRow NewAbrechnungRow() => (AbrechnungRow)NewRow();
        }

        public class AbrechnungRow : LeistungsdatenRow
        {
            internal AbrechnungRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>
            /// IK is a string column here, as in Ausbildung, Ausbildungskosten, Entgelte, Info,
            /// Kosten, Kostenmodul and Krankenhaus. FAB, Fall, Fusionen, ICD and OPS declare IK as
            /// int, so matching rows across these groups needs a conversion.
            /// </summary>
            public string IK { get => Get<string>(); set => Set(value); }
            public int DRGFällevereinbart { get => Get<int>(); set => Set(value); }
            public int DRGFälleabgerechnet { get => Get<int>(); set => Set(value); }
            public double Bewertungsrelationvereinbart { get => Get<double>(); set => Set(value); }
            public double Bewertungsrelationabgerechnet { get => Get<double>(); set => Set(value); }
            public double ErlösausgleichP3Abs6 { get => Get<double>(); set => Set(value); }
            public double ErlösausgleichP4Abs9 { get => Get<double>(); set => Set(value); }
            /// <summary>
            /// HausNr and DlNr tell apart rows of different hospitals and deliveries held in the
            /// same table.
            /// </summary>
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class AusbildungDataTable : LeistungsdatenTable<AusbildungRow>
        {
            public AusbildungDataTable()
                : base(nameof(Leistungsdaten.Ausbildung), builder => new AusbildungRow(builder))
            {
            }

            public AusbildungRow NewAusbildungRow() => (AusbildungRow)NewRow();
        }

        public class AusbildungRow : LeistungsdatenRow
        {
            internal AusbildungRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string Ausbildungsstätte { get => Get<string>(); set => Set(value); }
            public string AusbildungsstättenTyp { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// Count columns read 0 both when the value is 0 and when it is missing. Only IsNull
            /// with the column name tells the two apart.
            /// </summary>
            public int Ausbildungsplätzeinsgesamt { get => Get<int>(); set => Set(value); }
            public int AusbildungsplätzedesKH { get => Get<int>(); set => Set(value); }
            public int AusbildungsplätzefürandereKH { get => Get<int>(); set => Set(value); }
            public double Ausbildende { get => Get<double>(); set => Set(value); }
            public double AuszubildendeimeigenenKH { get => Get<double>(); set => Set(value); }
            public double AzubisJ1 { get => Get<double>(); set => Set(value); }
            public double AzubisJ2 { get => Get<double>(); set => Set(value); }
            public double AzubisJ3 { get => Get<double>(); set => Set(value); }
            public double AuszubildendeananderenKH { get => Get<double>(); set => Set(value); }
            public double Gesamtkosten { get => Get<double>(); set => Set(value); }
            public double Personalkosten { get => Get<double>(); set => Set(value); }
            public double Ausbildungsvergütungen { get => Get<double>(); set => Set(value); }
            public double PersonalkostenjeVK { get => Get<double>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class AusbildungskostenDataTable : LeistungsdatenTable<AusbildungskostenRow>
        {
            public AusbildungskostenDataTable()
                : base(nameof(Leistungsdaten.Ausbildungskosten), builder => new AusbildungskostenRow(builder))
            {
            }

            /// <summary>
            /// Like the other NewXRow methods, the cast depends on NewRowFromBuilder having created
            /// an AusbildungskostenRow.
            /// </summary>
            public AusbildungskostenRow NewAusbildungskostenRow() => (AusbildungskostenRow)NewRow();
        }

        public class AusbildungskostenRow : LeistungsdatenRow
        {
            internal AusbildungskostenRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string Ausbildungsstätte { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// This column is spelled with a lowercase t, unlike AusbildungRow's
            /// AusbildungsstättenTyp. Lookups by string must use each table's own spelling.
            /// </summary>
            public string Ausbildungsstättentyp { get => Get<string>(); set => Set(value); }
            public int Finanzierungstatbestand { get => Get<int>(); set => Set(value); }
            public double Kostenwert { get => Get<double>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class EntgelteDataTable : LeistungsdatenTable<EntgelteRow>
        {
            public EntgelteDataTable()
                : base(nameof(Leistungsdaten.Entgelte), builder => new EntgelteRow(builder))
            {
            }

            public EntgelteRow NewEntgelteRow() => (EntgelteRow)NewRow();
        }

        public class EntgelteRow : LeistungsdatenRow
        {
            internal EntgelteRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string Standort { get => Get<string>(); set => Set(value); }
            public string KHinternesKennzeichen { get => Get<string>(); set => Set(value); }
            public int Zeilennummer { get => Get<int>(); set => Set(value); }
            public string IKderKrankenkasse { get => Get<string>(); set => Set(value); }
            public string Entgeltart { get => Get<string>(); set => Set(value); }
            public double Entgeltbetrag { get => Get<double>(); set => Set(value); }
            public int Entgeltanzahl { get => Get<int>(); set => Set(value); }
            /// <summary>
            /// A missing value reads as false, so "no merge" and "not delivered" look the same
            /// unless IsNull is checked.
            /// </summary>
            public bool Fallzusammenführung { get => Get<bool>(); set => Set(value); }
            public string Fallzusammenführungsgrund { get => Get<string>(); set => Set(value); }
            public string Entgeltbereich { get => Get<string>(); set => Set(value); }
            public int TageOhneBerechnung { get => Get<int>(); set => Set(value); }
            /// <summary>
            /// A missing date reads as DateTime.MinValue. These three dates have SetXNull helpers
            /// for storing DBNull again.
            /// </summary>
            public DateTime AbrechnungVon { get => Get<DateTime>(); set => Set(value); }
            public DateTime AbrechnungBis { get => Get<DateTime>(); set => Set(value); }
            public DateTime TagDerBehandlung { get => Get<DateTime>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }

            /// <summary>
            /// The column name is passed explicitly, because CallerMemberName would otherwise
            /// supply this method's name, which is not a column.
            /// </summary>
            public void SetAbrechnungVonNull() => Set(null, nameof(AbrechnungVon));

            public void SetAbrechnungBisNull() => Set(null, nameof(AbrechnungBis));

            public void SetTagDerBehandlungNull() => Set(null, nameof(TagDerBehandlung));
        }

        public class FABDataTable : LeistungsdatenTable<FABRow>
        {
            public FABDataTable()
                : base(nameof(Leistungsdaten.FAB), builder => new FABRow(builder))
            {
            }

            public FABRow NewFABRow() => (FABRow)NewRow();
        }

        public class FABRow : LeistungsdatenRow
        {
            internal FABRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int IK { get => Get<int>(); set => Set(value); }
            public string Standort { get => Get<string>(); set => Set(value); }
            public string KHinternesKennzeichen { get => Get<string>(); set => Set(value); }
            public int Zeilennummer { get => Get<int>(); set => Set(value); }
            public string Fachabteilung { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// These dates have no SetXNull helper, but an unset cell still reads as
            /// DateTime.MinValue.
            /// </summary>
            public DateTime Aufnahmedatum { get => Get<DateTime>(); set => Set(value); }
            public DateTime Entlassungsdatum { get => Get<DateTime>(); set => Set(value); }
            public string FachIntern { get => Get<string>(); set => Set(value); }
            public string Station { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// Kept as a plain int. Abteilungstyp.IsValid accepts only 1 to 8, and a missing value
            /// reads 0, the same number that means no type.
            /// </summary>
            public int Abteilungstyp { get => Get<int>(); set => Set(value); }
            public string Entgeltbereich { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class FallDataTable : LeistungsdatenTable<FallRow>
        {
            public FallDataTable()
                : base(nameof(Leistungsdaten.Fall), builder => new FallRow(builder))
            {
            }

            public FallRow NewFallRow() => (FallRow)NewRow();
        }

        public class FallRow : LeistungsdatenRow
        {
            internal FallRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int IK { get => Get<int>(); set => Set(value); }
            public string Standort { get => Get<string>(); set => Set(value); }
            public string KHinternesKennzeichen { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// The insurer's IK is a string column, while this row's own IK is an int.
            /// </summary>
            public string IKderKrankenkasse { get => Get<string>(); set => Set(value); }
            public int Geburtsjahr { get => Get<int>(); set => Set(value); }
            public int Geburtsmonat { get => Get<int>(); set => Set(value); }
            public string Geschlecht { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// A string keeps leading zeros that an int column would drop.
            /// </summary>
            public string PLZ3 { get => Get<string>(); set => Set(value); }
            public DateTime Aufnahmedatum { get => Get<DateTime>(); set => Set(value); }
            public string Aufnahmeanlass { get => Get<string>(); set => Set(value); }
            public int Aufnahmegrund { get => Get<int>(); set => Set(value); }
            public int Aufnahmegewicht { get => Get<int>(); set => Set(value); }
            public DateTime Entlassungsdatum { get => Get<DateTime>(); set => Set(value); }
            public int Entlassungsgrund { get => Get<int>(); set => Set(value); }
            public int AlterinTagen { get => Get<int>(); set => Set(value); }
            public int AlterinJahren { get => Get<int>(); set => Set(value); }
            public int TagederBeurlaubung { get => Get<int>(); set => Set(value); }
            public string Patientennummer { get => Get<string>(); set => Set(value); }
            public int AnzahlinkurrenterDialyse { get => Get<int>(); set => Set(value); }
            public int VersorgungstagederNeugeborenen { get => Get<int>(); set => Set(value); }
            public int Beatmungsstunden { get => Get<int>(); set => Set(value); }
            /// <summary>
            /// Optional dates such as this one and Behandlungsendenachstat read DateTime.MinValue
            /// when missing.
            /// </summary>
            public DateTime Behandlungsbeginnvorstat { get => Get<DateTime>(); set => Set(value); }
            public int Tagevorstat { get => Get<int>(); set => Set(value); }
            public DateTime Behandlungsendenachstat { get => Get<DateTime>(); set => Set(value); }
            public int Tagenachstat { get => Get<int>(); set => Set(value); }
            public string IKVerlegungsKH { get => Get<string>(); set => Set(value); }
            public int TageausserhalbKHEntgG { get => Get<int>(); set => Set(value); }
            public int AnzahlEpisoden { get => Get<int>(); set => Set(value); }
            public int Regel1 { get => Get<int>(); set => Set(value); }
            public int Regel2 { get => Get<int>(); set => Set(value); }
            public int Regel3 { get => Get<int>(); set => Set(value); }
            public int HFA301 { get => Get<int>(); set => Set(value); }
            public string FachIntern { get => Get<string>(); set => Set(value); }
            public int TypHFA { get => Get<int>(); set => Set(value); }
            public int TeilstatAnzahl { get => Get<int>(); set => Set(value); }
            public string Entgeltbereich { get => Get<string>(); set => Set(value); }
            public int BeurlaubungstagePsy { get => Get<int>(); set => Set(value); }
            public bool Fallzusammenführung { get => Get<bool>(); set => Set(value); }
            public string Fallzusammenführungsgrund { get => Get<string>(); set => Set(value); }
            public string VersichertenID { get => Get<string>(); set => Set(value); }
            public string VertragskennzeichenP64Modell { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }

            /// <summary>
            /// After this call TypHFA reads 0, and IsNull("TypHFA") returns true.
            /// </summary>
            public void SetTypHFANull() => Set(null, nameof(TypHFA));
        }

        public class FusionenDataTable : LeistungsdatenTable<FusionenRow>
        {
            public FusionenDataTable()
                : base(nameof(Leistungsdaten.Fusionen), builder => new FusionenRow(builder))
            {
            }

            public FusionenRow NewFusionenRow() => (FusionenRow)NewRow();
        }

        public class FusionenRow : LeistungsdatenRow
        {
            internal FusionenRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int Zeilennummer { get => Get<int>(); set => Set(value); }
            public int IK { get => Get<int>(); set => Set(value); }
            /// <summary>
            /// Both IK columns in this row are int.
            /// </summary>
            public int IkDesMitgeliefertenKrankenhauses { get => Get<int>(); set => Set(value); }
            public DateTime FalldatenVon { get => Get<DateTime>(); set => Set(value); }
            public DateTime FalldatenBis { get => Get<DateTime>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class ICDDataTable : LeistungsdatenTable<ICDRow>
        {
            public ICDDataTable()
                : base(nameof(Leistungsdaten.ICD), builder => new ICDRow(builder))
            {
            }

            public ICDRow NewICDRow() => (ICDRow)NewRow();
        }

        public class ICDRow : LeistungsdatenRow
        {
            internal ICDRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int IK { get => Get<int>(); set => Set(value); }
            public string Standort { get => Get<string>(); set => Set(value); }
            public string KHinternesKennzeichen { get => Get<string>(); set => Set(value); }
            public int Zeilennummer { get => Get<int>(); set => Set(value); }
            public string Diagnoseart { get => Get<string>(); set => Set(value); }
            public string ICDVersion { get => Get<string>(); set => Set(value); }
            public string ICDKode { get => Get<string>(); set => Set(value); }
            public string Lokalisation1 { get => Get<string>(); set => Set(value); }
            public string Sicherheit1 { get => Get<string>(); set => Set(value); }
            public string SekICDKode { get => Get<string>(); set => Set(value); }
            public string Lokalisation2 { get => Get<string>(); set => Set(value); }
            public string Sicherheit2 { get => Get<string>(); set => Set(value); }
            public string GroupingRelevant { get => Get<string>(); set => Set(value); }
            public string Diagnosetyp { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// Fach301 is a string here and in OPSRow, while FallRow.HFA301 and the Fallgewichte
            /// tables use int. Building a FachId(int) from it needs parsing first.
            /// </summary>
            public string Fach301 { get => Get<string>(); set => Set(value); }
            public string FachIntern { get => Get<string>(); set => Set(value); }
            public string Station { get => Get<string>(); set => Set(value); }
            public string CleanCode1 { get => Get<string>(); set => Set(value); }
            public string CleanCode2 { get => Get<string>(); set => Set(value); }
            public string Entgeltbereich { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }

            /// <summary>
            /// Diagnosecode wie <see cref="IcdLine.ToDiagnoseCode"/>, rein informativ.
            /// </summary>
            public DiagnoseCode ToDiagnoseCode()
            {
                // Missing ICDKode or Lokalisation1 values pass null, because Get<string> turns
                // DBNull into null.
                return new DiagnoseCode(0, ICDKode, Lokalisation1);
            }

            /// <summary>
            /// Sekundär-Diagnosecode wie <see cref="IcdLine.ToSekundärDiagnoseCode"/>, rein informativ.
            /// </summary>
            public DiagnoseCode SecundaryToDiagnoseCode()
            {
                // Uses the secondary pair, SekICDKode and Lokalisation2, each of which is null
                // when missing.
                return new DiagnoseCode(0, SekICDKode, Lokalisation2);
            }
        }

        public class InfoDataTable : LeistungsdatenTable<InfoRow>
        {
            public InfoDataTable()
                : base(nameof(Leistungsdaten.Info), builder => new InfoRow(builder))
            {
            }

            public InfoRow NewInfoRow() => (InfoRow)NewRow();
        }

        public class InfoRow : LeistungsdatenRow
        {
            internal InfoRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string Datenerhebung { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// Like every date here, this reads as DateTime.MinValue when the cell holds DBNull.
            /// </summary>
            public DateTime DatumderErstellung { get => Get<DateTime>(); set => Set(value); }
            public string eMailAdresse { get => Get<string>(); set => Set(value); }
            public string DRGGrouper { get => Get<string>(); set => Set(value); }
            public DateTime Kostendatenvon { get => Get<DateTime>(); set => Set(value); }
            public DateTime Kostendatenbis { get => Get<DateTime>(); set => Set(value); }
            public string Softwarelösung { get => Get<string>(); set => Set(value); }
            public string Versionskennung { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class KostenDataTable : LeistungsdatenTable<KostenRow>
        {
            public KostenDataTable()
                : base(nameof(Leistungsdaten.Kosten), builder => new KostenRow(builder))
            {
            }

            public KostenRow NewKostenRow() => (KostenRow)NewRow();
        }

        public class KostenRow : LeistungsdatenRow
        {
            internal KostenRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string Standort { get => Get<string>(); set => Set(value); }
            public string KHinternesKennzeichen { get => Get<string>(); set => Set(value); }
            public string Kostenstellengruppe { get => Get<string>(); set => Set(value); }
            public string Kostenartengruppe { get => Get<string>(); set => Set(value); }
            public double Kostenwert { get => Get<double>(); set => Set(value); }
            public string Entgeltbereich { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// The only date column in this table. It reads as DateTime.MinValue when missing.
            /// </summary>
            public DateTime Pflegetag { get => Get<DateTime>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class KostenmodulDataTable : LeistungsdatenTable<KostenmodulRow>
        {
            public KostenmodulDataTable()
                : base(nameof(Leistungsdaten.Kostenmodul), builder => new KostenmodulRow(builder))
            {
            }

            public KostenmodulRow NewKostenmodulRow() => (KostenmodulRow)NewRow();
        }

        public class KostenmodulRow : LeistungsdatenRow
        {
            internal KostenmodulRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string Kostenstellengruppe { get => Get<string>(); set => Set(value); }
            public string Kostenartengruppe { get => Get<string>(); set => Set(value); }
            public string Kalkulationsverfahren { get => Get<string>(); set => Set(value); }
            public string Leistungsart { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class KrankenhausDataTable : LeistungsdatenTable<KrankenhausRow>
        {
            public KrankenhausDataTable()
                : base(nameof(Leistungsdaten.Krankenhaus), builder => new KrankenhausRow(builder))
            {
            }

            public KrankenhausRow NewKrankenhausRow() => (KrankenhausRow)NewRow();
        }

        public class KrankenhausRow : LeistungsdatenRow
        {
            internal KrankenhausRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string IK { get => Get<string>(); set => Set(value); }
            public string NamedesKrankenhauses { get => Get<string>(); set => Set(value); }
            public string ArtdesKrankenhauses { get => Get<string>(); set => Set(value); }
            public string ArtderTrägerschaft { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// Both bed counts read 0 when missing.
            /// </summary>
            public int AnzahlderaufgestelltenBetten { get => Get<int>(); set => Set(value); }
            public int AnzahlBettenPsy { get => Get<int>(); set => Set(value); }
            public string MerkmalZuAbschläge { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }
        }

        public class OPSDataTable : LeistungsdatenTable<OPSRow>
        {
            public OPSDataTable()
                : base(nameof(Leistungsdaten.OPS), builder => new OPSRow(builder))
            {
            }

            public OPSRow NewOPSRow() => (OPSRow)NewRow();
        }

        public class OPSRow : LeistungsdatenRow
        {
            internal OPSRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public int IK { get => Get<int>(); set => Set(value); }
            public string Standort { get => Get<string>(); set => Set(value); }
            public string KHinternesKennzeichen { get => Get<string>(); set => Set(value); }
            public int Zeilennummer { get => Get<int>(); set => Set(value); }
            public string OPSVersion { get => Get<string>(); set => Set(value); }
            public string OPSKode { get => Get<string>(); set => Set(value); }
            public DateTime OPSDatum { get => Get<DateTime>(); set => Set(value); }
            public string Lokalisation { get => Get<string>(); set => Set(value); }
            public int Beatmungsstunden { get => Get<int>(); set => Set(value); }
            public string BelegOP { get => Get<string>(); set => Set(value); }
            public string BelegAnae { get => Get<string>(); set => Set(value); }
            public string BelegHebamme { get => Get<string>(); set => Set(value); }
            public string GroupingRelevant { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// Unlike OPSDatum, this date has no SetXNull helper.
            /// </summary>
            public DateTime OPSDatumBis { get => Get<DateTime>(); set => Set(value); }
            public string Fach301 { get => Get<string>(); set => Set(value); }
            public string FachIntern { get => Get<string>(); set => Set(value); }
            public string Station { get => Get<string>(); set => Set(value); }
            public string CleanCode { get => Get<string>(); set => Set(value); }
            public string Entgeltbereich { get => Get<string>(); set => Set(value); }
            public int HausNr { get => Get<int>(); set => Set(value); }
            public int DlNr { get => Get<int>(); set => Set(value); }

            public void SetOPSDatumNull() => Set(null, nameof(OPSDatum));

            /// <summary>
            /// Prozedurcode wie <see cref="OpsLineExtensions.ToProzedurCode"/> mit Nummer 0, rein informativ.
            /// </summary>
            public ProzedurCode ToProzedurCode()
            {
                // IsNull is checked first because the OPSDatum getter would return
                // DateTime.MinValue for a missing date. This way ProzedurCode receives null
                // instead.
                return new ProzedurCode(0, OPSKode, Lokalisation, IsNull(nameof(OPSDatum)) ? (DateTime?)null : OPSDatum);
            }
        }

        public class GültigeFälleDataTable : LeistungsdatenTable<GültigeFälleRow>
        {
            public GültigeFälleDataTable()
                : base(nameof(Leistungsdaten.GültigeFälle), builder => new GültigeFälleRow(builder))
            {
            }

            public GültigeFälleRow NewGültigeFälleRow() => (GültigeFälleRow)NewRow();
        }

        public class GültigeFälleRow : LeistungsdatenRow
        {
            internal GültigeFälleRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string DRG { get => Get<string>(); set => Set(value); }
            public string MDC { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// FachId columns store the FachId objects themselves. A missing one reads as null,
            /// which differs from FachId.Krankenhaus.
            /// </summary>
            public FachId FachId301 { get => Get<FachId>(); set => Set(value); }
            public FachId FachId3xx { get => Get<FachId>(); set => Set(value); }
            public FachId FachId { get => Get<FachId>(); set => Set(value); }
            /// <summary>
            /// A missing value reads 0, the number Abteilungstyp uses for no type.
            /// </summary>
            public int Abteilungstyp { get => Get<int>(); set => Set(value); }
        }

        public class FallgewichteGSDataTable : LeistungsdatenTable<FallgewichteGSRow>
        {
            public FallgewichteGSDataTable()
                : base(nameof(Leistungsdaten.FallgewichteGS), builder => new FallgewichteGSRow(builder))
            {
            }

            public FallgewichteGSRow NewFallgewichteGSRow() => (FallgewichteGSRow)NewRow();
        }

        public class FallgewichteGSRow : LeistungsdatenRow
        {
            internal FallgewichteGSRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string DRG { get => Get<string>(); set => Set(value); }
            public string MDC { get => Get<string>(); set => Set(value); }
            /// <summary>
            /// The department is stored as two separate columns, the name as a string and the § 301
            /// key as an int, mirroring FachId.Fach and FachId.Fach301.
            /// </summary>
            public string Fach { get => Get<string>(); set => Set(value); }
            public int Fach301 { get => Get<int>(); set => Set(value); }
        }

        public class FallgewichteZalveroUeberliegerDataTable : LeistungsdatenTable<FallgewichteZalveroUeberliegerRow>
        {
            public FallgewichteZalveroUeberliegerDataTable()
                : base(nameof(Leistungsdaten.FallgewichteZalveroUeberlieger), builder => new FallgewichteZalveroUeberliegerRow(builder))
            {
            }

            public FallgewichteZalveroUeberliegerRow NewFallgewichteZalveroUeberliegerRow() => (FallgewichteZalveroUeberliegerRow)NewRow();
        }

        public class FallgewichteZalveroUeberliegerRow : LeistungsdatenRow
        {
            internal FallgewichteZalveroUeberliegerRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            public string DRG { get => Get<string>(); set => Set(value); }
            public string MDC { get => Get<string>(); set => Set(value); }
            public string Fach { get => Get<string>(); set => Set(value); }
            public int Fach301 { get => Get<int>(); set => Set(value); }
            /// <summary>
            /// This is the only column this table has beyond the four it shares with
            /// FallgewichteGSRow. A missing value reads 0.
            /// </summary>
            public int GewTypHaupt { get => Get<int>(); set => Set(value); }
        }
    }
}
