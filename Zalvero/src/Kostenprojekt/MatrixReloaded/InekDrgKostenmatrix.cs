/*
 * Defines a cost matrix of eleven cost centres (rows) by ten cost types (columns); each cell is
 * addressed by a module string "centre.type", such as "4.6a". The base class uses these catalogues
 * to validate indices, build summary cells and compute sums. This class supplies only the row and
 * column lists, the list of plain modules and the modules that are masked for a given department
 * type. Instances are built through the internal constructor, for example by KostenmatrixFactory,
 * and CreateEmpty returns a fresh matrix with no stored cells.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using System;
using System.Collections.Generic;
using System.Linq;

public class InekDrgKostenmatrix: KostenmatrixBase
{
   /// <summary>
   /// Passing InekDrg as the type lets Add and KostenmatrixTuple refuse to combine this matrix with
   /// matrices of another type.
   /// </summary>
   internal InekDrgKostenmatrix() : base(KostenmatrixTyp.InekDrg)
   {
   }

   /// <summary>
   /// Because the attribute is marked as an error, any call fails to compile. The override still
   /// has to exist because the base class declares New abstract.
   /// </summary>
   [Obsolete("Renamed to CreateEmpty", true)]
   public override IKostenmatrix New()
   {
      return new InekDrgKostenmatrix();
   }

   public override IKostenmatrix CreateEmpty()
   {
      return new InekDrgKostenmatrix();
   } 

   #region Override GültigeKostenarten / GültigeKostenstellen / GültigeModule / BelegModule
   /// <summary>
   /// Every call yields new instances. Lookups against them work only because Kostenart compares by
   /// Nummer, not by reference.
   /// </summary>
   public override IEnumerable<Kostenart> GültigeKostenarten()
   {
      yield return new Kostenart { Nummer = "1", BezeichnungKurz = "ÄD", BezeichnungLang = "Personalkosten des ärztlichen Dienstes" };
      yield return new Kostenart { Nummer = "2", BezeichnungKurz = "PD", BezeichnungLang = "Personalkosten des Pflegedienstes" };
      yield return new Kostenart { Nummer = "3", BezeichnungKurz = "MTD / FD", BezeichnungLang = "Personalkosten des med.-techn. Dienstes und des Funktionsdienstes" };
      yield return new Kostenart { Nummer = "4a", BezeichnungKurz = "Arzneimittel", BezeichnungLang = "Sachkosten für Arzneimittel" };
      yield return new Kostenart { Nummer = "4b", BezeichnungKurz = "Arzn. Einzelk.", BezeichnungLang = "Einzelkosten für Arzneimittel" };
      yield return new Kostenart { Nummer = "5", BezeichnungKurz = "Implantate", BezeichnungLang = "Sachkosten für Implantate und Transplantate" };
      yield return new Kostenart { Nummer = "6a", BezeichnungKurz = "med. Bedarf", BezeichnungLang = "Sachkosten medizinischer Bedarf" };
      yield return new Kostenart { Nummer = "6b", BezeichnungKurz = "med.B. Einzelk.", BezeichnungLang = "Einzelkosten medizinischer Bedarf" };
      yield return new Kostenart { Nummer = "7", BezeichnungKurz = "med. Infrastr.", BezeichnungLang = "Personal- und Sachkosten der medizinischen Infrastruktur" };
      yield return new Kostenart { Nummer = "8", BezeichnungKurz = "nicht med. Infrastr.", BezeichnungLang = "Personal- und Sachkosten der nicht-medizinischen Infrastruktur" };
   }

   public override IEnumerable<Kostenstelle> GültigeKostenstellen()
   {
      yield return new Kostenstelle { Nummer = "1", BezeichnungKurz = "Station", BezeichnungLang = "Normalstation" };
      // IsAlternatingRow is set only on the even-numbered centres 2, 4, 6, 8 and 10.
      yield return new Kostenstelle { Nummer = "2", BezeichnungKurz = "Intensiv", BezeichnungLang = "Intensivstation", IsAlternatingRow = true };
      yield return new Kostenstelle { Nummer = "3", BezeichnungKurz = "Dialyse", BezeichnungLang = "Dialyseabteilung" };
      yield return new Kostenstelle { Nummer = "4", BezeichnungKurz = "OP", BezeichnungLang = "OP-Bereich", IsAlternatingRow = true };
      yield return new Kostenstelle { Nummer = "5", BezeichnungKurz = "Anästhesie", BezeichnungLang = "Anästhesie" };
      yield return new Kostenstelle { Nummer = "6", BezeichnungKurz = "Kreißsaal", BezeichnungLang = "Kreißsaal", IsAlternatingRow = true };
      yield return new Kostenstelle { Nummer = "7", BezeichnungKurz = "Kard. Diagn.", BezeichnungLang = "Kardio. Diagn./Therapie" };
      yield return new Kostenstelle { Nummer = "8", BezeichnungKurz = "Endo. Diagn.", BezeichnungLang = "Endosk. Diagn./Therapie", IsAlternatingRow = true };
      yield return new Kostenstelle { Nummer = "9", BezeichnungKurz = "Radiologie", BezeichnungLang = "Radiologie" };
      yield return new Kostenstelle { Nummer = "10", BezeichnungKurz = "Labor", BezeichnungLang = "Laboratorium", IsAlternatingRow = true };
      yield return new Kostenstelle { Nummer = "11", BezeichnungKurz = "Übrige Ber.", BezeichnungLang = "Übrige Bereiche" };
   }

   /// <summary>
   /// Lists all 110 combinations of the 11 centre numbers with the 10 cost-type numbers, in row
   /// order. Any pair missing here would be rejected by IsModulGültig and CreateKostenmodul.
   /// Summary indices such as "4.*" are not included; GültigeModuleMitSummen adds them.
   /// </summary>
   public override IEnumerable<string> GültigeModule()
   {
      return new[]
                {
                   "1.1", "1.2", "1.3", "1.4a", "1.4b", "1.5", "1.6a", "1.6b", "1.7", "1.8",
                   "2.1", "2.2", "2.3", "2.4a", "2.4b", "2.5", "2.6a", "2.6b", "2.7", "2.8",
                   "3.1", "3.2", "3.3", "3.4a", "3.4b", "3.5", "3.6a", "3.6b", "3.7", "3.8",
                   "4.1", "4.2", "4.3", "4.4a", "4.4b", "4.5", "4.6a", "4.6b", "4.7", "4.8",
                   "5.1", "5.2", "5.3", "5.4a", "5.4b", "5.5", "5.6a", "5.6b", "5.7", "5.8",
                   "6.1", "6.2", "6.3", "6.4a", "6.4b", "6.5", "6.6a", "6.6b", "6.7", "6.8",
                   "7.1", "7.2", "7.3", "7.4a", "7.4b", "7.5", "7.6a", "7.6b", "7.7", "7.8",
                   "8.1", "8.2", "8.3", "8.4a", "8.4b", "8.5", "8.6a", "8.6b", "8.7", "8.8",
                   "9.1", "9.2", "9.3", "9.4a", "9.4b", "9.5", "9.6a", "9.6b", "9.7", "9.8",
                   "10.1", "10.2", "10.3", "10.4a", "10.4b", "10.5", "10.6a", "10.6b", "10.7", "10.8",
                   "11.1", "11.2", "11.3", "11.4a", "11.4b", "11.5", "11.6a", "11.6b", "11.7", "11.8"
                };
   }

   /// <summary>
   /// The base indexer calls this on every cell access and, for any index returned here, hands out
   /// a fresh valueless module marked KeinWertDaBelegabteilung instead of the stored one. For
   /// example, type 6 masks "1.1", "4.1", "6.1", "5.1" and "6.3". Numbers not listed, including 1,
   /// mask nothing.
   /// </summary>
   protected override IEnumerable<string> BelegModule(Common.Abteilungstyp abteilungstyp)
   {
      // The arrays are rebuilt on each call. Concat chains them lazily, so the indexer's Contains
      // walks them in sequence.
      var belegungOP = new[] { "6.3" };
      var belegungIntensiv = new[] { "1.1", "4.1", "6.1" }; 
      var belegungInnere = new[] { "5.1" };
      switch (abteilungstyp.Nummer)
      {
         case 2:
           return belegungOP;
         case 3:
           return belegungIntensiv;
         case 4:
           return belegungIntensiv.Concat(belegungInnere);
         case 5:
           return belegungIntensiv.Concat(belegungOP);
         case 6:
            return belegungIntensiv.Concat(belegungInnere).Concat(belegungOP);

         default:
            return Enumerable.Empty<string>();
      }
   }
   #endregion
}
