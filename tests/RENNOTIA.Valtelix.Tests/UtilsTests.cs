/*
 * Checks the Utils extension methods and the AppTools helpers against fixed inputs, with no shared
 * state between tests. The areas covered are Persian calendar text both ways, emptiness, number
 * and bool parsing, SQL literal writing, the fluent QueryBuilderModel's rendered SQL, grid sort
 * and criteria strings, unescaping, mapping, and an Excel export read back. The one test that
 * changes the UI culture restores it. The export writes into a temp folder of its own and deletes
 * it afterwards. Rendered SQL is compared only after Sql collapses its whitespace, so line breaks
 * and repeated spaces in the builder's output don't matter.
 */
using Utils;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class UtilsTests
{
    /// <summary>
    /// Each row must convert in both directions, so a date that reads correctly but does not parse
    /// back fails. 2024-03-20 is the first day of 1403. 2024-03-19 is the 29th of Esfand 1402, a
    /// 29-day month. 2025-03-20 is still 1403, as 12/30, because 1403's Esfand has 30 days.
    /// </summary>
    [Theory]
    [InlineData(2024, 8, 2, "1403/05/12")]
    [InlineData(2024, 3, 20, "1403/01/01")]
    [InlineData(2025, 3, 20, "1403/12/30")]
    [InlineData(2024, 3, 19, "1402/12/29")]
    public void Persian_date_text_goes_both_ways(int year, int month, int day, string persian)
    {
        var date = new DateTime(year, month, day);

        Assert.Equal(persian, date.GetPersianDate());
        // Parsing text that has no time part must give midnight, because it is compared with a
        // DateTime built from the date alone.
        Assert.Equal(date, persian.GetDateTime());
    }

    [Fact]
    public void Persian_date_with_time_keeps_the_time()
    {
        // The time part after the space must survive parsing, and GetFullTime must write it as
        // hh:mm:ss with leading zeros.
        Assert.Equal(new DateTime(2024, 8, 2, 14, 30, 5), "1403/05/12 14:30:05".GetDateTime());
        Assert.Equal("14:30:05", new DateTime(2024, 8, 2, 14, 30, 5).GetFullTime());
    }

    [Fact]
    public void English_date_with_time_keeps_the_time()
    {
        // GetSystemDateTime follows CurrentUICulture, so the test pins it to "en" to get the
        // Gregorian yyyy/MM/dd form. The culture is restored in finally, so a failed assert cannot
        // leave it changed for later tests on the same thread.
        var culture = System.Globalization.CultureInfo.CurrentUICulture;
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("en");
        try
        {
            Assert.Equal("2024/08/02 14:30:05", new DateTime(2024, 8, 2, 14, 30, 5).GetSystemDateTime());
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentUICulture = culture;
        }
    }

    /// <summary>
    /// GetDateOfMonth must return the first and last day of the date's Persian month. Months 1 to 6
    /// have 31 days, so 1403/05 ends on 31. Months 7 to 11 have 30, so 1403/08 ends on 30. Esfand
    /// has 29 days in 1402 and 30 in the leap year 1403.
    /// </summary>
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

    /// <summary>
    /// Whitespace-only text counts as empty, but "0" and text with a letter inside spaces do not.
    /// IsNotEmpty must always be the exact opposite of IsEmpty.
    /// </summary>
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
        // For objects, null and DBNull.Value are empty. A nullable long is empty only when it has
        // no value, so 0 is not. A collection with no items, or a null array, is empty.
        // ToStringEmpty turns both kinds of null into "".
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

    /// <summary>
    /// All three parsers share the rows. " 1,234 " shows that surrounding spaces and the thousands
    /// comma are dropped. "۱۲۳" shows that Persian digits read as 123. Text that is not a number,
    /// empty text and null all fall back to the default -1.
    /// </summary>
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
        // ToDecimal keeps the fraction, 12.5. ToInt converts a boxed long and a bool, with true
        // giving 1.
        Assert.Equal(12.5m, "12.5".ToDecimal());
        Assert.Equal(3, ((object)3L).ToInt());
        Assert.Equal(1, true.ToInt());
        // 99999999999 does not fit in an int, so the default -1 comes back instead of an
        // exception. A null int? also gives the default.
        Assert.Equal(-1, "99999999999".ToInt(-1));
        Assert.Equal(-1, ((int?)null).ToInt(-1));
    }

    /// <summary>
    /// Both "true"/"False" in any case and "1"/"0" are accepted. Anything else, including null,
    /// gives the default.
    /// </summary>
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
        // Empty text becomes the bare SQL null keyword. Other text is written as an N'' literal
        // with each quote doubled, so O'Neil becomes N'O''Neil'.
        Assert.Equal("null", "".NullIf());
        Assert.Equal("N'O''Neil'", "O'Neil".NullIf("null"));
        // For a long, 0 counts like a missing value and writes the given "null". Any other number
        // is written unquoted.
        Assert.Equal("null", 0L.NullIf("null"));
        Assert.Equal("42", 42L.NullIf("null"));
        Assert.Equal("null", ((long?)null).NullIf("null"));
        // PureNullIf writes the text as given, with no quotes, and uses the fallback only when the
        // text is empty. JoinNullIf writes "null" for an empty list and otherwise joins the items
        // with the separator.
        Assert.Equal("-1", "".PureNullIf("-1"));
        Assert.Equal("Code desc", "Code desc".PureNullIf("GetDate()"));
        Assert.Equal("null", new List<int>().JoinNullIf(","));
        Assert.Equal("1,2", new List<int> { 1, 2 }.JoinNullIf(","));
    }

    /// <summary>
    /// A number starting 09 with 11 digits, or +98 followed by 10 digits, passes. Ten digits after
    /// the 0 is one digit short and fails.
    /// </summary>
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
        // For plain "abc", both DecodeStringDotNet and CodeStringDotNet return the input
        // unchanged.
        Assert.Equal("abc", "abc".DecodeStringDotNet());
        Assert.Equal("abc", "abc".CodeStringDotNet());
    }

    /// <summary>
    /// The builder's output carries line breaks and repeated spaces. Collapsing every whitespace
    /// run to one space and trimming lets the tests compare against single-line SQL. It cannot add
    /// a missing space, which is why LIKE'%' appears without one in the expected text.
    /// </summary>
    private static string Sql(object text) => System.Text.RegularExpressions.Regex.Replace(text.ToString()!.Trim(), @"\s+", " ");

    [Fact]
    public void Query_builder_renders_a_select_with_join_and_criteria()
    {
        // AsField brackets the column and puts the table alias in front, so Code with T gives
        // T.[Code]; an empty alias leaves * bare. Limit("10") renders TOP (10). IsStartsWith
        // appends + '%', and IsEndsWith puts '%' + in front. StartPz and EndPz open and close a
        // parenthesised group. IsIn given a builder embeds that builder's SELECT.
        var query = new QueryBuilderModel()
            .Select("Code".AsField("T"), "Name".AsField("T").AsAlias("Title"), "*".AsField(""))
            .Distinct().Limit("10")
            .From("Products").AsAlias("T").WithNoLock()
            .LeftJoin("Units").AsAlias("U").On("U.Code").IsEqual("T.UnitCode")
            .Where("T.Name").IsStartsWith("@Name")
            .Or().StartPz().Filter("T.Name").IsEndsWith("@Name").And().Filter("T.Price").IsBetween("@From", "@To").EndPz()
            .And().Filter("T.Type").IsNotIn("1", "2")
            .And().Filter("T.Group").IsIn(new QueryBuilderModel().Select("Code").From("Groups").Where("IsActive").IsEqual("1"))
            .And().Filter("T.Deleted").IsNull()
            .OrderBy("T.Code".AsDesc());

        Assert.Equal("SELECT DISTINCT TOP (10) T.[Code], T.[Name] AS Title, * FROM Products AS T WITH(NOLOCK) LEFT JOIN Units AS U ON U.Code = T.UnitCode"
            + " WHERE T.Name LIKE @Name + '%' OR ( T.Name LIKE'%' + @Name AND T.Price Between @From AND @To )"
            + " AND T.Type NOT IN (1,2) AND T.Group IN (SELECT Code FROM Groups WHERE IsActive = 1 ) AND T.Deleted IS NULL ORDER BY T.Code DESC",
            Sql(query.End()));
    }

    [Fact]
    public void Query_builder_renders_case_when_and_sub_queries()
    {
        // A WHEN chain starts from a field with WhenGreaterThan. AsWhenField opens the next WHEN
        // on another field, and Else closes the chain, so End renders a single CASE ... END.
        var caseText = "T.Qty".WhenGreaterThan("0").Then("1").AsWhenField("T.Qty").IsLessThan("0").Then("-1").Else("0").End();
        Assert.Equal("CASE WHEN T.Qty > 0 THEN 1 WHEN T.Qty < 0 THEN -1 ELSE 0 END", Sql(caseText));

        var count = new QueryBuilderModel().Select("*".AsCount()).From("Items").Where("Items.Code").IsEqual("T.Code");
        // AsIsNull wraps a sub-query in ISNULL(( ... ), 0). ToView plus AsAlias turns a builder
        // into a parenthesised derived table, and OuterApply does the same for an applied query.
        var query = new QueryBuilderModel().Select("T.Code", count.AsIsNull("0").AsAlias("Cnt"))
            .From(new QueryBuilderModel().Select("*").From("Products").ToView().AsAlias("T"))
            .OuterApply(new QueryBuilderModel().Select("TOP 1 P.Price").From("Prices").AsAlias("P")).AsAlias("LP");

        Assert.Equal("SELECT T.Code, ISNULL((SELECT COUNT(*) FROM Items WHERE Items.Code = T.Code ), 0) AS Cnt FROM (SELECT * FROM Products ) AS T OUTER APPLY (SELECT TOP 1 P.Price FROM Prices AS P ) AS LP",
            Sql(query.End()));

        // AsAlias on a whole query wraps it in parentheses with AS, so it can be used as a column
        // expression.
        var aliased = new QueryBuilderModel().Select("MAX(Code)").From("Units").Where("IsActive").IsEqual("1").AsAlias("MaxCode");
        Assert.Equal("(SELECT MAX(Code) FROM Units WHERE IsActive = 1 ) AS MaxCode", Sql(aliased.End()));
    }

    [Fact]
    public void Query_builder_likes_a_sub_query_with_a_wildcard()
    {
        var prefix = new QueryBuilderModel().Select("TOP 1 Name").From("Groups");
        var query = new QueryBuilderModel().Select("Code").From("Products").Where("Name").IsStartsWith(prefix);

        // A sub-query given to IsStartsWith is parenthesised before '%' is appended to it.
        Assert.Equal("SELECT Code FROM Products WHERE Name LIKE ( (SELECT TOP 1 Name FROM Groups ) + '%')", Sql(query.End()));
    }

    [Fact]
    public void Query_builder_sends_insert_and_update_values_as_parameters()
    {
        // With IsDebug set, End renders the statement text. Values appear only as @ parameters
        // named after their columns, and SelectIdentity appends SELECT SCOPE_IDENTITY().
        var insertText = new QueryBuilderModel { IsDebug = true }.Insert("Units").Set("Code", 5).Set("Name", "kg").SelectIdentity().End();
        Assert.Equal("INSERT INTO Units ([Code], [Name]) VALUES (@Code, @Name) SELECT SCOPE_IDENTITY()", Sql(insertText));

        // Without IsDebug, End returns a DmlResultModel for an insert. It carries the table, a
        // null filter and the raw values, so O'Neil stays unquoted and is passed as a parameter.
        var insert = Assert.IsType<DmlResultModel>(new QueryBuilderModel().Insert("Units").Set("Code", 5).Set("Name", "O'Neil").End());
        Assert.Equal("Units", insert.TableName);
        Assert.Null(insert.Filter);
        Assert.Equal(new Dictionary<string, object> { ["Code"] = 5, ["Name"] = "O'Neil" }, insert.Parameters);

        var updateText = new QueryBuilderModel { IsDebug = true }.Update("Units").Set("Name", "kg").Set("IsActive", true).Where("[Code]").IsEqual("@Code").End();
        Assert.Equal("UPDATE Units SET [Name] = @Name, [IsActive] = @IsActive WHERE [Code] = @Code", Sql(updateText));

        // For an update, the WHERE part travels as the model's Filter text, and the set values
        // travel as Parameters.
        var update = Assert.IsType<DmlResultModel>(new QueryBuilderModel().Update("Units").Set("Name", "kg").Where("[Code]").IsEqual("@Code").End());
        Assert.Equal("[Code] = @Code", Sql(update.Filter));
        Assert.Equal("kg", update.Parameters["Name"]);

        // A delete renders as plain text even without IsDebug.
        Assert.Equal("DELETE FROM Units WHERE [Code] = @Code", Sql(new QueryBuilderModel().Delete("Units").Where("[Code]").IsEqual("@Code").End()));

        // A filter built from an operator model whose builder has no table still gives a
        // DmlResultModel, with a null TableName and just the condition text.
        var filterOnly = Assert.IsType<DmlResultModel>(new QueryBuilderOperatorModel { QueryBuilder = new QueryBuilderModel() }.Filter("Code").IsEqual("@Code").End());
        Assert.Null(filterOnly.TableName);
        Assert.Equal("Code = @Code", Sql(filterOnly.Filter));
    }

    [Fact]
    public void Grid_sort_puts_the_selected_code_first()
    {
        // A non-empty grid sort is used as given. An empty or null one falls back to the default
        // sort.
        Assert.Equal("Name", AppTools.GetGridSort("Name", "Code"));
        Assert.Equal("Code DESC", AppTools.GetGridSort(null, "Code DESC"));
        // The code before '|' is put first by a CASE that ranks it 0 and everything else 1, ahead
        // of the default sort. The quote in O'1 is doubled.
        Assert.Equal("(CASE WHEN Code = N'O''1' THEN 0 ELSE 1 END),Code", AppTools.GetGridSort("", "Code", "O'1|Name"));
    }

    [Fact]
    public void Grid_criteria_become_a_where_clause()
    {
        // No criteria gives the always-true WHERE 1=1. Criteria that already start with WHERE have
        // their condition wrapped in parentheses.
        Assert.Equal("WHERE 1=1", AppTools.GetCriteriaFromGrid(null));
        Assert.Equal("WHERE (Code > 1)", AppTools.GetCriteriaFromGrid("WHERE Code > 1"));
        // Items are split on '~' and their parts on '^', in the form field, operator, value.
        // contains becomes LIKE %v% and between takes two values; a two-part item like Note^x is
        // read as contains. A field holding ';' and an unknown operator are both dropped. Each
        // space-separated search word adds its own LIKE on CONCAT(Code,Name).
        Assert.Equal("WHERE [Name] LIKE N'%O''Neil%' AND [Price] >= N'10' AND [Date] BETWEEN N'1403/01/01' AND N'1403/12/29' AND [Note] LIKE N'%x%'"
            + " AND ((CONCAT(Code,Name) LIKE N'%ab%') AND (CONCAT(Code,Name) LIKE N'%cd%'))",
            AppTools.GetCriteriaFromGrid("Name^contains^O'Neil~Price^>=^10~Date^between^1403/01/01^1403/12/29~Note^x~Bad;Field^=^1~Code^unknown^1", "ab cd", null, null, "Code"));
        // In the combo filter, the quote in a'b is removed rather than doubled, giving %ab%.
        Assert.Equal("(CONCAT(Id,Name) LIKE N'%ab%')", AppTools.GetFilterCombo("a'b", "Id", "Name"));
    }

    [Fact]
    public void Escaped_post_data_and_mapping()
    {
        // Both %uXXXX escapes and %-encoded UTF-8 byte sequences are decoded, and %20 becomes a
        // space. Text with no escapes comes back unchanged.
        Assert.Equal("سلام a b", "%u0633%D9%84%D8%A7%D9%85 a%20b".Unescape());
        Assert.Equal("X-User-Token=abc", "X-User-Token=abc".Unescape());

        // Each anonymous object becomes a dictionary keyed by property name. The int Code values
        // come back as long 1 and 2, and a null source gives an empty list, not null.
        var list = new[] { new { Code = 1, Name = "a" }, new { Code = 2, Name = "b" } }.MappingModelList<Dictionary<string, object>>();
        Assert.Equal(new object[] { 1L, 2L }, list.Select(x => x["Code"]));
        Assert.Empty(((int[])null).MappingModelList<int>());
    }

    [Fact]
    public void Data_table_exports_chosen_columns_with_captions_to_excel()
    {
        var table = new System.Data.DataTable();
        table.Columns.Add("Code", typeof(int));
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Secret", typeof(string));
        table.Rows.Add(7, "Box", "x");
        table.Rows.Add(8, DBNull.Value, "y");
        // The file goes under a new GUID folder that does not exist yet. The call must therefore
        // create the missing directory, and the folder can be removed whole at the end.
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "export.xlsx");

        // Only Name and Code are exported, in that order and under the given captions, and Secret
        // is left out. The exported path is returned.
        Assert.Equal(file, table.ExportExcel(file, "Name,Code", "نام,کد", null, true));
        var read = File.ReadAllBytes(file).ImportExcel();

        // The read-back sheet shows a row-number column captioned ردیف in front of the chosen
        // columns. Every cell reads back as text, and the DBNull name becomes "".
        Assert.Equal(new[] { "ردیف", "نام", "کد" }, read.Columns.Cast<System.Data.DataColumn>().Select(x => x.ColumnName));
        Assert.Equal(new object[] { "1", "Box", "7" }, read.Rows[0].ItemArray);
        Assert.Equal(new object[] { "2", "", "8" }, read.Rows[1].ItemArray);
        Directory.Delete(Path.GetDirectoryName(file)!, true);
    }
}
