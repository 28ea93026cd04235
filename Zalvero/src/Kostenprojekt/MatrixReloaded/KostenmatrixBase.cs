/*
 * Stores the cells of a cost matrix in a dictionary keyed by module string "centre.type" and
 * creates them lazily. The indexer builds and caches a Kostenmodul on first read, after
 * CreateKostenmodul has validated the index against the derived catalogues. Summary indices use
 * "*" for the centre, the type or both. SummenBerechnen fills row sums, column sums and the "*.*"
 * total from the plain modules. DurchFallzahlTeilen and MultiplyValues return a new matrix from
 * CreateEmpty, whereas Add and SetFallzahl change this one. Every cell read also consults
 * BelegModule with the current Abteilungstyp.
 */
namespace Zalvero.Kostenprojekt.MatrixReloaded;

using Zalvero.Common;

using System;
using System.Collections.Generic;
using System.Linq;

public abstract class KostenmatrixBase : IKostenmatrix
{
   /// <summary>
   /// Holds the cells keyed by the exact index string. Both plain and summary cells end up here
   /// once they have been read.
   /// </summary>
   private readonly Dictionary<string, Kostenmodul> _module;
   /// <summary>
   /// This set is filled on the first IsModulGültig call and never refreshed, so GültigeModule is
   /// expected to return a fixed list.
   /// </summary>
   private HashSet<string> _gültigeModule;

   public KostenmatrixTyp Typ { get; }

   protected KostenmatrixBase(KostenmatrixTyp typ)
   {
      this.Typ = typ;
      this._module = new Dictionary<string, Kostenmodul>();
   }

   #region Methoden 
   /// <summary>
   /// For an InekDrg matrix this yields 110 plain modules, then 11 row sums "n.*", 10 column sums
   /// "*.x" and "*.*", 132 indices in all.
   /// </summary>
   public IEnumerable<string> GültigeModuleMitSummen()
   {
      return this.GültigeModule()
         .Concat(this.GültigeKostenstellen().Select(ks => ks.Nummer + ".*"))
         .Concat(this.GültigeKostenarten().Select(ka => "*." + ka.Nummer))
         .Concat(new[] { "*.*" });
   }

   public bool IsModulGültig(string modul)
   {
      if (_gültigeModule == null)
      {
         _gültigeModule = new HashSet<string>(GültigeModule());
      }

      return _gültigeModule.Contains(modul);
   }

   public Kostenstelle Kostenstelle(string modul)
   {
      Guard.ThrowIfNullOrWhiteSpace(modul, nameof(modul));

      if (!modul.Contains("."))
      {
         throw new InvalidKostenmodulException(modul);
      }

      // For example, "4.6a" splits into "4" and "6a". A centre number missing from the catalogue
      // yields null from FirstOrDefault rather than an exception, and the full module is not
      // checked against the module list.
      var fields = modul.Split('.');
      if (fields[0] == "*")
      {
         return Zalvero.Kostenprojekt.MatrixReloaded.Kostenstelle.Summe;
      }
      else
      {
         return this.GültigeKostenstellen().FirstOrDefault(x => x.Nummer == fields[0]);
      }
   }

   public Kostenart Kostenart(string modul)
   {
      Guard.ThrowIfNullOrWhiteSpace(modul, nameof(modul));

      if (!modul.Contains("."))
      {
         throw new InvalidKostenmodulException(modul);
      }

      var fields = modul.Split('.');
      if (fields[1] == "*")
      {
         return Zalvero.Kostenprojekt.MatrixReloaded.Kostenart.Summe;
      }
      else
      {
         return this.GültigeKostenarten().FirstOrDefault(x => x.Nummer == fields[1]);
      }
   }

   /// <summary>
   /// Only plain modules that have a value are carried over; summary cells stay empty, so
   /// SummenBerechnen has to run again on the result. Masked department modules read back as fresh
   /// cells without a value and are therefore skipped.
   /// </summary>
   public IKostenmatrix DurchFallzahlTeilen()
   {
      var result = this.CreateEmpty();
      foreach (var modul in this.GültigeModule())
      {
         var wert = this[modul].Kostenwert;
         if (wert.HasValue)
         {
            var fallzahl = this[modul].Fallzahl;
            if (!fallzahl.HasValue)
            {
               // A value without a case count is treated as inconsistent, so the whole division
               // fails instead of skipping that module.
               throw new InvalidOperationException($"Modul {modul} hat Kostenwert, aber keine Fallzahl");
            }

            result[modul].Kostenwert = MathHelper.QuotientExt(wert.Value, fallzahl.Value);
            // A case count of 1 marks the copied value as already per case.
            result[modul].Fallzahl = 1;
            result[modul].Herkunft = this[modul].Herkunft;
            result[modul].Foreground = this[modul].Foreground;
            result[modul].Background = this[modul].Background;
            result[modul].DisplayFormatString = this[modul].DisplayFormatString;
            result[modul].Kostenstelle = this[modul].Kostenstelle;
            result[modul].Kostenart = this[modul].Kostenart;
         }
      }

      return result;
   }

   /// <summary>
   /// Builds a throwaway module for each plain index without caching it, and filters by centre
   /// number. Distinct relies on Kostenart's Nummer-based equality. The result follows module-list
   /// order.
   /// </summary>
   public IEnumerable<Kostenart> KostenartenInKostenstelle(Kostenstelle kostenstelle)
   {
      return
         GültigeModule()
            .Select(x => CreateKostenmodul(x))
            .Where(x => x.Kostenstelle.Nummer == kostenstelle.Nummer)
            .Select(x => x.Kostenart)
            .Distinct();
   }
   #endregion
   #region Metoden -> Abstract
   public abstract IEnumerable<Kostenstelle> GültigeKostenstellen();
   public abstract IEnumerable<Kostenart> GültigeKostenarten();
   public abstract IEnumerable<string> GültigeModule();

   [Obsolete("Renamed to CreateEmpty", true)]
   public abstract IKostenmatrix New();
   public abstract IKostenmatrix CreateEmpty();

   protected abstract IEnumerable<string> BelegModule(Abteilungstyp abteilungstyp);
   #endregion
   #region Private Methoden
   /// <summary>
   /// Validation rules: "*.*" is always accepted, "*.x" needs x in the cost-type catalogue, "y.*"
   /// needs y in the centre catalogue, and anything else must appear in GültigeModule. For example,
   /// "12.*" and "4.9" both throw InvalidKostenmodulException.
   /// </summary>
   protected Kostenmodul CreateKostenmodul(string index)
   {
      if (!index.Contains("."))
      {
         throw new InvalidKostenmodulException(index);
      }

      var fields = index.Split('.');
      var ksNummer = fields[0];
      var kaNummer = fields[1];

      //Gibt es überhaupt einen solchen Index in der Matrix?
      if (ksNummer == "*")
      {
         if (kaNummer != "*" && !GültigeKostenarten().Any(x => x.Nummer == kaNummer))
         {
            throw new InvalidKostenmodulException(index);
         }
      }
      else if (kaNummer == "*")
      {
         if (!GültigeKostenstellen().Any(x => x.Nummer == ksNummer))
         {
            throw new InvalidKostenmodulException(index);
         }
      }
      else if (!IsModulGültig(index))
      {
         throw new InvalidKostenmodulException(index);
      }

      // Validity is already established here, so Single finds its entry unless a catalogue lists
      // the same number twice, in which case it throws.
      var ks = ksNummer == "*" ? Zalvero.Kostenprojekt.MatrixReloaded.Kostenstelle.Summe : GültigeKostenstellen().Single(x => x.Nummer == ksNummer);
      var ka = kaNummer == "*" ? Zalvero.Kostenprojekt.MatrixReloaded.Kostenart.Summe : GültigeKostenarten().Single(x => x.Nummer == kaNummer);
      var modul = new Kostenmodul { Kostenstelle = ks, Kostenart = ka };

      return modul;
   }
   #endregion

   #region Public Properties
   /// <summary>
   /// Touches only plain modules and creates any cells not yet cached. A write to a masked
   /// department module lands on a throwaway instance and is not kept.
   /// </summary>
   public void SetFallzahl(int value)
   {
      foreach (var modul in this.GültigeModule())
      {
         this[modul].Fallzahl = value;
      }
   }

   /// <summary>
   /// Each call overwrites all sum cells. Missing values count as 0, so a row without any values
   /// gets a sum of 0, not null. Because the reads go through the indexer, masked department
   /// modules contribute 0.
   /// </summary>
   public void SummenBerechnen()
   {
      var modules = new HashSet<string>(GültigeModule());

      #region Zeilensummen
      foreach (var ks in GültigeKostenstellen())
      {
         var kostenwertZeile = 0.0m;
         foreach (var ka in GültigeKostenarten())
         {
            var item = ks.Nummer + "." + ka.Nummer;
            // The membership check skips centre/type pairs that GültigeModule does not list, which
            // CreateKostenmodul would otherwise reject with an exception.
            if (modules.Contains(item))
            {
               kostenwertZeile += this[item].Kostenwert ?? 0.0m;
            }
         }

         var sum = ks.Nummer + ".*";
         this[sum].Kostenwert = kostenwertZeile;
      }
      #endregion

      #region Spaltensummen
      // The total is accumulated only in the column pass, so each plain cell is counted exactly
      // once.
      var gesamt = 0.0m;
      foreach (var ka in GültigeKostenarten())
      {
         var kostenwertSpalte = 0.0m;
         foreach (var ks in GültigeKostenstellen())
         {
            var item = ks.Nummer + "." + ka.Nummer;
            if (modules.Contains(item))
            {
               kostenwertSpalte += this[item].Kostenwert ?? 0.0m;
               gesamt += this[item].Kostenwert ?? 0.0m;
            }
         }

         var sum = "*." + ka.Nummer;
         this[sum].Kostenwert = kostenwertSpalte;
      }
      #endregion

      this["*.*"].Kostenwert = gesamt;
   }

   /// <summary>
   /// Recomputes every sum cell as a side effect before returning the total.
   /// </summary>
   public decimal? Summe()
   {
      SummenBerechnen();
      return this["*.*"].Kostenwert;
   }

   public Abteilungstyp Abteilungstyp { get; set; }

   /// <summary>
   /// On the first read of, for example, "2.3", the cell is created and cached. The department
   /// check comes after caching, so a masked index still has a cached cell but callers receive a
   /// new masked instance on each read, and writes to that instance are lost.
   /// </summary>
   public Kostenmodul this[string index]
   {
      get 
      {
         // wenn nicht schon im Indexer enthalten, dann in Dictionary einfügen
         if (!this._module.ContainsKey(index))
         {
            var result = CreateKostenmodul(index);
            this._module.Add(index, result);
         }

         // Belegabteilung berücksichtigen
         if (this.BelegModule(this.Abteilungstyp).Contains(index))
         {
            var result = CreateKostenmodul(index);
            result.Herkunft = Kostenherkunft.KeinWertDaBelegabteilung;
            return result;
         }
         else
         {
            return this._module[index];
         }
      }
   }

   /// <summary>
   /// Convert.ToDecimal throws OverflowException for NaN, infinity or values outside the decimal
   /// range. Format, colours, case count and origin are copied even when a module has no value, but
   /// summary cells are not.
   /// </summary>
   public IKostenmatrix MultiplyValues(double faktor)
   {
      var faktorAsDezimal = Convert.ToDecimal(faktor);
      var result = this.CreateEmpty();
      foreach (var item in this.GültigeModule())
      {
         if (this[item].Kostenwert.HasValue)
         {
            result[item].Kostenwert = this[item].Kostenwert.Value * faktorAsDezimal;
         }

         result[item].DisplayFormatString = this[item].DisplayFormatString;
         result[item].Background = this[item].Background;
         result[item].Foreground = this[item].Foreground;
         result[item].Fallzahl = this[item].Fallzahl;
         result[item].Herkunft = this[item].Herkunft;
         result[item].Kostenstelle = this[item].Kostenstelle;
         result[item].Kostenart = this[item].Kostenart;
      }

      return result;
   }

   /// <summary>
   /// Adds in place over plain modules only, so existing sum cells become stale until
   /// SummenBerechnen runs again.
   /// </summary>
   public void Add(IKostenmatrix matrix)
   {
      Guard.ThrowIfNull(matrix, nameof(matrix));

      if (this.Typ != matrix.Typ)
      {
         throw new ArgumentException(ExceptionMessages.MatrixTypeMismatch, nameof(matrix));
      }

      foreach (var item in this.GültigeModule())
      {
         this[item].Kostenwert = Add(this[item].Kostenwert, matrix[item].Kostenwert);
      }
   }

   /// <summary>
   /// null plus null stays null, while null plus 5 gives 5. A value on either side counts as
   /// present.
   /// </summary>
   private static decimal? Add(decimal? kostenwert1, decimal? kostenwert2)
   {
      if (!kostenwert1.HasValue && !kostenwert2.HasValue)
      {
         return null;
      }

      return kostenwert1.GetValueOrDefault() + kostenwert2.GetValueOrDefault();
   }

   #endregion
}
