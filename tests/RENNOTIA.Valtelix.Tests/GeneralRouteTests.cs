/*
 * Exercises the General and Common HTTP routes end to end through a client from the class fixture,
 * posting JSON bodies and checking both the JSON answers and the database rows that the fixture
 * can query directly. Most tests first get a signed-in client from SignedIn. The version-change
 * test uses a plain client to show that those routes answer without sign-in. PostAsync fails the
 * test on any non-OK status, so PostRawAsync is used where a rejection is the expected result.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// xUnit builds one fixture instance for the whole class and passes it to the constructor for every
/// test.
/// </summary>
public class GeneralRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public GeneralRouteTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Serializes the body as UTF-8 JSON and asserts status 200, putting the URL, status and body
    /// text in the failure message. It then returns the parsed root element. Tests match substrings
    /// of its ToString() rather than reading specific properties.
    /// </summary>
    private static async Task<JsonElement> PostAsync(HttpClient client, string url, object body)
    {
        using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, content);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.StatusCode == HttpStatusCode.OK, url + ": " + response.StatusCode + " " + text);
        return JsonDocument.Parse(text).RootElement;
    }

    /// <summary>
    /// Returns the status and body without asserting, for calls that are expected to fail.
    /// </summary>
    private static async Task<(HttpStatusCode Status, string Text)> PostRawAsync(HttpClient client, string url, object body)
    {
        using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, content);
        return (response.StatusCode, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Fiscal_years_are_made_read_updated_and_deleted()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        const string route = "/Api/v2/General/FiscalYear/";

        // The signed-in company already has 1403 (ends 2025-03-20); the new years follow it without a gap.
        await PostAsync(client, route + "Create", new { Code = 1404, Name = "1404", FromDateLocal = "1404/01/01", ToDateLocal = "1404/12/29", IsActive = true });
        await PostAsync(client, route + "Create", new { Code = 1405, Name = "1405", FromDateLocal = "1405/01/01", ToDateLocal = "1405/12/29", IsActive = true });

        var list = await PostAsync(client, route + "GetList", new { PageNo = 1 });
        Assert.Contains("1404/01/01", list.ToString());
        Assert.Contains("1405/12/29", list.ToString());

        var items = await PostAsync(client, route + "GetItems", new { Search = "140" });
        Assert.Contains("1405", items.ToString());

        await PostAsync(client, route + "Update", new { Code = 1405, Name = "Year 1405", FromDateLocal = "1405/01/01", ToDateLocal = "1405/12/29", IsActive = true });
        var one = await PostAsync(client, route + "Get", new { Code = 1405 });
        Assert.Contains("Year 1405", one.ToString());

        // The delete is checked against the table itself rather than through the API.
        await PostAsync(client, route + "Delete", new { Code = 1405 });
        Assert.Empty(await _program.QueryAsync<int>("SELECT Code FROM HS_SalMali WHERE Code = 1405"));

        // A range inside 1404 is caught by the validator.
        var (status, text) = await PostRawAsync(client, route + "Create", new { Code = 1406, Name = "Overlap", FromDateLocal = "1404/02/01", ToDateLocal = "1404/03/01", IsActive = true });
        Assert.NotEqual(HttpStatusCode.OK, status);
        Assert.Empty(await _program.QueryAsync<int>("SELECT Code FROM HS_SalMali WHERE Code = 1406"));
    }

    [Fact]
    public async Task An_exported_list_downloads_from_the_link_it_answers_with()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        // The export answers with a relative link in its data property, and the same signed-in
        // client then fetches it.
        var link = (await PostAsync(client, "/Api/v2/General/FiscalYear/ExportExcelList", new { Columns = "Code,Name" })).GetProperty("data").GetString()!;
        Assert.StartsWith("/temp_attachment/", link);
        using var file = await client.GetAsync(link);
        Assert.Equal(HttpStatusCode.OK, file.StatusCode);
        // The first two bytes must be the ZIP signature "PK", which an Excel workbook package
        // begins with.
        Assert.Equal("PK"u8.ToArray(), (await file.Content.ReadAsByteArrayAsync())[..2]);
    }

    [Fact]
    public async Task Profile_sign_and_picture_are_stored_and_cleared()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        // System.Text.Json sends byte arrays as base64 strings, so the routes receive 3 bytes and
        // then 2 bytes.
        await PostAsync(client, "/Api/v2/General/Profile/UpdateSign", new { Sign = new byte[] { 1, 2, 3 } });
        await PostAsync(client, "/Api/v2/General/Profile/UpdatePicThumb", new { PicThumb = new byte[] { 4, 5 } });
        // 3 sign bytes plus 2 picture bytes give 5. A NULL column would make the sum NULL, so
        // getting 5 shows that both values were stored.
        var stored = (await _program.QueryAsync<int>("SELECT DATALENGTH(UserSign) + DATALENGTH(PicThumb) FROM LUsers WHERE UserCode = 1")).Single();
        Assert.Equal(5, stored);

        // An explicit null sign must clear the column rather than be ignored.
        await PostAsync(client, "/Api/v2/General/Profile/UpdateSign", new { Sign = (byte[]?)null });
        Assert.Single(await _program.QueryAsync<int>("SELECT UserCode FROM LUsers WHERE UserCode = 1 AND UserSign IS NULL"));
    }

    [Fact]
    public async Task Users_are_listed_as_items()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        // The user is created through the command pipeline directly, not over HTTP.
        await _program.SendAsync(new CreateUserCommand { Name = "sara", Password = "1", CorrespondentCode = 1, IsActive = true });
        var result = await PostAsync(client, "/Api/v2/General/User/GetItems", new { Search = "sar", PageNo = 1 });
        Assert.Contains("sara", result.ToString());
        // Matching is by the search text, so a name that doesn't contain "sar", such as admin,
        // must be absent.
        Assert.DoesNotContain("admin", result.ToString());
    }

    [Fact]
    public async Task Version_changes_are_read_without_sign_in()
    {
        // The three-part names write to tables in the ValtelixPlusExtDbApp database. The third
        // change has PlatFormType 2, and it is the row the list must leave out.
        await _program.ExecuteAsync(@"INSERT INTO ValtelixPlusExtDbApp..Gn_Version (AppBuild, CreateDate) VALUES ('1.0.1', '2025-01-01'), ('1.0.2', '2025-02-01');
INSERT INTO ValtelixPlusExtDbApp..Gn_VersionChanges (Code, Title, Type, VerA, SubSystemCode, PlatFormType)
VALUES (1, N'First change', 1, '1.0.1', 1, 1), (2, N'Second change', 2, '1.0.2', 1, 1), (3, N'Desktop only', 1, '1.0.2', 1, 2)");
        using var client = _program.CreateClient();

        var list = await PostAsync(client, "/Api/v2/Common/VersionChange/GetList", new { Name = "SCAccounting" });
        Assert.Contains("Second change", list.ToString());
        Assert.Contains("First change", list.ToString());
        Assert.DoesNotContain("Desktop only", list.ToString());

        // The answer must name the newer build, 1.0.2.
        var last = await PostAsync(client, "/Api/v2/Common/VersionChange/GetLastName", new { Module = 1 });
        Assert.Contains("1.0.2", last.ToString());
    }
}
