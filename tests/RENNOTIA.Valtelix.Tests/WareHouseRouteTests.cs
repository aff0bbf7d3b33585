/*
 * Integration tests that drive the program's HTTP routes and commands through a signed-in client,
 * then check the JSON answers and rows read back with SQL. WareHouseRouteTests covers phone-book
 * entries and their duplicate-name rule, inventory grouped by serial, the negative-balance control
 * list, a club call refused for lack of an account, and the menu. ClubRouteTests runs in its own
 * ClubProgram, whose settings name a club account. It moves the login to the fiscal year that
 * holds today, makes certain sales, sends them, and follows a member's credit through use and
 * refusal. PostAsync, Route, Member and SalesAsync are shared between the two classes.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.DesignPattern.ZennenexClub;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.UI;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// Each test builds its own client from the shared fixture, so data made by one test stays in the
/// program for the tests run after it.
/// </summary>
public class WareHouseRouteTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public WareHouseRouteTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Posts the body as JSON and returns the status with the parsed root, whatever the status is;
    /// callers that expect a refusal use it directly.
    /// </summary>
    internal static async Task<(HttpStatusCode Status, JsonElement Body)> PostAsync(HttpClient client, string url, object body)
    {
        using var content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(url, content);
        var text = await response.Content.ReadAsStringAsync();
        // A reply that is not a JSON object or array, such as an error page, fails here with the
        // URL, status and text in the message rather than as a parse exception on the next line.
        Assert.True(text.StartsWith("{") || text.StartsWith("["), url + ": " + response.StatusCode + " " + text);
        return (response.StatusCode, JsonDocument.Parse(text).RootElement);
    }

    /// <summary>
    /// Requires both an OK status and a false "error" flag; a reply without an "error" property
    /// fails in GetProperty instead.
    /// </summary>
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
        // route is joined with the action name, so it must keep its trailing slash.
        using var client = await SignedIn.CreateClientAsync(_program);
        const string route = "/Api/v2/WareHouse/PhoneBook/";

        // Create answers with the entity's Code as the insert leaves it (its SQL reads no key
        // back), so the codes are read from the list.
        await PostOkAsync(client, route + "Create", new { Name = "Ali", Phone = "021-111", Mobile = "0912", Summary = "first" });
        await PostOkAsync(client, route + "Create", new { Name = "Sara", Phone = "021-222" });

        // ToDictionary throws on a repeated name, so this also proves the two creates made two
        // differently named entries.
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

        // Checked through the list's whole text: "Sara" must appear nowhere in the reply, not only
        // in the names.
        await PostOkAsync(client, route + "Delete", new { Code = second });
        Assert.DoesNotContain("Sara", (await PostOkAsync(client, route + "GetList", new { PageNo = -1 })).ToString());

        // The validator: a name already in the book is refused; the program's validation
        // behaviour throws, and the answer names the validator's message.
        using var content = new StringContent(JsonSerializer.Serialize(new { Name = "Ali Reza" }), Encoding.UTF8, "application/json");
        using var response = await client.PostAsync(route + "Create", content);
        Assert.NotEqual(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("نام تکراری است", JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("Message").GetString());
        // Exactly one entry remains: Sara was deleted and the duplicate was refused, leaving only
        // the renamed Ali Reza.
        Assert.Single((await PostOkAsync(client, route + "GetList", new { PageNo = -1 })).GetProperty("data").GetProperty("result").EnumerateArray());
    }

    [Fact]
    public async Task Inventory_is_grouped_by_tracking_and_control_errors_are_listed()
    {
        using var client = await SignedIn.CreateClientAsync(_program);
        // Stock made through the program's warehouse documents: two parts (serials) in, one part partly out, and
        // - with stock allowed to go negative - a part taken out beyond what it holds.
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PNAIL");
        // Each call takes a document type, a date, a quantity, a sum and a serial; these two
        // receipts put 10 of A1 and 4 of B2 into the store.
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 7, 1), 10, 1000, "A1");
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 7, 1), 4, 400, "B2");
        var issue = await stock.MakeAsync(stock.Issue, new DateTime(2024, 7, 2), 3, 600, "A1");
        // Without this setting the later over-issue would not be made; it must be set before that
        // issue and after the first one.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        var over = await stock.MakeAsync(stock.Issue, new DateTime(2024, 7, 3), 20, 4000, "B2");

        var grouped = await PostOkAsync(client, "/Api/v2/WareHouse/Inventory/GetGroupedbyTracking", new { ProductId = "PNAIL" });
        var parts = grouped.GetProperty("data").GetProperty("result").EnumerateArray()
            .ToDictionary(x => x.GetProperty("serialNumber").GetString()!, x => x.GetProperty("inventory").GetDecimal());
        // Per serial: A1 is 10 in minus 3 out, giving 7, and B2 is 4 in minus 20 out, giving -16.
        Assert.Equal(new Dictionary<string, decimal> { ["A1"] = 7m, ["B2"] = -16m }, parts);

        // Only the document that leaves a store's balance below zero is listed.
        var errors = await PostOkAsync(client, "/Api/v2/WareHouse/Inventory/GetControlErrors", new { Serials = new[] { issue, over } });
        var error = Assert.Single(errors.GetProperty("data").EnumerateArray()).GetString()!;
        Assert.Contains("Product PNAIL", error);
        Assert.Contains("-9", error);
    }

    [Fact]
    public async Task A_program_that_names_no_club_account_is_refused_and_its_sales_stay_unsent()
    {
        // The test program's club credentials are appsettings.json's, empty; the club's stand-in holds no account.
        using var client = await SignedIn.CreateClientAsync(_program);
        // Two sale lines as (quantity, sum); the returned value is the sale's serial, used below
        // to find its Factor row.
        var sale = await (await ClubRouteTests.SalesAsync(_program))((1, 5000), (2, 8000));
        var (status, invoices) = await PostAsync(client, ClubRouteTests.Route + "UpdateInvoices", new { });
        // A club failure still answers with an OK status; the outcome is carried by isSuccessfull
        // and errorMessage.
        Assert.Equal(HttpStatusCode.OK, status);
        Assert.False(invoices.GetProperty("isSuccessfull").GetBoolean());
        Assert.Equal("خطایی در دریافت توکن رخ داد", invoices.GetProperty("errorMessage").GetString());
        // The sale's row is read from the login's current year, and the single result must show it
        // unsent.
        Assert.Equal(new[] { false }, await _program.QueryAsync<bool>("SELECT IsSent FROM Factor WHERE SalMali = @Year AND Code = @Sale", new { Year = _program.LoginInfo!.CurrentYear, Sale = sale }));
    }

    [Fact]
    public async Task The_menu_is_built()
    {
        // The client is not used for the query; signing in is what gives the following command its
        // session.
        using var client = await SignedIn.CreateClientAsync(_program);
        // The UI asks for the menu inside a signed-in request.
        var menu = await _program.SendAsync(new GetValtelixMenuQuery());
        Assert.False(menu.Error, menu.Message);
        Assert.NotEmpty(menu.Data);
    }
}

/// <summary>
/// The loyalty club's routes and its invoice sender, run through the club's stand-in, in a program of their own:
/// its login moves to today's fiscal year.
/// </summary>
public class ClubRouteTests : IClassFixture<ClubProgram>
{
    /// <summary>
    /// Shared with WareHouseRouteTests, which calls UpdateInvoices in a program whose settings name
    /// no club account.
    /// </summary>
    internal const string Route = "/Api/v2/Restaurant/ZennenexClub/";

    private readonly ClubProgram _club;

    public ClubRouteTests(ClubProgram club) => _club = club;

    [Fact]
    public async Task Club_routes_and_invoice_sender_run_through_the_club()
    {
        using var client = await SignInForTodayAsync(_club);
        // Two categories exist before the route runs, so UpdateProductCategories has something to
        // send.
        await _club.SendAsync(new CreateMenuCategoryCommand { Name = "Starters", IsActive = true });
        await _club.SendAsync(new CreateMenuCategoryCommand { Name = "Drinks", IsActive = true });
        var (categoriesStatus, categories) = await WareHouseRouteTests.PostAsync(client, Route + "UpdateProductCategories", new { });
        Assert.Equal(HttpStatusCode.OK, categoriesStatus);
        Assert.True(categories.GetProperty("isSuccessfull").GetBoolean(), categories.ToString());

        // Two certain sales of a member: the job (club on) sends them, and the program marks them sent.
        var sell = await SalesAsync(_club);
        var first = await sell((2, 24000), (1, 9000));
        var second = await sell((3, 27000));
        // ORDER BY Code lines the flags up with the serials only while they are given in ascending
        // order, as every call here does.
        Task<IEnumerable<bool>> Sent(params long[] serials) => _club.QueryAsync<bool>("SELECT IsSent FROM Factor WHERE SalMali = @Year AND Code IN @Serials ORDER BY Code", new { Year = _club.LoginInfo!.CurrentYear, Serials = serials });
        Assert.Equal(new[] { false, false }, await Sent(first, second));
        using (var scope = _club.Services.CreateScope())
        {
            // The in-memory source is added after the program's configuration, so its IsEnable
            // value wins over whatever the program holds.
            var config = new ConfigurationBuilder()
                .AddConfiguration(scope.ServiceProvider.GetRequiredService<IConfiguration>())
                .AddInMemoryCollection(new Dictionary<string, string?> { ["ZennenexClub:IsEnable"] = "true" })
                .Build();
            // The sender is built by hand with the enabling configuration and run once, with no
            // job context, in the scope created above.
            await new ZennenexClubInvoiceSender(scope.ServiceProvider.GetRequiredService<ZennenexClubFacade>(), config).Execute(null!, CancellationToken.None);
        }
        Assert.Equal(new[] { true, true }, await Sent(first, second));

        // The member's credit is a tenth of what the club holds of his (3300 + 2700), up to the order's total.
        async Task<(int Total, int Used, int Remain)> Discount(int orderTotal)
        {
            // The order carries one line priced at the whole order total, so the route's cap on
            // credit equals orderTotal.
            var (status, body) = await WareHouseRouteTests.PostAsync(client, Route + "GetZennenexDiscountV2", new
            {
                TotalPrice = orderTotal, Phone = Member,
                Order = new { TotalPrice = orderTotal, OrderDetails = new[] { new { WareCategoryId = "1", WareName = "Soup", WarePrice = orderTotal, WareQuantity = 1 } } }
            });
            Assert.True(status == HttpStatusCode.OK && body.GetProperty("isSuccessfull").GetBoolean(), body.ToString());
            // Exactly one result is expected; its three figures are the credit earned, the credit
            // already used and what may still be used on this order.
            var result = Assert.Single(body.GetProperty("results").EnumerateArray());
            return (result.GetProperty("totalDiscount").GetInt32(), result.GetProperty("usedDiscount").GetInt32(), result.GetProperty("remainDiscount").GetInt32());
        }
        // The two sales sent are 24000 + 9000 and 27000, together 60000; the expected credit is
        // 6000, a tenth of that, with nothing used.
        Assert.Equal((6000, 0, 6000), await Discount(50000));
        // With an order of 5000 the remaining credit is capped at the order's total, while the
        // total credit stays 6000.
        Assert.Equal((6000, 0, 5000), await Discount(5000));

        // A used discount is taken off; more than is left is refused, with the club's reason.
        var (usedStatus, used) = await WareHouseRouteTests.PostAsync(client, Route + "SetZennenexDiscountUsed", new { InvoiceId = (int)second, Phone = Member, UsedCredit = 4000 });
        Assert.True(usedStatus == HttpStatusCode.OK && used.GetProperty("isSuccessfull").GetBoolean(), used.ToString());
        // After 4000 is used, 6000 − 4000 leaves 2000 available.
        Assert.Equal((6000, 4000, 2000), await Discount(50000));
        var (_, over) = await WareHouseRouteTests.PostAsync(client, Route + "SetZennenexDiscountUsed", new { InvoiceId = (int)second, Phone = Member, UsedCredit = 2500 });
        Assert.False(over.GetProperty("isSuccessfull").GetBoolean());
        // Asking for 2500 when 2000 is left is refused, the reason quoting the 2000 left, and the
        // figures afterwards are unchanged.
        Assert.Contains("2000", over.GetProperty("errorMessage").GetString());
        Assert.Equal((6000, 4000, 2000), await Discount(50000));

        // A later sale goes over the route; its credit is added.
        var third = await sell((1, 10000), (2, 20000));
        // This time the sending goes through the route rather than the sender object, and it must
        // mark the third sale sent along with the earlier two.
        var (invoicesStatus, invoices) = await WareHouseRouteTests.PostAsync(client, Route + "UpdateInvoices", new { });
        Assert.True(invoicesStatus == HttpStatusCode.OK && invoices.GetProperty("isSuccessfull").GetBoolean(), invoices.ToString());
        Assert.Equal(new[] { true, true, true }, await Sent(first, second, third));
        // The third sale adds 10000 + 20000 = 30000, raising the credit by 3000 to 9000; with 4000
        // used, 5000 remains.
        Assert.Equal((9000, 4000, 5000), await Discount(50000));
    }

    /// <summary>
    /// The mobile number given to the customer made in SalesAsync and sent as Phone on every club
    /// call; it ties the sales to the member.
    /// </summary>
    internal const string Member = "09121112233";

    /// <summary>
    /// Each line is a quantity and its line sum; the answer is the serial of the certain sale made.
    /// </summary>
    internal delegate Task<long> Sale(params (decimal Qty, decimal Sum)[] lines);

    /// <summary>
    /// Signs in and moves the login to a fiscal year that holds today: the invoice sender runs with no login,
    /// and sends the invoices of today's year.
    /// </summary>
    private static async Task<HttpClient> SignInForTodayAsync(StandInProgram program)
    {
        (await SignedIn.CreateClientAsync(program)).Dispose();
        // The fiscal year is the Persian-calendar year of today, cast to short to match the year
        // codes.
        var year = (short)new System.Globalization.PersianCalendar().GetYear(DateTime.Now);
        // One fiscal year is created for each year from the loop's start up to today's, so today's
        // year exists for the query below.
        for (var y = (short)1404; y <= year; y++)
            await program.OkAsync(new CreateFiscalYearCommand { Code = y, Name = y.ToString(), FromDateLocal = y + "/01/01", ToDateLocal = y + "/12/29", IsActive = true });
        // The Gregorian start and end stored for that year are read back and must match exactly
        // one row.
        var (from, to) = (await program.QueryAsync<(DateTime, DateTime)>("SELECT Start_DateM, End_DateM FROM HS_SalMali WHERE Code = @Code", new { Code = year })).Single();
        var login = program.LoginInfo!;
        (login.CurrentYear, login.StartSalMali, login.EndSalMali) = (year, from, to);
        // The session is updated before the new client is made, so that client signs in to today's
        // year.
        await program.SendAsync(new UpdateWebSessionCommand { LoginInfo = login });
        return await SignedIn.CreateClientAsync(program);
    }

    /// <summary>
    /// A sale document type, a store, a product and a club member (a customer with a mobile), made the way the
    /// program makes them; the function it answers makes a sale of the lines given to the member, on the first
    /// day of the login's year, and makes it certain (only certain sales go to the club).
    /// </summary>
    internal static async Task<Sale> SalesAsync(StandInProgram program)
    {
        // Every call makes its own unit, group, product, store, document type and member in the
        // program passed in.
        var unit = (await program.SendAsync(new CreateUnitCommand { Name = "Plate", DecimalCount = 0 })).Data;
        var group = (await program.SendAsync(new CreateProductGroupCommand { Name = "Food" })).Data;
        var soup = (await program.SendAsync(new CreateProductCommand { Name = "Soup", Id = "SOUP", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 10000 })).Data;
        var store = (await program.SendAsync(new CreateStoreCommand { Name = "Kitchen", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        var sale = (await program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale", ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;
        // The document type is read back as a full record because the sale command takes that
        // record, not just its code.
        var documentType = (await program.SendAsync(new GetDocumentTypeQuery { Code = (int)sale })).Data;
        var member = (await program.SendAsync(new CreateAudienceCommand { FirstName = "Sara", LastName = "Member", Type = 1, NationalCode = "0023456789", MobileNo = Member, IsActive = true })).Data;
        // The closure captures the codes made above; the date is read from LoginInfo on each call,
        // so it follows any later change to the login's year.
        return async lines =>
        {
            var serial = (await program.SendAsync(new CreateFactorCommand
            {
                FiscalYear = (short)program.LoginInfo!.CurrentYear, Date = program.LoginInfo.StartSalMali!.Value, Time = "12:00:00", DocumentType = documentType,
                Store = new StoreDto { Code = store }, Correspondent = new CorrespondentDto { Code = member },
                CurrencyType = new CurrencyTypeDto { Code = 1 }, CurrencyRate = 1, SaleSystemCode = (long)ShopSystemType.POS, Summary = "", IsExecuteValtelixRobot = false,
                Items = lines.Select((x, i) => new FactorItemParamDto
                {
                    Index = i + 1, UnitCode = unit, Qty = x.Qty, SumPrice = x.Sum,
                    Product = new FactorItemProductParamDto { Code = soup, Id = "SOUP", Name = "Soup", CanSale = true, UnitCode = unit }
                }).ToList()
            })).Data;
            // Only certain sales are sent to the club, so each sale is made certain before its
            // serial is returned.
            await program.OkAsync(new ChangeFactorCertainedStateCommand { Serials = [serial], IsCertained = true });
            return serial;
        };
    }
}

/// <summary>
/// The program with the loyalty club's stand-in holding one club account, and the program's settings naming it.
/// </summary>
public sealed class ClubProgram : StandInProgram
{
    /// <summary>
    /// The same three club settings are appended to WebServicesArgs as command-line style
    /// arguments.
    /// </summary>
    public ClubProgram() => WebServicesArgs.AddRange(["--ZennenexClub:CustomerId=1001", "--ZennenexClub:UserName=valtelix", "--ZennenexClub:Password=club-pass"]);

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The base setup runs first; the settings below are applied after it on the web host
        // builder.
        base.ConfigureWebHost(builder);
        builder.UseSetting("ZennenexClub:CustomerId", "1001");
        builder.UseSetting("ZennenexClub:UserName", "valtelix");
        builder.UseSetting("ZennenexClub:Password", "club-pass");
    }
}
