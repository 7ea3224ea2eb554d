/*
 * Checks that LC_Barcode.GetEAN128Val parses a GS1 scan: with an identifier it gives that field's
 * value, and with an empty identifier it gives every field as "id=value;".
 */
using MeldaVia;
using Xunit;

namespace belvobex.Tests
{
    public class BarcodeTests
    {
        [Fact]
        public void Gs1ScanGivesTheValueOfTheAskedIdentifier()
        {
            // The (char)29 group separator ends the variable-length lot field 10.
            string scan = "0108012345678901" + "10LOT42" + (char)29 + "17261231";
            Assert.Equal("LOT42", LC_Barcode.GetEAN128Val(scan, "10"));
            Assert.Equal("261231", LC_Barcode.GetEAN128Val(scan, "17"));
        }

        [Fact]
        public void Gs1ScanListsEachIdentifierOnce()
        {
            string scan = "0108012345678901" + (char)29 + "10LOT42";
            Assert.Equal("01=08012345678901;10=LOT42;", LC_Barcode.GetEAN128Val(scan, ""));
        }
    }
}
