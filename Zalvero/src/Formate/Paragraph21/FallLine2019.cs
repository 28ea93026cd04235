/*
 * Turns one already split case-data record of the 2019 layout into a read-only object. The
 * constructor takes fields by fixed position, 0 to 33. It runs most of them through CleanString,
 * runs the place of residence through Unquote, and keeps a few exactly as GetField returns them.
 * The Index properties publish where selected columns sit in the raw array. ToStringCore writes
 * the stored values back out, joined with semicolons. Values this layout does not carry come back
 * as fixed constants or empty strings, so the class can serve the shared case-line interfaces
 * alongside the other layouts.
 */
namespace Zalvero.Formate.Paragraph21
{
  internal sealed class FallLine2019 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
  {
    /// <summary>
    /// Backing fields for the four members overridden from FalldatenParagraph21Line; they are
    /// readonly and written only in the constructor.
    /// </summary>
    private readonly string ik;
    private readonly string standort;
    private readonly string entgeltbereich;
    private readonly string fallnummer;

    public FallLine2019(string[] fields)
    {
      // Runs before any GetField call, so the array is checked once, up front, rather than at each
      // of the 34 reads below.
      System.Guard.ThrowIfNull(fields, nameof (fields));
      this.ik = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 0));
      this.standort = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 1));
      // Entgeltbereich and Fallnummer at positions 2 and 3 skip CleanString, as do VersichertenID,
      // VertragskennzeichenP64Modell and Patientennummer. Whatever CleanString would change in
      // them therefore stays in these properties and in ToStringCore output.
      this.entgeltbereich = Paragraph21Line.GetField(fields, 2);
      this.fallnummer = Paragraph21Line.GetField(fields, 3);
      this.VersichertenID = Paragraph21Line.GetField(fields, 4);
      this.VertragskennzeichenP64Modell = Paragraph21Line.GetField(fields, 5);
      this.Krankenkasse = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 6));
      this.Geburtsjahr = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 7));
      this.Geburtsmonat = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 8));
      this.Geschlecht = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 9));
      this.PLZ = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 10));
      // Wohnort is the only field taken through Unquote instead of CleanString.
      this.Wohnort = Paragraph21Line.Unquote(Paragraph21Line.GetField(fields, 11));
      this.Aufnahmedatum = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 12));
      this.Aufnahmeanlass = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 13));
      this.Aufnahmegrund = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 14));
      this.Fallzusammenführung = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 15));
      this.Fallzusammenführungsgrund = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 16));
      this.Aufnahmegewicht = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 17));
      this.Entlassdatum = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 18));
      this.Entlassgrund = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 19));
      this.AlterTage = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 20));
      this.AlterJahre = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 21));
      // Position 22 must stay in step with IndexPatientenNummer. The same pairing holds for
      // positions 4, 7, 8, 10 and 11 with their Index properties, and for 2 and 3 with
      // IndexEntgeltbereich and IndexFallnummer.
      this.Patientennummer = Paragraph21Line.GetField(fields, 22);
      this.InterkurrenteDialysen = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 23));
      this.Beatmungsstunden = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 24));
      this.BehandlungsbeginnVorstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 25));
      this.BehandlungstageVorstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 26));
      this.BehandlungsendeNachstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 27));
      this.BehandlungstageNachstationär = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 28));
      this.IkVerlegungsKh = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 29));
      this.BelegungstageAusserhalbKhEntgG = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 30));
      this.BeurlaubungstageImBpflvEntgeltbereich = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 31));
      this.BesondererFallModellvorhaben = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 32));
      // Position 33 is the last column read for this layout. There is no HFA or FallStatus column,
      // so those properties return empty strings further down.
      this.VerweildauerIntensiv = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 33));
    }

    /// <summary>
    /// These index values are constants, the same in all three case-line classes here, and must
    /// match the positions the constructor reads.
    /// </summary>
    public override int IndexEntgeltbereich => 2;

    public override int IndexFallnummer => 3;

    public int IndexPatientenNummer => 22;

    public int IndexVersichertenID => 4;

    public int IndexPLZ => 10;

    public int IndexWohnort => 11;

    public int IndexGeburtsjahr => 7;

    public int IndexGeburtsmonat => 8;

    /// <summary>
    /// Fixed per class; it tells callers which layout produced this record.
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Version2019;

    public override string IK => this.ik;

    public override string Standort => this.standort;

    public override string Entgeltbereich => this.entgeltbereich;

    public override string Fallnummer => this.fallnummer;

    public string VersichertenID { get; }

    public string VertragskennzeichenP64Modell { get; }

    public string Krankenkasse { get; }

    public string Geburtsjahr { get; }

    public string Geburtsmonat { get; }

    public string Geschlecht { get; }

    public string PLZ { get; }

    public string Aufnahmedatum { get; }

    public string Aufnahmeanlass { get; }

    public string Aufnahmegrund { get; }

    public string Fallzusammenführung { get; }

    public string Fallzusammenführungsgrund { get; }

    public string Aufnahmegewicht { get; }

    public string Entlassdatum { get; }

    public string Entlassgrund { get; }

    public string AlterTage { get; }

    public string AlterJahre { get; }

    /// <summary>
    /// Not part of the layout. It answers with the constant "0" rather than an empty string, and
    /// ToStringCore does not write it.
    /// </summary>
    public string Urlaubstage => "0";

    public string Patientennummer { get; }

    public string InterkurrenteDialysen { get; }

    public string Versorgungstage => "0";

    public string Beatmungsstunden { get; }

    public string BehandlungsbeginnVorstationär { get; }

    public string BehandlungstageVorstationär { get; }

    public string BehandlungsendeNachstationär { get; }

    public string BehandlungstageNachstationär { get; }

    public string IkVerlegungsKh { get; }

    public string BelegungstageAusserhalbKhEntgG { get; }

    public string BeurlaubungstageImBpflvEntgeltbereich { get; }

    /// <summary>
    /// Every instance reports one episode and zero merges; none of these four values comes from the
    /// fields.
    /// </summary>
    public string AnzahlEpisoden => "1";

    public string ZusammenlegungenInnerhalb30Tage => "0";

    public string ZusammenlegungenKomplikation => "0";

    public string ZusammenlegungenRückverlegung => "0";

    /// <summary>
    /// Columns absent from the 2019 layout return an empty string, so callers can't tell an absent
    /// column from an empty one.
    /// </summary>
    public string HFA301 => string.Empty;

    public string HFA => string.Empty;

    public string TypHFA => string.Empty;

    public string AnzahlTeilstationäreLeistungen => string.Empty;

    /// <summary>
    /// Explicit interface member that parses Beatmungsstunden through
    /// Paragraph21Helper.ConvertToInt on every access. Nothing is cached, and the result for an
    /// empty or non-numeric value depends on that helper.
    /// </summary>
    int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(this.Beatmungsstunden);

    public string Wohnort { get; }

    public string BesondererFallModellvorhaben { get; }

    public string VerweildauerIntensiv { get; }

    public string FallStatus => string.Empty;

    public string DatumErsteSchlussrechnung => string.Empty;

    public string DatumLetzteRechnungskorrektur => string.Empty;

    /// <summary>
    /// Emits the 34 stored values, positions 0 to 33, in constructor order with 33 semicolons
    /// between them; constant and empty properties are left out. Because cleaned and unquoted
    /// values are written, the result need not equal the input line.
    /// </summary>
    protected override string ToStringCore()
    {
      return this.ik + ";" + this.standort + ";" + this.entgeltbereich + ";" + this.fallnummer + ";" + this.VersichertenID + ";" + this.VertragskennzeichenP64Modell + ";" + this.Krankenkasse + ";" + this.Geburtsjahr + ";" + this.Geburtsmonat + ";" + this.Geschlecht + ";" + this.PLZ + ";" + this.Wohnort + ";" + this.Aufnahmedatum + ";" + this.Aufnahmeanlass + ";" + this.Aufnahmegrund + ";" + this.Fallzusammenführung + ";" + this.Fallzusammenführungsgrund + ";" + this.Aufnahmegewicht + ";" + this.Entlassdatum + ";" + this.Entlassgrund + ";" + this.AlterTage + ";" + this.AlterJahre + ";" + this.Patientennummer + ";" + this.InterkurrenteDialysen + ";" + this.Beatmungsstunden + ";" + this.BehandlungsbeginnVorstationär + ";" + this.BehandlungstageVorstationär + ";" + this.BehandlungsendeNachstationär + ";" + this.BehandlungstageNachstationär + ";" + this.IkVerlegungsKh + ";" + this.BelegungstageAusserhalbKhEntgG + ";" + this.BeurlaubungstageImBpflvEntgeltbereich + ";" + this.BesondererFallModellvorhaben + ";" + this.VerweildauerIntensiv;
    }
  }
}
