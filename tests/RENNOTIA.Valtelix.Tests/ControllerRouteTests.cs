/*
 * Sends an empty JSON body to a sale API route with a client that has not signed in, and expects
 * 403 Forbidden with a JSON body whose Message property holds the expected text.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class ControllerRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _factory;

    /// <summary>
    /// xUnit builds one StandInProgram for the class and hands the same instance to this
    /// constructor.
    /// </summary>
    public ControllerRouteTests(StandInProgram factory) => _factory = factory;

    [Fact]
    public async Task An_api_request_without_a_signed_in_user_is_refused()
    {
        using var client = _factory.CreateClient();
        using var body = new StringContent("{}", Encoding.UTF8, "application/json");
        using var response = await client.PostAsync("/Api/v2/Sale/PriceListType/GetItems", body);
        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
        var answer = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        Assert.Contains("بایستی مجددا وارد سیستم شوید", answer.GetProperty("Message").GetString());
    }
}
