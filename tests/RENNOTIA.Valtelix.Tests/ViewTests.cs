/*
 * Checks over HTTP how the started program answers a view's action. A request with no signed-in
 * user is redirected to the login, and a user token without a session id is refused with 400. A
 * signed-in client gets the view as an HTML page carrying its grid's marker. Each test takes its
 * client from the StandInProgram instance that xUnit shares across the class.
 */
using System.Net;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class ViewTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _factory;

    public ViewTests(StandInProgram factory) => _factory = factory;

    [Fact]
    public async Task A_view_without_a_signed_in_user_goes_to_the_login()
    {
        // Redirects are not followed, so the 302 and its Location header can be asserted rather
        // than the login page that would follow.
        using var client = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        using var response = await client.GetAsync("/Accounting/ReportTurnover");
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.EndsWith("/login#clear", response.Headers.Location?.ToString());
    }

    [Fact]
    public async Task A_token_without_a_session_id_does_not_sign_in_as_another_user()
    {
        (await SignedIn.CreateClientAsync(_factory)).Dispose();
        using var client = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        // A user was signed in just before, so one exists. The header's value has nothing before
        // its colon, and the request must end in 400 rather than run as that user.
        client.DefaultRequestHeaders.Add("X-User-Token", ":0");
        using var response = await client.GetAsync("/Accounting/ReportTurnover");
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
    }

    [Theory]
    [InlineData("/Accounting/ReportTurnover", "grdTurnover")]
    public async Task A_built_view_opens_from_its_action(string url, string marker)
    {
        using var client = await SignedIn.CreateClientAsync(_factory);
        using var response = await client.GetAsync(url);
        var body = await response.Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("text/html", response.Content.Headers.ContentType?.MediaType);
        Assert.Contains("<html", body);
        Assert.Contains(marker, body);
    }
}
