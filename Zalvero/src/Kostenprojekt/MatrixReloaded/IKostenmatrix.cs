namespace Zalvero.Kostenprojekt.MatrixReloaded;

using System.Collections.Generic;

/// <summary>
/// A cost matrix of cost centres by cost types; modules are keyed "costcentre.costtype", sums with
/// "*".
/// </summary>
public interface IKostenmatrix
{
   KostenmatrixTyp Typ { get; }

   Kostenmodul this[string index] { get; }

   IEnumerable<string> GültigeModule();
   IEnumerable<string> GültigeModuleMitSummen();
   IEnumerable<Kostenstelle> GültigeKostenstellen();
   IEnumerable<Kostenart> GültigeKostenarten();

   Kostenstelle Kostenstelle(string modul);
   Kostenart Kostenart(string modul);

   void SummenBerechnen();

   IKostenmatrix CreateEmpty();
}
