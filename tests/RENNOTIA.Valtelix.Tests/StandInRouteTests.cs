using System.Net;
using System.Text;
using System.Text.Json;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class StandInRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public StandInRouteTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Serializes the body to JSON and posts it. Unless the status is 200, the test fails with the
    /// url, the status and the answer's text, so a refused call shows why. On success it returns
    /// the root element of the parsed answer.
    /// </summary>
    private static async Task<JsonElement> PostAsync(HttpClient client, string url, object body)
    {
        using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, content);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.StatusCode == HttpStatusCode.OK, url + ": " + response.StatusCode + " " + text);
        return JsonDocument.Parse(text).RootElement;
    }

    [Fact]
    public async Task Price_list_types_are_read_back()
    {
        // The rows go straight into the table the route reads. The test then only looks for the
        // name anywhere in the JSON text, so it holds whatever shape the answer takes.
        await _program.ExecuteAsync("INSERT INTO Sl_PriceListType (Code, Name) VALUES (1, N'Retail'), (2, N'Wholesale')");
        using var client = await SignedIn.CreateClientAsync(_program);
        var result = await PostAsync(client, "/Api/v2/Sale/PriceListType/GetItems", new { });
        Assert.Contains("Wholesale", result.ToString());
    }

    [Fact]
    public async Task A_refused_request_answers_with_its_message()
    {
        // An API request: 400, the validator's message and the request's body (the signed-in company has 1403).
        using var client = await SignedIn.CreateClientAsync(_program);
        // The body is kept as a string so it can be compared word for word with the Description
        // that the refusal echoes back.
        var body = JsonSerializer.Serialize(new { Code = 1403, Name = "again", FromDateLocal = "1403/01/01", ToDateLocal = "1403/12/30" });
        using var refused = await client.PostAsync("/Api/v2/General/FiscalYear/Create", new StringContent(body, Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        var answer = JsonDocument.Parse(await refused.Content.ReadAsStringAsync()).RootElement;
        Assert.Contains("کد وارد شده برای سال مالی تکراری است", answer.GetProperty("Message").GetString());
        Assert.Equal(body, answer.GetProperty("Description").GetString());

        // A page asked for with a session that is gone: 400 and a page with TokenMiddleware's message.
        using var stale = _program.CreateClient();
        // This client is made without signing in, so this header, carrying a token no session
        // matches, is all that identifies it.
        stale.DefaultRequestHeaders.Add("X-User-Token", "gone:0");
        using var page = await stale.GetAsync("/Accounting/ReportTurnover");
        Assert.Equal(HttpStatusCode.BadRequest, page.StatusCode);
        Assert.Contains("بایستی مجددا وارد سیستم شوید", await page.Content.ReadAsStringAsync());
    }
}
