/*
 * Starts the real program through WebApplicationFactory and sends a GET to the root path. Any
 * status from 200 up to but not including 500 counts as started, so redirects and client errors
 * pass and only server errors fail.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class StartTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public StartTests(WebApplicationFactory<Program> factory) => _factory = factory;

    [Fact]
    public async Task The_started_program_answers_http()
    {
        using var client = _factory.CreateClient();
        using var response = await client.GetAsync("/");
        Assert.NotNull(response.Content);
        Assert.True((int)response.StatusCode is >= 200 and < 500);
    }
}
