using System.Net;
using System.Text;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

public class SaleRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public SaleRouteTests(StandInProgram program) => _program = program;

    private static async Task<(HttpStatusCode Status, string Text)> SendAsync(HttpClient client, string url, object body)
    {
        using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, content);
        return (response.StatusCode, await response.Content.ReadAsStringAsync());
    }

    private static async Task<JsonElement> PostAsync(HttpClient client, string url, object body)
    {
        var (status, text) = await SendAsync(client, url, body);
        Assert.True(status == HttpStatusCode.OK, url + ": " + status + " " + text);
        return text.Length == 0 ? default : JsonDocument.Parse(text).RootElement;
    }

    [Fact]
    public async Task Settlement_types_are_made_read_updated_and_deleted()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        const string route = "/Api/v2/Sale/SettlementType/";

        var first = await PostAsync(client, route + "Create", new { Name = "Cash", TaxEquivalentCode = 1, Summary = "by hand" });
        var second = await PostAsync(client, route + "Create", new { Name = "Card", TaxEquivalentCode = 2 });
        var firstCode = first.GetProperty("data").GetInt64();
        var secondCode = second.GetProperty("data").GetInt64();
        Assert.NotEqual(firstCode, secondCode);

        var one = await PostAsync(client, route + "Get", new { Code = firstCode });
        Assert.Equal("Cash", one.GetProperty("data").GetProperty("name").GetString());

        var list = await PostAsync(client, route + "GetList", new { Filter = "", PageNo = 1 });
        Assert.Contains("Card", list.ToString());

        await PostAsync(client, route + "Update", new { Code = secondCode, Name = "Card reader", TaxEquivalentCode = 3 });
        var items = await PostAsync(client, route + "GetItems", new { Search = "reader" });
        Assert.Contains("Card reader", items.ToString());

        await PostAsync(client, route + "Delete", new { Code = firstCode });
        var left = await PostAsync(client, route + "GetList", new { Filter = "", PageNo = 1 });
        Assert.DoesNotContain("Cash", left.ToString());

        var (status, text) = await SendAsync(client, route + "Create", new { Name = "", TaxEquivalentCode = 1 });
        Assert.NotEqual(HttpStatusCode.OK, status == HttpStatusCode.OK && text.Contains("\"data\":0") ? HttpStatusCode.OK : status);
        Assert.Contains("نام نوع تسویه وارد نشده است", JsonDocument.Parse(text).RootElement.GetProperty("Message").GetString());
    }

    [Fact]
    public async Task Price_list_update_saves_prices_through_the_procedure()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        var body = new
        {
            PriceList = new[]
            {
                new { ProductCode = 7L, PropertyCode = (long?)null, UnitCode = 1L, Price0 = 1000m, Price1 = 900m, Price2 = 0m, Price3 = 0m, Price4 = 0m, Price5 = 0m, Price6 = 0m }
            }
        };
        var result = await PostAsync(client, "/Api/v2/Sale/PriceList/Update", body);
        Assert.True(result.GetProperty("data").GetBoolean());

        body.PriceList[0] = body.PriceList[0] with { Price0 = 1200m };
        await PostAsync(client, "/Api/v2/Sale/PriceList/Update", body);

        var prices = (await _program.QueryAsync<decimal>("SELECT Price0 FROM Sl_PriceList WHERE CodeKala = @Code", new { Code = 7 })).ToList();
        Assert.Equal(new[] { 1200m }, prices);
    }

    [Fact]
    public async Task Pos_types_are_listed_and_point_of_sale_has_no_actions()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        var items = await PostAsync(client, "/Api/v2/Treasury/PosType/GetItems", new { });
        Assert.True(items.GetProperty("data").GetProperty("result").GetArrayLength() > 0, items.ToString());

        var (status, _) = await SendAsync(client, "/Api/v2/Sale/PointOfSale/GetItems", new { });
        Assert.Equal(HttpStatusCode.NotFound, status);
    }

    [Fact]
    public async Task Sale_api_v1_lists_and_tax_office_calls()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        await _program.SendAsync(new CreateShoppingCenterCommand { Name = "North mall", Type = (short)ShoppingCenterType.Sale, DetailAccountCode = 12 });

        var centers = await PostAsync(client, "/SaleApi/GetShoppingCenterList", new { PageNo = 1 });
        Assert.Contains("North mall", centers.ToString());

        var stores = await PostAsync(client, "/SaleApi/GetStoreList", new { PageNo = 1 });
        Assert.Equal(JsonValueKind.Array, stores.ValueKind);

        var key = "-----BEGIN PRIVATE KEY-----\nABC\nDEF\n-----END PRIVATE KEY-----\n";
        var (keyStatus, keyText) = await SendAsync(client, "/SaleApi/ReadPrivateKey", new { File = Encoding.UTF8.GetBytes(key) });
        Assert.True(keyStatus == HttpStatusCode.OK, keyStatus + " " + keyText);
        Assert.Contains("ABCDEF", keyText);
        await _program.ExecuteAsync("INSERT INTO Gn_TaxFactor (IdFactor, SalMali, DateFactor, TaxReferenceNumber, TaxId) VALUES (@Id, 1403, '1403/02/01', 'R1', 'failed')", new { Id = 11 });
        await PostAsync(client, "/SaleApi/RemoveFailTaxFactor", new { ToDateLocal = "1403/12/29" });
        var reference = await _program.QueryAsync<string?>("SELECT TaxReferenceNumber FROM Gn_TaxFactor WHERE IdFactor = @Id", new { Id = 11 });
        Assert.Null(reference.Single());

        var (inquiryStatus, inquiryText) = await SendAsync(client, "/SaleApi/InqueryTaxFactor", new { ToDateLocal = "1403/12/29" });
        Assert.True(inquiryStatus != HttpStatusCode.OK, inquiryStatus + " " + inquiryText);
        // No invoice has been sent to the tax office, so the program stops before calling it.
        Assert.Contains("صورتحساب ارسال شده ای پیدا نشد", JsonDocument.Parse(inquiryText).RootElement.GetProperty("Message").GetString());

        // With the tax office's settings and an invoice it was sent earlier (its reference number is the
        // office's answer), the inquiry goes to the tax office, which can't be reached here: the program
        // passes that failure on.
        var settings = await _program.SendAsync(new RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands.SetTaxPayersKeyValueCommand
            { Type = "1", MemoryId = "A1B2C3", PrivateKey = "key", Api = "api", User = "user", Token = "token" });
        Assert.False(settings.Error, settings.Message);
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale", ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;
        await _program.ExecuteAsync("INSERT INTO Factor (Code, SalMali, State, DateM, TaxReferenceNumber) VALUES (7, @Year, @Sale, '2024-05-01', 'REF7')", new { Year = _program.LoginInfo!.CurrentYear, Sale = sale });
        (inquiryStatus, inquiryText) = await SendAsync(client, "/SaleApi/InqueryTaxFactor", new { ToDateLocal = "1403/12/29" });
        Assert.True(inquiryStatus != HttpStatusCode.OK, inquiryStatus + " " + inquiryText);
        Assert.Contains("taxpayers.provider.example", inquiryText);

    }
}
