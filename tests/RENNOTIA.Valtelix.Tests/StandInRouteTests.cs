using System.Net;
using System.Text;
using System.Text.Json;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class StandInRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public StandInRouteTests(StandInProgram program) => _program = program;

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
        await _program.ExecuteAsync("INSERT INTO Sl_PriceListType (Code, Name) VALUES (1, N'Retail'), (2, N'Wholesale')");
        using var client = await SignedIn.CreateClientAsync(_program);
        var result = await PostAsync(client, "/Api/v2/Sale/PriceListType/GetItems", new { });
        Assert.Contains("Wholesale", result.ToString());
    }
}
