/*
 * Drives the restaurant module's commands and queries through the shared StandInProgram and checks
 * what they return or write. Each test signs in, then sends requests with _program.SendAsync.
 * Where no command makes or reads the data, it seeds or inspects tables with raw SQL through
 * ExecuteAsync and QueryAsync. Several restaurant features read data owned by other modules, so
 * tests first build WareHouse products, Sale invoices, General audiences and zones with those
 * modules' own commands. xUnit hands every test in the class the same fixture, so rows from one
 * test remain for the next, and most assertions find their own rows by the codes that the create
 * commands returned.
 */
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.DigitalMenuLink.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.Dashboard;
using RENNOTIA.Valtelix.Application.Enums.Dashboard;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Zone.Commands;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.General.Sms;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Sms.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The Restaurant module's jobs through the started program on the stand-in. They have no route,
/// so they go through the program's IMediator in a signed-in scope.
/// </summary>
public class RestaurantModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The fixture xUnit builds once for this class and passes to each test's constructor. Its
    /// database and login are shared by all the tests, which is why they compare by returned codes
    /// instead of whole tables.
    /// </summary>
    private readonly StandInProgram _program;

    public RestaurantModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Signs the program in by creating a signed-in HTTP client and disposing it at once. The tests
    /// then send requests straight to _program, so only the sign-in left on the program matters,
    /// not the client.
    /// </summary>
    private async Task SignInAsync()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
    }

    [Fact]
    public async Task Halls_and_their_tables_are_made_read_and_freed()
    {
        await SignInAsync();
        // The Data of a create command is the new hall's code. The test feeds it back as Code or
        // HallCode and uses it to pick its own rows out of lists.
        var terrace = (await _program.SendAsync(new CreateHallCommand { Name = "Terrace", IsActive = true, Summary = "open air" })).Data;
        var cellar = (await _program.SendAsync(new CreateHallCommand { Name = "Cellar", IsActive = true })).Data;
        Assert.NotEqual(terrace, cellar);

        // Sends the hall's whole table list in one command. The delete test below clears a hall's
        // tables by sending an empty list, so the list sent replaces what the hall had.
        await _program.SendAsync(new SaveHallTableCommand
        {
            Code = terrace,
            Tables = [
                new HallTableParamDto { Name = "T1", ChairCount = 4, Shape = HallTableShape.Rectangle, X = 10, Y = 20 },
                new HallTableParamDto { Name = "T2", ChairCount = 2, Shape = HallTableShape.Rectangle, X = 30, Y = 20 }]
        });
        var tables = (await _program.SendAsync(new GetHallTablesQuery { Code = terrace })).Data.Result.ToList();
        // The query gives no fixed table order, so the names are sorted before comparing.
        Assert.Equal(new[] { "T1", "T2" }, tables.Select(x => x.Name).OrderBy(x => x));

        // A table with an order that has started and not ended is taken.
        await _program.ExecuteAsync("INSERT INTO Res_Ordering (Code, Type, TableCode, StartDate) VALUES (1, 1, @Table, '2024-05-01')", new { Table = tables[0].Code });
        // The seeded order row has a StartDate and no end, which makes T1 taken. The terrace has
        // two tables and one is taken, so one is free. The row is written with SQL because order
        // creation stops at the licence lock check, as a later test shows.
        Assert.Equal(1, (await _program.SendAsync(new GetFreeTableCountQuery { HallCode = terrace })).Data);
        var halls = (await _program.SendAsync(new GetAllHallQuery { IsActive = true })).Data.Result.ToList();
        // The hall list carries the same free count per hall. The cellar has no tables at all, so
        // it shows zero rather than being left out.
        Assert.Equal(1, halls.Single(x => x.Code == terrace).FreeTableCount);
        Assert.Equal(0, halls.Single(x => x.Code == cellar).FreeTableCount);

        // The update also switches the cellar off, yet GetHallQuery still reads it by code, so the
        // lookup by code does not filter on IsActive.
        await _program.SendAsync(new UpdateHallCommand { Code = cellar, Name = "Wine cellar", IsActive = false });
        Assert.Equal("Wine cellar", (await _program.SendAsync(new GetHallQuery { Code = cellar })).Data.Name);

        // Two tables of one name in one hall are refused.
        var twice = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SaveHallTableCommand
        {
            Code = cellar,
            Tables = [new HallTableParamDto { Name = "A" }, new HallTableParamDto { Name = "A" }]
        }));
        // Both tables in the one list are named "A", and the whole command is refused with a
        // validation error. Only a fragment of the expected message text is checked, not its full
        // wording.
        Assert.Contains("تکراری", twice.Message);
    }

    [Fact]
    public async Task A_hall_is_deleted_only_when_it_has_no_tables()
    {
        await SignInAsync();
        var hall = (await _program.SendAsync(new CreateHallCommand { Name = "Garden", IsActive = true })).Data;
        // The hall is given one table, so that the first delete below has a reason to be refused.
        await _program.SendAsync(new SaveHallTableCommand { Code = hall, Tables = [new HallTableParamDto { Name = "G1", ChairCount = 2 }] });

        // While the hall still holds G1, the delete is refused. A code that names no hall, 999
        // here, gets the same exception type with a different message.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteHallCommand { Code = hall }));
        Assert.Contains("میزها را حذف کنید", refused.Message);
        var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteHallCommand { Code = 999 }));
        Assert.Contains("سالن وجود ندارد", unknown.Message);

        // Sending an empty table list is the step that unlocks the delete. Afterwards GetHallQuery
        // returns null Data for the deleted code rather than throwing.
        await _program.SendAsync(new SaveHallTableCommand { Code = hall, Tables = [] });
        await _program.SendAsync(new DeleteHallCommand { Code = hall });
        Assert.Null((await _program.SendAsync(new GetHallQuery { Code = hall })).Data);
    }

    [Fact]
    public async Task Menus_hold_categories_that_hold_priced_products()
    {
        await SignInAsync();
        // The base price list has code 0 and is seeded directly. The menu made below names it with
        // PriceListTypeCode 0, and the menu list later reports it by its name, Base.
        await _program.ExecuteAsync("INSERT INTO Sl_PriceListType (Code, Name) VALUES (0, N'Base')");
        // The dishes are the WareHouse module's products, priced on the base price list as they are made.
        var plate = (await _program.SendAsync(new CreateUnitCommand { Name = "Plate", DecimalCount = 0 })).Data;
        var dishes = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Dishes" })).Data;
        // The SalePrice given when a product is made is the price the menu category reads back:
        // 50000 for the soup and 70000 for the salad.
        var soup = (await _program.SendAsync(new CreateProductCommand { Name = "Soup", Id = "K101", UnitCode = plate, GroupCode = dishes, TaxTypeCode = 1, CanSale = true, SalePrice = 50000 })).Data;
        var salad = (await _program.SendAsync(new CreateProductCommand { Name = "Salad", Id = "K102", UnitCode = plate, GroupCode = dishes, TaxTypeCode = 1, CanSale = true, SalePrice = 70000 })).Data;

        var starters = (await _program.SendAsync(new CreateMenuCategoryCommand { Name = "Starters", IsActive = true })).Data;
        var drinks = (await _program.SendAsync(new CreateMenuCategoryCommand { Name = "Drinks", IsActive = true })).Data;
        // Both dishes go into Starters. Drinks stays empty, and an empty category can still be
        // linked to the menu.
        await _program.SendAsync(new AddProductToMenuCategoryCommand
        {
            Code = starters,
            Products = [new MenuCategoryProductParamDto { Code = soup }, new MenuCategoryProductParamDto { Code = salad }]
        });
        // The menu is priced on list 0; its Data is the menu code used by every later menu query.
        var lunch = (await _program.SendAsync(new CreateMenuCommand { Name = "Lunch", PriceListTypeCode = 0, IsActive = true })).Data;
        await _program.SendAsync(new AddCategoryToMenuCommand { Code = lunch, CategoriesCode = [starters, drinks] });

        // The shared fixture may hold other menus, so the test picks its own by code.
        var menus = (await _program.SendAsync(new GetAllMenuQuery { PageNo = -1 })).Data.Result;
        Assert.Equal("Base", menus.Single(x => x.Code == lunch).PriceListTypeName);
        var categories = (await _program.SendAsync(new GetMenuMenuCategoriesQuery { Code = lunch })).Data;
        Assert.Equal(new[] { "Drinks", "Starters" }, categories.Select(x => x.Name).OrderBy(x => x));

        var category = (await _program.SendAsync(new GetMenuCategoryQuery { Code = starters })).Data;
        // Prices come back nullable. Ordering by product code puts the soup before the salad
        // because the soup was made first.
        Assert.Equal(new decimal?[] { 50000m, 70000m }, category.Products.OrderBy(x => x.Code).Select(x => x.Price));

        // The menu's products are priced under the first sale document type, made as the WareHouse module makes it.
        await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Restaurant sale", ParentCode = 1, StateInOut = StateInOut.Out, IsDocumentable = true, IsInventoryEffectable = true, IsActive = true });
        // These prices rest on the document type made just above. Each product line also names the
        // category it came through, Starters for both.
        var products = (await _program.SendAsync(new GetMenuProductsQuery { Code = lunch })).Data.OrderBy(x => x.Code).ToList();
        Assert.Equal(new[] { soup, salad }, products.Select(x => x.Code));
        Assert.Equal(new decimal[] { 50000m, 70000m }, products.Select(x => x.Price));
        Assert.All(products, x => Assert.Equal("Starters", x.CategoryName));

        // With no menu named, every active menu's products are listed, and the service charge's product after them.
        var service = (await _program.SendAsync(new CreateProductCommand { Name = "Service", Id = "K900", UnitCode = plate, GroupCode = dishes, TaxTypeCode = 1, CanSale = true })).Data;
        // Marks the service product as the service charge: an Amount of 10 with IsPercent set, for
        // sale model code "2". The product itself has no SalePrice.
        await _program.SendAsync(new SetMelroriaServiceCostKeyValueCommand { ProductCode = service, Amount = 10, IsPercent = true, SaleModelCodes = "2" });
        var all = (await _program.SendAsync(new GetMenuProductsQuery())).Data.ToList();
        // With no menu code, the query lists the active menus' products and appends the service
        // charge product last. The lunch menu adds only soup and salad because Drinks is empty.
        Assert.Equal(service, all.Last().Code);
        Assert.Equal(new[] { soup, salad }, all.SkipLast(1).Select(x => x.Code).OrderBy(x => x));

        // The menus' priced products, and with no menu named, the service charge's and the shipping cost's products
        // after them: those are marked at the server, as no command marks them.
        var delivery = (await _program.SendAsync(new CreateProductCommand { Name = "Delivery", Id = "K901", UnitCode = plate, GroupCode = dishes, TaxTypeCode = 1, CanSale = true, SalePrice = 20000 })).Data;
        await _program.ExecuteAsync("UPDATE Kala SET IsServiceCharge = 1 WHERE Code = @Service; UPDATE Kala SET IsShippingCost = 1 WHERE Code = @Delivery", new { Service = service, Delivery = delivery });
        // The two flags set by SQL decide which products the query returns, in the order service,
        // then delivery.
        Assert.Equal(new[] { service, delivery }, (await _program.SendAsync(new GetServiceChargeProductQuery())).Data!.Select(x => x.Code));
        var data = (await _program.SendAsync(new GetMenuProductsDataQuery())).Data.ToList();
        // The first two entries are the menu products in no fixed order, so they are sorted by
        // code. The service and delivery products must follow in exactly that order, which gives
        // soup, salad, service, delivery for this data.
        Assert.Equal(new[] { soup, salad, service, delivery }, data.Take(2).Select(x => x.Code).OrderBy(x => x).Concat(data.Skip(2).Select(x => x.Code)));
        Assert.Equal(new[] { 50000m, 70000m }, data.Take(2).OrderBy(x => x.Code).Select(x => x.Price));
        // The shipping cost's product comes with its price.
        Assert.Equal(20000m, data.Last().Price);
        // The service product was made without a SalePrice, while delivery carries its 20000 both
        // here and in the menu data list.
        Assert.Equal(20000m, (await _program.SendAsync(new GetServiceChargeProductQuery())).Data!.Last().Price);
        // Naming the menu leaves out both the service charge product and the shipping cost
        // product.
        Assert.Equal(new[] { soup, salad }, (await _program.SendAsync(new GetMenuProductsDataQuery { Code = lunch })).Data.Select(x => x.Code).OrderBy(x => x));

        // A basket from the menu: the soup twice, once at ten percent off and once plain, and two salads at 30000 off.
        var order = new RENNOTIA.Valtelix.Application.Models.Order { MenuCode = lunch };
        order.BasketData.Products.AddRange([
            new() { ProductCode = soup, Qty = 1, Discount = 10 },
            new() { ProductCode = soup, Qty = 1 },
            new() { ProductCode = salad, Qty = 2, Discount = 30000 }]);
        // Traced through the expected figures. The first soup line's Discount of 10 comes out as
        // ten percent of 50000, so 5000 off and a net of 45000. The plain soup line keeps 50000.
        // The line of two salads (140000) has 30000 off as an amount. SumDiscount is 5000 + 0 +
        // 30000 = 35000.
        var basket = await _program.OkAsync(new GetBuildBasketOrderQuery { OrderData = order });
        // Ordering by discount, largest first, puts the discounted soup line ahead of the plain
        // one, matching the expected pairs.
        var soupLines = basket.OrderDetails.Where(x => x.ProductCode == soup).OrderByDescending(x => x.TotalDiscountInLine);
        Assert.Equal(new[] { (5000m, 45000m), (0m, 50000m) }, soupLines.Select(x => (x.TotalDiscountInLine, x.NetPrice)));
        Assert.Equal(35000m, basket.Summaries.SumDiscount);

        // A category with products, and a menu with categories, stay.
        var full = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteMenuCategoryCommand { Code = starters }));
        // The category is refused while it holds products, and the menu below is refused while it
        // holds categories. Only a key phrase of each message is checked.
        Assert.Contains("محصول وجود دارد", full.Message);
        var used = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteMenuCommand { Code = lunch }));
        Assert.Contains("دسته بندی وجود دارد", used.Message);
    }

    [Fact]
    public async Task Couriers_are_made_read_updated_and_not_made_twice()
    {
        await SignInAsync();
        // Couriers are built on audience records. CreateAudienceCommand returns the audience code
        // that CorrespondentCode takes.
        var ali = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Ali", LastName = "Rad", IsActive = true })).Data;
        var sara = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Sara", LastName = "Nik", IsActive = true })).Data;
        // Ali's share is 10 with ShareIsPercent set, and Sara's is 20000 without it. The test does
        // not read the shares back.
        var first = (await _program.SendAsync(new CreateCourierCommand { CorrespondentCode = ali, VehicleType = 0, PlateNumber = "11A111", IsActive = true, Share = 10, ShareIsPercent = true })).Data;
        var second = (await _program.SendAsync(new CreateCourierCommand { CorrespondentCode = sara, VehicleType = 1, IsActive = true, Share = 20000 })).Data;
        Assert.NotEqual(first, second);

        var all = (await _program.SendAsync(new GetAllCourierQuery { PageNo = -1 })).Data.Result.ToList();
        // The list names each courier by the audience's first and last name joined with a space.
        Assert.Equal(new[] { "Ali Rad", "Sara Nik" }, all.Select(x => x.Name).OrderBy(x => x));

        // The update sends no CorrespondentCode, yet the read-back still shows Sara's. The link to
        // the audience therefore survives an update that leaves it out.
        await _program.SendAsync(new UpdateCourierCommand { Code = second, VehicleType = 0, PlateNumber = "22B222", IsActive = true, Share = 15 });
        var updated = (await _program.SendAsync(new GetCourierQuery { Code = second })).Data;
        Assert.Equal("22B222", updated.PlateNumber);
        Assert.Equal(sara, updated.CorrespondentCode);

        // The couriers' list for the day: none has delivered or owes anything yet.
        var items = (await _program.SendAsync(new GetCourierItemsQuery())).Data.Result.ToList();
        // The day's item list is keyed by the audience codes (ali, sara), not by the courier codes
        // that the create commands returned. With no deliveries, each RemainedAmount is 0.
        Assert.Equal(new[] { ali, sara }, items.Select(x => x.Code).OrderBy(x => x));
        Assert.All(items, x => Assert.Equal(0m, x.RemainedAmount));

        // A second courier for an audience that already has one is refused, and the test checks a
        // fragment of the message.
        var twice = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCourierCommand { CorrespondentCode = ali, IsActive = true }));
        Assert.Contains("قبلا به عنوان پیک ثبت شده", twice.Message);
    }

    [Fact]
    public async Task Points_of_sale_keep_their_users_poses_and_wallets()
    {
        await SignInAsync();
        // Each point of sale carries three link lists: user codes, POS device codes and wallet
        // codes. Empty lists are allowed, as Bar shows.
        var hall = (await _program.SendAsync(new CreatePointOfSaleCommand { Name = "Hall desk", IsCash = true, IsPos = true, Users = [1], Pos = [7, 8], Wallets = [] })).Data;
        var bar = (await _program.SendAsync(new CreatePointOfSaleCommand { Name = "Bar", IsCash = true, Users = [], Pos = [], Wallets = [3] })).Data;
        Assert.NotEqual(hall, bar);

        var read = (await _program.SendAsync(new GetPointOfSaleQuery { Code = hall })).Data;
        // Device codes come back as longs in no set order, so they are sorted before comparing.
        Assert.Equal(new long[] { 7, 8 }, read.Pos.OrderBy(x => x));
        Assert.Equal(new[] { 1 }, read.Users);

        // The update renames Bar and replaces its flags and links. The items list then shows both
        // names.
        await _program.SendAsync(new UpdatePointOfSaleCommand { Code = bar, Name = "Bar desk", IsCash = false, Users = [1], Pos = [], Wallets = [] });
        var items = (await _program.SendAsync(new GetPointOfSaleItemsQuery())).Data.Result;
        Assert.Equal(new[] { "Bar desk", "Hall desk" }, items.Select(x => x.Name).OrderBy(x => x));

        // After the hall desk is deleted, only Bar desk is left in the full list. This assertion
        // takes the whole table, so it holds only while no other test in the class makes points of
        // sale.
        await _program.SendAsync(new DeletePointOfSaleCommand { Code = hall });
        var left = (await _program.SendAsync(new GetAllPointOfSaleQuery { PageNo = -1 })).Data.Result;
        Assert.Equal(new[] { "Bar desk" }, left.Select(x => x.Name));
    }

    [Fact]
    public async Task Digital_menu_links_are_made_once_and_read_from_their_database()
    {
        await SignInAsync();
        // The program's login names the database section the user came in on, as GeneralApi does.
        _program.LoginInfo!.ConnectionSection = Utils.ConnectionManager.GetConnectionSection(0, _program.LoginInfo.LockSerial);
        // The first link covers the whole menu (Mode 1), and the second covers a single table,
        // table 5 in hall 1 (Mode 2). Data is the new link's code, and the check below expects the
        // codes to rise with each insert.
        var menuLink = (await _program.SendAsync(new CreateDigitalMenuLinkCommandQuery { ShortUrl = "m1", Mode = 1, MenuCode = 1 })).Data;
        var tableLink = (await _program.SendAsync(new CreateDigitalMenuLinkCommandQuery { ShortUrl = "t5", Mode = 2, MenuCode = 1, HallCode = 1, TableCode = 5 })).Data;
        Assert.True(menuLink > 0 && tableLink > menuLink, menuLink + " " + tableLink);

        // The same menu, hall and table again make no second link.
        var again = await _program.SendAsync(new CreateDigitalMenuLinkCommandQuery { ShortUrl = "t5b", Mode = 2, MenuCode = 1, HallCode = 1, TableCode = 5 });
        // A repeat for the same menu, hall and table is not an error. The command returns 0
        // instead of a code, and the read below still finds only two links.
        Assert.Equal(0, again.Data);

        // The update finds the link by menu, hall and table and gives it the new ShortUrl; the
        // read shows "t5-new" in place of "t5".
        await _program.SendAsync(new UpdateDigitalMenuLinkCommandQuery { ShortUrl = "t5-new", Mode = 2, MenuCode = 1, HallCode = 1, TableCode = 5 });
        // Links are read by database name and menu, and each comes back tagged with the name asked
        // for.
        var links = (await _program.SendAsync(new GetDigitalMenuLinkQuery { DatabaseName = "ValtelixPlus", MenuCode = 1 })).Data;
        Assert.Equal(new[] { "m1", "t5-new" }, links.Select(x => x.ShortUrl).OrderBy(x => x));
        Assert.All(links, x => Assert.Equal("ValtelixPlus", x.DatabaseName));
    }

    [Fact]
    public async Task Order_lists_and_the_table_time_dashboard_run_with_no_orders()
    {
        await SignInAsync();
        // With no orders, the paged list is empty and the summary counts zero. The dashboard below
        // still returns rows.
        var list = (await _program.SendAsync(new GetAllMelroriaOrderQuery { PageNo = -1, IsCanceled = false, AccState = 0 })).Data.Result;
        Assert.Empty(list);
        var summary = (await _program.SendAsync(new GetAllMelroriaOrderSummeryQuery { PageNo = -1 })).Data;
        Assert.Equal(0, summary.OrderCount);

        // Every month and weekday is listed, with no minutes yet, the months by their names.
        var months = (await _program.SendAsync(new GetAverageTableTimeDashboardQuery { Type = OrderingTimeType.Monthly })).Data!.ToList();
        // Monthly gives twelve rows. For the one coded "01", the test accepts either of two month
        // names, and every row averages 0 minutes.
        Assert.Equal(12, months.Count);
        Assert.Contains(months, x => x.Code == "01" && (x.Name == "فروردین" || x.Name == "January"));
        Assert.All(months, x => Assert.Equal(0, x.AvgMinutes));
        var days = (await _program.SendAsync(new GetAverageTableTimeDashboardQuery { Type = OrderingTimeType.Weekly })).Data!;
        // Weekly gives seven rows coded "1" through "7" in that order.
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, days.Select(x => x.Code));
    }

    [Fact]
    public async Task Making_or_updating_an_order_stops_at_the_licence_lock_check()
    {
        await SignInAsync();
        // The sale models a user may order under come from the licence lock; this login has no lock serial, and the
        // lock check refuses it before any order or invoice is made.
        var item = new OrderingItemParamDto { ProductCode = 101, Qty = 1, SumPrice = 50000 };
        // Both the create and the update are expected to fail with ArgumentNullException. Finding
        // GetLockDetailsQuery in the stack trace shows the failure comes from the lock lookup.
        var create = await Assert.ThrowsAsync<ArgumentNullException>(() => _program.SendAsync(new CreateOrderingCommand { Type = OrderingType.Hall, SaleModelCode = 2, Items = [item], HallOrdering = new HallOrderingParamDto { TableCode = 1, GuestCount = 2 } }));
        Assert.Contains("GetLockDetailsQuery", create.StackTrace);
        var update = await Assert.ThrowsAsync<ArgumentNullException>(() => _program.SendAsync(new UpdateOrderingCommand { Type = OrderingType.Hall, Items = [item] }));
        Assert.Contains("GetLockDetailsQuery", update.StackTrace);
        // Neither attempt leaves a Factor row, so the failure comes before any invoice is written.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM Factor"));
    }

    [Fact]
    public async Task Orders_confirmed_with_store_auto_print_run_the_offer_price_request_tasks_for_each()
    {
        await SignInAsync();
        // Orders can't be made here (the licence lock check above), so the two confirmed are sale invoices, made as the Sale module makes them.
        var year = (short)_program.LoginInfo!.CurrentYear;
        // A unit, a group and the tea product D201 are made first, because the invoice lines below
        // name the product by Id and unit.
        var unit = (await _program.SendAsync(new CreateUnitCommand { Name = "Cup", DecimalCount = 0 })).Data;
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Drinks" })).Data;
        await _program.SendAsync(new CreateProductCommand { Name = "Tea", Id = "D201", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 1000 });
        // The store gives credit to every product and user, so the invoice lines may draw on it.
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Bar store", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Bar sale", ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;
        var guest = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Nima", LastName = "Rad", MobileNo = "09120000009", Type = 1, IsActive = true })).Data;
        // Each call makes one invoice for one tea at 1000, dated forty days into the fiscal year,
        // and returns its serial.
        async Task<long> Order() => (await _program.SendAsync(new CreateInvoiceCommand { DocumentTypeCode = (int)sale, Date = _program.LoginInfo.StartSalMali!.Value.AddDays(40), Time = "12:00:00", StoreCode = store, CorrespondentCode = guest,
            CurrencyTypeCode = 1, CurrencyRate = 1, Summary = "", Items = [new InvoiceItemParamDto { Index = 1, ProductId = "D201", UnitCode = unit, Qty = 1, SumPrice = 1000 }] })).Data;
        // The tuple's awaits run left to right, so first is made before second.
        var (first, second) = (await Order(), await Order());
        // The invoice's lines, as an order's, name their store.
        Assert.Equal("Bar store", (await _program.OkAsync(new GetOrderingInvoiceQuery { Serial = first, FiscalYear = year })).Items.Single().StoreName);
        // The by-database form reads the same invoice and gives the same store name.
        Assert.Equal("Bar store", (await _program.OkAsync(new GetOrderingInvoiceByDatabaseQuery { Serial = first, FiscalYear = year })).Items.Single().StoreName);

        // A user task on the offer price request trigger: a message to the guest named in its template.
        var template = (await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Confirmed", Message = "Order @@Serial of @@FiscalYear", EventCode = 1 })).Data;
        // The task fires on the offer price request trigger and sends the template to the guest
        // audience.
        await _program.SendAsync(new CreateUserTaskCommand { Name = "Order confirmed", IsActive = true, DestinationCorrespondentCode = guest, FromDateLocal = "1400/01/01", FromTime = "08:00",
            Trigger = new UserTaskTriggerParamDto { Type = UserTaskTriggerType.OnGeneratingOfferPriceRequest }, Message = new UserTaskMessageParamDto { SmsTemplateCode = (int)template, SendType = 1 } });

        // Confirming both invoices certifies them, which the checks below read back as
        // IsCertained.
        await _program.OkAsync(new ConfirmOrderingCommand { InvoiceSerials = [first, second], IsConfirmed = true, IsStoreAutoPrint = true });
        async Task<bool> Certained(long serial) => (await _program.SendAsync(new GetFactorHeaderQuery { Serial = serial, FiscalYear = year })).Data.IsCertained;
        Assert.True(await Certained(first) && await Certained(second));
        // Unconfirming goes through the fiscal-year form of the command, which names each invoice
        // by its serial and year.
        await _program.OkAsync(new ConfirmOrderingWithFiscalYearCommand { InvoiceSerialsData = [new InvoiceSerialDataDto { InvoiceSerial = second, FiscalYear = year }], IsConfirmed = false, IsStoreAutoPrint = true });
        Assert.False(await Certained(second));

        // Messages are picked out by the guest's mobile number. Three are expected: one for first
        // and two for second, because second was confirmed and then unconfirmed, and each pass
        // queued a message.
        var messages = (await _program.SendAsync(new GetAllSmsQuery { State = SmsState.Pending_Registration })).Data.Result.Where(x => x.MobileNo == "09120000009").Select(x => x.Message);
        // Order() on both sides makes the comparison ignore the order in which messages were
        // queued.
        Assert.Equal(new[] { $"Order {first} of {year}", $"Order {second} of {year}", $"Order {second} of {year}" }.Order(), messages.Order());
    }

    [Fact]
    public async Task Customers_are_found_by_phone_and_code_with_their_order_summary()
    {
        await SignInAsync();
        // The zone's ShippingCost of 40000 is what the customer found by phone later reports.
        var north = (await _program.SendAsync(new CreateZoneCommand { Name = "North", ShippingCost = 40000, IsActive = true })).Data;
        var reza = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Reza", LastName = "Amini", MobileNo = "09120000001", Tel = "0211111", ZoneCode = north, Type = 1, IsActive = true })).Data;
        var mina = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Mina", LastName = "Kazemi", MobileNo = "09120000002", IsActive = true })).Data;

        // Mina is found by her mobile number.
        var byMobile = (await _program.SendAsync(new GetCustomerByPhoneQuery { Phone = "09120000002" })).Data;
        Assert.Equal(mina, byMobile.Code);
        // Reza is found by his landline Tel. The result carries his full name and his zone's
        // shipping cost.
        var byTel = (await _program.SendAsync(new GetCustomerByPhoneQuery { Phone = "0211111" })).Data;
        Assert.Equal("Reza Amini", byTel.Name);
        Assert.Equal(40000m, byTel.ShippingCost);
        // An unknown number gives null Data, not an error.
        Assert.Null((await _program.SendAsync(new GetCustomerByPhoneQuery { Phone = "000" })).Data);

        var byCode = (await _program.SendAsync(new GetCustomerQuery { Code = mina })).Data;
        Assert.Equal("Kazemi", byCode.LastName);

        // A customer with no orders this year: none counted, and no last order.
        var summary = (await _program.SendAsync(new GetCustomerOrderSummaryQuery { Code = reza })).Data;
        Assert.Equal(0, summary.TotalOrders);
        Assert.Equal(-1, summary.DaysSinceLastOrder);
    }
}
