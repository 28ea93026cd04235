/*
 * Reads one split case-data record of the Plus 2019 layout into a read-only object. It merges the
 * other two case-line layouts here: VerweildauerIntensiv sits at position 33 as in FallLine2019,
 * and the HFA columns and FallStatus follow it at 34 to 38. That places each of them one position
 * later than in FallLinePlus2016. ToStringCore writes the 39 stored values back in that order, and
 * the Index properties give positions of selected columns in the raw array. Only the invoice dates
 * and a few constant counters are not read from the fields.
 */
namespace Zalvero.Formate.Paragraph21
{
  internal sealed class FallLinePlus2019 : FalldatenParagraph21Line, IFallLine, IFallzusammenführungLine, IFalldatenParagraph21Line, IParagraph21Line
  {
    /// <summary>
    /// Readonly backing fields for the four members overridden from FalldatenParagraph21Line;
    /// assigned only in the constructor.
    /// </summary>
    private readonly string ik;
    private readonly string standort;
    private readonly string entgeltbereich;
    private readonly string fallnummer;

    public FallLinePlus2019(string[] fields)
    {
      // Runs before the 39 GetField calls below, so the array is checked once up front.
      System.Guard.ThrowIfNull(fields, nameof (fields));
      this.ik = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 0));
      this.standort = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 1));
      // Entgeltbereich, Fallnummer, VersichertenID, VertragskennzeichenP64Modell and
      // Patientennummer skip CleanString. Any stray characters that CleanString would touch stay
      // in these values and in ToStringCore output.
      this.entgeltbereich = Paragraph21Line.GetField(fields, 2);
      this.fallnummer = Paragraph21Line.GetField(fields, 3);
      this.VersichertenID = Paragraph21Line.GetField(fields, 4);
      this.VertragskennzeichenP64Modell = Paragraph21Line.GetField(fields, 5);
      this.Krankenkasse = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 6));
      this.Geburtsjahr = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 7));
      this.Geburtsmonat = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 8));
      this.Geschlecht = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 9));
      this.PLZ = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 10));
      // Wohnort is the only field taken through Unquote.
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
      // Position 22 pairs with IndexPatientenNummer; changing one without the other would make
      // position-based lookups miss this column.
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
      // Reading a Plus 2016 record with this class would put its HFA301 value here and shift HFA,
      // TypHFA, AnzahlTeilstationäreLeistungen and FallStatus one position each.
      this.VerweildauerIntensiv = Paragraph21Line.CleanString(Paragraph21Line.GetField(fields, 33));
      this.HFA301 = Paragraph21Line.GetField(fields, 34);
      this.HFA = Paragraph21Line.GetField(fields, 35);
      this.TypHFA = Paragraph21Line.GetField(fields, 36);
      this.AnzahlTeilstationäreLeistungen = Paragraph21Line.GetField(fields, 37);
      // Position 38 is the last field read; the record carries 39 values in all.
      this.FallStatus = Paragraph21Line.GetField(fields, 38);
    }

    /// <summary>
    /// Constant positions shared with the other two case-line classes, since positions 0 to 32 line
    /// up in all three layouts.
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
    /// Fixed per class and marks the Plus 2019 layout.
    /// </summary>
    public override Paragraph21Version Paragraph21Version => Paragraph21Version.Paragraph21Plus2019;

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
    /// Urlaubstage and Versorgungstage are constant "0" and do not appear in ToStringCore output.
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
    /// Each instance reports one episode and zero merges of every kind; none of these values is
    /// read from the fields.
    /// </summary>
    public string AnzahlEpisoden => "1";

    public string ZusammenlegungenInnerhalb30Tage => "0";

    public string ZusammenlegungenKomplikation => "0";

    public string ZusammenlegungenRückverlegung => "0";

    /// <summary>
    /// Read from positions 34 to 38, not returned empty as in FallLine2019.
    /// </summary>
    public string HFA301 { get; }

    public string HFA { get; }

    public string TypHFA { get; }

    public string AnzahlTeilstationäreLeistungen { get; }

    public string FallStatus { get; }

    /// <summary>
    /// Explicit interface member that parses Beatmungsstunden through
    /// Paragraph21Helper.ConvertToInt on every access; the result is not stored.
    /// </summary>
    int IFallLine.Beatmungsstunden_int => Paragraph21Helper.ConvertToInt(this.Beatmungsstunden);

    public string Wohnort { get; }

    public string BesondererFallModellvorhaben { get; }

    /// <summary>
    /// Read from position 33; of the string properties, only DatumErsteSchlussrechnung and
    /// DatumLetzteRechnungskorrektur stay empty in this layout.
    /// </summary>
    public string VerweildauerIntensiv { get; }

    /// <summary>
    /// The invoice dates are not part of this layout and return empty strings; ToStringCore leaves
    /// them out.
    /// </summary>
    public string DatumErsteSchlussrechnung => string.Empty;

    public string DatumLetzteRechnungskorrektur => string.Empty;

    /// <summary>
    /// Emits the 39 stored values in constructor order with 38 semicolons; VerweildauerIntensiv
    /// sits between BesondererFallModellvorhaben and HFA301, matching position 33.
    /// </summary>
    protected override string ToStringCore()
    {
      return this.ik + ";" + this.standort + ";" + this.entgeltbereich + ";" + this.fallnummer + ";" + this.VersichertenID + ";" + this.VertragskennzeichenP64Modell + ";" + this.Krankenkasse + ";" + this.Geburtsjahr + ";" + this.Geburtsmonat + ";" + this.Geschlecht + ";" + this.PLZ + ";" + this.Wohnort + ";" + this.Aufnahmedatum + ";" + this.Aufnahmeanlass + ";" + this.Aufnahmegrund + ";" + this.Fallzusammenführung + ";" + this.Fallzusammenführungsgrund + ";" + this.Aufnahmegewicht + ";" + this.Entlassdatum + ";" + this.Entlassgrund + ";" + this.AlterTage + ";" + this.AlterJahre + ";" + this.Patientennummer + ";" + this.InterkurrenteDialysen + ";" + this.Beatmungsstunden + ";" + this.BehandlungsbeginnVorstationär + ";" + this.BehandlungstageVorstationär + ";" + this.BehandlungsendeNachstationär + ";" + this.BehandlungstageNachstationär + ";" + this.IkVerlegungsKh + ";" + this.BelegungstageAusserhalbKhEntgG + ";" + this.BeurlaubungstageImBpflvEntgeltbereich + ";" + this.BesondererFallModellvorhaben + ";" + this.VerweildauerIntensiv + ";" + this.HFA301 + ";" + this.HFA + ";" + this.TypHFA + ";" + this.AnzahlTeilstationäreLeistungen + ";" + this.FallStatus;
    }
  }
}
