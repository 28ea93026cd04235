/*
 * Tests TypHfa and Zusatzentgelt detection on a TypHfaSpec. GruppierterFall attaches a
 * GrouperOutput with DRG F62A and a chosen GSRG string. Fab turns "department:times" strings into
 * FAB lines, and Ops turns each three-flag string into one OPS line. TypHfa reads departments and
 * Beleg flags from these lines. Under TypHauptAlgorithmusMitGsrg it also reads the grouped GSRG
 * string, whose character n goes with the nth OPS line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;
using Zalvero.Common.Kataloge;
using Zalvero.Formate;
using Zalvero.Formate.Paragraph21;
using Zalvero.Grouper;

namespace Zalvero.Tests
{
    public partial class GrouperTests
    {
        /// <summary>
        /// The caller's specification for TypHFA and Zusatzentgelte: GSRG has one flag a procedure
        /// ('1' = relevant for grouping); ZE01 is paid for 8-839.8 with one more character.
        /// </summary>
        private sealed class TypHfaSpec : TestSpec
        {
            /// <summary>
            /// Carries only the one flag that TypHfa reads.
            /// </summary>
            private sealed class Gsrg : IGsrgInfo
            {
                public bool GroupingRelevant { get; set; }
            }

            private sealed class TestZe : ZusatzentgeltManager
            {
                protected override Dictionary<string, string> GetZeListe() => new Dictionary<string, string> { { "ZE01", "Testentgelt" } };
                protected override Dictionary<string, double?> GetErlöse() => new Dictionary<string, double?> { { "ZE01", 100.0 } };
                /// <summary>
                /// Every ZE maps to the same pattern, which MöglichesZusatzentgelt passes to
                /// FallHatEineProzedur together with the procedure's date.
                /// </summary>
                public override string OpsFürZusatzentgelt(string ze) => "8-839.8*";
                /// <summary>
                /// An empty string means no Zusatzentgelt for this procedure; ZE01 needs DRG F62A
                /// and a matching procedure on that date.
                /// </summary>
                protected override string MöglichesZusatzentgelt(IFall fall, ProzedurCode ops, string drg) =>
                    drg == "F62A" && FallHatEineProzedur(fall, ops.Datum, OpsFürZusatzentgelt("ZE01")) ? "ZE01" : string.Empty;
            }

            /// <summary>
            /// codeNr is 1-based. For "01", code 1 reads '0' and is not relevant, while code 2
            /// reads '1' and is.
            /// </summary>
            public override IGsrgInfo GetGSRG(string gsrg, int codeNr) => new Gsrg { GroupingRelevant = gsrg[codeNr - 1] == '1' };
            protected override ZusatzentgeltManager CreateZe() => new TestZe();
        }

        private static Datensatz GruppierterFall(string gsrg)
        {
            var fall = new Datensatz { Fallnummer = "F0001" };
            // Only the DRG and the GSRG argument matter to these tests; the other positional
            // values stay fixed.
            fall.GrouperOutput = new GrouperOutput("F62A", "05", "0", "00", "0", "0", "69", "0", "0", "0", "0", "0", "1", "0", gsrg, "0", "0");
            return fall;
        }

        private static ReadOnlyCollection<IFabLine> Fab(params string[] abteilungTage) =>
            abteilungTage.Select(x => (IFabLine)new FabLine("260100001;771234000;DRG;F0001;771234000;" + x.Split(':')[0] + ";20200101" + x.Split(':')[1] + ";N"))
                .ToList().AsReadOnly();

        /// <summary>Beleg flags of one OPS line each, as "J"/"N" for operator, anaesthetist, midwife.</summary>
        private static ReadOnlyCollection<IOpsLine> Ops(params string[] beleg) =>
            beleg.Select(x => (IOpsLine)new OpsLine("260100001;771234000;DRG;F0001;2020;5-820.00;;202001021000;" + string.Join(";", x.ToCharArray())))
                .ToList().AsReadOnly();

        [Fact]
        public void TypHfaAusHauptabteilungUndBelegkennzeichen()
        {
            var spec = new TypHfaSpec();
            // The department with the longest stay decides: BA (Beleg) here, HA in the second set.
            var beleg = Fab("HA0100:0800;202001020800", "BA2300:0800;202001050800");
            var haupt = Fab("HA0100:0800;202001040800", "BA2300:0800;202001020800");

            spec.TypHauptAlgorithmus = TypHauptAlgorithmusOhneGsrg.Instance;
            // Operator and anaesthetist flags, set on two separate OPS lines, give 4; with no flag
            // the same departments give 3.
            Assert.Equal(4, spec.TypHfa(GruppierterFall("00"), beleg, Ops("JNN", "NJN")));
            Assert.Equal(3, spec.TypHfa(GruppierterFall("00"), beleg, Ops("NNN")));
            // With HA as the main department, the third flag gives 2 and the first flag gives 1.
            Assert.Equal(2, spec.TypHfa(GruppierterFall("00"), haupt, Ops("NNJ")));
            Assert.Equal(1, spec.TypHfa(GruppierterFall("00"), haupt, Ops("JNN")));

            // With GSRG only grouping-relevant procedures count, the first one above type 1 wins.
            spec.TypHauptAlgorithmus = TypHauptAlgorithmusMitGsrg.Instance;
            // With "01" only the second OPS line counts, so JJN gives 4; with "10" only the first
            // counts, so JNN gives 3.
            Assert.Equal(4, spec.TypHfa(GruppierterFall("01"), beleg, Ops("JNN", "JJN")));
            Assert.Equal(3, spec.TypHfa(GruppierterFall("10"), beleg, Ops("JNN", "JJN")));
            // The same holds in haupt: "01" keeps JNN and gives 1, while "10" keeps NNJ and gives
            // 2.
            Assert.Equal(1, spec.TypHfa(GruppierterFall("01"), haupt, Ops("NNJ", "JNN")));
            Assert.Equal(2, spec.TypHfa(GruppierterFall("10"), haupt, Ops("NNJ", "JNN")));

            // A Datensatz without GrouperOutput is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => spec.TypHfa(new Datensatz { Fallnummer = "F0001" }, haupt, Ops("NNN")));
        }

        [Fact]
        public void ZusatzentgeltUeberOpsMitPlatzhalter()
        {
            var fall = GruppierterFall("0");
            fall.ProzedurHinzufügen(new ProzedurCode(1, "8-839.8a", "", new DateTime(2020, 1, 2)));
            fall.ProzedurHinzufügen(new ProzedurCode(2, "5-820.00", "", new DateTime(2020, 1, 3)));
            fall.ProzedurHinzufügen(new ProzedurCode(3, "8-839.8ab", "", new DateTime(2020, 1, 4)));
            fall.ProzedurHinzufügen(new ProzedurCode(4, "8-839.8b", "", null));

            // '*' stands for exactly one character; procedures without a date give nothing.
            var ergebnis = new TypHfaSpec().Zusatzentgelte(false).MöglicheEntgelte(fall);

            // Of the four procedures only 8-839.8a is kept. 5-820.00 lacks the prefix, 8-839.8ab
            // has one character too many, and 8-839.8b has no date.
            Assert.Equal("8-839.8a", Assert.Single(ergebnis.Zusatzentgelte).Prozedur.Code);
            Assert.Equal(1, ergebnis.EntgelteZählen()["ZE01"]);
            // An ungrouped case is rejected here too.
            Assert.Throws<ArgumentException>(() => new TypHfaSpec().Zusatzentgelte(false).MöglicheEntgelte(new Datensatz { Fallnummer = "F0002" }));
        }
    }
}
