using System;
using Xunit;
using Zalvero.Common.Kataloge;

namespace Zalvero.Tests
{
    public class KatalogeTests
    {
        [Fact]
        public void CodesWerdenGelesenUndFormatiert()
        {
            Assert.Equal("I20.1", new DiagnoseCode(1, "i201*", "").CodeFormatiert);

            var ops = ProzedurCode.Parse("5-820.00:R:20200201");
            Assert.Equal("5-820.00:R", ops.CodeFormatiertMitLok);
            Assert.Equal(new DateTime(2020, 2, 1), ops.Datum);
            Assert.Equal("5-820.0", new ProzedurCode(1, "58200", "", null).CodeFormatiert);
        }
    }
}
