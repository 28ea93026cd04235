/*
 * Checks cost matrices built by KostenmatrixFactory for both layouts. It covers module counts,
 * keys of the form cost centre dot cost type with "*" wildcards for row, column and grand sums,
 * and rejection of keys outside a layout. It also covers hiding values for a department type, and
 * division by case count and scaling, which are expected to return new matrices and leave the
 * source alone. Last, it covers comparing two matrices by difference and colouring. Each test
 * creates its own matrices, so the tests share no state.
 */
using System;
using System.Linq;
using Xunit;
using Zalvero.Common;
using Zalvero.Kostenprojekt;
using Zalvero.Kostenprojekt.MatrixReloaded;

namespace Zalvero.Tests
{
    public class KostenprojektTests
    {
        [Fact]
        public void FactoryBautMatrizenMitSummenUndModulen()
        {
            var drg = KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg);
            Assert.Equal(KostenmatrixTyp.InekDrg, drg.Typ);
            // 110 value modules plus 11 and 10 line sums plus one grand total give 132.
            Assert.Equal(110, drg.GültigeModule().Count());
            Assert.Equal(110 + 11 + 10 + 1, drg.GültigeModuleMitSummen().Count());

            drg["1.2"].Kostenwert = 7m;
            drg["2.2"].Kostenwert = 3m;
            drg["2.4a"].Kostenwert = 5m;
            // 7 + 3 + 5 = 15. "2.*" adds centre 2, so 3 + 5 = 8, and "*.2" adds type 2 across
            // centres, so 7 + 3 = 10. Centre 3 has no values, so its sum is 0.
            Assert.Equal(15m, ((KostenmatrixBase)drg).Summe());
            Assert.Equal(8m, drg["2.*"].Kostenwert);
            Assert.Equal(10m, drg["*.2"].Kostenwert);
            Assert.Equal(0m, drg["3.*"].Kostenwert);
            Assert.Equal("4a", drg.Kostenart("2.4a").Nummer);
            Assert.Equal("*", drg.Kostenstelle("*.2").Nummer);

            var drg2016 = KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg2016);
            Assert.Equal(KostenmatrixTyp.InekDrg2016, drg2016.Typ);
            // The 2016 layout has 13 × 11 = 143 value modules.
            Assert.Equal(13 * 11, drg2016.GültigeModule().Count());
            drg2016["13.6c"].Kostenwert = 2m;
            drg2016["1.1"].Kostenwert = 1m;
            // SummenBerechnen is called before the total is read, and the total is expected to be
            // 2 + 1 = 3.
            drg2016.SummenBerechnen();
            Assert.Equal(3m, drg2016["*.*"].Kostenwert);

            // 6c and cost centre 12 exist only in the 2016 layout.
            Assert.Throws<InvalidKostenmodulException>(() => drg["1.6c"]);
            Assert.Throws<InvalidKostenmodulException>(() => drg["12.*"]);
            // Cost type 9 is rejected in a sum key as well.
            Assert.Throws<InvalidKostenmodulException>(() => drg["*.9"]);
            // A key without the dot separator is rejected.
            Assert.Throws<InvalidKostenmodulException>(() => drg["12"]);
        }

        [Fact]
        public void BelegabteilungZeigtKeineWerteInBelegmodulen()
        {
            // The cast gives access to Summe and Abteilungstyp.
            var matrix = (KostenmatrixBase)KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg);
            matrix["1.1"].Kostenwert = 5m;
            matrix["1.2"].Kostenwert = 2m;
            Assert.Equal(7m, matrix.Summe());

            // With department type 3, module 1.1 is expected to read as null with origin
            // KeinWertDaBelegabteilung while 1.2 keeps its value, so the sum drops from 7 to 2.
            matrix.Abteilungstyp = new Abteilungstyp(3);
            Assert.Null(matrix["1.1"].Kostenwert);
            Assert.Equal(Kostenherkunft.KeinWertDaBelegabteilung, matrix["1.1"].Herkunft);
            Assert.Equal(2m, matrix.Summe());
        }

        [Fact]
        public void TeilenUndMultiplizierenGebenNeueMatrizen()
        {
            var matrix = (KostenmatrixBase)KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg);
            matrix["2.2"].Kostenwert = 100m;
            matrix["2.2"].Fallzahl = 4;
            matrix["3.1"].Kostenwert = 9m;
            matrix["3.1"].Fallzahl = 0;

            // 100 / 4 = 25, and the case count becomes 1. A value of 9 with a case count of 0 is
            // expected to give 0 rather than fail, unset modules stay null, and the source keeps
            // 100.
            var geteilt = matrix.DurchFallzahlTeilen();
            Assert.Equal(25m, geteilt["2.2"].Kostenwert);
            Assert.Equal(1, geteilt["2.2"].Fallzahl);
            Assert.Equal(0m, geteilt["3.1"].Kostenwert);
            Assert.Null(geteilt["1.1"].Kostenwert);
            Assert.Equal(100m, matrix["2.2"].Kostenwert);

            // 100 × 1.5 = 150, while the case count 4 is kept.
            var mal = matrix.MultiplyValues(1.5);
            Assert.Equal(150m, mal["2.2"].Kostenwert);
            Assert.Equal(4, mal["2.2"].Fallzahl);
            Assert.Null(mal["1.1"].Kostenwert);
            Assert.Equal(100m, matrix["2.2"].Kostenwert);

            matrix["4.1"].Kostenwert = 1m;
            // Module 4.1 gets a value but its case count is never set, and division is then
            // expected to throw.
            Assert.Throws<InvalidOperationException>(() => matrix.DurchFallzahlTeilen());
        }

        [Fact]
        public void DifferenzUndEinfaerbenVergleichenZweiMatrizen()
        {
            var a = KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg);
            var b = KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg);
            a["1.1"].Kostenwert = 120m;
            b["1.1"].Kostenwert = 100m;
            a["2.2"].Kostenwert = 10m;
            a["3.1"].Kostenwert = 50m;
            b["3.1"].Kostenwert = 80m;

            // Matrix1 holds a − b, so 120 − 100 = 20. Matrix2 holds that difference relative to b,
            // so 20 / 100 = 0.2, shown as a percentage. For 2.2, with b empty, the expected values
            // are 10 and −1. The differences 20 + 10 − 30 add to a total of 0.
            var diff = KostenmatrixTuple.Differenz(new KostenmatrixTuple(a, b));
            Assert.Equal(20m, diff.Matrix1["1.1"].Kostenwert);
            Assert.Equal(0.2m, diff.Matrix2["1.1"].Kostenwert);
            Assert.Equal("p2", diff.Matrix2["1.1"].DisplayFormatString);
            Assert.Equal(10m, diff.Matrix1["2.2"].Kostenwert);
            Assert.Equal(-1m, diff.Matrix2["2.2"].Kostenwert);
            Assert.Null(diff.Matrix1["4.1"].Kostenwert);
            Assert.Equal(0m, diff.Matrix1["*.*"].Kostenwert);

            var palette = KostenmatrixTuplePalette.Screen;
            // Colouring marks modules of a: 1.1, above b, is red, and 3.1, below b, is green.
            // Module 2.2, where b is empty, stays white, and b keeps white backgrounds.
            new KostenmatrixTuple(a, b).Einfärben(palette);
            Assert.Equal(palette.Rot.Background, a["1.1"].Background);
            Assert.Equal(palette.Rot.Foreground, a["1.1"].Foreground);
            Assert.Equal(palette.Grün.Background, a["3.1"].Background);
            Assert.Equal(palette.Grün.Background, a["*.*"].Background);
            Assert.True(a["2.2"].Background.IsWhite);
            Assert.True(b["1.1"].Background.IsWhite);

            var drg2016 = KostenmatrixFactory.Create(KostenmatrixTyp.InekDrg2016);
            // Matrices of different layouts cannot be paired.
            Assert.Throws<ArgumentException>(() => new KostenmatrixTuple(a, drg2016));
        }
    }
}
