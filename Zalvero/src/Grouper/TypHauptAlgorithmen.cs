using Zalvero.Formate;
using Zalvero.Formate.Paragraph21;
using System;
using System.Collections.ObjectModel;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Ermittelt den Hauptabteilungstyp ("TypHFA") für ein <see cref="IGroupableFall"/>.
    /// </summary>
    public abstract class TypHauptAlgorithmus
    {
        protected TypHauptAlgorithmus() { }

        /// <summary>
        /// Ermittelt den Hauptabteilungstyp ("TypHFA") für einen Fall.
        /// </summary>
        /// <param name="spec">Grouper-Spezifikation, die für die Gruppierung genutzt wird.</param>
        /// <param name="fall"><see cref="IGroupableFall"/>, für den der Hauptabteilungstyp ermittelt werden soll. Muss bereits gruppiert worden sein.</param>
        /// <param name="fabLines"><see cref="IFabLine"/>s des Falles.</param>
        /// <param name="opsLines"><see cref="IOpsLine"/>s des Falles.</param>
        public abstract int TypHfa(IDrgSpezifikation spec, IGroupableFall fall,
            ReadOnlyCollection<IFabLine> fabLines, ReadOnlyCollection<IOpsLine> opsLines);

        public abstract string Name { get; }
    }

    /// <summary>
    /// Grouper-Implemenation mit GSRG
    /// </summary>
    public sealed class TypHauptAlgorithmusMitGsrg : TypHauptAlgorithmus
    {
        /// <summary>
        /// Double-checked locking; volatile keeps a half-built instance from being seen across
        /// threads.
        /// </summary>
        private static volatile TypHauptAlgorithmus _instance;
        private static readonly object SyncRoot = new object();

        private TypHauptAlgorithmusMitGsrg() { }

        public static TypHauptAlgorithmus Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new TypHauptAlgorithmusMitGsrg();
                        }
                    }
                }
                return _instance;
            }
        }

        public override string Name
        {
            get
            {
                return
                    "OPS mit GSRG-Auswertung";
            }
        }

        /// <summary>
        /// Ermittelt den Typ der Haupt-Fachabteilung für dieses OpsLine entsprechend der Regeln aus den InEK-Grouper-Manuals (absteigende Rang-Reihenfolge):
        /// F = Fach-Abt
        /// S = Sonder-Abt (bzw. Sonder-Ebene)
        /// B = Beleg-Abt
        /// H = Honorar-Abt
        /// V = Vertrags-Arzt-Abt
        /// A = Kostenstelle
        /// Nur die Datensätze mit den relevanten GSRGs gehen in die Auswertung ein.
        /// Abteilungstyp
        /// 0 - Undefiniert
        /// 1 - Fall (F)
        /// 2 - Sonderfall (S)
        /// 3 - Beleg (Operateur) (B)
        /// 4 - Beleg (Anästhesist) (B)
        /// 5 - Beleg (Tagesklinik) (B)
        /// 6 - Honorar (H) (seit GROUPER v3.16)
        /// 7 - Kostenstelle (A) (seit GROUPER v3.16)
        /// 8 - Vertragsarztabteilungstyp (V) (seit GROUPER v4.1)
        /// </summary>
        public override int TypHfa(IDrgSpezifikation spec, IGroupableFall fall,
            ReadOnlyCollection<IFabLine> fabLines, ReadOnlyCollection<IOpsLine> opsLines)
        {
            // Both algorithms read grouping results from the case, such as its GSRG, so an
            // ungrouped case is rejected before any work is done.
            if (!fall.IsGrouped)
            {
                throw new ArgumentException("Fall muss gruppiert sein!", nameof(fall));
            }
            if (FabLine.Hauptabteilungsfall(fabLines))
            {
                // Procedure positions run from 1 to 100. Positions beyond opsLines.Count are
                // skipped, so an empty list falls through to the default.
                for (int i = 1; i <= 100; i++)
                {
                    // The length check runs first, so the GSRG lookup is made only for positions
                    // that exist. Only grouping-relevant procedures count.
                    if (i <= opsLines.Count && spec.GetGSRG(fall.GSRG, i).GroupingRelevant)
                    {
                        IOpsLine opsLine = opsLines[i - 1];
                        // In a main-department case, only a special department (2) can override
                        // the result. The first relevant match wins, otherwise the result is 1.
                        if (OpsLine.AbteilungstypStatic(opsLine) == 2)
                        {
                            return OpsLine.AbteilungstypStatic(opsLine);
                        }
                    }
                }
                return 1;
            }
            for (int j = 1; j <= 100; j++)
            {
                if (j <= opsLines.Count && spec.GetGSRG(fall.GSRG, j).GroupingRelevant)
                {
                    IOpsLine opsLine = opsLines[j - 1];
                    // Outside the main department, the first relevant procedure with a type above
                    // 1 decides. Order in the list matters, not rank.
                    if (OpsLine.AbteilungstypStatic(opsLine) > 1)
                    {
                        return OpsLine.AbteilungstypStatic(opsLine);
                    }
                }
            }
            // This is the default for a non-main-department case with no relevant procedure above
            // type 1.
            return 3;
        }
    }

    /// <summary>
    /// Grouper-Implemenation OHNE GSRG
    /// F = Fach-Abt
    /// Abteilungstyp
    /// 0 - Undefiniert
    /// 1 - Fall (F)
    /// 2 - Sonderfall (S)
    /// 3 - Beleg (Operateur) (B)
    /// 4 - Beleg (Anästhesist) (B)
    /// 5 - Beleg (Tagesklinik) (B)
    /// 6 - Honorar (H) (seit GROUPER v3.16)
    /// 7 - Kostenstelle (A) (seit GROUPER v3.16)
    /// 8 - Vertragsarztabteilungstyp (V) (seit GROUPER v4.1)
    /// </summary>
    public sealed class TypHauptAlgorithmusOhneGsrg : TypHauptAlgorithmus
    {
        private static volatile TypHauptAlgorithmus _instance;
        private static readonly object SyncRoot = new object();

        private TypHauptAlgorithmusOhneGsrg() { }

        public static TypHauptAlgorithmus Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new TypHauptAlgorithmusOhneGsrg();
                        }
                    }
                }
                return _instance;
            }
        }

        public override string Name
        {
            get
            {
                return "OPS ohne GSRG-Auswertung";
            }
        }

        /// <summary>
        /// Ermittelt den Typ der Haupt-Fachabteilung für dieses OpsLine entsprechend der Regeln aus den InEK-Grouper-Manuals (absteigende Rang-Reihenfolge):
        /// F = Fach-Abt
        /// S = Sonder-Abt (bzw. Sonder-Ebene)
        /// B = Beleg-Abt
        /// H = Honorar-Abt
        /// V = Vertrags-Arzt-Abt
        /// A = Kostenstelle
        /// Abteilungstyp
        /// 0 - Undefiniert
        /// 1 - Fall (F)
        /// 2 - Sonderfall (S)
        /// 3 - Beleg (Operateur) (B)
        /// 4 - Beleg (Anästhesist) (B)
        /// 5 - Beleg (Tagesklinik) (B)
        /// 6 - Honorar (H) (seit GROUPER v3.16)
        /// 7 - Kostenstelle (A) (seit GROUPER v3.16)
        /// 8 - Vertragsarztabteilungstyp (V) (seit GROUPER v4.1)
        /// </summary>
        public override int TypHfa(IDrgSpezifikation spec, IGroupableFall fall,
            ReadOnlyCollection<IFabLine> fabLines, ReadOnlyCollection<IOpsLine> opsLines)
        {
            if (!fall.IsGrouped)
            {
                throw new ArgumentException("Fall muss gruppiert sein!", nameof(fall));
            }

            // Without GSRG evaluation, all procedures take part, combined into a single value.
            int kumulierterAbteilungstyp = OpsLine.KumulierterAbteilungstyp(opsLines);
            if (FabLine.Hauptabteilungsfall(fabLines))
            {
                if (kumulierterAbteilungstyp == 2)
                {
                    return 2;
                }
                return 1;
            }
            // Values 2 and 3 both map to 3 here; only types above 3 are passed through.
            if (kumulierterAbteilungstyp > 3)
            {
                return kumulierterAbteilungstyp;
            }
            return 3;
        }
    }
}
