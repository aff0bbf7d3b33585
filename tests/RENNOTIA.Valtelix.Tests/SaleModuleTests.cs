/*
 * Drives the Sale module's features through the shared StandInProgram and checks the results
 * through queries, raw SQL on the tables, or HTTP routes. The features covered run from sale
 * models, cash desks, zones, templates, scales and price lists to invoices, instalments and the
 * tax office exchange. Invoices nearly always start from SaleSetupAsync, which makes a unit, two
 * products, a store, a sale document type and a customer under a fresh name suffix. Factor then
 * turns lines of those products into a CreateFactorCommand. Tests that open a cash desk first move
 * the login to today's fiscal year with SignInForTodayAsync. The tax tests reach the tax office at
 * _program.WebServicesAddress.
 */
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Command;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Features.Sale.Scale.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Zone.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Zone.Queries;
using RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;
using RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Installment.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Installment.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Features.Sale.PosInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Queries;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// Shares one StandInProgram among all its tests; the POS invoice test also builds a second
/// instance and runs PosInvoicesAsync on it.
/// </summary>
public class SaleModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The fixture instance; its data and login outlive each test, so later tests see earlier
    /// tests' rows.
    /// </summary>
    private readonly StandInProgram _program;

    public SaleModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Signs in by creating a signed-in client and disposing it at once. Requests then go to
    /// _program directly.
    /// </summary>
    private async Task SignInAsync()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
    }

    /// <summary>
    /// Builds one polygon corner from a latitude and longitude, which keeps the zone point lists
    /// short.
    /// </summary>
    private static ZonePointParamDto P(float lat, float lng) => new() { Lat = lat, Lng = lng };

    [Fact]
    public async Task Sale_models_are_made_listed_and_updated()
    {
        await SignInAsync();
        // A sale model needs a sale document type. ParentCode 1 with StateInOut.Out is the sale
        // form the other tests use as well.
        var type = (int)(await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Shop sale", ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;

        var first = await _program.SendAsync(new CreateSaleModelCommand { Name = "Shop", DocumentTypeCode = type, CanPayByCash = true, Users = [1] });
        var second = await _program.SendAsync(new CreateSaleModelCommand { Name = "Online", DocumentTypeCode = type, IsAllUser = true });
        // The test expects model codes to start at 100 and rise by one. That holds only while no
        // earlier test in the class has made a sale model.
        Assert.Equal(100, first.Data);
        Assert.Equal(101, second.Data);

        // Users = [] on the update removes the model's user links, which the raw count below
        // shows. HasPriceList1 is set here and read back later.
        await _program.SendAsync(new UpdateSaleModelCommand { Code = first.Data, Name = "Shop floor", DocumentTypeCode = type, HasPriceList1 = true, Users = [] });

        var list = (await _program.SendAsync(new GetAllSaleModelQuery { PageNo = 0 })).Data.Result.ToList();
        // Ordering by code puts the first model before the second.
        Assert.Equal(new[] { "Shop floor", "Online" }, list.OrderBy(x => x.Code).Select(x => x.Name));
        Assert.True(list.Single(x => x.Code == 100).HasPriceList1);

        // The update replaced the user links: only the model open to all users is left for user 1.
        var users = await _program.QueryAsync<int>("SELECT COUNT(*) FROM Sl_SaleModel_User WHERE SaleModelCode = 100");
        Assert.Equal(0, users.Single());

        // An empty name and document type 0 are reported together in one exception, so both
        // messages are found in its text.
        var error = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new UpdateSaleModelCommand { Code = second.Data, Name = "", DocumentTypeCode = 0 }));
        Assert.Contains("عنوان مدل فروش وارد نشده است", error.Message);
        Assert.Contains("نوع سند فروش انتخاب نشده است", error.Message);

        Assert.Equal("Shop floor", (await _program.SendAsync(new GetSaleModelQuery { Code = first.Data })).Data.Name);
        Assert.True((await _program.SendAsync(new GetSaleModelOnlyQuery { Code = first.Data })).Data.HasPriceList1);
        // User 1 is linked to no model now; the model open to all users is his.
        Assert.Equal(new[] { "Online" }, (await _program.SendAsync(new GetSaleModelsByUserLinkQuery { UserCode = 1 })).Data.Where(x => x.Code >= 100).Select(x => x.Name));
        await _program.SendAsync(new DeleteSaleModelCommand { Code = second.Data });
        // Deleting an already deleted model gives exactly one error, carrying the expected
        // message.
        var gone = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteSaleModelCommand { Code = second.Data }));
        Assert.Equal("مدل فروش وجود ندارد", Assert.Single(gone.Errors).ErrorMessage);
    }

    /// <summary>A desk opens now, so the login moves to a fiscal year that holds today (the years up to it made once).</summary>
    private async Task SignInForTodayAsync()
    {
        // Used by the cash desk tests, because a desk opens at the current time.
        await SignInAsync();
        // The current year in the Persian calendar, which is the numbering the fiscal year codes
        // and their "yyyy/MM/dd" bounds follow.
        var year = (short)new System.Globalization.PersianCalendar().GetYear(DateTime.Now);
        // Each fiscal year from 1404 up to the current year is made once; the existence check lets
        // repeated calls and other tests reuse them. If the current year is 1405, the first call
        // makes 1404 and 1405 and later calls skip both.
        for (var y = (short)1404; y <= year; y++)
            if (!(await _program.QueryAsync<int>("SELECT Code FROM HS_SalMali WHERE Code = @Code", new { Code = y })).Any())
                await _program.SendAsync(new CreateFiscalYearCommand { Code = y, Name = y.ToString(), FromDateLocal = y + "/01/01", ToDateLocal = y + "/12/29", IsActive = true });
        // Reads the year's Gregorian start and end as the create command stored them, so the
        // login's bounds match the table.
        var (from, to) = (await _program.QueryAsync<(DateTime, DateTime)>("SELECT Start_DateM, End_DateM FROM HS_SalMali WHERE Code = @Code", new { Code = year })).Single();
        var login = _program.LoginInfo!;
        (login.CurrentYear, login.StartSalMali, login.EndSalMali) = (year, from, to);
        // The changed login is written to the web session and a fresh sign-in follows, so later
        // requests run in the new fiscal year.
        await _program.SendAsync(new UpdateWebSessionCommand { LoginInfo = login });
        await SignInAsync();
    }

    [Fact]
    public async Task Shop_cash_desk_opens_once_and_closes_only_for_a_user_with_an_account_side()
    {
        // The desk opens now, which must fall inside the login's fiscal year.
        await SignInForTodayAsync();
        // The store gives credit to all users and products, as a desk's store needs.
        var store = await _program.SendAsync(new CreateStoreCommand { Name = "Shop store", StoreType = RENNOTIA.Valtelix.Application.Enums.StoreType.Normal, IsActive = true, IsAllUserCredit = true, IsAllProductCredit = true });

        // Store 99999 names no store, so the open is refused with exactly one error.
        var unknownStore = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new OpenPosCashDeskCommand { StoreCode = 99999, InitialBalance = 0, Summary = "" }));
        Assert.Single(unknownStore.Errors);

        var desk = await _program.SendAsync(new OpenPosCashDeskCommand { StoreCode = store.Data, InitialBalance = 500, Summary = "morning" });
        Assert.True(desk.Data > 0);
        // A second open on the same store while its desk is open is refused with one error.
        var second = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new OpenPosCashDeskCommand { StoreCode = store.Data, InitialBalance = 0, Summary = "" }));
        Assert.Single(second.Errors);

        // The same close command is sent three times below. CloseDatetime is a minute ahead, so it
        // falls after the opening.
        var close = new ClosePosCashDeskCommand { PosCashDeskCode = desk.Data, CashDeskCode = 1, CloseDatetime = DateTime.Now.AddMinutes(1) };
        // The close is refused while user 1 has no account side (CodeTarafH).
        var noAccountSide = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(close));
        Assert.Single(noAccountSide.Errors);

        // The desk's user gets an account side, as the user form gives one.
        await _program.ExecuteAsync("UPDATE LUsers SET CodeTarafH = 7 WHERE UserCode = 1");
        // Once user 1 has account side 7, the close goes through. The stored row then records cash
        // desk 1 as Trs_Sandogh and IsClosed set.
        var closed = await _program.SendAsync(close);
        Assert.True(closed.Data);
        var row = (await _program.QueryAsync<(long Sandogh, bool IsClosed)>("SELECT Trs_Sandogh, IsClosed FROM Sl_PosSystemOpenClose WHERE Code = @Code", new { Code = desk.Data })).Single();
        Assert.Equal((1L, true), row);

        // Closing an already closed desk is refused with one error.
        var again = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(close));
        Assert.Single(again.Errors);
        // Clears the account side again, so other tests see user 1 as they found him.
        await _program.ExecuteAsync("UPDATE LUsers SET CodeTarafH = NULL WHERE UserCode = 1");
    }

    [Fact]
    public async Task Zones_are_made_and_a_point_falls_in_the_smallest_zone_holding_it()
    {
        await SignInAsync();
        // City is the square from 0 to 10 on both axes with cost 100; Centre is the square from 4
        // to 6 inside it with cost 50.
        var city = await _program.SendAsync(new CreateZoneCommand { Name = "City", ShippingCost = 100, IsActive = true, Points = [P(0, 0), P(0, 10), P(10, 10), P(10, 0)] });
        var centre = await _program.SendAsync(new CreateZoneCommand { Name = "Centre", ShippingCost = 50, IsActive = true, Points = [P(4, 4), P(4, 6), P(6, 6), P(6, 4)] });

        // The items search matches a fragment of the name: "Cen" finds only Centre.
        var items = await _program.SendAsync(new GetZoneItemsQuery { Search = "Cen" });
        Assert.Equal(new[] { "Centre" }, items.Data.Result.Select(x => x.Name));

        // The point (5, 5) lies in both squares and the smaller one, Centre, is returned. (1, 1)
        // lies only in City, and (20, 20) lies in neither, which gives null Data.
        var inCentre = await _program.SendAsync(new GetZoneByPointQuery { Point = new ZonePointDto { Lat = 5, Lng = 5 } });
        Assert.Equal(centre.Data, inCentre.Data.Code);
        var inCity = await _program.SendAsync(new GetZoneByPointQuery { Point = new ZonePointDto { Lat = 1, Lng = 1 } });
        Assert.Equal(city.Data, inCity.Data.Code);
        var outside = await _program.SendAsync(new GetZoneByPointQuery { Point = new ZonePointDto { Lat = 20, Lng = 20 } });
        Assert.Null(outside.Data);

        // The shipping cost is read by zone code: 50 for Centre.
        var cost = await _program.SendAsync(new GetShippingCostByZoneQuery { ZoneCode = centre.Data });
        Assert.Equal(50m, cost.Data);

        // The centre is moved and priced anew; then the city goes.
        await _program.SendAsync(new UpdateZoneCommand { Code = centre.Data, Name = "Old town", ShippingCost = 70, IsActive = true, Summary = "", Points = [P(1, 1), P(1, 3), P(3, 3), P(3, 1)] });
        var moved = (await _program.SendAsync(new GetZoneQuery { Code = centre.Data })).Data;
        // The moved zone keeps its code and reads back its new name, cost and four corners.
        Assert.Equal(("Old town", 70m, 4), (moved.Name, moved.ShippingCost, moved.Points.Count()));
        // After the move, (2, 2) lies both in City and in the new 1-to-3 square, and the smaller
        // moved zone is returned again.
        Assert.Equal(centre.Data, (await _program.SendAsync(new GetZoneByPointQuery { Point = new ZonePointDto { Lat = 2, Lng = 2 } })).Data.Code);
        // Deleting City leaves the moved zone, now named Old town, in the full list.
        await _program.SendAsync(new DeleteZoneCommand { Code = city.Data });
        var all = (await _program.SendAsync(new GetAllZoneQuery { PageNo = 0 })).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Old town", all);
        Assert.DoesNotContain("City", all);
    }

    [Fact]
    public async Task Sms_templates_are_made_and_listed_by_event()
    {
        await SignInAsync();
        // EventCode groups templates; the list and item queries below filter on it.
        var first = await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Welcome", Message = "Hello {Name}", EventCode = 1 });
        var second = await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Invoice", Message = "Your invoice {No}", EventCode = 2 });
        Assert.NotEqual(first.Data, second.Data);

        // Filtering on event 2 returns only Invoice, even if the fixture holds templates of other
        // events.
        var byEvent = await _program.SendAsync(new GetAllSmsTemplateQuery { EventCode = 2, PageNo = 0 });
        Assert.Equal(new[] { "Invoice" }, byEvent.Data.Result.Select(x => x.Title));

        var one = await _program.SendAsync(new GetSmsTemplateQuery { Code = first.Data });
        Assert.Equal("Hello {Name}", one.Data.Message);

        await _program.SendAsync(new UpdateSmsTemplateCommand { Code = second.Data, Title = "Invoice sent", Message = "Invoice {No} is on its way", EventCode = 2 });
        // The items search matches a fragment of the title, "sent", within event 2, and returns
        // the title as Name.
        var items = await _program.SendAsync(new GetSmsTemplateItemsQuery { EventCode = 2, Search = "sent" });
        Assert.Equal(new[] { "Invoice sent" }, items.Data.Result.Select(x => x.Name));
        // Another company's database is named in the query; here it is this one.
        var byDatabase = await _program.SendAsync(new GetSmsTemplateByDatabaseQuery { Code = second.Data, Database = "ValtelixPlus" });
        Assert.Equal("Invoice {No} is on its way", byDatabase.Data.Message);

        // After the delete, GetSmsTemplateQuery gives null Data for that code.
        await _program.SendAsync(new DeleteSmsTemplateCommand { Code = first.Data });
        Assert.Null((await _program.SendAsync(new GetSmsTemplateQuery { Code = first.Data })).Data);
    }

    [Fact]
    public async Task Sms_template_items_keep_the_selected_template_beside_those_the_search_finds()
    {
        await SignInAsync();
        var birthday = await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Birthday", Message = "Happy birthday {Name}", EventCode = 3 });
        var reminder = await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Reminder", Message = "See you {Date}", EventCode = 3 });

        // SelectedCode is passed as a string. Reminder does not match "Birth" but is still
        // returned, placed ahead of the search's matches.
        var items = await _program.SendAsync(new GetSmsTemplateItemsQuery { EventCode = 3, Search = "Birth", SelectedCode = reminder.Data.ToString() });
        Assert.Equal(new[] { "Reminder", "Birthday" }, items.Data.Result.Select(x => x.Name));
    }

    [Fact]
    public async Task Shopping_centers_are_made_updated_and_listed_by_type()
    {
        await SignInAsync();
        // Type picks buying or selling. DetailAccountCode is required, as the error case below
        // shows.
        var buy = await _program.SendAsync(new CreateShoppingCenterCommand { Name = "Buying office", Type = (short)ShoppingCenterType.Buy, DetailAccountCode = 11, UserCodes = [1] });
        var sale = await _program.SendAsync(new CreateShoppingCenterCommand { Name = "Sales floor", Type = (short)ShoppingCenterType.Sale, DetailAccountCode = 12 });
        // Codes are consecutive, so the sale centre's code is one more than the buy centre's.
        Assert.Equal(buy.Data + 1, sale.Data);
        // The form offers the code after the last.
        Assert.Equal(sale.Data + 1, (await _program.SendAsync(new GetShoppingCenterMaxCodeQuery())).Data);

        // The update, get and delete commands take short codes, so the long Data is cast.
        await _program.SendAsync(new UpdateShoppingCenterCommand { Code = (short)sale.Data, Name = "Sales hall", Type = (short)ShoppingCenterType.Sale, DetailAccountCode = 12 });

        // Listing by sale type leaves the buy centre out.
        var sales = await _program.SendAsync(new GetAllShoppingCenterQuery { Type = ShoppingCenterType.Sale, PageNo = 0 });
        Assert.Contains("Sales hall", sales.Data.Result.Select(x => x.Name));
        Assert.DoesNotContain("Buying office", sales.Data.Result.Select(x => x.Name));

        var noAccount = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new CreateShoppingCenterCommand { Name = "No account", Type = (short)ShoppingCenterType.Sale }));
        Assert.Contains("حساب تفصیل وارد نشده است", noAccount.Message);

        var read = (await _program.SendAsync(new GetShoppingCenterQuery { Code = (short)buy.Data })).Data;
        // The read returns the centre and its user codes; the buy centre was made with user 1
        // alone.
        Assert.Equal(("Buying office", 1), (read.ShoppingCenter!.Name, Assert.Single(read.UserCodes!)));
        // The items search filters by type and by the name fragment "hall".
        Assert.Equal(new[] { "Sales hall" }, (await _program.SendAsync(new GetShoppingCenterItemsQuery { Type = ShoppingCenterType.Sale, Search = "hall" })).Data.Result.Select(x => x.Name));
        await _program.SendAsync(new DeleteShoppingCenterCommand { Code = (short)buy.Data });
        // A second delete of the same centre gives one validation error.
        var gone = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteShoppingCenterCommand { Code = (short)buy.Data }));
        Assert.Single(gone.Errors);
    }

    [Fact]
    public async Task Scales_are_made_updated_listed_and_deleted()
    {
        await SignInAsync();
        // Only Front sets WeightFlag (27); Back is made without one.
        var front = await _program.SendAsync(new CreateScaleCommand { Name = "Front", Number = 1, Type = 1, Ip = "10.0.0.5", WeightFlag = 27 });
        var back = await _program.SendAsync(new CreateScaleCommand { Name = "Back", Number = 2, Type = 1, Ip = "10.0.0.6" });
        Assert.NotEqual(front.Data, back.Data);

        await _program.SendAsync(new UpdateScaleCommand { Code = back.Data, Name = "Back room", Number = 2, Type = 1, Ip = "10.0.0.7" });
        var one = await _program.SendAsync(new GetScaleQuery { Code = back.Data });
        // Back was made and updated without a WeightFlag, and its read-back is expected to show an
        // AggregateFlag of 25.
        Assert.Equal(("Back room", "10.0.0.7", 25), (one.Data.Name, one.Data.Ip, one.Data.AggregateFlag));

        await _program.SendAsync(new DeleteScaleCommand { Code = front.Data });
        var list = (await _program.SendAsync(new GetScaleListQuery { PageNo = 0 })).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Back room", list);
        Assert.DoesNotContain("Front", list);

        // An empty name is refused, and a fragment of the message is checked.
        var invalid = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new CreateScaleCommand { Name = "", Number = 3, Type = 1, Ip = "" }));
        Assert.Contains("نام ترازو وارد نشده است", invalid.Message);
        // Front is already deleted, so deleting it again gives one error.
        var gone = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteScaleCommand { Code = front.Data }));
        Assert.Single(gone.Errors);
    }

    [Fact]
    public async Task Price_list_types_are_listed_over_their_route()
    {
        // The price list types are the program's seven fixed lists (Price0 to Price6), named at the server.
        await _program.ExecuteAsync("INSERT INTO Sl_PriceListType (Code, Name) VALUES (0, N'Retail'), (1, N'Wholesale')");
        // This test keeps the client and calls the route over HTTP with an empty JSON body. The
        // rows were seeded before sign-in, and the response text must contain both names.
        using var client = await SignedIn.CreateClientAsync(_program);
        using var response = await client.PostAsync("/Api/v2/Sale/PriceListType/GetItems", new StringContent("{}", System.Text.Encoding.UTF8, "application/json"));
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, text);
        Assert.Contains("Retail", text);
        Assert.Contains("Wholesale", text);
    }

    [Fact]
    public async Task Waiting_lists_hold_sales_with_their_net_price_until_deleted()
    {
        await SignInAsync();
        // The setup supplies the two products and their unit.
        var setup = await SaleSetupAsync();
        var (tea, rice) = (setup.Tea.Code, setup.Rice.Code);
        // Net per held sale, as expected below: the tea line is 100 - 10 discount + 6 tax + 4 toll
        // = 100, and the rice line adds 50, so 150. The second list holds one tea line worth 30.
        var first = await _program.SendAsync(new CreateWaitingListCommand
        {
            SaleSystemCode = 3, CorrespondentTitle = "Table 4", Summary = "",
            Items = [new WaitingListItemParamDto { ProductCode = tea, UnitCode = setup.Unit, Qty = 2, SumPrice = 100, Discount = 10, Tax = 6, Toll = 4 },
                     new WaitingListItemParamDto { ProductCode = rice, UnitCode = setup.Unit, Qty = 1, SumPrice = 50, Discount = 0, Tax = 0, Toll = 0 }]
        });
        var second = await _program.SendAsync(new CreateWaitingListCommand
        {
            SaleSystemCode = 3, CorrespondentTitle = "Table 9", Summary = "",
            Items = [new WaitingListItemParamDto { ProductCode = tea, UnitCode = setup.Unit, Qty = 1, SumPrice = 30, Discount = 0, Tax = 0, Toll = 0 }]
        });

        // The max code query offers the code after the last list made.
        Assert.Equal(second.Data + 1, (await _program.SendAsync(new GetWaitingListMaxCodeQuery())).Data);
        var held = await _program.SendAsync(new GetAllWaitingListQuery { SaleSystemCode = 3, CorrespondentTitle = "" });
        Assert.Equal(new[] { (first.Data, 150m), (second.Data, 30m) }, held.Data.Result.OrderBy(x => x.Code).Select(x => (x.Code, x.NetPrice)));
        // A CorrespondentTitle of "9" finds "Table 9" but not "Table 4".
        var byTitle = await _program.SendAsync(new GetAllWaitingListQuery { SaleSystemCode = 3, CorrespondentTitle = "9" });
        Assert.Equal(new[] { second.Data }, byTitle.Data.Result.Select(x => x.Code));

        var one = (await _program.SendAsync(new GetWaitingListQuery { Code = first.Data })).Data;
        Assert.Equal(new[] { (tea, 2m), (rice, 1m) }, one.Items.Select(x => (x.ProductCode!.Value, x.Qty!.Value)).OrderBy(x => x.Item1));
        // The held sale is opened at the shop as an invoice to finish.
        var reserved = (await _program.SendAsync(new GetReserveShopInvoceQuery { Serial = first.Data, SaleSystemCode = 3 })).Data;
        Assert.Equal((150m, 2), (reserved.SumNetPrice, reserved.Items.Count()));
        Assert.Null((await _program.SendAsync(new GetReserveShopInvoceQuery { Serial = first.Data, SaleSystemCode = 4 })).Data);

        // After the delete, only the second list is left under sale system 3.
        await _program.SendAsync(new DeleteWaitingListCommand { Code = first.Data });
        var left = await _program.SendAsync(new GetAllWaitingListQuery { SaleSystemCode = 3, CorrespondentTitle = "" });
        Assert.Equal(new[] { second.Data }, left.Data.Result.Select(x => x.Code));
    }

    [Fact]
    public async Task Value_added_tax_types_are_listed_and_products_read_their_rates()
    {
        // Tax types and rates are the tax office's, kept at the server; no command of the program makes them.
        await _program.ExecuteAsync(@"INSERT INTO Sl_Tax (Code, Name) VALUES (1, N'Exempt'), (2, N'Standard');
INSERT INTO Sl_DefaultElements (CodeAmel, Qty) VALUES (1, '1%'), (2, '9%')");
        // Signs in only after seeding, so the tax types are in place before any request.
        await SignInAsync();

        // The search "Stand" returns Standard, plus one entry that is not among the inserted rows,
        // listed first. Exempt does not match and is left out.
        var items = await _program.SendAsync(new GetValueAddedItemsQuery { Search = "Stand" });
        Assert.Equal(new[] { "فاقد ارزش افزوده", "Standard" }, items.Data.Result.Select(x => x.Name));

        // Product 404 does not exist, so no rates come back.
        var none = await _program.SendAsync(new GetValueAddedByProductCodeQuery { ProductCode = 404, DocumentTypeCode = 401, FactorDate = DateTime.Today });
        Assert.Empty(none.Data);
    }

    [Fact]
    public async Task Clearing_tax_errors_resets_only_the_failed_invoices_of_the_year()
    {
        await SignInAsync();
        var year = (short)_program.LoginInfo!.CurrentYear;
        // What the tax office answered for two invoices, as the send job records it.
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale sent to the tax office", ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;
        // Invoice 31 has a TaxError row; invoice 32 has none and a tax id of its own.
        await _program.ExecuteAsync(@"INSERT INTO Factor (Code, SalMali, State, TaxId, TaxReferenceNumber) VALUES (31, @Year, @Sale, 'failed', 'R31'), (32, @Year, @Sale, 'A1B2C3D4E5F6', 'R32');
INSERT INTO TaxError (SalMali, FactorSerial, ErrorMessage) VALUES (@Year, 31, N'bad buyer id')", new { Year = year, Sale = sale });

        // Clears the current year's failed invoices and returns true.
        var cleared = await _program.SendAsync(new ClearErrorsInvoiceCommand());
        Assert.True(cleared.Data);

        var ids = await _program.QueryAsync<(long, string?)>("SELECT Code, TaxId FROM Factor WHERE SalMali = @Year AND Code IN (31, 32) ORDER BY Code", new { Year = year });
        // Invoice 31's TaxId is reset to null and its error row removed, while 32 keeps its id.
        Assert.Equal(new[] { (31L, (string?)null), (32L, "A1B2C3D4E5F6") }, ids);
        Assert.Equal(0, (await _program.QueryAsync<int>("SELECT COUNT(*) FROM TaxError WHERE FactorSerial = 31")).Single());
    }
    [Fact]
    public async Task Tax_office_details_of_an_invoice_are_saved_once_and_then_updated()
    {
        await SignInAsync();
        // Writes one row per invoice serial. The third call, again for 41, changes Tins and Ft on
        // the existing row.
        await _program.SendAsync(new UpdateTaxInfoCommand { InvoiceSerial = 41, Tins = "14000", Ft = 1, Cdcn = "12345" });
        await _program.SendAsync(new UpdateTaxInfoCommand { InvoiceSerial = 42, Tins = "14001", Bpn = "P1" });
        var saved = await _program.SendAsync(new UpdateTaxInfoCommand { InvoiceSerial = 41, Tins = "14002", Ft = 2, Cdcn = "12345" });
        Assert.True(saved.Data);

        var first = (await _program.SendAsync(new GetTaxInfoQuery { InvoiceSerial = 41 })).Data;
        Assert.Equal(("14002", (short)2, "12345"), (first.Tins, first.Ft, first.Cdcn));
        Assert.Equal("P1", (await _program.SendAsync(new GetTaxInfoQuery { InvoiceSerial = 42 })).Data.Bpn);
        Assert.Null((await _program.SendAsync(new GetTaxInfoQuery { InvoiceSerial = 43 })).Data);
        // Only two rows exist for 41 and 42, so the repeat for 41 updated its row instead of
        // adding one. Serial 43 reads as null.
        Assert.Equal(2, (await _program.QueryAsync<int>("SELECT COUNT(*) FROM Gn_FactorTaxInfo WHERE FCCode IN (41, 42)")).Single());

        // A 15-character Cdcn is refused with one error.
        var tooLong = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new UpdateTaxInfoCommand { InvoiceSerial = 41, Cdcn = "123456789012345" }));
        Assert.Single(tooLong.Errors);
    }

    [Fact]
    public async Task Keysan_and_Taxa_take_invoices_after_their_sign_in_and_Taxa_answers_their_state()
    {
        await SignInAsync();
        // With economic code, memory id and key all empty, the query reports three errors.
        var noSettings = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new TaxPayersGetEconomicCodeInfoQuery { EconomicCode = "", MemoryId = "", PrivateKey = "" }));
        Assert.Equal(3, noSettings.Errors.Count());
        // An empty invoice list sent directly is also refused with three errors.
        var noInvoices = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new SendTaxPayersCommand { Invoices = [], SendType = TaxSendType.Direct }));
        Assert.Equal(3, noInvoices.Errors.Count());
        // Only a direct connection is tested; for the others nothing is tried.
        Assert.False((await _program.SendAsync(new TestConnectionTaxPayersCommand { SendType = TaxSendType.Taxa })).Data);

        // Two invoices of goods the office knows; the second has no pattern (template) set.
        var setup = await SaleSetupAsync();
        // The tea carries a goods id, so its lines can be sent.
        var tea = await ProductWithTaxIdAsync(setup, "Tea", "2720000000011");
        var first = (await _program.SendAsync(Factor(setup, (tea, 2, 2400)))).Data;
        var second = (await _program.SendAsync(Factor(setup, (tea, 1, 1200)))).Data;
        // Only the first invoice gets tax type and template 1; the second is left without them.
        await _program.SendAsync(new UpdateTaxTypeAndTemplateCommand { InvoiceSerials = [first], TaxType = 1, TaxTemplate = 1 });
        var headers = (await _program.SendAsync(new GetTaxPayersInvoiceQuery { InvoiceSerials = [first, second] })).Data.OrderBy(x => x.InvoiceSerial).ToList();
        // inno is the invoice's number as text, and each answer's FactorSerial must equal it, in
        // the same order.
        var numbers = headers.Select(x => long.Parse(x.inno)).ToList();
        // The providers are reached at the address the request gives: the stand-in's.
        var office = _program.WebServicesAddress;

        // Keysan is given the office address, a user name and a password.
        var keysan = await _program.SendAsync(new SendTaxPayersCommand
            { SendType = TaxSendType.Keysan, TaxApi = office, UserName = "keysan-user", Password = "secret", Invoices = headers });
        Assert.False(keysan.Error, keysan.Message);
        Assert.Equal(numbers, keysan.Data.Select(x => x.FactorSerial));
        // Each is given its own tax serial number (the reference number the program reads).
        Assert.Equal(2, keysan.Data.Select(x => x.ReferenceNumber).Where(x => x.Length > 10).Distinct().Count());

        // Taxa also takes a MemoryId.
        var taxa = await _program.SendAsync(new SendTaxPayersCommand
            { SendType = TaxSendType.Taxa, MemoryId = "T1A2X3", TaxApi = office, UserName = "taxa-user", Password = "secret", Invoices = headers });
        Assert.False(taxa.Error, taxa.Message);
        Assert.Equal(numbers, taxa.Data.Select(x => x.FactorSerial));
        // Taxa's reference number is the tax id it gave and its own serial of the invoice.
        Assert.Equal(2, taxa.Data.Select(x => x.TaxId).Distinct().Count());
        Assert.All(taxa.Data, x => Assert.StartsWith(x.TaxId + ":", x.ReferenceNumber));

        // Taxa answers what the office made of each: the first registered, the second failed for its pattern.
        var inquiry = await _program.SendAsync(new InquiryTaxPayersCommand
            { SendType = TaxSendType.Taxa, TaxApi = office, UserName = "taxa-user", Password = "secret", ReferenceNumbers = taxa.Data.Select(x => x.ReferenceNumber).ToList() });
        Assert.False(inquiry.Error, inquiry.Message);
        Assert.Equal(new[] { "SUCCESS", "FAILED" }, inquiry.Data.Select(x => x.Status));
        Assert.Equal(taxa.Data.Select(x => x.ReferenceNumber), inquiry.Data.Select(x => x.ReferenceNumber));
        // The second invoice has one error, whose message names its missing pattern, and its
        // result is not a success.
        Assert.Contains("has no pattern", Assert.Single(inquiry.Data[1].Result.error).msg);
        Assert.False(inquiry.Data[1].Result.success);

        // Without its password the sign-in gives no token, and nothing is sent.
        var refused = await _program.SendAsync(new SendTaxPayersCommand
            { SendType = TaxSendType.Taxa, MemoryId = "T1A2X3", TaxApi = office, UserName = "taxa-user", Invoices = headers });
        // Without a password the command reports an error and returns an empty list.
        Assert.True(refused.Error);
        Assert.Empty(refused.Data);
    }

    [Fact]
    public async Task The_direct_route_runs_the_tax_console_against_the_office()
    {
        await SignInAsync();
        // The console (stubs/TaxConsole) tries the office at the address it is given, else at the
        // Configuration__TaxApiAddress it inherits from the program's environment: here the stand-in's.
        var previous = Environment.GetEnvironmentVariable("Configuration__TaxApiAddress");
        // Environment variables are process-wide, so the old value is saved here and restored in
        // the finally block for the other tests.
        Environment.SetEnvironmentVariable("Configuration__TaxApiAddress", _program.WebServicesAddress);
        try
        {
            // The direct connection uses a MemoryId and PrivateKey instead of a user name.
            var test = await _program.SendAsync(new TestConnectionTaxPayersCommand { SendType = TaxSendType.Direct, MemoryId = "A1B2C3", PrivateKey = "MIIEkey" });
            Assert.True(test.Data, test.Message);

            // Two invoices of type 1: to a buyer with an economic code, and to one who gave neither it nor a national id.
            var setup = await SaleSetupAsync();
            // The buyer carries an economic code and a postal code, which the office reports back
            // below.
            var buyer = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Sara", LastName = "Ahmadi", Type = 1, EconomicCode = "411122223333", PostalCode = "1234567890", IsActive = true })).Data;
            var walkIn = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Walk", LastName = "In", Type = 1, IsActive = true })).Data;
            var rice = await ProductWithTaxIdAsync(setup, "Rice", "2720000000028");
            var first = (await _program.SendAsync(Factor(setup with { Customer = buyer }, (rice, 2, 1800)))).Data;
            var second = (await _program.SendAsync(Factor(setup with { Customer = walkIn }, (rice, 1, 900)))).Data;
            // Both invoices get tax type and template 1, so only the buyer data tells them apart.
            await _program.SendAsync(new UpdateTaxTypeAndTemplateCommand { InvoiceSerials = [first, second], TaxType = 1, TaxTemplate = 1 });
            var headers = (await _program.SendAsync(new GetTaxPayersInvoiceQuery { InvoiceSerials = [first, second] })).Data.OrderBy(x => x.InvoiceSerial).ToList();

            // An empty TaxApi leaves the console to use the address taken from the environment.
            var send = await _program.SendAsync(new SendTaxPayersCommand { SendType = TaxSendType.Direct, MemoryId = "A1B2C3", PrivateKey = "MIIEkey", TaxApi = "", Invoices = headers });
            Assert.False(send.Error, send.Message);
            Assert.Equal(headers.Select(x => long.Parse(x.inno)), send.Data.Select(x => x.FactorSerial));
            // Each invoice gets a tax id longer than ten characters, and the two ids differ.
            Assert.Equal(2, send.Data.Select(x => x.TaxId).Where(x => x.Length > 10).Distinct().Count());

            // An inquiry answers each state, and a reference number the office never gave as failed.
            var inquiry = await _program.SendAsync(new InquiryTaxPayersCommand
                { SendType = TaxSendType.Direct, MemoryId = "A1B2C3", PrivateKey = "MIIEkey", ReferenceNumbers = [.. send.Data.Select(x => x.ReferenceNumber), "R-unknown"], TaxApi = "" });
            Assert.False(inquiry.Error, inquiry.Message);
            // Expected: SUCCESS for the buyer's invoice; FAILED for the walk-in's, whose error
            // code is "bid"; and FAILED for "R-unknown", whose error code is "referenceNumber".
            Assert.Equal(new[] { "SUCCESS", "FAILED", "FAILED" }, inquiry.Data.Select(x => x.Status));
            Assert.NotNull(inquiry.Data[0].Result.confirmationReferenceId);
            Assert.Equal(("bid", "referenceNumber"), (Assert.Single(inquiry.Data[1].Result.error).code, Assert.Single(inquiry.Data[2].Result.error).code));

            // The office knows the buyer from the invoices it was sent, and no one else.
            var info = await _program.SendAsync(new TaxPayersGetEconomicCodeInfoQuery { EconomicCode = "411122223333", MemoryId = "A1B2C3", PrivateKey = "MIIEkey" });
            Assert.False(info.Error, info.Message);
            // The info reports the postal code from the buyer's audience record and a taxpayer
            // type string.
            Assert.Equal(("حقیقی", "1234567890"), (info.Data.TaxpayerType, info.Data.PostalcodeTaxpayer));
            // An economic code the office was never sent gives an error whose message names that
            // code.
            var unknown = await _program.SendAsync(new TaxPayersGetEconomicCodeInfoQuery { EconomicCode = "499999999999", MemoryId = "A1B2C3", PrivateKey = "MIIEkey" });
            Assert.True(unknown.Error);
            Assert.Contains("no taxpayer with economic code 499999999999", unknown.Message);
        }
        finally
        {
            // Restores the earlier value, which may be null; a null value removes the variable.
            Environment.SetEnvironmentVariable("Configuration__TaxApiAddress", previous);
        }
    }

    /// <summary>
    /// A product's code together with its Id text; invoice lines and tax lookups need both.
    /// </summary>
    private record SaleProduct(long Code, string Id);

    /// <summary>
    /// What SaleSetupAsync returns. Tests vary it with "with", for example swapping Customer or
    /// DocumentType.
    /// </summary>
    private record SaleSetup(DocumentTypeDto DocumentType, long Store, long Unit, SaleProduct Tea, SaleProduct Rice, long Customer);

    /// <summary>A sale document type, a store, two products and a customer, made the way the program makes them.</summary>
    private async Task<SaleSetup> SaleSetupAsync(bool inventoryEffectable = false, long? correspondentAccount = null)
    {
        // Six hex characters of a new Guid are added to every name and Id, so repeated setups in
        // the shared fixture do not collide.
        var key = Guid.NewGuid().ToString("N")[..6];
        var unit = (await _program.SendAsync(new CreateUnitCommand { Name = "Piece " + key, DecimalCount = 0 })).Data;
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Goods " + key })).Data;
        var products = new List<SaleProduct>();
        // Tea is made first and Rice second, so products[0] is Tea; both are priced 1000.
        foreach (var name in new[] { "Tea", "Rice" })
            products.Add(new((await _program.SendAsync(new CreateProductCommand { Name = name, Id = name + key, UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 1000 })).Data, name + key));
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Sales " + key, StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // inventoryEffectable and correspondentAccount pass through to the document type. With the
        // defaults, the sale moves no stock and names no subsidiary account.
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale " + key, ParentCode = 1, StateInOut = StateInOut.Out, IsInventoryEffectable = inventoryEffectable, CorrespondentSubsidiaryAccountCode = correspondentAccount, IsActive = true })).Data;
        // The type is read back as the DocumentTypeDto that Factor puts on the command.
        var documentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)sale })).Data;
        // The customer's national code "0012345678" is what the tax export sends as the buyer id
        // (bid).
        var customer = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Ali", LastName = "Karimi", Type = 1, NationalCode = "0012345678", IsActive = true })).Data;
        return new SaleSetup(documentType, store, unit, products[0], products[1], customer);
    }

    /// <summary>A sale as the sale screens send it to the base factor: the document type, products and unit as the program read them.</summary>
    private CreateFactorCommand Factor(SaleSetup setup, params (SaleProduct Product, decimal Qty, decimal Sum)[] lines) => new()
    {
        FiscalYear = Year, Date = _program.LoginInfo!.StartSalMali!.Value.AddDays(40), Time = "10:30:00", DocumentType = setup.DocumentType,
        Store = new StoreDto { Code = setup.Store }, Correspondent = new CorrespondentDto { Code = setup.Customer },
        CurrencyType = new CurrencyTypeDto { Code = 1 }, CurrencyRate = 1, SaleSystemCode = (long)ShopSystemType.POS, Summary = "", IsExecuteValtelixRobot = false,
        Items = lines.Select((x, i) => new FactorItemParamDto
        {
            Index = i + 1, UnitCode = setup.Unit, Qty = x.Qty, SumPrice = x.Sum,
            Product = new FactorItemProductParamDto { Code = x.Product.Code, Id = x.Product.Id, Name = x.Product.Id, CanSale = true, UnitCode = setup.Unit }
        }).ToList()
    };

    /// <summary>
    /// Read anew on each use, so a year change made by SignInForTodayAsync is seen.
    /// </summary>
    private short Year => (short)_program.LoginInfo!.CurrentYear;

    /// <summary>A product of the setup's unit that carries its goods or service id (TaxId), the sstid its invoice lines send.</summary>
    private async Task<SaleProduct> ProductWithTaxIdAsync(SaleSetup setup, string name, string taxId)
    {
        // A fresh suffix keeps the Id and group name unique within the shared fixture.
        var id = name + Guid.NewGuid().ToString("N")[..6];
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Taxed " + id })).Data;
        // The product shares the setup's unit, so it can go on a setup invoice, and it carries the
        // given TaxId.
        return new((await _program.SendAsync(new CreateProductCommand { Name = name, Id = id, UnitCode = setup.Unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 1000, TaxId = taxId })).Data, id);
    }


    [Fact]
    public async Task Invoices_are_made_through_the_base_factor_and_settled_at_the_shop()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // The invoices are dated forty days into the year, the day Factor uses, so the one-day
        // summary covers them.
        var day = _program.LoginInfo!.StartSalMali!.Value.AddDays(40);
        var summaryQuery = new GetShopInvoiceSettlementSummaryQuery { SaleSystem = ShopSystemType.POS, FromDate = day, ToDate = day };
        // Other tests in the fixture write invoices on the same day, so the summary is taken first
        // and only the differences are checked.
        var before = (await _program.SendAsync(summaryQuery)).Data;
        // first is 2400 + 900 = 3300; second is 2700.
        var first = await _program.SendAsync(Factor(setup, (setup.Tea, 2, 2400), (setup.Rice, 1, 900)));
        var second = await _program.SendAsync(Factor(setup, (setup.Rice, 3, 2700)));
        Assert.NotEqual(first.Data, second.Data);

        // A cash payment of 1000 (the default type) and a POS payment of 2300 with a tracking code
        // settle the whole 3300.
        await _program.SendAsync(new SettleShopInvoiceCommand { Serial = first.Data, Details = [
            new ShopInvoiceSettlementItemParamDto { Amount = 1000 },
            new ShopInvoiceSettlementItemParamDto { Amount = 2300, Type = RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType.Pos, TrackingCode = "T1" }] });
        var settled = (await _program.SendAsync(new GetShopInvoiceSettlementQuery { Serial = first.Data, FiscalYear = Year })).Data.ToList();
        // TrsTypeCode is 0 for the cash row and 1 for the POS row, and each row carries the
        // invoice's customer.
        Assert.Equal(new[] { (1000m, 0, setup.Customer), (2300m, 1, setup.Customer) }, settled.OrderBy(x => x.Amount).Select(x => (x.Amount, x.TrsTypeCode, x.CorrespondentCode)));
        Assert.Equal(3300m, (await _program.SendAsync(new GetShopInvoicePreSettlementQuery { PreInvoiceSerial = first.Data, PreInvoiceFiscalYear = Year })).Data);
        // The summary of the day's shop sales grows by the two invoices and what settled them.
        var after = (await _program.SendAsync(summaryQuery)).Data;
        // Expected growth: 2 invoices; 3300 + 2700 = 6000 net; 1000 cash; 2300 POS; 3300 paid in
        // all. Second is still unsettled at this point.
        Assert.Equal((2, 6000m, 1000m, 2300m, 3300m), (after.InvoiceCount - before.InvoiceCount, after.SumNetPrice - before.SumNetPrice,
            after.SumCash - before.SumCash, after.SumPos - before.SumPos, after.SumPay - before.SumPay));
        // A ToDate before FromDate gives one error.
        var backwards = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new GetShopInvoiceSettlementSummaryQuery { FromDate = day, ToDate = day.AddDays(-1) }));
        Assert.Single(backwards.Errors);

        // Deleting the settlement leaves the invoice with none.
        await _program.SendAsync(new DeleteShopInvoiceSettlementCommand { InvoiceSerial = first.Data, FiscalYear = Year });
        Assert.Empty((await _program.SendAsync(new GetShopInvoiceSettlementQuery { Serial = first.Data, FiscalYear = Year })).Data);
        // A settle request with no details list takes away what settled the invoice.
        await _program.SendAsync(new SettleShopInvoiceCommand { Serial = second.Data, Details = [new ShopInvoiceSettlementItemParamDto { Amount = 2700 }] });
        // A settle with no Details returns true and removes the 2700 settled the line before.
        Assert.True((await _program.SendAsync(new SettleShopInvoiceCommand { Serial = second.Data })).Data);
        Assert.Empty((await _program.SendAsync(new GetShopInvoiceSettlementQuery { Serial = second.Data, FiscalYear = Year })).Data);

        // Instalments are the rows of the invoice's accounting document; this sale type makes none.
        var noDocument = await _program.SendAsync(new UpdateInstallmentCommand { FactorSerial = second.Data, FiscalYear = Year, Installments = [] });
        Assert.True(noDocument.Error);
    }

    [Fact]
    public async Task Scale_refresh_sends_the_weighed_and_counted_products_and_a_ticket_reads_them_back()
    {
        await SignInAsync();
        var key = Guid.NewGuid().ToString("N")[..6];
        // Unit and group get the random suffix, so this test's products are its own.
        var unit = (await _program.SendAsync(new CreateUnitCommand { Name = "Gram " + key, DecimalCount = 0 })).Data;
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Deli " + key })).Data;
        // Each product is priced 250000; BarcodeType marks it as weighed, counted or neither.
        async Task<long> Product(string name, BarcodeType type) => (await _program.SendAsync(new CreateProductCommand
            { Name = name, Id = name + key, UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, BarcodeType = type, SalePrice = 250000 })).Data;
        var cheese = await Product("Cheese", BarcodeType.Weight);
        var eggs = await Product("Eggs", BarcodeType.Numerical);
        await Product("Tea", BarcodeType.None);
        // The scale has WeightFlag 21 and PrintFormat 2, and the refresh below passes them on to
        // the items.
        var scale = await _program.SendAsync(new CreateScaleCommand { Name = "Deli " + key, Number = 9, Type = 1, Ip = "scale.invalid", WeightFlag = 21, PrintFormat = 2 });

        // The refresh writes the scale's products to SADR_Item, keyed by product code as PluNo.
        await _program.SendAsync(new RefreshScaleCommand { Code = scale.Data });
        var sent = await _program.QueryAsync<(long, int, int)>("SELECT PluNo, BarFlags, PrintFormat FROM SADR_Item WHERE PluNo IN @Codes ORDER BY PluNo", new { Codes = new[] { cheese, eggs } });
        // Weighed products take the scale's weight flag, counted ones the numeric flag (29 when the scale has none).
        Assert.Equal(new[] { (cheese, 21, 2), (eggs, 29, 2) }, sent);
        // The unit price sent is the product's sale price.
        Assert.Equal(250000m, (await _program.QueryAsync<decimal?>("SELECT UnitPrice FROM SADR_Item WHERE PluNo = @Cheese", new { Cheese = cheese })).Single());

        // A ticket the scale printed: its barcode and the lines it weighed.
        await _program.ExecuteAsync(@"INSERT INTO SADR_Total (TotalID, Totalbarcode) VALUES (1, '2900001');
INSERT INTO SADR_Detail (TotalID, PluNo, Weight, QTY) VALUES (1, @Cheese, 0.75, 1), (1, @Eggs, 0, 12)", new { Cheese = cheese, Eggs = eggs });
        // The lookup finds the SADR_Total row by its barcode and returns its detail lines with
        // product names. Ordering by product code gives cheese and then eggs.
        var ticket = (await _program.SendAsync(new GetScaleProductByBarcodeQuery { Barcode = "2900001" })).Data;
        Assert.Equal(new[] { ("Cheese", 0.75m, 1m), ("Eggs", 0m, 12m) }, ticket.OrderBy(x => x.ProductCode).Select(x => (x.ProductName, x.Weight, x.Qty)));
        // An unknown barcode gives an empty list.
        Assert.Empty((await _program.SendAsync(new GetScaleProductByBarcodeQuery { Barcode = "2900002" })).Data);
    }

    [Fact]
    public async Task Tax_ids_types_and_templates_are_set_on_invoices_until_they_are_sent()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var first = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 1200)))).Data;
        var second = (await _program.SendAsync(Factor(setup, (setup.Rice, 1, 900)))).Data;
        // The IN @Codes clauses below take this array, and Year is read once into the filter.
        var filter = new { Year, Codes = new[] { first, second } };

        // Sets tax type 2 and template 7 on both invoices, which the raw read confirms.
        await _program.SendAsync(new UpdateTaxTypeAndTemplateCommand { InvoiceSerials = [first, second], TaxType = 2, TaxTemplate = 7 });
        Assert.Equal(new[] { (2, 7), (2, 7) }, await _program.QueryAsync<(int, int)>("SELECT CodeTaxType, CodeTaxTmpl FROM Factor WHERE SalMali = @Year AND Code IN @Codes", filter));
        // An empty serial list is refused with one error.
        var noSerials = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateTaxTypeAndTemplateCommand { InvoiceSerials = [], TaxType = 1, TaxTemplate = 1 }));
        Assert.Single(noSerials.Errors);

        // The first invoice also gets a referenced tax id. Deleting its tax id then leaves null,
        // while the second keeps its own.
        await _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = first, TaxId = "A1B2C3D4E5F6G7", ReferencedTaxId = "R0R0R0R0R0" });
        await _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = second, TaxId = "B1B2C3D4E5F6G7" });
        await _program.SendAsync(new DeleteTaxIdCommand { InvoiceSerial = first });
        Assert.Equal(new[] { (first, (string?)null), (second, "B1B2C3D4E5F6G7") },
            await _program.QueryAsync<(long, string?)>("SELECT Code, TaxId FROM Factor WHERE SalMali = @Year AND Code IN @Codes ORDER BY Code", filter));

        // A four-character tax id is refused with one error.
        var tooShort = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = first, TaxId = "A1B2" }));
        Assert.Single(tooShort.Errors);
        // Once the tax office has given the invoice its tracking number (as the send job records it), its tax id is the office's.
        await _program.ExecuteAsync("UPDATE Factor SET TaxReferenceNumber = 'TR1' WHERE SalMali = @Year AND Code = @Code", new { Year, Code = second });
        // With a TaxReferenceNumber set, a new tax id for that invoice is refused with one error.
        var sent = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = second, TaxId = "C1B2C3D4E5F6G7" }));
        Assert.Single(sent.Errors);
    }

    [Fact]
    public async Task Installments_are_the_dated_debit_rows_of_an_invoices_accounting_document_replaced_settled_and_taken_back()
    {
        // Accounts are made as group, then ledger, then subsidiary: 1, 11, 1103 for receivables
        // and 4, 41, 4101 for sales.
        await SignedIn.SignInWithChartCodingAsync(_program);
        await _program.SendAsync(new CreateGroupAccountCommand { Code = 1, Name = "Assets" });
        await _program.SendAsync(new CreateLedgerAccountCommand { Code = 11, GroupAccountCode = 1, Name = "Current assets" });
        await _program.SendAsync(new CreateSubsidiaryAccountCommand { Code = 1103, LedgerAccountCode = 11, Name = "Receivables", DetailAccountGroupCodes = [] });
        await _program.SendAsync(new CreateGroupAccountCommand { Code = 4, Name = "Income" });
        await _program.SendAsync(new CreateLedgerAccountCommand { Code = 41, GroupAccountCode = 4, Name = "Sales" });
        await _program.SendAsync(new CreateSubsidiaryAccountCommand { Code = 4101, LedgerAccountCode = 41, Name = "Sales", DetailAccountGroupCodes = [] });
        // The sale type keeps its customers on the receivables.
        var setup = await SaleSetupAsync(correspondentAccount: 1103);
        // Five teas for 6000; its serial links the invoice to the document below.
        var invoice = (await _program.SendAsync(Factor(setup, (setup.Tea, 5, 6000)))).Data;
        // The sale's accounting document, as the base factor writes it for a sale type that makes one: the customer owes
        // the sale in two dated instalments; the invoice is given the document's number.
        static DocumentItemParamDto Row(int index, decimal debit, decimal credit, long account, string? date) => new()
            { Index = index, Summary = "sale", Debit = debit, Credit = credit, CurrencyTypeCode = 1, TrackingDate = date, Account = new AccountParamDto { SubsidiaryCode = account } };
        // The document is balanced: debits of 2000 and 4000 on 1103, each with a tracking date,
        // against an undated credit of 6000 on 4101.
        await _program.SendAsync(new CreateDocumentCommand
        {
            IssuerSystem = RENNOTIA.Valtelix.Domain.Enums.SystemModule.Sale, State = DocumentState.Temp, Type = AccDocumentType.Normal, FiscalYear = Year,
            Number = 1, DailyCode = 1, ReferenceCode = 1, Date = _program.LoginInfo!.StartSalMali!.Value.AddDays(40), Summary = "Sale", IssuerUsername = "admin",
            Items = [Row(1, 2000, 0, 1103, "1403/03/01"), Row(2, 4000, 0, 1103, "1403/04/01"), Row(3, 0, 6000, 4101, null)]
        });
        // CodeHsSanad ties the invoice to document 1; the instalment queries reach the document
        // through it.
        await _program.ExecuteAsync("UPDATE Factor SET CodeHsSanad = 1 WHERE SalMali = @Year AND Code = @Code", new { Year, Code = invoice });

        var installments = (await _program.SendAsync(new GetAllInstallmentQuery { InvoiceSerial = invoice, PageNo = 0 })).Data.Result.OrderBy(x => x.TrackingDateLocal).ToList();
        // Each dated debit row is one instalment, at first with its full amount remaining. The
        // credit row is not listed.
        Assert.Equal(new[] { ("1403/03/01", 2000m, 2000m), ("1403/04/01", 4000m, 4000m) }, installments.Select(x => (x.TrackingDateLocal, x.Amount, x.RemainedAmount)));
        Assert.All(installments, x => Assert.Equal(setup.Customer, x.CorrespondentCode));
        // FromTrackingDate keeps the rows dated on or after 1403/04/01, which leaves the 4000
        // alone.
        var fromJune = (await _program.SendAsync(new GetAllInstallmentQuery { InvoiceSerial = invoice, FromTrackingDate = "1403/04/01", PageNo = 0 })).Data.Result;
        Assert.Equal(new[] { 4000m }, fromJune.Select(x => x.Amount));

        // Three instalments take the place of the two; the document's sale row stays.
        var replaced = await _program.SendAsync(new UpdateInstallmentCommand { FactorSerial = invoice, FiscalYear = Year, Installments = [
            new InstallmentParamDto { Amount = 1000, DateLocal = "1403/03/01" }, new InstallmentParamDto { Amount = 2000, DateLocal = "1403/04/01" }, new InstallmentParamDto { Amount = 3000, DateLocal = "1403/05/01" }] });
        // The replacement's 1000 + 2000 + 3000 = 6000 still matches the sale row, and the credit
        // total read below stays 6000.
        Assert.False(replaced.Error, replaced.Message);
        var after = (await _program.SendAsync(new GetAllInstallmentQuery { InvoiceSerial = invoice, PageNo = 0 })).Data.Result;
        Assert.Equal(new[] { ("1403/03/01", 1000m), ("1403/04/01", 2000m), ("1403/05/01", 3000m) }, after.OrderBy(x => x.TrackingDateLocal).Select(x => (x.TrackingDateLocal, x.Amount)));
        var credit = await _program.QueryAsync<decimal>("SELECT SUM(Bastankar) FROM TblDetail WHERE Sanad_No = 1 AND SalMali = @Year", new { Year });
        Assert.Equal(6000m, credit.Single());

        // The customer pays the first two at a cash desk: a treasury receipt whose accounting rows settle them.
        await _program.SendAsync(new CreateSubsidiaryAccountCommand { Code = 1101, LedgerAccountCode = 11, Name = "Cash", DetailAccountGroupCodes = [] });
        await _program.SendAsync(new CreateSubsidiaryAccountCommand { Code = 1102, LedgerAccountCode = 11, Name = "Cheques in hand", DetailAccountGroupCodes = [] });
        // The desk needs a detail account group and separate cash and cheque subsidiary accounts.
        var desks = (await _program.SendAsync(new CreateDetailAccountGroupCommand { Id = "107", Name = "Desks", Level = DetailAccountLevel.D })).Data;
        var desk = await _program.OkAsync(new CreateCashDeskCommand { Name = "Instalment desk", DetailAccountGroupCode = desks.Code, CurrencyTypeCode = 1, CashSubsidiaryAccountCode = 1101,
            ChequeSubsidiaryAccountCode = 1102, IsAllUserCredit = true, Users = [], IsActive = true });
        // The first two instalments by date: 1000 and 2000.
        var due = after.OrderBy(x => x.TrackingDateLocal).Take(2).Select(x => x.AccArticleCode).ToList();
        // One cash payment of 3000 covers exactly 1000 + 2000, leaving 0, 0 and 3000.
        var receipt = await _program.SendAsync(new SettleInstallmentCommand { DebitAccArticleCodes = due, Date = _program.LoginInfo.StartSalMali!.Value.AddDays(50),
            Items = [new SettleInstallmentItemParamDto { Amount = 3000, Cash = new SettleInstallmentItemCashParamDto { CashDeskCode = desk } }] });
        Assert.False(receipt.Error, receipt.Message);
        var left = (await _program.SendAsync(new GetAllInstallmentQuery { InvoiceSerial = invoice, PageNo = 0 })).Data.Result.OrderBy(x => x.TrackingDateLocal);
        Assert.Equal(new[] { 0m, 0m, 3000m }, left.Select(x => x.RemainedAmount));
        // Both settled rows point to the single receipt serial the settle returned.
        Assert.Equal(new[] { receipt.Data }, (await _program.SendAsync(new GetInstallmentTrsQuery { DebitAccArticleCodes = due })).Data.Select(x => x.TrsDocumentSerial).Distinct());

        // The settlement is taken back: the receipt goes and the instalments are owed again; once only.
        Assert.True((await _program.SendAsync(new ReturnSettleInstallmentCommand { DebitAccArticleCodes = due })).Data);
        // After the return, all three owe their full amounts again and no receipt is linked. A
        // second return is refused with one error.
        Assert.Equal(new[] { 1000m, 2000m, 3000m }, (await _program.SendAsync(new GetAllInstallmentQuery { InvoiceSerial = invoice, PageNo = 0 })).Data.Result.OrderBy(x => x.TrackingDateLocal).Select(x => x.RemainedAmount));
        Assert.Empty((await _program.SendAsync(new GetInstallmentTrsQuery { DebitAccArticleCodes = due })).Data);
        Assert.Single((await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new ReturnSettleInstallmentCommand { DebitAccArticleCodes = due }))).Errors);

        // Paid once more, the footer of the invoice's instalments sums what was paid; the receipt itself is then taken back.
        var again = await _program.OkAsync(new SettleInstallmentCommand { DebitAccArticleCodes = due, Date = _program.LoginInfo.StartSalMali!.Value.AddDays(51),
            Items = [new SettleInstallmentItemParamDto { Amount = 3000, Cash = new SettleInstallmentItemCashParamDto { CashDeskCode = desk } }] });
        // The footer asks for sums of three columns: 6000 in all, 3000 paid and 3000 left.
        var footer = (await _program.SendAsync(new GetInstallmentActionQuery { InvoiceSerial = invoice, ActionFooter = "Amount=SUM,SettledAmount=SUM,RemainedAmount=SUM" })).Data;
        Assert.Equal((6000m, 3000m, 3000m), (footer.Amount, footer.SettledAmount, footer.RemainedAmount));
        // Taking the receipt back by its serial brings the remaining total back to 6000.
        Assert.True((await _program.SendAsync(new ReturnSettleInstallmentByTrsCommand { TrsDocumentSerials = [again] })).Data);
        Assert.Equal(6000m, (await _program.SendAsync(new GetInstallmentActionQuery { InvoiceSerial = invoice, ActionFooter = "RemainedAmount=SUM" })).Data.RemainedAmount);
        // A settle with no instalments and no items gives two errors.
        var none = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SettleInstallmentCommand { DebitAccArticleCodes = [], Items = [] }));
        Assert.Equal(2, none.Errors.Count());
    }

    [Fact]
    public async Task Invoice_list_filters_and_pages_the_years_invoices_and_one_reads_back()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var first = (await _program.SendAsync(Factor(setup, (setup.Tea, 2, 2400), (setup.Rice, 1, 900)))).Data;
        var second = (await _program.SendAsync(Factor(setup, (setup.Rice, 3, 2700)))).Data;
        var third = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 1200)))).Data;
        // Builds a list query limited to this setup's customer. Extra SQL is added to the WHERE
        // clause, rows are sorted by serial, and page 1 is the default.
        GetAllInvoiceQuery List(string filter, SendStatus status = SendStatus.All, int page = 1) =>
            new() { FiscalYear = Year, TaxPayersSendStatus = status, Filter = $"WHERE CorrespondentCode = {setup.Customer} {filter}", Sort = "Serial", PageNo = page };

        var all = (await _program.SendAsync(List(""))).Data;
        Assert.Equal(3, all.RecordCount);
        // first has two lines worth 2400 + 900 = 3300, second 2700 and third 1200. With no
        // discount or tax, SumPrice equals SumNetPrice.
        Assert.Equal(new[] { (first, 2, 3300m), (second, 1, 2700m), (third, 1, 1200m) }, all.Result.Select(x => (x.Serial, x.ItemCount, x.SumNetPrice)));
        Assert.All(all.Result, x => Assert.Equal(("Ali Karimi", setup.DocumentType.Name, 1L, 1, x.SumNetPrice), (x.CorrespondentName, x.DocumentTypeName, x.CurrencyTypeCode, x.DocumentTypeParentCode, x.SumPrice)));
        // "> 2000" keeps 3300 and 2700 and drops 1200.
        Assert.Equal(new[] { first, second }, (await _program.SendAsync(List("AND SumNetPrice > 2000"))).Data.Result.Select(x => x.Serial));
        // All three rows fit on page one, so page two is empty.
        Assert.Empty((await _program.SendAsync(List("", page: 2))).Data.Result);

        // An invoice the tax office registered (its tax id is the office's) is listed as sent.
        await _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = second, TaxId = "A1B2C3D4E5F6G7" });
        // SuccessSend lists only the invoice that has a tax id.
        Assert.Equal(new[] { second }, (await _program.SendAsync(List("", SendStatus.SuccessSend))).Data.Result.Select(x => x.Serial));

        var one = (await _program.SendAsync(new GetInvoiceQuery { Serial = first, FiscalYear = Year })).Data;
        Assert.Equal((first, 3300m, "Ali Karimi"), (one.Serial, one.SumNetPrice, one.CorrespondentName));
        // DateLocal is formatted as yyyy/MM/dd.
        Assert.Matches(@"^\d{4}/\d{2}/\d{2}$", one.DateLocal);
        // An unknown serial gives an error result with its message instead of throwing.
        var missing = await _program.SendAsync(new GetInvoiceQuery { Serial = 999999, FiscalYear = Year });
        Assert.True(missing.Error);
        Assert.Equal("فاکتور وجود ندارد", missing.Message);
    }

    [Fact]
    public async Task An_invoice_is_exported_for_the_tax_office_with_its_buyer_lines_and_totals()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // Tea 2 for 2400 and rice 4 for 1000 make 3400, with no discount.
        var invoice = (await _program.SendAsync(Factor(setup, (setup.Tea, 2, 2400), (setup.Rice, 4, 1000)))).Data;

        var header = Assert.Single((await _program.SendAsync(new GetTaxPayersInvoiceQuery { InvoiceSerials = [invoice] })).Data);
        // The Id column is read by the invoice's Code, because inno is the Id, not the serial.
        var number = (await _program.QueryAsync<long>("SELECT Id FROM Factor WHERE SalMali = @Year AND Code = @Code", new { Year, Code = invoice })).Single();
        // A person buying (tob 1) on credit (setm 2), an original invoice (ins 1) of the invoice's own number.
        Assert.Equal((invoice, number.ToString(), 1, "0012345678", 1, 2), (header.InvoiceSerial, header.inno, header.tob, header.bid, header.ins, header.setm));
        // tprdis is the 3400 before discount, tdis is 0, tadis is the 3400 after discount and
        // tbill is the 3400 billed.
        Assert.Equal((3400m, 0m, 3400m, 3400m), (header.tprdis, header.tdis, header.tadis, header.tbill));
        // The issue date goes out as seconds since 1970.
        Assert.Equal((long)(header.DateM!.Value - DateTime.UnixEpoch).TotalSeconds, header.indatim);
        // fee is the unit price: 2400 / 2 = 1200 and 1000 / 4 = 250.
        Assert.Equal(new[] { ("Tea", 2m, 1200m, 2400m), ("Rice", 4m, 250m, 1000m) },
            header.Details.Select(x => (x.sstt, x.am, x.fee, x.tsstam)));
        // No payments are sent with this invoice.
        Assert.Empty(header.Payments);

        // An empty serial list is refused with one error.
        var none = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new GetTaxPayersInvoiceQuery { InvoiceSerials = [] }));
        Assert.Single(none.Errors);
    }

    [Fact]
    public async Task Tax_office_info_counts_the_certain_invoices_not_sent_sent_and_pending()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // Taken first because the fixture's other invoices count too; only differences are
        // checked.
        var unsentBefore = (await _program.SendAsync(new GetUnSentInvoiceInfoQuery())).Data;
        var sentBefore = (await _program.SendAsync(new GetSentInvoiceInfoQuery())).Data;
        var a = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 1000)))).Data;
        var b = (await _program.SendAsync(Factor(setup, (setup.Rice, 2, 3000)))).Data;
        var c = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 500)))).Data;
        // A fourth invoice of 700 is left uncertain and must not be counted.
        await _program.SendAsync(Factor(setup, (setup.Rice, 1, 700)));
        await _program.SendAsync(new ChangeFactorCertainedStateCommand { Serials = [a, b, c], IsCertained = true });

        // Only the certain invoices wait for the tax office.
        var unsent = (await _program.SendAsync(new GetUnSentInvoiceInfoQuery())).Data;
        // 1000 + 3000 + 500 = 4500 across the three certain invoices.
        Assert.Equal((3, 4500m), (unsent.InvoiceCount - unsentBefore.InvoiceCount, unsent.SumNetPrice - unsentBefore.SumNetPrice));

        // The office took two (their tracking numbers, as the send job records them); one of them it still checks.
        await _program.ExecuteAsync(@"UPDATE Factor SET TaxReferenceNumber = 'TR-' + CAST(Code AS VARCHAR(20)) WHERE SalMali = @Year AND Code IN @Codes;
UPDATE Factor SET TaxId = 'Pending' WHERE SalMali = @Year AND Code = @Code", new { Year, Codes = new[] { b, c }, Code = c });
        // b and c now have tracking numbers: two invoices, 3000 + 500 = 3500.
        var sent = (await _program.SendAsync(new GetSentInvoiceInfoQuery())).Data;
        Assert.Equal((2, 3500m), (sent.InvoiceCount - sentBefore.InvoiceCount, sent.SumNetPrice - sentBefore.SumNetPrice));
        // Only c, whose TaxId is 'Pending', is pending: one invoice, 500.
        var pending = (await _program.SendAsync(new GetPendingInvoiceInfoQuery { Serials = [a, b, c] })).Data;
        Assert.Equal((1, 500m), (pending.InvoiceCount, pending.SumNetPrice));
        var left = (await _program.SendAsync(new GetUnSentInvoiceInfoQuery())).Data;
        // Only a is left unsent: one invoice, 1000.
        Assert.Equal((1, 1000m), (left.InvoiceCount - unsentBefore.InvoiceCount, left.SumNetPrice - unsentBefore.SumNetPrice));

        // The tax office's list of the certain invoices: those not sent, and those sent and not yet registered.
        async Task<IEnumerable<long>> TaxList(SendStatus status) => (await _program.SendAsync(new GetInvoiceListQuery
            { TaxPayersSendStatus = status, Filter = $"WHERE CustomerCode = {setup.Customer}", Sort = "FactorSerial", PageNo = 1 })).Data.Select(x => x.FactorSerial);
        // NotSend gives a; FailedSend gives b and c, both sent without a registered tax id.
        Assert.Equal(new[] { a }, await TaxList(SendStatus.NotSend));
        Assert.Equal(new[] { b, c }, await TaxList(SendStatus.FailedSend));
    }

    [Fact]
    public async Task Tax_export_rates_come_from_the_products_tax_type_and_a_return_is_sent_against_its_sale()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // The year's first day; the older rate is dated 400 days before it.
        var day = _program.LoginInfo!.StartSalMali!.Value;
        // The tax office's rates (kept at the server): tax type 1 has a rate for this sale type; tax type 2 takes the type's default toll and tax.
        await _program.ExecuteAsync(@"INSERT INTO Sl_DetailTax (CodeSl_Tax, TaxValue, TollValue, FromDate) VALUES (1, 6, 1, @Old), (1, 9, 1, @Day);
INSERT INTO Sl_LinkTaxFacorType (CodeSl_Tax, CodeFactorType) VALUES (1, @Type);
INSERT INTO Sl_DefaultElements (CodeAmel, CodeSanadType, Qty) VALUES (1, @Type, '3%'), (2, @Type, '5%')", new { Old = day.AddDays(-400), Day = day, Type = setup.DocumentType.Code });
        // Salt has tax type 2 and no price of its own.
        var salt = (await _program.SendAsync(new CreateProductCommand { Name = "Salt", Id = "Salt" + setup.Tea.Id, UnitCode = setup.Unit, GroupCode = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Salt " + setup.Tea.Id })).Data, TaxTypeCode = 2, CanSale = true })).Data;
        // Tea 2 for 2400 and salt 1 for 100 on one sale.
        var sale = (await _program.SendAsync(Factor(setup, (setup.Tea, 2, 2400), (new SaleProduct(salt, "Salt" + setup.Tea.Id), 1, 100)))).Data;

        var exported = Assert.Single((await _program.SendAsync(new GetTaxPayersInvoiceQuery { InvoiceSerials = [sale] })).Data);
        // Tea takes tax type 1's latest rate, 9 + 1 = 10. Salt takes the sale type's defaults, 3%
        // + 5% = 8.
        Assert.Equal(new[] { ("Tea", 10m), ("Salt", 8m) }, exported.Details.Select(x => (x.sstt, x.vra)));

        // Half the tea comes back on a return made from the sale's line.
        var back = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Return " + setup.Tea.Id, ParentCode = 10, StateInOut = StateInOut.In, IsActive = true })).Data;
        // The first line of the sale, the tea line, is the base of the return.
        var line = (await _program.QueryAsync<long>("SELECT MIN(Code) FROM RizFactor WHERE SalMali = @Year AND Factor_No = @Code", new { Year, Code = sale })).Single();
        var command = Factor(setup, (setup.Tea, 1, 1200));
        command.DocumentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)back })).Data;
        command.Date = command.Date.AddDays(1);
        // BaseCode ties the return line to the sale line. CanReturn is needed, as the returnable
        // test shows.
        command.Items.Single().BaseCode = line;
        command.Items.Single().Product.CanReturn = true;
        var returned = (await _program.SendAsync(command)).Data;

        // A part returned is sent as a change of the sale (ins 4): the sale's lines as they are left.
        var header = Assert.Single((await _program.SendAsync(new GetTaxPayersInvoiceQuery { InvoiceSerials = [returned] })).Data);
        // ins 4 marks a change. tprdis 1300 is the sale as left: tea 1 at 1200 plus salt at 100.
        Assert.Equal((4, 1300m), (header.ins, header.tprdis));
        Assert.Equal(new[] { ("Tea", 1m, 1200m), ("Salt", 1m, 100m) }, header.Details.Select(x => (x.sstt, x.am, x.prdis)));
    }

    [Fact]
    public async Task Invoices_are_deleted_through_the_base_factor_unless_certain_or_made_at_a_desk()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var open = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 1200), (setup.Rice, 1, 900)))).Data;
        var certain = (await _program.SendAsync(Factor(setup, (setup.Rice, 2, 1800)))).Data;
        // Only the second invoice is certified.
        await _program.SendAsync(new ChangeFactorCertainedStateCommand { Serials = [certain], IsCertained = true });

        // Both are refused while one of them is certain; an empty choice is refused too.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteFactorCommand { Serials = [open, certain], FiscalYear = Year }));
        // One error names the certain serial, and open's lines are still there afterwards.
        Assert.Contains(certain.ToString(), Assert.Single(refused.Errors).ErrorMessage);
        Assert.Single((await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteFactorCommand { Serials = [], FiscalYear = Year }))).Errors);

        Assert.True((await _program.SendAsync(new DeleteFactorCommand { Serials = [open], FiscalYear = Year })).Data);
        // open's lines are gone, while certain keeps its single line.
        Assert.Empty((await _program.SendAsync(new GetRizFactorQuery { Serial = open, FiscalYear = Year })).Data);
        Assert.Single((await _program.SendAsync(new GetRizFactorQuery { Serial = certain, FiscalYear = Year })).Data);
        // A second delete of open is refused with one error.
        var again = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteFactorCommand { Serials = [open], FiscalYear = Year }));
        Assert.Single(again.Errors);
    }

    [Fact]
    public async Task Row_amounts_take_as_many_decimals_as_the_currency()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        CreateFactorCommand Sale(decimal discount)
        {
            var command = Factor(setup, (setup.Tea, 1, 1200));
            // The currency allows two decimals.
            command.CurrencyType.DecimalCount = 2;
            command.Items.Single().Discount = discount;
            return command;
        }

        // 0.5 fits in two decimals and is accepted. 0.125 needs three and is refused, with a
        // message naming the product Id.
        Assert.False((await _program.SendAsync(Sale(0.5m))).Error);
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(Sale(0.125m)));
        Assert.Contains("تخفیف در ردیف مربوط به کالای " + setup.Tea.Id + " اشتباه است", error.Message);
    }

    [Fact]
    public async Task Only_a_returnable_product_comes_back_on_a_return()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // ParentCode 10 with an inward StateInOut is the return form.
        var back = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Return " + setup.Tea.Id, ParentCode = 10, StateInOut = StateInOut.In, IsActive = true })).Data;
        var command = Factor(setup, (setup.Tea, 1, 1200));
        command.DocumentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)back })).Data;
        // CanReturn is not set on the line, so the return is refused naming row 1.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(command));
        Assert.Contains("ردیف 1 کالا قابل مرجوع نمی باشد", error.Message);
    }

    [Fact]
    public async Task A_purchase_whose_goods_were_sold_is_not_deleted()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync(inventoryEffectable: true);
        var purchase = Factor(setup, (setup.Tea, 10, 10000));
        // Dated a day earlier, so the stock exists before the sale.
        purchase.Date = purchase.Date.AddDays(-1);
        purchase.DocumentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)(await _program.SendAsync(new CreateDocumentTypeCommand
            { Name = "Purchase " + setup.Tea.Id, ParentCode = 2, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data })).Data;
        // The tea is tracked by its part number.
        await _program.ExecuteAsync("UPDATE Kala SET State_Serialkala = '2' WHERE Code = @Code", new { setup.Tea.Code });
        // The purchase brings in 10 teas of part S1.
        purchase.Items.Single().ProductSerialNumber = "S1";
        var bought = (await _program.SendAsync(purchase)).Data;
        var sale = Factor(setup, (setup.Tea, 4, 4800));
        sale.Items.Single().ProductSerialNumber = "S1";
        // The sale takes 4 of them.
        Assert.False((await _program.SendAsync(sale)).Error);

        // Without the purchase the store would hold -4 teas of part S1.
        var error = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(new DeleteFactorCommand { Serials = [bought], FiscalYear = Year }));
        // Both fragments are checked: the shortage, and the tracking details naming Tea and S1.
        Assert.Contains("کافی نمی باشد", error.Message);
        Assert.Contains("عوامل رهگیری برای کالای Tea و سریال یا پارت S1", error.Message);
        // The purchase keeps its single line.
        Assert.Single((await _program.SendAsync(new GetRizFactorQuery { Serial = bought, FiscalYear = Year })).Data);
    }

    [Fact]
    public async Task Shop_invoices_are_edited_with_their_settlements_read_back_and_listed()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // Dated forty-one days into the year; the list below reads that single day.
        var day = _program.LoginInfo!.StartSalMali!.Value.AddDays(41);
        ShopInvoiceItemParamDto Line(int index, SaleProduct product, decimal qty, decimal sum) =>
            new() { Index = index, ProductCode = product.Code, ProductId = product.Id, UnitCode = setup.Unit, Qty = qty, SumPrice = sum };
        // Makes a shop invoice of the given lines for the setup's store and customer and returns
        // its serial.
        async Task<long> Create(params ShopInvoiceItemParamDto[] lines) => (await _program.SendAsync(new CreateShopInvoiceCommand
        {
            DocumentTypeParentCode = SaleDocumentTypeParent.Sale, ShopSystemCode = ShopSystemType.POS, Date = day, Time = "09:00:00",
            StoreCode = setup.Store, CorrespondentCode = setup.Customer, Summary = "", Items = lines
        })).Data;
        var first = await Create(Line(1, setup.Tea, 1, 1200), Line(2, setup.Rice, 1, 900));
        var second = await Create(Line(1, setup.Rice, 2, 1800));

        // The first becomes three teas and no rice, paid in cash.
        var tea = (await _program.SendAsync(new GetShopInvoiceQuery { Serial = first, FiscalYear = Year })).Data.Items.Single(x => x.ProductCode == setup.Tea.Code);
        var line = Line(1, setup.Tea, 3, 3600);
        // Giving the line the tea line's code makes the edit update that line. Leaving rice out
        // removes it.
        line.Code = tea.Code;
        UpdateShopInvoiceCommand Edit(short year) => new()
        {
            Serial = first, FiscalYear = year, Date = day, Time = "09:30:00", StoreCode = setup.Store, CorrespondentCode = setup.Customer, Summary = "",
            Items = [line], Settlements = [new ShopInvoiceSettlementItemParamDto { Amount = 3600 }]
        };
        var edited = await _program.SendAsync(Edit(Year));
        Assert.False(edited.Error, edited.Message);
        var read = (await _program.SendAsync(new GetShopInvoiceQuery { Serial = first, FiscalYear = Year })).Data;
        // Qty is compared by absolute value, because the stored sign is not the one sent.
        Assert.Equal(new[] { (setup.Tea.Code, 3m, 3600m) }, read.Items.Select(x => (x.ProductCode, Math.Abs(x.Qty), x.SumPrice)));
        Assert.Equal(new[] { 3600m }, read.SettleItems!.Select(x => x.Amount));

        var listed = (await _program.SendAsync(new GetAllShopInvoiceQuery { SaleSystem = ShopSystemType.POS, FromDate = day, ToDate = day, PageNo = 0 })).Data.Result;
        // Filtered by customer because other invoices may share the day; second is 2 rice for
        // 1800.
        Assert.Equal(new[] { (first, 3600m), (second, 1800m) }, listed.Where(x => x.CorrespondentCode == setup.Customer).OrderBy(x => x.Serial).Select(x => (x.Serial, x.SumNetPrice)));
        // An edit names the invoice's fiscal year.
        var noYear = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(Edit(0)));
        // A FiscalYear of 0 throws an ApplicationException with the expected message.
        Assert.Equal("سال مالی فاکتور وارد نشده", noYear.Message);
    }

    [Fact]
    public async Task Certain_invoices_sent_through_the_relay_keep_their_reference_numbers_and_tax_ids()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var tea = await ProductWithTaxIdAsync(setup, "Tea", "2720000000035");
        // Sold on the year's second day: every invoice up to the send date must be certain, and these are.
        var day = _program.LoginInfo!.StartSalMali!.Value.AddDays(1);
        // Makes one sale of the given line dated on the year's second day and returns its serial.
        async Task<long> Sale(SaleProduct product, decimal qty, decimal sum)
        {
            var command = Factor(setup, (product, qty, sum));
            command.Date = day;
            return (await _program.SendAsync(command)).Data;
        }
        var first = await Sale(tea, 1, 1200);
        var second = await Sale(tea, 2, 2400);
        // Rice has no goods or service id: the office refuses its invoice.
        var third = await Sale(setup.Rice, 2, 1800);
        // All three are certain, so none blocks the send up to that date.
        await _program.SendAsync(new ChangeFactorCertainedStateCommand { Serials = [first, second, third], IsCertained = true });
        // Stores the direct send settings, then checks that a test connection with them succeeds.
        var settings = await _program.SendAsync(new RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands.SetTaxPayersKeyValueCommand
            { Type = ((int)TaxSendType.Direct).ToString(), MemoryId = "R1E2L3", PrivateKey = "MIIEkey" });
        Assert.False(settings.Error, settings.Message);
        Assert.True((await _program.OkAsync(new TestConnectionInvoiceCommand { SendType = TaxSendType.Direct, MemoryId = "R1E2L3", PrivateKey = "MIIEkey" })));

        // Sends the named certain invoices up to ToDate; one answer comes back per invoice.
        var sent = await _program.OkAsync(new SendInvoiceCommand { Serials = [first, second, third], ToDate = day });
        Assert.Equal(3, sent.Count);
        // Rows are ordered by Code; the second field is the invoice number (Id) that the answers
        // use.
        var kept = (await _program.QueryAsync<(long, long, string?, string?)>("SELECT Code, Id, TaxReferenceNumber, TmpTaxId FROM Factor WHERE SalMali = @Year AND Code IN @Codes ORDER BY Code",
            new { Year, Codes = new[] { first, second, third } })).ToList();
        // The two taken keep the office's reference number and tax id (until the inquiry registers it); the refused one keeps why.
        foreach (var (code, number, reference, taxId) in kept.Take(2))
        {
            // Each answer is matched to its invoice by that number.
            var answer = sent.Single(x => x.FactorSerial == number);
            Assert.Equal((answer.ReferenceNumber, answer.TaxId), (reference, taxId));
        }
        // The two reference numbers differ, and so do the two tax ids.
        Assert.Equal(2, kept.Take(2).Select(x => x.Item3).Distinct().Count());
        Assert.Equal(2, kept.Take(2).Select(x => x.Item4).Where(x => x?.Length > 10).Distinct().Count());
        // The refused third keeps neither a reference number nor a tax id.
        Assert.Null(kept[2].Item3);
        Assert.Null(kept[2].Item4);
        // The relay's FactorSerial is the invoice's number (inno), which the error row keeps.
        var why = (await _program.QueryAsync<string>("SELECT ErrorMessage FROM TaxError WHERE SalMali = @Year AND FactorSerial = @Number", new { Year, Number = kept[2].Item2 })).Single();
        Assert.Contains("has no goods or service id", why);
    }

    [Fact]
    public async Task Tax_control_records_what_each_invoice_lacks_and_a_registered_invoice_stays_controlled()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var first = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 1200)))).Data;
        var second = (await _program.SendAsync(Factor(setup, (setup.Rice, 2, 1800)))).Data;
        // Only the second invoice gets a tax type and template.
        await _program.SendAsync(new UpdateTaxTypeAndTemplateCommand { InvoiceSerials = [second], TaxType = 1, TaxTemplate = 1 });

        // The control returns true even though it records errors.
        Assert.True((await _program.SendAsync(new ChangeTaxPayersControlInvoiceCommand { InvoiceSerials = [first, second], TaxPayersIsControled = true })).Data);
        var errors = (await _program.QueryAsync<(long, string)>("SELECT FactorSerial, ErrorMessage FROM TaxError WHERE SalMali = @Year AND FactorSerial IN @Codes", new { Year, Codes = new[] { first, second } })).ToList();
        // Both are older than twelve days; only the first lacks its tax template.
        Assert.Contains((first, "تاریخ صورتحساب بیش از 12 روز از تاریخ روز گذشته است"), errors);
        Assert.Contains((second, "تاریخ صورتحساب بیش از 12 روز از تاریخ روز گذشته است"), errors);
        Assert.Contains((first, "الگوی سامانه مودیان ثبت نشده"), errors);
        Assert.DoesNotContain((second, "الگوی سامانه مودیان ثبت نشده"), errors);
        // Both invoices have recorded errors, and the flag stays false for both.
        Assert.Equal(new[] { false, false }, await _program.QueryAsync<bool>("SELECT ISNULL(TaxPayersIsControled, 0) FROM Factor WHERE SalMali = @Year AND Code IN @Codes", new { Year, Codes = new[] { first, second } }));

        // An invoice the tax office registered (its tax id is the office's) is not taken out of control.
        await _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = second, TaxId = "A1B2C3D4E5F6G7" });
        // One error, naming second, and neither invoice is taken out of control.
        var registered = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new ChangeTaxPayersControlInvoiceCommand { InvoiceSerials = [first, second], TaxPayersIsControled = false }));
        Assert.Contains(second.ToString(), Assert.Single(registered.Errors).ErrorMessage);
        // An empty serial list is refused with one error.
        Assert.Single((await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new ChangeTaxPayersControlInvoiceCommand { InvoiceSerials = [] }))).Errors);
    }

    [Fact]
    public async Task Tax_control_takes_a_return_dated_after_the_invoice_it_refers_to()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var sale = (await _program.SendAsync(Factor(setup, (setup.Tea, 1, 1200)))).Data;
        // The sale gets a tax id for the return to refer to.
        await _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = sale, TaxId = "A1B2C3D4E5F6G7" });
        var returnType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Return " + sale, ParentCode = 10, StateInOut = StateInOut.In, IsActive = true })).Data;
        var command = Factor(setup with { DocumentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)returnType })).Data }, (setup.Tea, 1, 1200));
        // The return is dated the day after the sale.
        command.Date = command.Date.AddDays(1);
        command.Items.Single().Product.CanReturn = true;
        var returned = (await _program.SendAsync(command)).Data;
        // The return names the sale's tax id as its reference.
        await _program.SendAsync(new UpdateTaxIdCommand { InvoiceSerial = returned, TaxId = "B1B2C3D4E5F6G7", ReferencedTaxId = "A1B2C3D4E5F6G7" });

        await _program.SendAsync(new ChangeTaxPayersControlInvoiceCommand { InvoiceSerials = [returned], TaxPayersIsControled = true });
        var errors = await _program.QueryAsync<string>("SELECT ErrorMessage FROM TaxError WHERE SalMali = @Year AND FactorSerial = @Code", new { Year, Code = returned });
        // The date-order error is absent; other errors may still be recorded.
        Assert.DoesNotContain("تاریخ صورتحساب مرجع نیمتواند کمتر مساوی تاریخ صورتحساب باشد", errors);
    }

    [Fact]
    public async Task Invoice_lines_are_flagged_as_cancelled_bases_and_repeated_tracked_lines_are_named()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        var sale = (await _program.SendAsync(Factor(setup, (setup.Tea, 2, 2400), (setup.Rice, 1, 900)))).Data;
        var lines = (await _program.SendAsync(new GetRizFactorQuery { Serial = sale, FiscalYear = Year })).Data.Select(x => x.Code).OrderBy(x => x).ToArray();
        // A NULL CanBeMabna reads as true.
        Task<IEnumerable<bool>> CanBeBase() => _program.QueryAsync<bool>("SELECT ISNULL(CanBeMabna, 1) FROM RizFactor WHERE Code IN @Codes ORDER BY Code", new { Codes = lines });

        // Flagging only the first line leaves the second line still usable as a base.
        await _program.SendAsync(new ChangeFactorItemCancelledBaseStateCommand { ItemCodes = [lines[0]], IsCancelled = true });
        Assert.Equal(new[] { false, true }, await CanBeBase());
        // Unflagging both makes both usable again.
        await _program.SendAsync(new ChangeFactorItemCancelledBaseStateCommand { ItemCodes = lines, IsCancelled = false });
        Assert.Equal(new[] { true, true }, await CanBeBase());

        // Lines repeat only when the product and all its tracking match; the repeated products are named.
        static FactorItemProductTrackingParamDto T(string id, string serial) => new() { Id = id, SerialNumber = serial };
        // Tea with S1 appears twice, so the result is true. The message gives the product's name
        // "Tea", not its suffixed Id.
        var repeated = await _program.SendAsync(new IsDuplicateFactorItemQuery { Items = [T(setup.Tea.Id, "S1"), T(setup.Rice.Id, "S1"), T(setup.Tea.Id, "S1")] });
        Assert.Equal((true, "Tea"), (repeated.Data, repeated.Message));
        // Different serials make no repeat, and the message is null.
        var distinct = await _program.SendAsync(new IsDuplicateFactorItemQuery { Items = [T(setup.Tea.Id, "S1"), T(setup.Tea.Id, "S2")] });
        Assert.Equal((false, (string?)null), (distinct.Data, distinct.Message));
    }

    [Fact]
    public async Task Certain_invoices_of_customers_with_a_mobile_are_offered_to_the_club_with_their_lines()
    {
        await SignInAsync();
        var setup = await SaleSetupAsync();
        // The member has a mobile number, which the club list reports as MemberPhone.
        var member = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Sara", LastName = "Member", Type = 1, NationalCode = "0023456789", MobileNo = "09120000000", IsActive = true })).Data;
        var club = setup with { Customer = member };
        var first = (await _program.SendAsync(Factor(club, (setup.Tea, 2, 2400), (setup.Rice, 1, 900)))).Data;
        var second = (await _program.SendAsync(Factor(club, (setup.Rice, 3, 2700)))).Data;
        // The third invoice stays uncertain and is not offered.
        await _program.SendAsync(Factor(club, (setup.Tea, 1, 1200)));
        await _program.SendAsync(new ChangeFactorCertainedStateCommand { Serials = [first, second], IsCertained = true });

        // Only the certain ones are offered, with their lines' quantities as sold.
        var offered = (await _program.SendAsync(new GetAllSendableInvoicesForZennenexClubQuery())).Data.InvoiceSyncDtos.Where(x => x.AccountId == member).OrderBy(x => x.Id).ToList();
        // TotalPrice comes back as a long: 3300 and 2700.
        Assert.Equal(new[] { (first, 3300L, "09120000000"), (second, 2700L, "09120000000") }, offered.Select(x => (x.Id, x.TotalPrice!.Value, x.MemberPhone!)));
        // Ordered by ProductId, the tea line (2) comes before the rice line (1).
        Assert.Equal(new[] { 2.0, 1.0 }, offered[0].InvoiceDetailDtos.OrderBy(x => x.ProductId).Select(x => x.Quantity!.Value));
    }

    [Fact]
    public async Task Price_lists_are_saved_over_their_route_and_read_back_by_product()
    {
        // The client is kept for the route calls; the setup runs after sign-in.
        using var client = await SignedIn.CreateClientAsync(_program);
        var setup = await SaleSetupAsync();
        // Posts the rows as JSON under PriceList.
        Task<HttpResponseMessage> Update(params object[] rows) => client.PostAsync("/Api/v2/Sale/PriceList/Update",
            new StringContent(System.Text.Json.JsonSerializer.Serialize(new { PriceList = rows }), System.Text.Encoding.UTF8, "application/json"));
        using (var saved = await Update(new { ProductCode = setup.Tea.Code, UnitCode = setup.Unit, Price0 = 1200m, Price1 = 1100m },
                                        new { ProductCode = setup.Rice.Code, UnitCode = setup.Unit, Price0 = 900m }))
            Assert.True(saved.IsSuccessStatusCode, await saved.Content.ReadAsStringAsync());
        // The second update for rice alone sets Price0 to 950 and Price2 to 800.
        using (var again = await Update(new { ProductCode = setup.Rice.Code, UnitCode = setup.Unit, Price0 = 950m, Price2 = 800m }))
            Assert.True(again.IsSuccessStatusCode);

        async Task<(decimal, decimal, decimal)> Prices(long product)
        {
            var row = Assert.Single((await _program.SendAsync(new GetListPriceQuery { ProductCode = product })).Data.Result);
            return (row.Price0, row.Price1, row.Price2);
        }
        // Tea is untouched and its Price2 reads 0. Rice's Price1 reads 0 because neither update
        // set it.
        Assert.Equal((1200m, 1100m, 0m), await Prices(setup.Tea.Code));
        Assert.Equal((950m, 0m, 800m), await Prices(setup.Rice.Code));

        // An empty list fails, and the JSON body's Message holds the text.
        using var empty = await Update();
        Assert.False(empty.IsSuccessStatusCode);
        Assert.Contains("لیست قیمت را وارد کنید", System.Text.Json.JsonDocument.Parse(await empty.Content.ReadAsStringAsync()).RootElement.GetProperty("Message").GetString());
    }

    [Fact]
    public async Task Pos_invoices_are_sales_of_the_users_open_desk_and_need_a_settlement()
    {
        // A desk sells under the company's first sale type, which must affect stock: a company of its own, whose only sale type does.
        await using var company = new StandInProgram();
        // A separate StandInProgram, disposed by await using, on which PosInvoicesAsync runs.
        await new SaleModuleTests(company).PosInvoicesAsync();
    }

    private async Task PosInvoicesAsync()
    {
        // The desk opens today, so the login moves to today's fiscal year.
        await SignInForTodayAsync();
        var setup = await SaleSetupAsync(inventoryEffectable: true);
        // The desk sells from stock, brought in first by a purchase.
        var purchase = Factor(setup, (setup.Tea, 10, 10000), (setup.Rice, 10, 8000));
        // ParentCode 2 with an inward StateInOut is the purchase form, and it affects stock.
        purchase.DocumentType = (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)(await _program.SendAsync(new CreateDocumentTypeCommand
            { Name = "Purchase", ParentCode = 2, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data })).Data;
        Assert.False((await _program.SendAsync(purchase)).Error);
        // Opens the desk that the POS invoices below fall under.
        var desk = (await _program.SendAsync(new OpenPosCashDeskCommand { StoreCode = setup.Store, InitialBalance = 0, Summary = "" })).Data;
        // Lines come from Factor, with one empty settlement row.
        CreatePosInvoiceCommand Pos(params (SaleProduct Product, decimal Qty, decimal Sum)[] lines) =>
            new() { CorrespondentCode = setup.Customer, Items = Factor(setup, lines).Items, Settlements = [new FactorTrsItemParamDto()] };
        try
        {
            var first = await _program.SendAsync(Pos((setup.Tea, 2, 2400), (setup.Rice, 1, 900)));
            var second = await _program.SendAsync(Pos((setup.Rice, 3, 2700)));
            Assert.False(first.Error, first.Message);
            Assert.NotEqual(first.Data, second.Data);

            // The date, store and desk are the open desk's; the sale system is the POS.
            var header = (await _program.SendAsync(new GetFactorHeaderQuery { Serial = first.Data, FiscalYear = Year })).Data;
            // Store, desk, sale system 4, document type parent 1 and customer are as expected.
            Assert.Equal((setup.Store, (long?)desk, (long?)4, 1, setup.Customer),
                (header.StoreCode, header.PosCashDeskCode, header.SaleSystemCode, header.DocumentTypeParentCode, header.CorrespondentCode));
            // The header is dated today, the desk's day.
            Assert.Equal(DateTime.Today, header.Date.Date);
            // Sale lines are stored with negative quantities.
            Assert.Equal(new[] { -2m, -1m }, (await _program.SendAsync(new GetRizFactorQuery { Serial = first.Data, FiscalYear = Year })).Data.OrderBy(x => x.Code).Select(x => x.Qty));
            Assert.Equal(-3m, (await _program.SendAsync(new GetRizFactorQuery { Serial = second.Data, FiscalYear = Year })).Data.Single().Qty);

            // With no settlements, the invoice is refused with one error.
            var unpaid = Pos((setup.Tea, 1, 1200));
            unpaid.Settlements = [];
            var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(unpaid));
            Assert.Single(error.Errors);

            // The shop's desk invoice is made the same way and settled by what it names: cash and a card reader.
            CreateShopInvoicePosCommand Shop(long customer) => new()
            {
                CorrespondentCode = customer, Type = PosInvoiceType.Sale,
                Items = [new ShopInvoiceItemParamDto { Index = 1, ProductCode = setup.Tea.Code, ProductId = setup.Tea.Id, UnitCode = setup.Unit, Qty = 1, SumPrice = 1200 },
                         new ShopInvoiceItemParamDto { Index = 2, ProductCode = setup.Rice.Code, ProductId = setup.Rice.Id, UnitCode = setup.Unit, Qty = 2, SumPrice = 1800 }],
                Settlements = [new ShopInvoiceSettlementItemParamDto { Amount = 1000 },
                               new ShopInvoiceSettlementItemParamDto { Amount = 2000, Type = RENNOTIA.Valtelix.Domain.Enums.Sale.PosInvoiceSettlementType.Pos, TrackingCode = "T9" }]
            };
            // 1200 + 1800 = 3000, settled by 1000 in cash and 2000 by card reader.
            var shop = await _program.SendAsync(Shop(setup.Customer));
            Assert.Equal((long?)desk, (await _program.SendAsync(new GetFactorHeaderQuery { Serial = shop.Data, FiscalYear = Year })).Data.PosCashDeskCode);
            Assert.Equal(new[] { -1m, -2m }, (await _program.SendAsync(new GetRizFactorQuery { Serial = shop.Data, FiscalYear = Year })).Data.OrderBy(x => x.Code).Select(x => x.Qty));
            var settled = (await _program.SendAsync(new GetShopInvoiceSettlementQuery { Serial = shop.Data, FiscalYear = Year })).Data;
            Assert.Equal(new[] { 1000m, 2000m }, settled.Select(x => x.Amount).OrderBy(x => x));
            // An unknown customer is refused.
            var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(Shop(999999)));
            Assert.Contains("طرف حساب تعریف نشده است", unknown.Message);
            // A desk's invoice is not deleted as an invoice.
            await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteFactorCommand { Serials = [second.Data], FiscalYear = Year }));
        }
        finally
        {
            // The desk is closed again (its user given an account side, as the user form gives one), so that other tests open their own.
            await _program.ExecuteAsync("UPDATE LUsers SET CodeTarafH = 7 WHERE UserCode = 1");
            // Closes the desk, so the next test can open its own.
            await _program.SendAsync(new ClosePosCashDeskCommand { PosCashDeskCode = desk, CashDeskCode = 1, CloseDatetime = DateTime.Now.AddMinutes(1) });
            // Clears the account side again.
            await _program.ExecuteAsync("UPDATE LUsers SET CodeTarafH = NULL WHERE UserCode = 1");
        }
    }
}
