using System.Net;
using System.Text;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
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
    public async Task Sale_api_v1_lists_and_the_tax_inquiry_writes_what_the_office_answers()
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
        await _program.ExecuteAsync("INSERT INTO Gn_TaxFactor (IdFactor, SalMali, DateFactor, TaxReferenceNumber, TaxId) VALUES (@Id, 1402, '1402/02/01', NULL, 'failed')", new { Id = 911 });
        await PostAsync(client, "/SaleApi/RemoveFailTaxFactor", new { ToDateLocal = "1403/12/29" });
        var reference = await _program.QueryAsync<string?>("SELECT TaxReferenceNumber FROM Gn_TaxFactor WHERE IdFactor = @Id", new { Id = 11 });
        Assert.Null(reference.Single());
        // Only the fiscal year signed into is reset: the failed invoice of the year before stays failed.
        Assert.Equal("failed", (await _program.QueryAsync<string?>("SELECT TaxId FROM Gn_TaxFactor WHERE IdFactor = @Id", new { Id = 911 })).Single());

        var (inquiryStatus, inquiryText) = await SendAsync(client, "/SaleApi/InqueryTaxFactor", new { ToDateLocal = "1403/12/29" });
        Assert.True(inquiryStatus != HttpStatusCode.OK, inquiryStatus + " " + inquiryText);
        // No invoice has been sent to the tax office, so the program stops before calling it.
        Assert.Contains("صورتحساب ارسال شده ای پیدا نشد", JsonDocument.Parse(inquiryText).RootElement.GetProperty("Message").GetString());

        // Two certain sales of goods the office knows, sent through the relay; only the first has its pattern (template) set.
        var settings = await _program.SendAsync(new RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands.SetTaxPayersKeyValueCommand
            { Type = ((int)TaxSendType.Direct).ToString(), MemoryId = "A1B2C3", PrivateKey = "MIIEkey" });
        Assert.False(settings.Error, settings.Message);
        var day = _program.LoginInfo!.StartSalMali!.Value.AddDays(1);
        var sales = await SalesAsync(day, (2, 2400), (1, 1200));
        var (first, second) = (sales[0], sales[1]);
        await _program.OkAsync(new ChangeFactorCertainedStateCommand { Serials = [first, second], IsCertained = true });
        await _program.OkAsync(new UpdateTaxTypeAndTemplateCommand { InvoiceSerials = [first], TaxType = 1, TaxTemplate = 1 });
        await _program.OkAsync(new SendInvoiceCommand { Serials = [first, second], ToDate = day });

        // The tax list that this route reads and writes (Gn_TaxFactor): no command of the build fills it (InsertTaxFactor
        // is out of the build), so the two invoices' rows go in as the server would hold them, with what the send kept.
        var codes = new { Year = _program.LoginInfo.CurrentYear, Codes = new[] { first, second } };
        await _program.ExecuteAsync(@"INSERT INTO Gn_TaxFactor (IdFactor, SalMali, DateFactor, TaxReferenceNumber, TmpTaxId)
SELECT Code, SalMali, DateF + InsertTime, TaxReferenceNumber, TmpTaxId FROM Factor WHERE SalMali = @Year AND Code IN @Codes", codes);
        var sent = (await _program.QueryAsync<(long, string, string)>("SELECT IdFactor, TaxReferenceNumber, TmpTaxId FROM Gn_TaxFactor WHERE IdFactor IN @Codes ORDER BY IdFactor", codes)).ToList();
        Assert.Equal(2, sent.Count);

        // The office registered the first (its tax id becomes the invoice's, the confirmation id is kept) and failed the second.
        var answers = Field(await PostAsync(client, "/SaleApi/InqueryTaxFactor", new { ToDateLocal = "1403/12/29" }), "Data").EnumerateArray()
            .ToDictionary(x => Field(x, "ReferenceNumber").GetString()!, x => (Status: Field(x, "Status").GetString(), Confirmation: Field(Field(x, "Result"), "confirmationReferenceId").GetString()));
        Assert.Equal(("SUCCESS", "FAILED"), (answers[sent[0].Item2].Status, answers[sent[1].Item2].Status));
        var written = (await _program.QueryAsync<(string?, string?)>("SELECT TaxId, TmpTaxId FROM Gn_TaxFactor WHERE IdFactor IN @Codes ORDER BY IdFactor", codes)).ToList();
        Assert.Equal((sent[0].Item3, answers[sent[0].Item2].Confirmation), written[0]);
        Assert.Null(written[1].Item1);
        var error = Assert.Single(await _program.QueryAsync<(string, string, string)>("SELECT ReferenceNumber, ErrorCode, ErrorMessage FROM TaxError WHERE FactorSerial = @Code", new { Code = second }));
        Assert.Equal((sent[1].Item2, "inp"), (error.Item1, error.Item2));
        Assert.Contains("has no pattern", error.Item3);
    }

    private static JsonElement Field(JsonElement element, string name) =>
        element.EnumerateObject().First(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;

    /// <summary>Sales of one type, each of one product that carries its goods or service id, made by the program's own commands.</summary>
    private async Task<List<long>> SalesAsync(DateTime day, params (decimal Qty, decimal Sum)[] lines)
    {
        var key = Guid.NewGuid().ToString("N")[..6];
        var unit = (await _program.SendAsync(new CreateUnitCommand { Name = "Piece " + key, DecimalCount = 0 })).Data;
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Goods " + key })).Data;
        var tea = (await _program.SendAsync(new CreateProductCommand { Name = "Tea", Id = "Tea" + key, UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, TaxId = "2720000000011" })).Data;
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Sales " + key, StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        var type = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale " + key, ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;
        var documentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)type })).Data;
        var customer = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Ali", LastName = "Karimi", Type = 1, NationalCode = "0012345678", IsActive = true })).Data;
        var serials = new List<long>();
        foreach (var (qty, sum) in lines)
            serials.Add(await _program.OkAsync(new CreateFactorCommand
            {
                FiscalYear = (short)_program.LoginInfo!.CurrentYear, Date = day, Time = "10:30:00", DocumentType = documentType,
                Store = new StoreDto { Code = store }, Correspondent = new CorrespondentDto { Code = customer }, CurrencyType = new CurrencyTypeDto { Code = 1 }, CurrencyRate = 1,
                SaleSystemCode = (long)ShopSystemType.POS, Summary = "", IsExecuteValtelixRobot = false,
                Items = [new FactorItemParamDto { Index = 1, UnitCode = unit, Qty = qty, SumPrice = sum,
                    Product = new FactorItemProductParamDto { Code = tea, Id = "Tea" + key, Name = "Tea", CanSale = true, UnitCode = unit } }]
            }));
        return serials;
    }
}
