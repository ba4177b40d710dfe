/*
 * Checks the Spanish wording that NumberToText.Convert produces: the short forms UN, VEINTIUN and
 * CIEN, MIL MILLONES for a thousand million, BILLONES for a million million, and MENOS before
 * negatives.
 */
namespace TicketPOS.Tests;

public class NumberToTextTests
{
    [Theory]
    [InlineData(0, "CERO")]
    [InlineData(100, "CIEN")]
    [InlineData(101, "CIENTO UN")]
    [InlineData(21, "VEINTIUN")]
    [InlineData(45, "CUARENTA Y CINCO")]
    [InlineData(1000, "MIL")]
    [InlineData(1000000, "UN MILLON")]
    [InlineData(100000000, "CIEN MILLONES")]
    [InlineData(1000000000, "MIL MILLONES")]
    [InlineData(2500000000, "DOS MIL QUINIENTOS MILLONES")]
    [InlineData(3000000000000, "TRES BILLONES")]
    [InlineData(-15, "MENOS QUINCE")]
    public void ConvierteLosMontosEnLetras(long numero, string letras)
    {
        Assert.Equal(letras, NumberToText.Convert(numero));
    }
}
