/*
 * Checks how AbstractDrgSpezifikation answers lookups from what a subclass supplies. TestSpec
 * supplies one DRG F62A, one MDC, one GST and one base DRG text through the Build and BasisDRGs
 * overrides. It fixes the rest of the abstract surface to empty lists, pass-through texts or null.
 * GetEffektivGewicht and CreateZe throw NotSupportedException, so a lookup that reaches them fails
 * the test. TypHfaSpec derives from TestSpec and replaces GSRG and Zusatzentgelt handling.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xunit;
using Zalvero.Common.Kataloge;
using Zalvero.Grouper;

namespace Zalvero.Tests
{
    public partial class GrouperTests
    {
        /// <summary>
        /// Stands in for the caller's catalogue: one DRG, one MDC, one GST, one base DRG.
        /// </summary>
        private class TestSpec : AbstractDrgSpezifikation
        {
            /// <summary>
            /// The base receives the default SpezifikationEnum value; no assertion here depends on
            /// which value that is.
            /// </summary>
            public TestSpec() : base(default(SpezifikationEnum)) { }

            /// <summary>
            /// The first three characters name the base DRG and the rest is its text, which F62A
            /// reports as DRG3Klartext.
            /// </summary>
            protected override string BasisDRGs() => "F62 Herzinsuffizienz und Schock";
            /// <summary>
            /// The keys are two-digit codes, yet the test finds them with "5" and "0", so short
            /// codes are matched against the two-digit key.
            /// </summary>
            protected override Dictionary<string, string> BuildMdcListe() => new Dictionary<string, string> { { "05", "Kreislaufsystem" } };
            protected override Dictionary<string, string> BuildGstListe() => new Dictionary<string, string> { { "00", "normal" } };
            protected override Dictionary<string, string> BuildGhmvListe() => new Dictionary<string, string>();
            /// <summary>
            /// This single entry is the whole DRG table, so any other code, such as X99Z, falls
            /// through to the unknown-DRG placeholder.
            /// </summary>
            protected override IEnumerable<AbrechnungsDRG> BuildDrgListe()
            {
                // Weight 1.5 for main departments, none for type 2.
                yield return new AbrechnungsDRG(this, "F62A", SGS.na, null, "05", Partition.M, "Herzinsuffizienz", 1.5, 0, 1.1, 1, 1, 1,
                    10.0, 3, 0.2, 0.15, 20, 0.1, 0.08, 0.12, 0.1, false, false, false, false, false, true);
            }
            /// <summary>
            /// Returns 1 for any typHfa and mdc. GetGewTypHaupt uses this value when a type has no
            /// weight of its own.
            /// </summary>
            protected override int TypHauptFallback(int typHfa, string mdc) => 1;

            /// <summary>
            /// Throws, so any path through the effective weight fails loudly instead of returning a
            /// made-up value.
            /// </summary>
            protected override GewichtungsErgebnis GetEffektivGewicht(AbrechnungsDRG drg, string mdc, int vwd, int entlGrund, int typHfa,
                int aufArt, bool behandlungImVerlegendenHausUnter24h, bool teilstationär, string fallzusammenführungsgrund) => throw new NotSupportedException();
            protected override ZusatzentgeltManager CreateZe() => throw new NotSupportedException();
            public override int Datenjahr => 2024;
            public override string Name => "Test";
            public override FpKatalogEnum FpKatalog => default(FpKatalogEnum);
            /// <summary>
            /// The property is settable so one TypHfaSpec instance can switch between
            /// TypHauptAlgorithmusOhneGsrg and TypHauptAlgorithmusMitGsrg.
            /// </summary>
            public override TypHauptAlgorithmus TypHauptAlgorithmus { get; set; }
            public override IDiagnosenKatalog DiagnosenKatalog() => null;
            public override IProzedurenKatalog ProzedurenKatalog() => null;
            public override string GetGageKlartext(string gage) => gage;
            public override IGdxInfo GetGDX(string gdx, int codeNr) => null;
            public override IGsrgInfo GetGSRG(string gsrg, int codeNr) => null;
            public override string GetGleaveKlartext(string glos) => glos;
            public override string GetGlosKlartext(string glos) => glos;
            public override string GetGsdfKlartext(string gsdf) => gsdf;
            public override string GetGsepKlartext(string gsep) => gsep;
            public override string GetGsexKlartext(string gsex) => gsex;
            public override string GetGpdxKlartext(string gpdx) => gpdx;
            public override string GetGentryKlartext(string gentry) => gentry;
            public override string GetGadmmodeKlartext(string gadmmode) => gadmmode;
            /// <summary>
            /// Each access builds a new empty dictionary, so a change made by a caller never
            /// carries over to the next read.
            /// </summary>
            public override Dictionary<string, string> GageListe => new Dictionary<string, string>();
            public override Dictionary<string, string> GlosListe => new Dictionary<string, string>();
            public override Dictionary<string, string> GsdfListe => new Dictionary<string, string>();
            public override Dictionary<string, string> GsepListe => new Dictionary<string, string>();
            public override Dictionary<string, string> GsexListe => new Dictionary<string, string>();
            public override Dictionary<string, string> GEntryListe => new Dictionary<string, string>();
            public override Dictionary<string, string> GAdmModeListe => new Dictionary<string, string>();
            public override bool IstAufnahmeverlegung(int entlassgrund, int aufnahmeart, bool behandlungImVerlegendenHausUnter24h) => false;
            public override bool IstEntlassverlegung(int entlassgrund, int aufnahmeart, bool behandlungImVerlegendenHausUnter24h) => false;
            public override Verlegungskategorie GetVerlegungskategorie(int entlassgrund, int aufnahmeart,
                bool behandlungImVerlegendenHausUnter24h, string fallzusammenführungsgrund) => default(Verlegungskategorie);
            /// <summary>
            /// Returns the shared NotSupported collection, whose single manager reports None for a
            /// procedure, as FdaIbrUndMindestmengen checks.
            /// </summary>
            public override ReadOnlyCollection<MindestmengenManager> Mindestmengen(bool nativeOnly) => MindestmengenManager.NotSupported;
            public override DateTime Zertifizierungsdatum => new DateTime(2024, 1, 1);
            public override GrouperInput ZertifizierungInput(string s) => throw new NotSupportedException();
            public override string ZertifizierungOutput(GrouperInput input, GrouperOutput output) => throw new NotSupportedException();
            public override bool MitMutterAbgerechnetesNeugeborenes(string drg, bool kurz24Std, string aufnahmeAnlass) => false;
            public override BehandlungTeilstationäreEnum BehandlungTeilstationäre => BehandlungTeilstationäreEnum.Standard;
            public override bool IstÜbergangsgrouper => false;
            public override InvestitionsBewertungsrelationenKatalog IBR => new LeererInvestitionsBewertungsrelationenKatalog();
        }

        [Fact]
        public void SpezifikationLiefertDrgUndKlartexte()
        {
            IDrgSpezifikation spec = new TestSpec();
            // Lookup ignores case: "f62a" finds F62A.
            var drg = spec.GetDRG("f62a");
            Assert.Equal("F62A", drg.Drg);
            Assert.Equal("Herzinsuffizienz und Schock", drg.DRG3Klartext);
            // An unknown code gives a placeholder DRG whose code is "????" rather than null, so
            // its fields can be read without a null check.
            Assert.Equal("????", spec.GetDRG("X99Z").Drg);

            // An MDC missing from the list gives the text "<Ungültige MDC>" instead of an
            // exception.
            Assert.Equal("Kreislaufsystem", spec.GetMdcKlartext("5"));
            Assert.Equal("<Ungültige MDC>", spec.GetMdcKlartext("99"));
            Assert.Equal("normal", spec.GetGstKlartext("0"));

            // Type 2 has no weight, so the fallback gives 1; an invalid type counts as 1.
            Assert.Equal(1, spec.GetGewTypHaupt(drg, 2, "05"));
            // Type 3 comes back unchanged.
            Assert.Equal(3, spec.GetGewTypHaupt(drg, 3, "05"));
            Assert.Equal(1, spec.GetGewTypHaupt(drg, 9, "05"));
        }
    }
}
