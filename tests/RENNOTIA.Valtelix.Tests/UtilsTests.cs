using Utils;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class UtilsTests
{
    [Theory]
    [InlineData(2024, 8, 2, "1403/05/12")]
    [InlineData(2024, 3, 20, "1403/01/01")]
    [InlineData(2025, 3, 20, "1403/12/30")]
    [InlineData(2024, 3, 19, "1402/12/29")]
    public void Persian_date_text_goes_both_ways(int year, int month, int day, string persian)
    {
        var date = new DateTime(year, month, day);

        Assert.Equal(persian, date.GetPersianDate());
        Assert.Equal(date, persian.GetDateTime());
    }

    [Fact]
    public void Persian_date_with_time_keeps_the_time()
    {
        Assert.Equal(new DateTime(2024, 8, 2, 14, 30, 5), "1403/05/12 14:30:05".GetDateTime());
        Assert.Equal("14:30:05", new DateTime(2024, 8, 2, 14, 30, 5).GetFullTime());
    }

    [Theory]
    [InlineData("1402/12/10", "1402/12/01", "1402/12/29")]
    [InlineData("1403/12/05", "1403/12/01", "1403/12/30")]
    [InlineData("1403/05/12", "1403/05/01", "1403/05/31")]
    [InlineData("1403/08/12", "1403/08/01", "1403/08/30")]
    public void Month_of_a_persian_date_runs_from_first_to_last_day(string date, string first, string last)
    {
        var (from, to) = date.GetDateOfMonth();

        Assert.Equal(first, from.GetPersianDate());
        Assert.Equal(last, to.GetPersianDate());
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("", true)]
    [InlineData("   ", true)]
    [InlineData("0", false)]
    [InlineData(" a ", false)]
    public void Blank_text_is_empty(string value, bool empty)
    {
        Assert.Equal(empty, value.IsEmpty());
        Assert.Equal(!empty, value.IsNotEmpty());
    }

    [Fact]
    public void Null_dbnull_no_value_and_no_items_are_empty()
    {
        Assert.True(((object)null).IsEmpty());
        Assert.True(((object)DBNull.Value).IsEmpty());
        Assert.True(((long?)null).IsEmpty());
        Assert.False(((long?)0).IsEmpty());
        Assert.True(new List<int>().IsEmpty());
        Assert.True(((string[])null).IsEmpty());
        Assert.False(new[] { "x" }.IsEmpty());
        Assert.Equal("", ((object)null).ToStringEmpty());
        Assert.Equal("", DBNull.Value.ToStringEmpty());
    }

    [Theory]
    [InlineData("123", 123)]
    [InlineData(" 1,234 ", 1234)]
    [InlineData("۱۲۳", 123)]
    [InlineData("abc", -1)]
    [InlineData("", -1)]
    [InlineData(null, -1)]
    public void Text_is_read_as_a_number_or_the_default(string value, long expected)
    {
        Assert.Equal(expected, value.ToLong(-1));
        Assert.Equal((int)expected, value.ToInt(-1));
        Assert.Equal(expected, value.ToDecimal(-1));
    }

    [Fact]
    public void Numbers_of_other_types_and_overflow()
    {
        Assert.Equal(12.5m, "12.5".ToDecimal());
        Assert.Equal(3, ((object)3L).ToInt());
        Assert.Equal(1, true.ToInt());
        Assert.Equal(-1, "99999999999".ToInt(-1));
        Assert.Equal(-1, ((int?)null).ToInt(-1));
    }

    [Theory]
    [InlineData("true", true)]
    [InlineData("False", false)]
    [InlineData("1", true)]
    [InlineData("0", false)]
    [InlineData("x", false)]
    [InlineData(null, false)]
    public void Text_is_read_as_a_bool(string value, bool expected)
    {
        Assert.Equal(expected, value.ToBool(false));
    }

    [Fact]
    public void NullIf_writes_sql_literals()
    {
        Assert.Equal("null", "".NullIf());
        Assert.Equal("N'O''Neil'", "O'Neil".NullIf("null"));
        Assert.Equal("null", 0L.NullIf("null"));
        Assert.Equal("42", 42L.NullIf("null"));
        Assert.Equal("null", ((long?)null).NullIf("null"));
        Assert.Equal("-1", "".PureNullIf("-1"));
        Assert.Equal("Code desc", "Code desc".PureNullIf("GetDate()"));
        Assert.Equal("null", new List<int>().JoinNullIf(","));
        Assert.Equal("1,2", new List<int> { 1, 2 }.JoinNullIf(","));
    }

    [Theory]
    [InlineData("0013542419", true)]
    [InlineData("0013542418", false)]
    [InlineData("1111111111", false)]
    [InlineData("12345", false)]
    public void National_code_check_digit(string code, bool valid)
    {
        Assert.Equal(valid, code.IsValidNationalCode());
    }

    [Theory]
    [InlineData("09121234567", true)]
    [InlineData("+989121234567", true)]
    [InlineData("0912123456", false)]
    public void Mobile_number(string mobile, bool valid)
    {
        Assert.Equal(valid, mobile.IsValidMobile());
    }

    [Fact]
    public void Hidden_strings_are_returned_as_given()
    {
        Assert.Equal("abc", "abc".DecodeStringDotNet());
        Assert.Equal("abc", "abc".CodeStringDotNet());
    }
}
