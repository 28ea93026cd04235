/*
 * Checks that diagnosis and procedure codes turn into their dotted display form, and that a
 * procedure string with a localisation and a date splits into its parts. It also checks that
 * diagnosis, procedure and department lists are read in turn from one XML reader, with or without
 * whitespace between the sibling elements. Each list read starts where the previous one left the
 * reader.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;
using Zalvero.Common.Kataloge;

namespace Zalvero.Tests
{
    public class KatalogeTests
    {
        [Fact]
        public void CodesWerdenGelesenUndFormatiert()
        {
            // The raw "i201*" is expected to come out upper-cased, without the trailing star and
            // with a dot after the third character.
            Assert.Equal("I20.1", new DiagnoseCode(1, "i201*", "").CodeFormatiert);

            // Colons separate code, localisation and a compact yyyyMMdd date, so Datum is expected
            // to be 1 February 2020.
            var ops = ProzedurCode.Parse("5-820.00:R:20200201");
            Assert.Equal("5-820.00:R", ops.CodeFormatiertMitLok);
            Assert.Equal(new DateTime(2020, 2, 1), ops.Datum);
            Assert.Equal("5-820.0", new ProzedurCode(1, "58200", "", null).CodeFormatiert);
        }

        /// <summary>
        /// Each case puts ws between the sibling list elements: once nothing, once a newline with
        /// indentation.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("\n  ")]
        public void CodelistenWerdenAusXmlGelesen(string ws)
        {
            // Entries numbered 101 and 0 are part of the input, but the assertions check only slot
            // 1 and that slot 2 is empty.
            var xml = "<Fall><BaseratePflege>1</BaseratePflege>" + ws
                + "<Diagnosen><D Nummer=\"1\" Lokalisation=\"R\">S82.1</D><D Nummer=\"101\">X</D><D Nummer=\"0\">Y</D></Diagnosen>" + ws
                + "<Prozeduren><P Nummer=\"1\" Datum=\"20240102\">5-820.00</P></Prozeduren>" + ws
                + "<Abteilungen><A Nummer=\"1\" Aufnahmedatum=\"2024-01-01T08:00:00\" Entlassdatum=\"2024-01-05T10:00:00\">0100</A></Abteilungen></Fall>";
            using (var reader = new XmlTextReader(new StringReader(xml)))
            {
                // The reader has to be past Fall and BaseratePflege before the first list is read,
                // and the three reads must keep element order.
                reader.ReadStartElement("Fall");
                reader.ReadElementString("BaseratePflege");
                var dx = AbstractCode.ReadCodeCollectionXml(reader, DiagnoseCode.XmlNodeName, DiagnoseCode.MaxCodes);
                var px = AbstractCode.ReadCodeCollectionXml(reader, ProzedurCode.XmlNodeName, ProzedurCode.MaxCodes);
                var abt = AbteilungCode.ReadCodeCollectionXml(reader, AbteilungCode.XmlNodeName);

                Assert.Equal("S82.1", dx.GetCode(1));
                Assert.Equal("R", dx.GetLokalisation(1));
                Assert.False(dx.HasValues(2));
                Assert.Equal("5-820.00", px.GetCode(1));
                // Procedure dates are compact yyyyMMdd, while department dates are ISO 8601 with a
                // time part.
                Assert.Equal(new DateTime(2024, 1, 2), px.GetDatum(1));
                Assert.Equal("0100", abt.GetCode(1));
                Assert.Equal(new DateTime(2024, 1, 5, 10, 0, 0), abt.GetEntlassdatum(1));
            }
        }
    }
}
