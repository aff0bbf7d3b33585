using System.Net;
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class ControllerRouteTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public ControllerRouteTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// A signed-in request goes through TokenMiddleware, the API controller and its handler to the
    /// unit of work, whose database call fails with SqlClient's own error (no SQL Server runs here).
    /// </summary>
    [Theory]
    [InlineData("/Api/v2/Sale/PriceListType/GetItems")]
    [InlineData("/SaleApi/GetStoreList")]
    public async Task An_api_route_reaches_its_handler_and_the_database(string url)
    {
        using var client = SignedIn.CreateClient(_factory);
        using var body = new StringContent("{}", Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, body);
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("Microsoft.Data.SqlClient.SqlException", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task An_api_request_without_a_signed_in_user_is_refused()
    {
        using var client = _factory.CreateClient();
        using var body = new StringContent("{}", Encoding.UTF8, "application/json");
        using var response = await client.PostAsync("/Api/v2/Sale/PriceListType/GetItems", body);
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("System.UnauthorizedAccessException", await response.Content.ReadAsStringAsync());
    }
}
