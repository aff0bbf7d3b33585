using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;
using RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.UI;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class WareHouseRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public WareHouseRouteTests(StandInProgram program) => _program = program;

    private static async Task<(HttpStatusCode Status, JsonElement Body)> PostAsync(HttpClient client, string url, object body)
    {
        using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, content);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(text.StartsWith("{") || text.StartsWith("["), url + ": " + response.StatusCode + " " + text);
        return (response.StatusCode, JsonDocument.Parse(text).RootElement);
    }

    private static async Task<JsonElement> PostOkAsync(HttpClient client, string url, object body)
    {
        var (status, result) = await PostAsync(client, url, body);
        Assert.True(status == HttpStatusCode.OK, url + ": " + status + " " + result);
        Assert.False(result.GetProperty("error").GetBoolean(), url + ": " + result);
        return result;
    }

    [Fact]
    public async Task Phone_book_entries_are_made_read_updated_and_deleted()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        const string route = "/Api/v2/WareHouse/PhoneBook/";

        // Create answers with the entity's Code as the insert leaves it (its SQL reads no key
        // back), so the codes are read from the list.
        await PostOkAsync(client, route + "Create", new { Name = "Ali", Phone = "021-111", Mobile = "0912", Summary = "first" });
        await PostOkAsync(client, route + "Create", new { Name = "Sara", Phone = "021-222" });

        var list = (await PostOkAsync(client, route + "GetList", new { PageNo = -1 })).GetProperty("data").GetProperty("result").EnumerateArray()
            .ToDictionary(x => x.GetProperty("name").GetString()!, x => x.GetProperty("code").GetInt64());
        Assert.Equal(2, list.Count);
        var first = list["Ali"];
        var second = list["Sara"];
        Assert.NotEqual(first, second);

        await PostOkAsync(client, route + "Update", new { Code = first, Name = "Ali Reza", Phone = "021-333" });
        var read = await PostOkAsync(client, route + "Get", new { Code = first });
        Assert.Equal("Ali Reza", read.GetProperty("data").GetProperty("name").GetString());
        Assert.Equal("021-333", read.GetProperty("data").GetProperty("phone").GetString());

        await PostOkAsync(client, route + "Delete", new { Code = second });
        Assert.DoesNotContain("Sara", (await PostOkAsync(client, route + "GetList", new { PageNo = -1 })).ToString());

        // The validator: a name already in the book is refused; the program's validation
        // behaviour throws, and the answer names the validator's message.
        using var content = new StringContent(JsonSerializer.Serialize(new { Name = "Ali Reza" }), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(route + "Create", content);
        Assert.NotEqual(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("نام تکراری است", JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("Message").GetString());
        Assert.Single((await PostOkAsync(client, route + "GetList", new { PageNo = -1 })).GetProperty("data").GetProperty("result").EnumerateArray());
    }

    [Fact]
    public async Task Inventory_is_grouped_by_tracking_and_control_errors_are_listed()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        // Stock made through the program's warehouse documents: two parts (serials) in, one part partly out, and
        // - with stock allowed to go negative - a part taken out beyond what it holds.
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PNAIL");
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 7, 1), 10, 1000, "A1");
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 7, 1), 4, 400, "B2");
        var issue = await stock.MakeAsync(stock.Issue, new DateTime(2024, 7, 2), 3, 600, "A1");
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        var over = await stock.MakeAsync(stock.Issue, new DateTime(2024, 7, 3), 20, 4000, "B2");

        var grouped = await PostOkAsync(client, "/Api/v2/WareHouse/Inventory/GetGroupedbyTracking", new { ProductId = "PNAIL" });
        var parts = grouped.GetProperty("data").GetProperty("result").EnumerateArray()
            .ToDictionary(x => x.GetProperty("serialNumber").GetString()!, x => x.GetProperty("inventory").GetDecimal());
        Assert.Equal(new Dictionary<string, decimal> { ["A1"] = 7m, ["B2"] = -16m }, parts);

        // Only the document that leaves a store's balance below zero is listed.
        var errors = await PostOkAsync(client, "/Api/v2/WareHouse/Inventory/GetControlErrors", new { Serials = new[] { issue, over } });
        var error = Assert.Single(errors.GetProperty("data").EnumerateArray()).GetString()!;
        Assert.Contains("Product PNAIL", error);
        Assert.Contains("-9", error);
    }

    [Fact]
    public async Task Club_routes_and_invoice_sender_handle_an_unreachable_club()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        // The club's address does not resolve: the controller answers 500 with the failure's message.
        var (status, discount) = await PostAsync(client, "/Api/v2/Restaurant/ZennenexClub/GetZennenexDiscountV2",
            new { TotalPrice = 1000, DiscountCode = "X1", Phone = "0912" });
        Assert.Equal(HttpStatusCode.InternalServerError, status);
        Assert.False(discount.GetProperty("isSuccessfull").GetBoolean());
        Assert.False(string.IsNullOrEmpty(discount.GetProperty("errorMessage").GetString()));

        var (categoriesStatus, categories) = await PostAsync(client, "/Api/v2/Restaurant/ZennenexClub/UpdateProductCategories", new { });
        Assert.Equal(HttpStatusCode.InternalServerError, categoriesStatus);
        Assert.False(categories.GetProperty("isSuccessfull").GetBoolean());

        // The job, club off then on: it never throws; with the club on, its failure to reach the
        // club is what it logs, after its own reads of the database went through.
        var logFile = Path.Combine(_program.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>().ContentRootPath,
            "error_log", $"error-{DateTime.Now:yyyy-MM-dd}.log");
        string ReadLog() => File.Exists(logFile) ? File.ReadAllText(logFile) : "";
        foreach (var enabled in new[] { false, true })
        {
            using var scope = _program.Services.CreateScope();
            var config = new ConfigurationBuilder()
                .AddConfiguration(scope.ServiceProvider.GetRequiredService<IConfiguration>())
                .AddInMemoryCollection(new Dictionary<string, string?> { ["ZennenexClub:IsEnable"] = enabled.ToString() })
                .Build();
            var job = new ZennenexClubInvoiceSender(scope.ServiceProvider.GetRequiredService<ZennenexClubFacade>(), config);
            var before = ReadLog().Length;
            await job.Execute(null!, CancellationToken.None);
            var logged = ReadLog()[before..];
            if (enabled)
            {
                // The club's address (Configuration:ApiAddress) does not resolve.
                Assert.Contains("api.provider.example", logged);
                Assert.Contains("ZennenexClubService.UpdateProductCategories", logged);
                Assert.DoesNotContain("خطایی هنگام دریافت دسته بندی ها رخ داد", logged);
            }
            else
            {
                Assert.Equal("", logged);
            }
        }
    }

    [Fact]
    public async Task The_menu_is_built()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        // The UI asks for the menu inside a signed-in request.
        var menu = await _program.SendAsync(new GetValtelixMenuQuery());
        Assert.False(menu.Error, menu.Message);
        Assert.NotEmpty(menu.Data);
    }
}
