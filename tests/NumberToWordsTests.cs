/*
 * Checks the amount-in-words text that Store_StorePrint.NumberToWords returns, comparing whole
 * strings so every word and space must match.
 */
using Xunit;

public class NumberToWordsTests
{
    [Fact]
    public void Amount_with_paise_is_spelt_with_the_seeded_currency()
    {
        Assert.Equal("One Thousand Two Hundred  and Thirty Four Rupees and Fifty Paise Only", Store_StorePrint.NumberToWords(1234.50m));
    }

    /// <summary>
    /// The cases cover crore and lakh groups, an amount of one hundred crore, and a two-digit
    /// number with no hundreds.
    /// </summary>
    [Theory]
    [InlineData(12345678, "One Crore Twenty Three Lakh Forty Five Thousand Six Hundred  and Seventy Eight Rupees")]
    [InlineData(1000000000, "One Hundred Crore Rupees")]
    [InlineData(47, "Forty Seven Rupees")]
    public void Every_group_gets_its_name_and_forty_is_spelt_right(int amount, string words)
    {
        Assert.Equal(words, Store_StorePrint.NumberToWords(amount));
    }

    [Fact]
    public void Amount_below_one_reads_Zero_with_the_currency_and_its_coin_part()
    {
        Assert.Equal("Zero Rupees and Seventy Five Paise Only", Store_StorePrint.NumberToWords(0.75m));
    }
}
