using System.Net;
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class ControllerRouteTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public ControllerRouteTests(WebApplicationFactory<Program> factory) => _factory = factory;

    [Fact]
    public async Task A_v2_api_route_is_served()
    {
        using var client = _factory.CreateClient();
        using var body = new StringContent("{}", Encoding.UTF8, "application/json");
        using var response = await client.PostAsync("/Api/v2/Sale/PriceListType/GetItems", body);
        Assert.NotEqual(HttpStatusCode.NotFound, response.StatusCode);
    }

    [Fact]
    public async Task A_v1_api_route_is_served()
    {
        using var client = _factory.CreateClient();
        using var body = new StringContent("{}", Encoding.UTF8, "application/json");
        using var response = await client.PostAsync("/SaleApi/GetStoreList", body);
        Assert.NotEqual(HttpStatusCode.NotFound, response.StatusCode);
    }
}
